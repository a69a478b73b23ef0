using System;
using System.Drawing;
using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Asks for a user name and a password for a server, such as the proxy of the update check.
    /// A plain class rather than a Form, because Show returns the answer and Name is the entered
    /// user name.
    /// </summary>
    public class CredentialsDialog
    {
        private string m_target;
        private string m_caption;
        private string m_name;
        private string m_password;

        /// <summary>
        /// The entered user name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// The entered password.
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <param name="target">the server the credentials are for, shown in the prompt</param>
        /// <param name="caption">the caption of the prompt</param>
        public CredentialsDialog(string target, string caption)
        {
            m_target = target;
            m_caption = caption;
            m_name = "";
            m_password = "";
        }

        /// <summary>
        /// Shows the prompt as a modal window. Name and Password are set when it returns OK.
        /// </summary>
        public DialogResult Show()
        {
            DialogResult result;

            using (Form form = new Form())
            {
                Label lblTarget = new Label();
                Label lblName = new Label();
                TextBox tbName = new TextBox();
                Label lblPassword = new Label();
                TextBox tbPassword = new TextBox();
                Button btnOK = new Button();
                Button btnCancel = new Button();

                lblTarget.Text = m_target;
                lblTarget.Location = new Point(12, 12);
                lblTarget.Size = new Size(296, 20);

                lblName.Text = ResourceString.Get("TEXT_14");
                lblName.Location = new Point(12, 43);
                lblName.Size = new Size(90, 20);
                tbName.Name = "tbName";
                tbName.Text = m_name;
                tbName.Location = new Point(108, 40);
                tbName.Size = new Size(200, 20);

                lblPassword.Text = ResourceString.Get("TEXT_34");
                lblPassword.Location = new Point(12, 73);
                lblPassword.Size = new Size(90, 20);
                tbPassword.Name = "tbPassword";
                tbPassword.UseSystemPasswordChar = true;
                tbPassword.Location = new Point(108, 70);
                tbPassword.Size = new Size(200, 20);

                btnOK.Name = "btnOK";
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(142, 104);
                btnOK.Size = new Size(80, 25);
                btnCancel.Name = "btnCancel";
                btnCancel.Text = "Cancel";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(228, 104);
                btnCancel.Size = new Size(80, 25);

                form.Text = m_caption;
                form.ClientSize = new Size(320, 141);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                form.Controls.AddRange(new Control[] { lblTarget, lblName, tbName, lblPassword, tbPassword, btnOK, btnCancel });

                result = form.ShowDialog();

                if (result == DialogResult.OK)
                {
                    m_name = tbName.Text;
                    m_password = tbPassword.Text;
                }
            }

            return result;
        }
    }
}
