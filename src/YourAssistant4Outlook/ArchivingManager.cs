/*
 * Plans archiving jobs and keeps the history of their reports. A WinForms timer fires every 10
 * seconds. Each tick queues every due, unlocked plan as a RunningJob and starts the head of the
 * queue if it is waiting, so jobs run one at a time in queue order. When a job ends it hands its
 * report to Save, which keeps at most m_maxHistoryReports entries, and then calls SetPlanFinished
 * to drop itself from the head of the queue. Start must run before the first job finishes, because
 * Start creates the history through Load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using YourAssistant4Outlook.Config;

namespace YourAssistant4Outlook
{
    public class ArchivingManager
    {
        private Timer m_activityTimer;
        private List<RunningJob> m_queue;

        /// <summary>
        /// History keyed by each report's registry id, a zero-padded start time, so the sorted
        /// order is oldest first and the first entry is the one to evict.
        /// </summary>
        SortedDictionary<string, JobReport> m_historyReports;
        uint m_maxHistoryReports;

        public List<RunningJob> JobsQueue
        {
            get { return m_queue; }
        }
        public SortedDictionary<string, JobReport> Reports
        {
            get { return m_historyReports; }
        }

        public ArchivingManager()
        {
            m_activityTimer = new Timer();
            m_activityTimer.Interval = 10000;
            m_activityTimer.Tick += new EventHandler(StartPlannedJobs);

            m_queue = new List<RunningJob>();
        }

        public void Start()
        {
            // A missing or zero limit falls back to 10 and is written back, so later starts read
            // the stored value.
            if (!RegConfig.GetConfigProperty("ArchivingManager", "MaxHistoryReports", ref m_maxHistoryReports) || m_maxHistoryReports == 0)
            {
                m_maxHistoryReports = 10;
                RegConfig.SaveConfigProperty("ArchivingManager", "MaxHistoryReports", m_maxHistoryReports);
            }

            // Load comes before the timer starts, since the history it builds is what Save trims
            // and adds to.
            Load();

            m_activityTimer.Start();
        }

        public RunningJob.Status GetPlanStatus(uint planId)
        {
            RunningJob.Status jobStatus = RunningJob.Status.Unknown;

            foreach (RunningJob job in m_queue)
            {
                if (job.PlanId == planId)
                {
                    // A plan counts as Running only while its job is the started one; anything
                    // else in the queue is Queued, and a plan with no job here stays Unknown.
                    jobStatus = job.IsRunning ? RunningJob.Status.Running : RunningJob.Status.Queued;
                    break;
                }
            }

            return jobStatus;
        }

        public bool GetPlanReport(uint planId, out JobReport report)
        {
            report = null;

            foreach (RunningJob job in m_queue)
            {
                if (job.PlanId == planId)
                {
                    // Report is null until the job's Run has been called, so a queued job that has
                    // not started yields false.
                    report = job.Report;
                    break;
                }
            }

            return report != null;
        }

        public void Save(JobReport jobReport)
        {
            string oldRepName = null;

            string regId = jobReport.Save();

            if (regId != null)
            {
                // Only a report written to the registry enters the history. Entries are evicted
                // from the front until a slot is free: with a limit of 10 and 10 reports, the
                // oldest is deleted from the registry and the dictionary, then the new one is
                // added.
                while (m_historyReports.Count >= m_maxHistoryReports)
                {
                    foreach (KeyValuePair<string, JobReport> rep in m_historyReports)
                    {
                        rep.Value.Delete();

                        oldRepName = rep.Key;

                        break;
                    }
                    m_historyReports.Remove(oldRepName);
                }
                m_historyReports.Add(regId, jobReport);
            }

        }

        public void Load()
        {
            RegistryKey reportKey = null;
            m_historyReports = new SortedDictionary<string, JobReport>();

            RegConfig.OpenArchivingManagerKey(out reportKey, "Reports", false);

            if (reportKey != null)
            {
                string[] subKeyNames = reportKey.GetSubKeyNames();
                
                foreach (string subKeyName in subKeyNames)
                {
                    JobReport report = new JobReport();

                    // A subkey whose report cannot be opened is left out of the history.
                    if (report.Load(ref reportKey, subKeyName))
                    {
                        m_historyReports.Add(subKeyName, report);
                    }
                }

                reportKey.Close();
            }
        }


        public void SetPlanFinished(uint planId)
        {
            // Only the head of the queue is removed, since only the head is ever started.
            if (m_queue.Count > 0 && m_queue[0].PlanId == planId)
            {
                m_queue.RemoveAt(0);
            }
        }


        private void StartPlannedJobs(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            // The timer is stopped during the pass and restarted at its end, so the next pass
            // comes 10 seconds after this one finishes.
            m_activityTimer.Stop();
            foreach (JobPlan plan in Globals.ThisAddIn.Config.JobPlans)
            {
                if (plan.Valid && plan.IsActive && plan.PlannedTo < now && !plan.Locked)
                {
                    // Locking keeps a due plan from being queued again by later ticks while its
                    // job waits or runs.
                    plan.Lock();

                    RunningJob runnJob = new RunningJob(plan);

                    m_queue.Add(runnJob);
                }
            }

            // Only a waiting head is started; a running head holds back the rest until it
            // finishes, and the next job starts on a later tick.
            if (m_queue.Count > 0 && m_queue[0].IsWaiting)
            {
                m_queue[0].Run();
            }

            m_activityTimer.Interval = 10000;
            m_activityTimer.Start();
        }


    }

    
}
