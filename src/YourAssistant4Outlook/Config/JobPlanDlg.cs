/*
 * Lets the user create or edit a scheduled archiving plan: which archiving job it runs, when it
 * first runs, whether and how often it repeats, and which message, conversation, task and category
 * filters apply. Load fills the controls from the plan given to the constructor, or from defaults
 * when there is none. Each value-changed handler reruns CanSave, which enables the save button and
 * shows the first failing rule in the status bar. Save writes the controls back into the plan,
 * creating one through the config if needed, and marks it modified. Any other way of closing
 * clears the plan and job, so callers read null from JobPlan and ArchivingJob.
 */
#pragma warning disable 1591
namespace YourAssistant4Outlook.Config
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Form to set job plan properties.
    /// </summary>
    public partial class JobPlanDlg : Form
    {
        /// <summary>
        /// Job plan being edited.
        /// </summary>
        private JobPlan m_plan;
        /// <summary>
        /// Associated job.
        /// </summary>
        private ArchivingJob m_job;
        /// <summary>
        /// Categories picked in the selector; written to the plan on save.
        /// </summary>
        private string[] m_excludedCategories;

        /// <summary>
        /// Gets selected job plan.
        /// </summary>
        public JobPlan JobPlan { get { return m_plan; } }
        /// <summary>
        /// Gets associated job.
        /// </summary>
        public ArchivingJob ArchivingJob { get { return m_job; } }

        /// <summary>
        /// Constructor to create new job plan.
        /// </summary>
        public JobPlanDlg()
        {
            InitializeComponent();
            // With a null plan, Load shows defaults and save creates a new plan through the
            // config.
            m_plan = null;
        }

        /// <summary>
        /// Constructor to create dialog for existing plan.
        /// </summary>
        /// <param name="jobPlan">Job plan to show.</param>
        public JobPlanDlg(JobPlan jobPlan)
        {
            InitializeComponent();
            m_plan = jobPlan;
            // m_job is looked up by the plan's JobId. If no job is set, Load still reads the
            // plan's flags and filters, but uses the new-plan defaults for the run time and the
            // repeat settings.
            if (m_plan != null)
                Globals.ThisAddIn.Config.GetArchivingJob(m_plan.JobId, out m_job);
        }

        private void JobPlanDlg_Load(object sender, EventArgs e)
        {
            // Load jobs into combo
            // First entry must be '--- none ---'
            // On successfull close this item will be ignored
            cbJob.Items.Add(ResourceString.Get("TEXT_81"));
            // Only valid jobs are listed, so a plan whose job is not valid finds no match below
            // and the combo stays unselected, which CanSave reports as no job chosen.
            foreach (ArchivingJob job in Globals.ThisAddIn.Config.ArchivingJobs)
            {
                if (job.Valid)
                    cbJob.Items.Add(job.Name);
            }

            if (m_plan != null && m_job != null)
            {
                // The loop does not stop at the first match, so if two jobs share a name the last
                // one is selected. Setting SelectedIndex fires cbJob_SelectedIndexChanged, which
                // reloads m_job by name.
                for (int idx = 0; idx < cbJob.Items.Count; idx++)
                {
                    if (cbJob.Items[idx].ToString() == m_job.Name)
                        cbJob.SelectedIndex = idx;
                }
            }
            else
                cbJob.SelectedIndex = 0;

            // Set default execution time if new plan
            if (m_plan == null || m_job == null)
            {
                DateTime now = DateTime.Now;
                // The default is midnight at the start of the next day, e.g. a time of 15:40 today
                // becomes 00:00 tomorrow. That is always later than now, so the time check in
                // CanSave passes.
                dtpExecTime.Value = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                dtpExecTime.Value = dtpExecTime.Value.AddDays(1);
            }
            else
                dtpExecTime.Value = m_plan.PlannedTo;

            // Set periodic properties
            if (m_plan == null || m_job == null)
            {
                cbPeriodic.Checked = true;
                // A new plan repeats every 14 days by default. The unit index is the enum value
                // cast to int, so the combo items must stay in RepeatableUnit order.
                udValue.Value = 14;
                cbUnit.SelectedIndex = (int)RepeatableUnit.unitDays;
            }
            else
            {
                // The repeat value and unit are loaded even when repeating is off, so switching it
                // on shows the stored period. A plan made without repeat in this session has none.
                cbPeriodic.Checked = m_plan.IsRepeatable;
                if (m_plan.RepeatPeriod != null)
                {
                    udValue.Value = m_plan.RepeatPeriod.Value;
                    cbUnit.SelectedIndex = (int)m_plan.RepeatPeriod.Unit;
                }
            }

            if (m_plan != null)
            {
                cbSuspended.Checked = !m_plan.IsActive;
                cbSendEmail.Checked = m_plan.SendEmail;
            }
            else
            {
                cbSuspended.Checked = false;
                cbSendEmail.Checked = false;
            }

            if (m_plan != null)
            {
                // A stored period whose Hours is zero counts as unset, so the checkbox stays off
                // and the value and unit controls keep their designer defaults.
                cbArchiveMessagesOlderThan.Checked = m_plan.MessagesOlderPeriod != null && m_plan.MessagesOlderPeriod.Hours != 0;
                if (cbArchiveMessagesOlderThan.Checked)
                {
                    udArchiveMessagesOlderThan.Value = m_plan.MessagesOlderPeriod.Value;
                    cbArchiveMessagesOlderThanUnit.SelectedIndex = (int)m_plan.MessagesOlderPeriod.Unit;
                }
                cbArchiveConversationOlderThan.Checked = m_plan.ConversationsOlderPeriod != null && m_plan.ConversationsOlderPeriod.Hours != 0;
                if (cbArchiveConversationOlderThan.Checked)
                {
                    udArchiveConversationOlderThan.Value = m_plan.ConversationsOlderPeriod.Value;
                    cbArchiveConversationOlderThanUnit.SelectedIndex = (int)m_plan.ConversationsOlderPeriod.Unit;
                }
                cbArchiveUnread.Checked = m_plan.ArchiveUnread;
            }
            if (m_plan != null)
            {
                cbArchiveTasks.Checked = m_plan.ArchiveTasks;
                cbArchiveTasksOnlyOverdue.Checked = m_plan.ArchiveTasksOnlyOverdue;
            }

            // Exclude categories
            if (m_plan != null)
                m_excludedCategories = m_plan.ExcludedCategories;
            // The checkbox is ticked whenever the plan holds a category array, even an empty one.
            if ((m_plan != null) && (m_plan.ExcludedCategories != null))
                cbExcludeCategories.Checked = true;

            // Tag must be non-null because FormClosed calls ToString on it. It only becomes "OK"
            // in btnSave_Click.
            btnSave.Tag = string.Empty;
            btnSave.Enabled = CanSave();
        }

        private void JobPlanDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close other than through save, such as the title-bar button or Cancel, discards
            // the result. Edits to an existing plan are only applied in btnSave_Click, so that
            // plan is left untouched.
            if (btnSave.Tag.ToString() != "OK")
            {
                m_plan = null;
                m_job = null;
            }
        }

        // Check if all properties are correct.
        private bool CanSave()
        {
            // Works in two passes: first it decides canSave, then it picks the status message for
            // the first failing rule, checked in the same order. For example, a repeat value of 0
            // shows TEXT_82 even if the job is also missing.
            bool canSave = false;
            DateTime now = DateTime.Now;
            bool zeroMsgPeriod = false;
            bool zeroConPeroid = false;
            bool invalidPeriod = false;

            // Check all properties
            canSave = (udValue.Value != 0) && (cbUnit.SelectedIndex >= 0) && (cbJob.SelectedIndex > 0);
            if (canSave)
                canSave = dtpExecTime.Value > now;
            if (canSave)
            {
                if (!cbArchiveConversationOlderThan.Checked && !cbArchiveMessagesOlderThan.Checked)
                    canSave = false;
                else
                {
                    // At least one age filter must be on. Each one that is on must give a nonzero
                    // Hours, and when both are on, the message age must not be shorter than the
                    // conversation age. For example, message Hours 24 against conversation Hours
                    // 48 is rejected with TEXT_89.
                    PeriodRange msgPeriod = null;
                    PeriodRange conPeriod = null;
                    if (cbArchiveMessagesOlderThan.Checked)
                    {
                        msgPeriod = new PeriodRange((uint)udArchiveMessagesOlderThan.Value, (RepeatableUnit)cbArchiveMessagesOlderThanUnit.SelectedIndex);
                        zeroMsgPeriod = msgPeriod.Hours == 0;
                    }
                    if (cbArchiveConversationOlderThan.Checked)
                    {
                        conPeriod = new PeriodRange((uint)udArchiveConversationOlderThan.Value, (RepeatableUnit)cbArchiveConversationOlderThanUnit.SelectedIndex);
                        zeroConPeroid = conPeriod.Hours == 0;
                    }

                    if (zeroMsgPeriod || zeroConPeroid)
                        canSave = false;
                    else if (msgPeriod != null && conPeriod != null && msgPeriod.Hours < conPeriod.Hours)
                    {
                        canSave = false;
                        invalidPeriod = true;
                    }
                }
            }

            // Check, which condition is not met
            if (udValue.Value == 0)
                status.Text = ResourceString.Get("TEXT_82");
            else if (cbUnit.SelectedIndex < 0)
                status.Text = ResourceString.Get("TEXT_83");
            else if (cbJob.SelectedIndex <= 0)
                status.Text = ResourceString.Get("TEXT_84");
            else if (dtpExecTime.Value <= now)
                status.Text = ResourceString.Get("TEXT_85");
            else if (!cbArchiveConversationOlderThan.Checked && !cbArchiveMessagesOlderThan.Checked)
                status.Text = ResourceString.Get("TEXT_86");
            else if (zeroMsgPeriod)
                status.Text = ResourceString.Get("TEXT_87");
            else if (zeroConPeroid)
                status.Text = ResourceString.Get("TEXT_88");
            else if (invalidPeriod)
                status.Text = ResourceString.Get("TEXT_89");

            // Check if job plan is locked
            if (canSave)
            {
                // The lock check runs last and replaces any message set above, so a locked plan
                // can never be saved whatever the other values are.
                if ((m_plan != null) && (m_plan.Locked))
                {
                    canSave = false;
                    status.Text = ResourceString.Get("TEXT_90");
                }
            }

            if (canSave)
                status.Text = ResourceString.Get("TEXT_63");

            return canSave;
        }

        private void udValue_ValueChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void cbPeriodic_CheckedChanged(object sender, EventArgs e)
        {
            udValue.Visible = cbUnit.Visible = cbPeriodic.Checked;
        }

        private void cbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void cbJob_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
            // Choosing the none entry leaves m_job as it was. CanSave still blocks saving, so that
            // stale job is never written.
            if (cbJob.SelectedIndex > 0)
            {
                string name = cbJob.Items[cbJob.SelectedIndex] as string;
                Globals.ThisAddIn.Config.GetArchivingJob(name, out m_job);
            }
        }

        /// <summary>
        /// The plan and job are also cleared here, before Close raises FormClosed, which would
        /// clear them anyway.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clear data
            m_plan = null;
            m_job = null;

            Close();
        }

        /// <summary>
        /// Save is only reachable when CanSave passed, so a job is selected and m_job is set.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Ok - create/update job plan
            if (m_plan == null)
                m_plan = Globals.ThisAddIn.Config.AddJobPlan(m_job.Id, dtpExecTime.Value, !cbSuspended.Checked);
            else
            {
                // An existing plan is changed in place, so the caller's object sees the new values
                // directly.
                m_plan.JobId = m_job.Id;
                m_plan.PlannedTo = dtpExecTime.Value;
                m_plan.IsActive = !cbSuspended.Checked;
            }

            // Turning repeating off resets the plan's repeat setting rather than leaving the old
            // period stored.
            if (cbPeriodic.Checked)
                m_plan.SetRepeatable((uint)udValue.Value, (RepeatableUnit)cbUnit.SelectedIndex);
            else
                m_plan.ResetRepeatable();

            m_plan.SendEmail = cbSendEmail.Checked;
            m_plan.ArchiveUnread = cbArchiveUnread.Checked;

            // Each age filter is rebuilt from its value and unit index, or set to null when
            // unchecked. The index-to-RepeatableUnit cast relies on the combo items being in enum
            // order.
            if (cbArchiveMessagesOlderThan.Checked)
                m_plan.MessagesOlderPeriod = new PeriodRange((uint)udArchiveMessagesOlderThan.Value, (RepeatableUnit)cbArchiveMessagesOlderThanUnit.SelectedIndex);
            else
                m_plan.MessagesOlderPeriod = null;
            if (cbArchiveConversationOlderThan.Checked)
                m_plan.ConversationsOlderPeriod = new PeriodRange((uint)udArchiveConversationOlderThan.Value, (RepeatableUnit)cbArchiveConversationOlderThanUnit.SelectedIndex);
            else
                m_plan.ConversationsOlderPeriod = null;

            m_plan.ArchiveTasks = cbArchiveTasks.Checked;
            // The overdue-only flag is saved as it stands, even while its checkbox is hidden
            // because task archiving is off.
            m_plan.ArchiveTasksOnlyOverdue = cbArchiveTasksOnlyOverdue.Checked;
            // Unticking the checkbox saves null, although the picked list stays in
            // m_excludedCategories until the dialog closes.
            m_plan.ExcludedCategories = cbExcludeCategories.Checked ? m_excludedCategories : null;

            // The plan is marked modified only after every field has been written.
            m_plan.SetModified();

            // Tag must be "OK" before Close, so that FormClosed keeps m_plan and m_job.
            btnSave.Tag = "OK";
            Close();
        }

        private void dtpExecTime_ValueChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void dtpExecTime_ValueChanged_1(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        /// <summary>
        /// This handler is the one wired to the repeat checkbox. It hides the repeat value and unit
        /// when repeating is off, though CanSave still checks them.
        /// </summary>
        private void cbPeriodic_CheckedChanged_1(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
            udValue.Visible = cbUnit.Visible = cbPeriodic.Checked;
        }

        private void cbArchiveMessagesOlderThan_CheckedChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
            // The value and unit controls are shown only while their age filter is on. Unchecked
            // filters are ignored by CanSave and saved as null.
            udArchiveMessagesOlderThan.Visible = cbArchiveMessagesOlderThanUnit.Visible = cbArchiveMessagesOlderThan.Checked;
        }

        private void cbArchiveConversationOlderThan_CheckedChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
            udArchiveConversationOlderThan.Visible = cbArchiveConversationOlderThanUnit.Visible = cbArchiveConversationOlderThan.Checked;
        }

        private void udArchiveMessagesOlderThan_ValueChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void cbArchiveMessagesOlderThanUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void cbArchiveConversationOlderThanUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void udArchiveConversationOlderThan_ValueChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        /// <summary>
        /// Only changes visibility. It does not affect whether the plan can be saved.
        /// </summary>
        private void cbArchiveTasks_CheckedChanged(object sender, EventArgs e)
        {
            cbArchiveTasksOnlyOverdue.Visible = cbArchiveTasks.Checked;
        }

        private void cbExcludeCategories_CheckedChanged(object sender, EventArgs e)
        {
            // The category picker can only be opened while exclusion is ticked.
            btnCategories.Enabled = cbExcludeCategories.Checked;
        }

        private void btnCategories_Click(object sender, EventArgs e)
        {
            using (SelectCategoryDlg dlg = new SelectCategoryDlg())
            {
                // The selector is pre-filled with the categories picked so far, which may be null.
                dlg.CheckedCategories = m_excludedCategories;
                dlg.ShowDialog();
                // The pick is kept in the dialog until save, so it works for a new plan as well.
                if (!dlg.Canceled)
                    m_excludedCategories = dlg.CheckedCategories;
            }
        }
    }
}
#pragma warning restore 1591
