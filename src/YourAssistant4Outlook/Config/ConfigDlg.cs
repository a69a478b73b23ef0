using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// The add-in's settings window: general and sorting settings, archiving folder mappings, jobs
    /// and plans, the report history and the licence page. OK saves, Cancel reloads the
    /// configuration.
    /// </summary>
    public partial class ConfigDlg : Form
    {
        /// <summary>
        /// A message store as an item of the store combo boxes, which show its name.
        /// </summary>
        public class DisplayMessageStoreInfo
        {
            private MessageStoreInfo m_info;

            public uint Id
            {
                get { return m_info.Id; }
            }

            public string MapiID
            {
                get { return m_info.MapiID; }
            }

            public DisplayMessageStoreInfo(MessageStoreInfo mi)
            {
                m_info = mi;
            }

            public override string ToString()
            {
                return m_info.Name;
            }
        }

        // Mail prepared by the dialog (the activation request), displayed by the caller
        private MailItem m_mailItem;

        /// <summary>
        /// Mail to display once the dialog is closed, or null when there is none.
        /// </summary>
        public MailItem MailItem
        {
            get { return m_mailItem; }
        }

        public ConfigDlg()
        {
            InitializeComponent();
            m_mailItem = null;
        }

        private void ConfigDlg_Load(object sender, EventArgs e)
        {
            LoadSettings();
            LoadMappings();
            FillJobs();
            FillPlans();
            LoadReports();
            ShowLicence();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveAndClose();
        }

        /// <summary>
        /// Writes the settings and the configuration to the registry and closes with OK.
        /// </summary>
        private void SaveAndClose()
        {
            SaveSettings();
            SaveReportSettings();
            Globals.ThisAddIn.Config.Save();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void ConfigDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancel or the window frame: the jobs, plans and mappings edited in memory are dropped
            if (DialogResult != DialogResult.OK)
            {
                Globals.ThisAddIn.Config.Reload();
            }
        }

        /// <summary>
        /// Name of a message store of the database, or its id when the store is unknown.
        /// </summary>
        private string StoreName(uint storeId)
        {
            MessageStoreInfo info = null;

            if (Globals.ThisAddIn.Db.GetMessageStore(storeId, out info))
                return info.Name;

            return storeId.ToString();
        }
    }
}
