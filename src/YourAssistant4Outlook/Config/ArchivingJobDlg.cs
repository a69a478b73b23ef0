using System;
using System.Windows.Forms;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook.Config
{
    public partial class ArchivingJobDlg : Form
    {
        /// <summary>
        /// Input/Output
        /// </summary>
        private ArchivingJob m_job;

        /// <summary>
        /// The dialog's input and output. Set it before showing to edit an existing job and leave
        /// it null to create one. After the dialog closes it is null if Cancel was pressed,
        /// otherwise it is the saved job.
        /// </summary>
        public ArchivingJob Job
        {
            get
            {
                return m_job;
            }
            set
            {
                m_job = value;
            }
        }

        MessageStores m_sortStores;

        MessageStores m_archiveStores;

        SelectFolderDlg m_selectFolderDlg;

        /// <summary>
        /// The folder selection dialog is created once per job dialog, so paths checked in it
        /// survive between clicks on the mapping button and reach btnSave_Click.
        /// </summary>
        public ArchivingJobDlg()
        {
            InitializeComponent();
            m_job = null;
            m_sortStores = null;
            m_archiveStores = null;
            m_selectFolderDlg = new SelectFolderDlg();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Check the box selections to see which stores were chosen
            ConfigDlg.DisplayMessageStoreInfo sortStoreInfo = cbSortStore.Items[cbSortStore.SelectedIndex] as ConfigDlg.DisplayMessageStoreInfo;
            // Index 0 in both combo boxes is a text prompt, not a store, so "as" yields null there
            // and the save is skipped. With SelectedIndex of -1 the indexer throws, so this relies
            // on the save button being enabled only when CanSave passed.
            ConfigDlg.DisplayMessageStoreInfo archiveStoreInfo = cbArchiveStore.Items[cbArchiveStore.SelectedIndex] as ConfigDlg.DisplayMessageStoreInfo;

            if (sortStoreInfo != null && archiveStoreInfo != null)
            {
                // Add a new ArchivingJob if needed
                if (m_job == null)
                {
                    // For a new job the store ids are passed to the config when it is created, and
                    // they are written again below together with the other fields.
                    m_job = Globals.ThisAddIn.Config.AddArchivingJob(sortStoreInfo.Id, archiveStoreInfo.Id);
                }

                // Now that we've added a new ArchivingJob, reloade the ArchivingJob record again if it's valid
                if (m_job != null)
                {
                    m_job.Name = tbJobName.Text;
                    m_job.ArchiveAllFolders = rbDefaultMapping.Checked;

                    if (!m_job.ArchiveAllFolders)
                    {
                        // Editing a job with a custom mapping first loads its folders into the
                        // folder dialog, so the checked paths replace the job's folder list.
                        m_job.ArchiveFolders.Clear();
                        foreach (string strPath in m_selectFolderDlg.CheckedPaths)
                        {
                            m_job.ArchiveFolders.Add(strPath);
                        }
                    }
                    m_job.ArchivingStoreId = archiveStoreInfo.Id;
                    m_job.SortStoreId = sortStoreInfo.Id;
                    m_job.SetModified();
                }
                // When either selection is not a store the dialog stays open and nothing is saved.
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_job = null;
            this.Close();
        }

        private void ArchivingJobDlg_Load(object sender, EventArgs e)
        {

            //
            // Load the sorting stores into the combo box
            //
            Globals.ThisAddIn.Db.GetMessageStores(SortMessageStoreType.mstSorting, out m_sortStores);
            // This placeholder is index 0. CanSave and the store lookups depend on real stores
            // starting at index 1.
            cbSortStore.Items.Add(ResourceString.Get("TEXT_55"));
            foreach (MessageStoreInfo mi in m_sortStores)
            {
                cbSortStore.Items.Add(new ConfigDlg.DisplayMessageStoreInfo(mi));
            }

            //
            // Now the archiving stores
            //
            Globals.ThisAddIn.Db.GetMessageStores(SortMessageStoreType.mstArchiving, out m_archiveStores);
            cbArchiveStore.Items.Add(ResourceString.Get("TEXT_55"));
            foreach (MessageStoreInfo mi in m_archiveStores)
            {
                cbArchiveStore.Items.Add(new ConfigDlg.DisplayMessageStoreInfo(mi));
            }
            

            //
            // Now populate the form based on whether the user is defining a new ArchivingJob, or an old one
            //
            if (m_job == null)
            {
                // New job, we will fill out the dialog box with the default values
                tbJobName.Text = ResourceString.Get("TEXT_56");

                // Selecting the placeholder forces a choice, because CanSave requires index > 0 in
                // both boxes.
                cbSortStore.SelectedIndex = 0;
                cbArchiveStore.SelectedIndex = 0;
                rbDefaultMapping.Checked = true;
                rbCustomMapping.Checked = false;
                btnDefineMapping.Enabled = false;

                // The default name is selected so typing replaces it. CanSave also requires
                // tbJobName.Modified, so an untouched default name can never be saved.
                tbJobName.SelectionStart = 0;
                tbJobName.SelectionLength = tbJobName.TextLength;
                tbJobName.Focus();
            }
            else
            {
                //
                //  Existing job
                //
                tbJobName.Text = m_job.Name;
                rbDefaultMapping.Checked = m_job.ArchiveAllFolders;
                rbCustomMapping.Checked = !m_job.ArchiveAllFolders;

                // Set the correct sorting store as the default selection
                for (int i = 0; i < cbSortStore.Items.Count; i++)
                {
                    // The check skips the placeholder string at index 0. If no store matches the
                    // saved id, the selection stays unset and CanSave reports the missing store.
                    if (cbSortStore.Items[i] is ConfigDlg.DisplayMessageStoreInfo)
                    {
                        ConfigDlg.DisplayMessageStoreInfo si = cbSortStore.Items[i] as ConfigDlg.DisplayMessageStoreInfo;
                        if (si.Id == m_job.SortStoreId)
                        {
                            cbSortStore.SelectedIndex = i;
                        }
                    }
                }

                // Set the correct archiving store as the default one
                for (int i = 0; i < cbArchiveStore.Items.Count; i++)
                {
                    if (cbArchiveStore.Items[i] is ConfigDlg.DisplayMessageStoreInfo)
                    {
                        ConfigDlg.DisplayMessageStoreInfo si = cbArchiveStore.Items[i] as ConfigDlg.DisplayMessageStoreInfo;
                        if (si.Id == m_job.ArchivingStoreId)
                        {
                            cbArchiveStore.SelectedIndex = i;
                        }
                    }
                }

                // The folder dialog is only seeded when the job uses a custom mapping. In that
                // case it starts out with the job's saved folders checked.
                if (rbCustomMapping.Checked)
                {
                    foreach (string strPath in m_job.ArchiveFolders)
                    {
                        m_selectFolderDlg.CheckedPaths.Add(strPath);
                    }
                }
            }
            // Setting the controls above can already raise change events that run CanSave. This
            // final call makes the button state and the status text match the completed form.
            btnSave.Enabled = CanSave();
        }

        /// <summary>
        /// This function checks if the user can save the ArchivingJob at the current state of the dialog box
        /// Among other checks etc, it makes a check to ensure the entry does not already exist before enabling
        /// the save button
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // The status label shows the first failing reason, checked in this order: name, sort
            // store, archive store, folder list, duplicate name, folder mapping. It shows the "can
            // save" text only when all checks pass.
            bool ret = false;

            ArchivingFoldersMapping mapping = null;
            ArchivingJob job = null;

            if (m_job == null)
            {
                //
                // New job
                //

                // Check for a modified, non-empty name and selected stores
                ret = tbJobName.Modified && tbJobName.TextLength > 0 && cbArchiveStore.SelectedIndex > 0 && cbSortStore.SelectedIndex > 0;

                // Check if custom mapping is on, then at least one folder is checked
                if (ret)
                {
                    if (rbCustomMapping.Checked && m_selectFolderDlg.CheckedPaths.Count == 0)
                    {
                        ret = false;
                    }
                }

                // Check if not existing
                if (ret)
                {
                    // A new job cannot reuse the name of an existing job. When editing, only the
                    // name of another job blocks saving.
                    if (Globals.ThisAddIn.Config.GetArchivingJob(tbJobName.Text, out job))
                    {
                        ret = false;
                    }
                }


                //
                // See if there's a reason we can't save, and if so, report
                //
                if (!tbJobName.Modified || tbJobName.TextLength == 0)
                {
                    status.Text = ResourceString.Get("TEXT_57");
                }
                else if (cbSortStore.SelectedIndex <= 0)
                {
                    status.Text = ResourceString.Get("TEXT_58");
                }
                else if (cbArchiveStore.SelectedIndex <= 0)
                {
                    status.Text = ResourceString.Get("TEXT_59");
                }
                else if (rbCustomMapping.Checked && m_selectFolderDlg.CheckedPaths.Count == 0)
                {
                    status.Text = ResourceString.Get("TEXT_60");
                }
                else if (Globals.ThisAddIn.Config.GetArchivingJob(tbJobName.Text, out job))
                {
                    status.Text = ResourceString.Get("TEXT_61");
                }
            }
            else
            {
                //
                // Editing existing job
                //

                // Check the name, the combos and, with a custom mapping, at least one checked folder
                ret = tbJobName.TextLength > 0 && cbArchiveStore.SelectedIndex > 0 && cbSortStore.SelectedIndex > 0 && !(rbCustomMapping.Checked && m_selectFolderDlg.CheckedPaths.Count == 0);

                // The name may be the job's own, not another job's
                if (ret && Globals.ThisAddIn.Config.GetArchivingJob(tbJobName.Text, out job) && job != m_job)
                {
                    ret = false;
                }

                //
                // See if there's a reason we can't save, and if so, overwrite the message about save with
                // the reason cannot save
                //
                if (tbJobName.TextLength == 0)
                {
                    status.Text = ResourceString.Get("TEXT_57");
                }
                else if (cbSortStore.SelectedIndex <= 0)
                {
                    status.Text = ResourceString.Get("TEXT_58");
                }
                else if (cbArchiveStore.SelectedIndex <= 0)
                {
                    status.Text = ResourceString.Get("TEXT_59");
                }
                else if (rbCustomMapping.Checked && m_selectFolderDlg.CheckedPaths.Count == 0)
                {
                    status.Text = ResourceString.Get("TEXT_60");
                }
                else if (Globals.ThisAddIn.Config.GetArchivingJob(tbJobName.Text, out job) && job != m_job)
                {
                    status.Text = ResourceString.Get("TEXT_61");
                }
            }


            // Check that a folder mapping exists between the sorting and archiving stores
            if (ret)
            {
                // The indexes are > 0 here, so both casts give store entries.
                ConfigDlg.DisplayMessageStoreInfo sortStoreInfo = cbSortStore.Items[cbSortStore.SelectedIndex] as ConfigDlg.DisplayMessageStoreInfo;
                ConfigDlg.DisplayMessageStoreInfo archiveStoreInfo = cbArchiveStore.Items[cbArchiveStore.SelectedIndex] as ConfigDlg.DisplayMessageStoreInfo;

                // Saving requires a folder mapping between the chosen sort store and archive
                // store, whether the job is new or being edited.
                if (!Globals.ThisAddIn.Config.GetFolderMapping(sortStoreInfo.Id, archiveStoreInfo.Id, out mapping))
                {
                    ret = false;
                    status.Text = ResourceString.Get("TEXT_62");
                }
            }

            //
            // Otherwise, inform the user that they can save
            //
            if (ret)
            {
                status.Text = ResourceString.Get("TEXT_63");
            }

            return ret;
        }

        private void rbMapping_CheckedChanged(object sender, EventArgs e)
        {
            // Custom folders can only be picked after a sorting store has been chosen, because
            // btnDefineMapping_Click reads the selected sort store.
            btnDefineMapping.Enabled = rbCustomMapping.Checked && cbSortStore.SelectedIndex > 0;
            btnSave.Enabled = CanSave();
        }

        private void tbJobName_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();    
        }

        private void cbSortStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
            btnDefineMapping.Enabled = rbCustomMapping.Checked && cbSortStore.SelectedIndex > 0;
        }

        private void cbArchiveStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = CanSave();
        }

        private void btnDefineMapping_Click(object sender, EventArgs e)
        {
            ConfigDlg.DisplayMessageStoreInfo sortStoreInfo = cbSortStore.Items[cbSortStore.SelectedIndex] as ConfigDlg.DisplayMessageStoreInfo;

            // A fresh MessageStoreInfo is built that carries only the selected sort store's Id and
            // MapiID for the folder dialog.
            m_selectFolderDlg.m_msgStore = new MessageStoreInfo();
            m_selectFolderDlg.m_msgStore.Id = sortStoreInfo.Id;
            m_selectFolderDlg.m_msgStore.MapiID = sortStoreInfo.MapiID;

            m_selectFolderDlg.ShowCheckboxes = true;
            m_selectFolderDlg.ShowDialog();
            btnSave.Enabled = CanSave();
        }


    }
}
