/*
 * Holds one archiving job's settings (the two store ids, whether every folder is archived or only
 * a listed set) and persists it as a named subkey under the Config\ArchivingJobs registry key. The
 * job moves through DbEntityStatus values: SetNew, SetModified and SetDeleted change the status,
 * and Save reads it to decide whether to rewrite the subkey or only remove it. Load fills a fresh
 * job from an existing subkey and marks it saved. IsFolderSelectedForArchivation answers
 * per-folder questions from the same in-memory settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using YourAssistant4Outlook.Senders_Db;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Config
{
    public class ArchivingJob
    {
        UInt32 m_jobId;
        UInt32 m_sortStoreId = 0;
        UInt32 m_archivingStoreId = 0;
        DbEntityStatus m_status;
        string m_name;
        // Name of the subkey the job was loaded from or last saved to
        string m_savedName;
        /// <summary>
        /// When true, every folder counts as selected and the folder list is neither written nor
        /// read back.
        /// </summary>
        bool m_archiveAllFolders;
        /// <summary>
        /// Folder paths, written as values named "folder:1", "folder:2" and so on when only listed
        /// folders are archived.
        /// </summary>
        List<string> m_archiveFolders;

        public UInt32 Id
        {
            get { return m_jobId; }
        }

        public UInt32 SortStoreId
        {
            get { return m_sortStoreId; }
            set { m_sortStoreId = value; }
        }

        public UInt32 ArchivingStoreId
        {
            get { return m_archivingStoreId; }
            set { m_archivingStoreId = value; }
        }

        public DbEntityStatus Status
        {
            get { return m_status; }
        }

        public bool Valid
        {
            // New, modified and saved jobs are valid, and so is any status other than the three
            // excluded here; Save writes only valid jobs.
            get { return ((m_status != DbEntityStatus.esUnknown) && (m_status != DbEntityStatus.esCancelled) && (m_status != DbEntityStatus.esDeleted)); }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public bool ArchiveAllFolders
        {
            get { return m_archiveAllFolders; }
            set { m_archiveAllFolders = value; }
        }

        public List<string> ArchiveFolders
        {
            get { return m_archiveFolders; }
        } 

        /// <summary>
        /// A fresh job is esUnknown and so not Valid until SetNew or Load runs; saving it before
        /// then writes no values.
        /// </summary>
        public ArchivingJob()
        {
            m_jobId = 0;
            m_sortStoreId = 0;
            m_archivingStoreId = 0;
            m_status = DbEntityStatus.esUnknown;
            m_archiveFolders = new List<string>();
            m_archiveAllFolders = true;
            m_name = "";
        }

        /// <summary>
        /// Always moves the status to esNew, whatever it was before.
        /// </summary>
        public void SetNew(UInt32 jobId, UInt32 sortStoreId, UInt32 archivingStoreId)
        {
            m_jobId = jobId;
            m_sortStoreId = sortStoreId;
            m_archivingStoreId = archivingStoreId;
            m_status = DbEntityStatus.esNew;
        }

        /// <summary>
        /// Only a saved job becomes modified; a new job stays new, so both still count as valid for
        /// Save.
        /// </summary>
        public void SetModified()
        {
            if (m_status == DbEntityStatus.esSaved)
                m_status = DbEntityStatus.esModified;
        }

        /// <summary>
        /// A job that was never saved is cancelled rather than deleted; either way it is no longer
        /// Valid, so the next Save only removes its subkeys.
        /// </summary>
        public void SetDeleted()
        {
            if (m_status == DbEntityStatus.esNew)
                m_status = DbEntityStatus.esCancelled;
            else
                m_status = DbEntityStatus.esDeleted;
        }

        /// <summary>
        /// Both existing subkeys are removed before the job is rewritten, so values such as folder
        /// entries from an earlier save cannot survive. An invalid job ends with its subkeys gone
        /// and its status unchanged.
        /// </summary>
        public void Save()
        {
            RegistryKey rk = null;
            RegConfig.OpenConfigKey(out rk, "ArchivingJobs", true);

            if (rk != null)
            {
                // The subkey is keyed by the current name, so saving after a rename writes a new
                // subkey and removes the one under the old name.
                string sStringId = m_name;
                RegistryKey rk2 = rk.OpenSubKey(sStringId);
                if (rk2 != null)
                {
                    rk2.Close();
                    rk.DeleteSubKeyTree(sStringId);
                }
                // The subkey under the former name goes only while it still holds this job.
                rk2 = (m_savedName != null && m_savedName != sStringId) ? rk.OpenSubKey(m_savedName) : null;
                if (rk2 != null)
                {
                    object savedId = rk2.GetValue("Id");
                    rk2.Close();
                    // Guards against removing a subkey that another job has since taken over under
                    // that name.
                    if (savedId != null && Convert.ToUInt32(savedId) == m_jobId)
                        rk.DeleteSubKeyTree(m_savedName);
                }
                if (Valid)
                {
                    // From here on, rk refers to the job subkey; the ArchivingJobs key is closed.
                    rk2 = rk.CreateSubKey(sStringId);
                    rk.Close();
                    rk = rk2;
                    rk.SetValue("Id", m_jobId, RegistryValueKind.DWord);
                    rk.SetValue("SortStoreId", m_sortStoreId, RegistryValueKind.DWord);
                    rk.SetValue("ArchivingStoreId", m_archivingStoreId, RegistryValueKind.DWord);
                    // Stored as the strings "True" or "False", which Load turns back into a bool
                    // with Convert.ToBoolean.
                    rk.SetValue("ArchiveAllFolders", m_archiveAllFolders ? Boolean.TrueString : Boolean.FalseString, RegistryValueKind.String);
                    if (m_archiveAllFolders == false)
                    {
                        int folderCounter = 1;
                        foreach (string path in m_archiveFolders)
                        {
                            string name = "folder:" + folderCounter.ToString();
                            rk.SetValue(name, path, RegistryValueKind.String);
                            folderCounter++;
                        }
                    }
                    m_status = DbEntityStatus.esSaved;
                    m_savedName = sStringId;
                }
                // Closes the job subkey when the job was written, otherwise the ArchivingJobs key
                // itself.
                rk.Close();
            }
        }

        /// <summary>
        /// Values missing from the subkey keep the constructor defaults (id 0, all folders
        /// archived). The subkey name becomes both the job name and the saved name, so a later Save
        /// with an unchanged name rewrites the same subkey.
        /// </summary>
        public bool Load(ref RegistryKey parentKey, string registryId)
        {
            bool bRet = false;
            RegistryKey rk;
            if ((rk = parentKey.OpenSubKey(registryId)) != null)
            {
                m_name = registryId;
                m_savedName = registryId;
                object value;

                // GetJobId
                if ((value = rk.GetValue("Id")) != null)
                    m_jobId = Convert.ToUInt32(value.ToString());

                // GetSortStoreId
                if ((value = rk.GetValue("SortStoreId")) != null)
                    m_sortStoreId = Convert.ToUInt32(value.ToString());

                // GetArchivingStoreId
                if ((value = rk.GetValue("ArchivingStoreId")) != null)
                    m_archivingStoreId = Convert.ToUInt32(value.ToString());

                // GetArchiveAllFolders
                if ((value = rk.GetValue("ArchiveAllFolders")) != null)
                    m_archiveAllFolders = Convert.ToBoolean(value.ToString());

                if (m_archiveAllFolders == false)
                {
                    string[] subKeys = rk.GetValueNames();
                    if ((subKeys != null) && (subKeys.Length > 0))
                    {
                        // Folders are added in the order the value names are returned, not by
                        // their numeric suffix.
                        foreach (string subKeyName in subKeys)
                            if (subKeyName.Contains("folder:"))
                            {
                                string folderPath = rk.GetValue(subKeyName).ToString();
                                m_archiveFolders.Add(folderPath);
                            }
                    }
                }

                // The job is marked saved even when some values were absent.
                m_status = DbEntityStatus.esSaved;
                rk.Close();
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// With an empty folder list and ArchiveAllFolders false, nothing is selected.
        /// </summary>
        public bool IsFolderSelectedForArchivation( string folderPath)
        {
            bool bRet = false; 
            if (m_archiveAllFolders)
                bRet = true;
            else
            {
                // Plain string equality on each path; the iterator sets bRet before advancing, so
                // the loop ends right after the first match. For the list ["Inbox", "Sent"] and
                // path "Sent": i=0 gives false, i=1 gives true, and the loop stops with i=2.
                for (int i = 0; (i < m_archiveFolders.Count) && (bRet == false); bRet = (m_archiveFolders[i] == folderPath), i++) ;
            }

            return bRet;
        }
    }
}
