/*
 * Holds the sorting folders of one message store, identified by its numeric id, and loads them
 * from a registry subkey named by that id.
 */
using System;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Senders_Db
{
    public class SortMessageStore
    {
        UInt32 m_id;
        SortFolders m_folders;

        public SortMessageStore( UInt32 storeId)
        {
            m_id = storeId;
            m_folders = new SortFolders();
        }

        public UInt32 Id
        {
            get { return (m_id); }
        }

        public SortFolders Folders
        {
            get { return (m_folders); }
        }

        /// <summary>
        /// Adds up EmailsCount over all folders; an empty list gives 0.
        /// </summary>
        public UInt64 MessagesCount
        {
            get
            {
                UInt64 count = 0;
                foreach (SortFolder folder in m_folders)
                {
                    count += folder.EmailsCount;
                }
                return (count);
            }
        }

        /// <summary>
        /// A missing subkey leaves the folder list empty; the method still returns true.
        /// </summary>
        public bool Load(ref RegistryKey parentKey)
        { 
            bool bRet = true;
            RegistryKey rk = parentKey.OpenSubKey(m_id.ToString());

            if (rk != null)
            {
                m_folders.Load(ref rk);
                rk.Close();
            }
            else
                bRet = true;

            return (bRet);
        } 
    }
}
