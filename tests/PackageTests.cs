/*
 * Covers packages through the main window's private methods. The first test picks assets in the
 * tree, writes an .rwp, installs it into a second fresh game folder and lists it. Shown builds and
 * shows a Wrapper and pumps messages once; the other test classes use it too. Rpk builds legacy
 * .rpk archives and Record builds route or scenario records. With them the tests check that an
 * .rpk is split into one file per GUID, that entries climbing out of the game folder are not
 * written, that an edited package record loads as protected, and that uninstalling keeps files
 * another package still holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using WrapperNS;
using Xunit;

namespace Tests
{
    public class PackageTests
    {
        internal static Wrapper Shown()
        {
            Wrapper wrapper = new Wrapper();
            wrapper.Show();
            // DoEvents lets the form's start-up handlers run before a test reads its controls.
            Application.DoEvents();
            return wrapper;
        }

        // An old .rpk: a zip whose entry names start with one character more, in Windows form; its
        // Route.xml and ScenarioInfo.xml hold their records after a header, here of no GUIDs.
        static void Rpk(string path, params string[] namesAndTexts)
        {
            // The archive owns the stream from File.Create and closes it when disposed, so the
            // file is complete before an install reads it.
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    byte[] data = Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
                    // Only .xml entries get the two zero bytes; other entries hold their text
                    // unchanged.
                    if (namesAndTexts[i].EndsWith(".xml"))
                        data = new byte[] { 0, 0 }.Concat(data).ToArray();
                    using (Stream entry = zip.CreateEntry(namesAndTexts[i]).Open())
                        entry.Write(data, 0, data.Length);
                }
            }
        }

        internal static string Record(string kind, string guid)
        {
            // The display name is "Name " plus the GUID's first character, for example "Name b"
            // for bbbbbbbb-..., which lets the tests tell records apart. Every record uses the
            // fixed d:id 7.
            return "\t\t<" + kind + " d:id=\"7\">\n\t\t\t<ID><cGUID><DevString d:type=\"cDeltaString\">" + guid + "</DevString></cGUID></ID>\n" +
                "\t\t\t<DisplayName><Localisation-cUserLocalisedString><English d:type=\"cDeltaString\">Name " + guid[0] + "</English></Localisation-cUserLocalisedString></DisplayName>\n\t\t</" + kind + ">\n";
        }

        [Fact]
        public void CreatePackageWritesARwpThatInstallPutsIntoAnotherGameFolderWithItsRecord()
        {
            // The .rwp lives outside both game folders so that it outlives the first and can be
            // installed into the second. It is deleted at the end, but not when an assert fails
            // first.
            string rwp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rwp");
            using (GameFolder game = new GameFolder())
            {
                game.Write("Assets/Prov/Set/a.txt", "asset a");
                game.Write("Content/Routes/r/b.txt", "asset b");
                // An empty folder shows in the tree as a node with an empty name in dark cyan,
                // while files show in gray.
                Directory.CreateDirectory(game.PathOf("Assets/Prov/Wagon"));
                using (Wrapper wrapper = Shown())
                {
                    AssetsTreeView assets = GameFolder.Field<AssetsTreeView>(wrapper, "AssetsTV");
                    // The top nodes are Prov and Content: each provider folder under Assets sits
                    // at the top level, keyed "Assets/Prov".
                    Assert.Equal(new[] { "Prov", "Content" }, assets.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    TreeNode wagon = assets.Nodes["Assets/Prov"].Nodes.Cast<TreeNode>().Single(n => n.Text == "Wagon");
                    Assert.Equal(new object[] { "", Color.DarkCyan, Color.Gray }, new object[] { wagon.Name, wagon.ForeColor, assets.Nodes.Find("Assets/Prov/Set/a.txt", true)[0].ForeColor });
                    assets.Nodes["Assets/Prov"].Checked = true;
                    assets.Nodes["Content"].Nodes["Content/Routes"].Nodes["Content/Routes/r"].Nodes["Content/Routes/r/b.txt"].Checked = true;
                    // Adding copies the checked leaves into PackagerTV. Wagon is checked along
                    // with its parent, but it has no files, so it gives no leaf path.
                    GameFolder.Call(wrapper, "PackageAddBtn_Click", null, EventArgs.Empty);
                    Assert.True(wagon.Checked);
                    Assert.Equal(new[] { "Assets/Prov/Set/a.txt", "Content/Routes/r/b.txt" }, GameFolder.Field<AssetsTreeView>(wrapper, "PackagerTV").GetAllLeafPaths().Cast<string>());
                    // Create stays disabled until both an author and a licence are set.
                    Assert.False(GameFolder.Field<Button>(wrapper, "CreatePackageBtn").Enabled);
                    GameFolder.Field<TextBox>(wrapper, "AuthorTB").Text = "Zoë";
                    GameFolder.Field<ComboBox>(wrapper, "licenceCB").SelectedIndex = 1;
                    Assert.True(GameFolder.Field<Button>(wrapper, "CreatePackageBtn").Enabled);
                    // Called directly with the path, so no save dialog shows.
                    GameFolder.Call(wrapper, "CreatePackage", rwp);
                }
            }
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = Shown())
            {
                // Installing into a second fresh folder proves that the files come from the .rwp
                // and not from the first copy.
                GameFolder.Call(wrapper, "PackageInstall", rwp);
                Assert.Equal("asset a", File.ReadAllText(game.PathOf("Assets/Prov/Set/a.txt")));
                Assert.Equal("asset b", File.ReadAllText(game.PathOf("Content/Routes/r/b.txt")));
                // The package record is named after the .rwp file.
                Package package = Package.loadPI(Path.GetFileNameWithoutExtension(rwp));
                Assert.Equal("Zoë", package.Author);
                // A package written by CreatePackage loads as unprotected, unlike the one made by
                // the add-on import.
                Assert.Equal(eProtection.eUnprotected, package.Protection);
                Assert.Equal(new[] { "Assets/Prov/Set/a.txt", "Content/Routes/r/b.txt" }, package.Assets.Keys.OrderBy(k => k));

                GameFolder.Call(wrapper, "BuildPackages");
                GameFolder.Field<TabControl>(wrapper, "WrapperTabs").SelectedIndex = 3;
                ListView list = GameFolder.Field<ListView>(wrapper, "PackagesLV");
                // From the third sub-item on come the author and the protection.
                Assert.Equal(new[] { "Zoë", "Unprotected" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(s => s.Text));
                list.Items[0].Selected = true;
                // Selecting the package lists its two files in PackageLV and enables uninstall.
                Assert.Equal(2, GameFolder.Field<ListView>(wrapper, "PackageLV").Items.Count);
                Assert.True(GameFolder.Field<Button>(wrapper, "PackageUninstallBtn").Enabled);
            }
            File.Delete(rwp);
        }

        [Fact]
        public void AnRpkIsSplitPerGuidAndKeepsInsideTheGameFolderAndAHandEditedRecordTurnsProtected()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = Shown())
            {
                string rpk = game.PathOf("old.rpk");
                // Each entry name starts with a backslash. The last entry tries to climb above the
                // game folder.
                Rpk(rpk, "\\Content\\Routes\\Route.xml", Record("cRouteProperties", "aaaaaaaa-0000-0000-0000-000000000001") + Record("cRouteProperties", "bbbbbbbb-0000-0000-0000-000000000002"),
                    "\\Content\\Routes\\aaaaaaaa-0000-0000-0000-000000000001\\ScenarioInfo.xml", Record("cScenarioProperties", "cccccccc-0000-0000-0000-000000000003"),
                    "\\Assets\\Prov\\Set\\c.txt", "asset c",
                    "\\..\\outside.txt", "climbs out");
                GameFolder.Call(wrapper, "PackageInstall", rpk);
                Assert.False(File.Exists(Path.Combine(game.Root, "..", "outside.txt")));
                // The two records of Route.xml become one RouteProperties.xml per GUID. Each file
                // gets an XML declaration and the delta namespace, and holds only its own record.
                string route = File.ReadAllText(game.PathOf("Content/Routes/bbbbbbbb-0000-0000-0000-000000000002/RouteProperties.xml"));
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", route);
                Assert.Contains("<cRouteProperties xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=\"7\">", route);
                Assert.Contains("Name b", route);
                Assert.DoesNotContain("Name a", route);
                // ScenarioInfo.xml under route aaaa becomes Scenarios/<scenario
                // GUID>/ScenarioProperties.xml inside that route.
                Assert.Contains("cccccccc-0000-0000-0000-000000000003", File.ReadAllText(game.PathOf("Content/Routes/aaaaaaaa-0000-0000-0000-000000000001/Scenarios/cccccccc-0000-0000-0000-000000000003/ScenarioProperties.xml")));
                Assert.False(File.Exists(game.PathOf("Content/Routes/Route.xml")));
                Package package = Package.loadPI("old");
                // An .rpk install is unprotected, and the escaped outside.txt is not among its
                // assets.
                Assert.Equal(eProtection.eUnprotected, package.Protection);
                Assert.Equal(new[] {
                    "Assets/Prov/Set/c.txt",
                    "Content/Routes/aaaaaaaa-0000-0000-0000-000000000001/RouteProperties.xml",
                    "Content/Routes/aaaaaaaa-0000-0000-0000-000000000001/Scenarios/cccccccc-0000-0000-0000-000000000003/ScenarioProperties.xml",
                    "Content/Routes/bbbbbbbb-0000-0000-0000-000000000002/RouteProperties.xml" }, package.Assets.Keys.OrderBy(k => k));

                // BuildAssets maps display names to route GUIDs and labels the route nodes of
                // LocAssetsTV by display name.
                GameFolder.Call(wrapper, "BuildAssets");
                Assert.Equal("aaaaaaaa-0000-0000-0000-000000000001", GameFolder.Field<System.Collections.Generic.Dictionary<string, string>>(wrapper, "mRouteNameMappings")["Name a"]);
                TreeNode routes = GameFolder.Field<AssetsTreeView>(wrapper, "LocAssetsTV").Nodes["Content"].Nodes["Content/Routes"];
                Assert.Equal(new[] { "Name a", "Name b" }, routes.Nodes.Cast<TreeNode>().Select(n => n.Text));

                string pi = game.PathOf("PackageInfo/old.pi");
                // A package from an .rpk stores its author as Unknown. Editing only that line
                // makes the package load as Protected.
                File.WriteAllText(pi, File.ReadAllText(pi).Replace("\nUnknown\n", "\nSomebody else\n"));
                Assert.Equal(eProtection.eProtected, Package.loadPI("old").Protection);
                // A record saved without its hash line loads, as Protected.
                string[] lines = File.ReadAllLines(pi);
                File.WriteAllLines(pi, lines.Take(lines.Length - 1));
                Assert.Equal(eProtection.eProtected, Package.loadPI("old").Protection);
            }
        }

        [Fact]
        public void UninstallAfterConfirmingKeepsTheFilesThatAnotherPackageHolds()
        {
            using (GameFolder game = new GameFolder())
            {
                foreach (string name in new[] { "one", "two" })
                {
                    // Both archives hold shared.txt, so the second install writes over a file that
                    // the first one recorded.
                    Rpk(game.PathOf(name + ".rpk"), "\\Assets\\P\\S\\" + name + ".txt", name, "\\Assets\\P\\S\\shared.txt", "shared");
                }
                using (Wrapper wrapper = Shown())
                {
                    GameFolder.Call(wrapper, "PackageInstall", game.PathOf("one.rpk"));
                    GameFolder.Call(wrapper, "BuildAssets");
                    // Installing two shows one dialog, answered OK. Answer fails if no dialog
                    // shows.
                    GameFolder.Answer(() => GameFolder.Call(wrapper, "PackageInstall", game.PathOf("two.rpk")), GameFolder.Press(DialogResult.OK));
                    GameFolder.Call(wrapper, "BuildPackages");
                    GameFolder.Field<TabControl>(wrapper, "WrapperTabs").SelectedIndex = 3;
                    ListView list = GameFolder.Field<ListView>(wrapper, "PackagesLV");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "one").Selected = true;
                    // Cancelling the confirmation leaves everything in place, so one.pi remains.
                    GameFolder.Answer(() => GameFolder.Call(wrapper, "PackageUninstallBtn_Click", null, EventArgs.Empty), GameFolder.Press(DialogResult.Cancel));
                    Assert.True(File.Exists(game.PathOf("PackageInfo/one.pi")));
                    GameFolder.Answer(() => GameFolder.Call(wrapper, "PackageUninstallBtn_Click", null, EventArgs.Empty), GameFolder.Press(DialogResult.OK));
                    Assert.False(File.Exists(game.PathOf("Assets/P/S/one.txt")));
                    // shared.txt stays because two's record still lists it.
                    Assert.True(File.Exists(game.PathOf("Assets/P/S/shared.txt")));
                    Assert.True(File.Exists(game.PathOf("Assets/P/S/two.txt")));
                    Assert.False(File.Exists(game.PathOf("PackageInfo/one.pi")));
                    // The list is refreshed by the uninstall itself, without another BuildPackages
                    // call.
                    Assert.Equal(new[] { "two" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            }
        }
    }
}
