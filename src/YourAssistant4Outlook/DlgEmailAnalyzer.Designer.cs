namespace YourAssistant4Outlook
{
    public partial class DlgEmailAnalyzer : System.Windows.Forms.Form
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YourAssistant4Outlook.DlgEmailAnalyzer));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tabStep1 = new System.Windows.Forms.TabPage();
            this.lbText1 = new System.Windows.Forms.Label();
            this.tvMsgStores = new System.Windows.Forms.TreeView();
            this.ilMessageStores = new System.Windows.Forms.ImageList(this.components);
            this.tabStep2 = new System.Windows.Forms.TabPage();
            this.cbResetDomain = new System.Windows.Forms.CheckBox();
            this.cbReorderOnly = new System.Windows.Forms.CheckBox();
            this.cbUpdateExisting = new System.Windows.Forms.CheckBox();
            this.cbAddNew = new System.Windows.Forms.CheckBox();
            this.rbByEmailAddr = new System.Windows.Forms.RadioButton();
            this.rbByNames = new System.Windows.Forms.RadioButton();
            this.lbText2 = new System.Windows.Forms.Label();
            this.tabStep3 = new System.Windows.Forms.TabPage();
            this.tvSelDefaults = new System.Windows.Forms.TreeView();
            this.ilFolders = new System.Windows.Forms.ImageList(this.components);
            this.lbText3 = new System.Windows.Forms.Label();
            this.tabStep4 = new System.Windows.Forms.TabPage();
            this.lbText6 = new System.Windows.Forms.Label();
            this.pbProgressFolder = new System.Windows.Forms.ProgressBar();
            this.lbMessageStoreName = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lbText5 = new System.Windows.Forms.Label();
            this.lbText4 = new System.Windows.Forms.Label();
            this.lbPath = new System.Windows.Forms.Label();
            this.tvStoreFolders = new System.Windows.Forms.TreeView();
            this.tabStep5 = new System.Windows.Forms.TabPage();
            this.cbRemoveDomains = new System.Windows.Forms.CheckBox();
            this.cbApplyOnNew = new System.Windows.Forms.CheckBox();
            this.cbRemoveUnused = new System.Windows.Forms.CheckBox();
            this.ncThrowSenders = new System.Windows.Forms.NumericUpDown();
            this.ncThrowFolders = new System.Windows.Forms.NumericUpDown();
            this.lbText9 = new System.Windows.Forms.Label();
            this.lbText8 = new System.Windows.Forms.Label();
            this.lbText7 = new System.Windows.Forms.Label();
            this.tabStep6 = new System.Windows.Forms.TabPage();
            this.tbStatistics = new System.Windows.Forms.TextBox();
            this.lbText11 = new System.Windows.Forms.Label();
            this.lbText10 = new System.Windows.Forms.Label();
            this.workerGetStoreFolders = new System.ComponentModel.BackgroundWorker();
            this.workerAnalyzeEmails = new System.ComponentModel.BackgroundWorker();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabCtrl.SuspendLayout();
            this.tabStep1.SuspendLayout();
            this.tabStep2.SuspendLayout();
            this.tabStep3.SuspendLayout();
            this.tabStep4.SuspendLayout();
            this.tabStep5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ncThrowSenders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ncThrowFolders)).BeginInit();
            this.tabStep6.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // tabCtrl
            // 
            resources.ApplyResources(this.tabCtrl, "tabCtrl");
            this.tabCtrl.Controls.Add(this.tabStep1);
            this.tabCtrl.Controls.Add(this.tabStep2);
            this.tabCtrl.Controls.Add(this.tabStep3);
            this.tabCtrl.Controls.Add(this.tabStep4);
            this.tabCtrl.Controls.Add(this.tabStep5);
            this.tabCtrl.Controls.Add(this.tabStep6);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrl_Selecting);
            this.tabCtrl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabCtrl_Selected);
            // 
            // tabStep1
            // 
            this.tabStep1.Controls.Add(this.lbText1);
            this.tabStep1.Controls.Add(this.tvMsgStores);
            resources.ApplyResources(this.tabStep1, "tabStep1");
            this.tabStep1.Name = "tabStep1";
            this.tabStep1.UseVisualStyleBackColor = true;
            // 
            // lbText1
            // 
            resources.ApplyResources(this.lbText1, "lbText1");
            this.lbText1.Name = "lbText1";
            // 
            // tvMsgStores
            // 
            resources.ApplyResources(this.tvMsgStores, "tvMsgStores");
            this.tvMsgStores.CheckBoxes = true;
            this.tvMsgStores.HotTracking = true;
            this.tvMsgStores.ImageList = this.ilMessageStores;
            this.tvMsgStores.Name = "tvMsgStores";
            this.tvMsgStores.ShowLines = false;
            this.tvMsgStores.ShowRootLines = false;
            this.tvMsgStores.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvMsgStores_AfterCheck);
            this.tvMsgStores.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvMsgStores_BeforeSelect);
            // 
            // ilMessageStores
            // 
            this.ilMessageStores.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMessageStores.ImageStream")));
            this.ilMessageStores.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMessageStores.Images.SetKeyName(0, "MsgStore_Exchange.png");
            this.ilMessageStores.Images.SetKeyName(1, "MsgStore_Other.png");
            // 
            // tabStep2
            // 
            this.tabStep2.Controls.Add(this.cbResetDomain);
            this.tabStep2.Controls.Add(this.cbReorderOnly);
            this.tabStep2.Controls.Add(this.cbUpdateExisting);
            this.tabStep2.Controls.Add(this.cbAddNew);
            this.tabStep2.Controls.Add(this.rbByEmailAddr);
            this.tabStep2.Controls.Add(this.rbByNames);
            this.tabStep2.Controls.Add(this.lbText2);
            resources.ApplyResources(this.tabStep2, "tabStep2");
            this.tabStep2.Name = "tabStep2";
            this.tabStep2.UseVisualStyleBackColor = true;
            // 
            // cbResetDomain
            // 
            resources.ApplyResources(this.cbResetDomain, "cbResetDomain");
            this.cbResetDomain.Name = "cbResetDomain";
            this.cbResetDomain.UseVisualStyleBackColor = true;
            // 
            // cbReorderOnly
            // 
            resources.ApplyResources(this.cbReorderOnly, "cbReorderOnly");
            this.cbReorderOnly.Name = "cbReorderOnly";
            this.cbReorderOnly.UseVisualStyleBackColor = true;
            this.cbReorderOnly.CheckedChanged += new System.EventHandler(this.cbReorderOnly_CheckedChanged);
            // 
            // cbUpdateExisting
            // 
            resources.ApplyResources(this.cbUpdateExisting, "cbUpdateExisting");
            this.cbUpdateExisting.Name = "cbUpdateExisting";
            this.cbUpdateExisting.UseVisualStyleBackColor = true;
            this.cbUpdateExisting.CheckedChanged += new System.EventHandler(this.cbUpdateExisting_CheckedChanged);
            // 
            // cbAddNew
            // 
            resources.ApplyResources(this.cbAddNew, "cbAddNew");
            this.cbAddNew.Name = "cbAddNew";
            this.cbAddNew.UseVisualStyleBackColor = true;
            // 
            // rbByEmailAddr
            // 
            resources.ApplyResources(this.rbByEmailAddr, "rbByEmailAddr");
            this.rbByEmailAddr.Name = "rbByEmailAddr";
            this.rbByEmailAddr.TabStop = true;
            this.rbByEmailAddr.UseVisualStyleBackColor = true;
            // 
            // rbByNames
            // 
            resources.ApplyResources(this.rbByNames, "rbByNames");
            this.rbByNames.Name = "rbByNames";
            this.rbByNames.TabStop = true;
            this.rbByNames.UseVisualStyleBackColor = true;
            // 
            // lbText2
            // 
            resources.ApplyResources(this.lbText2, "lbText2");
            this.lbText2.Name = "lbText2";
            // 
            // tabStep3
            // 
            this.tabStep3.Controls.Add(this.tvSelDefaults);
            this.tabStep3.Controls.Add(this.lbText3);
            resources.ApplyResources(this.tabStep3, "tabStep3");
            this.tabStep3.Name = "tabStep3";
            this.tabStep3.UseVisualStyleBackColor = true;
            // 
            // tvSelDefaults
            // 
            resources.ApplyResources(this.tvSelDefaults, "tvSelDefaults");
            this.tvSelDefaults.CheckBoxes = true;
            this.tvSelDefaults.HotTracking = true;
            this.tvSelDefaults.ImageList = this.ilFolders;
            this.tvSelDefaults.Name = "tvSelDefaults";
            this.tvSelDefaults.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes3"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes4"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvSelDefaults.Nodes5")))});
            this.tvSelDefaults.ShowLines = false;
            this.tvSelDefaults.ShowRootLines = false;
            // 
            // ilFolders
            // 
            this.ilFolders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFolders.ImageStream")));
            this.ilFolders.TransparentColor = System.Drawing.Color.Transparent;
            this.ilFolders.Images.SetKeyName(0, "Folder_Custom.png");
            this.ilFolders.Images.SetKeyName(1, "Folder_Inbox.png");
            this.ilFolders.Images.SetKeyName(2, "Folder_Outbox.png");
            this.ilFolders.Images.SetKeyName(3, "Folder_Deleted.png");
            this.ilFolders.Images.SetKeyName(4, "Folder_Sent.png");
            this.ilFolders.Images.SetKeyName(5, "Folder_Draft.png");
            this.ilFolders.Images.SetKeyName(6, "Folder_Calendar.png");
            this.ilFolders.Images.SetKeyName(7, "Folder_Contact.png");
            this.ilFolders.Images.SetKeyName(8, "Folder_Task.png");
            this.ilFolders.Images.SetKeyName(9, "Folder_Journal.png");
            this.ilFolders.Images.SetKeyName(10, "Folder_Note.png");
            // 
            // lbText3
            // 
            resources.ApplyResources(this.lbText3, "lbText3");
            this.lbText3.Name = "lbText3";
            // 
            // tabStep4
            // 
            this.tabStep4.Controls.Add(this.lbText6);
            this.tabStep4.Controls.Add(this.pbProgressFolder);
            this.tabStep4.Controls.Add(this.lbMessageStoreName);
            this.tabStep4.Controls.Add(this.pbProgress);
            this.tabStep4.Controls.Add(this.lbText4);
            this.tabStep4.Controls.Add(this.lbPath);
            this.tabStep4.Controls.Add(this.tvStoreFolders);
            this.tabStep4.Controls.Add(this.lbText5);
            resources.ApplyResources(this.tabStep4, "tabStep4");
            this.tabStep4.Name = "tabStep4";
            this.tabStep4.UseVisualStyleBackColor = true;
            // 
            // lbText6
            // 
            resources.ApplyResources(this.lbText6, "lbText6");
            this.lbText6.Name = "lbText6";
            // 
            // pbProgressFolder
            // 
            resources.ApplyResources(this.pbProgressFolder, "pbProgressFolder");
            this.pbProgressFolder.Name = "pbProgressFolder";
            // 
            // lbMessageStoreName
            // 
            resources.ApplyResources(this.lbMessageStoreName, "lbMessageStoreName");
            this.lbMessageStoreName.Name = "lbMessageStoreName";
            // 
            // pbProgress
            // 
            resources.ApplyResources(this.pbProgress, "pbProgress");
            this.pbProgress.MarqueeAnimationSpeed = 30;
            this.pbProgress.Name = "pbProgress";
            // 
            // lbText5
            // 
            resources.ApplyResources(this.lbText5, "lbText5");
            this.lbText5.Name = "lbText5";
            // 
            // lbText4
            // 
            resources.ApplyResources(this.lbText4, "lbText4");
            this.lbText4.Name = "lbText4";
            // 
            // lbPath
            // 
            resources.ApplyResources(this.lbPath, "lbPath");
            this.lbPath.Name = "lbPath";
            // 
            // tvStoreFolders
            // 
            resources.ApplyResources(this.tvStoreFolders, "tvStoreFolders");
            this.tvStoreFolders.CheckBoxes = true;
            this.tvStoreFolders.HotTracking = true;
            this.tvStoreFolders.ImageList = this.ilFolders;
            this.tvStoreFolders.Name = "tvStoreFolders";
            this.tvStoreFolders.ShowLines = false;
            // 
            // tabStep5
            // 
            this.tabStep5.Controls.Add(this.cbRemoveDomains);
            this.tabStep5.Controls.Add(this.cbApplyOnNew);
            this.tabStep5.Controls.Add(this.cbRemoveUnused);
            this.tabStep5.Controls.Add(this.ncThrowSenders);
            this.tabStep5.Controls.Add(this.ncThrowFolders);
            this.tabStep5.Controls.Add(this.lbText9);
            this.tabStep5.Controls.Add(this.lbText8);
            this.tabStep5.Controls.Add(this.lbText7);
            resources.ApplyResources(this.tabStep5, "tabStep5");
            this.tabStep5.Name = "tabStep5";
            this.tabStep5.UseVisualStyleBackColor = true;
            // 
            // cbRemoveDomains
            // 
            resources.ApplyResources(this.cbRemoveDomains, "cbRemoveDomains");
            this.cbRemoveDomains.Name = "cbRemoveDomains";
            this.cbRemoveDomains.UseVisualStyleBackColor = true;
            // 
            // cbApplyOnNew
            // 
            resources.ApplyResources(this.cbApplyOnNew, "cbApplyOnNew");
            this.cbApplyOnNew.Name = "cbApplyOnNew";
            this.cbApplyOnNew.UseVisualStyleBackColor = true;
            // 
            // cbRemoveUnused
            // 
            resources.ApplyResources(this.cbRemoveUnused, "cbRemoveUnused");
            this.cbRemoveUnused.Name = "cbRemoveUnused";
            this.cbRemoveUnused.UseVisualStyleBackColor = true;
            // 
            // ncThrowSenders
            // 
            resources.ApplyResources(this.ncThrowSenders, "ncThrowSenders");
            this.ncThrowSenders.Name = "ncThrowSenders";
            // 
            // ncThrowFolders
            // 
            resources.ApplyResources(this.ncThrowFolders, "ncThrowFolders");
            this.ncThrowFolders.Name = "ncThrowFolders";
            // 
            // lbText9
            // 
            resources.ApplyResources(this.lbText9, "lbText9");
            this.lbText9.Name = "lbText9";
            // 
            // lbText8
            // 
            resources.ApplyResources(this.lbText8, "lbText8");
            this.lbText8.Name = "lbText8";
            // 
            // lbText7
            // 
            resources.ApplyResources(this.lbText7, "lbText7");
            this.lbText7.Name = "lbText7";
            // 
            // tabStep6
            // 
            this.tabStep6.Controls.Add(this.tbStatistics);
            this.tabStep6.Controls.Add(this.lbText11);
            this.tabStep6.Controls.Add(this.lbText10);
            resources.ApplyResources(this.tabStep6, "tabStep6");
            this.tabStep6.Name = "tabStep6";
            this.tabStep6.UseVisualStyleBackColor = true;
            // 
            // tbStatistics
            // 
            resources.ApplyResources(this.tbStatistics, "tbStatistics");
            this.tbStatistics.BackColor = System.Drawing.SystemColors.Window;
            this.tbStatistics.Name = "tbStatistics";
            this.tbStatistics.ReadOnly = true;
            // 
            // lbText11
            // 
            resources.ApplyResources(this.lbText11, "lbText11");
            this.lbText11.ForeColor = System.Drawing.Color.Red;
            this.lbText11.Name = "lbText11";
            // 
            // lbText10
            // 
            resources.ApplyResources(this.lbText10, "lbText10");
            this.lbText10.Name = "lbText10";
            // 
            // workerGetStoreFolders
            // 
            this.workerGetStoreFolders.WorkerReportsProgress = true;
            this.workerGetStoreFolders.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerGetStoreFolders_DoWork);
            this.workerGetStoreFolders.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerGetStoreFolders_RunWorkerCompleted);
            // 
            // workerAnalyzeEmails
            // 
            this.workerAnalyzeEmails.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerAnalyzeEmails_DoWork);
            this.workerAnalyzeEmails.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.workerAnalyzeEmails_ProgressChanged);
            this.workerAnalyzeEmails.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerAnalyzeEmails_RunWorkerCompleted);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "customers.png");
            // 
            // DlgEmailAnalyzer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCtrl);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgEmailAnalyzer";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DlgEmailAnalyzer_Load);
            this.tabCtrl.ResumeLayout(false);
            this.tabStep1.ResumeLayout(false);
            this.tabStep2.ResumeLayout(false);
            this.tabStep2.PerformLayout();
            this.tabStep3.ResumeLayout(false);
            this.tabStep4.ResumeLayout(false);
            this.tabStep5.ResumeLayout(false);
            this.tabStep5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ncThrowSenders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ncThrowFolders)).EndInit();
            this.tabStep6.ResumeLayout(false);
            this.tabStep6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabStep1;
        private System.Windows.Forms.Label lbText1;
        private System.Windows.Forms.TreeView tvMsgStores;
        private System.Windows.Forms.TabPage tabStep2;
        private System.Windows.Forms.TabPage tabStep3;
        private System.Windows.Forms.TabPage tabStep4;
        private System.Windows.Forms.TabPage tabStep5;
        private System.Windows.Forms.TabPage tabStep6;
        private System.Windows.Forms.ImageList ilMessageStores;
        private System.Windows.Forms.RadioButton rbByEmailAddr;
        private System.Windows.Forms.RadioButton rbByNames;
        private System.Windows.Forms.Label lbText2;
        private System.Windows.Forms.CheckBox cbReorderOnly;
        private System.Windows.Forms.CheckBox cbUpdateExisting;
        private System.Windows.Forms.CheckBox cbAddNew;
        private System.Windows.Forms.Label lbText3;
        private System.Windows.Forms.TreeView tvSelDefaults;
        private System.Windows.Forms.ImageList ilFolders;
        private System.ComponentModel.BackgroundWorker workerGetStoreFolders;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.Label lbText4;
        private System.Windows.Forms.TreeView tvStoreFolders;
        private System.Windows.Forms.Label lbMessageStoreName;
        private System.Windows.Forms.Label lbText5;
        private System.ComponentModel.BackgroundWorker workerAnalyzeEmails;
        private System.Windows.Forms.Label lbPath;
        private System.Windows.Forms.Label lbText6;
        private System.Windows.Forms.ProgressBar pbProgressFolder;
        private System.Windows.Forms.CheckBox cbResetDomain;
        private System.Windows.Forms.Label lbText7;
        private System.Windows.Forms.Label lbText9;
        private System.Windows.Forms.Label lbText8;
        private System.Windows.Forms.CheckBox cbRemoveUnused;
        private System.Windows.Forms.NumericUpDown ncThrowSenders;
        private System.Windows.Forms.NumericUpDown ncThrowFolders;
        private System.Windows.Forms.TextBox tbStatistics;
        private System.Windows.Forms.Label lbText11;
        private System.Windows.Forms.Label lbText10;
        private System.Windows.Forms.CheckBox cbRemoveDomains;
        private System.Windows.Forms.CheckBox cbApplyOnNew;
        private System.Windows.Forms.ImageList imageList1;
    }
}
