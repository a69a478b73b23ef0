// Stand-in for Outlook's folders: MAPIFolder over an in-memory list of subfolders and items, and the
// 1-based Folders and Items collections. Every change and every enumeration takes the mailbox lock, so
// the add-in's background workers can read and move items while the window shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn.Outlook
{
    public class OutlookFolder : MAPIFolder
    {
        private OutlookStore m_store;
        private OutlookFolder m_parent;
        private string m_name;
        private string m_entryId;
        internal List<OutlookFolder> m_folders = new List<OutlookFolder>();
        internal List<OutlookItem> m_items = new List<OutlookItem>();

        internal OutlookFolder(OutlookStore store, OutlookFolder parent, string name)
        {
            m_store = store;
            m_parent = parent;
            m_name = name;
            // Stable across runs, so ids the add-in saves still match next time.
            m_entryId = Mailbox.MakeId("00000000A1B2C3D4", store.DisplayName + "|" + FolderPath);
        }

        public OutlookStore Store
        {
            get
            {
                return m_store;
            }
        }

        public OutlookFolder ParentFolder
        {
            get
            {
                return m_parent;
            }
        }

        public string EntryID
        {
            get
            {
                return m_entryId;
            }
        }

        public Folders Folders
        {
            get
            {
                return new OutlookFolders(this);
            }
        }

        public Items Items
        {
            get
            {
                return new OutlookItems(this);
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
                m_store.Mailbox.OnFoldersChanged(m_store);
            }
        }

        public string StoreID
        {
            get
            {
                return m_store.StoreID;
            }
        }

        /// <summary>
        /// "\\Store\Top\Sub"; the root folder of a store is "\\Store".
        /// </summary>
        public string FolderPath
        {
            get
            {
                if (m_parent == null)
                {
                    return "\\\\" + m_name;
                }
                return m_parent.FolderPath + "\\" + m_name;
            }
        }

        /// <summary>
        /// The subfolders, copied under the lock.
        /// </summary>
        public List<OutlookFolder> GetFolders()
        {
            lock (m_store.Mailbox.SyncRoot)
            {
                return new List<OutlookFolder>(m_folders);
            }
        }

        /// <summary>
        /// The items, copied under the lock.
        /// </summary>
        public List<OutlookItem> GetItems()
        {
            lock (m_store.Mailbox.SyncRoot)
            {
                return new List<OutlookItem>(m_items);
            }
        }

        /// <summary>
        /// The subfolder with this name, or null.
        /// </summary>
        public OutlookFolder GetFolder(string name)
        {
            foreach (OutlookFolder folder in GetFolders())
            {
                if (String.Compare(folder.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return folder;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return FolderPath;
        }
    }

    public class OutlookFolders : Folders
    {
        private OutlookFolder m_folder;

        internal OutlookFolders(OutlookFolder folder)
        {
            m_folder = folder;
        }

        public int Count
        {
            get
            {
                return m_folder.GetFolders().Count;
            }
        }

        /// <summary>
        /// Index is 1-based, or a folder name.
        /// </summary>
        public MAPIFolder this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    OutlookFolder folder = m_folder.GetFolder((string)Index);
                    if (folder == null)
                    {
                        throw new COMException("The attempted operation failed.  An object could not be found.");
                    }
                    return folder;
                }
                List<OutlookFolder> folders = m_folder.GetFolders();
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > folders.Count)
                {
                    throw new COMException("Array index out of bounds.");
                }
                return folders[i - 1];
            }
        }

        /// <summary>
        /// The Type argument is ignored, so every new folder is a plain folder; in Outlook, Type
        /// (an OlDefaultFolders value) sets what kind of items the new folder holds, such as mail,
        /// calendar or contacts.
        /// </summary>
        public MAPIFolder Add(string Name, object Type)
        {
            OutlookFolder folder;
            lock (m_folder.Store.Mailbox.SyncRoot)
            {
                if (m_folder.GetFolder(Name) != null)
                {
                    throw new COMException("Cannot create the folder.");
                }
                folder = new OutlookFolder(m_folder.Store, m_folder, Name);
                m_folder.m_folders.Add(folder);
            }
            m_folder.Store.Mailbox.OnFoldersChanged(m_folder.Store);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return m_folder.GetFolders().GetEnumerator();
        }
    }

    public class OutlookItems : Items
    {
        private OutlookFolder m_folder;

        internal OutlookItems(OutlookFolder folder)
        {
            m_folder = folder;
        }

        public int Count
        {
            get
            {
                return m_folder.GetItems().Count;
            }
        }

        /// <summary>
        /// The loop runs over a copy taken at this call, so moving or deleting items inside a
        /// foreach skips none of them here; in Outlook the loop walks the live collection, and
        /// changing it while looping is known to skip items.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_folder.GetItems().GetEnumerator();
        }
    }
}
