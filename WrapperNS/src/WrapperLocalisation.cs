/*
 * Drives the localisation tab. It fills the language and asset trees the first time they show and
 * turns the user's choices into arguments for StringExtractor.exe, either to export strings to a
 * spreadsheet or to import one. It runs that program on BackgroundWorker so the form stays
 * responsive. RunStringExtractor disables both buttons, and BackgroundWorker_RunWorkerCompleted
 * logs the outcome to LocDebugTB and enables them again, so only one run is ever in flight. The
 * same asset tree also supplies the scenario folders for the load test.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WrapperNS
{
public partial class Wrapper : Form
{
    #region Localisation

    private void LocLocalesTV_VisibleChanged(object sender, EventArgs e)
    {
        // This fills the tree only once, the first time visibility changes while it is empty. Each
        // node's Name and Text are both the language code, and ExportArguments passes on the Name.
        if (LocLocalesTV.Nodes.Count == 0)
        {
            foreach (string language in mValidLanguages)
                LocLocalesTV.Nodes.Add(language, language);
        }
    }

    private void LocAssetsTV_VisibleChanged(object sender, EventArgs e)
    {
        // The tree is built lazily on first show. BuildAssets refills it on every later rebuild.
        if (LocAssetsTV.Visible && LocAssetsTV.Nodes.Count == 0)
            BuildAssets();
    }

    private void LocExportButton_Click(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = RWGetLocalisedStr("RS_TXT_WRAPPER_XLS_FILTER");
        saveFileDialog.DefaultExt = ".xls";
        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            RunStringExtractor(ExportArguments(saveFileDialog.FileName));
    }

    /// <summary>
    /// The checked languages, and the checked folders of LocAssetsTV (the topmost of those checked
    /// within each other, which take in their subfolders).
    /// </summary>
    private string ExportArguments(string xlsFilename)
    {
        // Example: with en and de checked, the arguments begin -output "out.xls" -languages en de,
        // followed by -input and the chosen folders.
        string arguments = "-output \"" + xlsFilename + "\" -languages";
        foreach (TreeNode node in LocLocalesTV.Nodes)
        {
            if (node.Checked)
                arguments += " " + node.Name;
        }
        arguments += " -input";
        ArrayList paths = LocAssetsTV.GetSelectedPaths();
        foreach (string path in paths)
        {
            // Only a non-empty path that names a folder under the game folder, and whose parent is
            // not also selected, is passed. For example, with Content\Routes and Content\Routes\R
            // both selected only Content\Routes goes out, and files never do.
            if (path.Length > 0 && Directory.Exists(Path.Combine(sDeployment.FullName, path)) && !paths.Contains(Path.GetDirectoryName(path)))
                arguments += " \"" + path + "\"";
        }
        if (LocPullDotLansCB.Checked)
            arguments += " -pulldotlans";
        return arguments;
    }

    private void LocImportBtn_Click(object sender, EventArgs e)
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = RWGetLocalisedStr("RS_TXT_WRAPPER_XLS_FILTER");
        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            RunStringExtractor(ImportArguments(openFileDialog.FileName));
    }

    // Without Import Keys the sheet is only validated.
    private string ImportArguments(string xlsFilename)
    {
        // Example: without Import Keys checked this gives -importkeys "in.xls" -validate.
        return "-importkeys \"" + xlsFilename + "\"" + (ImportKeysCB.Checked ? "" : " -validate");
    }

    private void RunStringExtractor(string arguments)
    {
        // Both buttons stay disabled until BackgroundWorker_RunWorkerCompleted. RunWorkerAsync
        // throws if the worker is still busy.
        LocExportButton.Enabled = false;
        LocImportBtn.Enabled = false;
        BackgroundWorker.RunWorkerAsync(arguments);
    }

    private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        // This runs on the worker thread, so waiting for exit never blocks the UI. Any exception
        // here, such as a missing executable, arrives in RunWorkerCompleted as e.Error.
        Process stringExtractor = Process.Start("StringExtractor.exe", (string)e.Argument);
        stringExtractor.WaitForExit();
        e.Result = "StringExtractor.exe " + e.Argument + "\r\nExit code: " + stringExtractor.ExitCode + "\r\n";
    }

    private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // This runs back on the UI thread. It logs either the error message or the command line
        // and exit code, then re-enables the buttons whatever the outcome.
        LocDebugTB.AppendText(e.Error != null ? e.Error.Message + "\r\n" : (string)e.Result);
        LocExportButton.Enabled = true;
        LocImportBtn.Enabled = true;
    }

    // The checked scenario folders, in the form AutoTester reads: Content\Routes\<route>\Scenarios\<scenario>.
    private void AutoTestBtn_Click(object sender, EventArgs e)
    {
        ArrayList candidates = new ArrayList();
        foreach (string path in LocAssetsTV.GetSelectedPaths())
        {
            string[] parts = path.Split(Path.DirectorySeparatorChar);
            // Only paths exactly five parts deep qualify. Content\Routes\R\Scenarios\S splits into
            // five parts; a file inside that scenario folder gives six and is skipped. The parts
            // are rejoined with backslashes whatever the platform separator.
            if (parts.Length == 5 && parts[0] == "Content" && parts[1] == "Routes" && parts[3] == "Scenarios")
                candidates.Add(string.Join("\\", parts));
        }
        new AutoTester().TestAllScenariosLoad(AutoTestFullCB.Checked, candidates);
    }

    #endregion
}
}
