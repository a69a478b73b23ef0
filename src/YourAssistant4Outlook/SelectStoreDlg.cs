using System;
using System.Windows.Forms;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Form that allow the user to select a message store.
    /// </summary>
    public partial class SelectStoreDlg : Form
    {
        #region members

        /// <summary>
        /// Filled when the form loads and reused by every refresh of the tree and by the OK
        /// handler.
        /// </summary>
        private MessageStores       m_stores;
        private MessageStores       m_excluded;
        private SortMessageStoreType m_type;

        /// <summary>
        /// Stays null until OK resolves a store, so callers can treat null as "nothing chosen".
        /// </summary>
        private MessageStoreInfo    m_selectedStore;

        #endregion members

        #region properties

        /// <summary>
        /// The message stores that must not be displayed.
        /// </summary>
        public MessageStores ExcludedStores
        {
            get { return m_excluded; }
            set { m_excluded = value; }
        }

        /// <summary>
        /// mstAny turns off type filtering and also lists stores that have no database record; set
        /// it before the form is shown.
        /// </summary>
        public SortMessageStoreType StoreType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// The message store selected by the user.
        /// </summary>
        public MessageStoreInfo Selected
        {
            get { return m_selectedStore; }
        }

        #endregion properties

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectStoreDlg()
        {
            InitializeComponent();

            m_selectedStore = null;
            // No exclusions by default; DisplayStores reads this list at load time.
            m_excluded = new MessageStores();
        }

        /// <summary>
        /// Called when the form is first loaded.
        /// </summary>
        private void SelectStoreDlg_Load(object sender, EventArgs e)
        {
            // Read the available message stores
            m_stores = Globals.ThisAddIn.GetStores();

            // Display them in this form
            DisplayStores();

            UpdateOKButton();
        }

        /// <summary>
        /// Display all stores in the tree view.
        /// </summary>
        private void DisplayStores()
        {
            // These archives stores are display only if not already used
            tvMsgStores.Nodes.Clear();

            foreach (MessageStoreInfo store in m_stores)
            {
                bool found = false;
                MessageStoreInfo storeInfo = null;
                Globals.ThisAddIn.Db.MessageStores.GetStoreByMapiID(store.MapiID, out storeInfo);
                // When the type is not mstAny, this condition guarantees storeInfo is not null
                // for the IsStoreOfType call below.
                if ((storeInfo != null) || (m_type == SortMessageStoreType.mstAny))
                {
                    if ((cbDisplayAll.Checked == true) || 
                       (m_type == SortMessageStoreType.mstAny) ||
                       (Globals.ThisAddIn.Db.IsStoreOfType(storeInfo.Id, m_type)))
                    {
                        // If store taken into account, then check if it's not already excluded
                        if (storeInfo != null)
                        {
                            // A store is hidden when any excluded entry has the same Id; stores
                            // with no database record are never hidden.
                            foreach(MessageStoreInfo excludedStore in m_excluded)
                            {
                                found |= excludedStore.Id == storeInfo.Id;
                            }
                        }
                        // If the store is not already excluded
                        if (!found)
                        {
                            TreeNode node = new TreeNode();
                            node.Text = store.Name;
                            // The OK handler finds the chosen store by comparing this name with
                            // each store Id.
                            node.Name = store.Id.ToString();
                            node.Tag  = store;
                            if (store.Type != Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olNotExchange)
                            {
                                // Index 0 and 1 match the Exchange and other images in the
                                // ImageList order.
                                node.ImageIndex = node.SelectedImageIndex = 0;

                            }
                            else
                            {
                                node.ImageIndex = node.SelectedImageIndex = 1;
                            }
                            tvMsgStores.Nodes.Add(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Display all stores if the user selects the corresponding checkbox.
        /// </summary>
        private void cbDisplayAll_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds from the stores read at load; the stores are not queried again.
            DisplayStores();
        }

        /// <summary>
        /// Enable or disable the OK button according to whether or not an item 
        /// is selected in the tree view.
        /// </summary>
        private void UpdateOKButton()
        {
            btnOK.Enabled = tvMsgStores.SelectedNode != null;
        }

        /// <summary>
        /// Enable or disable the OK button according to whether or not an item 
        /// is selected.
        /// </summary>
        private void tvMsgStores_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateOKButton();
        }

        /// <summary>
        /// Called when the user double click an item. Simulate a click on the 
        /// OK button.
        /// </summary>
        private void tvMsgStores_DoubleClick(object sender, EventArgs e)
        {
            // PerformClick has no effect while OK is disabled, so a double-click with nothing
            // selected is ignored.
            btnOK.PerformClick();
        }

        /// <summary>
        /// Called when the user cancels the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A null selection tells the caller the dialog was cancelled.
            m_selectedStore = null;
            this.Close();
        }

        /// <summary>
        /// Called when the user closes the dialog by clicking OK button.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tvMsgStores.SelectedNode != null)
            {
                foreach (MessageStoreInfo storeInfo in m_stores)
                {
                    if (tvMsgStores.SelectedNode.Name == storeInfo.Id.ToString())
                    {
                        // Is there really Your Assistant Custom Properties on this store?
                        MessageStoreInfo newStoreDetails = null;

                        // update member list with new store id
                        if (Globals.ThisAddIn.Db.MessageStores.GetStoreByMapiID(storeInfo.MapiID, out newStoreDetails) == true)
                        {
                            // Prefer the database record, whose Id may differ from the one listed;
                            // otherwise return the store stored in the node tag.
                            m_selectedStore = newStoreDetails;
                        }
                        else
                        {
                            m_selectedStore = tvMsgStores.SelectedNode.Tag as MessageStoreInfo;
                        }
                    }
                }

                // close dialog if store exists
                if (m_selectedStore != null)
                {
                    // The dialog stays open when no listed store matched the selected node.
                    this.Close();
                }
            }
        }
    }
}
