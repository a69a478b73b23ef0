/*
 * A list of SortFolder entries with helpers to sort by one key, look up a folder by path, and save
 * or load the folders as registry values named by priority, each value holding the folder path.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Senders_Db
{
    /// <summary>
    /// Orders folders by Priority, ascending, with equal priorities comparing as 0.
    /// </summary>
    class FoldersSortPriorityComparer : IComparer<SortFolder>
    {
        public int Compare(SortFolder f1, SortFolder f2)
        {
            if (f1.Priority < f2.Priority)
                return -1;
            
            if (f1.Priority > f2.Priority)
                return 1;
            
            return (0);
        }
    }
    public class SortFolders : List<SortFolder>
    {
        /// <summary>
        /// Sets the key on every folder so that each comparison uses it, sorts ascending, then
        /// reverses for descending order. List.Sort is not stable, so folders with equal keys may
        /// end up in any order.
        /// </summary>
        public void Sort( SortFolder.SortFolderSortBy sortBy, bool descending = false)
        {
            foreach (SortFolder f in this)
            {
                f.SortBy = sortBy;
            }
            Sort();

            if (descending)
                Reverse();
        }

        public void Save(ref RegistryKey parentKey)
        {   
            // save folders
            foreach( SortFolder f in this)
            {
                // Priority is the value name, so two folders with the same priority share one
                // value and the later one's path overwrites the earlier.
                parentKey.SetValue(f.Priority.ToString(), f.Path, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Every value name under the key must parse as an int; any other name throws
        /// FormatException, which is not caught here. Folders are appended to the current list.
        /// </summary>
        public bool Load(ref RegistryKey parentKey)
        {
            bool bRet = true;
            // get folders
            string[] subKeys = parentKey.GetValueNames();
            foreach( string subKey in subKeys)
            {
                SortFolder f = new SortFolder();
                f.Priority = Convert.ToInt32(subKey);
                f.Path = parentKey.GetValue(subKey).ToString();
                this.Add(f);
            }
            return (bRet);
        }
        public bool Have(string path)
        {
            SortFolder sf = null;
            return (Get(path, out sf));
        }
        /// <summary>
        /// Scans the whole list, so when several folders share the path, the last one is returned.
        /// </summary>
        public bool Get(string path, out SortFolder sortFolder)
        {
            sortFolder = null;
            foreach (SortFolder sf in this)
                if (sf.Path == path)
                    sortFolder = sf;

            return (sortFolder != null);
        }
    }
}
