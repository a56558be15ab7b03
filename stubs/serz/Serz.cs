// Stand-in for the game's serz.exe, the converter between its binary files (X.bin) and their XML
// form (X.xml), which is not part of this repository. Its .bin holds the XML text unchanged:
// given X.bin it writes X.xml beside it, given X.xml it writes X.bin. Exit code 0 on success,
// non-zero when the file is missing or is neither.
using System;
using System.IO;

static class Serz
{
    static int Main(string[] args)
    {
        if (args.Length != 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("serz: no such file: " + string.Join(" ", args));
            return 1;
        }
        string extension = Path.GetExtension(args[0]).ToLowerInvariant();
        if (extension != ".bin" && extension != ".xml")
        {
            Console.Error.WriteLine("serz: neither .bin nor .xml: " + args[0]);
            return 2;
        }
        string target = Path.ChangeExtension(args[0], extension == ".bin" ? ".xml" : ".bin");
        File.Copy(args[0], target, true);
        Console.WriteLine(args[0] + " -> " + target);
        return 0;
    }
}
