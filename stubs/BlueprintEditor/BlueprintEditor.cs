// Stand-in for the game's blueprint editor (BlueprintEditor.exe), which the launcher's Blueprints
// button starts. It writes its start and arguments into BlueprintEditor.log in the current folder.
using System;
using System.IO;

static class BlueprintEditor
{
    static int Main(string[] args)
    {
        string line = DateTime.Now.ToString("s") + " BlueprintEditor started: " + string.Join(" ", args);
        File.AppendAllText("BlueprintEditor.log", line + Environment.NewLine);
        Console.WriteLine(line);
        return 0;
    }
}
