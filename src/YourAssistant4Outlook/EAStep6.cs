/*
 * Final page of the e-mail analyzer. When shown, it turns the Next button into Finish and fills a
 * text box with a report built from numbered resource lines. Placeholders in those lines are
 * replaced by the counters held in step 2's environment, including the ones EAStep5 adds. Moving
 * next saves the sender database and closes the dialog; moving back restores the Next button.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace YourAssistant4Outlook
{
    public class EAStep6 : EAGenericStep
    {
        /// <summary>
        /// Must be assigned before OnBeforeShow, since the constructor leaves it null.
        /// </summary>
        public TextBox m_tbStatistics;

        public EAStep6(DlgEmailAnalyzer parent)
            : base(parent)
        {
        }

        public override bool OnBeforeShow()
        {
            // Set next button to finish
            m_parent.SetNextButton(DlgEmailAnalyzer.NextButtonType.Finish);

            // Set statistics
            StringBuilder sb = new StringBuilder();
            
            ResourceManager rm = new ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(ThisAddIn).Assembly);
            int nIdx = 0;
            bool bDone = false;

            while (!bDone)
            {
                string lineKey = "EA_STATS_LINE_" + nIdx.ToString();
                string strLine = rm.GetString(lineKey);
                if (strLine==null)
                    bDone = true;
                else
                    sb.AppendLine(strLine);
                ++nIdx;
            }

            // Each placeholder is a counter's field name between ampersands. A placeholder that
            // has no matching Replace call stays in the text as written.
            sb.Replace("&m_emailsTotal&", m_parent.m_step2.m_env.m_stats.m_emailsTotal.ToString());
            sb.Replace("&m_newSendersSkipped&", m_parent.m_step2.m_env.m_stats.m_newSendersSkipped.ToString());
            sb.Replace("&m_newSendersAddedOK&", m_parent.m_step2.m_env.m_stats.m_newSendersAddedOK.ToString());
            sb.Replace("&m_newSendersAddFailed&", m_parent.m_step2.m_env.m_stats.m_newSendersAddFailed.ToString());
            sb.Replace("&m_existingSendersSkipped&", m_parent.m_step2.m_env.m_stats.m_existingSendersSkipped.ToString());
            sb.Replace("&m_existingSendersUpdateFailed&", m_parent.m_step2.m_env.m_stats.m_existingSendersUpdateFailed.ToString());
            sb.Replace("&m_existingSendersUpdateOK&", m_parent.m_step2.m_env.m_stats.m_existingSendersUpdateOK.ToString());
            sb.Replace("&m_sendersThrownAway&", m_parent.m_step2.m_env.m_stats.m_sendersThrownAway.ToString());
            sb.Replace("&m_domainsDeleted&", m_parent.m_step2.m_env.m_stats.m_domainsDeleted.ToString());
            sb.Replace("&m_newDomainsAddedOK&", m_parent.m_step2.m_env.m_stats.m_newDomainsAddedOK.ToString());
            sb.Replace("&m_messageStoresAddedOK&", m_parent.m_step2.m_env.m_stats.m_messageStoresAddedOK.ToString());

            m_tbStatistics.Text = sb.ToString();
            // Leaves no text selected, so the report is not shown highlighted.
            m_tbStatistics.DeselectAll();
            return false;
        }


        public override bool OnBeforeMoveNext()
        {
            // We're done prcoessing! Save to database.
            Globals.ThisAddIn.Db.Save();

            // This Save call writes the changes EAStep5 marked on the profiles before the dialog
            // closes.
            m_parent.Close();
            return false;
        }

        public override bool OnBeforeMoveBack()
        {
            // Set next button to next
            m_parent.SetNextButton(DlgEmailAnalyzer.NextButtonType.Next);
            return true;
        }

        public override int StepNo
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// NextStepNo equals StepNo and NextPage returns this step, which marks it as the last one:
        /// no step follows 5.
        /// </summary>
        public override int NextStepNo
        {
            get
            {
                return 5;
            }
        }

        public override int PrevStepNo
        {
            get
            {
                return 4;
            }
        }

        public override EAGenericStep NextPage
        {
            get
            {
                return m_parent.m_step6;
            }
        }

        public override EAGenericStep PrevPage
        {
            get
            {
                return m_parent.m_step5;
            }
        }

    }
}
