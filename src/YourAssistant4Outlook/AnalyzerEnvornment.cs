using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Holds the lookup and update options chosen in the wizard together with the counters gathered
    /// while analysed mail is processed.
    /// </summary>
    public class AnalyzerEnvornment
    {
        // configuration
        public Config m_config;
        // statistics
        public Statistics m_stats;

        /// <summary>
        /// Both parts are created here so callers can write into m_config and m_stats without null
        /// checks.
        /// </summary>
        public AnalyzerEnvornment()
        {
            m_config = new Config();
            m_stats = new Statistics();
        }

        /// <summary>
        /// Filled from the second wizard page when moving forward; all flags start false.
        /// </summary>
        public class Config
        {
            // lookup by name
            public bool m_lookupByName;
            // lookup by email address
            public bool m_lookupByAddr;
            // can add new senders
            public bool m_canAddNew;
            // can update existing senders
            public bool m_canUpdateExisting;
            // reorder domains for existing senders identified by email address
            // ATTN.: only one, incomptible value (RFC) can be associated with given domain
            public bool m_reorderOnly;
            // reset to default, incompatible to RFC setting of domains            
            public bool m_resetIncompDomain;


            public Config()
            {
            }
        }

        /// <summary>
        /// Counters are unsigned 64-bit and start at zero; nothing shown here resets them.
        /// </summary>
        public class Statistics
        {
            // Total emails in source folder
            public ulong m_emailsTotal;
            // New sender's emails skipped
            public ulong m_newSendersSkipped;
            // New sender's emails added successfully
            public ulong m_newSendersAddedOK;
            // New sender's emails addition failed
            public ulong m_newSendersAddFailed;
            // Existing sender's emails skipped (their senders found by name/address)
            public ulong m_existingSendersSkipped;
            // Existing sender's emails update addition failed
            public ulong m_existingSendersUpdateFailed;
            // Existing sender's emails updated
            public ulong m_existingSendersUpdateOK;
            // Senders thrown away because of update
            public ulong m_sendersThrownAway;
            // Domains deleted as a part of uodate
            public ulong m_domainsDeleted;
            // New domains added
            public ulong m_newDomainsAddedOK;
            // Message stores added
            public ulong m_messageStoresAddedOK;

            public Statistics()
            {
            }
        }
    }
}
