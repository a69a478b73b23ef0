/*
 * A list of archiving jobs that is loaded from and saved to the Config\ArchivingJobs registry key.
 * Load builds one job per subkey, and Save asks each job to write or remove its own subkey.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook.Config
{
    public class ArchivingJobs : List<ArchivingJob>
    {
        /// <summary>
        /// Returns one more than the largest job id, so an empty list gives 1 and ids 3 and 7 give
        /// 8.
        /// </summary>
        public UInt32 GenerateId()
        {
            UInt32 jobId = 0;

            foreach (ArchivingJob job in this)
                if (job.Id > jobId)
                    jobId = job.Id;

            return jobId + 1;
        }

        public void Save()
        {
            // Deleted and cancelled jobs stay in the list after their subkeys are removed.
            foreach (ArchivingJob job in this)
                job.Save();
        }

        public void Load()
        {
            RegistryKey mainRk = null;
            // Opened for update, so a missing ArchivingJobs key is created rather than skipped.
            RegConfig.OpenConfigKey(out mainRk, "ArchivingJobs", true);
            if (mainRk != null)
            {
                string[] subkeys = mainRk.GetSubKeyNames();
                // Jobs are appended to whatever the list already holds.
                foreach (string subKey in subkeys)
                {
                    ArchivingJob job = new ArchivingJob();
                    if (job.Load(ref mainRk, subKey))
                        this.Add(job);
                }
                mainRk.Close();
            }
        }
    }
}
