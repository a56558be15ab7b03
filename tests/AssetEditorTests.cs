/*
 * Runs the asset editor's private Main by reflection inside a fresh GameFolder, then reads the
 * GameManager.log of that run to check the command line and options handed to the engine. Settings
 * builds a WrapperSettings.xml in the XmlSerializer form of a string array, with one string per
 * option slot.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class AssetEditorTests
    {
        static readonly Type AssetEditor = typeof(AssetEditorNS.AssetEditor);

        // Main appends to a static command line, as a program that starts once per process may.
        static void Main(params string[] args)
        {
            // Without this reset, a second Main in the same test would also carry the first call's
            // arguments.
            AssetEditor.GetField("mCommandLine", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "start_up_mode=depot");
            GameFolder.CallOn(AssetEditor, null, "Main", (object)args);
        }

        static string Settings(params string[] options)
        {
            // Options are pasted in unescaped, so each one must be text that is valid XML.
            string xml = "<?xml version=\"1.0\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">";
            foreach (string option in options)
                xml += "<string>" + option + "</string>";
            return xml + "</ArrayOfString>";
        }

        [Fact]
        public void StartsTheEngineInDepotModeWithTheSettingsLessSlotZeroAndWindowed()
        {
            using (GameFolder game = new GameFolder())
            {
                game.Write("WrapperSettings.xml", Settings("2", "1920x1080", "true", "4", "false", "false", "true", "false", "true", "false", "de", "1x1", "v6.7c"));
                Main("-a", "b");
                string log = game.Log;
                // Slot 0 ("2") is dropped, so optionN is slot N+1. Slot 1 is "1920x1080", but
                // because slot 2 is "true" it is logged as 800x600, with option1=false.
                Assert.Contains("commandLine=start_up_mode=depot -a b\nassetEditor=true\noption0=800x600\noption1=false\noption2=4\n", log);
                Assert.Contains("option9=de\noption10=1x1\noption11=v6.7c\nRWRun\n", log);
                // Thirteen slots minus slot zero give option0 to option11 only.
                Assert.DoesNotContain("option12", log);
            }
        }

        [Fact]
        public void KeepsResolutionWhenWindowedAndSaysSoWhenSettingsAreMissing()
        {
            using (GameFolder game = new GameFolder())
            {
                // With no settings file, the message goes to the console and the engine never
                // runs, so the log stays empty.
                Assert.Equal("WrapperSettings.xml: missing", GameFolder.ConsoleOutput(() => Main()).Trim());
                Assert.Equal("", game.Log);

                game.Write("WrapperSettings.xml", Settings("2", "1280x720", "false", "0"));
                Main();
                // With slot 2 "false", 1280x720 is kept. A file of four slots logs options 0 to 2
                // only.
                Assert.Contains("commandLine=start_up_mode=depot\nassetEditor=true\noption0=1280x720\noption1=false\noption2=0\nRWRun\n", game.Log);
            }
        }
    }
}
