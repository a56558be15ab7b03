/*
 * Manages a Windows Forms launcher's packages and its saved options. AddOnInstall turns the output
 * of a legacy add-on installer into a package. It builds a scratch install tree, points the
 * uninstall registry entry at it while the installer dialog runs, splits route and scenario
 * records into per-GUID property files, copies the tree into the current directory and saves the
 * package info. ProcessRPK reads a .rpk or .rwp archive in two passes: the first lists clashing
 * and empty entries, and the second extracts entries whose paths stay inside the current
 * directory. Options are a string array serialized as XML, with a format version in slot 0 and a
 * launcher version string in slot 12. The methods share mData, mPackages, mModel, mOptions and
 * PackagesProgressBar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace WrapperNS
{
public partial class Wrapper : Form
{
    /// <summary>
    /// Confirms with the user, then deletes and recreates a scratch tree under Program Files and
    /// runs the installer dialog against it. Afterwards it lets the user tick .inf packages, splits
    /// routes and scenarios, copies the remaining files into the current directory and records each
    /// one as an asset of a new protected package. The scratch tree is deleted at the end.
    /// </summary>
    private void AddOnInstall()
    {          
        
        DialogResult result = System.Windows.Forms.MessageBox.Show(
            this,
            RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON_WARNING"), RWGetLocalisedStr("RS_TXT_WRAPPER_WARNING"),
            MessageBoxButtons.OKCancel
            );
        
        // Any result but OK returns before anything on disk or in the registry is touched.
        if (result != DialogResult.OK)
            return;

        // Any existing folder at this fixed path is deleted recursively, with all of its contents,
        // before the tree is rebuilt.
        String strRailsimInstallDir = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "RailWorks");
        
        DirectoryInfo di = new DirectoryInfo(strRailsimInstallDir);
                
        if (di.Exists)
        {
            di.Delete(true);
        }

        // A minimal route list with one record whose properties are all empty, so the scratch tree
        // starts with a Routes.xml; the file is read back, split and deleted after the installer
        // has run.
        String strGeneratedRouteXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
"<cRecordSet xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=\"120344504\">\r\n" +
"\t<Record>\r\n" +
"\t\t<cRouteProperties d:id=\"120378112\">\r\n" +
"\t\t\t<ID>\r\n" +
"\t\t\t\t<cGUID>\r\n" +
"\t\t\t\t\t<UUID>\r\n" +
"\t\t\t\t\t\t<e d:type=\"sUInt64\">1</e>\r\n" +
"\t\t\t\t\t\t<e d:type=\"sUInt64\">0</e>\r\n" +
"\t\t\t\t\t</UUID>\r\n" +
"\t\t\t\t\t<DevString d:type=\"cDeltaString\">00000001-0000-0000-0000-000000000000</DevString>\r\n" +
"\t\t\t\t</cGUID>\r\n" +
"\t\t\t</ID>\r\n" +
"\t\t\t<DisplayName/>\r\n" +
"\t\t\t<InfrastructureModified/>\r\n" +
"\t\t\t<BlueprintID/>\r\n" +
"\t\t\t<MaxGhostTrains/>\r\n" +
"\t\t\t<GhostServiceFrequency/>\r\n" +
"\t\t\t<GhostEntry/>\r\n" +
"\t\t\t<Skies/>\r\n" +
"\t\t\t<WeatherBlueprint/>\r\n" +
"\t\t\t<TerrainBlueprint/>\r\n" +
"\t\t\t<LockCounter/>\r\n" +
"\t\t\t<Locked/>\r\n" +
"\t\t\t<MapProjection/>\r\n" +
"\t\t\t<RBlueprintSetPreLoad/>\r\n" +
"\t\t</cRouteProperties>          \r\n" +
"\t</Record>\r\n" +
"</cRecordSet>";
                
        // Assets, Content\Routes and one fixed-GUID route folder are created below.
        // PackageUninstallInfo is never created here, so its existence afterwards shows that the
        // installer wrote something.
        String assetsDir = Path.Combine(strRailsimInstallDir, "Assets");
        String contentDir = Path.Combine(strRailsimInstallDir, "Content");
        String routesDir = Path.Combine(contentDir, "Routes");
        String dummyRouteDir = Path.Combine(routesDir, "76b3a3f0-c9b0-48f2-9eff-1af9b00166d6");
        String uninstallInfoDir = Path.Combine(strRailsimInstallDir, "PackageUninstallInfo");
        
        (new DirectoryInfo(assetsDir)).Create();
        
        DirectoryInfo routesDirInfo = new DirectoryInfo(routesDir);
        routesDirInfo.Create();
        
        File.WriteAllText(Path.Combine(contentDir, "Routes.xml"), strGeneratedRouteXML);

        (new DirectoryInfo(dummyRouteDir)).Create();
                
        DirectoryInfo uninstallInfoDirInfo = new DirectoryInfo(uninstallInfoDir);
        
        // The earlier InstallLocation is saved, or null if the key or value is absent, so it can
        // be put back once the installer dialog closes.
        object regObj = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
            "InstallLocation", null);
        // SetValue creates the key when it is missing, which is why the restore step deletes the
        // whole subkey when there was no earlier value.
        Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
            "InstallLocation", strRailsimInstallDir);
        
        // LogMate.exe is resolved against the current directory and copied over RailSim.exe in the
        // scratch tree with overwrite; attributes are cleared first so a read-only target does not
        // block the copy.
        FileInfo logMateExe = new FileInfo("LogMate.exe"), rsExe = new FileInfo(Path.Combine(strRailsimInstallDir, "RailSim.exe"));
        
        // set executable as read/write for copy        
        if (rsExe.Exists)
            rsExe.Attributes = FileAttributes.Normal;
        
        logMateExe.CopyTo(rsExe.FullName, true);            

        // rsExe caches its state from the first Exists check, so this test only sees a file that
        // was there before the copy.
        if (rsExe.Exists)
            rsExe.Attributes = FileAttributes.Normal;
        
        // ShowDialog blocks until the dialog closes, so whatever the installer writes into the
        // scratch tree is in place before the steps below run.
        AddOnInstall addOnInstallForm = new AddOnInstall();
        addOnInstallForm.AddOnRSLocationTB.Text = di.FullName;
        addOnInstallForm.ShowDialog(this);                

        // Puts back the saved InstallLocation, or removes the subkey that SetValue created, before
        // the uninstall-info check, so the registry is restored on both outcomes of that check.
        if (regObj != null)
            Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
                "InstallLocation", regObj);
        else
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}");

        // No uninstall info means the installer added nothing, so the scratch tree is deleted and
        // the method returns without rebuilding the asset or package lists.
        if (!uninstallInfoDirInfo.Exists)
        {
            MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_NO_ADD_ONS"));
            di.Delete(true);
            return;
        }
        
        AddOnPackages addOnForm = new AddOnPackages();
        
        foreach (FileInfo fi in uninstallInfoDirInfo.GetFiles("*.inf"))
            addOnForm.AddOnList.Items.Add(fi.Name);

        // Only OK leads to conversion and saving; on any other result the scratch tree is still
        // deleted and the lists are rebuilt at the end.
        DialogResult addOnDialogResult = addOnForm.ShowDialog(this);
        ArrayList inf_list = new ArrayList();
        string packageName=null;
        
        if (addOnDialogResult == DialogResult.OK)
        {
            foreach (ListViewItem i in addOnForm.AddOnList.Items)
            {
                if (i.Checked)
                {
                    // GetFiles with the item text as its pattern finds the ticked file again. Only
                    // files that PackageINF.load accepts are kept, and the first accepted one
                    // names the package by default, e.g. Foo.inf gives Foo.
                    FileInfo fi = uninstallInfoDirInfo.GetFiles(i.Text)[0];
                    PackageINF inf = new PackageINF(strRailsimInstallDir);
                    bool loaded = inf.load(fi);
                    if(loaded)
                    {
                        inf_list.Add(inf);
                        if(packageName == null)
                            packageName = Path.GetFileNameWithoutExtension(fi.Name);
                    }
                }
            }

            // Clean existing Routes.xml.
            FileInfo routesXml = new FileInfo(Path.Combine(contentDir, "Routes.xml"));
            if (routesXml.Exists)
            {
                string routeXmlStr = null;
                using (StreamReader sr = routesXml.OpenText())
                {
                    routeXmlStr = sr.ReadToEnd();
                    sr.Close();
                }
                // The text from the first <cRouteProperties to the first </Record> holds every
                // route record; splitRouteXMLStr writes one RouteProperties.xml per route GUID
                // under Routes.
                int routesFirstIndex = routeXmlStr.IndexOf("<cRouteProperties");
                int routesLastIndex = routeXmlStr.IndexOf("</Record>");
                if (routesFirstIndex != -1 && routesLastIndex != -1)
                {
                    // Have an existing route to process.
                    splitRouteXMLStr(routeXmlStr.Substring(routesFirstIndex, routesLastIndex - routesFirstIndex),
                        routesDirInfo);
                    // delete old Routes.xml after migrating old Route.xml route list to reviable Route.xml collection.
                }
                // Routes.xml is deleted whether or not any records were found.
                routesXml.Delete();
            }

            // For each route folder, Scenarios.bin is converted by running serz.exe on it and
            // waiting for it to exit. If a Scenarios.xml appears, its records are split into
            // Scenarios\<guid>\ScenarioProperties.xml and both the .bin and the .xml are removed.
            // If none appears, the .bin is removed by the name filter further down.
            foreach (DirectoryInfo routeDirInfo in routesDirInfo.GetDirectories())
            {
                DirectoryInfo thisRouteDir = new DirectoryInfo(Path.Combine(routesDirInfo.FullName, routeDirInfo.Name));
                // Process Scenarios.bin to Scenarios.xml with SERZ.
                foreach (FileInfo fi in thisRouteDir.GetFiles("Scenarios.bin"))
                {
                    Process serz = Process.Start("serz.exe", "\"" + fi.FullName + "\"");
                    serz.WaitForExit();
                    FileInfo scenarios = new FileInfo(Path.Combine(thisRouteDir.FullName, "Scenarios.xml"));
                    if (scenarios.Exists)
                    {
                        string scenariosStr = null;
                        using (StreamReader sr = scenarios.OpenText())
                        {
                            scenariosStr = sr.ReadToEnd();
                            sr.Close();
                        }
                        // The span runs from the first scenario start tag to the first </Record>,
                        // the same way route records are cut out above.
                        int scenariosFirstIndex = scenariosStr.IndexOf("<cScenarioProperties");
                        int scenariosLastIndex = scenariosStr.IndexOf("</Record>");
                        if (scenariosFirstIndex != -1 && scenariosLastIndex != -1)
                        {
                            // Have an existing Scenario to process.
                            splitScenariosXMLStr(scenariosStr.Substring(scenariosFirstIndex,
                                scenariosLastIndex - scenariosFirstIndex), thisRouteDir);
                        }
                        fi.Delete();
                        scenarios.Delete();
                    }
                }
            }

            // Clearing attributes lets Delete remove a read-only file. RailSim.exe and the
            // uninstall info must not end up in the package. Refresh drops the state rsExe read
            // before RailSim.exe was copied, which Mono would keep.
            rsExe.Refresh();
            rsExe.Attributes = FileAttributes.Normal;

            // Delete RailSim.exe and the uninstall info directory.
            rsExe.Delete();
            // Both are removed before enumeration so that neither the copied executable nor the
            // uninstall info is listed as an asset.
            uninstallInfoDirInfo.Delete(true);


            // Build new Package.
            Package newPackage = new Package();
            
            // nLen strips the scratch root and its separator, so <root>\Assets\a.bin becomes
            // Assets\a.bin, the relative form used for asset keys.
            int nLen = di.FullName.Length + 1;
            ArrayList filesToDelete = new ArrayList();
            foreach (FileInfo fi in di.GetFiles("*.*", SearchOption.AllDirectories))
            {
                string str = fi.FullName.Substring(nLen);
                // Matching files are deleted from the scratch tree, so they are neither copied nor
                // listed. Every other file becomes an asset key with a null value.
                if (fi.Name == "Scenarios.bin"
                    || fi.Name == "Routes.xml"
                    || fi.Extension == ".bak"
                    || fi.Extension == ".tgt"
                )
                {
                    // Move serzed Scenarios.xml by ignoring Scenarios.bin
                    // Don't want 4.2.4632 Routes.xml
                    // Ignore RS 4.0 .bak and .tgt
                    filesToDelete.Add(str);
                    fi.Delete();
                }
                else
                {   
                    // Add all other files.
                    newPackage.Assets.Add(str, null);
                    if ((new FileInfo(str)).Exists)
                    {
                        filesToDelete.Add(str);
                    }
                }

            }            
            //  Set up progress bar and copy all the files accross
            PackagesProgressBar.Visible = true;
            PackagesProgressBar.BringToFront();
            // Maximum is the asset count, but CopyFilesRecursively advances Value only for files
            // it actually copies, so files that already exist leave the bar short of full.
            PackagesProgressBar.Maximum = newPackage.Assets.Count;
            PackagesProgressBar.Value = 0;
            // Copies the remaining scratch tree into the current directory. Files already present
            // there are left as they are.
            CopyFilesRecursively(di, new DirectoryInfo("."));
            // Add-on packages are marked protected; PackageInstall passes unprotected as the
            // default instead.
            newPackage.Protection = eProtection.eProtected;
            PackagesProgressBar.Visible = false;

            bool promptForName = false;
            AddOnName inputBox = new AddOnName();
            String packageFilename = null;
            inputBox.AddOnNameTB.Text = packageName;
            // Repeats until the trimmed name is not already a key in mPackages and
            // Path.GetFullPath accepts it. The dialog result is ignored, so closing the dialog
            // just re-reads the text box. An empty name makes GetFullPath throw and is asked for
            // again.
            do
            {                
                inputBox.ShowDialog(this);
                packageFilename = inputBox.AddOnNameTB.Text.Trim();
                promptForName = mPackages.ContainsKey(packageFilename);
                
                if (promptForName)
                    MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_EXISTS_ERROR"));
                else
                {
                    try
                    {
                        Path.GetFullPath(packageFilename);
                    }
                    catch (Exception)
                    {
                        promptForName = true;
                    }
                    if (promptForName)
                        MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_INVALID_FILENAME"));
                }
            } while (promptForName);

            newPackage.Name = packageFilename;
            newPackage.Author = "RSAddOn";
            // The MD5 is computed with the shared salt only after the name, author and assets are
            // set, and savePI then writes the package info.
            newPackage.MD5 = newPackage.calcMD5(Package.SALT);
            newPackage.savePI();
        }

        // Runs on both the OK and the non-OK path, followed by a rebuild of the asset and package
        // lists.
        di.Delete(true);

        //  Reset assets 
        BuildAssets();
        BuildPackages();
    }

    // Function to control installing an RPK file
    private void PackageInstall()
    {
        // Set up temporary folder
        (new DirectoryInfo(TEMP_FOLDER)).Create();
        
        // Present file dialog to select RPK file
        OpenFileDialog openFileDialog = new OpenFileDialog();
        // Several archives can be picked; each is installed in turn by the overload below. The
        // lists are rebuilt once at the end, even when the dialog is cancelled.
        openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        openFileDialog.Filter = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_MANAGER_FILTER");
        openFileDialog.Title = RWGetLocalisedStr("RS_TXT_WRAPPER_LOAD_PACKAGE");
        openFileDialog.RestoreDirectory = true;
        openFileDialog.Multiselect = true;        
        
        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
        {            
            foreach (String f_name in openFileDialog.FileNames)
            {
                PackageInstall(f_name);
            }
        }       

        BuildAssets();
        BuildPackages();
    }

    private void PackageInstall(string filename)
    {
        // The .pi name comes from the archive name without its extension, e.g. C:\dl\Foo.rpk maps
        // to PackageInfo\Foo.pi. If that file exists, the user must confirm a reinstall.
        string piFilename = Path.Combine("PackageInfo", Path.GetFileNameWithoutExtension(filename) + ".pi");
        FileInfo fi = new FileInfo(piFilename);

        if (fi.Exists)
            if (MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED"),
                    RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED_TITLE"), MessageBoxButtons.OKCancel) != DialogResult.OK)
                //The package is already installed.  Click OK to re-install? 
                return;

        // The default author is a localised string and the default protection is unprotected; a
        // .rwp header can override both.
        ProcessRPK(filename, piFilename, RWGetLocalisedStr("RS_TXT_WRAPPER_RAILSIM"), eProtection.eUnprotected);
    }

    /// <summary>
    /// The first pass, over ZipFile, counts entries and collects empty entries and those already in
    /// mModel.Assets, and the user can cancel at either list. The second pass, over ZipInputStream,
    /// extracts or splits each entry and records the resulting paths as package assets. Finally the
    /// package info is saved and stored in mPackages.
    /// </summary>
    private void ProcessRPK(string rpkFilename, string piFilename, string defaultAuthor, eProtection defaultProtection)
    {
        FileInfo fi = new FileInfo(rpkFilename);
        FileStream fs = fi.OpenRead();
        String author = defaultAuthor;
        eProtection aProtection = defaultProtection;
        
        // Read package author
        // identified as being a .rwp package rather than an old rpk

        int nLen = 0;
        byte[] temp;

        // A .rwp begins with one length byte n, then n bytes of UTF-8 author, then one protection
        // byte, then the zip data. For example, bytes 03 'A' 'B' 'C' 01 give the author "ABC" and
        // protection value 1.
        if (Path.GetExtension(rpkFilename) == ".rwp")
        {
            temp = new byte[fs.ReadByte()];
            fs.Read(temp, 0, temp.Length);
            // protection
            aProtection = (eProtection)fs.ReadByte();
            // read author
            author = Encoding.UTF8.GetString(temp);
        }
        else
        {
            // Entries in an older .rpk carry one leading character before the path, so nLen = 1
            // drops it from every name; .rwp names are used whole.
            nLen = 1;
        }

        Package package = new Package();
        package.Name = Path.GetFileNameWithoutExtension(fi.Name);
        package.Author = author;
        // copy protection
        package.Protection = aProtection;

        ZipFile zf = new ZipFile(fs);
        int numOfEntries = 0;

        bool filesCollecting = false;
        
        //  Set up progress bar
        PackagesProgressBar.Visible = true;
        PackagesProgressBar.BringToFront();
        
        // mData is the copy buffer of mDataLen bytes that extractRpkEntry reuses for every entry
        // of this archive.
        mData = new byte[mDataLen];

        ArrayList existingFiles = new ArrayList();
        ArrayList emptyFiles = new ArrayList();

        foreach (ZipEntry z in zf)
        {            
                // Names are normalised to the platform separator, so Assets/x/y.bin and
                // Assets\x\y.bin give the same key for the clash check.
                string t = z.Name.Substring(nLen).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);

                if ( z.Size == 0 )
                    emptyFiles.Add(t);

                if (mModel.Assets.ContainsKey(t))
                {
                    existingFiles.Add(t);
                    filesCollecting = true;
                }

            numOfEntries++;
        }
        
        zf.Close();
        fs.Close();

        // Either warning can cancel the whole install; at that point nothing has been extracted or
        // deleted.
        if (filesCollecting)
            if (new ModalErrorList(RWGetLocalisedStr("RS_TXT_WRAPPER_INSTALL"), RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED"),
            existingFiles).ShowDialog(this) == DialogResult.Cancel)
            {
                PackagesProgressBar.Visible = false;
                return;
            }

        if (emptyFiles.Count > 0)
            if (new ModalErrorList(RWGetLocalisedStr("RS_TXT_WRAPPER_INSTALL"), RWGetLocalisedStr("RS_TXT_WRAPPER_ZERO_BYTE_FILES"),
            emptyFiles).ShowDialog(this) == DialogResult.Cancel)
            {
                PackagesProgressBar.Visible = false;
                return;
            }
        
        PackagesProgressBar.Maximum = numOfEntries;
        PackagesProgressBar.Value = 0;

        // The stream is reopened from the start. For a .rwp, the length byte is read and then 1 +
        // n more bytes are skipped, the author plus the protection byte. With n = 3 that is 4
        // bytes, leaving the stream at the zip data.
        fs = fi.OpenRead();
        if (Path.GetExtension(rpkFilename) == ".rwp")
        {
            int b = 1 + fs.ReadByte();
            while (b-- > 0)
                fs.ReadByte();
        }

        // Blueprints.pak caches under Assets are deleted, with no progress display, before
        // anything is extracted.
        DeleteAllBlueprintsPak(false);
        
        ZipInputStream s = new ZipInputStream(fs);
        ZipEntry z2;
        
        while ((z2 = s.GetNextEntry()) != null)
        {
            string fullFilename = z2.Name.Substring(nLen).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            ArrayList delta = null;

            // Entries must stay inside the installation folder.
            if (!IsInsideFolder(".", fullFilename))
            {
                // An entry that resolves outside the current directory still advances the progress
                // bar but is neither written nor recorded.
                PackagesProgressBar.Value += 1;
                Application.DoEvents();
                continue;
            }

            // Skip Scenarios.bin.
            if (Path.GetFileName(fullFilename) == "Scenarios.bin")
            {
                
            }
            else if (Path.GetFileName(fullFilename) == "Route.xml")
            {
                // Route.xml and ScenarioInfo.xml are not written as they are; their records become
                // per-GUID property files, and only those paths are recorded. Scenarios.bin leaves
                // delta null, so it is neither written nor recorded.
                delta = extractRouteDotXml(s, z2, nLen);
            }
            else if (Path.GetFileName(fullFilename) == "ScenarioInfo.xml")
            {
                delta = extractScenarioInfoDotXml(s, z2, nLen);
            }
            else
            {
                // An entry with a forbidden extension is not written, but the delta below still
                // records it as an asset.
                if (!sForbiddenExtensions.ContainsKey(Path.GetExtension(fullFilename)))
                {
                    extractRpkEntry(s, fullFilename);
                }
                delta = new ArrayList();
                delta.Add(fullFilename);
            }

            // Assignment through the indexer means a path listed twice keeps a single key.
            if (delta != null)
            {
                // Insert delta files.
                foreach (string f in delta)
                {
                    package.Assets[f] = null;
                }
            }
            
            PackagesProgressBar.Value += 1;
            
            Application.DoEvents();
        }
        
        s.Close();
        fs.Close();
        
        // Hide progress bar
        PackagesProgressBar.Visible = false;
        package.MD5 = package.calcMD5(Package.SALT);
        package.savePI();
        // Replaces any earlier package with the same name.
        mPackages[package.Name] = package;

    }

    /// <summary>
    /// Reads the whole entry into memory. The first byte sets how many bytes come before the XML
    /// text, 37 per unit plus 2: with data[0] = 1 the text starts at byte 39 and runs to the end.
    /// The target folder is the entry's own directory after the same prefix strip and separator
    /// normalisation as in ProcessRPK.
    /// </summary>
    ArrayList extractRouteDotXml(ZipInputStream rpkStream, ZipEntry rpkEntry, int pathOffset)
    {
        byte[] data = new byte[rpkEntry.Size];
        StreamUtils.ReadFully(rpkStream, data);
        // Could be more needed at beginning for 4.0xxx files.
        int offset = data[0];
        int adjust = 37 * offset + 2;
        string routeXML = System.Text.Encoding.UTF8.GetString(data, adjust, (int)rpkEntry.Size - adjust);
        DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(rpkEntry.Name.Substring(pathOffset).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)));
        return splitRouteXMLStr(routeXML, dirInfo);
    }

    /// <summary>
    /// Splitting on the closing tag leaves each piece as one record without its closing tag; blank
    /// pieces, such as the whitespace after the last record, are skipped. Each record is written to
    /// &lt;dir&gt;\&lt;guid&gt;\RouteProperties.xml as XML_IDENT, then the record, then the closing
    /// tag. The written paths are returned.
    /// </summary>
    ArrayList splitRouteXMLStr(string routeXMLStr, DirectoryInfo intoRoutesDI)
    {
        string[] splitter = { "\t\t</cRouteProperties>" };
        String[] splitRouteXMLs = routeXMLStr.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
        ArrayList deltaEntries = new ArrayList();

        foreach (String addRouteXMLStr in splitRouteXMLs)
        {
            if (addRouteXMLStr.Trim().Length == 0)
                continue;
            // The namespace declaration and version attribute are added to the record's start tag
            // so that each written file can stand alone.
            String thisRouteXMLStr = addRouteXMLStr.Replace("<cRouteProperties d:id=", "<cRouteProperties xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=");
            String guid = extractGUID(thisRouteXMLStr);
            // A GUID such as ..\..\x would resolve outside the routes folder, so that record is
            // skipped rather than written.
            if (!IsInsideFolder(intoRoutesDI.FullName, guid))
                continue;
            String xmlFilename = Path.Combine(intoRoutesDI.ToString(), guid, "RouteProperties.xml");
                
            /* make sure root dir exists and write file */
            FileInfo fi = new FileInfo(xmlFilename);
            Directory.CreateDirectory(Path.GetDirectoryName(fi.FullName));
            // A read-only existing file has its attributes cleared so that CreateText can
            // overwrite it.
            if (fi.Exists)
                fi.Attributes = FileAttributes.Normal;
            TextWriter tw = fi.CreateText();
            tw.WriteLine(XML_IDENT);
            tw.Write(thisRouteXMLStr);
            tw.WriteLine(splitter[0]);
            tw.Close();

            // Trim leading '\' if present;
            if (xmlFilename[0] == Path.DirectorySeparatorChar)
                xmlFilename = xmlFilename.Substring(1);
            deltaEntries.Add(xmlFilename);

        }
        return deltaEntries;
    }



    /// <summary>
    /// Skips the same header as extractRouteDotXml; e.g. data[0] = 0 gives adjust 2, dropping only
    /// the first two bytes.
    /// </summary>
    ArrayList extractScenarioInfoDotXml(ZipInputStream rpkStream, ZipEntry rpkEntry, int pathOffset)
    {
        byte[] data = new byte[rpkEntry.Size];
        StreamUtils.ReadFully(rpkStream, data);
        // Could be more needed at beginning for 4.0xxx files.
        int offset = data[0];
        int adjust = 37 * offset + 2;
        string scenarioXML = System.Text.Encoding.UTF8.GetString(data, adjust, (int)rpkEntry.Size - adjust);
        DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(rpkEntry.Name.Substring(pathOffset).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)));
        return splitScenariosXMLStr(scenarioXML, dirInfo);
    }

    /// <summary>
    /// Works like splitRouteXMLStr but writes
    /// &lt;route&gt;\Scenarios\&lt;guid&gt;\ScenarioProperties.xml. Its containment test includes
    /// the Scenarios segment, so a GUID cannot climb out of the route folder.
    /// </summary>
    ArrayList splitScenariosXMLStr(string scenarioXMLStr, DirectoryInfo intoRouteDI)
    {
        ArrayList deltaEntries = new ArrayList(1);
        string[] splitter = { "\t\t</cScenarioProperties>" };
        string[] splitScenarioXML = scenarioXMLStr.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

        foreach (string addScenarioXmlStr in splitScenarioXML)
        {
            if (addScenarioXmlStr.Trim().Length == 0)
                continue;
            String thisScenarioXmlStr = addScenarioXmlStr.Replace("<cScenarioProperties d:id=", "<cScenarioProperties xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=");
            String guid = extractGUID(thisScenarioXmlStr);
            if (!IsInsideFolder(intoRouteDI.FullName, Path.Combine("Scenarios", guid)))
                continue;
            String xmlFilename = Path.Combine(intoRouteDI.ToString(), "Scenarios", guid, "ScenarioProperties.xml");

            /* make sure root dir exists and write file */
            FileInfo fi = new FileInfo(xmlFilename);
            Directory.CreateDirectory(Path.GetDirectoryName(fi.FullName));
            if (fi.Exists)
                fi.Attributes = FileAttributes.Normal;
            TextWriter tw = fi.CreateText();
            tw.WriteLine(XML_IDENT);
            tw.Write(thisScenarioXmlStr);
            tw.WriteLine(splitter[0]);
            tw.Close();

            // Trim leading '\' if present;
            if (xmlFilename[0] == Path.DirectorySeparatorChar)
                xmlFilename = xmlFilename.Substring(1);
            deltaEntries.Add(xmlFilename);

        }
        return deltaEntries;
    }

    // Function to egt an individual file from an RPK file and store it in the appropriate place
    void extractRpkEntry(ZipInputStream rpkStream, string filename)
    {
        // An entry with no directory part, a file at the root, is not written at all. Otherwise
        // the folder is created and the file is created or overwritten.
        int nLen = 0;
        String directFileDir = Path.GetDirectoryName(filename);

        if (directFileDir.Length == 0)
            return;
        Directory.CreateDirectory(directFileDir);

        FileInfo fi = new FileInfo(filename);
        // FileInfo reports all attribute bits set for a missing file, ReadOnly included, hence the
        // Exists check before the attributes are changed.
        FileAttributes fileAttribs = fi.Attributes;
        
        // Mask read only
        if ((fileAttribs & FileAttributes.ReadOnly) != 0)
            if (fi.Exists)
                fi.Attributes &= ~FileAttributes.ReadOnly;

        using (FileStream fsT = fi.Create())
        {
            // extract all files
            while (true)
            {
                // Copies the current zip entry in chunks through mData until Read returns 0, which
                // ZipInputStream does at the end of the entry.
                nLen = rpkStream.Read(mData, 0, mDataLen);
                if (nLen > 0)
                {
                    fsT.Write(mData, 0, nLen);
                }
                else
                {
                    break;
                }
            }
        }
    }

    // Check that a path resolves to a location inside the given base folder
    private static bool IsInsideFolder(string baseDir, string path)
    {
        // Both paths are made absolute. For example, with C:\Game as the current directory,
        // IsInsideFolder(".", "..\\x") gives C:\x, which does not start with C:\Game\ and so
        // returns false.
        try
        {
            string basePath = Path.GetFullPath(baseDir);
            // The trailing separator stops a sibling such as C:\Game2 from matching the prefix
            // C:\Game.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, path));
            // The comparison ignores case.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            // Any exception, such as from invalid path characters, counts as outside.
            return false;
        }
    }

    // Extract the GUID from a properties XML string
    static string extractGUID(string xmlStr)
    {
        // Returns the text between the first DevString start tag and the first </DevString>; when
        // either tag is missing, a fixed fallback GUID string is returned.
        int firstDevString = xmlStr.IndexOf("<DevString d:type=\"cDeltaString\">");
        int lastDevString = xmlStr.IndexOf("</DevString>");
        if (firstDevString >= 0 && lastDevString >= 0)
        {
            return xmlStr.Substring(firstDevString + "<DevString d:type=\"cDeltaString\">".Length,
                lastDevString - firstDevString - "<DevString d:type=\"cDeltaString\">".Length);
        }
        return "00000000-0000-0000-0000-000000000000";
    }
    
    // Hack to overcome caching of invalid blueprints - really the legacy "Blueprint.pak" relic should be
    // removed at source
    private void DeleteAllBlueprintsPak(bool showProgress)
    {
        // Only paks two levels below Assets are found, i.e. Assets\<a>\<b>\Blueprints.pak.
        String strAssetsDir = Path.Combine(sDeployment.FullName, "Assets");
        // With progress shown, the form is disabled and the bar starts at 0 of 1, then grows by
        // the number of paks found.
        if (showProgress)
        {
            this.Enabled = false;
            PackagesProgressBar.Visible = true;
            PackagesProgressBar.BringToFront();
            PackagesProgressBar.Maximum = 1;
            PackagesProgressBar.Value = 0;
            Application.DoEvents();
        }
        try
        {
            ArrayList blueprintPaks = new ArrayList();
            DirectoryInfo assetsDirInfo = new DirectoryInfo(strAssetsDir);
            foreach (DirectoryInfo dirInfo in assetsDirInfo.GetDirectories())
            {
                foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
                {
                    FileInfo pakFile = new FileInfo(Path.Combine(subDir.FullName, "Blueprints.pak"));
                    if (pakFile.Exists)
                        blueprintPaks.Add(pakFile);
                }
            }
            if (showProgress)
            {
                PackagesProgressBar.Maximum += blueprintPaks.Count;
                PackagesProgressBar.Value = 1;
                Application.DoEvents();
            }
            // Any exception while scanning or deleting stops the remaining deletions and is
            // swallowed.
            foreach (FileInfo fi in blueprintPaks)
            {
                fi.Attributes = FileAttributes.Normal;
                fi.Delete();
                if (showProgress)
                    PackagesProgressBar.Value += 1;
            }
        }
        catch (Exception)
        {
        }
        // Re-enables the form and hides the bar even after an exception.
        if (showProgress)
        {
            this.Enabled = true;
            PackagesProgressBar.Visible = false;
            Application.DoEvents();
        }

    }

    // Function to copy a folder directory from and to
    void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
    {
        // Copies subfolders first, depth-first, creating each one under the target, then copies
        // this folder's files.
        foreach (DirectoryInfo dir in source.GetDirectories())
            CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
        foreach (FileInfo file in source.GetFiles())
        {
            String intoTarget = System.IO.Path.Combine(target.FullName, file.Name);
            // Only add file if it doesn't already exist.
            try
            {
                // A file is copied only when no file with that name exists, and an IOException is
                // ignored. Progress advances only for files that are copied.
                if (!File.Exists(intoTarget))
                {
                    file.CopyTo(intoTarget);
                    PackagesProgressBar.Value += 1;
                    Application.DoEvents();
                }
            }
            catch (IOException)
            {
                // Full file exists.  Attempt to proceed.
            }

        }
    }

    /// <summary>
    /// Used when the settings file is missing or does not deserialize; loadOptions saves straight
    /// afterwards.
    /// </summary>
    private void setOptionsFromDefault()
    {
        mOptions = mOptionDefaults;
    }

    /// <summary>
    /// Fills slots 1 to 11: 1 resolution, 2 full screen, 3 anti-aliasing, 4 to 7 fixed values, 8
    /// and 9 the audio checkboxes, 10 the language code, 11 the monitor arrangement. Slots 0 and 12
    /// are set by loadOptions.
    /// </summary>
    private void setOptionsFromDialog()
    {
        // A resolution text starting with '-' falls back to 1024x768. The text must not be empty.
        mOptions[1] = ResolutionsCB.Text[0] == '-' ? "1024x768" : ResolutionsCB.Text.Trim();
        mOptions[2] = FullScreenCB.Checked ? "true" : "false";
        mOptions[3] = AntiAliasingCB.Text;

        //  Set option defaults for features no longer editable via the launcher
        mOptions[4] = "false";
        mOptions[5] = "false";
        mOptions[6] = "true";
        mOptions[7] = "false";

        //  Audio options
        mOptions[8] = AudioList.GetItemChecked(0) ? "true" : "false";
        mOptions[9] = AudioList.GetItemChecked(1) ? "true" : "false";

        //  Languages, these are listed in file order
        mOptions[10] = mValidLanguages[LanguageCB.SelectedIndex];

        // The language code is looked up by SelectedIndex, so the combo box items must keep the
        // order of mValidLanguages.
        mOptions[11] = MonitorArrangementCB.Text;
    }

    /// <summary>
    /// Reads the same fixed slots that setOptionsFromDialog writes. mSettingsChanged is cleared
    /// last, so freshly loaded values count as unchanged.
    /// </summary>
    private void putOptionsInDialog()
    {
        //  Go through all the options explicitly rather than doing an 'IndexOf' on them - this method assumes
        //  that the list won't change order
        ResolutionsCB.Text = mOptions[1];
        FullScreenCB.Checked = (mOptions[2] == "true");
        AntiAliasingCB.Text = mOptions[3];

        //  4, 5, 6 and 7 are all unused now

        AudioList.SetItemChecked(0, (mOptions[8] == "true"));
        AudioList.SetItemChecked(1, (mOptions[9] == "true"));

        // Selects the index whose code equals slot 10 exactly.
        int iter = 0;
        bool foundLanguage = false;
        foreach (String language in mValidLanguages)
        {
            // Select current language if found.
            if (language == mOptions[10])
            {
                LanguageCB.SelectedIndex = iter;
                foundLanguage = true;
            }
            iter++;
        }

        // Select English by default.

        // English language code is a constant across platforms.
        // Don't use i18n.
        if (!foundLanguage)
        {
            // With no exact match, the last entry equal to "en" ignoring case is chosen; if there
            // is none, the selection is left unchanged.
            iter = 0;
            foreach (String language in mValidLanguages)
            {
                if (
                        String.Compare(language, "en", System.StringComparison.InvariantCultureIgnoreCase) == 0
                    )
                {
                    LanguageCB.SelectedIndex = iter;
                }
                iter++;
            }
        }
        MonitorArrangementCB.Text = mOptions[11];

        mSettingsChanged = false;
    }
    // save the launcher options to disk
    private void saveOptions()
    {
        // Writes mOptions as an XML string array to settingsName, replacing any earlier file.
        XmlSerializer s = new XmlSerializer(typeof(string[]));

        TextWriter w = new StreamWriter(settingsName);

        s.Serialize(w, mOptions);

        w.Close();
    }

    /// <summary>
    /// Loads settingsName and migrates older formats into mOptions. A missing file or one that
    /// fails to deserialize resets the options to the defaults and saves them.
    /// </summary>
    private void loadOptions()
    {

        string[] options = null;

        if (File.Exists(settingsName))
        {
            XmlSerializer s = new XmlSerializer(typeof(string[]));
            TextReader r = new StreamReader(settingsName);
            bool good = false;

            try
            {
                options = (string[])(s.Deserialize(r));
                good = true;
            }
            catch (Exception)
            {
            }

            r.Close();

            if (good)
            {
                int comparator = 0;
                try
                {
                    // Slot 0 is the format version; text that does not parse, or a number outside
                    // 0 to 2, counts as 0.
                    comparator = int.Parse(options[0]);
                    if (comparator < 0 || comparator > 2)
                    {
                        comparator = 0;
                    }
                }
                catch(Exception)
                {
                    //  Force an options reset if the options file didn't have the right version numebr
                    comparator = 0;
                }

                //  Test out the version of the settings
                switch (comparator)
                {
                    // Version 0 files have no version slot, so each entry moves up one place, e.g.
                    // an old [resolution, fullscreen, ...] lands in slots 1, 2, and so on, and the
                    // language is set to "en".
                    case 0:
                        // The old unversioned options - version[0], assume a relatively
                        // compatible version[1]... and add language[10] to the end

                        //  Reshuffle the v[1] settings to v[2] internals, then append
                        //  the language setting at the end
                        int index = 1;
                        foreach (String option in options)
                        {
                            mOptions[index] = option;
                            index++;
                        }
                        mOptions[10] = "en";
                        break;
                    // Version 1 is copied slot for slot, and an "en-gb" language is changed to
                    // "en".
                    case 1:
                        //  Just set it - needs conversion for new language settings

                        options.CopyTo(mOptions, 0);

                        if (options[10] == "en-gb")
                        {
                            mOptions[10] = "en";
                        }
                        break;

                    // Version 2 is copied as it is.
                    default:
                        //  Just set it, it's a recognized version
                        options.CopyTo(mOptions, 0);
                        break;
                }


                bool updateAndSave = false;

                bool cacheInvalidated = false;
                //  A newer version may be read deliberately
                if (options.Length != 13 || options[12] != RailWorks.Properties.Version)
                {
                    // A file without exactly 13 slots, or with another launcher version string, is
                    // stamped with the current version. It is then saved and triggers deletion of
                    // every Blueprints.pak cache.
                    mOptions[12] = RailWorks.Properties.Version;
                    updateAndSave = true;
                    cacheInvalidated = true;
                }

                //  Converting options means we should save
                if (comparator != 2)
                {
                    //  Resist the urge to DRY this up, really resist it.
                    mOptions[0] = 2.ToString();
                    // Any format other than 2 is stamped as 2 and saved.
                    updateAndSave = true;
                }

                if (updateAndSave == true)
                    saveOptions();


                if (cacheInvalidated)
                {
                    // Prevent any launches while deleting blueprint cache.
                    StartBtn.Enabled = false;
                    Application.DoEvents();
                    // The Start button stays disabled while the caches are deleted.
                    DeleteAllBlueprintsPak(true);
                    // Allow launches again.
                    StartBtn.Enabled = true;
                    Application.DoEvents();
                }
            }
            else
            {
                setOptionsFromDefault();
                saveOptions();
            }
        }
        else
        {
            setOptionsFromDefault();
            saveOptions();
        }
    }

    /// <summary>
    /// mLoadingOptions stays true across loading, language setup and filling the controls. The
    /// language from slot 10 is set before the strings are localised and the dialog is filled.
    /// </summary>
    private void loadAndProcessOptions()
    {
        mLoadingOptions = true;
        loadOptions();

        SetLanguage(mOptions[10].ToCharArray());
        LocaliseStrings();

        putOptionsInDialog();
        mLoadingOptions = false;
    }

    /// <summary>
    /// Appends one flag for each keyword found in a checked item's text, so one item can add
    /// several flags. mCommandLine is appended to and is not cleared first.
    /// </summary>
    private void setCommandLineFromDialog()
    {
        // These are the only options remaining
        foreach (string s in cmdLineOptionList.CheckedItems)
        {
            if (s.Contains("LogMate")) mCommandLine += " -LogMate";
            if (s.Contains("3D")) mCommandLine += " -Show3DPaths";
            if (s.Contains("Lua")) mCommandLine += " -lua-debug-messages";
            if (s.Contains("Driver")) mCommandLine += " -ShowDriverList";
            if (s.Contains("Async")) mCommandLine += " -EnableAsyncKeys";
            if (s.Contains("ControlStateDialog")) mCommandLine += " -ShowControlStateDialog";
            if (s.Contains("Enable Backups")) mCommandLine += " --enable-backups";
        }
    }

    /// <summary>
    /// Designer components are released only when disposing explicitly; the base form disposes
    /// itself in both cases.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if ( disposing && components != null )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }
}
}
