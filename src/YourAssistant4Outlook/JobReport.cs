/*
 * Collects the log of one archiving run as numbered items and derives the run's status from them.
 * RunningJob creates a report from its plan, adds information, error and failure items while
 * working, and calls SetFinished at the end. ArchivingManager then stores it with Save, reads it
 * back with Load and removes it with Delete. Save and Delete both locate the registry subkey from
 * the start time, so a report keeps one id for as long as its start time is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace YourAssistant4Outlook
{
    public class JobReport: List<JobReportItem>
    {
        /// <summary>
        /// notFinished is the state from construction until SetFinished.
        /// </summary>
        public enum Result
        {
            notFinished,
            finishedSuccessfully,
            finishedWithErrors,
            finishedByFailure
        }

        private string m_jobName;
        private uint m_jobId;
        private uint m_planId;
        private DateTime m_startTime;
        private DateTime m_finishTime;
        private Result m_status;

        public uint PlanId
        {
            get { return m_planId; }
        }
        public uint JobId 
        {
            get { return m_jobId; }
        }
        public string JobName 
        {
            get { return m_jobName; }
        }
        public DateTime StartTime
        {
            get { return m_startTime; }
        }
        public DateTime FinishTime
        {
            get { return m_finishTime; }
        }
        public Result Status
        {
            get { return m_status; }
        }

        /// <summary>
        /// Takes the plan and job ids from the plan; the job's name replaces the default name only
        /// when the configuration still has a job with that id.
        /// </summary>
        public JobReport(Config.JobPlan jobPlan)
        {
            Config.ArchivingJob job = null;

            this.m_planId = jobPlan.Id;
            this.m_jobId = jobPlan.JobId;

            m_jobName = ResourceString.Get("TEXT_48");
            m_startTime = DateTime.Now;
            m_finishTime = DateTime.Now;
            m_status = Result.notFinished;

            if (Globals.ThisAddIn.Config.GetArchivingJob(m_jobId, out job))
            {
                m_jobName = job.Name;
            }
        }

        /// <summary>
        /// Blank report for Load to fill; values absent from the registry keep these defaults.
        /// </summary>
        public JobReport()
        {
            this.m_planId = 0;
            this.m_jobId = 0;

            m_jobName = ResourceString.Get("TEXT_48");
            m_startTime = DateTime.Now;
            m_finishTime = DateTime.Now;
            m_status = Result.notFinished;
        }

        private void AddReportItem(JobReportItem.JobReportItemType type, string text)
        {
            // Items are numbered from 1 in the order they are added, so the third item gets index
            // 3; the index also becomes the registry value name in Save.
            Add(new JobReportItem(this.Count + 1, type, text));
        }

        public void AddInfo(string text)
        {
            this.AddReportItem(JobReportItem.JobReportItemType.information, text);
        }

        public void AddInfo(string text, object arg)
        {
            // The text is a composite format string: AddInfo("{0} done", 5) gives "5 done".
            StringBuilder str = new StringBuilder();
            str = str.AppendFormat(text, arg);
            this.AddReportItem(JobReportItem.JobReportItemType.information, str.ToString());
        }

        public void AddError(string text)
        {
            this.AddReportItem(JobReportItem.JobReportItemType.error, text);
        }

        public void AddError(string text, object arg)
        {
            StringBuilder str = new StringBuilder();
            str = str.AppendFormat(text, arg);
            this.AddReportItem(JobReportItem.JobReportItemType.error, str.ToString());
        }

        public void AddError(string text, object arg1, object arg2)
        {
            StringBuilder str = new StringBuilder();
            str = str.AppendFormat(text, arg1, arg2);
            this.AddReportItem(JobReportItem.JobReportItemType.error, str.ToString());
        }

        public void AddError(string text, object arg1, object arg2, object arg3)
        {
            StringBuilder str = new StringBuilder();
            str = str.AppendFormat(text, arg1, arg2, arg3);
            this.AddReportItem(JobReportItem.JobReportItemType.error, str.ToString());
        }

        public void AddFailure(string text)
        {
            this.AddReportItem(JobReportItem.JobReportItemType.failure, text);
        }

        public void AddFailure(string text, object arg)
        {
            StringBuilder str = new StringBuilder();
            str = str.AppendFormat(text, arg);
            this.AddReportItem(JobReportItem.JobReportItemType.failure, str.ToString());
        }

        public void SetFinished(DateTime startTime, bool failure)
        {
            // startTime replaces the construction time, so the registry id built from it matches
            // the start of the run.
            m_startTime = startTime;
            m_finishTime = DateTime.Now;

            // The failure flag wins over the items: the status is finishedByFailure even when
            // every item is information.
            if (failure)
            {
                m_status = Result.finishedByFailure;
                return;
            }

            bool errors = false;

            // Otherwise one error or failure item is enough: items information, error, information
            // give finishedWithErrors, and the loop stops after the second item.
            for (int i = 0; i < this.Count && !errors; i++)
            {
                errors = this[i].Type == JobReportItem.JobReportItemType.failure || this[i].Type == JobReportItem.JobReportItemType.error;
            }

            m_status = errors ? Result.finishedWithErrors : Result.finishedSuccessfully;
        }

        /// <summary>
        /// Text of a report status, as the report history and the report mail show it.
        /// </summary>
        public static string StatusText(Result status)
        {
            switch (status)
            {
                case Result.finishedSuccessfully:
                    return ResourceString.Get("TEXT_67");
                case Result.finishedWithErrors:
                    return ResourceString.Get("TEXT_68");
                case Result.finishedByFailure:
                    return ResourceString.Get("TEXT_69");
                default:
                    return ResourceString.Get("TEXT_66");
            }
        }

        /// <summary>
        /// Text of a report item type, as the report history and the report mail show it.
        /// </summary>
        public static string ItemTypeText(JobReportItem.JobReportItemType type)
        {
            switch (type)
            {
                case JobReportItem.JobReportItemType.information:
                    return ResourceString.Get("TEXT_70");
                case JobReportItem.JobReportItemType.error:
                    return ResourceString.Get("TEXT_71");
                case JobReportItem.JobReportItemType.failure:
                    return ResourceString.Get("TEXT_72");
                default:
                    return "";
            }
        }

        /// <summary>
        /// The report as plain text for the report mail: job, times and status, then one line per
        /// item in index order.
        /// </summary>
        public string ToText()
        {
            StringBuilder str = new StringBuilder();

            str.AppendFormat(ResourceString.Get("TEXT_36"), m_jobName);
            str.AppendLine();
            str.AppendFormat(ResourceString.Get("TEXT_37"), m_startTime, m_finishTime);
            str.AppendLine();
            str.AppendFormat(ResourceString.Get("TEXT_73"), StatusText(m_status));
            str.AppendLine();
            str.AppendLine();

            foreach (JobReportItem item in this.OrderBy(i => i.Index))
            {
                str.AppendLine(ItemTypeText(item.Type) + ": " + item.Text);
            }

            return str.ToString();
        }

        public string Save()
        {
            RegistryKey reportKey = null;
            string registryId = null;

            RegConfig.OpenArchivingManagerKey(out reportKey, "Reports", true);

            if (reportKey != null)
            {
                // Start time as year, month, day, hour, minute and second, each zero-padded to a
                // fixed width, so hour 9 and minute 5 add "0905". With fixed widths the string
                // order of ids follows time order, which the sorted history relies on.
                registryId = m_startTime.Year.ToString("0000") + m_startTime.Month.ToString("00") + m_startTime.Day.ToString("00") + m_startTime.Hour.ToString("00") + m_startTime.Minute.ToString("00") + m_startTime.Second.ToString("00");

                RegistryKey jobKey = reportKey.OpenSubKey(registryId);

                // A report with the same id, one started in the same second, is removed with its
                // Log subkey before this one is written.
                if (jobKey != null)
                {
                    jobKey.Close();
                    reportKey.DeleteSubKeyTree(registryId);
                }

                // Each step opens the next level and closes the previous one, so only the
                // innermost key stays open and is closed at the end.
                jobKey = reportKey.CreateSubKey(registryId);
                reportKey.Close();
                reportKey = jobKey;

                reportKey.SetValue("JobName", this.m_jobName, RegistryValueKind.String);
                reportKey.SetValue("JobId", this.m_jobId, RegistryValueKind.DWord);
                reportKey.SetValue("PlanId", this.m_planId, RegistryValueKind.DWord);
                // Times are stored as ticks and rebuilt with new DateTime(ticks) in Load.
                reportKey.SetValue("StartTime", this.m_startTime.Ticks, RegistryValueKind.QWord);
                reportKey.SetValue("FinishTime", this.m_finishTime.Ticks, RegistryValueKind.QWord);
                reportKey.SetValue("Status", this.m_status, RegistryValueKind.DWord);

                jobKey = reportKey.CreateSubKey("Log");
                reportKey.Close();
                reportKey = jobKey;

                foreach (JobReportItem item in this)
                {
                    // Each log entry is named by the item's index and holds the type number and
                    // the text, separated by a colon.
                    string strValue = ((int)item.Type).ToString() + ":" + item.Text;

                    reportKey.SetValue(item.Index.ToString(), strValue, RegistryValueKind.String);
                }

                reportKey.Close();
            }

            return registryId;
        }

        public void Delete()
        {
            RegistryKey reportKey = null;
            string registryId = null;

            RegConfig.OpenArchivingManagerKey(out reportKey, "Reports", true);

            if (reportKey != null)
            {
                // Must give the same id as Save, so this relies on m_startTime being unchanged
                // since the report was saved.
                registryId = m_startTime.Year.ToString("0000") + m_startTime.Month.ToString("00") + m_startTime.Day.ToString("00") + m_startTime.Hour.ToString("00") + m_startTime.Minute.ToString("00") + m_startTime.Second.ToString("00");

                RegistryKey jobKey = reportKey.OpenSubKey(registryId);

                if (jobKey != null)
                {
                    jobKey.Close();
                    reportKey.DeleteSubKeyTree(registryId);
                }

                reportKey.Close();
            }
        }

        public bool Load(ref RegistryKey parentKey, string registryId)
        {
            RegistryKey subKey;
            bool found = false;
            object keyValue;

            if ((subKey = parentKey.OpenSubKey(registryId)) != null)
            {
                if ((keyValue = subKey.GetValue("JobName")) != null)
                {
                    m_jobName = keyValue.ToString();
                }
                if ((keyValue = subKey.GetValue("PlanId")) != null)
                {
                    // Values come back as registry objects and go through ToString and Convert, so
                    // a DWord or QWord value converts just like a string of digits.
                    m_planId = Convert.ToUInt32(keyValue.ToString());
                }
                if ((keyValue = subKey.GetValue("JobId")) != null)
                {
                    m_jobId = Convert.ToUInt32(keyValue.ToString());
                }
                if ((keyValue = subKey.GetValue("StartTime")) != null)
                {
                    m_startTime = new DateTime(Convert.ToInt64(keyValue.ToString()));
                }
                if ((keyValue = subKey.GetValue("FinishTime")) != null)
                {
                    m_finishTime = new DateTime(Convert.ToInt64(keyValue.ToString()));
                }
                if ((keyValue = subKey.GetValue("Status")) != null)
                {
                    m_status = (Result)Convert.ToUInt32(keyValue.ToString());
                }

                // A report without a Log subkey still loads, with no items.
                RegistryKey logKey = subKey.OpenSubKey("Log");

                if (logKey != null)
                {
                    string[] valueNames = logKey.GetValueNames();

                    // Value names come in registry order, not index order, so the items here need
                    // not be sorted by Index; ToText sorts them.
                    foreach (string valueName in valueNames)
                    {
                        string itemValue = null;
                        string itemType, itemText;

                        if ((keyValue = logKey.GetValue(valueName)) != null)
                        {
                            itemValue = keyValue.ToString();

                            // Only the first colon separates type from text, so "2:a:b" gives type
                            // 2 and text "a:b".
                            itemType = itemValue.Substring(0, itemValue.IndexOf(':'));
                            itemText = itemValue.Substring(itemValue.IndexOf(':') + 1);

                            Add(new JobReportItem(Convert.ToInt32(valueName), (JobReportItem.JobReportItemType)(Convert.ToInt32(itemType)), itemText));
                        }
                    }
                    logKey.Close();
                }

                subKey.Close();

                // found is true once the subkey exists, even when some values were missing.
                found = true;
            }

            return found;
        }
    }
}
