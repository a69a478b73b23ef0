#pragma warning disable 1591
namespace YourAssistant4Outlook.Config
{
    partial class JobPlanDlg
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobPlanDlg));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.status = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbJob = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbSendEmail = new System.Windows.Forms.CheckBox();
            this.cbSuspended = new System.Windows.Forms.CheckBox();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.udValue = new System.Windows.Forms.NumericUpDown();
            this.cbPeriodic = new System.Windows.Forms.CheckBox();
            this.dtpExecTime = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCategories = new System.Windows.Forms.Button();
            this.cbExcludeCategories = new System.Windows.Forms.CheckBox();
            this.cbArchiveTasksOnlyOverdue = new System.Windows.Forms.CheckBox();
            this.cbArchiveTasks = new System.Windows.Forms.CheckBox();
            this.cbArchiveUnread = new System.Windows.Forms.CheckBox();
            this.cbArchiveConversationOlderThanUnit = new System.Windows.Forms.ComboBox();
            this.udArchiveConversationOlderThan = new System.Windows.Forms.NumericUpDown();
            this.cbArchiveConversationOlderThan = new System.Windows.Forms.CheckBox();
            this.cbArchiveMessagesOlderThanUnit = new System.Windows.Forms.ComboBox();
            this.udArchiveMessagesOlderThan = new System.Windows.Forms.NumericUpDown();
            this.cbArchiveMessagesOlderThan = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udValue)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udArchiveConversationOlderThan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udArchiveMessagesOlderThan)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // status
            // 
            this.status.Name = "status";
            resources.ApplyResources(this.status, "status");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbJob);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbJob
            // 
            this.cbJob.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.cbJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbJob, "cbJob");
            this.cbJob.FormattingEnabled = true;
            this.cbJob.Name = "cbJob";
            this.cbJob.SelectedIndexChanged += new System.EventHandler(this.cbJob_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbSendEmail);
            this.groupBox2.Controls.Add(this.cbSuspended);
            this.groupBox2.Controls.Add(this.cbUnit);
            this.groupBox2.Controls.Add(this.udValue);
            this.groupBox2.Controls.Add(this.cbPeriodic);
            this.groupBox2.Controls.Add(this.dtpExecTime);
            this.groupBox2.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbSendEmail
            // 
            resources.ApplyResources(this.cbSendEmail, "cbSendEmail");
            this.cbSendEmail.Name = "cbSendEmail";
            this.cbSendEmail.UseVisualStyleBackColor = true;
            // 
            // cbSuspended
            // 
            resources.ApplyResources(this.cbSuspended, "cbSuspended");
            this.cbSuspended.Name = "cbSuspended";
            this.cbSuspended.UseVisualStyleBackColor = true;
            // 
            // cbUnit
            // 
            this.cbUnit.BackColor = System.Drawing.SystemColors.Window;
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbUnit, "cbUnit");
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Items.AddRange(new object[] {
            resources.GetString("cbUnit.Items"),
            resources.GetString("cbUnit.Items1"),
            resources.GetString("cbUnit.Items2"),
            resources.GetString("cbUnit.Items3")});
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbUnit_SelectedIndexChanged);
            // 
            // udValue
            // 
            resources.ApplyResources(this.udValue, "udValue");
            this.udValue.Name = "udValue";
            this.udValue.ValueChanged += new System.EventHandler(this.udValue_ValueChanged);
            // 
            // cbPeriodic
            // 
            resources.ApplyResources(this.cbPeriodic, "cbPeriodic");
            this.cbPeriodic.Name = "cbPeriodic";
            this.cbPeriodic.UseVisualStyleBackColor = true;
            this.cbPeriodic.CheckedChanged += new System.EventHandler(this.cbPeriodic_CheckedChanged_1);
            // 
            // dtpExecTime
            // 
            resources.ApplyResources(this.dtpExecTime, "dtpExecTime");
            this.dtpExecTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExecTime.Name = "dtpExecTime";
            this.dtpExecTime.ValueChanged += new System.EventHandler(this.dtpExecTime_ValueChanged_1);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnCategories);
            this.groupBox3.Controls.Add(this.cbExcludeCategories);
            this.groupBox3.Controls.Add(this.cbArchiveTasksOnlyOverdue);
            this.groupBox3.Controls.Add(this.cbArchiveTasks);
            this.groupBox3.Controls.Add(this.cbArchiveUnread);
            this.groupBox3.Controls.Add(this.cbArchiveConversationOlderThanUnit);
            this.groupBox3.Controls.Add(this.udArchiveConversationOlderThan);
            this.groupBox3.Controls.Add(this.cbArchiveConversationOlderThan);
            this.groupBox3.Controls.Add(this.cbArchiveMessagesOlderThanUnit);
            this.groupBox3.Controls.Add(this.udArchiveMessagesOlderThan);
            this.groupBox3.Controls.Add(this.cbArchiveMessagesOlderThan);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnCategories
            // 
            resources.ApplyResources(this.btnCategories, "btnCategories");
            this.btnCategories.Name = "btnCategories";
            this.btnCategories.UseVisualStyleBackColor = true;
            this.btnCategories.Click += new System.EventHandler(this.btnCategories_Click);
            // 
            // cbExcludeCategories
            // 
            resources.ApplyResources(this.cbExcludeCategories, "cbExcludeCategories");
            this.cbExcludeCategories.Name = "cbExcludeCategories";
            this.cbExcludeCategories.UseVisualStyleBackColor = true;
            this.cbExcludeCategories.CheckedChanged += new System.EventHandler(this.cbExcludeCategories_CheckedChanged);
            // 
            // cbArchiveTasksOnlyOverdue
            // 
            resources.ApplyResources(this.cbArchiveTasksOnlyOverdue, "cbArchiveTasksOnlyOverdue");
            this.cbArchiveTasksOnlyOverdue.Name = "cbArchiveTasksOnlyOverdue";
            this.cbArchiveTasksOnlyOverdue.UseVisualStyleBackColor = true;
            // 
            // cbArchiveTasks
            // 
            resources.ApplyResources(this.cbArchiveTasks, "cbArchiveTasks");
            this.cbArchiveTasks.Name = "cbArchiveTasks";
            this.cbArchiveTasks.UseVisualStyleBackColor = true;
            this.cbArchiveTasks.CheckedChanged += new System.EventHandler(this.cbArchiveTasks_CheckedChanged);
            // 
            // cbArchiveUnread
            // 
            resources.ApplyResources(this.cbArchiveUnread, "cbArchiveUnread");
            this.cbArchiveUnread.Name = "cbArchiveUnread";
            this.cbArchiveUnread.UseVisualStyleBackColor = true;
            // 
            // cbArchiveConversationOlderThanUnit
            // 
            this.cbArchiveConversationOlderThanUnit.BackColor = System.Drawing.SystemColors.Window;
            this.cbArchiveConversationOlderThanUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbArchiveConversationOlderThanUnit, "cbArchiveConversationOlderThanUnit");
            this.cbArchiveConversationOlderThanUnit.FormattingEnabled = true;
            this.cbArchiveConversationOlderThanUnit.Items.AddRange(new object[] {
            resources.GetString("cbArchiveConversationOlderThanUnit.Items"),
            resources.GetString("cbArchiveConversationOlderThanUnit.Items1"),
            resources.GetString("cbArchiveConversationOlderThanUnit.Items2"),
            resources.GetString("cbArchiveConversationOlderThanUnit.Items3")});
            this.cbArchiveConversationOlderThanUnit.Name = "cbArchiveConversationOlderThanUnit";
            this.cbArchiveConversationOlderThanUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveConversationOlderThanUnit_SelectedIndexChanged);
            // 
            // udArchiveConversationOlderThan
            // 
            resources.ApplyResources(this.udArchiveConversationOlderThan, "udArchiveConversationOlderThan");
            this.udArchiveConversationOlderThan.Name = "udArchiveConversationOlderThan";
            this.udArchiveConversationOlderThan.ValueChanged += new System.EventHandler(this.udArchiveConversationOlderThan_ValueChanged);
            // 
            // cbArchiveConversationOlderThan
            // 
            resources.ApplyResources(this.cbArchiveConversationOlderThan, "cbArchiveConversationOlderThan");
            this.cbArchiveConversationOlderThan.Name = "cbArchiveConversationOlderThan";
            this.cbArchiveConversationOlderThan.UseVisualStyleBackColor = true;
            this.cbArchiveConversationOlderThan.CheckedChanged += new System.EventHandler(this.cbArchiveConversationOlderThan_CheckedChanged);
            // 
            // cbArchiveMessagesOlderThanUnit
            // 
            this.cbArchiveMessagesOlderThanUnit.BackColor = System.Drawing.SystemColors.Window;
            this.cbArchiveMessagesOlderThanUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbArchiveMessagesOlderThanUnit, "cbArchiveMessagesOlderThanUnit");
            this.cbArchiveMessagesOlderThanUnit.FormattingEnabled = true;
            this.cbArchiveMessagesOlderThanUnit.Items.AddRange(new object[] {
            resources.GetString("cbArchiveMessagesOlderThanUnit.Items"),
            resources.GetString("cbArchiveMessagesOlderThanUnit.Items1"),
            resources.GetString("cbArchiveMessagesOlderThanUnit.Items2"),
            resources.GetString("cbArchiveMessagesOlderThanUnit.Items3")});
            this.cbArchiveMessagesOlderThanUnit.Name = "cbArchiveMessagesOlderThanUnit";
            this.cbArchiveMessagesOlderThanUnit.SelectedIndexChanged += new System.EventHandler(this.cbArchiveMessagesOlderThanUnit_SelectedIndexChanged);
            // 
            // udArchiveMessagesOlderThan
            // 
            resources.ApplyResources(this.udArchiveMessagesOlderThan, "udArchiveMessagesOlderThan");
            this.udArchiveMessagesOlderThan.Name = "udArchiveMessagesOlderThan";
            this.udArchiveMessagesOlderThan.ValueChanged += new System.EventHandler(this.udArchiveMessagesOlderThan_ValueChanged);
            // 
            // cbArchiveMessagesOlderThan
            // 
            resources.ApplyResources(this.cbArchiveMessagesOlderThan, "cbArchiveMessagesOlderThan");
            this.cbArchiveMessagesOlderThan.Name = "cbArchiveMessagesOlderThan";
            this.cbArchiveMessagesOlderThan.UseVisualStyleBackColor = true;
            this.cbArchiveMessagesOlderThan.CheckedChanged += new System.EventHandler(this.cbArchiveMessagesOlderThan_CheckedChanged);
            // 
            // JobPlanDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JobPlanDlg";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.JobPlanDlg_FormClosed);
            this.Load += new System.EventHandler(this.JobPlanDlg_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udValue)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udArchiveConversationOlderThan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udArchiveMessagesOlderThan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbJob;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ToolStripStatusLabel status;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbSendEmail;
        private System.Windows.Forms.CheckBox cbSuspended;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.NumericUpDown udValue;
        private System.Windows.Forms.CheckBox cbPeriodic;
        private System.Windows.Forms.DateTimePicker dtpExecTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbArchiveUnread;
        private System.Windows.Forms.ComboBox cbArchiveConversationOlderThanUnit;
        private System.Windows.Forms.NumericUpDown udArchiveConversationOlderThan;
        private System.Windows.Forms.CheckBox cbArchiveConversationOlderThan;
        private System.Windows.Forms.ComboBox cbArchiveMessagesOlderThanUnit;
        private System.Windows.Forms.NumericUpDown udArchiveMessagesOlderThan;
        private System.Windows.Forms.CheckBox cbArchiveMessagesOlderThan;
        private System.Windows.Forms.CheckBox cbArchiveTasksOnlyOverdue;
        private System.Windows.Forms.CheckBox cbArchiveTasks;
        private System.Windows.Forms.Button btnCategories;
        private System.Windows.Forms.CheckBox cbExcludeCategories;
    }
}
#pragma warning restore 1591
