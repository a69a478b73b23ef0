namespace YourAssistant4Outlook.Config
{
    partial class ArchivingJobDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchivingJobDlg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDefineMapping = new System.Windows.Forms.Button();
            this.cbArchiveStore = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rbCustomMapping = new System.Windows.Forms.RadioButton();
            this.rbDefaultMapping = new System.Windows.Forms.RadioButton();
            this.cbSortStore = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbJobName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.status = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnDefineMapping);
            this.groupBox1.Controls.Add(this.cbArchiveStore);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbCustomMapping);
            this.groupBox1.Controls.Add(this.rbDefaultMapping);
            this.groupBox1.Controls.Add(this.cbSortStore);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbJobName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnDefineMapping
            // 
            resources.ApplyResources(this.btnDefineMapping, "btnDefineMapping");
            this.btnDefineMapping.Name = "btnDefineMapping";
            this.btnDefineMapping.UseVisualStyleBackColor = true;
            this.btnDefineMapping.Click += new System.EventHandler(this.btnDefineMapping_Click);
            // 
            // cbArchiveStore
            // 
            resources.ApplyResources(this.cbArchiveStore, "cbArchiveStore");
            this.cbArchiveStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbArchiveStore.FormattingEnabled = true;
            this.cbArchiveStore.Name = "cbArchiveStore";
            this.cbArchiveStore.SelectedIndexChanged += new System.EventHandler(this.cbArchiveStore_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // rbCustomMapping
            // 
            resources.ApplyResources(this.rbCustomMapping, "rbCustomMapping");
            this.rbCustomMapping.Name = "rbCustomMapping";
            this.rbCustomMapping.TabStop = true;
            this.rbCustomMapping.UseVisualStyleBackColor = true;
            this.rbCustomMapping.CheckedChanged += new System.EventHandler(this.rbMapping_CheckedChanged);
            // 
            // rbDefaultMapping
            // 
            resources.ApplyResources(this.rbDefaultMapping, "rbDefaultMapping");
            this.rbDefaultMapping.Name = "rbDefaultMapping";
            this.rbDefaultMapping.TabStop = true;
            this.rbDefaultMapping.UseVisualStyleBackColor = true;
            this.rbDefaultMapping.CheckedChanged += new System.EventHandler(this.rbMapping_CheckedChanged);
            // 
            // cbSortStore
            // 
            resources.ApplyResources(this.cbSortStore, "cbSortStore");
            this.cbSortStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSortStore.FormattingEnabled = true;
            this.cbSortStore.Name = "cbSortStore";
            this.cbSortStore.SelectedIndexChanged += new System.EventHandler(this.cbSortStore_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbJobName
            // 
            resources.ApplyResources(this.tbJobName, "tbJobName");
            this.tbJobName.Name = "tbJobName";
            this.tbJobName.TextChanged += new System.EventHandler(this.tbJobName_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // status
            // 
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            // 
            // ArchivingJobDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchivingJobDlg";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ArchivingJobDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDefineMapping;
        private System.Windows.Forms.ComboBox cbArchiveStore;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbCustomMapping;
        private System.Windows.Forms.RadioButton rbDefaultMapping;
        private System.Windows.Forms.ComboBox cbSortStore;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbJobName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel status;
    }
}
