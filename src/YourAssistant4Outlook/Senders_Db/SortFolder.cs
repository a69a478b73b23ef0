/*
 * A folder entry that sorts either by its priority or by its email count, depending on a mode
 * stored in each instance. CompareTo uses the mode of the instance it is called on, which is why
 * SortFolders sets the same mode on every entry before sorting.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Senders_Db
{
    public class SortFolder : IComparable
    {
        /// <summary>
        /// Controls which field CompareTo uses; new folders start sorting by priority.
        /// </summary>
        public enum SortFolderSortBy { sortByEmailsCount, sortByPriority };

        string m_path;
        int m_priority;
        UInt64 m_emailsCount;
        SortFolderSortBy m_cmpMethod;

        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        public UInt64 EmailsCount
        {
            get { return m_emailsCount; }
            set { m_emailsCount = value; }
        }

        public SortFolderSortBy SortBy
        {
            get { return m_cmpMethod; }
            set { m_cmpMethod = value; }
        }

        public SortFolder()
        {
            m_path = "";
            m_priority = 0;
            m_emailsCount = 0;
            m_cmpMethod = SortFolderSortBy.sortByPriority;
        }

        /// <summary>
        /// Only this instance's mode matters; for example, two folders with priorities 2 and 5
        /// compare as -1 under sortByPriority, whatever their email counts.
        /// </summary>
        public int CompareTo( object obj)
        {
            SortFolder f = obj as SortFolder;
            int iRet = 0;

            if (m_cmpMethod == SortFolderSortBy.sortByEmailsCount)
            {
                if (m_emailsCount < f.EmailsCount)
                    iRet = -1;
                else
                    if (m_emailsCount == f.EmailsCount)
                        iRet = 0;
                    else
                        iRet = 1;
            }
            
            // The two mode checks exclude each other, so at most one of them sets the result.
            if (m_cmpMethod == SortFolderSortBy.sortByPriority)
            {
                if (m_priority < f.Priority)
                    iRet = -1;
                else
                    if (m_priority == f.Priority)
                        iRet = 0;
                    else
                        iRet = 1;
            }
            return (iRet);
        }
    }

}
