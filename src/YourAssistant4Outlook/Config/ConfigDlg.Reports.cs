using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Reports page: the saved archiving reports, the live reports of queued and running plans,
    /// and the number of reports to keep.
    /// </summary>
    public partial class ConfigDlg
    {
        private void LoadReports()
        {
            // Absent or 0 means 10, as the archiving manager reads it
            uint maxHistoryReports = 10;

            if (!RegConfig.GetConfigProperty("ArchivingManager", "MaxHistoryReports", ref maxHistoryReports) || maxHistoryReports == 0)
                maxHistoryReports = 10;

            udMaxHistoryReports.Value = Math.Max(udMaxHistoryReports.Minimum, Math.Min(udMaxHistoryReports.Maximum, maxHistoryReports));

            FillReports();
        }

        private void SaveReportSettings()
        {
            RegConfig.SaveConfigProperty("ArchivingManager", "MaxHistoryReports", (uint)udMaxHistoryReports.Value);
        }

        private void FillReports()
        {
            lvReports.Items.Clear();
            lvReportItems.Items.Clear();

            // The saved reports, oldest first
            foreach (KeyValuePair<string, JobReport> report in Globals.ThisAddIn.ArchivingManager.Reports)
            {
                AddReport(report.Value);
            }

            // Then the reports of the plans in the queue that have started
            foreach (JobPlan plan in Globals.ThisAddIn.Config.JobPlans)
            {
                JobReport report = null;

                if (plan.Valid && Globals.ThisAddIn.ArchivingManager.GetPlanReport(plan.Id, out report))
                    AddReport(report);
            }
        }

        private void AddReport(JobReport report)
        {
            ListViewItem item = new ListViewItem(report.JobName);
            item.SubItems.Add(report.StartTime.ToString());
            item.SubItems.Add(report.Status != JobReport.Result.notFinished ? report.FinishTime.ToString() : "");
            item.SubItems.Add(JobReport.StatusText(report.Status));
            item.Tag = report;
            lvReports.Items.Add(item);
        }

        private void lvReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            lvReportItems.Items.Clear();

            if (lvReports.SelectedItems.Count > 0)
            {
                JobReport report = lvReports.SelectedItems[0].Tag as JobReport;

                // A loaded report holds its items in registry order; a running one still grows,
                // so a copy is shown
                foreach (JobReportItem reportItem in report.ToArray().OrderBy(i => i.Index))
                {
                    ListViewItem item = new ListViewItem(JobReport.ItemTypeText(reportItem.Type));
                    item.SubItems.Add(reportItem.Text);
                    lvReportItems.Items.Add(item);
                }
            }
        }
    }
}
