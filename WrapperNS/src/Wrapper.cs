using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace WrapperNS
{
    public partial class Wrapper : Form
    {
        #region AddOn

        #region | RSOpen etc |

        /// <summary>
        /// Enables the installation of any packages distributed by our sweat and toil as an Add-On
        /// </summary>
        private void AddOnInstall()
        {
            DialogResult result = MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON_WARNING"), 
                                                        RWGetLocalisedStr("RS_TXT_WRAPPER_WARNING"), 
                                                        MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                // Find the installed Train Simulator
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "RailWorks");

                DirectoryInfo trainSimDirInfo = new DirectoryInfo(folder);
                // Delete it, clean it, wipe it, scrub it, and bleach the floor it was walking on
                if (trainSimDirInfo.Exists) trainSimDirInfo.Delete(true);

                // Put back something of a Train Simulator with a single route / no scenarios
                // so I can hit our internal extraction routines
                string smallRouteStr =
    XML_IDENT + "\r\n" +
@"<cRecordSet xmlns:d=""http://www.brimedor.com/TnT/2003/Delta"" d:version=""1.0"" d:id=""120344504"">
	<Record>
		<cRouteProperties d:id=""120378112"">
			<ID>
				<cGUID>
					<UUID>
						<e d:type=""sUInt64"">1</e>
						<e d:type=""sUInt64"">0</e>
					</UUID>
					<DevString d:type=""cDeltaString"">00000001-0000-0000-0000-000000000000</DevString>
				</cGUID>
			</ID>
			<DisplayName/>
			<InfrastructureModified/>
			<BlueprintID/>
			<MaxGhostTrains/>
			<GhostServiceFrequency/>
			<GhostEntry/>
			<Skies/>
			<WeatherBlueprint/>
			<TerrainBlueprint/>
			<LockCounter/>
			<Locked/>
			<MapProjection/>
			<RBlueprintSetPreLoad/>
		</cRouteProperties>          
	</Record>
</cRecordSet>";
                string railsimContentStr = Path.Combine(folder, "Assets");
                string contentStr = Path.Combine(folder, "Content");
                string routeStr = Path.Combine(contentStr, "Routes");
                string routeGuidStr = Path.Combine(routeStr, "76b3a3f0-c9b0-48f2-9eff-1af9b00166d6");
                string uninstStr = Path.Combine(folder, "PackageUninstallInfo");

                new DirectoryInfo(railsimContentStr).Create();
                DirectoryInfo RoutesDirInfo = new DirectoryInfo(routeStr); RoutesDirInfo.Create();
                File.WriteAllText(Path.Combine(contentStr, "Routes.xml"), smallRouteStr);
                new DirectoryInfo(routeGuidStr).Create();
                DirectoryInfo PackageUninstallInfoDI = new DirectoryInfo(uninstStr);

                //Hack for RW5 - the serializer checks the registry to see if RS is installed so it can find SOMETHING.bin files...
                object origRegValue = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
                    "InstallLocation",
                    null);
                Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
                                   "InstallLocation",
                                   folder);

                // Copy "LogMate.exe" into the installation folder as RailSim.exe so we can run it
                // as a generic app that takes arguments but annoys us with "Run as a service" dialogues.
                FileInfo rsSource = new FileInfo("LogMate.exe");
                FileInfo rsDest = new FileInfo(Path.Combine(folder, "RailSim.exe"));
                if (rsDest.Exists)
                    rsDest.Attributes = FileAttributes.Normal;
                rsSource.CopyTo(rsDest.FullName, /*Overwrite*/true);
                if (rsDest.Exists)
                    rsDest.Attributes = FileAttributes.Normal;


                // The serializer for installing Add-Ons will use RailSim.exe
                // Run the serializer and get it all installed.
                AddOnInstall odInstallConfigDialog = new AddOnInstall();
                odInstallConfigDialog.AddOnRSLocationTB.Text = trainSimDirInfo.FullName;
                odInstallConfigDialog.ShowDialog(this);

                // Restore whatever original registry value we got
                if (origRegValue != null)
                {
                    Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}",
                                        "InstallLocation",
                                        origRegValue);
                }
                else
                {
                    Registry.LocalMachine.DeleteSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0824EE6D-137F-4B83-9628-8E7B000BEBA6}");
                }

                // Test this whole thing
                if (!PackageUninstallInfoDI.Exists)
                {
                    MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_NO_ADD_ONS"));
                    trainSimDirInfo.Delete(true);
                    return;
                }

                AddOnPackages odAddOnDialog = new AddOnPackages();
                foreach (FileInfo fi in PackageUninstallInfoDI.GetFiles("*.inf")) odAddOnDialog.AddOnList.Items.Add(fi.Name);


                if (odAddOnDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // For each selected package, extract a PackageINF
                    ArrayList ourPackageINFs = new ArrayList();
                    string packageName = null;
                    foreach (ListViewItem item in odAddOnDialog.AddOnList.Items)
                    {
                        if (item.Checked)
                        {
                            FileInfo infPath = PackageUninstallInfoDI.GetFiles(item.Text)[0];
                            PackageINF pki = new PackageINF(folder);
                            if (pki.load(infPath))
                            {
                                ourPackageINFs.Add(pki);
                                if (packageName == null)
                                    packageName = Path.GetFileNameWithoutExtension(infPath.Name);
                            }
                        }
                    }

                    // Consume the Routes.xml, splitting it out into pieces
                    FileInfo routesXML = new FileInfo(Path.Combine(contentStr, "Routes.xml"));
                    if (routesXML.Exists)
                    {
                        string mangledRouteXMLStr;
                        using (StreamReader sr = routesXML.OpenText())
                        {
                            mangledRouteXMLStr = sr.ReadToEnd();
                        }
                        int firstRoutePropertiseIndex = mangledRouteXMLStr.IndexOf("<cRouteProperties");
                        int lastRoutePropertiesIndex = mangledRouteXMLStr.IndexOf("</Record>");
                        if ((firstRoutePropertiseIndex != -1) && (lastRoutePropertiesIndex != -1))
                        {
                            splitRouteXMLStr(mangledRouteXMLStr.Substring(firstRoutePropertiseIndex, lastRoutePropertiesIndex - firstRoutePropertiseIndex),
                                                RoutesDirInfo);
                        }
                        routesXML.Delete();
                    }

                    // Raid each unpackaged route for it's scenarios, making serz extract them for us.
                    foreach (DirectoryInfo routeRootDI in RoutesDirInfo.GetDirectories())
                    {
                        DirectoryInfo routeDI = new DirectoryInfo(Path.Combine(RoutesDirInfo.FullName, routeRootDI.Name));
                        foreach (FileInfo fi in routeDI.GetFiles("Scenarios.bin"))
                        {
                            System.Diagnostics.Process myChildProc = System.Diagnostics.Process.Start("serz.exe", '\"' + fi.FullName + '\"');
                            myChildProc.WaitForExit();
                            FileInfo scenarioInfo = new FileInfo(Path.Combine(routeDI.FullName, "Scenarios.xml"));
                            if (scenarioInfo.Exists)
                            {
                                string mangledScenarioXMLStr;
                                using (StreamReader sr = scenarioInfo.OpenText())
                                {
                                    mangledScenarioXMLStr = sr.ReadToEnd();
                                }
                                int firstScenarioIndex = mangledScenarioXMLStr.IndexOf("<cScenarioProperties");
                                int lastScenarioIndex = mangledScenarioXMLStr.IndexOf("</Record>");
                                if ((firstScenarioIndex != -1) && (lastScenarioIndex != -1))
                                {
                                    splitScenariosXMLStr(mangledScenarioXMLStr.Substring(firstScenarioIndex, lastScenarioIndex - firstScenarioIndex),
                                                            routeDI);
                                }
                                fi.Delete();
                                scenarioInfo.Delete();
                            }
                        }
                    }

                    // Blat the changes
                    rsDest.Attributes = FileAttributes.Normal;
                    rsDest.Delete();
                    PackageUninstallInfoDI.Delete(true);

                    // Recursively generate all the package files - easiest way to do this is create a Package and scan the files
                    Package container = new Package();

                    int offset = trainSimDirInfo.FullName.Length + 1;
                    ArrayList purgeList = new ArrayList();
                    foreach (FileInfo file in trainSimDirInfo.GetFiles("*.*", SearchOption.AllDirectories))
                    {
                        string lString = file.FullName.Substring(offset);
                        if ((file.Name == "Scenarios.bin") ||   // Without deleting these (and the routes.xml files that
                            (file.Name == "Routes.xml") ||      // spawned them), they interfere with future operation
                            (file.Extension == ".bak") ||       // "bak" files corrupt things
                            (file.Extension == ".tgt"))         // get in the way
                        {
                            purgeList.Add(lString);
                            file.Delete();
                        }
                        else
                        {
                            container.Assets.Add(lString, null);
                            if (new FileInfo(lString).Exists)
                                purgeList.Add(lString);
                        }
                    }

                    PackagesProgressBar.Visible = true;
                    PackagesProgressBar.BringToFront();
                    PackagesProgressBar.Maximum = container.Assets.Count;
                    PackagesProgressBar.Value = 0;

                    // Copy the routes back
                    CopyFilesRecursively(trainSimDirInfo, new DirectoryInfo("."));

                    // Package the Package
                    container.Protection = eProtection.eProtected;

                    PackagesProgressBar.Visible = false;

                    // Fetch a new name
                    bool lRepackage = false;
                    AddOnName odAddOnNameDialog = new AddOnName();
                    string lName = null;
                    odAddOnNameDialog.AddOnNameTB.Text = packageName;
                    do
                    {
                        odAddOnNameDialog.ShowDialog(this);
                        lName = odAddOnNameDialog.AddOnNameTB.Text.Trim();
                        // Test it
                        lRepackage = !mPackages.ContainsKey(lName);
                        if (!lRepackage)
                            MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_EXISTS_ERROR"));
                        else
                        {
                            try { System.IO.Path.GetFullPath(lName); }
                            catch (Exception) { lRepackage = false; }
                            if (!lRepackage) MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_INVALID_FILENAME"));
                        }
                    } while (!lRepackage);

                    container.Name = lName;
                    container.Author = "RSAddOn";
                    container.MD5 = container.calcMD5("Oo Look!  A squirrel!");
                    container.savePI();
                }

                // Clean everything back up
                trainSimDirInfo.Delete(true);
                BuildAssets();
                BuildPackages();
            }
        }

        #endregion

        #endregion


        #region | Package Management |

        /// <summary>
        /// Install a number of packages as selected by the use in a file dialog
        /// </summary>
        private void PackageInstall()
        {
            new DirectoryInfo(TEMP_FOLDER).Create();
            OpenFileDialog saveFileDialog1 = new OpenFileDialog();
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog1.Filter = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_MANAGER_FILTER");
            saveFileDialog1.Title = RWGetLocalisedStr("RS_TXT_WRAPPER_LOAD_PACKAGE");
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Multiselect = true;

            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string filename in saveFileDialog1.FileNames)
                {
                    PackageInstall(filename);
                }
            }
            BuildAssets();
            BuildPackages();
        }

        /// <summary>
        /// Install the package into the .PI folder if it's not already been installed
        /// </summary>
        /// <param name="filename">Package to install into the .PI folder</param>
        private void PackageInstall(string filename)
        {
            string piFile = Path.Combine("PackageInfo", Path.GetFileNameWithoutExtension(filename) + ".pi");
            FileInfo fileInfo = new FileInfo(piFile);
            if ((!fileInfo.Exists) || (MessageBox.Show(this, RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED"), 
                                                            RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED_TITLE"), 
                                                            MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                ProcessRPK(filename, piFile, RWGetLocalisedStr("RS_TXT_WRAPPER_RAILSIM"), eProtection.eUnprotected);
            }
        }

        /// <summary>
        /// Decant an RPK, cloning unrecognised files into our package, and spawning entry level XML files into it's subdirectories as they are found.
        /// </summary>
        /// <param name="rpkFilename"></param>
        /// <param name="piFilename"></param>
        private void ProcessRPK(string rpkFilename, string piFilename, string defaultAuthor, eProtection defaultProtection)
        {
            FileInfo rpkFile = new FileInfo(rpkFilename);
            FileStream inputStream = rpkFile.OpenRead();

            // See if we have apackage header
            string author = defaultAuthor;
            eProtection protection = defaultProtection;
            int infoOffset = 0;
            if (Path.GetExtension(rpkFilename) == ".rwp")
            {
                byte[] textBuffer = new byte[inputStream.ReadByte()];
                inputStream.Read(textBuffer, 0, textBuffer.Length);
                protection = (eProtection)(inputStream.ReadByte());
                author = UTF8Encoding.UTF8.GetString(textBuffer);
            }
            else
            {
                infoOffset = 1;
            }

            // Create a package to house what we're about to unpack
            Package newPackage = new Package();
            newPackage.Name = Path.GetFileNameWithoutExtension(rpkFile.Name);
            newPackage.Author = author;
            newPackage.Protection = protection;

            ZipFile rpkZip = new ZipFile(inputStream);

            int entryCount = 0;
            bool collisions = false;

            PackagesProgressBar.Visible = true;
            PackagesProgressBar.BringToFront();

            mData = new byte[mDataLen];

            ArrayList collisionList = new ArrayList();
            ArrayList emptyList = new ArrayList();

            foreach (ZipEntry anEntry in rpkZip)
            {
                string lString = anEntry.Name.Substring(infoOffset);
                if (anEntry.Size == 0)
                    emptyList.Add(lString);
                if (mModel.Assets.ContainsKey(lString))
                {
                    collisionList.Add(lString);
                    collisions = true;
                }
                entryCount++;
            }

            rpkZip.Close();
            inputStream.Close();

            if (collisions && (new ModalErrorList(RWGetLocalisedStr("RS_TXT_WRAPPER_INSTALL"), RWGetLocalisedStr("RS_TXT_WRAPPER_ALREADY_INSTALLED"), collisionList).ShowDialog(this) == DialogResult.Cancel))
            {
                PackagesProgressBar.Visible = false;
                
                return;
            }

            // Confirm with the user that's he's ok with the zero-length files
            if (emptyList.Count > 0)
            {
                if (new ModalErrorList(RWGetLocalisedStr("RS_TXT_WRAPPER_INSTALL"), RWGetLocalisedStr("RS_TXT_WRAPPER_ZERO_BYTE_FILES"), emptyList).ShowDialog(this) == DialogResult.Cancel)
                {
                    PackagesProgressBar.Visible = false;
                    return;
                }
            }

            PackagesProgressBar.Maximum = entryCount;
            PackagesProgressBar.Value = 0;

            // Second pass for the extraction
            inputStream = rpkFile.OpenRead();

            // Skip over the information header if it was there
            if (Path.GetExtension(rpkFilename) == ".rwp")
            {
                int packCount = inputStream.ReadByte() + 1;
                while (packCount-- > 0) inputStream.ReadByte();
            }
            DeleteAllBlueprintsPak(false);

            ZipInputStream packageStream = new ZipInputStream((Stream)inputStream);

            // Extract the files to our file system recursively
            // The package will end up containing all the files that aren't well known
            ZipEntry nextEntry;
            while ((nextEntry = packageStream.GetNextEntry()) != null)
            {
                string lString = nextEntry.Name.Substring(infoOffset);
                ArrayList addNames = null;
                if (!IsInsideFolder(lString, "."))
                {
                    // Lies outside the installation folder
                }
                else if (Path.GetFileName(lString) == "Scenarios.bin")
                {
                    // Confuses serz
                }
                else if (Path.GetFileName(lString) == "Route.xml")
                    addNames = extractRouteDotXml(packageStream, nextEntry, infoOffset);
                else if (Path.GetFileName(lString) == "ScenarioInfo.xml")
                    addNames = extractScenarioInfoDotXml(packageStream, nextEntry, infoOffset);
                else
                {
                    if (!(Wrapper.sForbiddenExtensions.ContainsKey(Path.GetExtension(lString))))
                        extractRpkEntry(packageStream, lString);
                    addNames = new ArrayList();
                    addNames.Add(lString);
                }
                if (addNames != null)
                {
                    foreach (string aString in addNames)
                        newPackage.Assets[aString] = null;
                }
                PackagesProgressBar.Value += 1;
                Application.DoEvents();
            }

            packageStream.Close();
            inputStream.Close();
            PackagesProgressBar.Visible = false;

            newPackage.MD5 = newPackage.calcMD5("Oo Look!  A squirrel!");
            newPackage.savePI();
            mPackages[newPackage.Name] = newPackage;
        }
        #region | Standard Stuff |

        /// <summary>
        /// Take the raw bits of the RPK and smoosh them into the right directories for later massage
        /// </summary>
        /// <param name="anEntry">This is the 7Zip entry structure</param>
        /// <param name="rpkRoot">The store for this RPK we're building up</param>
        /// <returns></returns>
        private ArrayList extractRouteDotXml(ZipInputStream rpkStream,
                                   ZipEntry rpkEntry, int pathOffset)
        {
            // Fetch the XML into memory
            byte[] textBuffer = new byte[rpkEntry.Size];
            StreamUtils.ReadFully(rpkStream, textBuffer);
            int guidCount = (int)(textBuffer[0]);
            int headerOffset = (37 * guidCount) + 1 + 1;
            string routeXMLStr = UTF8Encoding.UTF8.GetString(textBuffer, headerOffset, (int)(rpkEntry.Size) - headerOffset);

            // Make a parent directory for our new properties file
            DirectoryInfo parentFolder = new DirectoryInfo(Path.GetDirectoryName(rpkEntry.Name.Substring(pathOffset)));
            return splitRouteXMLStr(routeXMLStr, parentFolder);
        }
        private ArrayList splitRouteXMLStr(string routeXMLStr, DirectoryInfo intoRoutesDI)
        {
            // Generate our filename and outfile
            string[] endTagStrings = new string[] { "\t\t</cRouteProperties>" };
            string[] xmlStrs = routeXMLStr.Split(endTagStrings, StringSplitOptions.RemoveEmptyEntries);
            ArrayList uglyGUIDFilenames = new ArrayList();
            foreach (string xmlStr in xmlStrs)
            {
                if (xmlStr.Trim().Length == 0) continue;
                string routeXMLString = xmlStr.Replace("<cRouteProperties d:id=",
                                                          "<cRouteProperties xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=");

                string guidStr = extractGUID(routeXMLString);
                string xmlPath = intoRoutesDI + @"\" + guidStr + @"\RouteProperties.xml";
                if (!IsInsideFolder(xmlPath, intoRoutesDI.FullName))
                    continue;
                FileInfo rpFile = new FileInfo(xmlPath);
                Directory.CreateDirectory(Path.GetDirectoryName(rpFile.FullName));
                if (rpFile.Exists) 
                    rpFile.Attributes = FileAttributes.Normal;
                using (TextWriter xmlWriter = rpFile.CreateText())
                {
                    xmlWriter.WriteLine(XML_IDENT);
                    xmlWriter.Write(routeXMLString);
                    xmlWriter.WriteLine(endTagStrings[0]);
                    xmlWriter.Close();
                }
                if (xmlPath[0] == '\\') 
                    xmlPath = xmlPath.Substring(1);
                uglyGUIDFilenames.Add(xmlPath);
            }
            return uglyGUIDFilenames;
        }
        private ArrayList extractScenarioInfoDotXml(ZipInputStream rpkStream,
                                 ZipEntry rpkEntry, int pathOffset)
        {
            // Fetch the Scenario properties into memory
            byte[] textBuffer = new byte[rpkEntry.Size];
            StreamUtils.ReadFully(rpkStream, textBuffer);
            int guidCount = (int)(textBuffer[0]);
            int headerOffset = (37 * guidCount) + 1 + 1;
            string scenarioXMLStr = UTF8Encoding.UTF8.GetString(textBuffer, headerOffset, (int)(rpkEntry.Size) - headerOffset);

            // Make a parent directory for our new properties file
            DirectoryInfo parentFolder = new DirectoryInfo(Path.GetDirectoryName(rpkEntry.Name.Substring(pathOffset)));
            return splitScenariosXMLStr(scenarioXMLStr, parentFolder);
        }
        private ArrayList splitScenariosXMLStr(string scenarioXMLStr, DirectoryInfo intoRouteDI)
        {
            ArrayList uglyGUIDFilenames = new ArrayList(1);
            string[] endTagStrings = new string[] { "\t\t</cScenarioProperties>" };
            string[] xmlStrs = scenarioXMLStr.Split(endTagStrings, StringSplitOptions.RemoveEmptyEntries);
            foreach (string xmlStr in xmlStrs)
            {
                if (xmlStr.Trim().Length == 0) continue;
                string scenarioXMLString = xmlStr.Replace("<cScenarioProperties d:id=",
                                                          "<cScenarioProperties xmlns:d=\"http://www.brimedor.com/TnT/2003/Delta\" d:version=\"1.0\" d:id=");

                // Generate our filename and outfile
                string guidStr = extractGUID(scenarioXMLString);
                string xmlPath = intoRouteDI + @"\Scenarios\" + guidStr + @"\ScenarioProperties.xml";
                if (!IsInsideFolder(xmlPath, intoRouteDI.FullName))
                    continue;
                FileInfo spFile = new FileInfo(xmlPath);
                Directory.CreateDirectory(Path.GetDirectoryName(spFile.FullName));
                if (spFile.Exists) 
                    spFile.Attributes = FileAttributes.Normal;
                using (TextWriter xmlWriter = spFile.CreateText())
                {
                    xmlWriter.WriteLine(XML_IDENT);
                    xmlWriter.Write(scenarioXMLString); 
                    xmlWriter.WriteLine(endTagStrings[0]);
                    xmlWriter.Close();
                }
                if (xmlPath[0] == '\\') 
                    xmlPath = xmlPath.Substring(1);
                uglyGUIDFilenames.Add(xmlPath);
            }
            return uglyGUIDFilenames;
        }

        /// <summary>
        /// Copy one entry from an RPK to the Assets directory
        /// </summary>
        /// <param name="rpkStream">Stream we're extracting from</param>
        /// <param name="filename"></param>
        private void extractRpkEntry(ZipInputStream rpkStream, string filename)
        {
            int size = 0;

            string path = Path.GetDirectoryName(filename);
            if (path.Length == 0)
            {
                return;
            }
            Directory.CreateDirectory(path);
            FileInfo fileInfo = new FileInfo(filename);
            FileAttributes oldAttributes = fileInfo.Attributes;
            if (((oldAttributes & FileAttributes.ReadOnly) != 0) && fileInfo.Exists)
            {
                fileInfo.Attributes -= FileAttributes.ReadOnly;
            }

            using (FileStream streamWriter = fileInfo.Create())
            {
                do
                {
                    size = rpkStream.Read(mData, 0, mDataLen);

                    if (size > 0)
                    {
                        streamWriter.Write(mData, 0, size);
                    }
                } while (size > 0);
            }
        }
        #endregion

        static private string extractGUID(string xmlStr)
        {
            int delimStart = xmlStr.IndexOf("<DevString d:type=\"cDeltaString\">");
            int delimEnd = xmlStr.IndexOf("</DevString>");
            if ((delimStart >= 0) && (delimEnd >= 0))
            {
                return xmlStr.Substring(delimStart + "<DevString d:type=\"cDeltaString\">".Length, delimEnd - delimStart - "<DevString d:type=\"cDeltaString\">".Length);
            }
            return "00000000-0000-0000-0000-000000000000";
        }
        #endregion

        /// <summary>
        /// Delete the Blueprints.pak from the Assets directory
        /// </summary>
        /// <param name="showProgress"></param>
        private void DeleteAllBlueprintsPak(bool showProgress)
        {
            string railsimContentStr = Path.Combine(sDeployment.FullName, "Assets");

            // Disable the dialog if this will take a while!
            if (showProgress)
            {
                Enabled = false;
                PackagesProgressBar.Visible = true;
                PackagesProgressBar.BringToFront();
                PackagesProgressBar.Maximum = 1;
                PackagesProgressBar.Value = 0;
                Application.DoEvents();
            }

            try
            {
                // Get hold of all the Blueprints.pak in the installation directory Assets folder
                // that are embedded sub directories only
                ArrayList blueprintList = new ArrayList();
                DirectoryInfo assetsDI = new DirectoryInfo(railsimContentStr);
                foreach (DirectoryInfo ethnicGroup in assetsDI.GetDirectories())
                {
                    foreach (DirectoryInfo madeUpName in ethnicGroup.GetDirectories())
                    {
                        FileInfo fi = new FileInfo(Path.Combine(madeUpName.FullName, "Blueprints.pak"));
                        if (fi.Exists)
                            blueprintList.Add(fi);
                    }
                }

                // Keep the UI happy if this will take a while
                // The artificial one takes into account the delay until Windows set's the ball
                // rolling on file deletion notifications on really slow kit.
                if (showProgress)
                {
                    PackagesProgressBar.Maximum += blueprintList.Count;
                    PackagesProgressBar.Value = 1;
                    Application.DoEvents();
                }

                // Delete the file
                foreach (FileInfo fi in blueprintList)
                {
                    fi.Attributes = FileAttributes.Normal;
                    fi.Delete();
                    if (showProgress)
                        PackagesProgressBar.Value += 1;
                }
            }
            catch (Exception)
            {
                // try our best - come on people, how often is a file locked in a GUI context!
            }

            // Let the user know things are happening
            if (showProgress)
            {
                Enabled = true;
                PackagesProgressBar.Visible = false;
                Application.DoEvents();
            }
        }

        #region Helpers

        /// <summary>
        /// Check that a path resolves to a location beneath the given base folder
        /// </summary>
        private static bool IsInsideFolder(string path, string baseFolder)
        {
            try
            {
                string baseFull = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copy all files and subdirectories recursively to another directory
        /// with zero warning and no ability to force overwriting of files
        /// </summary>
        /// <param name="source">Path to source root directory</param>
        /// <param name="target">Path to target directory_info</param>
        private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            // Copy the subdirectories
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            }

            // Skip any files that already exist
            foreach (FileInfo file in source.GetFiles())
            {
                string path = Path.Combine(target.FullName, file.Name);
                try
                {
                    if (File.Exists(path) == false)
                    {
                        file.CopyTo(path);
                        PackagesProgressBar.Value += 1;
                        Application.DoEvents();
                    }
                }
                catch (IOException)
                {
                    // whatever
                }
            }
        }

        #endregion

        #region | Customisation |

        /// <summary>
        /// Set all the options to their defaults - this is based upon the resolutions.  This is ONLY called if the settings file's options
        /// are an absolute duck to this version.
        /// </summary>
        private void setOptionsFromDefault()
        {
            mOptions = mOptionDefaults;
            Rectangle displayRect = Screen.GetBounds(this);
            mOptions[1] = displayRect.Width.ToString() + "x" + displayRect.Height.ToString();
        }

        /// <summary>
        /// Set all the options to the new settings, marking the dialog's data as clean
        /// </summary>
        private void setOptionsFromDialog()
        {
            {
                // Pull the standard settings out if we've got the the appropriate controls
                mOptions[1] = ResolutionsCB.Text[0] != '-' ? ResolutionsCB.Text.Trim() : "1024x768";
                mOptions[2] = FullScreenCB.Checked ? "true" : "false";
                mOptions[15] = chkVSync.Checked ? "true" : "false";
                mOptions[3] = AntiAliasingTB.Value.ToString();
                // Don't allow the Shadows and PostFX options to be enabled because they're not going to work
                // correctly with Wine, and RealTerreno is depended upon heavily by many routes.
                mOptions[4] = "false";
                mOptions[5] = "false";
                mOptions[6] = "true";
                mOptions[7] = "false";
                mOptions[8] = AudioList.GetItemChecked(0) ? "true" : "false";
                mOptions[9] = AudioList.GetItemChecked(1) ? "true" : "false";

                mOptions[10] = mValidLanguages[LanguageCB.SelectedIndex];

                mOptions[11] = MonitorArrangementCB.Text;

                {
                    mOptions[12] = TSXCB.Checked ? "false" : "true";

                    // Texture filtering
                    string textureFilteringValue = "0";
                    switch (TextureFilteringCB.SelectedIndex)
                    {
                        case 1://TriLinear
                            textureFilteringValue = "2";
                            break;
                        case 2://Anisotropic x 2
                            textureFilteringValue = "4";
                            break;
                        case 3://Anisotropic x 4
                            textureFilteringValue = "8";
                            break;
                        default: //Bi-Linear
                            textureFilteringValue = "0";
                            break;
                    }
                    mOptions[14] = textureFilteringValue;

                    foreach (Control aControl in BasicSettingsGB.Controls)
                    {
                        RadioButton aButton = aControl as RadioButton;
                        if (aButton != null)
                            if (aButton.Checked)
                            {
                                mOptions[13] = aButton.Tag as string;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Move all the option data into the appropriate parts of the dialog
        /// </summary>
        private void putOptionsInDialog()
        {
            {
                TSXCB.Checked = mOptions[12] != "true";
                ResolutionsCB.Text = mOptions[1];
                FullScreenCB.Checked = mOptions[2] == "true";
                chkVSync.Checked     = mOptions[15] == "true";
                int aa;
                if (int.TryParse(mOptions[3], out aa) && (aa > 0) && (aa < AntiAliasingTypeItem.AntiAliasingTypes.Length))
                    AntiAliasingTB.Value = aa;
                else
                    AntiAliasingTB.Value = 0;
                AudioList.SetItemChecked(0,        mOptions[8]  == "true");
                AudioList.SetItemChecked(1,        mOptions[9]  == "true");

                switch (mOptions[13])
                {
                    case "low":
                        BasicLowRB.Checked = true;
                        break;
                    case "medium":
                        BasicMediumRB.Checked = true;
                        break;
                    case "high":
                        BasicHighRB.Checked = true;
                        break;
                    case "custom":
                        BasicCustomRB.Checked = true;
                        break;
                }

                int i = 0;
                bool f = false;
                foreach (string s in mValidLanguages)
                {
                    if (s == mOptions[10])
                    {
                        LanguageCB.SelectedIndex = i;
                        f = true;
                    }
                    ++i;
                }

                if (!f)
                {
                    i = 0;
                    foreach (string s in mValidLanguages)
                    {
                        if (s.Equals("en", StringComparison.InvariantCultureIgnoreCase))
                            LanguageCB.SelectedIndex = i;
                        ++i;
                    }
                }

                MonitorArrangementCB.Text        = mOptions[11];

                // Texture filtering
                int aniso = int.Parse(mOptions[14]);
                int fStyle = 0;
                switch (aniso)
                {
                    case 2:
                        fStyle = 1;
                        break;
                    case 4:
                        fStyle = 2;
                        break;
                    case 8:
                        fStyle = 3;
                        break;
                    default: //Bi-Linear
                        fStyle = 0;
                        break;
                }
                TextureFilteringCB.SelectedIndex = fStyle;

                PopulateAALabels((int)AntiAliasingTB.Value);

                mSettingsChanged = false;
            }
        }
        private void saveOptions()
        {
            System.Xml.Serialization.XmlSerializer loSerializer = new XmlSerializer(typeof(string[]));
            TextWriter loTextWriter = new StreamWriter(settingsName);
            loSerializer.Serialize(loTextWriter, mOptions);
            loTextWriter.Close();
        }

        #endregion

    }
}
