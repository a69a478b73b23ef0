using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Third wizard step: the folder types that are checked by default in the folder tree of step
    /// 4. The choices persist under the "Page3" analyzer properties.
    /// </summary>
    public class EAStep3 : EAGenericStep
    {
        public TreeView m_tvSelDefaults;

        // Property names of the nodes, in node order: inbox, outbox, deleted items, sent items,
        // drafts and the other (custom) folders. The node order is that of the designer.
        private static readonly string[] s_nodeKeys = { "inbox", "outbox", "deleted", "sent", "drafts", "custom" };

        public EAStep3(DlgEmailAnalyzer parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Restores the saved checks; a node without a saved value keeps its current check.
        /// </summary>
        public override bool OnBeforeShow()
        {
            bool boolVal = false;

            for (int i = 0; i < s_nodeKeys.Length; i++)
            {
                if (RegConfig.GetAnalyzerProperty("Page3", s_nodeKeys[i], ref boolVal))
                    m_tvSelDefaults.Nodes[i].Checked = boolVal;
            }
            return false;
        }

        /// <summary>
        /// Saves the checks and hands them to step 4.
        /// </summary>
        public override bool OnBeforeMoveNext()
        {
            for (int i = 0; i < s_nodeKeys.Length; i++)
            {
                RegConfig.SaveAnalyzerProperty("Page3", s_nodeKeys[i], m_tvSelDefaults.Nodes[i].Checked);
            }

            EAStep4.SelectionDefaults defaults = m_parent.m_step4.m_selectionDefault;
            defaults.m_inbox = m_tvSelDefaults.Nodes[0].Checked;
            defaults.m_outbox = m_tvSelDefaults.Nodes[1].Checked;
            defaults.m_deleted = m_tvSelDefaults.Nodes[2].Checked;
            defaults.m_sent = m_tvSelDefaults.Nodes[3].Checked;
            defaults.m_drafts = m_tvSelDefaults.Nodes[4].Checked;
            defaults.m_custom = m_tvSelDefaults.Nodes[5].Checked;

            return true;
        }

        public override bool OnBeforeMoveBack()
        {
            return true;
        }

        public override int StepNo
        {
            get { return (2); }
        }

        public override int NextStepNo
        {
            get { return (3); }
        }

        public override int PrevStepNo
        {
            get { return (1); }
        }

        public override EAGenericStep NextPage
        {
            get { return (m_parent.m_step4); }
        }

        public override EAGenericStep PrevPage
        {
            get { return (m_parent.m_step2); }
        }
    }
}
