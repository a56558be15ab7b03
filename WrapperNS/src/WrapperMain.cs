/*
 * Hosts the launcher form. Main runs it, and the constructor sets the shared static state and
 * loads the saved options. The handlers copy the settings tab into mOptions, test the display and
 * start the game through the native library imported below with the cdecl convention. Every
 * visible caption comes from RWGetLocalisedStr, so LocaliseStrings must run again after each
 * SetLanguage. mOptions is a positional string array shared by the dialog, the saved settings and
 * RWInitForWrapper. The remaining handlers swap button images on mouse events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WrapperNS
{
public partial class Wrapper : Form
{
    /// <summary>
    /// Every import below loads from this one library.
    /// </summary>
    private const string mGameLibName = "plugins\\GameManager.dll";

    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern int RWInitForWrapper(string commandLine, string[] options, bool assetEditor);
    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RWTestCurrentSettings(int width, int height, int aa, bool fs);
    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern int RWRun();
    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern int RWShutdown();
    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern string RWGetLocalisedStr(string key);
    /// <summary>
    /// The language code crosses to the native side as a char array built by OnLanguageChanged.
    /// </summary>
    [DllImport(mGameLibName, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetLanguage(char[] language);

    /// <summary>
    /// The constructor sets this, so other classes can reach the one form.
    /// </summary>
    public static Wrapper Instance;

    /// <summary>
    /// The game folder: the current folder the launcher starts in.
    /// </summary>
    public static DirectoryInfo sDeployment;

    /// <summary>
    /// Extensions of files that are never installed from a package nor listed as assets.
    /// </summary>
    public static Dictionary<string, HashSetNull> sForbiddenExtensions = new Dictionary<string, HashSetNull>(StringComparer.OrdinalIgnoreCase)
    {
        { ".exe", null }, { ".dll", null }, { ".com", null }, { ".bat", null }, { ".cmd", null }, { ".scr", null }, { ".msi", null }, { ".vbs", null }
    };

    /// <summary>
    /// Returns true for any layout Guid.TryParse accepts, with or without hyphens or braces.
    /// Returns false for null.
    /// </summary>
    public static bool IsGuid(string text)
    {
        Guid guid;
        return Guid.TryParse(text, out guid);
    }

    /// <summary>
    /// The settings file, also read by the asset editor.
    /// </summary>
    private const string settingsName = "WrapperSettings.xml";

    /// <summary>
    /// Values are read by position: element 1 is the resolution as WIDTHxHEIGHT, 2 is full screen
    /// as "true" or "false", 3 is the anti-aliasing level as an integer and 10 is the language
    /// code. StartBtn_Click passes every element except the first to the game.
    /// </summary>
    private string[] mOptionDefaults = { "2", "1024x768", "false", "0", "false", "false", "true", "false", "false", "false", "en", "1x1", RailWorks.Properties.Version };
    /// <summary>
    /// The working copy. The constructor clones it from mOptionDefaults, so edits never alter the
    /// defaults.
    /// </summary>
    private string[] mOptions;

    /// <summary>
    /// The languages of LanguageCB, in its order.
    /// </summary>
    private static readonly string[] mValidLanguages = { "en", "de", "it", "fr", "es", "nl", "pl", "ru" };

    private string mCommandLine = "";
    /// <summary>
    /// Settings_Changed sets this only while mLoadingOptions is false, so values put into controls
    /// during loading do not count as changes.
    /// </summary>
    private bool mSettingsChanged;
    private bool mLoadingOptions;

    private const string TEMP_FOLDER = "Temp";
    private const string XML_IDENT = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
    private const int mDataLen = 65536;
    private byte[] mData;

    /// <summary>
    /// Keyed by package Name. BuildPackages fills it and BuildAssets reads it, so packages must be
    /// built first.
    /// </summary>
    public Dictionary<string, Package> mPackages = new Dictionary<string, Package>();
    /// <summary>
    /// Replaced on every BuildAssets. It maps each path relative to the game folder to the names of
    /// the packages that list it.
    /// </summary>
    public AssetModel mModel = new AssetModel();

    /// <summary>
    /// Display names of routes and scenarios to their GUIDs.
    /// </summary>
    public Dictionary<string, string> mRouteNameMappings = new Dictionary<string, string>();
    public Dictionary<string, string> mScenarioNameMappings = new Dictionary<string, string>();

    [STAThread]
    static void Main()
    {
        // Visual styles must be enabled before the first window is created.
        Application.EnableVisualStyles();
        Application.Run(new Wrapper());
    }

    public Wrapper()
    {
        // Instance and sDeployment are set before InitializeComponent and option loading, because
        // everything after may rely on them. Every relative asset path resolves against
        // sDeployment.
        Instance = this;
        sDeployment = new DirectoryInfo(Directory.GetCurrentDirectory());
        mOptions = (string[])mOptionDefaults.Clone();
        InitializeComponent();
        // The items are added in mValidLanguages order, so OnLanguageChanged can use SelectedIndex
        // as an index into mValidLanguages.
        LanguageCB.Items.AddRange(mValidLanguages);
        WrapperBrowser.NavigateError += WrapperBrowser_NavigateError;
        // Editing the author or licence text re-evaluates whether Create Package can be enabled.
        AuthorTB.TextChanged += licenceCB_SelectedIndexChanged;
        licenceCB.TextChanged += licenceCB_SelectedIndexChanged;
        // This runs last, once the controls exist and the handlers are attached.
        loadAndProcessOptions();
    }

    private void LocaliseStrings()
    {
        // Each caption is read in the language the native side currently uses.
        Text = RWGetLocalisedStr("RS_TXT_WRAPPER_TITLE");
        WrapperTabStore.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_NEWS");
        WrapperTabSettings.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_SETTINGS");
        WrapperTabAssets.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGER");
        WrapperTabPackages.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_MANAGER");
        WrapperTabEditors.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_TOOLS");
        WrapperTabLocalisation.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_LOCALISATION");
        StartBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_START");
        groupBox1.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_DISPLAY_SETTINGS");
        label1.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_RESOLUTION");
        FullScreenCB.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_FULL_SCREEN");
        label5.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_ANTI_ALIASING");
        label4.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_MONITOR_ARRANGEMENT");
        TestBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_TEST_DISPLAY");
        groupBox2.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_AUDIO_OPTIONS");
        label2.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_AUDIO_NOTE");
        groupBox3.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_LANGUAGE");
        groupBox4.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_COMMAND_LINE");
        label3.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_COMMAND_LINE_NOTE");
        groupBox6.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_PACKAGE_INFO");
        label8.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_AUTHOR");
        CreatePackageBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_CREATE_PACKAGE");
        AssetsRebuildBtn.Text = PackagesRebuildBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_REFRESH");
        PackageInstallBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_INSTALL");
        PackageUninstallBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_UNINSTALL");
        AddOnInstallBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_LEGACY_ADD_ON");
        label7.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_SELECT_PACKAGE");
        ClearCacheLbl.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_CLEAR_CACHE_LABEL");
        ClearCacheBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_CLEAR_CACHE");
        groupBox7.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_DOCUMENTS");
        OpenDocFolderBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_OPEN_FOLDER");
        groupBox5.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_ASSET_EDITORS");
        DepotLbl.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_ASSET_EDITOR_LABEL");
        DepotBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_ASSET_EDITOR");
        BlueprintsLbl.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_BLUEPRINT_EDITOR_LABEL");
        BlueprintsBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_BLUEPRINT_EDITOR");
        OpenSourceLbl.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_SOURCE_FOLDER_LABEL");
        OpenSourceBtn.Text = RWGetLocalisedStr("RS_TXT_WRAPPER_SOURCE_FOLDER");
    }

    private void OnLanguageChanged(object sender, EventArgs e)
    {
        // The code is stored in mOptions first so it is saved with the other settings; for
        // example, SelectedIndex 1 gives "de". SetLanguage must come before LocaliseStrings for
        // the new captions to appear.
        mOptions[10] = mValidLanguages[LanguageCB.SelectedIndex];
        SetLanguage(mOptions[10].ToCharArray());
        LocaliseStrings();
        Settings_Changed(sender, e);
    }

    private void Settings_Changed(object sender, EventArgs e)
    {
        // Changes raised while options are loading are ignored.
        if (!mLoadingOptions)
        {
            mSettingsChanged = true;
        }
    }

    private void AudioList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
        Settings_Changed(sender, e);
    }

    private void TestBtn_Click(object sender, EventArgs e)
    {
        setOptionsFromDialog();
        string[] size = mOptions[1].Split('x');
        // For example, "1024x768" splits into 1024 and 768. Full screen is passed only for the
        // exact string "true", and int.Parse throws on a malformed size or level.
        bool passed = RWTestCurrentSettings(int.Parse(size[0]), int.Parse(size[1]), int.Parse(mOptions[3]), mOptions[2] == "true");
        MessageBox.Show(this, RWGetLocalisedStr(passed ? "RS_TXT_WRAPPER_TEST_PASSED" : "RS_TXT_WRAPPER_TEST_FAILED"), TestBtn.Text);
    }

    /// <summary>
    /// Saves the settings and starts the game with them, less the settings version, as the asset
    /// editor does; the launcher closes.
    /// </summary>
    private void StartBtn_Click(object sender, EventArgs e)
    {
        // The order matters: the dialog values go into mOptions, they are saved, mCommandLine is
        // built, then every option but element 0 is copied, so 13 defaults become 12 options.
        setOptionsFromDialog();
        saveOptions();
        setCommandLineFromDialog();
        string[] options = new string[mOptions.Length - 1];
        Array.Copy(mOptions, 1, options, 0, options.Length);
        int ret = RWInitForWrapper(mCommandLine, options, false);
        // On a non-zero init result the launcher stays open and the game is not run.
        if (ret != 0)
        {
            MessageBox.Show(this, "Init failed: " + ret);
            return;
        }
        // The form stays hidden while RWRun runs. RWShutdown follows its return, and closing the
        // form ends Application.Run.
        Hide();
        RWRun();
        RWShutdown();
        Close();
    }

    private void AddOnInstallBtn_Click(object sender, EventArgs e)
    {
        AddOnInstall();
    }

    private void Wrapper_Shown(object sender, EventArgs e)
    {
        // Packages come first because BuildAssets merges each package's asset list from mPackages.
        BuildPackages();
        BuildAssets();
    }

    private void WrapperBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
    {
        // A page that fails to load is hidden rather than left showing an error.
        WrapperBrowser.Visible = false;
    }

    #region Image buttons: the _over image on hover, _on while pressed, the plain one otherwise

    private void TestBtn_MouseHover(object sender, EventArgs e) { TestBtn.Image = Properties.Resources.wrapper_display_over; }
    private void TestBtn_MouseDown(object sender, MouseEventArgs e) { TestBtn.Image = Properties.Resources.wrapper_display_on; }
    private void TestBtn_MouseUp(object sender, MouseEventArgs e) { TestBtn.Image = Properties.Resources.wrapper_display; }
    private void TestBtn_MouseLeave(object sender, EventArgs e) { TestBtn.Image = Properties.Resources.wrapper_display; }

    private void StartBtn_MouseHover(object sender, EventArgs e) { StartBtn.Image = Properties.Resources.wrapper_start_over; }
    private void StartBtn_MouseDown(object sender, MouseEventArgs e) { StartBtn.Image = Properties.Resources.wrapper_start_on; }
    private void StartBtn_MouseUp(object sender, MouseEventArgs e) { StartBtn.Image = Properties.Resources.wrapper_start; }
    private void StartBtn_MouseLeave(object sender, EventArgs e) { StartBtn.Image = Properties.Resources.wrapper_start; }

    private void PackageAddBtn_MouseHover(object sender, EventArgs e) { PackageAddBtn.Image = Properties.Resources.wrapper_add_over; }
    private void PackageAddBtn_MouseDown(object sender, MouseEventArgs e) { PackageAddBtn.Image = Properties.Resources.wrapper_add_on; }
    private void PackageAddBtn_MouseUp(object sender, MouseEventArgs e) { PackageAddBtn.Image = Properties.Resources.wrapper_add; }
    private void PackageAddBtn_MouseLeave(object sender, EventArgs e) { PackageAddBtn.Image = Properties.Resources.wrapper_add; }

    private void PackageRemoveBtn_MouseHover(object sender, EventArgs e) { PackageRemoveBtn.Image = Properties.Resources.wrapper_add_over; }
    private void PackageRemoveBtn_MouseDown(object sender, MouseEventArgs e) { PackageRemoveBtn.Image = Properties.Resources.wrapper_add_on; }
    private void PackageRemoveBtn_MouseUp(object sender, MouseEventArgs e) { PackageRemoveBtn.Image = Properties.Resources.wrapper_add; }
    private void PackageRemoveBtn_MouseLeave(object sender, EventArgs e) { PackageRemoveBtn.Image = Properties.Resources.wrapper_add; }

    private void AssetsRebuildBtn_MouseHover(object sender, EventArgs e) { AssetsRebuildBtn.Image = Properties.Resources.wrapper_refresh_over; }
    private void AssetsRebuildBtn_MouseDown(object sender, MouseEventArgs e) { AssetsRebuildBtn.Image = Properties.Resources.wrapper_refresh_on; }
    private void AssetsRebuildBtn_MouseUp(object sender, MouseEventArgs e) { AssetsRebuildBtn.Image = Properties.Resources.wrapper_refresh; }
    private void AssetsRebuildBtn_MouseLeave(object sender, EventArgs e) { AssetsRebuildBtn.Image = Properties.Resources.wrapper_refresh; }

    private void PackagesRebuildBtn_MouseHover(object sender, EventArgs e) { PackagesRebuildBtn.Image = Properties.Resources.wrapper_refresh_over; }
    private void PackagesRebuildBtn_MouseDown(object sender, MouseEventArgs e) { PackagesRebuildBtn.Image = Properties.Resources.wrapper_refresh_on; }
    private void PackagesRebuildBtn_MouseUp(object sender, MouseEventArgs e) { PackagesRebuildBtn.Image = Properties.Resources.wrapper_refresh; }
    private void PackagesRebuildBtn_MouseLeave(object sender, EventArgs e) { PackagesRebuildBtn.Image = Properties.Resources.wrapper_refresh; }

    private void CreatePackageBtn_MouseHover(object sender, EventArgs e) { CreatePackageBtn.Image = Properties.Resources.wrapper_button_over; }
    private void CreatePackageBtn_MouseDown(object sender, MouseEventArgs e) { CreatePackageBtn.Image = Properties.Resources.wrapper_button_on; }
    private void CreatePackageBtn_MouseUp(object sender, MouseEventArgs e) { CreatePackageBtn.Image = Properties.Resources.wrapper_button; }
    private void CreatePackageBtn_MouseLeave(object sender, EventArgs e) { CreatePackageBtn.Image = Properties.Resources.wrapper_button; }

    private void AddOnInstallBtn_MouseHover(object sender, EventArgs e) { AddOnInstallBtn.Image = Properties.Resources.wrapper_button_over; }
    private void AddOnInstallBtn_MouseDown(object sender, MouseEventArgs e) { AddOnInstallBtn.Image = Properties.Resources.wrapper_button_on; }
    private void AddOnInstallBtn_MouseUp(object sender, MouseEventArgs e) { AddOnInstallBtn.Image = Properties.Resources.wrapper_button; }
    private void AddOnInstallBtn_MouseLeave(object sender, EventArgs e) { AddOnInstallBtn.Image = Properties.Resources.wrapper_button; }

    private void PackageInstallBtn_MouseHover(object sender, EventArgs e) { PackageInstallBtn.Image = Properties.Resources.wrapper_button_over; }
    private void PackageInstallBtn_MouseDown(object sender, MouseEventArgs e) { PackageInstallBtn.Image = Properties.Resources.wrapper_button_on; }
    private void PackageInstallBtn_MouseUp(object sender, MouseEventArgs e) { PackageInstallBtn.Image = Properties.Resources.wrapper_button; }
    private void PackageInstallBtn_MouseLeave(object sender, EventArgs e) { PackageInstallBtn.Image = Properties.Resources.wrapper_button; }

    private void PackageUninstallBtn_MouseHover(object sender, EventArgs e) { PackageUninstallBtn.Image = Properties.Resources.wrapper_button_over; }
    private void PackageUninstallBtn_MouseDown(object sender, MouseEventArgs e) { PackageUninstallBtn.Image = Properties.Resources.wrapper_button_on; }
    private void PackageUninstallBtn_MouseUp(object sender, MouseEventArgs e) { PackageUninstallBtn.Image = Properties.Resources.wrapper_button; }
    private void PackageUninstallBtn_MouseLeave(object sender, EventArgs e) { PackageUninstallBtn.Image = Properties.Resources.wrapper_button; }

    // The Tools & Docs buttons share these: each has the refresh images.
    private void Btn_MouseHover(object sender, EventArgs e) { ((Button)sender).Image = Properties.Resources.wrapper_refresh_over; }
    /// <summary>
    /// The sender cast means these handlers must only be attached to Button controls.
    /// </summary>
    private void Btn_MouseDown(object sender, MouseEventArgs e) { ((Button)sender).Image = Properties.Resources.wrapper_refresh_on; }
    private void Btn_MouseUp(object sender, MouseEventArgs e) { ((Button)sender).Image = Properties.Resources.wrapper_refresh; }
    private void Btn_MouseLeave(object sender, EventArgs e) { ((Button)sender).Image = Properties.Resources.wrapper_refresh; }

    #endregion
}
}
