using System;
using System.Collections.Generic;
using System.Windows.Forms;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Archiving folders page: the folder mapping between a sorting store and an archiving store.
    /// </summary>
    public partial class ConfigDlg
    {
        // Archiving target that marks a sorting folder as excluded, as RunningJob reads it
        private const string DoNotArchiveFolder = "\\$$DO$$NOT$$ARCHIVE$$";

        // Mapping of the chosen store pair, null while the pair has none
        private ArchivingFoldersMapping m_mapping;

        // Set while the controls show the mapping, so the type combo does not change it
        private bool m_showingMapping;

        private void LoadMappings()
        {
            MessageStores sortStores = null;
            MessageStores archiveStores = null;

            Globals.ThisAddIn.Db.GetMessageStores(SortMessageStoreType.mstSorting, out sortStores);
            Globals.ThisAddIn.Db.GetMessageStores(SortMessageStoreType.mstArchiving, out archiveStores);

            m_showingMapping = true;
            foreach (MessageStoreInfo mi in sortStores)
                cbMapSortStore.Items.Add(new DisplayMessageStoreInfo(mi));
            foreach (MessageStoreInfo mi in archiveStores)
                cbMapArchiveStore.Items.Add(new DisplayMessageStoreInfo(mi));
            if (cbMapSortStore.Items.Count > 0)
                cbMapSortStore.SelectedIndex = 0;
            if (cbMapArchiveStore.Items.Count > 0)
                cbMapArchiveStore.SelectedIndex = 0;
            m_showingMapping = false;

            ShowMapping();
        }

        /// <summary>
        /// Shows the type and the rules of the mapping between the two chosen stores.
        /// </summary>
        private void ShowMapping()
        {
            DisplayMessageStoreInfo sortStore = cbMapSortStore.SelectedItem as DisplayMessageStoreInfo;
            DisplayMessageStoreInfo archiveStore = cbMapArchiveStore.SelectedItem as DisplayMessageStoreInfo;

            m_mapping = null;
            if (sortStore != null && archiveStore != null)
                Globals.ThisAddIn.Config.GetFolderMapping(sortStore.Id, archiveStore.Id, out m_mapping);

            // A pair without a mapping shows no type; choosing one creates the mapping
            m_showingMapping = true;
            cbMapType.Enabled = sortStore != null && archiveStore != null;
            cbMapType.SelectedIndex = m_mapping != null ? (int)m_mapping.Type : -1;
            m_showingMapping = false;

            lvRules.Items.Clear();
            if (m_mapping != null)
            {
                foreach (KeyValuePair<string, string> rule in m_mapping.Map)
                {
                    ListViewItem item = new ListViewItem(rule.Key);
                    item.SubItems.Add(rule.Value == DoNotArchiveFolder ? ResourceString.Get("TEXT_74") : rule.Value);
                    item.Tag = rule.Key;
                    lvRules.Items.Add(item);
                }
            }

            btnAddRule.Enabled = m_mapping != null;
            btnNoArchive.Enabled = m_mapping != null;
            btnRemoveRule.Enabled = m_mapping != null;
        }

        private void cbMapStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_showingMapping)
                ShowMapping();
        }

        private void cbMapType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_showingMapping || cbMapType.SelectedIndex < 0)
                return;

            // The combo items are in the order of MappingType
            MappingType type = (MappingType)cbMapType.SelectedIndex;

            if (m_mapping == null)
            {
                DisplayMessageStoreInfo sortStore = cbMapSortStore.SelectedItem as DisplayMessageStoreInfo;
                DisplayMessageStoreInfo archiveStore = cbMapArchiveStore.SelectedItem as DisplayMessageStoreInfo;

                m_mapping = new ArchivingFoldersMapping();
                m_mapping.SetNew(sortStore.Id, archiveStore.Id, type);
                Globals.ThisAddIn.Config.AddFolderMapping(m_mapping);
            }
            else if (m_mapping.Type != type)
            {
                m_mapping.Type = type;
                m_mapping.SetModified();
            }

            ShowMapping();
        }

        private void btnAddRule_Click(object sender, EventArgs e)
        {
            string sortPath = SelectStoreFolder(cbMapSortStore);

            if (sortPath != null)
            {
                string archivePath = SelectStoreFolder(cbMapArchiveStore);

                if (archivePath != null)
                {
                    m_mapping.Add(sortPath, archivePath);
                    ShowMapping();
                }
            }
        }

        private void btnNoArchive_Click(object sender, EventArgs e)
        {
            string sortPath = SelectStoreFolder(cbMapSortStore);

            if (sortPath != null)
            {
                m_mapping.Add(sortPath, DoNotArchiveFolder);
                ShowMapping();
            }
        }

        private void btnRemoveRule_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvRules.SelectedItems)
            {
                m_mapping.Remove(item.Tag as string);
            }
            ShowMapping();
        }

        /// <summary>
        /// Lets the user pick a folder of the store chosen in the combo box. Returns its
        /// store-relative path, such as "Inbox\Projects", or null when nothing was picked.
        /// </summary>
        private string SelectStoreFolder(ComboBox cbStore)
        {
            DisplayMessageStoreInfo storeInfo = cbStore.SelectedItem as DisplayMessageStoreInfo;
            SelectFolderDlg dlg = new SelectFolderDlg();

            dlg.m_msgStore = new MessageStoreInfo();
            dlg.m_msgStore.Id = storeInfo.Id;
            dlg.m_msgStore.MapiID = storeInfo.MapiID;
            dlg.ShowDialog();

            return dlg.SelectedIndex >= 0 ? dlg.SelectedPath : null;
        }
    }
}
