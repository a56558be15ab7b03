/*
 * Manages installed packages and builds new ones. BuildPackages loads every package description
 * into mPackages and PackagesLV. BuildAssets then merges the files on disk with each package's
 * asset list into mModel and fills AssetsTV and LocAssetsTV, so every refresh calls the two in
 * that order. Assets picked in AssetsTV collect in PackagerTV, and CreatePackage writes them after
 * an author and licence header into a zip-based file. Uninstalling deletes only files that no
 * other package lists, then rebuilds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

namespace WrapperNS
{
public partial class Wrapper : Form
{
    #region Package Manager

    /// <summary>
    /// mPackages from every PackageInfo\*.pi, listed in PackagesLV.
    /// </summary>
    private void BuildPackages()
    {
        // Cleared first so packages whose .pi file is gone disappear.
        mPackages.Clear();
        PackagesLV.BeginUpdate();
        PackagesLV.Items.Clear();
        DirectoryInfo infoFolder = new DirectoryInfo(Path.Combine(sDeployment.FullName, Package.INFO_FOLDER));
        if (infoFolder.Exists)
        {
            foreach (FileInfo fi in infoFolder.GetFiles("*" + Package.INFO_EXT))
            {
                // A package is loaded by file name without extension. A later file with an
                // existing Name replaces the earlier one in mPackages, but still adds its own row.
                Package package = Package.loadPI(Path.GetFileNameWithoutExtension(fi.Name));
                mPackages[package.Name] = package;
                ListViewItem item = PackagesLV.Items.Add(package.Name);
                // In this format the text sorts the same way as the times, so ColumnSorter's text
                // comparison orders this column by date.
                item.SubItems.Add(package.Created.ToString("yyyy-MM-dd HH:mm"));
                item.SubItems.Add(package.Author);
                item.SubItems.Add(Package.sProtectionStr[(int)package.Protection]);
            }
        }
        PackagesLV.EndUpdate();
        // Clearing Items drops the selection, so calling the handler here resets the detail views
        // and the Uninstall button.
        PackagesLV_SelectedIndexChanged(PackagesLV, EventArgs.Empty);
    }

    /// <summary>
    /// mModel from every file under Assets and Content and every asset of every package; the asset
    /// trees filled from it, routes and scenarios shown by their display names.
    /// </summary>
    private void BuildAssets()
    {
        // A fresh model, so assets deleted from disk or from packages since the last build do not
        // linger.
        mModel = new AssetModel();
        mRouteNameMappings.Clear();
        mScenarioNameMappings.Clear();
        Dictionary<string, string> folderNames = new Dictionary<string, string>();
        List<string> emptyFolders = new List<string>();
        foreach (string folder in new string[] { "Assets", "Content" })
        {
            DirectoryInfo di = new DirectoryInfo(Path.Combine(sDeployment.FullName, folder));
            if (!di.Exists)
                continue;
            foreach (FileInfo fi in di.GetFiles("*", SearchOption.AllDirectories))
            {
                if (sForbiddenExtensions.ContainsKey(fi.Extension))
                    continue;
                // This strips the game folder and its separator, so a file at <game
                // folder>\Assets\x\y.bin becomes Assets\x\y.bin. Each file starts with an empty
                // package list.
                mModel.Assets[fi.FullName.Substring(sDeployment.FullName.Length + 1)] = new ArrayList();
                if (fi.Name == "RouteProperties.xml")
                    ReadDisplayName(fi, mRouteNameMappings, folderNames);
                else if (fi.Name == "ScenarioProperties.xml")
                    ReadDisplayName(fi, mScenarioNameMappings, folderNames);
            }
            foreach (DirectoryInfo sub in di.GetDirectories("*", SearchOption.AllDirectories))
            {
                // Only folders with neither files nor subfolders count as empty.
                if (sub.GetFileSystemInfos().Length == 0)
                    emptyFolders.Add(sub.FullName.Substring(sDeployment.FullName.Length + 1));
            }
        }
        foreach (Package package in mPackages.Values)
        {
            foreach (string asset in package.Assets.Keys)
            {
                // An asset a package lists but that is missing on disk still gets an entry, so it
                // appears in the trees.
                if (!mModel.Assets.ContainsKey(asset))
                    mModel.Assets[asset] = new ArrayList();
                mModel.Assets[asset].Add(package.Name);
            }
        }
        List<string> paths = new List<string>(mModel.Assets.Keys);
        paths.AddRange(emptyFolders);
        // The case-insensitive sort puts a folder before its contents, so AddPath meets parents
        // first and both trees show the same order.
        paths.Sort(StringComparer.OrdinalIgnoreCase);
        foreach (AssetsTreeView tree in new AssetsTreeView[] { AssetsTV, LocAssetsTV })
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (string path in paths)
                AddPath(tree.Nodes, path, tree.Prefix, folderNames, emptyFolders.Contains(path));
            tree.HighLight();
            tree.EndUpdate();
        }
    }

    // The display name of a RouteProperties.xml or ScenarioProperties.xml, mapped to its folder's GUID.
    private static void ReadDisplayName(FileInfo properties, Dictionary<string, string> mappings, Dictionary<string, string> folderNames)
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, a file's DTD or external entities are never fetched.
        document.XmlResolver = null;
        try
        {
            document.Load(properties.FullName);
        }
        catch (XmlException)
        {
            // A malformed properties file is skipped. Only XmlException is caught, so I/O errors
            // still propagate to BuildAssets.
            return;
        }
        // This takes the first English element under any DisplayName, at any depth.
        XmlNode name = document.SelectSingleNode("//DisplayName//English");
        if (name != null && name.InnerText.Trim().Length > 0)
        {
            // Both directions are kept: display name to folder name here, and folder name to
            // display name for AddPath. A repeated display name keeps the last folder read.
            mappings[name.InnerText.Trim()] = properties.Directory.Name;
            folderNames[properties.Directory.Name] = name.InnerText.Trim();
        }
    }

    /// <summary>
    /// Adds a path as folder nodes and a leaf: a node's Name is its path, its Text the last part,
    /// or the display name of a folder named in folderNames. A path under prefix shows without it.
    /// The leaf of an empty folder gets an empty Name, which HighLight shows as such.
    /// </summary>
    private static void AddPath(TreeNodeCollection nodes, string path, string prefix, Dictionary<string, string> folderNames, bool emptyFolder = false)
    {
        string name = "";
        // The prefix is compared using the platform separator, so a prefix written with
        // backslashes still matches.
        if (prefix != null && path.StartsWith(prefix.Replace('\\', Path.DirectorySeparatorChar)))
            name = prefix.Replace('\\', Path.DirectorySeparatorChar);
        // Example: Content\Routes\abc\RouteProperties.xml with no prefix gives nodes named
        // Content, Content\Routes, Content\Routes\abc and the full path. If folderNames maps abc
        // to a display name, that node shows the display name.
        string[] parts = path.Substring(name.Length).Split(Path.DirectorySeparatorChar);
        for (int i = 0; i < parts.Length; ++i)
        {
            name += (i == 0 ? "" : Path.DirectorySeparatorChar.ToString()) + parts[i];
            string text;
            // Only folder nodes take a display name; the last part always shows as it is.
            if (i == parts.Length - 1 || folderNames == null || !folderNames.TryGetValue(parts[i], out text))
                text = parts[i];
            // An existing node with that Name is reused, so adding the same path twice adds
            // nothing. Either way the loop descends into the node for the next part.
            nodes = (nodes.ContainsKey(name) ? nodes[name] : nodes.Add(emptyFolder && i == parts.Length - 1 ? "" : name, text)).Nodes;
        }
    }

    private void PackagesLV_SelectedIndexChanged(object sender, EventArgs e)
    {
        PackageTV.Nodes.Clear();
        PackageLV.Items.Clear();
        // Only the first selected package is shown.
        PackageUninstallBtn.Enabled = PackagesLV.SelectedItems.Count > 0;
        if (PackagesLV.SelectedItems.Count == 0)
            return;
        Package package = mPackages[PackagesLV.SelectedItems[0].Text];
        PackageTV.BeginUpdate();
        foreach (string asset in package.Assets.Keys)
        {
            PackageLV.Items.Add(asset);
            AddPath(PackageTV.Nodes, asset, null, null);
        }
        PackageTV.EndUpdate();
    }

    private void PackagesLV_ColumnClicked(object sender, ColumnClickEventArgs e)
    {
        // Each click installs a new sorter, which sorts ascending by that column's text, ignoring
        // case. Setting the property re-sorts the list at once.
        PackagesLV.ListViewItemSorter = new ColumnSorter(e.Column);
    }

    private class ColumnSorter : IComparer
    {
        private readonly int mColumn;

        public ColumnSorter(int column)
        {
            mColumn = column;
        }

        public int Compare(object x, object y)
        {
            return string.Compare(((ListViewItem)x).SubItems[mColumn].Text, ((ListViewItem)y).SubItems[mColumn].Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    private void PackagesRebuildBtn_Click(object sender, EventArgs e)
    {
        BuildPackages();
        BuildAssets();
    }

    private void AssetsRebuildBtn_Click(object sender, EventArgs e)
    {
        BuildPackages();
        BuildAssets();
    }

    private void PackageInstallBtn_Click(object sender, EventArgs e)
    {
        PackageInstall();
    }

    private void PackageUninstallBtn_Click(object sender, EventArgs e)
    {
        if (PackagesLV.SelectedItems.Count == 0)
            return;
        Package package = mPackages[PackagesLV.SelectedItems[0].Text];
        // Nothing is deleted unless the user confirms with OK.
        if (MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_UNINSTALL_CONFIRM") + " " + package.Name,
                RWGetLocalisedStr("RS_TXT_WRAPPER_UNINSTALL"), MessageBoxButtons.OKCancel) != DialogResult.OK)
            return;
        PackageUninstall(package);
        // Both rebuilds follow, so the list and the asset trees drop the package and its deleted
        // files.
        BuildPackages();
        BuildAssets();
    }

    /// <summary>
    /// Deletes the package's files that no other package holds, and its .pi.
    /// </summary>
    private void PackageUninstall(Package package)
    {
        foreach (string asset in package.Assets.Keys)
        {
            bool shared = false;
            foreach (Package other in mPackages.Values)
                shared |= other != package && other.Assets.ContainsKey(asset);
            FileInfo fi = new FileInfo(Path.Combine(sDeployment.FullName, asset));
            if (!shared && fi.Exists)
            {
                // Resetting attributes clears read-only, which would otherwise make Delete fail.
                fi.Attributes = FileAttributes.Normal;
                fi.Delete();
            }
        }
        // The .pi file is removed last, after the assets it listed.
        File.Delete(Path.Combine(sDeployment.FullName, package.Filename));
        mPackages.Remove(package.Name);
    }

    #endregion

    #region Packager

    // A check passes down to the node's children.
    private void AssetsTV_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Setting a child's Checked raises AfterCheck for that child in turn, so the change
        // reaches the whole subtree.
        foreach (TreeNode child in e.Node.Nodes)
            child.Checked = e.Node.Checked;
    }

    private void AssetsTV_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        StringBuilder properties = new StringBuilder(e.Node.Name);
        FileInfo fi = new FileInfo(Path.Combine(sDeployment.FullName, e.Node.Name));
        // This is false for folder nodes, which then show only their path and any packages.
        if (fi.Exists)
        {
            properties.Append("\r\n" + fi.Length + " bytes\r\n" + fi.LastWriteTime);
        }
        ArrayList packages;
        // Lists the packages that hold this path; the list is empty for a file no package lists.
        if (mModel.Assets.TryGetValue(e.Node.Name, out packages))
        {
            properties.Append("\r\n" + string.Join(", ", (string[])packages.ToArray(typeof(string))));
        }
        AssetPropertiesTB.Text = properties.ToString();
    }

    private void AssetsTV_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Only leaves with a path are added, which excludes empty-folder leaves and nodes tagged
        // NO.
        if (e.Node.Nodes.Count == 0 && e.Node.Name.Length > 0 && (e.Node.Tag as string) != "NO")
        {
            AddPath(PackagerTV.Nodes, e.Node.Name, PackagerTV.Prefix, null);
            PackagerTV.HighLight();
            licenceCB_SelectedIndexChanged(sender, e);
        }
    }

    // Checked leaves of AssetsTV that a protected package does not hold go into the package.
    private void PackageAddBtn_Click(object sender, EventArgs e)
    {
        foreach (string path in AssetsTV.GetSelectedLeafPaths())
        {
            // Find searches the whole tree by Name, which holds the full path.
            if (path.Length > 0 && (AssetsTV.Nodes.Find(path, true)[0].Tag as string) != "NO")
                AddPath(PackagerTV.Nodes, path, PackagerTV.Prefix, null);
        }
        PackagerTV.HighLight();
        licenceCB_SelectedIndexChanged(sender, e);
    }

    private void PackageRemoveBtn_Click(object sender, EventArgs e)
    {
        // PackagerTV is rebuilt from the remaining paths rather than having nodes removed, so no
        // emptied folder nodes are left behind.
        ArrayList remaining = PackagerTV.GetAllLeafPaths();
        foreach (string path in PackagerTV.GetSelectedLeafPaths())
            remaining.Remove(path);
        PackagerTV.Nodes.Clear();
        foreach (string path in remaining)
            AddPath(PackagerTV.Nodes, path, PackagerTV.Prefix, null);
        PackagerTV.HighLight();
        licenceCB_SelectedIndexChanged(sender, e);
    }

    // Create Package needs files, a licence and an author. The licence is the one the box shows,
    // chosen or typed.
    private void licenceCB_SelectedIndexChanged(object sender, EventArgs e)
    {
        // IndexOf must be above zero, so the first item or any text not in the list keeps the
        // button disabled. This is re-evaluated after every change to PackagerTV.
        CreatePackageBtn.Enabled = PackagerTV.Nodes.Count > 0 && licenceCB.Items.IndexOf(licenceCB.Text) > 0 && AuthorTB.Text.Trim().Length > 0;
    }

    private void CreatePackageBtn_Click(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_FILTER");
        saveFileDialog.DefaultExt = ".rwp";
        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            CreatePackage(saveFileDialog.FileName);
    }

    /// <summary>
    /// Writes a .rwp: the header that ProcessRPK reads (author length byte, UTF-8 author, protection
    /// byte), then a zip of the package's files under their paths.
    /// </summary>
    private void CreatePackage(string filename)
    {
        byte[] author = Encoding.UTF8.GetBytes(AuthorTB.Text.Trim());
        // The author is capped at 255 bytes so its length fits the single length byte. For
        // example, a 3-byte author writes 3, then those 3 bytes, then the licence index.
        if (author.Length > 255)
            Array.Resize(ref author, 255);
        using (FileStream fs = File.Create(filename))
        {
            fs.WriteByte((byte)author.Length);
            fs.Write(author, 0, author.Length);
            // The licence's position in licenceCB becomes the protection byte.
            fs.WriteByte((byte)licenceCB.Items.IndexOf(licenceCB.Text));
            using (ZipOutputStream zip = new ZipOutputStream(fs))
            {
                foreach (string path in PackagerTV.GetAllLeafPaths())
                {
                    // Entry names use forward slashes in place of the platform separator.
                    zip.PutNextEntry(new ZipEntry(path.Replace(Path.DirectorySeparatorChar, '/')));
                    // Each file's bytes are copied straight into the current entry, read from its
                    // path under the game folder.
                    using (FileStream file = File.OpenRead(Path.Combine(sDeployment.FullName, path)))
                        file.CopyTo(zip);
                    zip.CloseEntry();
                }
            }
        }
    }

    #endregion
}
}
