using System;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Manage the archiving configuration.
    /// </summary>
    public class Configuration
    {
        #region members

        // Folders mappings array
        private ArchivingFoldersMappings m_foldersMappings;
        // Archiving jobs array
        private ArchivingJobs m_archivingJobs;
        // Plans array
        private JobPlans m_jobPlans;

        #endregion members

        #region properties

        /// <summary>
        /// Get the list of folders mappings.
        /// </summary>
        public ArchivingFoldersMappings FoldersMappings
        {
            // The collection is replaced by Reload, so references obtained before a reload keep
            // the old data.
            get { return m_foldersMappings; }
        }

        public ArchivingJobs    ArchivingJobs
        {
            get { return m_archivingJobs; }
        }

        public JobPlans JobPlans
        {
            get { return m_jobPlans; }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public Configuration()
        {
            // create the folders mappings list
            m_foldersMappings = new ArchivingFoldersMappings();
            // create archiving jobs list
            m_archivingJobs = new ArchivingJobs();
            // create plans list
            m_jobPlans = new JobPlans();
        }

        /// <summary>
        /// Only valid mappings are considered; if several match, the last one in the collection is
        /// returned. Returns false with a null mapping when none match.
        /// </summary>
        public bool GetFolderMapping(uint sortStoreId, uint archivingStoreId, out ArchivingFoldersMapping mapping)
        {
            mapping = null;
            foreach(ArchivingFoldersMapping afm in m_foldersMappings)
            {
                if ((afm.Valid == true) && 
                    (afm.SortStoreId == sortStoreId) && 
                    (afm.ArchivingStoreId == archivingStoreId))
                {
                    mapping = afm;
                }
            }
            return mapping != null;
        }

        /// <summary>
        /// Returns false and a null list, not an empty one, when the sort store has no valid
        /// mapping.
        /// </summary>
        public bool GetStoreMappings(uint sortStoreId, out ArchivingFoldersMappings mappings)
        {
            mappings = null;
            // add all mappings of this sort store
            foreach(ArchivingFoldersMapping afm in m_foldersMappings)
            {
                if ((afm.SortStoreId == sortStoreId) && (afm.Valid == true))
                {
                    // Instantiate mappings list if needed
                    if (mappings == null) mappings = new ArchivingFoldersMappings();

                    mappings.Add(afm);
                }
            }
            return mappings != null;
        }

        /// <summary>
        /// Add a new folders mapping in the collection but do not save.
        /// </summary>
        public void AddFolderMapping(ArchivingFoldersMapping foldersMapping)
        {
            m_foldersMappings.Add(foldersMapping);
        }

        /// <summary>
        /// Load the folders mappings, archiving jobs and job plans.
        /// </summary>
        public void Load()
        {
            // Each collection loads independently; a failure in one leaves the later ones
            // unloaded.
            m_foldersMappings.Load();
            m_archivingJobs.Load();
            m_jobPlans.Load();
        }

        /// <summary>
        /// Save the configuration.
        /// </summary>
        public void Save()
        {
            // Nothing is written until this is called; the Add methods only change memory.
            m_foldersMappings.Save();
            m_archivingJobs.Save();
            m_jobPlans.Save();
        }

        /// <summary>
        /// Reload the configuration.
        /// </summary>
        public void Reload()
        {
            // recreate mappings and load
            m_foldersMappings = new ArchivingFoldersMappings();
            // create archiving jobs list
            m_archivingJobs = new ArchivingJobs();
            // create plans list
            m_jobPlans = new JobPlans();

            // Any unsaved additions are discarded because the collections were recreated before
            // loading.
            Load();
        }

        /// <summary>
        /// Add a new archiving job
        /// </summary>
        /// <param name="sortStoreId">id of the sort store</param>
        /// <param name="archivingStoreId">id of the archiving store</param>
        /// <returns>ArchivingJob newly created</returns>
        public ArchivingJob AddArchivingJob(uint sortStoreId, uint archivingStoreId)
        {
            ArchivingJob job = new ArchivingJob();

            // The Id is generated before the job is added, so the new job is not part of the set
            // used to pick it.
            job.SetNew(m_archivingJobs.GenerateId(), sortStoreId, archivingStoreId);

            m_archivingJobs.Add(job);

            return job;
        }

        /// <summary>
        /// Find an existing job by its name.
        /// </summary>
        /// <param name="name">name of the job to find</param>
        /// <param name="archivingJob">returned job object</param>
        /// <returns>true if success, false otherwise</returns>
        public bool GetArchivingJob(string name, out ArchivingJob archivingJob)
        {
            archivingJob = null;
            foreach(ArchivingJob job in m_archivingJobs)
            {
                // Comparison is case-insensitive; name must not be null. If several valid jobs
                // share the name, the last one wins.
                if ((job.Valid == true) && (job.Name.ToLower() == name.ToLower()))
                    archivingJob = job;
            }
            return archivingJob != null;
        }

        public bool GetArchivingJob(uint jobId, out ArchivingJob archivingJob)
        {
            archivingJob = null;
            foreach (ArchivingJob job in m_archivingJobs)
            {
                // Jobs that are not valid are skipped even when their Id matches.
                if ((job.Valid == true) && (job.Id == jobId))
                    archivingJob = job;
            }
            return archivingJob != null;
        }

        public JobPlan AddJobPlan(uint jobId, DateTime planDate, bool active)
        {
            JobPlan plan = new JobPlan();

            // The plan is only added in memory; call Save to keep it.
            plan.SetNew(m_jobPlans.GenerateId(), jobId, planDate, active);

            m_jobPlans.Add(plan);

            return plan;
        }
        #endregion
    }
}
