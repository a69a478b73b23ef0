using System.Windows.Forms;


namespace YourAssistant4Outlook
{
    partial class MaintainDb
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintainDb));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvProfiles = new System.Windows.Forms.TreeView();
            this.cmsProfiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ilProfiles = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip4 = new System.Windows.Forms.MenuStrip();
            this.mnAction = new System.Windows.Forms.ToolStripMenuItem();
            this.miCreateNew = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewDomainProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewSenderProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveAllChecked = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveCheckedDomains = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveCheckedSenders = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveEmptyDomains = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveSelectedContext = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miAddMessageStore = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoveMessageStore = new System.Windows.Forms.ToolStripMenuItem();
            this.miAssignSendersToDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckDomains = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckEmptyDomains = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckSenders = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckSendersNotInDomain = new System.Windows.Forms.ToolStripMenuItem();
            this.miUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miFind = new System.Windows.Forms.ToolStripMenuItem();
            this.miFindProfile = new System.Windows.Forms.ToolStripTextBox();
            this.tabEntities = new System.Windows.Forms.TabControl();
            this.tabMessageStore = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbArchiving = new System.Windows.Forms.CheckBox();
            this.cbSorting = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbExchange = new System.Windows.Forms.RadioButton();
            this.cbNotExchange = new System.Windows.Forms.RadioButton();
            this.cbAdditional = new System.Windows.Forms.RadioButton();
            this.cbPrimary = new System.Windows.Forms.RadioButton();
            this.tbMapiId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabDomain = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tvDomainFolders = new System.Windows.Forms.TreeView();
            this.menuStrip5 = new System.Windows.Forms.MenuStrip();
            this.mnDomainAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDomainRemoveFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDomainUpFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDomainDownFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip6 = new System.Windows.Forms.MenuStrip();
            this.cbbDomainMsgStoreType = new System.Windows.Forms.ToolStripComboBox();
            this.cbbDomainMsgStores = new System.Windows.Forms.ToolStripComboBox();
            this.mnDomainAddMsgStore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDomainRemoveMsgStore = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tvDomainEmails = new System.Windows.Forms.TreeView();
            this.menuStrip7 = new System.Windows.Forms.MenuStrip();
            this.mnAddDomainEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRemoveDomainEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbDomainName = new System.Windows.Forms.TextBox();
            this.tabSender = new System.Windows.Forms.TabPage();
            this.gbSortFolders = new System.Windows.Forms.GroupBox();
            this.tvSenderFolders = new System.Windows.Forms.TreeView();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.mnSenderAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSenderRemoveFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSenderUpFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSenderDownFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip3 = new System.Windows.Forms.MenuStrip();
            this.cbbSenderMsgStoreType = new System.Windows.Forms.ToolStripComboBox();
            this.cbbSenderMsgStores = new System.Windows.Forms.ToolStripComboBox();
            this.mnSenderAddMsgStore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSenderRemoveMsgStore = new System.Windows.Forms.ToolStripMenuItem();
            this.gbEmails = new System.Windows.Forms.GroupBox();
            this.menuStrip8 = new System.Windows.Forms.MenuStrip();
            this.mnAddSenderEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRemoveSenderEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.tvSenderEmails = new System.Windows.Forms.TreeView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSenderDomainName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSenderName = new System.Windows.Forms.TextBox();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnOK = new System.Windows.Forms.Button();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip4.SuspendLayout();
            this.tabEntities.SuspendLayout();
            this.tabMessageStore.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabDomain.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.menuStrip5.SuspendLayout();
            this.menuStrip6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.menuStrip7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabSender.SuspendLayout();
            this.gbSortFolders.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.menuStrip3.SuspendLayout();
            this.gbEmails.SuspendLayout();
            this.menuStrip8.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvProfiles);
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabEntities);
            // 
            // tvProfiles
            // 
            resources.ApplyResources(this.tvProfiles, "tvProfiles");
            this.tvProfiles.CheckBoxes = true;
            this.tvProfiles.ContextMenuStrip = this.cmsProfiles;
            this.tvProfiles.HideSelection = false;
            this.tvProfiles.ImageList = this.ilProfiles;
            this.tvProfiles.LabelEdit = true;
            this.tvProfiles.Name = "tvProfiles";
            this.tvProfiles.ShowLines = false;
            this.tvProfiles.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvProfiles_AfterLabelEdit);
            this.tvProfiles.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvProfiles_BeforeSelect);
            this.tvProfiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvProfiles_AfterSelect);
            // 
            // cmsProfiles
            // 
            this.cmsProfiles.Name = "cmsProfiles";
            resources.ApplyResources(this.cmsProfiles, "cmsProfiles");
            this.cmsProfiles.Opening += new System.ComponentModel.CancelEventHandler(this.cmsProfiles_Opening);
            // 
            // ilProfiles
            // 
            this.ilProfiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilProfiles.ImageStream")));
            this.ilProfiles.TransparentColor = System.Drawing.Color.Transparent;
            this.ilProfiles.Images.SetKeyName(0, "MsgStore_Exchange.bmp");
            this.ilProfiles.Images.SetKeyName(1, "MsgStore_Other.png");
            this.ilProfiles.Images.SetKeyName(2, "Folder_Domain.png");
            this.ilProfiles.Images.SetKeyName(3, "Folder_Contact.png");
            // 
            // menuStrip4
            // 
            this.menuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAction});
            resources.ApplyResources(this.menuStrip4, "menuStrip4");
            this.menuStrip4.Name = "menuStrip4";
            // 
            // mnAction
            // 
            this.mnAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCreateNew,
            this.miSeparator1,
            this.miRemove,
            this.miSeparator2,
            this.miAddMessageStore,
            this.miRemoveMessageStore,
            this.miAssignSendersToDomain,
            this.miSeparator4,
            this.miCheck,
            this.miUncheck,
            this.miSeparator3,
            this.miFind});
            this.mnAction.Name = "mnAction";
            resources.ApplyResources(this.mnAction, "mnAction");
            this.mnAction.DropDownOpening += new System.EventHandler(this.toolStripMenuItem1_DropDownOpening);
            this.mnAction.Click += new System.EventHandler(this.mnAction_Click);
            // 
            // miCreateNew
            // 
            this.miCreateNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewDomainProfile,
            this.miNewSenderProfile});
            this.miCreateNew.Name = "miCreateNew";
            resources.ApplyResources(this.miCreateNew, "miCreateNew");
            // 
            // miNewDomainProfile
            // 
            this.miNewDomainProfile.Name = "miNewDomainProfile";
            resources.ApplyResources(this.miNewDomainProfile, "miNewDomainProfile");
            this.miNewDomainProfile.Click += new System.EventHandler(this.miNewProfile_Click);
            // 
            // miNewSenderProfile
            // 
            this.miNewSenderProfile.Name = "miNewSenderProfile";
            resources.ApplyResources(this.miNewSenderProfile, "miNewSenderProfile");
            this.miNewSenderProfile.Click += new System.EventHandler(this.miNewProfile_Click);
            // 
            // miSeparator1
            // 
            this.miSeparator1.Name = "miSeparator1";
            resources.ApplyResources(this.miSeparator1, "miSeparator1");
            // 
            // miRemove
            // 
            this.miRemove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRemoveSelected,
            this.miRemoveAllChecked,
            this.miRemoveCheckedDomains,
            this.miRemoveCheckedSenders,
            this.miRemoveEmptyDomains,
            this.miRemoveSelectedContext});
            this.miRemove.Name = "miRemove";
            resources.ApplyResources(this.miRemove, "miRemove");
            // 
            // miRemoveSelected
            // 
            this.miRemoveSelected.Name = "miRemoveSelected";
            resources.ApplyResources(this.miRemoveSelected, "miRemoveSelected");
            this.miRemoveSelected.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miRemoveAllChecked
            // 
            this.miRemoveAllChecked.Name = "miRemoveAllChecked";
            resources.ApplyResources(this.miRemoveAllChecked, "miRemoveAllChecked");
            this.miRemoveAllChecked.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miRemoveCheckedDomains
            // 
            this.miRemoveCheckedDomains.Name = "miRemoveCheckedDomains";
            resources.ApplyResources(this.miRemoveCheckedDomains, "miRemoveCheckedDomains");
            this.miRemoveCheckedDomains.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miRemoveCheckedSenders
            // 
            this.miRemoveCheckedSenders.Name = "miRemoveCheckedSenders";
            resources.ApplyResources(this.miRemoveCheckedSenders, "miRemoveCheckedSenders");
            this.miRemoveCheckedSenders.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miRemoveEmptyDomains
            // 
            this.miRemoveEmptyDomains.Name = "miRemoveEmptyDomains";
            resources.ApplyResources(this.miRemoveEmptyDomains, "miRemoveEmptyDomains");
            this.miRemoveEmptyDomains.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miRemoveSelectedContext
            // 
            resources.ApplyResources(this.miRemoveSelectedContext, "miRemoveSelectedContext");
            this.miRemoveSelectedContext.Name = "miRemoveSelectedContext";
            this.miRemoveSelectedContext.Click += new System.EventHandler(this.miRemoveProfile_Click);
            // 
            // miSeparator2
            // 
            this.miSeparator2.Name = "miSeparator2";
            resources.ApplyResources(this.miSeparator2, "miSeparator2");
            this.miSeparator2.Click += new System.EventHandler(this.addMessageStoreToolStripMenuItem_Click);
            // 
            // miAddMessageStore
            // 
            resources.ApplyResources(this.miAddMessageStore, "miAddMessageStore");
            this.miAddMessageStore.Name = "miAddMessageStore";
            this.miAddMessageStore.Click += new System.EventHandler(this.miAddMessageStore_Click);
            // 
            // miRemoveMessageStore
            // 
            this.miRemoveMessageStore.Name = "miRemoveMessageStore";
            resources.ApplyResources(this.miRemoveMessageStore, "miRemoveMessageStore");
            this.miRemoveMessageStore.Click += new System.EventHandler(this.miRemoveMessageStore_Click);
            // 
            // miAssignSendersToDomain
            // 
            resources.ApplyResources(this.miAssignSendersToDomain, "miAssignSendersToDomain");
            this.miAssignSendersToDomain.Name = "miAssignSendersToDomain";
            this.miAssignSendersToDomain.Click += new System.EventHandler(this.miAssignSendersToDomain_Click);
            // 
            // miSeparator4
            // 
            this.miSeparator4.Name = "miSeparator4";
            resources.ApplyResources(this.miSeparator4, "miSeparator4");
            // 
            // miCheck
            // 
            this.miCheck.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCheckAll,
            this.miCheckDomains,
            this.miCheckEmptyDomains,
            this.miCheckSenders,
            this.miCheckSendersNotInDomain});
            this.miCheck.Name = "miCheck";
            resources.ApplyResources(this.miCheck, "miCheck");
            // 
            // miCheckAll
            // 
            this.miCheckAll.Name = "miCheckAll";
            resources.ApplyResources(this.miCheckAll, "miCheckAll");
            this.miCheckAll.Click += new System.EventHandler(this.miCheck_Click);
            // 
            // miCheckDomains
            // 
            this.miCheckDomains.Name = "miCheckDomains";
            resources.ApplyResources(this.miCheckDomains, "miCheckDomains");
            this.miCheckDomains.Click += new System.EventHandler(this.miCheck_Click);
            // 
            // miCheckEmptyDomains
            // 
            this.miCheckEmptyDomains.Name = "miCheckEmptyDomains";
            resources.ApplyResources(this.miCheckEmptyDomains, "miCheckEmptyDomains");
            this.miCheckEmptyDomains.Click += new System.EventHandler(this.miCheck_Click);
            // 
            // miCheckSenders
            // 
            this.miCheckSenders.Name = "miCheckSenders";
            resources.ApplyResources(this.miCheckSenders, "miCheckSenders");
            this.miCheckSenders.Click += new System.EventHandler(this.miCheck_Click);
            // 
            // miCheckSendersNotInDomain
            // 
            this.miCheckSendersNotInDomain.Name = "miCheckSendersNotInDomain";
            resources.ApplyResources(this.miCheckSendersNotInDomain, "miCheckSendersNotInDomain");
            this.miCheckSendersNotInDomain.Click += new System.EventHandler(this.miCheck_Click);
            // 
            // miUncheck
            // 
            this.miUncheck.Name = "miUncheck";
            resources.ApplyResources(this.miUncheck, "miUncheck");
            this.miUncheck.Click += new System.EventHandler(this.miUncheck_Click);
            // 
            // miSeparator3
            // 
            this.miSeparator3.Name = "miSeparator3";
            resources.ApplyResources(this.miSeparator3, "miSeparator3");
            // 
            // miFind
            // 
            this.miFind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFindProfile});
            this.miFind.Name = "miFind";
            resources.ApplyResources(this.miFind, "miFind");
            this.miFind.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // miFindProfile
            // 
            resources.ApplyResources(this.miFindProfile, "miFindProfile");
            this.miFindProfile.HideSelection = false;
            this.miFindProfile.Name = "miFindProfile";
            this.miFindProfile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.miFindProfile_KeyPress);
            this.miFindProfile.Validating += new System.ComponentModel.CancelEventHandler(this.miFindProfile_Validating);
            // 
            // tabEntities
            // 
            resources.ApplyResources(this.tabEntities, "tabEntities");
            this.tabEntities.Controls.Add(this.tabMessageStore);
            this.tabEntities.Controls.Add(this.tabDomain);
            this.tabEntities.Controls.Add(this.tabSender);
            this.tabEntities.Name = "tabEntities";
            this.tabEntities.SelectedIndex = 0;
            this.tabEntities.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabEntities_Selecting);
            // 
            // tabMessageStore
            // 
            this.tabMessageStore.Controls.Add(this.groupBox3);
            this.tabMessageStore.Controls.Add(this.groupBox2);
            this.tabMessageStore.Controls.Add(this.tbMapiId);
            this.tabMessageStore.Controls.Add(this.label4);
            this.tabMessageStore.Controls.Add(this.tbId);
            this.tabMessageStore.Controls.Add(this.label3);
            resources.ApplyResources(this.tabMessageStore, "tabMessageStore");
            this.tabMessageStore.Name = "tabMessageStore";
            this.tabMessageStore.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.cbArchiving);
            this.groupBox3.Controls.Add(this.cbSorting);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cbArchiving
            // 
            resources.ApplyResources(this.cbArchiving, "cbArchiving");
            this.cbArchiving.Name = "cbArchiving";
            this.cbArchiving.UseVisualStyleBackColor = true;
            this.cbArchiving.CheckedChanged += new System.EventHandler(this.cbArchiving_CheckedChanged);
            // 
            // cbSorting
            // 
            resources.ApplyResources(this.cbSorting, "cbSorting");
            this.cbSorting.Name = "cbSorting";
            this.cbSorting.UseVisualStyleBackColor = true;
            this.cbSorting.CheckedChanged += new System.EventHandler(this.cbSorting_CheckedChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbExchange);
            this.groupBox2.Controls.Add(this.cbNotExchange);
            this.groupBox2.Controls.Add(this.cbAdditional);
            this.groupBox2.Controls.Add(this.cbPrimary);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbExchange
            // 
            resources.ApplyResources(this.cbExchange, "cbExchange");
            this.cbExchange.Name = "cbExchange";
            this.cbExchange.TabStop = true;
            this.cbExchange.UseVisualStyleBackColor = true;
            // 
            // cbNotExchange
            // 
            resources.ApplyResources(this.cbNotExchange, "cbNotExchange");
            this.cbNotExchange.Name = "cbNotExchange";
            this.cbNotExchange.TabStop = true;
            this.cbNotExchange.UseVisualStyleBackColor = true;
            // 
            // cbAdditional
            // 
            resources.ApplyResources(this.cbAdditional, "cbAdditional");
            this.cbAdditional.Name = "cbAdditional";
            this.cbAdditional.TabStop = true;
            this.cbAdditional.UseVisualStyleBackColor = true;
            // 
            // cbPrimary
            // 
            resources.ApplyResources(this.cbPrimary, "cbPrimary");
            this.cbPrimary.Name = "cbPrimary";
            this.cbPrimary.TabStop = true;
            this.cbPrimary.UseVisualStyleBackColor = true;
            // 
            // tbMapiId
            // 
            resources.ApplyResources(this.tbMapiId, "tbMapiId");
            this.tbMapiId.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tbMapiId.Name = "tbMapiId";
            this.tbMapiId.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbId
            // 
            this.tbId.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.tbId, "tbId");
            this.tbId.Name = "tbId";
            this.tbId.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tabDomain
            // 
            this.tabDomain.Controls.Add(this.groupBox4);
            this.tabDomain.Controls.Add(this.groupBox5);
            this.tabDomain.Controls.Add(this.groupBox6);
            resources.ApplyResources(this.tabDomain, "tabDomain");
            this.tabDomain.Name = "tabDomain";
            this.tabDomain.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tvDomainFolders);
            this.groupBox4.Controls.Add(this.menuStrip5);
            this.groupBox4.Controls.Add(this.menuStrip6);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // tvDomainFolders
            // 
            this.tvDomainFolders.FullRowSelect = true;
            this.tvDomainFolders.HideSelection = false;
            resources.ApplyResources(this.tvDomainFolders, "tvDomainFolders");
            this.tvDomainFolders.Name = "tvDomainFolders";
            this.tvDomainFolders.ShowLines = false;
            this.tvDomainFolders.ShowPlusMinus = false;
            this.tvDomainFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            // 
            // menuStrip5
            // 
            this.menuStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnDomainAddFolder,
            this.mnDomainRemoveFolder,
            this.mnDomainUpFolder,
            this.mnDomainDownFolder});
            resources.ApplyResources(this.menuStrip5, "menuStrip5");
            this.menuStrip5.Name = "menuStrip5";
            // 
            // mnDomainAddFolder
            // 
            this.mnDomainAddFolder.Name = "mnDomainAddFolder";
            resources.ApplyResources(this.mnDomainAddFolder, "mnDomainAddFolder");
            this.mnDomainAddFolder.Click += new System.EventHandler(this.mnAddFolder_Click);
            // 
            // mnDomainRemoveFolder
            // 
            this.mnDomainRemoveFolder.Name = "mnDomainRemoveFolder";
            resources.ApplyResources(this.mnDomainRemoveFolder, "mnDomainRemoveFolder");
            this.mnDomainRemoveFolder.Click += new System.EventHandler(this.mnRemoveFolder_Click);
            // 
            // mnDomainUpFolder
            // 
            this.mnDomainUpFolder.Name = "mnDomainUpFolder";
            resources.ApplyResources(this.mnDomainUpFolder, "mnDomainUpFolder");
            this.mnDomainUpFolder.Click += new System.EventHandler(this.mnUpFolder_Click);
            // 
            // mnDomainDownFolder
            // 
            this.mnDomainDownFolder.Name = "mnDomainDownFolder";
            resources.ApplyResources(this.mnDomainDownFolder, "mnDomainDownFolder");
            this.mnDomainDownFolder.Click += new System.EventHandler(this.mnDownFolder_Click);
            // 
            // menuStrip6
            // 
            this.menuStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbbDomainMsgStoreType,
            this.cbbDomainMsgStores,
            this.mnDomainAddMsgStore,
            this.mnDomainRemoveMsgStore});
            resources.ApplyResources(this.menuStrip6, "menuStrip6");
            this.menuStrip6.Name = "menuStrip6";
            // 
            // cbbDomainMsgStoreType
            // 
            this.cbbDomainMsgStoreType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDomainMsgStoreType.Items.AddRange(new object[] {
            resources.GetString("cbbDomainMsgStoreType.Items"),
            resources.GetString("cbbDomainMsgStoreType.Items1")});
            this.cbbDomainMsgStoreType.Name = "cbbDomainMsgStoreType";
            resources.ApplyResources(this.cbbDomainMsgStoreType, "cbbDomainMsgStoreType");
            this.cbbDomainMsgStoreType.SelectedIndexChanged += new System.EventHandler(this.cbbMsgStoreType_SelectedIndexChanged);
            // 
            // cbbDomainMsgStores
            // 
            this.cbbDomainMsgStores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbDomainMsgStores.Name = "cbbDomainMsgStores";
            resources.ApplyResources(this.cbbDomainMsgStores, "cbbDomainMsgStores");
            this.cbbDomainMsgStores.SelectedIndexChanged += new System.EventHandler(this.cbbMsgStores_SelectedIndexChanged);
            // 
            // mnDomainAddMsgStore
            // 
            this.mnDomainAddMsgStore.Name = "mnDomainAddMsgStore";
            resources.ApplyResources(this.mnDomainAddMsgStore, "mnDomainAddMsgStore");
            this.mnDomainAddMsgStore.Click += new System.EventHandler(this.mnAddMsgStore_Click);
            // 
            // mnDomainRemoveMsgStore
            // 
            this.mnDomainRemoveMsgStore.Name = "mnDomainRemoveMsgStore";
            resources.ApplyResources(this.mnDomainRemoveMsgStore, "mnDomainRemoveMsgStore");
            this.mnDomainRemoveMsgStore.Click += new System.EventHandler(this.mnRemoveMsgStore_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tvDomainEmails);
            this.groupBox5.Controls.Add(this.menuStrip7);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // tvDomainEmails
            // 
            this.tvDomainEmails.FullRowSelect = true;
            this.tvDomainEmails.HideSelection = false;
            resources.ApplyResources(this.tvDomainEmails, "tvDomainEmails");
            this.tvDomainEmails.Name = "tvDomainEmails";
            this.tvDomainEmails.ShowLines = false;
            this.tvDomainEmails.ShowPlusMinus = false;
            this.tvDomainEmails.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.addEmailAddress_AfterLabelEdit);
            this.tvDomainEmails.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvEmails_AfterSelect);
            // 
            // menuStrip7
            // 
            this.menuStrip7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAddDomainEmail,
            this.mnRemoveDomainEmail});
            resources.ApplyResources(this.menuStrip7, "menuStrip7");
            this.menuStrip7.Name = "menuStrip7";
            // 
            // mnAddDomainEmail
            // 
            this.mnAddDomainEmail.Name = "mnAddDomainEmail";
            resources.ApplyResources(this.mnAddDomainEmail, "mnAddDomainEmail");
            this.mnAddDomainEmail.Click += new System.EventHandler(this.addEmailAddress_Click);
            // 
            // mnRemoveDomainEmail
            // 
            this.mnRemoveDomainEmail.Name = "mnRemoveDomainEmail";
            resources.ApplyResources(this.mnRemoveDomainEmail, "mnRemoveDomainEmail");
            this.mnRemoveDomainEmail.Click += new System.EventHandler(this.removeEmailAddress_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Controls.Add(this.tbDomainName);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbDomainName
            // 
            resources.ApplyResources(this.tbDomainName, "tbDomainName");
            this.tbDomainName.Name = "tbDomainName";
            this.tbDomainName.Validating += new System.ComponentModel.CancelEventHandler(this.tbDomainName_Validating);
            // 
            // tabSender
            // 
            this.tabSender.Controls.Add(this.gbSortFolders);
            this.tabSender.Controls.Add(this.gbEmails);
            this.tabSender.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabSender, "tabSender");
            this.tabSender.Name = "tabSender";
            this.tabSender.UseVisualStyleBackColor = true;
            // 
            // gbSortFolders
            // 
            this.gbSortFolders.Controls.Add(this.tvSenderFolders);
            this.gbSortFolders.Controls.Add(this.menuStrip2);
            this.gbSortFolders.Controls.Add(this.menuStrip3);
            resources.ApplyResources(this.gbSortFolders, "gbSortFolders");
            this.gbSortFolders.Name = "gbSortFolders";
            this.gbSortFolders.TabStop = false;
            // 
            // tvSenderFolders
            // 
            this.tvSenderFolders.FullRowSelect = true;
            this.tvSenderFolders.HideSelection = false;
            resources.ApplyResources(this.tvSenderFolders, "tvSenderFolders");
            this.tvSenderFolders.Name = "tvSenderFolders";
            this.tvSenderFolders.ShowLines = false;
            this.tvSenderFolders.ShowPlusMinus = false;
            this.tvSenderFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnSenderAddFolder,
            this.mnSenderRemoveFolder,
            this.mnSenderUpFolder,
            this.mnSenderDownFolder});
            resources.ApplyResources(this.menuStrip2, "menuStrip2");
            this.menuStrip2.Name = "menuStrip2";
            // 
            // mnSenderAddFolder
            // 
            this.mnSenderAddFolder.Name = "mnSenderAddFolder";
            resources.ApplyResources(this.mnSenderAddFolder, "mnSenderAddFolder");
            this.mnSenderAddFolder.Click += new System.EventHandler(this.mnAddFolder_Click);
            // 
            // mnSenderRemoveFolder
            // 
            this.mnSenderRemoveFolder.Name = "mnSenderRemoveFolder";
            resources.ApplyResources(this.mnSenderRemoveFolder, "mnSenderRemoveFolder");
            this.mnSenderRemoveFolder.Click += new System.EventHandler(this.mnRemoveFolder_Click);
            // 
            // mnSenderUpFolder
            // 
            this.mnSenderUpFolder.Name = "mnSenderUpFolder";
            resources.ApplyResources(this.mnSenderUpFolder, "mnSenderUpFolder");
            this.mnSenderUpFolder.Click += new System.EventHandler(this.mnUpFolder_Click);
            // 
            // mnSenderDownFolder
            // 
            this.mnSenderDownFolder.Name = "mnSenderDownFolder";
            resources.ApplyResources(this.mnSenderDownFolder, "mnSenderDownFolder");
            this.mnSenderDownFolder.Click += new System.EventHandler(this.mnDownFolder_Click);
            // 
            // menuStrip3
            // 
            this.menuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cbbSenderMsgStoreType,
            this.cbbSenderMsgStores,
            this.mnSenderAddMsgStore,
            this.mnSenderRemoveMsgStore});
            resources.ApplyResources(this.menuStrip3, "menuStrip3");
            this.menuStrip3.Name = "menuStrip3";
            // 
            // cbbSenderMsgStoreType
            // 
            this.cbbSenderMsgStoreType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSenderMsgStoreType.Items.AddRange(new object[] {
            resources.GetString("cbbSenderMsgStoreType.Items"),
            resources.GetString("cbbSenderMsgStoreType.Items1")});
            this.cbbSenderMsgStoreType.Name = "cbbSenderMsgStoreType";
            resources.ApplyResources(this.cbbSenderMsgStoreType, "cbbSenderMsgStoreType");
            this.cbbSenderMsgStoreType.SelectedIndexChanged += new System.EventHandler(this.cbbMsgStoreType_SelectedIndexChanged);
            // 
            // cbbSenderMsgStores
            // 
            this.cbbSenderMsgStores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSenderMsgStores.Name = "cbbSenderMsgStores";
            resources.ApplyResources(this.cbbSenderMsgStores, "cbbSenderMsgStores");
            this.cbbSenderMsgStores.SelectedIndexChanged += new System.EventHandler(this.cbbMsgStores_SelectedIndexChanged);
            // 
            // mnSenderAddMsgStore
            // 
            this.mnSenderAddMsgStore.Name = "mnSenderAddMsgStore";
            resources.ApplyResources(this.mnSenderAddMsgStore, "mnSenderAddMsgStore");
            this.mnSenderAddMsgStore.Click += new System.EventHandler(this.mnAddMsgStore_Click);
            // 
            // mnSenderRemoveMsgStore
            // 
            this.mnSenderRemoveMsgStore.Name = "mnSenderRemoveMsgStore";
            resources.ApplyResources(this.mnSenderRemoveMsgStore, "mnSenderRemoveMsgStore");
            this.mnSenderRemoveMsgStore.Click += new System.EventHandler(this.mnRemoveMsgStore_Click);
            // 
            // gbEmails
            // 
            this.gbEmails.Controls.Add(this.menuStrip8);
            this.gbEmails.Controls.Add(this.tvSenderEmails);
            this.gbEmails.Controls.Add(this.menuStrip1);
            resources.ApplyResources(this.gbEmails, "gbEmails");
            this.gbEmails.Name = "gbEmails";
            this.gbEmails.TabStop = false;
            // 
            // menuStrip8
            // 
            this.menuStrip8.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnAddSenderEmail,
            this.mnRemoveSenderEmail});
            resources.ApplyResources(this.menuStrip8, "menuStrip8");
            this.menuStrip8.Name = "menuStrip8";
            // 
            // mnAddSenderEmail
            // 
            this.mnAddSenderEmail.Name = "mnAddSenderEmail";
            resources.ApplyResources(this.mnAddSenderEmail, "mnAddSenderEmail");
            this.mnAddSenderEmail.Click += new System.EventHandler(this.addEmailAddress_Click);
            // 
            // mnRemoveSenderEmail
            // 
            this.mnRemoveSenderEmail.Name = "mnRemoveSenderEmail";
            resources.ApplyResources(this.mnRemoveSenderEmail, "mnRemoveSenderEmail");
            this.mnRemoveSenderEmail.Click += new System.EventHandler(this.removeEmailAddress_Click);
            // 
            // tvSenderEmails
            // 
            this.tvSenderEmails.FullRowSelect = true;
            this.tvSenderEmails.HideSelection = false;
            resources.ApplyResources(this.tvSenderEmails, "tvSenderEmails");
            this.tvSenderEmails.Name = "tvSenderEmails";
            this.tvSenderEmails.ShowLines = false;
            this.tvSenderEmails.ShowPlusMinus = false;
            this.tvSenderEmails.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.addEmailAddress_AfterLabelEdit);
            this.tvSenderEmails.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvEmails_AfterSelect);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSenderDomainName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbSenderName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbSenderDomainName
            // 
            this.tbSenderDomainName.AcceptsReturn = true;
            resources.ApplyResources(this.tbSenderDomainName, "tbSenderDomainName");
            this.tbSenderDomainName.Name = "tbSenderDomainName";
            this.tbSenderDomainName.CausesValidationChanged += new System.EventHandler(this.tbSenderDomainName_CausesValidationChanged);
            this.tbSenderDomainName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSenderDomainName_KeyPress);
            this.tbSenderDomainName.Validating += new System.ComponentModel.CancelEventHandler(this.tbSenderDomainName_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbSenderName
            // 
            resources.ApplyResources(this.tbSenderName, "tbSenderName");
            this.tbSenderName.Name = "tbSenderName";
            this.tbSenderName.Validating += new System.ComponentModel.CancelEventHandler(this.tbSenderName_Validating);
            // 
            // BtnCancel
            // 
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BtnOK
            // 
            resources.ApplyResources(this.BtnOK, "BtnOK");
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.White;
            this.ilButtons.Images.SetKeyName(0, "Add.png");
            this.ilButtons.Images.SetKeyName(1, "Remove.png");
            this.ilButtons.Images.SetKeyName(2, "download.png");
            // 
            // MaintainDb
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintainDb";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.MaintainDb_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip4.ResumeLayout(false);
            this.menuStrip4.PerformLayout();
            this.tabEntities.ResumeLayout(false);
            this.tabMessageStore.ResumeLayout(false);
            this.tabMessageStore.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabDomain.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.menuStrip5.ResumeLayout(false);
            this.menuStrip5.PerformLayout();
            this.menuStrip6.ResumeLayout(false);
            this.menuStrip6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.menuStrip7.ResumeLayout(false);
            this.menuStrip7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabSender.ResumeLayout(false);
            this.gbSortFolders.ResumeLayout(false);
            this.gbSortFolders.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.menuStrip3.ResumeLayout(false);
            this.menuStrip3.PerformLayout();
            this.gbEmails.ResumeLayout(false);
            this.gbEmails.PerformLayout();
            this.menuStrip8.ResumeLayout(false);
            this.menuStrip8.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private SplitContainer splitContainer1;
        private Button BtnCancel;
        private Button BtnOK;
        private TreeView tvProfiles;
        private TabControl tabEntities;
        private TabPage tabMessageStore;
        private TabPage tabDomain;
        private TabPage tabSender;
        private ImageList ilProfiles;
        private GroupBox gbEmails;
        private GroupBox groupBox1;
        private TextBox tbSenderDomainName;
        private Label label2;
        private Label label1;
        private TextBox tbSenderName;
        private TreeView tvSenderEmails;
        private ImageList ilButtons;
        private TextBox tbMapiId;
        private Label label4;
        private TextBox tbId;
        private Label label3;
        private GroupBox groupBox2;
        private RadioButton cbExchange;
        private RadioButton cbNotExchange;
        private RadioButton cbAdditional;
        private RadioButton cbPrimary;
        private GroupBox groupBox3;
        private CheckBox cbArchiving;
        private CheckBox cbSorting;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private MenuStrip menuStrip4;
        private ToolStripMenuItem mnAction;
        private GroupBox groupBox4;
        private TreeView tvDomainFolders;
        private MenuStrip menuStrip5;
        private ToolStripMenuItem mnDomainAddFolder;
        private ToolStripMenuItem mnDomainRemoveFolder;
        private ToolStripMenuItem mnDomainUpFolder;
        private ToolStripMenuItem mnDomainDownFolder;
        private MenuStrip menuStrip6;
        private ToolStripComboBox cbbDomainMsgStoreType;
        private ToolStripComboBox cbbDomainMsgStores;
        private ToolStripMenuItem mnDomainAddMsgStore;
        private ToolStripMenuItem mnDomainRemoveMsgStore;
        private GroupBox groupBox5;
        private TreeView tvDomainEmails;
        private MenuStrip menuStrip7;
        private ToolStripMenuItem mnAddDomainEmail;
        private ToolStripMenuItem mnRemoveDomainEmail;
        private GroupBox groupBox6;
        private Label label6;
        private TextBox tbDomainName;
        private MenuStrip menuStrip8;
        private ToolStripMenuItem mnAddSenderEmail;
        private ToolStripMenuItem mnRemoveSenderEmail;
        private ToolStripMenuItem miCreateNew;
        private ToolStripMenuItem miNewDomainProfile;
        private ToolStripMenuItem miNewSenderProfile;
        private ContextMenuStrip cmsProfiles;
        private ToolStripSeparator miSeparator1;
        private ToolStripMenuItem miRemove;
        private ToolStripMenuItem miRemoveSelected;
        private ToolStripMenuItem miRemoveAllChecked;
        private ToolStripMenuItem miRemoveCheckedDomains;
        private ToolStripMenuItem miRemoveCheckedSenders;
        private ToolStripMenuItem miRemoveEmptyDomains;
        private ToolStripMenuItem miRemoveSelectedContext;
        private ToolStripSeparator miSeparator2;
        private ToolStripMenuItem miAddMessageStore;
        private ToolStripMenuItem miRemoveMessageStore;
        private ToolStripMenuItem miAssignSendersToDomain;
        private ToolStripSeparator miSeparator3;
        private ToolStripMenuItem miFind;
        private ToolStripTextBox miFindProfile;
        private ToolStripSeparator miSeparator4;
        private ToolStripMenuItem miCheck;
        private ToolStripMenuItem miCheckAll;
        private ToolStripMenuItem miCheckDomains;
        private ToolStripMenuItem miCheckSenders;
        private ToolStripMenuItem miCheckSendersNotInDomain;
        private ToolStripMenuItem miUncheck;
        private ToolStripMenuItem miCheckEmptyDomains;
        private GroupBox gbSortFolders;
        private TreeView tvSenderFolders;
        private MenuStrip menuStrip2;
        private ToolStripMenuItem mnSenderAddFolder;
        private ToolStripMenuItem mnSenderRemoveFolder;
        private ToolStripMenuItem mnSenderUpFolder;
        private ToolStripMenuItem mnSenderDownFolder;
        private MenuStrip menuStrip3;
        private ToolStripComboBox cbbSenderMsgStoreType;
        private ToolStripComboBox cbbSenderMsgStores;
        private ToolStripMenuItem mnSenderAddMsgStore;
        private ToolStripMenuItem mnSenderRemoveMsgStore;
    }
}
