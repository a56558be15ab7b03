/*
 * Reads, upgrades and stores the form's user options, then uses them to set up the language and
 * the dialog controls. The options are an XML-serialized string array kept in settingsName and
 * mirrored in mOptions. loadAndProcessOptions runs loadOptions, which may save the file and delete
 * blueprint paks on upgrade. It then applies the language at index 10 and fills the dialog, and if
 * loading set mFetchGraphicsCardScore, it picks a graphics preset from the system score. Helpers
 * build the launch command line from checked list items, find a group's checked radio button and
 * fill the anti-aliasing labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WrapperNS
{
    public partial class Wrapper : Form
    {
        /// <summary>
        /// Load user options
        /// </summary>
        private void loadOptions()
        {
            // A missing file takes the else branch below, which writes defaults and asks for the
            // graphics score to be fetched.
            if (File.Exists(settingsName))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));

                string[] loadedValues = null;

                Boolean success = false;
                using (TextReader textReader = new StreamReader(settingsName))
                {
                    // Any deserialization error is swallowed and leaves success false, so a
                    // corrupt file is replaced by defaults.
                    try
                    {
                        loadedValues = (string[]) xmlSerializer.Deserialize(textReader);
                        success = true;
                    }
                    catch (Exception)
                    {
                    }
                    textReader.Close();
                }



                if (success)
                {
                    int wrapperVersionNumber = 0;
                    try
                    {
                        // Index 0 holds the format version; an unparsable value, a missing entry
                        // or anything outside 0 to 3 is treated as the oldest format, 0.
                        wrapperVersionNumber = int.Parse(loadedValues[0]);
                        if ((wrapperVersionNumber < 0) || (wrapperVersionNumber > 3))
                        {
                            wrapperVersionNumber = 0;
                        }
                    }
                    catch (Exception)
                    {
                        wrapperVersionNumber = 0;
                    }


                    // Format 0 had no version slot, so each stored value shifts up one place: a
                    // file of 9 values fills mOptions[1] to mOptions[9], and the language at index
                    // 10 is then forced to "en".
                    switch (wrapperVersionNumber)
                    {
                        // version 1.0.0
                        case 0:  
                            {
                                int i = 1;
                                foreach (string loadedValue in loadedValues)
                                {
                                    mOptions[i] = loadedValue;
                                    i++;
                                }
                                mOptions[10] = "en";
                                break;
                            }

                        // version 1.1.0
                        case 1:  
                            {
                                // Formats 1 and later use the same layout as mOptions from index
                                // 0, so mOptions must be at least as long as the loaded array.
                                loadedValues.CopyTo(mOptions, 0);
                                if (loadedValues[10] == "en-gb") // for a pre v 1.2.0 bug
                                {
                                    mOptions[10] = "en";
                                }
                                break;
                            }

                        // version 1.2.0
                        case 2:  
                            {
                                // Format 2 had no entries 12 to 14, so they get defaults, and the
                                // graphics score is fetched to choose a preset automatically.
                                loadedValues.CopyTo(mOptions, 0);
                                // add new options with default values ...
                                mOptions[12] = "true";
                                mOptions[13] = "low";
                                mOptions[14] = "0";
                                mFetchGraphicsCardScore = true;
                                break;
                            }

                        // version 1.3.0
                        default:
                            {

                                loadedValues.CopyTo(mOptions, 0);


                                break;
                            }
                    }
                    Boolean needToSave = false;
                    {
                        Boolean needDeleteFiles = false;
                        // Index 16 stamps the RailWorks.Properties.Version that wrote the file; a
                        // length other than 17 or a different stamp updates the stamp, saves, and
                        // deletes all blueprint paks.
                        if ((loadedValues.Length != 17) || (loadedValues[16] != RailWorks.Properties.Version))
                        {
                            mOptions[16] = RailWorks.Properties.Version;
                            needToSave = true;
                            needDeleteFiles = true;
                        }
                        if (wrapperVersionNumber != 3) // Update to v 1.3.0
                        {
                            // Writing 3 means the next load takes the default branch and does not
                            // save again.
                            mOptions[0] = 3.ToString();
                            needToSave = true;
                        }
                        if (needToSave)
                        {
                            // Saving comes before the pak deletion, so the new stamp and version
                            // are already written when the deletion starts.
                            saveOptions();
                        }
                        if (needDeleteFiles) // Necessary on upgrade (no need for this on fresh install)
                        {
                            // The start button stays disabled while the deletion runs; DoEvents
                            // lets the change repaint before and after this blocking call.
                            StartBtn.Enabled = false;
                            Application.DoEvents();
                            DeleteAllBlueprintsPak(true);
                            StartBtn.Enabled = true;
                            Application.DoEvents();
                        }
                    }
                }
                else
                {
                    mFetchGraphicsCardScore = true;
                    setOptionsFromDefault();
                    saveOptions();
                }
            }
            else
            {
                mFetchGraphicsCardScore = true;
                setOptionsFromDefault();
                saveOptions();
            }
        }

        private void loadAndProcessOptions()
        {
            // The flag is up only while options are loaded and copied into the dialog, and it is
            // lowered before the score-based radio button change below.
            mLoadingOptions = true;

            loadOptions();
            // The language has to be set before strings are localised and the dialog is filled.
            SetLanguage(mOptions[10]);
            LocaliseStrings();
            putOptionsInDialog();

            mLoadingOptions = false;

            if (mFetchGraphicsCardScore)
            {
                // A score below 4 gives low, above 5 gives high, and 4 or 5 gives medium. For
                // example, 5 selects BasicMediumRB. The flag is then cleared so this runs only
                // once.
                int score = RWGetSystemScore();
                if (score < 4)
                {
                    BasicLowRB.Checked = true;
                    mBasicSettingToSim = "low";
                }
                else if (score > 5)
                {
                    BasicHighRB.Checked = true;
                    mBasicSettingToSim = "high";
                }
                else
                {
                    BasicMediumRB.Checked = true;
                    mBasicSettingToSim = "medium";
                }
                mFetchGraphicsCardScore = false;
            }
        }

        /// <summary>
        /// Each checked item adds every switch whose keyword its text contains, so one item can add
        /// several switches. mCommandLine is only appended to here, so repeated calls add the
        /// switches again.
        /// </summary>
        private void setCommandLineFromDialog()
        {
            foreach (string item in cmdLineOptionList.CheckedItems)
            {
                if (item.Contains("LogMate")) 
                {
                    mCommandLine += " -LogMate";
                }
                if (item.Contains("3D"))
                {
                    mCommandLine += " -Show3DPaths";
                }
                if (item.Contains("Lua"))
                {
                    mCommandLine += " -lua-debug-messages";
                }
                if (item.Contains("Driver"))
                {
                    mCommandLine += " -ShowDriverList";
                }
                if (item.Contains("Async"))
                {
                    mCommandLine += " -EnableAsyncKeys";
                }
                if (item.Contains("ControlStateDialog"))
                {
                    mCommandLine += " -ShowControlStateDialog";
                }
                if (item.Contains("Enable Backups"))
                {
                    mCommandLine += " --enable-backups";
                }
                if (item.Contains("Multi-Core"))
                {
                    mCommandLine += " -Multicore";
                }
            }
        }

        /// <summary>
        /// Returns the first checked RadioButton directly inside the group box, or null if none is
        /// checked; nested containers are not searched.
        /// </summary>
        private RadioButton GetGroupBoxCheckedRadioButton(GroupBox gb)
        {
            foreach (Control c in gb.Controls)
            { 
                RadioButton rb = c as RadioButton;
                if ((rb != null) && rb.Checked)
                {
                    return rb;
                }
            }
            return null;
        }

        private void PopulateAALabels(int level)
        {
            // level is used directly as the index into AntiAliasingTypes.
            AntiAliasingTypeItem aat = AntiAliasingTypeItem.AntiAliasingTypes[level];

            AntiAliasingL.Text = RWGetLocalisedStr(aat.Description);

            MLAAL.Text = aat.MLAA ? RWGetLocalisedStr("RS_TXT_YES") : RWGetLocalisedStr("RS_TXT_NO");
            // An MSAA of 0 shows the localised off text; any other value, such as 4, shows " x 4".
            MSAAL.Text = (aat.MSAA == 0) ? RWGetLocalisedStr("RS_TXT_OFF") : " x " + aat.MSAA.ToString();
            AANameL.Text = aat.DisplayName;

            // A 1 by 1 supersampling size means no SSAA and shows as off; a size of 2 by 2 shows
            // "2 x 2".
            if ((aat.SSAASize.Width == 1) && (aat.SSAASize.Height == 1))
            {
                SSAAL.Text = RWGetLocalisedStr("RS_TXT_OFF");
            }
            else
            {
                SSAAL.Text = aat.SSAASize.Width.ToString() + " x " + aat.SSAASize.Height.ToString();
            }

        }

        #region [ Designer code ]

        /// <summary>
        /// Designer-created components are released only when disposing is true; the base Form is
        /// disposed in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion [ Designer code ]
    }

}
