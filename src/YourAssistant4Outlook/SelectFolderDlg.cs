/*
 * Folder picker for one message store: the caller sets m_msgStore, and optionally ShowCheckboxes
 * and paths in CheckedPaths, before showing the form. On load the form hides its views, shows a
 * marquee and starts a background worker that hands the store to GetStoreFolders. When the worker
 * completes, the store's Folders are turned into two views whose nodes share the folder path as
 * Name: a sorted tree of folder names and a flat list of full paths that can be filtered. The path
 * key keeps selection and check marks in step between the views. OK returns either the selected
 * node's path and index, or every checked path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using YourAssistant4Outlook.Senders_Db;
namespace YourAssistant4Outlook
{
    public class SelectFolderDlg : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox cbShowAsList;
        private System.Windows.Forms.TextBox tbFilterPath;
        private System.Windows.Forms.ProgressBar pbGetFolders;
        private System.ComponentModel.BackgroundWorker workerGetFolders;
        private System.Windows.Forms.ImageList ilFolders;
        private System.Windows.Forms.TreeView tvFoldersList;
        private System.Windows.Forms.TreeView tvFoldersTree;

        /// <summary>
        /// Must be set before the form loads; with null the dialog closes at once.
        /// </summary>
        public MessageStoreInfo m_msgStore;
        /// <summary>
        /// -1 means no folder was chosen, which is how a cancel looks to the caller.
        /// </summary>
        private int m_selectedIndex;
        /// <summary>
        /// Every list node built for the store, in store order, including those the filter hides;
        /// filtering, OK state and the checked-path collection all read from here.
        /// </summary>
        private List<TreeNode> m_folderPaths;
        private string m_selectedPath;
        private bool m_showCheckBoxes;
        /// <summary>
        /// Serves as input and output: paths listed here before loading are pre-checked, after OK
        /// it holds the checked paths, and Cancel empties it.
        /// </summary>
        private List<string> m_selectedCheckboxes;


        #region designer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderDlg));
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbShowAsList = new System.Windows.Forms.CheckBox();
            this.tbFilterPath = new System.Windows.Forms.TextBox();
            this.pbGetFolders = new System.Windows.Forms.ProgressBar();
            this.workerGetFolders = new System.ComponentModel.BackgroundWorker();
            this.ilFolders = new System.Windows.Forms.ImageList(this.components);
            this.tvFoldersList = new System.Windows.Forms.TreeView();
            this.tvFoldersTree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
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
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbShowAsList
            // 
            resources.ApplyResources(this.cbShowAsList, "cbShowAsList");
            this.cbShowAsList.Name = "cbShowAsList";
            this.cbShowAsList.UseVisualStyleBackColor = true;
            this.cbShowAsList.CheckedChanged += new System.EventHandler(this.cbShowAsList_CheckedChanged);
            // 
            // tbFilterPath
            // 
            resources.ApplyResources(this.tbFilterPath, "tbFilterPath");
            this.tbFilterPath.Name = "tbFilterPath";
            this.tbFilterPath.TextChanged += new System.EventHandler(this.tbFilterPath_TextChanged);
            // 
            // pbGetFolders
            // 
            resources.ApplyResources(this.pbGetFolders, "pbGetFolders");
            this.pbGetFolders.MarqueeAnimationSpeed = 30;
            this.pbGetFolders.Name = "pbGetFolders";
            this.pbGetFolders.Step = 1;
            this.pbGetFolders.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // workerGetFolders
            // 
            this.workerGetFolders.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerGetFolders_DoWork);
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
            // tvFoldersList
            // 
            resources.ApplyResources(this.tvFoldersList, "tvFoldersList");
            this.tvFoldersList.HideSelection = false;
            this.tvFoldersList.ImageList = this.ilFolders;
            this.tvFoldersList.Name = "tvFoldersList";
            this.tvFoldersList.ShowLines = false;
            this.tvFoldersList.ShowPlusMinus = false;
            this.tvFoldersList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFoldersList_AfterCheck);
            this.tvFoldersList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFoldersList_AfterSelect);
            this.tvFoldersList.DoubleClick += new System.EventHandler(this.tvFoldersList_DoubleClick);
            // 
            // tvFoldersTree
            // 
            resources.ApplyResources(this.tvFoldersTree, "tvFoldersTree");
            this.tvFoldersTree.HideSelection = false;
            this.tvFoldersTree.ImageList = this.ilFolders;
            this.tvFoldersTree.Name = "tvFoldersTree";
            this.tvFoldersTree.ShowLines = false;
            this.tvFoldersTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFoldersTree_AfterCheck);
            this.tvFoldersTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFoldersTree_AfterSelect);
            this.tvFoldersTree.DoubleClick += new System.EventHandler(this.tvFoldersTree_DoubleClick);
            // 
            // SelectFolderDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbGetFolders);
            this.Controls.Add(this.cbShowAsList);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvFoldersTree);
            this.Controls.Add(this.tvFoldersList);
            this.Controls.Add(this.tbFilterPath);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFolderDlg";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelectFolderDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #endregion



        #region properties
        public int SelectedIndex
        {
            get
            {
                return m_selectedIndex;
            }
        }

        public string SelectedPath
        {
            get
            {
                return m_selectedPath;
            }
        }

        public bool ShowCheckboxes
        {
            get
            {
                return m_showCheckBoxes;
            }
            set
            {
                m_showCheckBoxes = value;
            }
        }

        /// <summary>
        /// The live list is returned, so a caller can add paths before showing the dialog to have
        /// those folders come up checked.
        /// </summary>
        public List<string> CheckedPaths
        {
            get
            {
                return m_selectedCheckboxes;
            }
        }

        #endregion


        public SelectFolderDlg()
        {
            InitializeComponent();

            m_msgStore = null;

            m_selectedIndex = -1;

            m_folderPaths = new List<TreeNode>();

            m_showCheckBoxes = false;

            m_selectedCheckboxes = new List<string>();
        }

        /// <summary>
        /// Reads the selection from whichever view is shown. SelectedIndex is node.Index, the
        /// position among the node's siblings, not across the whole view: a tree folder that is the
        /// second child of its parent gets 1.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode selectedNode = null;
            if (cbShowAsList.Checked)
            {
                selectedNode = tvFoldersList.SelectedNode;
            }
            else
            {
                selectedNode = tvFoldersTree.SelectedNode;
            }

            if (selectedNode != null)
            {
                m_selectedPath = selectedNode.Name;
                m_selectedIndex = selectedNode.Index;
            }
            else
            {
                m_selectedIndex = -1;
                m_selectedPath = null;
            }

            if (m_showCheckBoxes == true)
            {
                m_selectedCheckboxes.Clear();

                // Checked paths come from all list nodes, so folders hidden by the filter are
                // collected too.
                foreach (TreeNode node in m_folderPaths)
                {
                    if (node.Checked)
                    {
                        m_selectedCheckboxes.Add(node.Name);
                    }
                }
            }

            // The dialog closes when checkbox mode has at least one checked path, or else when any
            // node is selected; with neither it stays open.
            if (m_showCheckBoxes == true && m_selectedCheckboxes.Count > 0)
            {
                Close();
            }
            else if (m_selectedIndex >= 0)
            {
                Close();
            }

        }

        void workerGetFolders_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker runs off the UI thread and touches no control; the store travels in the
            // argument.
            WorkerParam wParams = e.Argument as WorkerParam;
            Globals.ThisAddIn.GetStoreFolders(wParams.m_msgStore );
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A cancel leaves SelectedIndex at -1 and CheckedPaths empty for the caller.
            m_selectedIndex = -1;
            m_selectedCheckboxes.Clear();
            Close();
        }

        private void SelectFolderDlg_Load(object sender, EventArgs e)
        {
            bool bShowAsList = false;
            if (m_msgStore == null)
            {
                m_selectedIndex = -1;
                Close();
            }
            else
            {
                // Restoring Checked can fire cbShowAsList_CheckedChanged, which shows a view; the
                // hiding below must come after it so no view is visible while folders load.
                if (RegConfig.GetAnalyzerProperty("SelectFolderPage", "cbShowAsList", ref bShowAsList))
                {
                    cbShowAsList.Checked = bShowAsList;
                }

                // Everything but the marquee stays hidden or disabled until the worker completes.
                cbShowAsList.Enabled = false;
                tvFoldersList.Visible = false;
                tvFoldersTree.Visible = false;
                tbFilterPath.Visible = false;

                btnOK.Enabled = false;
                pbGetFolders.Visible = true;

                tvFoldersTree.CheckBoxes = m_showCheckBoxes;
                tvFoldersList.CheckBoxes = m_showCheckBoxes;

                 FetchStoreFolders();
            }
            UpdateOKButton();

            if (cbShowAsList.Checked)
            {
                tbFilterPath.Focus();
            }
        }

        /// <summary>
        /// Each call adds one more handler to RunWorkerCompleted and none is removed, so after
        /// repeated calls every added handler runs on each completion. RunWorkerAsync throws
        /// InvalidOperationException while the worker is still busy.
        /// </summary>
        public void FetchStoreFolders(RunWorkerCompletedEventHandler eventHandler = null)
        {
                WorkerParam wParam = new WorkerParam();
                wParam.m_env = new AnalyzerEnvornment();
                wParam.m_msgStore = m_msgStore;

            if (eventHandler == null)
            {
                workerGetFolders.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerGetFolders_RunWorkerCompleted);
            }
            else
            {
                workerGetFolders.RunWorkerCompleted += eventHandler;
            }

            workerGetFolders.RunWorkerAsync(wParam);

        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so
        /// controls are changed directly.
        /// </summary>
        void workerGetFolders_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Without the store's folders there is nothing to choose from, as without a store.
            if (e.Error != null)
            {
                m_selectedIndex = -1;
                Close();
                return;
            }
            // The views are built while hidden; the list checkbox then decides which one becomes
            // visible.
            GenerateFolderViews();
            cbShowAsList.Enabled = true;
            if (cbShowAsList.Checked)
            {
                tvFoldersList.Visible = true;
                tbFilterPath.Visible = true;
                tvFoldersTree.Visible = false;
            }
            else
            {
                tvFoldersList.Visible = false;
                tbFilterPath.Visible = false;
                tvFoldersTree.Visible = true;
            }

            UpdateOKButton();
            pbGetFolders.Visible = false;


        }

        /// <summary>
        /// Only the tree is sorted; the list keeps the store's order. The views of an earlier showing
        /// are cleared first, so a second call does not add every folder again.
        /// </summary>
        private void GenerateFolderViews()
        {
            tvFoldersTree.Nodes.Clear();
            tvFoldersList.Nodes.Clear();
            m_folderPaths.Clear();
            // Top-level folders start the recursion; subfolders go under their tree parent but
            // straight into the flat list.
            foreach (StoreFolderInfo folder in m_msgStore.Folders)
            {
                AddStoreFolderNode(tvFoldersTree.Nodes, tvFoldersList.Nodes, folder);
            }
            tvFoldersTree.Sort();
        }

        /// <summary>
        /// Builds a twin pair for each folder: the tree node shows the folder name and nests under
        /// its parent, the list node shows the full path and stays flat. Both get the path as Name,
        /// the key used to link them.
        /// </summary>
        private void AddStoreFolderNode(TreeNodeCollection parentTree, TreeNodeCollection parentList, StoreFolderInfo folder)
        {
            TreeNode node = new TreeNode();
            TreeNode listNode = new TreeNode(); 


            node.Text = folder.Name;
            node.Name = folder.Path;

            // Indices follow the order of the ilFolders keys: Inbox 1 up to Notes 10; any other
            // type gets 0, the custom folder image.
            switch (folder.Type)
            {
                case StoreFolderType.mftInbox:
                    node.ImageIndex = node.SelectedImageIndex = 1;
                    break;
                case StoreFolderType.mftOutbox:
                    node.ImageIndex = node.SelectedImageIndex = 2;
                    break;
                case StoreFolderType.mftDeleted:
                    node.ImageIndex = node.SelectedImageIndex = 3;
                    break;
                case StoreFolderType.mftSent:
                    node.ImageIndex = node.SelectedImageIndex = 4;
                    break;
                case StoreFolderType.mftDrafts:
                    node.ImageIndex = node.SelectedImageIndex = 5;
                    break;
                case StoreFolderType.mftCalendar:
                    node.ImageIndex = node.SelectedImageIndex = 6;
                    break;
                case StoreFolderType.mftContacts:
                    node.ImageIndex = node.SelectedImageIndex = 7;
                    break;
                case StoreFolderType.mftTasks:
                    node.ImageIndex = node.SelectedImageIndex = 8;
                    break;
                case StoreFolderType.mftJournal:
                    node.ImageIndex = node.SelectedImageIndex = 9;
                    break;
                case StoreFolderType.mftNotes:
                    node.ImageIndex = node.SelectedImageIndex = 10;
                    break;
                default:
                    node.ImageIndex = node.SelectedImageIndex = 0;
                    break;
            }

            if (m_showCheckBoxes == true)
            {
                // A folder is pre-checked in both views only when its path matches an entry of
                // m_selectedCheckboxes exactly.
                if (m_selectedCheckboxes.IndexOf(folder.Path) >= 0)
                {
                    node.Checked = true;
                    listNode.Checked = true;
                }
            }

            parentTree.Add(node);

            listNode.Text = folder.Path;
            listNode.Name = folder.Path;
            listNode.ImageIndex = node.ImageIndex;
            listNode.SelectedImageIndex = node.SelectedImageIndex;
            parentList.Add(listNode);
            // List nodes are recorded depth first: a folder, then all its subfolders, then its
            // next sibling.
            m_folderPaths.Add(listNode);

            // A null Folders collection marks a folder without subfolders.
            if (folder.Folders != null)
            {
                foreach (StoreFolderInfo subfolder in folder.Folders)
                {
                    AddStoreFolderNode(node.Nodes, parentList, subfolder);
                }
            }

        }

        private void cbShowAsList_CheckedChanged(object sender, EventArgs e)
        {
            if (cbShowAsList.Checked)
            {
                tvFoldersList.Visible = true;
                tbFilterPath.Visible = true;
                tvFoldersTree.Visible = false;

                // The tree selection is carried to the list through the path key; Find searches
                // all levels.
                if (tvFoldersTree.SelectedNode != null)
                {
                    TreeNode[] nodes = tvFoldersList.Nodes.Find(tvFoldersTree.SelectedNode.Name, true);
                    if (nodes != null && nodes.Length > 0)
                    {
                        tvFoldersList.SelectedNode = nodes[0];
                        if (tvFoldersList.SelectedNode != null)
                        {
                            tvFoldersList.Visible = true;
                        }
                    }
                }
                tbFilterPath.Focus();
            }
            else
            {
                tvFoldersList.Visible = false;
                tbFilterPath.Visible = false;
                tvFoldersTree.Visible = true;
                if (tvFoldersList.SelectedNode != null)
                {
                    // Every list node has a tree twin with the same Name, so the lookup finds at
                    // least one and the first is selected.
                    tvFoldersTree.SelectedNode = tvFoldersTree.Nodes.Find(tvFoldersList.SelectedNode.Name, true)[0];
                    if (tvFoldersTree.SelectedNode != null)
                    {
                        tvFoldersTree.Visible = true;
                    }
                }
                
            }

            // The choice is stored every time it changes, including when Load restores it.
            RegConfig.SaveAnalyzerProperty("SelectFolderPage", "cbShowAsList", cbShowAsList.Checked);
        }


        private void tbFilterPath_TextChanged(object sender, EventArgs e)
        {
            string filter = tbFilterPath.Text;
            filter = filter.Trim();
            // BeginUpdate and EndUpdate hold off repainting while the list is rebuilt.
            tvFoldersList.BeginUpdate();
            // Fewer than three characters after trimming show every folder. Example: "Inbo" keeps
            // only nodes whose path contains it, case-sensitively, while "In" shows all again. The
            // same node objects from m_folderPaths are re-added, so check marks survive filtering.
            if (filter.Length < 3)
            {
                tvFoldersList.Nodes.Clear();
                foreach (TreeNode node in m_folderPaths)
                {
                    tvFoldersList.Nodes.Add(node);
                }
            }
            else
            {
                tvFoldersList.Nodes.Clear();

                foreach (TreeNode node in m_folderPaths)
                {
                    if (node.Text.IndexOf(filter) >= 0)
                    {
                        tvFoldersList.Nodes.Add(node);
                    }
                }
            }
            tvFoldersList.EndUpdate();

        }

        private void tvFoldersTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateOKButton();
        }

        /// <summary>
        /// In checkbox mode OK depends on checked nodes of the list, also those hidden by the filter,
        /// not on the selection.
        /// </summary>
        private void UpdateOKButton()
        {
            bool bEnable = false;
            if (m_showCheckBoxes == true)
            {
                int selectedNodes = 0;

                foreach (TreeNode node in m_folderPaths)
                {
                   selectedNodes += node.Checked? 1 : 0;
                }
                
                bEnable = (selectedNodes > 0);
            }
            else if (cbShowAsList.Checked)
            {
                // Without checkboxes, OK needs a selection in the view that is shown.
                bEnable = (tvFoldersList.SelectedNode != null);
            }
            else
            {
                bEnable = (tvFoldersTree.SelectedNode != null);
            }

            btnOK.Enabled = bEnable;
        }

        private void tvFoldersList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateOKButton();
        }

        private void tvFoldersTree_DoubleClick(object sender, EventArgs e)
        {
            if (tvFoldersTree.SelectedNode != null)
            {
                // Double-clicking a selected node acts like OK, under the same closing rules.
                btnOK.PerformClick();
            }
        }

        private void tvFoldersList_DoubleClick(object sender, EventArgs e)
        {
            if (tvFoldersList.SelectedNode != null)
            {
                btnOK.PerformClick();
            }
        }

        private void tvFoldersTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                // Only user actions are mirrored; setting the twin's Checked in code raises
                // AfterCheck with an Unknown action, so the two handlers do not keep triggering
                // each other.
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    // The twin is looked up among all list nodes, as the filter may hide it
                    TreeNode[] nodes = m_folderPaths.FindAll(n => n.Name == e.Node.Name).ToArray();
                    // The mark is copied only when exactly one list node has this path; the search
                    // covers all list nodes, not just the visible ones.
                    if (nodes != null && nodes.Length == 1)
                    {
                        nodes[0].Checked = e.Node.Checked;
                    }
                    UpdateOKButton();
                }
            }
        }

        private void tvFoldersList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    // Searches every level of the tree for the twin with the same path.
                    TreeNode[] nodes = tvFoldersTree.Nodes.Find(e.Node.Name, true);
                    if (nodes != null && nodes.Length == 1)
                    {
                        nodes[0].Checked = e.Node.Checked;
                    }
                    UpdateOKButton();
                }
            }

        }
    }
}
