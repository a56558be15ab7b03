// Stand-in for the game's LogMate.exe, which the legacy add-on install copies into its staging
// folder as RailSim.exe for the old add-on installers to run. It prints the arguments it is given.
using System;

static class LogMate
{
    static int Main(string[] args)
    {
        Console.WriteLine("LogMate " + string.Join(" ", args));
        return 0;
    }
}
