/*
 * Runs the wrapper form's settings handling over a temporary game folder. Settings live in
 * WrapperSettings.xml as a serialized string array: slot 0 is the format version, slot 12 a
 * version string, and the slots between are dialog options. Constructing a Wrapper loads the file,
 * upgrades or replaces it and saves it when needed; disposing straight away is enough to run that
 * path. Controls and private fields are reached by reflection through GameFolder, and the engine's
 * calls are checked through the text it writes to the game log.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using WrapperNS;
using Xunit;

namespace Tests
{
    public class WrapperTests
    {
        /// <summary>
        /// The array is written raw, so a test can plant files in any older format.
        /// </summary>
        internal static void WriteSettings(GameFolder game, params string[] options)
        {
            using (StreamWriter writer = new StreamWriter(game.PathOf("WrapperSettings.xml")))
                new XmlSerializer(typeof(string[])).Serialize(writer, options);
        }

        internal static string[] ReadSettings(GameFolder game)
        {
            using (StreamReader reader = new StreamReader(game.PathOf("WrapperSettings.xml")))
                return (string[])new XmlSerializer(typeof(string[])).Deserialize(reader);
        }

        /// <summary>
        /// Slot 0 is the format version "2", slot 1 the resolution, slot 10 the language, slot 11
        /// the monitor arrangement and slot 12 the version string.
        /// </summary>
        static readonly string[] Defaults = { "2", "1024x768", "false", "0", "false", "false", "true", "false", "false", "false", "en", "1x1", "v6.7c" };

        [Fact]
        public void FirstStartSavesTheDefaultsAndShowsThemInEnglish()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                // On a first start the defaults are saved at once.
                Assert.Equal(Defaults, ReadSettings(game));
                Assert.Equal("1024x768", GameFolder.Field<ComboBox>(wrapper, "ResolutionsCB").Text);
                Assert.Equal(0, GameFolder.Field<ComboBox>(wrapper, "LanguageCB").SelectedIndex);
                Assert.Equal("Package Manager", GameFolder.Field<TabPage>(wrapper, "WrapperTabPackages").Text);
                // The engine is told the language when the form starts.
                Assert.Contains("SetLanguage en", game.Log);
            }
        }

        [Fact]
        public void OlderSettingsAreUpgradedAndSavedAndAVersionChangeClearsTheBlueprintCaches()
        {
            using (GameFolder game = new GameFolder())
            {
                string pak = game.Write("Assets/Acme/Set/Blueprints.pak", "cache");
                // Version 0 had no version slot: every value moves up one, the language becomes "en".
                WriteSettings(game, "1280x720", "true", "4", "false", "false", "true", "false", "true", "false", "fr", "2x1");
                // Only the loading and upgrade in the constructor are needed here.
                new Wrapper().Dispose();
                // The format slot "2" is put in front and "v6.7c" appended, which gives the
                // 13-slot layout.
                Assert.Equal(new[] { "2", "1280x720", "true", "4", "false", "false", "true", "false", "true", "false", "en", "2x1", "v6.7c" }, ReadSettings(game));
                // Upgrading from an older version string clears the blueprint caches.
                Assert.False(File.Exists(pak));

                // Format 1 already has every slot; only "en-gb" changes, to "en".
                WriteSettings(game, "1", "800x600", "false", "0", "false", "false", "true", "false", "false", "true", "en-gb", "1x1", "v6.7c");
                new Wrapper().Dispose();
                Assert.Equal(new[] { "2", "800x600", "false", "0", "false", "false", "true", "false", "false", "true", "en", "1x1", "v6.7c" }, ReadSettings(game));

                game.Write("Assets/Acme/Set/Blueprints.pak", "cache");
                WriteSettings(game, "2", "800x600", "false", "0", "false", "false", "true", "false", "false", "true", "de", "1x1", "v6.7c");
                DateTime saved = File.GetLastWriteTimeUtc(game.PathOf("WrapperSettings.xml"));
                new Wrapper().Dispose();
                Assert.True(File.Exists(pak));
                // A current file is neither rewritten nor treated as a version change, so the
                // cache survives.
                Assert.Equal(saved, File.GetLastWriteTimeUtc(game.PathOf("WrapperSettings.xml")));

                // A different version string alone is enough to update slot 12 and clear the
                // caches again.
                WriteSettings(game, "2", "800x600", "false", "0", "false", "false", "true", "false", "false", "true", "de", "1x1", "v6.7b");
                new Wrapper().Dispose();
                Assert.Equal("v6.7c", ReadSettings(game)[12]);
                Assert.False(File.Exists(pak));
            }
        }

        [Fact]
        public void AnUnreadableSettingsFileIsReplacedByTheDefaults()
        {
            using (GameFolder game = new GameFolder())
            {
                // Malformed XML is replaced by the defaults rather than failing the start.
                game.Write("WrapperSettings.xml", "<not settings");
                new Wrapper().Dispose();
                Assert.Equal(Defaults, ReadSettings(game));
            }
        }

        [Fact]
        public void SettingsGoIntoTheDialogAndBackAndALanguageChangeReachesTheEngine()
        {
            using (GameFolder game = new GameFolder())
            {
                WriteSettings(game, "2", "1920x1080", "true", "8", "false", "false", "true", "false", "true", "false", "it", "3x1", "v6.7c");
                using (Wrapper wrapper = new Wrapper())
                {
                    Assert.Equal("1920x1080", GameFolder.Field<ComboBox>(wrapper, "ResolutionsCB").Text);
                    Assert.True(GameFolder.Field<CheckBox>(wrapper, "FullScreenCB").Checked);
                    Assert.Equal("8", GameFolder.Field<ComboBox>(wrapper, "AntiAliasingCB").Text);
                    CheckedListBox audio = GameFolder.Field<CheckedListBox>(wrapper, "AudioList");
                    Assert.True(audio.GetItemChecked(0));
                    Assert.False(audio.GetItemChecked(1));
                    Assert.Equal("it", GameFolder.Field<ComboBox>(wrapper, "LanguageCB").Text);
                    Assert.Equal("3x1", GameFolder.Field<ComboBox>(wrapper, "MonitorArrangementCB").Text);
                    // Filling the controls from the saved file does not count as a change.
                    Assert.False(GameFolder.Field<bool>(wrapper, "mSettingsChanged"));

                    // setOptionsFromDialog stores 1024x768 for the dual-monitor entry, as the
                    // final assert shows.
                    GameFolder.Field<ComboBox>(wrapper, "ResolutionsCB").Text = "- (Dual Monitors)";
                    GameFolder.Field<CheckBox>(wrapper, "FullScreenCB").Checked = false;
                    audio.SetItemChecked(1, true);
                    // Index 1 of LanguageCB is "de"; changing it sends SetLanguage to the engine
                    // at once, before any save.
                    GameFolder.Field<ComboBox>(wrapper, "LanguageCB").SelectedIndex = 1;
                    Assert.True(GameFolder.Field<bool>(wrapper, "mSettingsChanged"));
                    Assert.EndsWith("SetLanguage de\n", game.Log);
                    // This copies the dialog back into mOptions: fullscreen off goes to slot 2,
                    // the second audio item to slot 9 and the language to slot 10.
                    GameFolder.Call(wrapper, "setOptionsFromDialog");
                    Assert.Equal(new[] { "2", "1024x768", "false", "8", "false", "false", "true", "false", "true", "true", "de", "3x1", "v6.7c" },
                        GameFolder.Field<string[]>(wrapper, "mOptions"));
                }
            }
        }

        [Fact]
        public void StartSavesTheSettingsAndHandsTheEngineTheCheckedOptionsAndTheSettingsLessTheVersion()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                CheckedListBox options = GameFolder.Field<CheckedListBox>(wrapper, "cmdLineOptionList");
                // Each checked item becomes a command-line switch: spaces are removed, so "Show 3D
                // Paths" becomes -Show3DPaths, while "Enable Backups" becomes --enable-backups.
                foreach (string option in new[] { "LogMate", "Show 3D Paths", "EnableAsyncKeys", "Enable Backups" })
                    options.SetItemChecked(options.Items.IndexOf(option), true);
                GameFolder.Field<ComboBox>(wrapper, "ResolutionsCB").Text = "1280x720";
                File.Delete(game.PathOf("GameManager.log"));
                GameFolder.Call(wrapper, "StartBtn_Click", null, EventArgs.Empty);
                // option0 to option11 are settings slots 1 to 12, because slot 0 is never passed;
                // the engine is initialised, run and shut down in that order.
                Assert.Equal("RWInitForWrapper\ncommandLine= -LogMate -Show3DPaths -EnableAsyncKeys --enable-backups\nassetEditor=false\n" +
                    "option0=1280x720\noption1=false\noption2=0\noption3=false\noption4=false\noption5=true\noption6=false\n" +
                    "option7=false\noption8=false\noption9=en\noption10=1x1\noption11=v6.7c\nRWRun\nRWShutdown\n", game.Log);
                Assert.Equal("1280x720", ReadSettings(game)[1]);
                // Starting saves the settings and closes the form.
                Assert.True(wrapper.IsDisposed);
            }
        }

        [Fact]
        public void TestAsksTheEngineWithTheDialogsDisplaySettingsAndShowsTheAnswer()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                GameFolder.Field<ComboBox>(wrapper, "ResolutionsCB").Text = "1366x768";
                GameFolder.Field<ComboBox>(wrapper, "AntiAliasingCB").Text = "4";
                GameFolder.Field<CheckBox>(wrapper, "FullScreenCB").Checked = true;
                string answer = null;
                // Answer runs the click and, when a form appears, captures its texts and closes it
                // with OK so the test does not block.
                GameFolder.Answer(() => GameFolder.Call(wrapper, "TestBtn_Click", null, EventArgs.Empty),
                    form => { answer = GameFolder.Texts(form); form.DialogResult = DialogResult.OK; });
                // The engine receives the width and height split from the "1366x768" entry,
                // together with the anti-aliasing and fullscreen values from the dialog.
                Assert.Contains("RWTestCurrentSettings width=1366 height=768 aa=4 fullScreen=true\n", game.Log);
                Assert.Contains("These display settings work.", answer);
            }
        }

        [Fact]
        public void TheNewsTabShowsItsNoWebPictureWhenThePageCannotBeShown()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                wrapper.Show();
                // Pumping messages once lets the form react to a page it cannot show before the
                // controls are checked.
                Application.DoEvents();
                // The browser is hidden and the store tab shows its background picture in its
                // place.
                Assert.False(GameFolder.Field<MyWebBrowser>(wrapper, "WrapperBrowser").Visible);
                Assert.NotNull(GameFolder.Field<TabPage>(wrapper, "WrapperTabStore").BackgroundImage);
            }
        }
    }
}
