/*
 * Shows message boxes whose text and caption are looked up by resource name in the add-in's
 * resources. The overloads that take parameters insert them into the looked-up text, formatted for
 * the current UI culture. Inside this namespace the class hides the Windows Forms MessageBox,
 * which is why the calls name it in full.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    static class MessageBox
    {
        /// <summary>
        /// Both arguments are resource names, not display text; the strings come from the
        /// Properties.Resources table.
        /// </summary>
        static public DialogResult Show(string resource_text, string resource_caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(YourAssistant4Outlook.Properties.Resources).Assembly);
            string text = rm.GetString(resource_text);
            string caption = rm.GetString(resource_caption);
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        static public DialogResult Show(string resource_text, string resource_caption, MessageBoxButtons buttons, MessageBoxIcon icon, object param)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(YourAssistant4Outlook.Properties.Resources).Assembly);
            string text = rm.GetString(resource_text);
            string caption = rm.GetString(resource_caption);
            // The resource text acts as a composite format string, so {0} receives param; numbers
            // and dates are formatted for the UI culture.
            text = String.Format(System.Threading.Thread.CurrentThread.CurrentUICulture, text, param);
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        static public DialogResult Show(string resource_text, string resource_caption, MessageBoxButtons buttons, MessageBoxIcon icon, object param1, object param2)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(YourAssistant4Outlook.Properties.Resources).Assembly);
            string text = rm.GetString(resource_text);
            string caption = rm.GetString(resource_caption);
            // As above, with {0} and {1} filled from param1 and param2.
            text = String.Format(System.Threading.Thread.CurrentThread.CurrentUICulture, text, param1, param2);
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
