/*
 * Drives the legacy add-on import of the main window from start to end, with GameFolder.Answer
 * answering each modal dialog in the order it shows. RunInstallers stands in for an old installer:
 * it writes an uninstall .inf, an asset and a Scenarios.bin record into the staging folder, then
 * closes its dialog. The first run cancels after the installer and checks that nothing was
 * recorded. The second run picks the add-on and renames the package, then checks the package's
 * files, protection, author and list entry.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WrapperNS;
using Xunit;

namespace Tests
{
    public class AddOnTests
    {
        const string Route = "11111111-0000-0000-0000-000000000001";
        const string Scenario = "22222222-0000-0000-0000-000000000002";

        // What an old add-on installer leaves in the staging folder.
        static Action<Form> RunInstallers(GameFolder game)
        {
            return form =>
            {
                // The staging folder is read from the install dialog's text box, so the files land
                // where the wrapper will collect them.
                string staging = ((AddOnInstall)form).AddOnRSLocationTB.Text;
                game.Write(Path.Combine(staging, "PackageUninstallInfo", "Old Line.inf"), "[Files]");
                game.Write(Path.Combine(staging, "Assets", "P", "S", "loco.txt"), "loco");
                game.Write(Path.Combine(staging, "Content", "Routes", Route, "Scenarios.bin"),
                    "<cRecordSet><Record>\n" + PackageTests.Record("cScenarioProperties", Scenario) + "\t</Record>\n</cRecordSet>");
                form.DialogResult = DialogResult.OK;
            };
        }

        [Fact]
        public void LegacyAddOnsBecomeOneProtectedPackageOfTheChosenNameUnlessTheChoiceIsCancelled()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = PackageTests.Shown())
            {
                // Three answers for exactly three dialogs: OK, the fake installer, then Cancel on
                // the dialog that follows. With that cancel, no .pi file is written and no
                // RailWorks folder is made.
                GameFolder.Answer(() => GameFolder.Call(wrapper, "AddOnInstallBtn_Click", null, EventArgs.Empty),
                    GameFolder.Press(DialogResult.OK), RunInstallers(game), GameFolder.Press(DialogResult.Cancel));
                Assert.Empty(Directory.GetFiles(game.PathOf("PackageInfo")));
                Assert.False(Directory.Exists(game.PathOf("RailWorks")));

                string staging = null;
                GameFolder.Answer(() => GameFolder.Call(wrapper, "AddOnInstallBtn_Click", null, EventArgs.Empty),
                    GameFolder.Press(DialogResult.OK),
                    form => { staging = ((AddOnInstall)form).AddOnRSLocationTB.Text; RunInstallers(game)(form); },
                    form => { ((AddOnPackages)form).AddOnList.Items[0].Checked = true; form.DialogResult = DialogResult.OK; },
                    form => { Assert.Equal("Old Line", ((AddOnName)form).AddOnNameTB.Text); ((AddOnName)form).AddOnNameTB.Text = " Legacy "; form.DialogResult = DialogResult.OK; });

                // The staging folder captured above is gone once the import has finished.
                Assert.False(Directory.Exists(staging));
                Package package = Package.loadPI("Legacy");
                Assert.Equal(eProtection.eProtected, package.Protection);
                Assert.Equal("RSAddOn", package.Author);
                // Sorted by ordinal order. The middle path is a RouteProperties.xml that the
                // staging files never held, so the import creates it.
                Assert.Equal(new[] {
                    "Assets/P/S/loco.txt",
                    "Content/Routes/00000001-0000-0000-0000-000000000000/RouteProperties.xml",
                    "Content/Routes/" + Route + "/Scenarios/" + Scenario + "/ScenarioProperties.xml" }, package.Assets.Keys.OrderBy(k => k));
                foreach (string asset in package.Assets.Keys)
                    Assert.True(File.Exists(game.PathOf(asset)), asset);
                // Record writes "Name " plus the GUID's first character, so "Name 2" marks the
                // scenario record taken from Scenarios.bin. The check relies on that file being
                // the last key added.
                Assert.Contains("Name 2", File.ReadAllText(game.PathOf(package.Assets.Keys.Last())));
                Assert.False(File.Exists(game.PathOf("Content/Routes/" + Route + "/Scenarios.bin")));
                Assert.Contains("Legacy", GameFolder.Field<ListView>(wrapper, "PackagesLV").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }
    }
}
