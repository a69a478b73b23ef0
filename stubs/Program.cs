// The stand-in Outlook's start: loads the add-in into the stand-in on a mailbox file (the first
// argument, else SampleMailbox.xml beside the program), shows the explorer, and shuts the add-in
// down when the explorer is closed.
using System;
using System.IO;
using System.Windows.Forms;

namespace OutlookStandIn
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string mailboxPath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleMailbox.xml");
            AddInHost host = AddInHost.Start(mailboxPath);
            Application.Run(host.Explorer);
            host.Stop();
        }
    }
}
