/*
 * Second page of the email analyzer wizard: it chooses whether senders are looked up by name or by
 * email address, and which changes the analysis may make. OnBeforeShow restores the controls from
 * the Page2 analyzer settings in the registry, and OnBeforeMoveNext saves them and copies them
 * into m_env's configuration. The two event handlers keep the dependent check boxes consistent:
 * reorder-only and reset-domain can be used only while updating existing senders is checked, and
 * reset-domain only while reorder-only is not. A disabled box's last value is stashed in the
 * registry and restored when the box is enabled again.
 */
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook
{
    public class EAStep2 : EAGenericStep
    {
        public System.Windows.Forms.RadioButton m_rbByNames;
        public System.Windows.Forms.RadioButton m_rbByEmailAddr;

        public System.Windows.Forms.CheckBox m_cbAddNew;
        public System.Windows.Forms.CheckBox m_cbUpdateExisting;
        public System.Windows.Forms.CheckBox m_cbReorderOnly;
        public System.Windows.Forms.CheckBox m_cbResetDomain;


        /// <summary>
        /// Analyzer settings handed on to later steps; created on the first move forward if it is
        /// still null.
        /// </summary>
        public AnalyzerEnvornment m_env;

        public EAStep2(DlgEmailAnalyzer parent)
            : base(parent)
        {
        }

        public override bool OnBeforeShow()
        {
            // The by-name option is checked by default when no stored value exists; the other
            // controls keep their designer state unless a value is stored.
            // UpdateExistingOptionChanged runs last so that the enabled states match the restored
            // check boxes.
            bool boolVal = false;

            if (RegConfig.GetAnalyzerProperty("Page2", "rbByNames", ref boolVal))
                m_rbByNames.Checked = boolVal;
            else
                m_rbByNames.Checked = true;

            if (RegConfig.GetAnalyzerProperty("Page2", "rbByEmailAddr", ref boolVal))
                m_rbByEmailAddr.Checked = boolVal;

            if (RegConfig.GetAnalyzerProperty("Page2", "cbAddNew", ref boolVal))
                m_cbAddNew.Checked = boolVal;

            if (RegConfig.GetAnalyzerProperty("Page2", "cbUpdateExisting", ref boolVal))
                m_cbUpdateExisting.Checked = boolVal;

            if (RegConfig.GetAnalyzerProperty("Page2", "cbReorderOnly", ref boolVal))
                m_cbReorderOnly.Checked = boolVal;

            if (RegConfig.GetAnalyzerProperty("Page2", "cbResetDomain", ref boolVal))
                m_cbResetDomain.Checked = boolVal;

            UpdateExistingOptionChanged();

            return false;
        }

        public override bool OnBeforeMoveNext()
        {
            RegConfig.SaveAnalyzerProperty("Page2", "rbByNames", m_rbByNames.Checked);
            RegConfig.SaveAnalyzerProperty("Page2", "rbByEmailAddr", m_rbByEmailAddr.Checked);
            RegConfig.SaveAnalyzerProperty("Page2", "cbAddNew", m_cbAddNew.Checked);
            RegConfig.SaveAnalyzerProperty("Page2", "cbUpdateExisting", m_cbUpdateExisting.Checked);
            // A disabled option keeps the value stashed when it was disabled.
            if (m_cbReorderOnly.Enabled)
                RegConfig.SaveAnalyzerProperty("Page2", "cbReorderOnly", m_cbReorderOnly.Checked);
            if (m_cbResetDomain.Enabled)
                RegConfig.SaveAnalyzerProperty("Page2", "cbResetDomain", m_cbResetDomain.Checked);


            // Created here when null, so the settings can always be copied; the configuration
            // takes each control's Checked state as it is when the page is left.
            if (m_env == null)
                m_env = new AnalyzerEnvornment();
            
            // update Envirnment configuration
            m_env.m_config.m_lookupByName = m_rbByNames.Checked;
            m_env.m_config.m_lookupByAddr = m_rbByEmailAddr.Checked;
            m_env.m_config.m_canAddNew = m_cbAddNew.Checked;
            m_env.m_config.m_canUpdateExisting = m_cbUpdateExisting.Checked;
            m_env.m_config.m_reorderOnly = m_cbReorderOnly.Checked;
            m_env.m_config.m_resetIncompDomain = m_cbResetDomain.Checked;

            return true;
        }
        public override bool OnBeforeMoveBack()
        {
            return true;
        }

        public override int StepNo
        {
            // Page indices start at 0: this page is 1, between step 0 and step 2, which match the
            // parent's m_step1 and m_step3.
            get { return (1); }
        }

        public override int NextStepNo
        {
            get { return (2); }
        }
        public override int PrevStepNo
        {
            get { return (0); }
        }

        public override EAGenericStep NextPage
        {
            get { return (m_parent.m_step3); }
        }
        public override EAGenericStep PrevPage
        {
            get { return (m_parent.m_step1); }
        }

        //
        // MANAGEMENT
        //

        // event handler
        public void UpdateExistingOptionChanged()
        {
            // When checked, enables reorder-only and restores its stored value, then enables
            // reset-domain only if reorder-only is off. When unchecked, stores both current values
            // before clearing and disabling them, so checking the option again brings them back.
            if (m_cbUpdateExisting.Checked)
            {
                bool boolVal = false;

                m_cbReorderOnly.Enabled = true;

                if (RegConfig.GetAnalyzerProperty("Page2", "cbReorderOnly", ref boolVal))
                    m_cbReorderOnly.Checked = boolVal;

                m_cbResetDomain.Enabled = !m_cbReorderOnly.Checked;

                if (m_cbResetDomain.Enabled)
                {
                    if (RegConfig.GetAnalyzerProperty("Page2", "cbResetDomain", ref boolVal))
                        m_cbResetDomain.Checked = boolVal;
                }

            }
            else
            {
                RegConfig.SaveAnalyzerProperty("Page2", "cbReorderOnly", m_cbReorderOnly.Checked);
                RegConfig.SaveAnalyzerProperty("Page2", "cbResetDomain", m_cbResetDomain.Checked);

                m_cbReorderOnly.Checked = m_cbReorderOnly.Enabled = false;
                m_cbResetDomain.Checked = m_cbResetDomain.Enabled = false;

            }
        }
        // event handler
        public void ReorderOnlyOptionChanged()
        {
            // Checking reorder-only stashes reset-domain's value, then clears and disables it.
            // Unchecking enables reset-domain again and restores the stashed value when one
            // exists.
            if (m_cbReorderOnly.Checked)
            {
                RegConfig.SaveAnalyzerProperty("Page2", "cbResetDomain", m_cbResetDomain.Checked);

                m_cbResetDomain.Checked = m_cbResetDomain.Enabled = false;
            }
            else
            {
                bool boolVal = false;

                m_cbResetDomain.Enabled = true;

                if (RegConfig.GetAnalyzerProperty("Page2", "cbResetDomain", ref boolVal))
                    m_cbResetDomain.Checked = boolVal;
            }
        }

    }
}
