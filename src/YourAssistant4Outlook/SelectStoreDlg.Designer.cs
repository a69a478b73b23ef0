namespace YourAssistant4Outlook
{
    partial class SelectStoreDlg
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectStoreDlg));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDisplayAll = new System.Windows.Forms.CheckBox();
            this.tvMsgStores = new System.Windows.Forms.TreeView();
            this.ilMessageStores = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbDisplayAll
            // 
            resources.ApplyResources(this.cbDisplayAll, "cbDisplayAll");
            this.cbDisplayAll.Name = "cbDisplayAll";
            this.cbDisplayAll.UseVisualStyleBackColor = true;
            this.cbDisplayAll.CheckedChanged += new System.EventHandler(this.cbDisplayAll_CheckedChanged);
            // 
            // tvMsgStores
            // 
            resources.ApplyResources(this.tvMsgStores, "tvMsgStores");
            this.tvMsgStores.HideSelection = false;
            this.tvMsgStores.ImageList = this.ilMessageStores;
            this.tvMsgStores.Name = "tvMsgStores";
            this.tvMsgStores.ShowLines = false;
            this.tvMsgStores.ShowPlusMinus = false;
            this.tvMsgStores.StateImageList = this.ilMessageStores;
            this.tvMsgStores.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMsgStores_AfterSelect);
            this.tvMsgStores.DoubleClick += new System.EventHandler(this.tvMsgStores_DoubleClick);
            // 
            // ilMessageStores
            // 
            this.ilMessageStores.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMessageStores.ImageStream")));
            this.ilMessageStores.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMessageStores.Images.SetKeyName(0, "MsgStore_Exchange.png");
            this.ilMessageStores.Images.SetKeyName(1, "MsgStore_Other.png");
            // 
            // SelectStoreDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvMsgStores);
            this.Controls.Add(this.cbDisplayAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectStoreDlg";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelectStoreDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbDisplayAll;
        private System.Windows.Forms.TreeView tvMsgStores;
        private System.Windows.Forms.ImageList ilMessageStores;
    }
}
