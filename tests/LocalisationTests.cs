/*
 * Checks the localisation tab. One test checks which checked languages, asset folders and boxes
 * end up in the export and import argument strings. The other checks that the auto test loads each
 * checked scenario and logs the ones that fail. Each test writes its files into a fresh GameFolder
 * before showing the wrapper, so the tab's asset tree is built from those files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WrapperNS;
using Xunit;

namespace Tests
{
    public class LocalisationTests
    {
        static AssetsTreeView LocalisationTab(Wrapper wrapper)
        {
            // Selecting index 5 and pumping messages with DoEvents lets the tab's handlers run
            // before LocAssetsTV is read.
            GameFolder.Field<TabControl>(wrapper, "WrapperTabs").SelectedIndex = 5;
            Application.DoEvents();
            return GameFolder.Field<AssetsTreeView>(wrapper, "LocAssetsTV");
        }

        [Fact]
        public void ExportAndImportTakeTheCheckedLanguagesFoldersAndBoxes()
        {
            using (GameFolder game = new GameFolder())
            {
                game.Write("Content/Routes/R/a.xml", "<a/>");
                game.Write("Content/Routes/R/Sub/b.xml", "<b/>");
                Directory.CreateDirectory(game.PathOf("Content/Routes/R/Empty"));
                game.Write("Content/Routes/S/c.xml", "<c/>");
                using (Wrapper wrapper = PackageTests.Shown())
                {
                    AssetsTreeView assets = LocalisationTab(wrapper);
                    TreeView locales = GameFolder.Field<TreeView>(wrapper, "LocLocalesTV");
                    // The languages come in this fixed order, not alphabetically.
                    Assert.Equal(new[] { "en", "de", "it", "fr", "es", "nl", "pl", "ru" }, locales.Nodes.Cast<TreeNode>().Select(n => n.Name));
                    locales.Nodes["en"].Checked = true;
                    locales.Nodes["fr"].Checked = true;
                    // Checking the folder node also checks every node below it.
                    assets.Nodes.Find("Content/Routes/R", true)[0].Checked = true;
                    Assert.True(assets.Nodes.Find("Content/Routes/R/Sub/b.xml", true)[0].Checked);
                    // With R checked, -input names the folder alone, not its files. -pulldotlans
                    // follows while LocPullDotLansCB is checked, and the output path is quoted
                    // exactly as given.
                    Assert.Equal("-output \"/x/out.xls\" -languages en fr -input \"Content/Routes/R\" -pulldotlans", GameFolder.Call(wrapper, "ExportArguments", "/x/out.xls"));
                    GameFolder.Field<CheckBox>(wrapper, "LocPullDotLansCB").Checked = false;
                    assets.Nodes.Find("Content/Routes/S", true)[0].Checked = true;
                    // Unchecking the box drops -pulldotlans, and a second checked folder adds
                    // another quoted path after the same -input.
                    Assert.Equal("-output \"o.xls\" -languages en fr -input \"Content/Routes/R\" \"Content/Routes/S\"", GameFolder.Call(wrapper, "ExportArguments", "o.xls"));

                    // -validate is added while ImportKeysCB is unchecked and dropped once it is
                    // checked.
                    Assert.Equal("-importkeys \"in.xls\" -validate", GameFolder.Call(wrapper, "ImportArguments", "in.xls"));
                    GameFolder.Field<CheckBox>(wrapper, "ImportKeysCB").Checked = true;
                    Assert.Equal("-importkeys \"in.xls\"", GameFolder.Call(wrapper, "ImportArguments", "in.xls"));
                }
            }
        }

        [Fact]
        public void AutoTestLoadsEachCheckedScenarioAndLogsWhatFails()
        {
            const string route = "11111111-0000-0000-0000-000000000001";
            using (GameFolder game = new GameFolder())
            {
                game.Write("Content/Routes/" + route + "/Scenarios/22222222-0000-0000-0000-000000000002/ScenarioProperties.xml", "<s/>");
                game.Write("Content/Routes/" + route + "/Scenarios/33333333-0000-0000-0000-000000000003/ScenarioProperties.xml", "<s/>");
                using (Wrapper wrapper = PackageTests.Shown())
                {
                    LocalisationTab(wrapper).Nodes.Find("Content/Routes/" + route + "/Scenarios", true)[0].Checked = true;
                    // Deleting the second scenario after the tree is built leaves a checked node
                    // whose file is gone, which causes the failure logged below.
                    Directory.Delete(game.PathOf("Content/Routes/" + route + "/Scenarios/33333333-0000-0000-0000-000000000003"), true);
                    GameFolder.Call(wrapper, "AutoTestBtn_Click", null, EventArgs.Empty);
                }
                // Single requires exactly one AutoTest_*.log in the game root.
                string log = File.ReadAllText(Directory.GetFiles(game.Root, "AutoTest_*.log").Single());
                // A success line gives the route and scenario GUIDs separated by a comma.
                Assert.Contains(route + ", 22222222-0000-0000-0000-000000000002", log);
                Assert.Contains(": Scenario loaded succesfully", log);
                // A failure line gives the scenario folder with backslashes, on every platform.
                Assert.Contains("Content\\Routes\\" + route + "\\Scenarios\\33333333-0000-0000-0000-000000000003", log);
                Assert.Contains(": Failed to load scenario", log);
            }
        }
    }
}
