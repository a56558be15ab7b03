/*
 * Handles the Tools and Docs buttons and links of the main window. Most of them open a manual, the
 * manuals folder or the source folder under the game folder through OpenDocument. Two start the
 * asset and blueprint editors by file name, and one calls DeleteAllBlueprintsPak with true.
 * OpenDocument checks that the path exists before it starts anything, so a missing manual gives a
 * localised message that shows the full path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WrapperNS
{
public partial class Wrapper : Form
{
    #region Tools & Docs

    private void ClearCacheBtn_Click(object sender, EventArgs e)
    {
        DeleteAllBlueprintsPak(true);
    }

    private void OpenDocFolderBtn_Click(object sender, EventArgs e)
    {
        OpenDocument("Manuals");
    }

    private void quickstartLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenDocument(Path.Combine("Manuals", "Quickstart Guide.pdf"));
    }

    private void keyboardLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenDocument(Path.Combine("Manuals", "Keyboard and Signal Guide.pdf"));
    }

    private void driverLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenDocument(Path.Combine("Manuals", "Driver Manual.pdf"));
    }

    private void creatorLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OpenDocument(Path.Combine("Manuals", "Creator Manual.pdf"));
    }

    private void DepotBtn_Click(object sender, EventArgs e)
    {
        // The bare file name is resolved against the working folder and the search path, not
        // against sDeployment as OpenDocument does.
        Process.Start("AssetEditor.exe");
    }

    private void BlueprintsBtn_Click(object sender, EventArgs e)
    {
        Process.Start("BlueprintEditor.exe");
    }

    private void OpenSourceBtn_Click(object sender, EventArgs e)
    {
        OpenDocument("Source");
    }

    // Shell-opens a document or folder of the game folder; a missing one is told to the user.
    // Mono hands a path to no opener, so there the desktop's opener, xdg-open, is started.
    private void OpenDocument(string relativePath)
    {
        // The check accepts both files and folders, which lets "Manuals" and "Source" open as
        // folders through the same method.
        string path = Path.Combine(sDeployment.FullName, relativePath);
        if (!File.Exists(path) && !Directory.Exists(path))
            MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_DOCUMENT_MISSING") + "\r\n" + path);
        else if (Environment.OSVersion.Platform == PlatformID.Unix)
            Process.Start("xdg-open", "\"" + path + "\"");
        else
            Process.Start(path);
    }

    #endregion
}
}
