using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Licence page: the trial or licence status, the activation request mail and the entry of the
    /// licence key that the vendor sends back.
    /// </summary>
    public partial class ConfigDlg
    {
        private void ShowLicence()
        {
            switch (Globals.ThisAddIn.AddinStatus)
            {
                case ThisAddIn.Status.TrialPeriod:
                    lblStatus.Text = String.Format(ResourceString.Get("TEXT_3"), Globals.ThisAddIn.ExpiresOn.ToShortDateString());
                    break;
                case ThisAddIn.Status.Expired:
                    lblStatus.Text = String.Format(ResourceString.Get("TEXT_4"), Globals.ThisAddIn.ExpiresOn.ToShortDateString());
                    break;
                case ThisAddIn.Status.Activated:
                    lblStatus.Text = String.Format(ResourceString.Get("TEXT_5"), Globals.ThisAddIn.LicencedTo);
                    break;
                default:
                    lblStatus.Text = ResourceString.Get("TEXT_6");
                    break;
            }

            tbInstanceId.Text = Globals.ThisAddIn.InstanceId;
            tbLicencedTo.Text = Globals.ThisAddIn.LicencedTo;
            tbLicenceKey.Text = "";

            EnableLicenceButtons();
        }

        private void EnableLicenceButtons()
        {
            // The activation key is built from the instance id, which is missing when the status
            // could not be determined
            btnRequestActivation.Enabled = tbLicencedTo.Text.Length > 0 && Globals.ThisAddIn.InstanceGuid != null;
            btnActivate.Enabled = tbLicencedTo.Text.Length > 0 && tbLicenceKey.Text.Trim().Length > 0;
        }

        private void tbLicence_TextChanged(object sender, EventArgs e)
        {
            EnableLicenceButtons();
        }

        /// <summary>
        /// Prepares the activation request mail with the instance id and the activation key. The
        /// dialog closes as with OK, and the caller displays the mail for sending.
        /// </summary>
        private void btnRequestActivation_Click(object sender, EventArgs e)
        {
            string activationKey = null;

            if (Globals.ThisAddIn.GetActivationKey(tbLicencedTo.Text, out activationKey))
            {
                // No recipient is set: the user addresses the request
                MailItem mail = Globals.ThisAddIn.Application.CreateItem(OlItemType.olMailItem) as MailItem;

                mail.Subject = ResourceString.Get("TEXT_7");
                mail.Body = String.Format(ResourceString.Get("TEXT_8"), tbLicencedTo.Text) + "\r\n" +
                            String.Format(ResourceString.Get("TEXT_9"), Globals.ThisAddIn.InstanceId) + "\r\n" +
                            String.Format(ResourceString.Get("TEXT_10"), activationKey) + "\r\n";

                m_mailItem = mail;

                SaveAndClose();
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            string licenceKey = tbLicenceKey.Text.Trim();
            string licencedTo = tbLicencedTo.Text;
            bool valid = false;

            // A key that is not even well-formed hex fails inside the check
            try
            {
                valid = Globals.ThisAddIn.CheckLicenceKey(licenceKey, licencedTo);
            }
            catch (System.Exception)
            {
                valid = false;
            }

            if (valid)
            {
                RegConfig.SaveConfigProperty("Activation", "LicenceKey", licenceKey);
                RegConfig.SaveConfigProperty("Activation", "LicencedTo", licencedTo);
                RegConfig.SaveConfigProperty("Activation", "Activated", true);

                Globals.ThisAddIn.CheckStatus();
                ShowLicence();

                MessageBox.Show("TEXT_13", "TEXT_12", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("TEXT_11", "TEXT_12", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
