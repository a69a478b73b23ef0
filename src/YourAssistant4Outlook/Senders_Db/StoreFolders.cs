using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace YourAssistant4Outlook.Senders_Db
{
    /// <summary>
    /// One folder of an Outlook store, as read by ThisAddIn.GetStoreFolders for the analyzer and
    /// the folder picker. It is not persisted.
    /// </summary>
    public class StoreFolderInfo
    {
        int m_depth;
        string m_name;
        string m_folderId;
        string m_path;
        StoreFolderType m_type;
        bool m_selected;
        StoreFolders m_folders;

        public TreeNode m_treeNode;

        /// <summary>
        /// 1 for the folders just below the root of the store.
        /// </summary>
        public int Depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The MAPI entry id of the folder.
        /// </summary>
        public string FolderId
        {
            get { return m_folderId; }
            set { m_folderId = value; }
        }

        /// <summary>
        /// The folder names from the root of the store joined with '\', without the store name,
        /// e.g. "Inbox\Projects"; the same form as SortFolder.Path.
        /// </summary>
        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public StoreFolderType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public bool IsSelected
        {
            get { return m_selected; }
            set { m_selected = value; }
        }

        /// <summary>
        /// The subfolders; null for a folder without subfolders.
        /// </summary>
        public StoreFolders Folders
        {
            get { return m_folders; }
            set { m_folders = value; }
        }

        public StoreFolderInfo()
        {
            m_depth = 0;
            m_name = "";
            m_folderId = "";
            m_path = "";
            // A folder that is none of the default folders is a custom one.
            m_type = StoreFolderType.mftCustom;
            m_selected = false;
            m_folders = null;
            m_treeNode = null;
        }
    }

    /// <summary>
    /// The folders of one level of a store's folder tree.
    /// </summary>
    public class StoreFolders : List<StoreFolderInfo>
    {
        /// <summary>
        /// The number of selected folders on this level and on every level below it.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                int count = 0;
                foreach (StoreFolderInfo folder in this)
                {
                    if (folder.IsSelected)
                        count++;
                    if (folder.Folders != null)
                        count += folder.Folders.SelectedCount;
                }
                return count;
            }
        }

        /// <summary>
        /// Finds a folder by its entry id on this level only, or also on the levels below it when
        /// recursive is true. Returns null when no folder matches.
        /// </summary>
        public StoreFolderInfo GetFolderByID(string entryId, bool recursive)
        {
            StoreFolderInfo folderFound = null;

            for (int i = 0; (i < this.Count) && (folderFound == null); i++)
            {
                if (this[i].FolderId == entryId)
                    folderFound = this[i];
            }

            for (int i = 0; recursive && (i < this.Count) && (folderFound == null); i++)
            {
                if (this[i].Folders != null)
                    folderFound = this[i].Folders.GetFolderByID(entryId, true);
            }

            return folderFound;
        }

        /// <summary>
        /// Selects every folder, at any depth, whose tree node (the node named after the folder's
        /// path) is checked. The nodes are found by name because the tree may be sorted.
        /// </summary>
        public void AssignCheckedFromTreeView(TreeView treeView)
        {
            foreach (StoreFolderInfo folder in this)
            {
                TreeNode[] nodes = treeView.Nodes.Find(folder.Path, true);

                folder.IsSelected = (nodes.Length > 0) && nodes[0].Checked;

                if (folder.Folders != null)
                    folder.Folders.AssignCheckedFromTreeView(treeView);
            }
        }
    }
}
