namespace YourAssistant4Outlook.Config
{
    partial class ConfigDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigDlg));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.cbCheckForUpdates = new System.Windows.Forms.CheckBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.gbSorting = new System.Windows.Forms.GroupBox();
            this.lblSelectionLimit = new System.Windows.Forms.Label();
            this.udSelectionLimit = new System.Windows.Forms.NumericUpDown();
            this.cbSortFromInboxOnly = new System.Windows.Forms.CheckBox();
            this.cbOfferArchivingFolders = new System.Windows.Forms.CheckBox();
            this.cbAllowAutoSorting = new System.Windows.Forms.CheckBox();
            this.cbAutoSortOnlyIfCopy = new System.Windows.Forms.CheckBox();
            this.cbAutoSortOnlyIfUniqueFolder = new System.Windows.Forms.CheckBox();
            this.cbAddOtherFolder = new System.Windows.Forms.CheckBox();
            this.cbIncrementPriority = new System.Windows.Forms.CheckBox();
            this.tabMappings = new System.Windows.Forms.TabPage();
            this.lblMapSortStore = new System.Windows.Forms.Label();
            this.cbMapSortStore = new System.Windows.Forms.ComboBox();
            this.lblMapArchiveStore = new System.Windows.Forms.Label();
            this.cbMapArchiveStore = new System.Windows.Forms.ComboBox();
            this.lblMapType = new System.Windows.Forms.Label();
            this.cbMapType = new System.Windows.Forms.ComboBox();
            this.lvRules = new System.Windows.Forms.ListView();
            this.chSortFolder = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chArchiveFolder = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnAddRule = new System.Windows.Forms.Button();
            this.btnNoArchive = new System.Windows.Forms.Button();
            this.btnRemoveRule = new System.Windows.Forms.Button();
            this.tabJobs = new System.Windows.Forms.TabPage();
            this.lblJobs = new System.Windows.Forms.Label();
            this.lvJobs = new System.Windows.Forms.ListView();
            this.chJobName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chJobSortStore = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chJobArchiveStore = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnNewJob = new System.Windows.Forms.Button();
            this.btnEditJob = new System.Windows.Forms.Button();
            this.btnDeleteJob = new System.Windows.Forms.Button();
            this.lblPlans = new System.Windows.Forms.Label();
            this.lvPlans = new System.Windows.Forms.ListView();
            this.chPlanJob = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPlanNextRun = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPlanRepeat = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chPlanStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnNewPlan = new System.Windows.Forms.Button();
            this.btnEditPlan = new System.Windows.Forms.Button();
            this.btnDeletePlan = new System.Windows.Forms.Button();
            this.tabReports = new System.Windows.Forms.TabPage();
            this.lvReports = new System.Windows.Forms.ListView();
            this.chReportJob = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chReportStart = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chReportFinish = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chReportStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lvReportItems = new System.Windows.Forms.ListView();
            this.chItemType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chItemText = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lblMaxHistoryReports = new System.Windows.Forms.Label();
            this.udMaxHistoryReports = new System.Windows.Forms.NumericUpDown();
            this.tabLicence = new System.Windows.Forms.TabPage();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblInstanceId = new System.Windows.Forms.Label();
            this.tbInstanceId = new System.Windows.Forms.TextBox();
            this.lblLicencedTo = new System.Windows.Forms.Label();
            this.tbLicencedTo = new System.Windows.Forms.TextBox();
            this.btnRequestActivation = new System.Windows.Forms.Button();
            this.lblLicenceKey = new System.Windows.Forms.Label();
            this.tbLicenceKey = new System.Windows.Forms.TextBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.gbSorting.SuspendLayout();
            this.tabMappings.SuspendLayout();
            this.tabJobs.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.tabLicence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSelectionLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMaxHistoryReports)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabSettings);
            this.tabControl1.Controls.Add(this.tabMappings);
            this.tabControl1.Controls.Add(this.tabJobs);
            this.tabControl1.Controls.Add(this.tabReports);
            this.tabControl1.Controls.Add(this.tabLicence);
            this.tabControl1.Name = "tabControl1";
            // 
            // tabSettings
            // 
            resources.ApplyResources(this.tabSettings, "tabSettings");
            this.tabSettings.Controls.Add(this.cbCheckForUpdates);
            this.tabSettings.Controls.Add(this.lblLanguage);
            this.tabSettings.Controls.Add(this.cbLanguage);
            this.tabSettings.Controls.Add(this.gbSorting);
            this.tabSettings.UseVisualStyleBackColor = true;
            this.tabSettings.Name = "tabSettings";
            // 
            // cbCheckForUpdates
            // 
            resources.ApplyResources(this.cbCheckForUpdates, "cbCheckForUpdates");
            this.cbCheckForUpdates.UseVisualStyleBackColor = true;
            this.cbCheckForUpdates.Name = "cbCheckForUpdates";
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // cbLanguage
            // 
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Name = "cbLanguage";
            // 
            // gbSorting
            // 
            resources.ApplyResources(this.gbSorting, "gbSorting");
            this.gbSorting.Controls.Add(this.lblSelectionLimit);
            this.gbSorting.Controls.Add(this.udSelectionLimit);
            this.gbSorting.Controls.Add(this.cbSortFromInboxOnly);
            this.gbSorting.Controls.Add(this.cbOfferArchivingFolders);
            this.gbSorting.Controls.Add(this.cbAllowAutoSorting);
            this.gbSorting.Controls.Add(this.cbAutoSortOnlyIfCopy);
            this.gbSorting.Controls.Add(this.cbAutoSortOnlyIfUniqueFolder);
            this.gbSorting.Controls.Add(this.cbAddOtherFolder);
            this.gbSorting.Controls.Add(this.cbIncrementPriority);
            this.gbSorting.TabStop = false;
            this.gbSorting.Name = "gbSorting";
            // 
            // lblSelectionLimit
            // 
            resources.ApplyResources(this.lblSelectionLimit, "lblSelectionLimit");
            this.lblSelectionLimit.Name = "lblSelectionLimit";
            // 
            // udSelectionLimit
            // 
            resources.ApplyResources(this.udSelectionLimit, "udSelectionLimit");
            this.udSelectionLimit.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.udSelectionLimit.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.udSelectionLimit.Value = new decimal(new int[] {10, 0, 0, 0});
            this.udSelectionLimit.Name = "udSelectionLimit";
            // 
            // cbSortFromInboxOnly
            // 
            resources.ApplyResources(this.cbSortFromInboxOnly, "cbSortFromInboxOnly");
            this.cbSortFromInboxOnly.UseVisualStyleBackColor = true;
            this.cbSortFromInboxOnly.Name = "cbSortFromInboxOnly";
            // 
            // cbOfferArchivingFolders
            // 
            resources.ApplyResources(this.cbOfferArchivingFolders, "cbOfferArchivingFolders");
            this.cbOfferArchivingFolders.UseVisualStyleBackColor = true;
            this.cbOfferArchivingFolders.Name = "cbOfferArchivingFolders";
            // 
            // cbAllowAutoSorting
            // 
            resources.ApplyResources(this.cbAllowAutoSorting, "cbAllowAutoSorting");
            this.cbAllowAutoSorting.UseVisualStyleBackColor = true;
            this.cbAllowAutoSorting.Name = "cbAllowAutoSorting";
            // 
            // cbAutoSortOnlyIfCopy
            // 
            resources.ApplyResources(this.cbAutoSortOnlyIfCopy, "cbAutoSortOnlyIfCopy");
            this.cbAutoSortOnlyIfCopy.UseVisualStyleBackColor = true;
            this.cbAutoSortOnlyIfCopy.Name = "cbAutoSortOnlyIfCopy";
            // 
            // cbAutoSortOnlyIfUniqueFolder
            // 
            resources.ApplyResources(this.cbAutoSortOnlyIfUniqueFolder, "cbAutoSortOnlyIfUniqueFolder");
            this.cbAutoSortOnlyIfUniqueFolder.UseVisualStyleBackColor = true;
            this.cbAutoSortOnlyIfUniqueFolder.Name = "cbAutoSortOnlyIfUniqueFolder";
            // 
            // cbAddOtherFolder
            // 
            resources.ApplyResources(this.cbAddOtherFolder, "cbAddOtherFolder");
            this.cbAddOtherFolder.UseVisualStyleBackColor = true;
            this.cbAddOtherFolder.Name = "cbAddOtherFolder";
            // 
            // cbIncrementPriority
            // 
            resources.ApplyResources(this.cbIncrementPriority, "cbIncrementPriority");
            this.cbIncrementPriority.UseVisualStyleBackColor = true;
            this.cbIncrementPriority.Name = "cbIncrementPriority";
            // 
            // tabMappings
            // 
            resources.ApplyResources(this.tabMappings, "tabMappings");
            this.tabMappings.Controls.Add(this.lblMapSortStore);
            this.tabMappings.Controls.Add(this.cbMapSortStore);
            this.tabMappings.Controls.Add(this.lblMapArchiveStore);
            this.tabMappings.Controls.Add(this.cbMapArchiveStore);
            this.tabMappings.Controls.Add(this.lblMapType);
            this.tabMappings.Controls.Add(this.cbMapType);
            this.tabMappings.Controls.Add(this.lvRules);
            this.tabMappings.Controls.Add(this.btnAddRule);
            this.tabMappings.Controls.Add(this.btnNoArchive);
            this.tabMappings.Controls.Add(this.btnRemoveRule);
            this.tabMappings.UseVisualStyleBackColor = true;
            this.tabMappings.Name = "tabMappings";
            // 
            // lblMapSortStore
            // 
            resources.ApplyResources(this.lblMapSortStore, "lblMapSortStore");
            this.lblMapSortStore.Name = "lblMapSortStore";
            // 
            // cbMapSortStore
            // 
            resources.ApplyResources(this.cbMapSortStore, "cbMapSortStore");
            this.cbMapSortStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMapSortStore.FormattingEnabled = true;
            this.cbMapSortStore.Name = "cbMapSortStore";
            this.cbMapSortStore.SelectedIndexChanged += new System.EventHandler(this.cbMapStore_SelectedIndexChanged);
            // 
            // lblMapArchiveStore
            // 
            resources.ApplyResources(this.lblMapArchiveStore, "lblMapArchiveStore");
            this.lblMapArchiveStore.Name = "lblMapArchiveStore";
            // 
            // cbMapArchiveStore
            // 
            resources.ApplyResources(this.cbMapArchiveStore, "cbMapArchiveStore");
            this.cbMapArchiveStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMapArchiveStore.FormattingEnabled = true;
            this.cbMapArchiveStore.Name = "cbMapArchiveStore";
            this.cbMapArchiveStore.SelectedIndexChanged += new System.EventHandler(this.cbMapStore_SelectedIndexChanged);
            // 
            // lblMapType
            // 
            resources.ApplyResources(this.lblMapType, "lblMapType");
            this.lblMapType.Name = "lblMapType";
            // 
            // cbMapType
            // 
            resources.ApplyResources(this.cbMapType, "cbMapType");
            this.cbMapType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMapType.FormattingEnabled = true;
            this.cbMapType.Items.AddRange(new object[] {
            resources.GetString("cbMapType.Items"),
            resources.GetString("cbMapType.Items1"),
            resources.GetString("cbMapType.Items2")});
            this.cbMapType.Name = "cbMapType";
            this.cbMapType.SelectedIndexChanged += new System.EventHandler(this.cbMapType_SelectedIndexChanged);
            // 
            // lvRules
            // 
            resources.ApplyResources(this.lvRules, "lvRules");
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSortFolder,
            this.chArchiveFolder});
            this.lvRules.FullRowSelect = true;
            this.lvRules.HideSelection = false;
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.Name = "lvRules";
            // 
            // chSortFolder
            // 
            resources.ApplyResources(this.chSortFolder, "chSortFolder");
            // 
            // chArchiveFolder
            // 
            resources.ApplyResources(this.chArchiveFolder, "chArchiveFolder");
            // 
            // btnAddRule
            // 
            resources.ApplyResources(this.btnAddRule, "btnAddRule");
            this.btnAddRule.UseVisualStyleBackColor = true;
            this.btnAddRule.Name = "btnAddRule";
            this.btnAddRule.Click += new System.EventHandler(this.btnAddRule_Click);
            // 
            // btnNoArchive
            // 
            resources.ApplyResources(this.btnNoArchive, "btnNoArchive");
            this.btnNoArchive.UseVisualStyleBackColor = true;
            this.btnNoArchive.Name = "btnNoArchive";
            this.btnNoArchive.Click += new System.EventHandler(this.btnNoArchive_Click);
            // 
            // btnRemoveRule
            // 
            resources.ApplyResources(this.btnRemoveRule, "btnRemoveRule");
            this.btnRemoveRule.UseVisualStyleBackColor = true;
            this.btnRemoveRule.Name = "btnRemoveRule";
            this.btnRemoveRule.Click += new System.EventHandler(this.btnRemoveRule_Click);
            // 
            // tabJobs
            // 
            resources.ApplyResources(this.tabJobs, "tabJobs");
            this.tabJobs.Controls.Add(this.lblJobs);
            this.tabJobs.Controls.Add(this.lvJobs);
            this.tabJobs.Controls.Add(this.btnNewJob);
            this.tabJobs.Controls.Add(this.btnEditJob);
            this.tabJobs.Controls.Add(this.btnDeleteJob);
            this.tabJobs.Controls.Add(this.lblPlans);
            this.tabJobs.Controls.Add(this.lvPlans);
            this.tabJobs.Controls.Add(this.btnNewPlan);
            this.tabJobs.Controls.Add(this.btnEditPlan);
            this.tabJobs.Controls.Add(this.btnDeletePlan);
            this.tabJobs.UseVisualStyleBackColor = true;
            this.tabJobs.Name = "tabJobs";
            // 
            // lblJobs
            // 
            resources.ApplyResources(this.lblJobs, "lblJobs");
            this.lblJobs.Name = "lblJobs";
            // 
            // lvJobs
            // 
            resources.ApplyResources(this.lvJobs, "lvJobs");
            this.lvJobs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chJobName,
            this.chJobSortStore,
            this.chJobArchiveStore});
            this.lvJobs.FullRowSelect = true;
            this.lvJobs.HideSelection = false;
            this.lvJobs.MultiSelect = false;
            this.lvJobs.UseCompatibleStateImageBehavior = false;
            this.lvJobs.View = System.Windows.Forms.View.Details;
            this.lvJobs.Name = "lvJobs";
            // 
            // chJobName
            // 
            resources.ApplyResources(this.chJobName, "chJobName");
            // 
            // chJobSortStore
            // 
            resources.ApplyResources(this.chJobSortStore, "chJobSortStore");
            // 
            // chJobArchiveStore
            // 
            resources.ApplyResources(this.chJobArchiveStore, "chJobArchiveStore");
            // 
            // btnNewJob
            // 
            resources.ApplyResources(this.btnNewJob, "btnNewJob");
            this.btnNewJob.UseVisualStyleBackColor = true;
            this.btnNewJob.Name = "btnNewJob";
            this.btnNewJob.Click += new System.EventHandler(this.btnNewJob_Click);
            // 
            // btnEditJob
            // 
            resources.ApplyResources(this.btnEditJob, "btnEditJob");
            this.btnEditJob.UseVisualStyleBackColor = true;
            this.btnEditJob.Name = "btnEditJob";
            this.btnEditJob.Click += new System.EventHandler(this.btnEditJob_Click);
            // 
            // btnDeleteJob
            // 
            resources.ApplyResources(this.btnDeleteJob, "btnDeleteJob");
            this.btnDeleteJob.UseVisualStyleBackColor = true;
            this.btnDeleteJob.Name = "btnDeleteJob";
            this.btnDeleteJob.Click += new System.EventHandler(this.btnDeleteJob_Click);
            // 
            // lblPlans
            // 
            resources.ApplyResources(this.lblPlans, "lblPlans");
            this.lblPlans.Name = "lblPlans";
            // 
            // lvPlans
            // 
            resources.ApplyResources(this.lvPlans, "lvPlans");
            this.lvPlans.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPlanJob,
            this.chPlanNextRun,
            this.chPlanRepeat,
            this.chPlanStatus});
            this.lvPlans.FullRowSelect = true;
            this.lvPlans.HideSelection = false;
            this.lvPlans.MultiSelect = false;
            this.lvPlans.UseCompatibleStateImageBehavior = false;
            this.lvPlans.View = System.Windows.Forms.View.Details;
            this.lvPlans.Name = "lvPlans";
            // 
            // chPlanJob
            // 
            resources.ApplyResources(this.chPlanJob, "chPlanJob");
            // 
            // chPlanNextRun
            // 
            resources.ApplyResources(this.chPlanNextRun, "chPlanNextRun");
            // 
            // chPlanRepeat
            // 
            resources.ApplyResources(this.chPlanRepeat, "chPlanRepeat");
            // 
            // chPlanStatus
            // 
            resources.ApplyResources(this.chPlanStatus, "chPlanStatus");
            // 
            // btnNewPlan
            // 
            resources.ApplyResources(this.btnNewPlan, "btnNewPlan");
            this.btnNewPlan.UseVisualStyleBackColor = true;
            this.btnNewPlan.Name = "btnNewPlan";
            this.btnNewPlan.Click += new System.EventHandler(this.btnNewPlan_Click);
            // 
            // btnEditPlan
            // 
            resources.ApplyResources(this.btnEditPlan, "btnEditPlan");
            this.btnEditPlan.UseVisualStyleBackColor = true;
            this.btnEditPlan.Name = "btnEditPlan";
            this.btnEditPlan.Click += new System.EventHandler(this.btnEditPlan_Click);
            // 
            // btnDeletePlan
            // 
            resources.ApplyResources(this.btnDeletePlan, "btnDeletePlan");
            this.btnDeletePlan.UseVisualStyleBackColor = true;
            this.btnDeletePlan.Name = "btnDeletePlan";
            this.btnDeletePlan.Click += new System.EventHandler(this.btnDeletePlan_Click);
            // 
            // tabReports
            // 
            resources.ApplyResources(this.tabReports, "tabReports");
            this.tabReports.Controls.Add(this.lvReports);
            this.tabReports.Controls.Add(this.lvReportItems);
            this.tabReports.Controls.Add(this.lblMaxHistoryReports);
            this.tabReports.Controls.Add(this.udMaxHistoryReports);
            this.tabReports.UseVisualStyleBackColor = true;
            this.tabReports.Name = "tabReports";
            // 
            // lvReports
            // 
            resources.ApplyResources(this.lvReports, "lvReports");
            this.lvReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chReportJob,
            this.chReportStart,
            this.chReportFinish,
            this.chReportStatus});
            this.lvReports.FullRowSelect = true;
            this.lvReports.HideSelection = false;
            this.lvReports.MultiSelect = false;
            this.lvReports.UseCompatibleStateImageBehavior = false;
            this.lvReports.View = System.Windows.Forms.View.Details;
            this.lvReports.Name = "lvReports";
            this.lvReports.SelectedIndexChanged += new System.EventHandler(this.lvReports_SelectedIndexChanged);
            // 
            // chReportJob
            // 
            resources.ApplyResources(this.chReportJob, "chReportJob");
            // 
            // chReportStart
            // 
            resources.ApplyResources(this.chReportStart, "chReportStart");
            // 
            // chReportFinish
            // 
            resources.ApplyResources(this.chReportFinish, "chReportFinish");
            // 
            // chReportStatus
            // 
            resources.ApplyResources(this.chReportStatus, "chReportStatus");
            // 
            // lvReportItems
            // 
            resources.ApplyResources(this.lvReportItems, "lvReportItems");
            this.lvReportItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chItemType,
            this.chItemText});
            this.lvReportItems.FullRowSelect = true;
            this.lvReportItems.HideSelection = false;
            this.lvReportItems.UseCompatibleStateImageBehavior = false;
            this.lvReportItems.View = System.Windows.Forms.View.Details;
            this.lvReportItems.Name = "lvReportItems";
            // 
            // chItemType
            // 
            resources.ApplyResources(this.chItemType, "chItemType");
            // 
            // chItemText
            // 
            resources.ApplyResources(this.chItemText, "chItemText");
            // 
            // lblMaxHistoryReports
            // 
            resources.ApplyResources(this.lblMaxHistoryReports, "lblMaxHistoryReports");
            this.lblMaxHistoryReports.Name = "lblMaxHistoryReports";
            // 
            // udMaxHistoryReports
            // 
            resources.ApplyResources(this.udMaxHistoryReports, "udMaxHistoryReports");
            this.udMaxHistoryReports.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.udMaxHistoryReports.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.udMaxHistoryReports.Value = new decimal(new int[] {10, 0, 0, 0});
            this.udMaxHistoryReports.Name = "udMaxHistoryReports";
            // 
            // tabLicence
            // 
            resources.ApplyResources(this.tabLicence, "tabLicence");
            this.tabLicence.Controls.Add(this.lblStatus);
            this.tabLicence.Controls.Add(this.lblInstanceId);
            this.tabLicence.Controls.Add(this.tbInstanceId);
            this.tabLicence.Controls.Add(this.lblLicencedTo);
            this.tabLicence.Controls.Add(this.tbLicencedTo);
            this.tabLicence.Controls.Add(this.btnRequestActivation);
            this.tabLicence.Controls.Add(this.lblLicenceKey);
            this.tabLicence.Controls.Add(this.tbLicenceKey);
            this.tabLicence.Controls.Add(this.btnActivate);
            this.tabLicence.UseVisualStyleBackColor = true;
            this.tabLicence.Name = "tabLicence";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // lblInstanceId
            // 
            resources.ApplyResources(this.lblInstanceId, "lblInstanceId");
            this.lblInstanceId.Name = "lblInstanceId";
            // 
            // tbInstanceId
            // 
            resources.ApplyResources(this.tbInstanceId, "tbInstanceId");
            this.tbInstanceId.ReadOnly = true;
            this.tbInstanceId.Name = "tbInstanceId";
            // 
            // lblLicencedTo
            // 
            resources.ApplyResources(this.lblLicencedTo, "lblLicencedTo");
            this.lblLicencedTo.Name = "lblLicencedTo";
            // 
            // tbLicencedTo
            // 
            resources.ApplyResources(this.tbLicencedTo, "tbLicencedTo");
            this.tbLicencedTo.Name = "tbLicencedTo";
            this.tbLicencedTo.TextChanged += new System.EventHandler(this.tbLicence_TextChanged);
            // 
            // btnRequestActivation
            // 
            resources.ApplyResources(this.btnRequestActivation, "btnRequestActivation");
            this.btnRequestActivation.Image = global::YourAssistant4Outlook.Properties.Resources.mail;
            this.btnRequestActivation.UseVisualStyleBackColor = true;
            this.btnRequestActivation.Name = "btnRequestActivation";
            this.btnRequestActivation.Click += new System.EventHandler(this.btnRequestActivation_Click);
            // 
            // lblLicenceKey
            // 
            resources.ApplyResources(this.lblLicenceKey, "lblLicenceKey");
            this.lblLicenceKey.Name = "lblLicenceKey";
            // 
            // tbLicenceKey
            // 
            resources.ApplyResources(this.tbLicenceKey, "tbLicenceKey");
            this.tbLicenceKey.Name = "tbLicenceKey";
            this.tbLicenceKey.TextChanged += new System.EventHandler(this.tbLicence_TextChanged);
            // 
            // btnActivate
            // 
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Name = "btnCancel";
            // 
            // ConfigDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigDlg";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigDlg_FormClosed);
            this.Load += new System.EventHandler(this.ConfigDlg_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.gbSorting.ResumeLayout(false);
            this.gbSorting.PerformLayout();
            this.tabMappings.ResumeLayout(false);
            this.tabMappings.PerformLayout();
            this.tabJobs.ResumeLayout(false);
            this.tabJobs.PerformLayout();
            this.tabReports.ResumeLayout(false);
            this.tabReports.PerformLayout();
            this.tabLicence.ResumeLayout(false);
            this.tabLicence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSelectionLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMaxHistoryReports)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.CheckBox cbCheckForUpdates;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.GroupBox gbSorting;
        private System.Windows.Forms.Label lblSelectionLimit;
        private System.Windows.Forms.NumericUpDown udSelectionLimit;
        private System.Windows.Forms.CheckBox cbSortFromInboxOnly;
        private System.Windows.Forms.CheckBox cbOfferArchivingFolders;
        private System.Windows.Forms.CheckBox cbAllowAutoSorting;
        private System.Windows.Forms.CheckBox cbAutoSortOnlyIfCopy;
        private System.Windows.Forms.CheckBox cbAutoSortOnlyIfUniqueFolder;
        private System.Windows.Forms.CheckBox cbAddOtherFolder;
        private System.Windows.Forms.CheckBox cbIncrementPriority;
        private System.Windows.Forms.TabPage tabMappings;
        private System.Windows.Forms.Label lblMapSortStore;
        private System.Windows.Forms.ComboBox cbMapSortStore;
        private System.Windows.Forms.Label lblMapArchiveStore;
        private System.Windows.Forms.ComboBox cbMapArchiveStore;
        private System.Windows.Forms.Label lblMapType;
        private System.Windows.Forms.ComboBox cbMapType;
        private System.Windows.Forms.ListView lvRules;
        private System.Windows.Forms.ColumnHeader chSortFolder;
        private System.Windows.Forms.ColumnHeader chArchiveFolder;
        private System.Windows.Forms.Button btnAddRule;
        private System.Windows.Forms.Button btnNoArchive;
        private System.Windows.Forms.Button btnRemoveRule;
        private System.Windows.Forms.TabPage tabJobs;
        private System.Windows.Forms.Label lblJobs;
        private System.Windows.Forms.ListView lvJobs;
        private System.Windows.Forms.ColumnHeader chJobName;
        private System.Windows.Forms.ColumnHeader chJobSortStore;
        private System.Windows.Forms.ColumnHeader chJobArchiveStore;
        private System.Windows.Forms.Button btnNewJob;
        private System.Windows.Forms.Button btnEditJob;
        private System.Windows.Forms.Button btnDeleteJob;
        private System.Windows.Forms.Label lblPlans;
        private System.Windows.Forms.ListView lvPlans;
        private System.Windows.Forms.ColumnHeader chPlanJob;
        private System.Windows.Forms.ColumnHeader chPlanNextRun;
        private System.Windows.Forms.ColumnHeader chPlanRepeat;
        private System.Windows.Forms.ColumnHeader chPlanStatus;
        private System.Windows.Forms.Button btnNewPlan;
        private System.Windows.Forms.Button btnEditPlan;
        private System.Windows.Forms.Button btnDeletePlan;
        private System.Windows.Forms.TabPage tabReports;
        private System.Windows.Forms.ListView lvReports;
        private System.Windows.Forms.ColumnHeader chReportJob;
        private System.Windows.Forms.ColumnHeader chReportStart;
        private System.Windows.Forms.ColumnHeader chReportFinish;
        private System.Windows.Forms.ColumnHeader chReportStatus;
        private System.Windows.Forms.ListView lvReportItems;
        private System.Windows.Forms.ColumnHeader chItemType;
        private System.Windows.Forms.ColumnHeader chItemText;
        private System.Windows.Forms.Label lblMaxHistoryReports;
        private System.Windows.Forms.NumericUpDown udMaxHistoryReports;
        private System.Windows.Forms.TabPage tabLicence;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblInstanceId;
        private System.Windows.Forms.TextBox tbInstanceId;
        private System.Windows.Forms.Label lblLicencedTo;
        private System.Windows.Forms.TextBox tbLicencedTo;
        private System.Windows.Forms.Button btnRequestActivation;
        private System.Windows.Forms.Label lblLicenceKey;
        private System.Windows.Forms.TextBox tbLicenceKey;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
