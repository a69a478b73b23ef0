/*
 * Fills the two list views of the jobs and plans page from the add-in configuration and refills
 * them after each edit. Each row's Tag holds its job or plan object, which the edit and delete
 * handlers read back from the first selected row. Job changes refill both lists, because every
 * plan row shows the name of its job. Plan changes refill only the plan list.
 */
using System;
using System.Windows.Forms;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Jobs and plans page: the archiving jobs and the plans that run them.
    /// </summary>
    public partial class ConfigDlg
    {
        private void FillJobs()
        {
            // Clearing first means repeated calls never duplicate rows. Only jobs whose Valid is
            // set get a row, showing the name, the sort store and the archiving store.
            lvJobs.Items.Clear();

            foreach (ArchivingJob job in Globals.ThisAddIn.Config.ArchivingJobs)
            {
                if (job.Valid)
                {
                    ListViewItem item = new ListViewItem(job.Name);
                    item.SubItems.Add(StoreName(job.SortStoreId));
                    item.SubItems.Add(StoreName(job.ArchivingStoreId));
                    // The edit and delete handlers read the job back from Tag, so every row must
                    // carry its object.
                    item.Tag = job;
                    lvJobs.Items.Add(item);
                }
            }
        }

        private void FillPlans()
        {
            lvPlans.Items.Clear();

            foreach (JobPlan plan in Globals.ThisAddIn.Config.JobPlans)
            {
                if (plan.Valid)
                {
                    ArchivingJob job = null;
                    string status = "";

                    // The first column falls back to the TEXT_48 text when GetArchivingJob finds
                    // no job for plan.JobId.
                    ListViewItem item = new ListViewItem(Globals.ThisAddIn.Config.GetArchivingJob(plan.JobId, out job) ? job.Name : ResourceString.Get("TEXT_48"));
                    // "g" is the general pattern of short date and short time in the current
                    // culture.
                    item.SubItems.Add(plan.PlannedTo.ToString("g"));
                    // The period column stays empty unless the plan repeats and has a period.
                    item.SubItems.Add(plan.IsRepeatable && plan.RepeatPeriod != null ? plan.RepeatPeriod.ToString() : "");

                    // The manager's live state takes precedence. A queued or running plan shows
                    // that state, and any other plan shows TEXT_35 when inactive and nothing
                    // otherwise.
                    switch (Globals.ThisAddIn.ArchivingManager.GetPlanStatus(plan.Id))
                    {
                        case RunningJob.Status.Queued:
                            status = ResourceString.Get("TEXT_64");
                            break;
                        case RunningJob.Status.Running:
                            status = ResourceString.Get("TEXT_65");
                            break;
                        default:
                            if (!plan.IsActive)
                                status = ResourceString.Get("TEXT_35");
                            break;
                    }
                    item.SubItems.Add(status);
                    item.Tag = plan;
                    lvPlans.Items.Add(item);
                }
            }
        }

        private void btnNewJob_Click(object sender, EventArgs e)
        {
            // The dialog adds the new job to the configuration itself
            ArchivingJobDlg dlg = new ArchivingJobDlg();
            dlg.ShowDialog();

            // Both lists are refilled whether the dialog was saved or cancelled, since the result
            // of ShowDialog is not checked.
            FillJobs();
            FillPlans();
        }

        private void btnEditJob_Click(object sender, EventArgs e)
        {
            if (lvJobs.SelectedItems.Count > 0)
            {
                ArchivingJobDlg dlg = new ArchivingJobDlg();
                // Only the first selected row is edited, even when several are selected.
                dlg.Job = lvJobs.SelectedItems[0].Tag as ArchivingJob;
                dlg.ShowDialog();

                FillJobs();
                FillPlans();
            }
        }

        private void btnDeleteJob_Click(object sender, EventArgs e)
        {
            if (lvJobs.SelectedItems.Count > 0)
            {
                (lvJobs.SelectedItems[0].Tag as ArchivingJob).SetDeleted();

                FillJobs();
                // Plans are refilled too, so that plan rows pointing at this job are shown again.
                FillPlans();
            }
        }

        private void btnNewPlan_Click(object sender, EventArgs e)
        {
            // A saved new plan is already added to the configuration by the dialog
            JobPlanDlg dlg = new JobPlanDlg();
            dlg.ShowDialog();

            FillPlans();
        }

        private void btnEditPlan_Click(object sender, EventArgs e)
        {
            if (lvPlans.SelectedItems.Count > 0)
            {
                JobPlanDlg dlg = new JobPlanDlg(lvPlans.SelectedItems[0].Tag as JobPlan);
                dlg.ShowDialog();

                FillPlans();
            }
        }

        private void btnDeletePlan_Click(object sender, EventArgs e)
        {
            if (lvPlans.SelectedItems.Count > 0)
            {
                JobPlan plan = lvPlans.SelectedItems[0].Tag as JobPlan;

                // A queued or running plan is still used by the archiving manager
                if (plan.Locked)
                {
                    MessageBox.Show("TEXT_90", "TEXT_26", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Only an unlocked plan is marked deleted, and the refill then redraws the
                    // list.
                    plan.SetDeleted();
                    FillPlans();
                }
            }
        }
    }
}
