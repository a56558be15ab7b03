namespace WrapperNS
{
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class Wrapper : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wrapper));
            this.WrapperTabs = new System.Windows.Forms.TabControl();
            this.WrapperTabStore = new System.Windows.Forms.TabPage();
            this.WrapperTabSettings = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmdLineOptionList = new System.Windows.Forms.CheckedListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.LanguageCB = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.AudioList = new System.Windows.Forms.CheckedListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TestBtn = new System.Windows.Forms.Button();
            this.MonitorArrangementCB = new System.Windows.Forms.ComboBox();
            this.ResolutionsCB = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.AntiAliasingCB = new System.Windows.Forms.ComboBox();
            this.FullScreenCB = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.WrapperTabAssets = new System.Windows.Forms.TabPage();
            this.PackagerContainer = new System.Windows.Forms.Panel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.PackageRemoveBtn = new System.Windows.Forms.Button();
            this.PackageAddBtn = new System.Windows.Forms.Button();
            this.AssetPropertiesTB = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.AuthorTB = new System.Windows.Forms.TextBox();
            this.licenceCB = new System.Windows.Forms.ComboBox();
            this.AssetsRebuildBtn = new System.Windows.Forms.Button();
            this.CreatePackageBtn = new System.Windows.Forms.Button();
            this.WrapperTabPackages = new System.Windows.Forms.TabPage();
            this.AddOnInstallBtn = new System.Windows.Forms.Button();
            this.PackagesRebuildBtn = new System.Windows.Forms.Button();
            this.PackagesContainer = new System.Windows.Forms.SplitContainer();
            this.label7 = new System.Windows.Forms.Label();
            this.PackagesLV = new System.Windows.Forms.ListView();
            this.Name1 = new System.Windows.Forms.ColumnHeader();
            this.Installed1 = new System.Windows.Forms.ColumnHeader();
            this.Author1 = new System.Windows.Forms.ColumnHeader();
            this.Licence1 = new System.Windows.Forms.ColumnHeader();
            this.PackageViewTabs = new System.Windows.Forms.TabControl();
            this.PackageTreeTab = new System.Windows.Forms.TabPage();
            this.PackageTV = new System.Windows.Forms.TreeView();
            this.PackageListTab = new System.Windows.Forms.TabPage();
            this.PackageLV = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.PackageInstallBtn = new System.Windows.Forms.Button();
            this.PackageUninstallBtn = new System.Windows.Forms.Button();
            this.WrapperTabEditors = new System.Windows.Forms.TabPage();
            this.ClearCacheLbl = new System.Windows.Forms.Label();
            this.ClearCacheBtn = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.OpenDocFolderBtn = new System.Windows.Forms.Button();
            this.quickstartLink = new System.Windows.Forms.LinkLabel();
            this.keyboardLink = new System.Windows.Forms.LinkLabel();
            this.driverLink = new System.Windows.Forms.LinkLabel();
            this.creatorLink = new System.Windows.Forms.LinkLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.DepotLbl = new System.Windows.Forms.Label();
            this.OpenSourceLbl = new System.Windows.Forms.Label();
            this.OpenSourceBtn = new System.Windows.Forms.Button();
            this.BlueprintsLbl = new System.Windows.Forms.Label();
            this.BlueprintsBtn = new System.Windows.Forms.Button();
            this.DepotBtn = new System.Windows.Forms.Button();
            this.WrapperTabLocalisation = new System.Windows.Forms.TabPage();
            this.AutoTestFullCB = new System.Windows.Forms.CheckBox();
            this.AutoTestBtn = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.LocLocalesTV = new System.Windows.Forms.TreeView();
            this.LocDebugTB = new System.Windows.Forms.TextBox();
            this.ImportKeysCB = new System.Windows.Forms.CheckBox();
            this.LocImportBtn = new System.Windows.Forms.Button();
            this.LocPullDotLansCB = new System.Windows.Forms.CheckBox();
            this.LocExportButton = new System.Windows.Forms.Button();
            this.PackagesProgressBar = new System.Windows.Forms.ProgressBar();
            this.label6 = new System.Windows.Forms.Label();
            this.BackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.StartBtn = new System.Windows.Forms.Button();
            this.WrapperBrowser = new WrapperNS.MyWebBrowser();
            this.AssetsTV = new WrapperNS.AssetsTreeView();
            this.PackagerTV = new WrapperNS.AssetsTreeView();
            this.LocAssetsTV = new WrapperNS.AssetsTreeView();
            this.WrapperTabs.SuspendLayout();
            this.WrapperTabStore.SuspendLayout();
            this.WrapperTabSettings.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.WrapperTabAssets.SuspendLayout();
            this.PackagerContainer.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.WrapperTabPackages.SuspendLayout();
            this.PackagesContainer.Panel1.SuspendLayout();
            this.PackagesContainer.Panel2.SuspendLayout();
            this.PackagesContainer.SuspendLayout();
            this.PackageViewTabs.SuspendLayout();
            this.PackageTreeTab.SuspendLayout();
            this.PackageListTab.SuspendLayout();
            this.WrapperTabEditors.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.WrapperTabLocalisation.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // WrapperTabs
            // 
            this.WrapperTabs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.WrapperTabs.Controls.Add(this.WrapperTabStore);
            this.WrapperTabs.Controls.Add(this.WrapperTabSettings);
            this.WrapperTabs.Controls.Add(this.WrapperTabAssets);
            this.WrapperTabs.Controls.Add(this.WrapperTabPackages);
            this.WrapperTabs.Controls.Add(this.WrapperTabEditors);
            this.WrapperTabs.Controls.Add(this.WrapperTabLocalisation);
            this.WrapperTabs.Location = new System.Drawing.Point(0, 0);
            this.WrapperTabs.Margin = new System.Windows.Forms.Padding(0);
            this.WrapperTabs.Name = "WrapperTabs";
            this.WrapperTabs.SelectedIndex = 0;
            this.WrapperTabs.Size = new System.Drawing.Size(985, 580);
            this.WrapperTabs.TabIndex = 2;
            // 
            // WrapperTabStore
            // 
            this.WrapperTabStore.BackColor = System.Drawing.Color.Black;
            this.WrapperTabStore.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_noweb;
            this.WrapperTabStore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.WrapperTabStore.Controls.Add(this.WrapperBrowser);
            this.WrapperTabStore.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabStore.Name = "WrapperTabStore";
            this.WrapperTabStore.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabStore.TabIndex = 0;
            this.WrapperTabStore.Text = "News";
            // 
            // WrapperTabSettings
            // 
            this.WrapperTabSettings.BackColor = System.Drawing.Color.LightGray;
            this.WrapperTabSettings.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_bg;
            this.WrapperTabSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WrapperTabSettings.Controls.Add(this.groupBox4);
            this.WrapperTabSettings.Controls.Add(this.groupBox3);
            this.WrapperTabSettings.Controls.Add(this.groupBox2);
            this.WrapperTabSettings.Controls.Add(this.groupBox1);
            this.WrapperTabSettings.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabSettings.Name = "WrapperTabSettings";
            this.WrapperTabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.WrapperTabSettings.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabSettings.TabIndex = 1;
            this.WrapperTabSettings.Text = "Settings";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cmdLineOptionList);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox4.Location = new System.Drawing.Point(470, 114);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(277, 264);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Command Line Options";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(22, 160);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(229, 105);
            this.label3.TabIndex = 4;
            this.label3.Text = "Command line options allow you to switch debugging and assistant switches.";
            // 
            // cmdLineOptionList
            // 
            this.cmdLineOptionList.CheckOnClick = true;
            this.cmdLineOptionList.FormattingEnabled = true;
            this.cmdLineOptionList.Items.AddRange(new object[] {
            "LogMate",
            "Show 3D Paths",
            "LuaDebug Messages",
            "ShowDriverList",
            "EnableAsyncKeys",
            "ControlStateDialog",
            "Enable Backups"});
            this.cmdLineOptionList.Location = new System.Drawing.Point(22, 34);
            this.cmdLineOptionList.Name = "cmdLineOptionList";
            this.cmdLineOptionList.Size = new System.Drawing.Size(229, 109);
            this.cmdLineOptionList.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.LanguageCB);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(470, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(277, 90);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Language";
            // 
            // LanguageCB
            // 
            this.LanguageCB.FormattingEnabled = true;
            this.LanguageCB.Location = new System.Drawing.Point(23, 35);
            this.LanguageCB.Name = "LanguageCB";
            this.LanguageCB.Size = new System.Drawing.Size(228, 21);
            this.LanguageCB.TabIndex = 0;
            this.LanguageCB.SelectedIndexChanged += new System.EventHandler(this.OnLanguageChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.AudioList);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(21, 267);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(443, 114);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Audio Options";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(17, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(340, 54);
            this.label2.TabIndex = 1;
            this.label2.Text = "EAX and Software Mixing are advanced features on particular sound cards";
            // 
            // AudioList
            // 
            this.AudioList.CheckOnClick = true;
            this.AudioList.Items.AddRange(new object[] {
            "Enable EAX",
            "Force Software Mixing"});
            this.AudioList.Location = new System.Drawing.Point(20, 20);
            this.AudioList.Name = "AudioList";
            this.AudioList.Size = new System.Drawing.Size(404, 34);
            this.AudioList.TabIndex = 0;
            this.AudioList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.AudioList_ItemCheck);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.TestBtn);
            this.groupBox1.Controls.Add(this.MonitorArrangementCB);
            this.groupBox1.Controls.Add(this.ResolutionsCB);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.AntiAliasingCB);
            this.groupBox1.Controls.Add(this.FullScreenCB);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(21, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(443, 243);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display Settings";
            // 
            // TestBtn
            // 
            this.TestBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.TestBtn.FlatAppearance.BorderSize = 0;
            this.TestBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.TestBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.TestBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TestBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.TestBtn.ForeColor = System.Drawing.Color.White;
            this.TestBtn.Image = global::WrapperNS.Properties.Resources.wrapper_display;
            this.TestBtn.Location = new System.Drawing.Point(288, 198);
            this.TestBtn.Name = "TestBtn";
            this.TestBtn.Size = new System.Drawing.Size(136, 23);
            this.TestBtn.TabIndex = 13;
            this.TestBtn.Text = "Test display settings";
            this.toolTip1.SetToolTip(this.TestBtn, "Test the selected display settings.");
            this.TestBtn.UseVisualStyleBackColor = true;
            this.TestBtn.Click += new System.EventHandler(this.TestBtn_Click);
            this.TestBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TestBtn_MouseDown);
            this.TestBtn.MouseLeave += new System.EventHandler(this.TestBtn_MouseLeave);
            this.TestBtn.MouseHover += new System.EventHandler(this.TestBtn_MouseHover);
            this.TestBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TestBtn_MouseUp);
            // 
            // MonitorArrangementCB
            // 
            this.MonitorArrangementCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.MonitorArrangementCB.FormattingEnabled = true;
            this.MonitorArrangementCB.Items.AddRange(new object[] {
            "1x1",
            "2x1",
            "3x1"});
            this.MonitorArrangementCB.Location = new System.Drawing.Point(340, 147);
            this.MonitorArrangementCB.Name = "MonitorArrangementCB";
            this.MonitorArrangementCB.Size = new System.Drawing.Size(84, 21);
            this.MonitorArrangementCB.TabIndex = 12;
            this.MonitorArrangementCB.Text = "1x1";
            this.MonitorArrangementCB.TextChanged += new System.EventHandler(this.Settings_Changed);
            // 
            // ResolutionsCB
            // 
            this.ResolutionsCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ResolutionsCB.DropDownHeight = 318;
            this.ResolutionsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ResolutionsCB.FormattingEnabled = true;
            this.ResolutionsCB.IntegralHeight = false;
            this.ResolutionsCB.Items.AddRange(new object[] {
            "800x600",
            "1024x768",
            "1152x720",
            "1152x768",
            "1152x864",
            "1280x720",
            "1280x768",
            "1280x800",
            "1280x960",
            "1280x1024",
            "1360x768",
            "1360x854",
            "1366x768",
            "1366x854",
            "1400x1050",
            "1440x900",
            "1600x900",
            "1600x1024",
            "1600x1200",
            "1680x1050",
            "1920x1080",
            "1920x1200",
            "1920x1440",
            "2048x1152",
            "2048x1280",
            "2048x1536",
            "2560x1440",
            "2560x1600",
            "2560x1920",
            "3200x2400",
            "3840x2400",
            "- (Dual Monitors)",
            "1600x600",
            "2048x768",
            "2560x720",
            "2560x768",
            "2560x800",
            "2560x960",
            "2560x1024",
            "2720x768",
            "2880x900",
            "2960x1050",
            "3200x900",
            "3200x1080",
            "3200x1200",
            "3360x1050",
            "3840x1080",
            "3840x1200",
            "- (Triple Head)",
            "2400x600",
            "3072x768",
            "3840x720",
            "3840x768",
            "3840x800",
            "3840x960",
            "3840x1024",
            "4320x900",
            "4800x768",
            "4800x900",
            "5040x1050",
            "5760x1080"});
            this.ResolutionsCB.Location = new System.Drawing.Point(340, 34);
            this.ResolutionsCB.Name = "ResolutionsCB";
            this.ResolutionsCB.Size = new System.Drawing.Size(84, 21);
            this.ResolutionsCB.TabIndex = 0;
            this.ResolutionsCB.TextChanged += new System.EventHandler(this.Settings_Changed);
            // 
            // label5
            // 
            this.label5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(111, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(223, 18);
            this.label5.TabIndex = 11;
            this.label5.Text = "Anti-Aliasing";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(73, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(261, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Screen Resolution";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AntiAliasingCB
            // 
            this.AntiAliasingCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.AntiAliasingCB.FormattingEnabled = true;
            this.AntiAliasingCB.Items.AddRange(new object[] {
            "0",
            "2",
            "3",
            "4",
            "6",
            "8",
            "16"});
            this.AntiAliasingCB.Location = new System.Drawing.Point(342, 107);
            this.AntiAliasingCB.Name = "AntiAliasingCB";
            this.AntiAliasingCB.Size = new System.Drawing.Size(84, 21);
            this.AntiAliasingCB.TabIndex = 10;
            this.AntiAliasingCB.Text = "0";
            this.AntiAliasingCB.TextChanged += new System.EventHandler(this.Settings_Changed);
            // 
            // FullScreenCB
            // 
            this.FullScreenCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.FullScreenCB.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FullScreenCB.Location = new System.Drawing.Point(112, 66);
            this.FullScreenCB.Name = "FullScreenCB";
            this.FullScreenCB.Size = new System.Drawing.Size(243, 24);
            this.FullScreenCB.TabIndex = 2;
            this.FullScreenCB.Text = "Full Screen";
            this.FullScreenCB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.FullScreenCB.UseVisualStyleBackColor = true;
            this.FullScreenCB.CheckedChanged += new System.EventHandler(this.Settings_Changed);
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(114, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(220, 18);
            this.label4.TabIndex = 9;
            this.label4.Text = "Monitor Arrangement";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WrapperTabAssets
            // 
            this.WrapperTabAssets.BackColor = System.Drawing.Color.LightGray;
            this.WrapperTabAssets.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_bg;
            this.WrapperTabAssets.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WrapperTabAssets.Controls.Add(this.PackagerContainer);
            this.WrapperTabAssets.Controls.Add(this.groupBox6);
            this.WrapperTabAssets.Controls.Add(this.AssetsRebuildBtn);
            this.WrapperTabAssets.Controls.Add(this.CreatePackageBtn);
            this.WrapperTabAssets.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabAssets.Name = "WrapperTabAssets";
            this.WrapperTabAssets.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabAssets.TabIndex = 3;
            this.WrapperTabAssets.Text = "Packager";
            // 
            // PackagerContainer
            // 
            this.PackagerContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackagerContainer.BackColor = System.Drawing.Color.Transparent;
            this.PackagerContainer.Controls.Add(this.groupBox8);
            this.PackagerContainer.Controls.Add(this.PackageRemoveBtn);
            this.PackagerContainer.Controls.Add(this.PackageAddBtn);
            this.PackagerContainer.Controls.Add(this.AssetsTV);
            this.PackagerContainer.Controls.Add(this.AssetPropertiesTB);
            this.PackagerContainer.Controls.Add(this.PackagerTV);
            this.PackagerContainer.Location = new System.Drawing.Point(0, 0);
            this.PackagerContainer.Name = "PackagerContainer";
            this.PackagerContainer.Size = new System.Drawing.Size(860, 554);
            this.PackagerContainer.TabIndex = 21;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.label14);
            this.groupBox8.Controls.Add(this.label13);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.ForeColor = System.Drawing.Color.Black;
            this.groupBox8.Location = new System.Drawing.Point(401, 261);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(127, 138);
            this.groupBox8.TabIndex = 23;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Key";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.DarkCyan;
            this.label17.Location = new System.Drawing.Point(6, 114);
            this.label17.Margin = new System.Windows.Forms.Padding(3);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(68, 13);
            this.label17.TabIndex = 27;
            this.label17.Text = "Empty Folder";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Blue;
            this.label16.Location = new System.Drawing.Point(6, 95);
            this.label16.Margin = new System.Windows.Forms.Padding(3);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(82, 13);
            this.label16.TabIndex = 26;
            this.label16.Text = "Protected Asset";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Red;
            this.label15.Location = new System.Drawing.Point(6, 76);
            this.label15.Margin = new System.Windows.Forms.Padding(3);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(82, 13);
            this.label15.TabIndex = 25;
            this.label15.Text = "Unknown Asset";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Purple;
            this.label14.Location = new System.Drawing.Point(6, 57);
            this.label14.Margin = new System.Windows.Forms.Padding(3);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(94, 13);
            this.label14.TabIndex = 24;
            this.label14.Text = "Multiple Packages";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 38);
            this.label13.Margin = new System.Windows.Forms.Padding(3);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 13);
            this.label13.TabIndex = 23;
            this.label13.Text = "One Package";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Gray;
            this.label12.Location = new System.Drawing.Point(6, 19);
            this.label12.Margin = new System.Windows.Forms.Padding(3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "No Package";
            // 
            // PackageRemoveBtn
            // 
            this.PackageRemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.PackageRemoveBtn.FlatAppearance.BorderSize = 0;
            this.PackageRemoveBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PackageRemoveBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PackageRemoveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PackageRemoveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PackageRemoveBtn.ForeColor = System.Drawing.Color.White;
            this.PackageRemoveBtn.Image = global::WrapperNS.Properties.Resources.wrapper_add;
            this.PackageRemoveBtn.Location = new System.Drawing.Point(423, 129);
            this.PackageRemoveBtn.Name = "PackageRemoveBtn";
            this.PackageRemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.PackageRemoveBtn.TabIndex = 16;
            this.PackageRemoveBtn.Text = "<<<";
            this.toolTip1.SetToolTip(this.PackageRemoveBtn, "Remove selected files from package.");
            this.PackageRemoveBtn.UseVisualStyleBackColor = false;
            this.PackageRemoveBtn.Click += new System.EventHandler(this.PackageRemoveBtn_Click);
            this.PackageRemoveBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PackageRemoveBtn_MouseDown);
            this.PackageRemoveBtn.MouseLeave += new System.EventHandler(this.PackageRemoveBtn_MouseLeave);
            this.PackageRemoveBtn.MouseHover += new System.EventHandler(this.PackageRemoveBtn_MouseHover);
            this.PackageRemoveBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PackageRemoveBtn_MouseUp);
            // 
            // PackageAddBtn
            // 
            this.PackageAddBtn.BackColor = System.Drawing.Color.Transparent;
            this.PackageAddBtn.FlatAppearance.BorderSize = 0;
            this.PackageAddBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PackageAddBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PackageAddBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PackageAddBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.PackageAddBtn.ForeColor = System.Drawing.Color.White;
            this.PackageAddBtn.Image = global::WrapperNS.Properties.Resources.wrapper_add;
            this.PackageAddBtn.Location = new System.Drawing.Point(423, 63);
            this.PackageAddBtn.Name = "PackageAddBtn";
            this.PackageAddBtn.Size = new System.Drawing.Size(75, 23);
            this.PackageAddBtn.TabIndex = 21;
            this.PackageAddBtn.Text = ">>>";
            this.toolTip1.SetToolTip(this.PackageAddBtn, "Add selected files to package.");
            this.PackageAddBtn.UseVisualStyleBackColor = false;
            this.PackageAddBtn.Click += new System.EventHandler(this.PackageAddBtn_Click);
            this.PackageAddBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PackageAddBtn_MouseDown);
            this.PackageAddBtn.MouseLeave += new System.EventHandler(this.PackageAddBtn_MouseLeave);
            this.PackageAddBtn.MouseHover += new System.EventHandler(this.PackageAddBtn_MouseHover);
            this.PackageAddBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PackageAddBtn_MouseUp);
            // 
            // AssetPropertiesTB
            // 
            this.AssetPropertiesTB.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.AssetPropertiesTB.Location = new System.Drawing.Point(400, 404);
            this.AssetPropertiesTB.Margin = new System.Windows.Forms.Padding(2);
            this.AssetPropertiesTB.Multiline = true;
            this.AssetPropertiesTB.Name = "AssetPropertiesTB";
            this.AssetPropertiesTB.Size = new System.Drawing.Size(129, 150);
            this.AssetPropertiesTB.TabIndex = 19;
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBox6.BackColor = System.Drawing.Color.Transparent;
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.AuthorTB);
            this.groupBox6.Controls.Add(this.licenceCB);
            this.groupBox6.Location = new System.Drawing.Point(866, 3);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(104, 153);
            this.groupBox6.TabIndex = 20;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Package Info";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Author";
            // 
            // AuthorTB
            // 
            this.AuthorTB.Location = new System.Drawing.Point(5, 66);
            this.AuthorTB.Name = "AuthorTB";
            this.AuthorTB.Size = new System.Drawing.Size(93, 20);
            this.AuthorTB.TabIndex = 21;
            // 
            // licenceCB
            // 
            this.licenceCB.FormattingEnabled = true;
            this.licenceCB.Items.AddRange(new object[] {
            "<Licence>",
            "Unprotected",
            "Protected"});
            this.licenceCB.Location = new System.Drawing.Point(5, 102);
            this.licenceCB.Name = "licenceCB";
            this.licenceCB.Size = new System.Drawing.Size(93, 21);
            this.licenceCB.TabIndex = 20;
            this.licenceCB.Text = "<Licence>";
            this.licenceCB.SelectedIndexChanged += new System.EventHandler(this.licenceCB_SelectedIndexChanged);
            // 
            // AssetsRebuildBtn
            // 
            this.AssetsRebuildBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.AssetsRebuildBtn.BackColor = System.Drawing.Color.Transparent;
            this.AssetsRebuildBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.AssetsRebuildBtn.FlatAppearance.BorderSize = 0;
            this.AssetsRebuildBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.AssetsRebuildBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.AssetsRebuildBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AssetsRebuildBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.AssetsRebuildBtn.ForeColor = System.Drawing.Color.White;
            this.AssetsRebuildBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.AssetsRebuildBtn.Location = new System.Drawing.Point(866, 251);
            this.AssetsRebuildBtn.Name = "AssetsRebuildBtn";
            this.AssetsRebuildBtn.Size = new System.Drawing.Size(104, 22);
            this.AssetsRebuildBtn.TabIndex = 9;
            this.AssetsRebuildBtn.Text = "Refresh";
            this.toolTip1.SetToolTip(this.AssetsRebuildBtn, "Refresh file list.");
            this.AssetsRebuildBtn.UseVisualStyleBackColor = false;
            this.AssetsRebuildBtn.Click += new System.EventHandler(this.AssetsRebuildBtn_Click);
            this.AssetsRebuildBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AssetsRebuildBtn_MouseDown);
            this.AssetsRebuildBtn.MouseLeave += new System.EventHandler(this.AssetsRebuildBtn_MouseLeave);
            this.AssetsRebuildBtn.MouseHover += new System.EventHandler(this.AssetsRebuildBtn_MouseHover);
            this.AssetsRebuildBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AssetsRebuildBtn_MouseUp);
            // 
            // CreatePackageBtn
            // 
            this.CreatePackageBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.CreatePackageBtn.BackColor = System.Drawing.Color.Transparent;
            this.CreatePackageBtn.Enabled = false;
            this.CreatePackageBtn.FlatAppearance.BorderSize = 0;
            this.CreatePackageBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.CreatePackageBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.CreatePackageBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CreatePackageBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CreatePackageBtn.ForeColor = System.Drawing.Color.White;
            this.CreatePackageBtn.Image = global::WrapperNS.Properties.Resources.wrapper_button;
            this.CreatePackageBtn.Location = new System.Drawing.Point(866, 169);
            this.CreatePackageBtn.Name = "CreatePackageBtn";
            this.CreatePackageBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CreatePackageBtn.Size = new System.Drawing.Size(104, 76);
            this.CreatePackageBtn.TabIndex = 1;
            this.CreatePackageBtn.Text = "Create Package";
            this.toolTip1.SetToolTip(this.CreatePackageBtn, "Create a package from the file list.  ");
            this.CreatePackageBtn.UseVisualStyleBackColor = false;
            this.CreatePackageBtn.Click += new System.EventHandler(this.CreatePackageBtn_Click);
            this.CreatePackageBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CreatePackageBtn_MouseDown);
            this.CreatePackageBtn.MouseLeave += new System.EventHandler(this.CreatePackageBtn_MouseLeave);
            this.CreatePackageBtn.MouseHover += new System.EventHandler(this.CreatePackageBtn_MouseHover);
            this.CreatePackageBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CreatePackageBtn_MouseUp);
            // 
            // WrapperTabPackages
            // 
            this.WrapperTabPackages.BackColor = System.Drawing.Color.LightGray;
            this.WrapperTabPackages.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_bg;
            this.WrapperTabPackages.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WrapperTabPackages.Controls.Add(this.AddOnInstallBtn);
            this.WrapperTabPackages.Controls.Add(this.PackagesRebuildBtn);
            this.WrapperTabPackages.Controls.Add(this.PackagesContainer);
            this.WrapperTabPackages.Controls.Add(this.PackageInstallBtn);
            this.WrapperTabPackages.Controls.Add(this.PackageUninstallBtn);
            this.WrapperTabPackages.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabPackages.Name = "WrapperTabPackages";
            this.WrapperTabPackages.Padding = new System.Windows.Forms.Padding(3);
            this.WrapperTabPackages.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabPackages.TabIndex = 4;
            this.WrapperTabPackages.Text = "Package Manager";
            // 
            // AddOnInstallBtn
            // 
            this.AddOnInstallBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.AddOnInstallBtn.BackColor = System.Drawing.Color.Transparent;
            this.AddOnInstallBtn.FlatAppearance.BorderSize = 0;
            this.AddOnInstallBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.AddOnInstallBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.AddOnInstallBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AddOnInstallBtn.ForeColor = System.Drawing.Color.White;
            this.AddOnInstallBtn.Image = global::WrapperNS.Properties.Resources.wrapper_button;
            this.AddOnInstallBtn.Location = new System.Drawing.Point(864, 234);
            this.AddOnInstallBtn.Name = "AddOnInstallBtn";
            this.AddOnInstallBtn.Size = new System.Drawing.Size(102, 79);
            this.AddOnInstallBtn.TabIndex = 9;
            this.AddOnInstallBtn.Text = "Install Legacy Rail Simulator Addon";
            this.AddOnInstallBtn.UseVisualStyleBackColor = false;
            this.AddOnInstallBtn.Click += new System.EventHandler(this.AddOnInstallBtn_Click);
            this.AddOnInstallBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AddOnInstallBtn_MouseDown);
            this.AddOnInstallBtn.MouseLeave += new System.EventHandler(this.AddOnInstallBtn_MouseLeave);
            this.AddOnInstallBtn.MouseHover += new System.EventHandler(this.AddOnInstallBtn_MouseHover);
            this.AddOnInstallBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AddOnInstallBtn_MouseUp);
            // 
            // PackagesRebuildBtn
            // 
            this.PackagesRebuildBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.PackagesRebuildBtn.BackColor = System.Drawing.Color.Transparent;
            this.PackagesRebuildBtn.FlatAppearance.BorderSize = 0;
            this.PackagesRebuildBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PackagesRebuildBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PackagesRebuildBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PackagesRebuildBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PackagesRebuildBtn.ForeColor = System.Drawing.Color.White;
            this.PackagesRebuildBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.PackagesRebuildBtn.Location = new System.Drawing.Point(864, 201);
            this.PackagesRebuildBtn.Name = "PackagesRebuildBtn";
            this.PackagesRebuildBtn.Size = new System.Drawing.Size(102, 22);
            this.PackagesRebuildBtn.TabIndex = 8;
            this.PackagesRebuildBtn.Text = "Refresh";
            this.toolTip1.SetToolTip(this.PackagesRebuildBtn, "Refresh package list.");
            this.PackagesRebuildBtn.UseVisualStyleBackColor = false;
            this.PackagesRebuildBtn.Click += new System.EventHandler(this.PackagesRebuildBtn_Click);
            this.PackagesRebuildBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PackagesRebuildBtn_MouseDown);
            this.PackagesRebuildBtn.MouseLeave += new System.EventHandler(this.PackagesRebuildBtn_MouseLeave);
            this.PackagesRebuildBtn.MouseHover += new System.EventHandler(this.PackagesRebuildBtn_MouseHover);
            this.PackagesRebuildBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PackagesRebuildBtn_MouseUp);
            // 
            // PackagesContainer
            // 
            this.PackagesContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackagesContainer.BackColor = System.Drawing.Color.Transparent;
            this.PackagesContainer.Location = new System.Drawing.Point(0, 0);
            this.PackagesContainer.Name = "PackagesContainer";
            // 
            // PackagesContainer.Panel1
            // 
            this.PackagesContainer.Panel1.Controls.Add(this.label7);
            this.PackagesContainer.Panel1.Controls.Add(this.PackagesLV);
            // 
            // PackagesContainer.Panel2
            // 
            this.PackagesContainer.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.PackagesContainer.Panel2.Controls.Add(this.PackageViewTabs);
            this.PackagesContainer.Size = new System.Drawing.Size(860, 612);
            this.PackagesContainer.SplitterDistance = 319;
            this.PackagesContainer.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Select Package";
            // 
            // PackagesLV
            // 
            this.PackagesLV.AllowDrop = true;
            this.PackagesLV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackagesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Name1,
            this.Installed1,
            this.Author1,
            this.Licence1});
            this.PackagesLV.FullRowSelect = true;
            this.PackagesLV.HideSelection = false;
            this.PackagesLV.Location = new System.Drawing.Point(3, 19);
            this.PackagesLV.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.PackagesLV.MultiSelect = false;
            this.PackagesLV.Name = "PackagesLV";
            this.PackagesLV.Size = new System.Drawing.Size(316, 535);
            this.PackagesLV.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PackagesLV.TabIndex = 8;
            this.PackagesLV.UseCompatibleStateImageBehavior = false;
            this.PackagesLV.View = System.Windows.Forms.View.Details;
            this.PackagesLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.PackagesLV_ColumnClicked);
            this.PackagesLV.SelectedIndexChanged += new System.EventHandler(this.PackagesLV_SelectedIndexChanged);
            // 
            // Name1
            // 
            this.Name1.Text = "Name";
            this.Name1.Width = 99;
            // 
            // Installed1
            // 
            this.Installed1.Text = "Installed";
            this.Installed1.Width = 86;
            // 
            // Author1
            // 
            this.Author1.Text = "Author";
            // 
            // Licence1
            // 
            this.Licence1.Text = "Licence";
            // 
            // PackageViewTabs
            // 
            this.PackageViewTabs.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackageViewTabs.Controls.Add(this.PackageTreeTab);
            this.PackageViewTabs.Controls.Add(this.PackageListTab);
            this.PackageViewTabs.Location = new System.Drawing.Point(3, 3);
            this.PackageViewTabs.Name = "PackageViewTabs";
            this.PackageViewTabs.SelectedIndex = 0;
            this.PackageViewTabs.Size = new System.Drawing.Size(534, 551);
            this.PackageViewTabs.TabIndex = 2;
            // 
            // PackageTreeTab
            // 
            this.PackageTreeTab.Controls.Add(this.PackageTV);
            this.PackageTreeTab.Location = new System.Drawing.Point(4, 22);
            this.PackageTreeTab.Name = "PackageTreeTab";
            this.PackageTreeTab.Padding = new System.Windows.Forms.Padding(3);
            this.PackageTreeTab.Size = new System.Drawing.Size(526, 525);
            this.PackageTreeTab.TabIndex = 1;
            this.PackageTreeTab.Text = "Tree View";
            this.PackageTreeTab.UseVisualStyleBackColor = true;
            // 
            // PackageTV
            // 
            this.PackageTV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackageTV.Location = new System.Drawing.Point(0, 0);
            this.PackageTV.Name = "PackageTV";
            this.PackageTV.Size = new System.Drawing.Size(526, 529);
            this.PackageTV.TabIndex = 0;
            // 
            // PackageListTab
            // 
            this.PackageListTab.Controls.Add(this.PackageLV);
            this.PackageListTab.Location = new System.Drawing.Point(4, 22);
            this.PackageListTab.Name = "PackageListTab";
            this.PackageListTab.Size = new System.Drawing.Size(526, 525);
            this.PackageListTab.TabIndex = 0;
            this.PackageListTab.Text = "List View";
            this.PackageListTab.UseVisualStyleBackColor = true;
            // 
            // PackageLV
            // 
            this.PackageLV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackageLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.PackageLV.Location = new System.Drawing.Point(0, 0);
            this.PackageLV.Name = "PackageLV";
            this.PackageLV.ShowGroups = false;
            this.PackageLV.Size = new System.Drawing.Size(530, 526);
            this.PackageLV.TabIndex = 0;
            this.PackageLV.UseCompatibleStateImageBehavior = false;
            this.PackageLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Assets";
            this.columnHeader1.Width = 686;
            // 
            // PackageInstallBtn
            // 
            this.PackageInstallBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.PackageInstallBtn.BackColor = System.Drawing.Color.Transparent;
            this.PackageInstallBtn.FlatAppearance.BorderSize = 0;
            this.PackageInstallBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PackageInstallBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PackageInstallBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PackageInstallBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PackageInstallBtn.ForeColor = System.Drawing.Color.White;
            this.PackageInstallBtn.Image = global::WrapperNS.Properties.Resources.wrapper_button;
            this.PackageInstallBtn.Location = new System.Drawing.Point(864, 112);
            this.PackageInstallBtn.Name = "PackageInstallBtn";
            this.PackageInstallBtn.Size = new System.Drawing.Size(104, 76);
            this.PackageInstallBtn.TabIndex = 4;
            this.PackageInstallBtn.Text = "Install";
            this.toolTip1.SetToolTip(this.PackageInstallBtn, "Browse to and install package.");
            this.PackageInstallBtn.UseVisualStyleBackColor = false;
            this.PackageInstallBtn.Click += new System.EventHandler(this.PackageInstallBtn_Click);
            this.PackageInstallBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PackageInstallBtn_MouseDown);
            this.PackageInstallBtn.MouseLeave += new System.EventHandler(this.PackageInstallBtn_MouseLeave);
            this.PackageInstallBtn.MouseHover += new System.EventHandler(this.PackageInstallBtn_MouseHover);
            this.PackageInstallBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PackageInstallBtn_MouseUp);
            // 
            // PackageUninstallBtn
            // 
            this.PackageUninstallBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.PackageUninstallBtn.BackColor = System.Drawing.Color.Transparent;
            this.PackageUninstallBtn.Enabled = false;
            this.PackageUninstallBtn.FlatAppearance.BorderSize = 0;
            this.PackageUninstallBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.PackageUninstallBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.PackageUninstallBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PackageUninstallBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PackageUninstallBtn.ForeColor = System.Drawing.Color.White;
            this.PackageUninstallBtn.Image = global::WrapperNS.Properties.Resources.wrapper_button;
            this.PackageUninstallBtn.Location = new System.Drawing.Point(864, 23);
            this.PackageUninstallBtn.Name = "PackageUninstallBtn";
            this.PackageUninstallBtn.Size = new System.Drawing.Size(104, 76);
            this.PackageUninstallBtn.TabIndex = 3;
            this.PackageUninstallBtn.Text = "Uninstall";
            this.toolTip1.SetToolTip(this.PackageUninstallBtn, "Uninstall the selected package.");
            this.PackageUninstallBtn.UseVisualStyleBackColor = false;
            this.PackageUninstallBtn.Click += new System.EventHandler(this.PackageUninstallBtn_Click);
            this.PackageUninstallBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PackageUninstallBtn_MouseDown);
            this.PackageUninstallBtn.MouseLeave += new System.EventHandler(this.PackageUninstallBtn_MouseLeave);
            this.PackageUninstallBtn.MouseHover += new System.EventHandler(this.PackageUninstallBtn_MouseHover);
            this.PackageUninstallBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PackageUninstallBtn_MouseUp);
            // 
            // WrapperTabEditors
            // 
            this.WrapperTabEditors.BackColor = System.Drawing.Color.LightGray;
            this.WrapperTabEditors.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_bg;
            this.WrapperTabEditors.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WrapperTabEditors.Controls.Add(this.ClearCacheLbl);
            this.WrapperTabEditors.Controls.Add(this.ClearCacheBtn);
            this.WrapperTabEditors.Controls.Add(this.groupBox7);
            this.WrapperTabEditors.Controls.Add(this.groupBox5);
            this.WrapperTabEditors.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabEditors.Name = "WrapperTabEditors";
            this.WrapperTabEditors.Padding = new System.Windows.Forms.Padding(3);
            this.WrapperTabEditors.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabEditors.TabIndex = 5;
            this.WrapperTabEditors.Text = "Tools & Docs";
            this.WrapperTabEditors.ToolTipText = "Delete all the Blueprints.pak files from RailWorks ";
            // 
            // ClearCacheLbl
            // 
            this.ClearCacheLbl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ClearCacheLbl.BackColor = System.Drawing.Color.Transparent;
            this.ClearCacheLbl.Location = new System.Drawing.Point(189, 202);
            this.ClearCacheLbl.Name = "ClearCacheLbl";
            this.ClearCacheLbl.Size = new System.Drawing.Size(178, 19);
            this.ClearCacheLbl.TabIndex = 18;
            this.ClearCacheLbl.Text = "Clear the Blueprint Cache";
            this.ClearCacheLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ClearCacheBtn
            // 
            this.ClearCacheBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ClearCacheBtn.BackColor = System.Drawing.Color.Transparent;
            this.ClearCacheBtn.FlatAppearance.BorderSize = 0;
            this.ClearCacheBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ClearCacheBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ClearCacheBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ClearCacheBtn.ForeColor = System.Drawing.Color.White;
            this.ClearCacheBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.ClearCacheBtn.Location = new System.Drawing.Point(373, 196);
            this.ClearCacheBtn.Name = "ClearCacheBtn";
            this.ClearCacheBtn.Size = new System.Drawing.Size(106, 25);
            this.ClearCacheBtn.TabIndex = 17;
            this.ClearCacheBtn.Text = "Clear Cache";
            this.toolTip1.SetToolTip(this.ClearCacheBtn, "Delete all Blueprints.pak files from RailWorks");
            this.ClearCacheBtn.UseVisualStyleBackColor = false;
            this.ClearCacheBtn.Click += new System.EventHandler(this.ClearCacheBtn_Click);
            this.ClearCacheBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseDown);
            this.ClearCacheBtn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            this.ClearCacheBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            this.ClearCacheBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseUp);
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.groupBox7.BackColor = System.Drawing.Color.Transparent;
            this.groupBox7.Controls.Add(this.OpenDocFolderBtn);
            this.groupBox7.Controls.Add(this.quickstartLink);
            this.groupBox7.Controls.Add(this.keyboardLink);
            this.groupBox7.Controls.Add(this.driverLink);
            this.groupBox7.Controls.Add(this.creatorLink);
            this.groupBox7.Location = new System.Drawing.Point(507, 18);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(254, 184);
            this.groupBox7.TabIndex = 16;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Documents";
            // 
            // OpenDocFolderBtn
            // 
            this.OpenDocFolderBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.OpenDocFolderBtn.FlatAppearance.BorderSize = 0;
            this.OpenDocFolderBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.OpenDocFolderBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.OpenDocFolderBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OpenDocFolderBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.OpenDocFolderBtn.ForeColor = System.Drawing.Color.White;
            this.OpenDocFolderBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.OpenDocFolderBtn.Location = new System.Drawing.Point(32, 156);
            this.OpenDocFolderBtn.Name = "OpenDocFolderBtn";
            this.OpenDocFolderBtn.Size = new System.Drawing.Size(106, 22);
            this.OpenDocFolderBtn.TabIndex = 10;
            this.OpenDocFolderBtn.Text = "Open Folder";
            this.toolTip1.SetToolTip(this.OpenDocFolderBtn, "Open Folder");
            this.OpenDocFolderBtn.UseVisualStyleBackColor = true;
            this.OpenDocFolderBtn.Click += new System.EventHandler(this.OpenDocFolderBtn_Click);
            // 
            // quickstartLink
            // 
            this.quickstartLink.Location = new System.Drawing.Point(29, 125);
            this.quickstartLink.Margin = new System.Windows.Forms.Padding(10);
            this.quickstartLink.Name = "quickstartLink";
            this.quickstartLink.Size = new System.Drawing.Size(201, 19);
            this.quickstartLink.TabIndex = 3;
            this.quickstartLink.TabStop = true;
            this.quickstartLink.Text = "Quickstart Guide";
            this.quickstartLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.quickstartLink_LinkClicked);
            // 
            // keyboardLink
            // 
            this.keyboardLink.Location = new System.Drawing.Point(29, 92);
            this.keyboardLink.Margin = new System.Windows.Forms.Padding(10);
            this.keyboardLink.Name = "keyboardLink";
            this.keyboardLink.Size = new System.Drawing.Size(201, 13);
            this.keyboardLink.TabIndex = 2;
            this.keyboardLink.TabStop = true;
            this.keyboardLink.Text = "Keyboard & Signal Guide";
            this.keyboardLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.keyboardLink_LinkClicked);
            // 
            // driverLink
            // 
            this.driverLink.Location = new System.Drawing.Point(29, 59);
            this.driverLink.Margin = new System.Windows.Forms.Padding(10);
            this.driverLink.Name = "driverLink";
            this.driverLink.Size = new System.Drawing.Size(201, 13);
            this.driverLink.TabIndex = 1;
            this.driverLink.TabStop = true;
            this.driverLink.Text = "Driver Manual";
            this.driverLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.driverLink_LinkClicked);
            // 
            // creatorLink
            // 
            this.creatorLink.Location = new System.Drawing.Point(29, 26);
            this.creatorLink.Margin = new System.Windows.Forms.Padding(10);
            this.creatorLink.Name = "creatorLink";
            this.creatorLink.Size = new System.Drawing.Size(201, 13);
            this.creatorLink.TabIndex = 0;
            this.creatorLink.TabStop = true;
            this.creatorLink.Text = "Creator Manual";
            this.creatorLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.creatorLink_LinkClicked);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.DepotLbl);
            this.groupBox5.Controls.Add(this.OpenSourceLbl);
            this.groupBox5.Controls.Add(this.OpenSourceBtn);
            this.groupBox5.Controls.Add(this.BlueprintsLbl);
            this.groupBox5.Controls.Add(this.BlueprintsBtn);
            this.groupBox5.Controls.Add(this.DepotBtn);
            this.groupBox5.Location = new System.Drawing.Point(30, 18);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(471, 160);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Asset Editors";
            // 
            // DepotLbl
            // 
            this.DepotLbl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.DepotLbl.Location = new System.Drawing.Point(181, 78);
            this.DepotLbl.Name = "DepotLbl";
            this.DepotLbl.Size = new System.Drawing.Size(156, 17);
            this.DepotLbl.TabIndex = 13;
            this.DepotLbl.Text = "Launch the Asset Editor";
            this.DepotLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // OpenSourceLbl
            // 
            this.OpenSourceLbl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.OpenSourceLbl.BackColor = System.Drawing.Color.Transparent;
            this.OpenSourceLbl.Location = new System.Drawing.Point(181, 119);
            this.OpenSourceLbl.Name = "OpenSourceLbl";
            this.OpenSourceLbl.Size = new System.Drawing.Size(156, 19);
            this.OpenSourceLbl.TabIndex = 15;
            this.OpenSourceLbl.Text = "Open the Source Folder";
            this.OpenSourceLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // OpenSourceBtn
            // 
            this.OpenSourceBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.OpenSourceBtn.BackColor = System.Drawing.Color.Transparent;
            this.OpenSourceBtn.FlatAppearance.BorderSize = 0;
            this.OpenSourceBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.OpenSourceBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.OpenSourceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OpenSourceBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.OpenSourceBtn.ForeColor = System.Drawing.Color.White;
            this.OpenSourceBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.OpenSourceBtn.Location = new System.Drawing.Point(343, 113);
            this.OpenSourceBtn.Name = "OpenSourceBtn";
            this.OpenSourceBtn.Size = new System.Drawing.Size(106, 25);
            this.OpenSourceBtn.TabIndex = 14;
            this.OpenSourceBtn.Text = "Source Folder";
            this.toolTip1.SetToolTip(this.OpenSourceBtn, "Open the folder containing asset sources");
            this.OpenSourceBtn.UseVisualStyleBackColor = false;
            this.OpenSourceBtn.Click += new System.EventHandler(this.OpenSourceBtn_Click);
            this.OpenSourceBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseDown);
            this.OpenSourceBtn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            this.OpenSourceBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            this.OpenSourceBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseUp);
            // 
            // BlueprintsLbl
            // 
            this.BlueprintsLbl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BlueprintsLbl.Location = new System.Drawing.Point(178, 31);
            this.BlueprintsLbl.Name = "BlueprintsLbl";
            this.BlueprintsLbl.Size = new System.Drawing.Size(159, 22);
            this.BlueprintsLbl.TabIndex = 12;
            this.BlueprintsLbl.Text = "Launch the Blueprint Editor";
            this.BlueprintsLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BlueprintsBtn
            // 
            this.BlueprintsBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.BlueprintsBtn.FlatAppearance.BorderSize = 0;
            this.BlueprintsBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BlueprintsBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BlueprintsBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BlueprintsBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.BlueprintsBtn.ForeColor = System.Drawing.Color.White;
            this.BlueprintsBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.BlueprintsBtn.Location = new System.Drawing.Point(343, 26);
            this.BlueprintsBtn.Name = "BlueprintsBtn";
            this.BlueprintsBtn.Size = new System.Drawing.Size(106, 22);
            this.BlueprintsBtn.TabIndex = 9;
            this.BlueprintsBtn.Text = "Blueprints";
            this.toolTip1.SetToolTip(this.BlueprintsBtn, "The Blueprint editor allows asset data entry and exporting to game format.");
            this.BlueprintsBtn.UseVisualStyleBackColor = true;
            this.BlueprintsBtn.Click += new System.EventHandler(this.BlueprintsBtn_Click);
            this.BlueprintsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseDown);
            this.BlueprintsBtn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            this.BlueprintsBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            this.BlueprintsBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseUp);
            // 
            // DepotBtn
            // 
            this.DepotBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.DepotBtn.FlatAppearance.BorderSize = 0;
            this.DepotBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.DepotBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.DepotBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DepotBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.DepotBtn.ForeColor = System.Drawing.Color.White;
            this.DepotBtn.Image = global::WrapperNS.Properties.Resources.wrapper_refresh;
            this.DepotBtn.Location = new System.Drawing.Point(343, 73);
            this.DepotBtn.Name = "DepotBtn";
            this.DepotBtn.Size = new System.Drawing.Size(106, 22);
            this.DepotBtn.TabIndex = 8;
            this.DepotBtn.Text = "Asset Editor";
            this.toolTip1.SetToolTip(this.DepotBtn, "The Depot allows asset data entry, exporting to game format and object viewer.");
            this.DepotBtn.UseVisualStyleBackColor = true;
            this.DepotBtn.Click += new System.EventHandler(this.DepotBtn_Click);
            this.DepotBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseDown);
            this.DepotBtn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            this.DepotBtn.MouseHover += new System.EventHandler(this.Btn_MouseHover);
            this.DepotBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MouseUp);
            // 
            // WrapperTabLocalisation
            // 
            this.WrapperTabLocalisation.BackgroundImage = global::WrapperNS.Properties.Resources.wrapper_bg;
            this.WrapperTabLocalisation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.WrapperTabLocalisation.Controls.Add(this.AutoTestFullCB);
            this.WrapperTabLocalisation.Controls.Add(this.AutoTestBtn);
            this.WrapperTabLocalisation.Controls.Add(this.splitContainer1);
            this.WrapperTabLocalisation.Controls.Add(this.ImportKeysCB);
            this.WrapperTabLocalisation.Controls.Add(this.LocImportBtn);
            this.WrapperTabLocalisation.Controls.Add(this.LocPullDotLansCB);
            this.WrapperTabLocalisation.Controls.Add(this.LocExportButton);
            this.WrapperTabLocalisation.Location = new System.Drawing.Point(4, 22);
            this.WrapperTabLocalisation.Name = "WrapperTabLocalisation";
            this.WrapperTabLocalisation.Padding = new System.Windows.Forms.Padding(3);
            this.WrapperTabLocalisation.Size = new System.Drawing.Size(977, 554);
            this.WrapperTabLocalisation.TabIndex = 6;
            this.WrapperTabLocalisation.Text = "Localisation";
            this.WrapperTabLocalisation.UseVisualStyleBackColor = true;
            // 
            // AutoTestFullCB
            // 
            this.AutoTestFullCB.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.AutoTestFullCB.AutoSize = true;
            this.AutoTestFullCB.Location = new System.Drawing.Point(851, 513);
            this.AutoTestFullCB.Name = "AutoTestFullCB";
            this.AutoTestFullCB.Size = new System.Drawing.Size(108, 17);
            this.AutoTestFullCB.TabIndex = 32;
            this.AutoTestFullCB.Text = "Full Run Through";
            this.AutoTestFullCB.UseVisualStyleBackColor = true;
            this.AutoTestFullCB.Visible = false;
            // 
            // AutoTestBtn
            // 
            this.AutoTestBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.AutoTestBtn.Location = new System.Drawing.Point(851, 484);
            this.AutoTestBtn.Name = "AutoTestBtn";
            this.AutoTestBtn.Size = new System.Drawing.Size(75, 23);
            this.AutoTestBtn.TabIndex = 31;
            this.AutoTestBtn.Text = "AutoTest";
            this.AutoTestBtn.UseVisualStyleBackColor = true;
            this.AutoTestBtn.Visible = false;
            this.AutoTestBtn.Click += new System.EventHandler(this.AutoTestBtn_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.LocDebugTB);
            this.splitContainer1.Size = new System.Drawing.Size(845, 558);
            this.splitContainer1.SplitterDistance = 453;
            this.splitContainer1.TabIndex = 30;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.LocAssetsTV);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.LocLocalesTV);
            this.splitContainer2.Size = new System.Drawing.Size(453, 558);
            this.splitContainer2.SplitterDistance = 273;
            this.splitContainer2.TabIndex = 0;
            // 
            // LocLocalesTV
            // 
            this.LocLocalesTV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.LocLocalesTV.CheckBoxes = true;
            this.LocLocalesTV.Location = new System.Drawing.Point(0, 0);
            this.LocLocalesTV.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.LocLocalesTV.Name = "LocLocalesTV";
            this.LocLocalesTV.ShowNodeToolTips = true;
            this.LocLocalesTV.Size = new System.Drawing.Size(176, 555);
            this.LocLocalesTV.TabIndex = 28;
            this.LocLocalesTV.VisibleChanged += new System.EventHandler(this.LocLocalesTV_VisibleChanged);
            // 
            // LocDebugTB
            // 
            this.LocDebugTB.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.LocDebugTB.Location = new System.Drawing.Point(0, 0);
            this.LocDebugTB.Margin = new System.Windows.Forms.Padding(0);
            this.LocDebugTB.Multiline = true;
            this.LocDebugTB.Name = "LocDebugTB";
            this.LocDebugTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LocDebugTB.Size = new System.Drawing.Size(388, 558);
            this.LocDebugTB.TabIndex = 25;
            // 
            // ImportKeysCB
            // 
            this.ImportKeysCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ImportKeysCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ImportKeysCB.Location = new System.Drawing.Point(851, 183);
            this.ImportKeysCB.Name = "ImportKeysCB";
            this.ImportKeysCB.Size = new System.Drawing.Size(117, 106);
            this.ImportKeysCB.TabIndex = 29;
            this.ImportKeysCB.Text = "Import Keys";
            this.ImportKeysCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ImportKeysCB.UseVisualStyleBackColor = true;
            // 
            // LocImportBtn
            // 
            this.LocImportBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LocImportBtn.Location = new System.Drawing.Point(851, 154);
            this.LocImportBtn.Name = "LocImportBtn";
            this.LocImportBtn.Size = new System.Drawing.Size(117, 23);
            this.LocImportBtn.TabIndex = 28;
            this.LocImportBtn.Text = "Import XLS...";
            this.LocImportBtn.UseVisualStyleBackColor = true;
            this.LocImportBtn.Click += new System.EventHandler(this.LocImportBtn_Click);
            // 
            // LocPullDotLansCB
            // 
            this.LocPullDotLansCB.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LocPullDotLansCB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LocPullDotLansCB.Checked = true;
            this.LocPullDotLansCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LocPullDotLansCB.Location = new System.Drawing.Point(851, 35);
            this.LocPullDotLansCB.Name = "LocPullDotLansCB";
            this.LocPullDotLansCB.Size = new System.Drawing.Size(117, 113);
            this.LocPullDotLansCB.TabIndex = 26;
            this.LocPullDotLansCB.Text = "Include Existing Translations";
            this.LocPullDotLansCB.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LocPullDotLansCB.UseVisualStyleBackColor = true;
            // 
            // LocExportButton
            // 
            this.LocExportButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.LocExportButton.Location = new System.Drawing.Point(851, 6);
            this.LocExportButton.Name = "LocExportButton";
            this.LocExportButton.Size = new System.Drawing.Size(117, 23);
            this.LocExportButton.TabIndex = 23;
            this.LocExportButton.Text = "Export XLS...";
            this.LocExportButton.UseVisualStyleBackColor = true;
            this.LocExportButton.Click += new System.EventHandler(this.LocExportButton_Click);
            // 
            // PackagesProgressBar
            // 
            this.PackagesProgressBar.Anchor = AnchorStyles.None;
            this.PackagesProgressBar.Location = new System.Drawing.Point(300, 267);
            this.PackagesProgressBar.Name = "PackagesProgressBar";
            this.PackagesProgressBar.Size = new System.Drawing.Size(375, 38);
            this.PackagesProgressBar.TabIndex = 6;
            this.PackagesProgressBar.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "label6";
            // 
            // BackgroundWorker
            // 
            this.BackgroundWorker.DoWork += new DoWorkEventHandler(this.BackgroundWorker_DoWork);
            this.BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // StartBtn
            // 
            this.StartBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.StartBtn.BackColor = System.Drawing.Color.Transparent;
            this.StartBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.StartBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StartBtn.FlatAppearance.BorderSize = 0;
            this.StartBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.StartBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.StartBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartBtn.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.StartBtn.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.StartBtn.Image = global::WrapperNS.Properties.Resources.wrapper_start;
            this.StartBtn.Location = new System.Drawing.Point(650, 580);
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartBtn.Size = new System.Drawing.Size(316, 40);
            this.StartBtn.TabIndex = 4;
            this.StartBtn.Text = "Start";
            this.StartBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.StartBtn, "Launch Game");
            this.StartBtn.UseVisualStyleBackColor = false;
            this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
            this.StartBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartBtn_MouseDown);
            this.StartBtn.MouseLeave += new System.EventHandler(this.StartBtn_MouseLeave);
            this.StartBtn.MouseHover += new System.EventHandler(this.StartBtn_MouseHover);
            this.StartBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StartBtn_MouseUp);
            // 
            // WrapperBrowser
            // 
            this.WrapperBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WrapperBrowser.Location = new System.Drawing.Point(0, 0);
            this.WrapperBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.WrapperBrowser.Name = "WrapperBrowser";
            this.WrapperBrowser.Size = new System.Drawing.Size(977, 554);
            this.WrapperBrowser.TabIndex = 0;
            this.WrapperBrowser.Url = new System.Uri("http://news.example/files/microsite/index.htm#", System.UriKind.Absolute);
            // 
            // AssetsTV
            // 
            this.AssetsTV.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.AssetsTV.CheckBoxes = true;
            this.AssetsTV.Location = new System.Drawing.Point(-4, 0);
            this.AssetsTV.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.AssetsTV.Name = "AssetsTV";
            this.AssetsTV.Prefix = "Assets\\";
            this.AssetsTV.Size = new System.Drawing.Size(402, 554);
            this.AssetsTV.TabIndex = 20;
            this.AssetsTV.NodeMouseDoubleClick += AssetsTV_NodeMouseDoubleClick;
            this.AssetsTV.AfterCheck += AssetsTV_AfterCheck;
            this.AssetsTV.NodeMouseClick += AssetsTV_NodeMouseClick;
            // 
            // PackagerTV
            // 
            this.PackagerTV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.PackagerTV.CheckBoxes = true;
            this.PackagerTV.Location = new System.Drawing.Point(531, 0);
            this.PackagerTV.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.PackagerTV.Name = "PackagerTV";
            this.PackagerTV.Prefix = null;
            this.PackagerTV.Size = new System.Drawing.Size(329, 556);
            this.PackagerTV.TabIndex = 18;
            this.PackagerTV.AfterCheck += AssetsTV_AfterCheck;
            // 
            // LocAssetsTV
            // 
            this.LocAssetsTV.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.LocAssetsTV.CheckBoxes = true;
            this.LocAssetsTV.Location = new System.Drawing.Point(0, 0);
            this.LocAssetsTV.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.LocAssetsTV.Name = "LocAssetsTV";
            this.LocAssetsTV.Prefix = "Assets\\";
            this.LocAssetsTV.ShowNodeToolTips = true;
            this.LocAssetsTV.Size = new System.Drawing.Size(273, 555);
            this.LocAssetsTV.TabIndex = 22;
            this.LocAssetsTV.AfterCheck += AssetsTV_AfterCheck;
            this.LocAssetsTV.VisibleChanged += new System.EventHandler(this.LocAssetsTV_VisibleChanged);
            // 
            // Wrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(984, 625);
            this.Controls.Add(this.PackagesProgressBar);
            this.Controls.Add(this.StartBtn);
            this.Controls.Add(this.WrapperTabs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Wrapper";
            this.Text = "RailWorks";
            this.Shown += new System.EventHandler(this.Wrapper_Shown);
            this.WrapperTabs.ResumeLayout(false);
            this.WrapperTabStore.ResumeLayout(false);
            this.WrapperTabSettings.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.WrapperTabAssets.ResumeLayout(false);
            this.PackagerContainer.ResumeLayout(false);
            this.PackagerContainer.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.WrapperTabPackages.ResumeLayout(false);
            this.PackagesContainer.Panel1.ResumeLayout(false);
            this.PackagesContainer.Panel1.PerformLayout();
            this.PackagesContainer.Panel2.ResumeLayout(false);
            this.PackagesContainer.ResumeLayout(false);
            this.PackageViewTabs.ResumeLayout(false);
            this.PackageTreeTab.ResumeLayout(false);
            this.PackageListTab.ResumeLayout(false);
            this.WrapperTabEditors.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.WrapperTabLocalisation.ResumeLayout(false);
            this.WrapperTabLocalisation.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl WrapperTabs;
        private System.Windows.Forms.TabPage WrapperTabStore;
        private System.Windows.Forms.TabPage WrapperTabSettings;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckedListBox cmdLineOptionList;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox LanguageCB;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckedListBox AudioList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button TestBtn;
        private System.Windows.Forms.ComboBox MonitorArrangementCB;
        private System.Windows.Forms.ComboBox ResolutionsCB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox AntiAliasingCB;
        private System.Windows.Forms.CheckBox FullScreenCB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage WrapperTabAssets;
        private System.Windows.Forms.Panel PackagerContainer;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button PackageRemoveBtn;
        private System.Windows.Forms.Button PackageAddBtn;
        private System.Windows.Forms.TextBox AssetPropertiesTB;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox AuthorTB;
        private System.Windows.Forms.ComboBox licenceCB;
        private System.Windows.Forms.Button AssetsRebuildBtn;
        private System.Windows.Forms.Button CreatePackageBtn;
        private System.Windows.Forms.TabPage WrapperTabPackages;
        private System.Windows.Forms.Button AddOnInstallBtn;
        private System.Windows.Forms.Button PackagesRebuildBtn;
        private System.Windows.Forms.SplitContainer PackagesContainer;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListView PackagesLV;
        private System.Windows.Forms.ColumnHeader Name1;
        private System.Windows.Forms.ColumnHeader Installed1;
        private System.Windows.Forms.ColumnHeader Author1;
        private System.Windows.Forms.ColumnHeader Licence1;
        private System.Windows.Forms.TabControl PackageViewTabs;
        private System.Windows.Forms.TabPage PackageTreeTab;
        private System.Windows.Forms.TreeView PackageTV;
        private System.Windows.Forms.TabPage PackageListTab;
        private System.Windows.Forms.ListView PackageLV;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button PackageInstallBtn;
        private System.Windows.Forms.Button PackageUninstallBtn;
        private System.Windows.Forms.TabPage WrapperTabEditors;
        private System.Windows.Forms.Label ClearCacheLbl;
        private System.Windows.Forms.Button ClearCacheBtn;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button OpenDocFolderBtn;
        private System.Windows.Forms.LinkLabel quickstartLink;
        private System.Windows.Forms.LinkLabel keyboardLink;
        private System.Windows.Forms.LinkLabel driverLink;
        private System.Windows.Forms.LinkLabel creatorLink;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label DepotLbl;
        private System.Windows.Forms.Label OpenSourceLbl;
        private System.Windows.Forms.Button OpenSourceBtn;
        private System.Windows.Forms.Label BlueprintsLbl;
        private System.Windows.Forms.Button BlueprintsBtn;
        private System.Windows.Forms.Button DepotBtn;
        private System.Windows.Forms.TabPage WrapperTabLocalisation;
        private System.Windows.Forms.CheckBox AutoTestFullCB;
        private System.Windows.Forms.Button AutoTestBtn;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView LocLocalesTV;
        private System.Windows.Forms.TextBox LocDebugTB;
        private System.Windows.Forms.CheckBox ImportKeysCB;
        private System.Windows.Forms.Button LocImportBtn;
        private System.Windows.Forms.CheckBox LocPullDotLansCB;
        private System.Windows.Forms.Button LocExportButton;
        private System.Windows.Forms.ProgressBar PackagesProgressBar;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.BackgroundWorker BackgroundWorker;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button StartBtn;
        private WrapperNS.MyWebBrowser WrapperBrowser;
        private WrapperNS.AssetsTreeView AssetsTV;
        private WrapperNS.AssetsTreeView PackagerTV;
        private WrapperNS.AssetsTreeView LocAssetsTV;
    }
}
