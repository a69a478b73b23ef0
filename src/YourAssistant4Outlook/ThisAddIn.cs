/*
 * Runs the add-in inside Outlook: at startup it applies the configured UI language, works out the
 * licence status from the registry, loads the configuration and the sender database, builds a menu
 * and a toolbar, and hooks explorer and new-mail events. Each selection change goes through
 * GetSortFoldersForSelection, whose results are paths made of a four-digit store id followed by a
 * store-relative folder path; these label the sort buttons, and clicking one calls DoMessagesSort
 * to move the selected items. Folder switches keep a back/forward history in m_browsePath and
 * m_goBackIndex and rebuild the archive-folder popup. The email analyzer walks the chosen folders
 * of a store and records each sender's folder through ProcessEntry, and licence keys are checked
 * by rebuilding the activation key from the instance GUID and the trial expiry.
 */
using System;
using System.Security;

using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;

using YourAssistant4Outlook.Senders_Db;
using System.Threading;
using System.Security.Principal;

namespace YourAssistant4Outlook
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// Sender database, created once by LoadDatabase during startup and saved again in
        /// ThisAddIn_Shutdown; every lookup in this class goes through the Db property that returns
        /// it.
        /// </summary>
        private YourAssistant4Outlook.Senders_Db.SendersDb m_sendersDb = null;
        /// <summary>
        /// Add-in configuration, created once by LoadConfiguration and saved on shutdown;
        /// ThisAddIn_FolderSwitch reads its per-store archiving mappings.
        /// </summary>
        private YourAssistant4Outlook.Config.Configuration m_config = null;
        /// <summary>
        /// Created and started by StartArchivingManager as the last step but one of startup, so it
        /// is null while the bars and event handlers are being set up.
        /// </summary>
        private ArchivingManager m_archivingManager = null;

        /// <summary>
        /// Registry default value of the add-in key: a GUID string, a dash, then the trial start
        /// time as hexadecimal ticks; CheckStatus creates it on a first run and splits it at its
        /// last dash.
        /// </summary>
        private string m_instanceId = null;
        /// <summary>
        /// The GUID part of the instance id; GetActivationKey parses it back into a Guid, and
        /// CheckLicenceKey compares the GUID inside a licence key against it.
        /// </summary>
        private string m_instanceGuid = null;
        /// <summary>
        /// Set only when CheckStatus finds a licence key that CheckLicenceKey accepts; stays null
        /// during the trial.
        /// </summary>
        private string m_licencedTo = null;
        /// <summary>
        /// Stays Unknown if the add-in registry key cannot be opened; Expired and Disabled make
        /// startup hide the commands that work on mail.
        /// </summary>
        private Status m_status = Status.Unknown;
        /// <summary>
        /// Trial start decoded from the instance id plus one month; it also feeds the entropy bytes
        /// of the activation key, so a licence key only matches the same instance and expiry.
        /// </summary>
        private DateTime m_trialPeriodExpireOn;
        /// <summary>
        /// The thread's UI culture as it was before SetCulture applied the configured language;
        /// DefaultLangId reads its Name and throws if called before startup has set it.
        /// </summary>
        private System.Globalization.CultureInfo m_defaultCulture = null;

        private Microsoft.Office.Interop.Outlook.Application m_application = null;
        private Explorer m_explorer = null;
        private SenderProfile m_selectedSenderProfile = null;
        /// <summary>
        /// Number of upcoming SelectionChange events to ignore; DoMessagesSort sets it from the
        /// number of items it is about to move and ThisAddIn_SelectionChange counts it down.
        /// </summary>
        private uint m_skipSelectionChange = 0;
        /// <summary>
        /// Created empty at startup and handed out through SortOthersItems; nothing in this class
        /// fills it.
        /// </summary>
        private List<RibbonButton> m_sortOthers = null;
        /// <summary>
        /// Archive folders that match the current folder, cleared and refilled by
        /// ThisAddIn_FolderSwitch; the Go Archives popup has one button per entry.
        /// </summary>
        private List<MAPIFolder> m_archiveFolders = null;

        // Folder history: m_goBackIndex is the position of the current folder in m_browsePath.
        private List<MAPIFolder> m_browsePath = null;
        /// <summary>
        /// Starts at 0 with the startup folder as the only entry; Back is possible while it is
        /// above 0 and Forward while an entry follows it.
        /// </summary>
        private int m_goBackIndex = 0;
        /// <summary>
        /// GoToBack and GoToForward set one of these flags just before changing the folder so that
        /// ThisAddIn_BeforeFolderSwitch moves the index instead of recording a new entry; that
        /// handler resets both.
        /// </summary>
        private bool m_browseGoingBack = false;
        private bool m_browseGoingForward = false;

        /// <summary>
        /// Menu controls kept so that Bars_SetCulture can set their captions again after they are
        /// created.
        /// </summary>
        private CommandBarPopup m_addinMenuBar = null;
        private CommandBarButton m_menuEmailAnalyzer = null;
        private CommandBarButton m_menuMaintain = null;
        private CommandBarButton m_menuConfig = null;

        private CommandBar m_addinToolBar = null;
        /// <summary>
        /// Main sort button: its Caption is the first suggested folder path and its Parameter the
        /// four-digit store id when that folder is in another store, otherwise empty; the
        /// SortMessage properties below read these values.
        /// </summary>
        private CommandBarButton m_toolbarSortMessage = null;
        /// <summary>
        /// Holds the further suggested folders and the folder picker entry; it is emptied and
        /// rebuilt on every processed selection change.
        /// </summary>
        private CommandBarPopup m_toolbarSortMessagePopup = null;
        private CommandBarButton m_toolbarAddSender = null;
        private CommandBarButton m_toolbarEmailAnalyzer = null;
        private CommandBarButton m_toolbarMaintain = null;
        private CommandBarButton m_toolbarConfig = null;
        private CommandBarButton m_toolbarGoBack = null;
        private CommandBarButton m_toolbarGoForward = null;
        /// <summary>
        /// Popups filled by ThisAddIn_SelectionChange and ThisAddIn_FolderSwitch; their buttons
        /// carry the store id in Parameter and are handled by OnCmdGoToFolder.
        /// </summary>
        private CommandBarPopup m_toolbarGoSortFolders = null;
        private CommandBarPopup m_toolbarGoArchives = null;

        public YourAssistant4Outlook.Senders_Db.SendersDb Db
        {
            get
            {
                return m_sendersDb;
            }
        }

        public YourAssistant4Outlook.Config.Configuration Config
        {
            get
            {
                return m_config;
            }
        }

        public ArchivingManager ArchivingManager
        {
            get
            {
                return m_archivingManager;
            }
        }

        public string InstanceId
        {
            get
            {
                return m_instanceId;
            }
        }

        public Status AddinStatus
        {
            get
            {
                return m_status;
            }
        }

        public DateTime ExpiresOn
        {
            get
            {
                return m_trialPeriodExpireOn;
            }
        }

        public string InstanceGuid
        {
            get
            {
                return m_instanceGuid;
            }
        }

        public string LicencedTo
        {
            get
            {
                return m_licencedTo;
            }
        }

        /// <summary>
        /// Name of the UI culture that was active before SetCulture replaced it, not the configured
        /// language.
        /// </summary>
        public string DefaultLangId
        {
            get
            {
                return m_defaultCulture.Name;
            }
        }

        public List<RibbonButton> SortOthersItems
        {
            get
            {
                return m_sortOthers;
            }
        }

        public List<MAPIFolder> BrowsePath
        {
            get
            {
                return m_browsePath;
            }
        }

        public List<MAPIFolder> ArchiveFolders
        {
            get
            {
                return m_archiveFolders;
            }
        }

        public CommandBarButton SortMessageButton
        {
            get
            {
                return m_toolbarSortMessage;
            }
        }

        public string SortMessageFolder
        {
            get
            {
                // Holds the default resource caption, not a folder, when the current selection has
                // no suggestion.
                return m_toolbarSortMessage.Caption;
            }
        }

        public string SortMessageParam
        {
            get
            {
                // Empty when the suggested folder belongs to the store of the selected item, else
                // its four-digit store id.
                return m_toolbarSortMessage.Parameter;
            }
        }

        public bool SortMessageEnabled
        {
            get
            {
                return m_toolbarSortMessage.Enabled;
            }
        }

        public bool SortToOtherEnabled
        {
            get
            {
                return m_toolbarSortMessagePopup.Enabled;
            }
        }

        /// <summary>
        /// The order matters: CheckStatus must run before the bars are built because the status
        /// decides which commands are shown, and the configuration and database must be loaded
        /// before the folder and selection handlers are called at the end, since both read Db and
        /// Config.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            SetCulture();
            CheckStatus();
            LoadConfiguration();
            LoadDatabase();

            m_application = this.Application;
            // The explorer active at startup is the only one whose bars and events this add-in
            // sets up.
            m_explorer = m_application.ActiveExplorer();
            m_sortOthers = new List<RibbonButton>();
            m_archiveFolders = new List<MAPIFolder>();
            m_browsePath = new List<MAPIFolder>();
            // Seeds the history with the startup folder, so the first folder switch moves the
            // index to 1 and enables Back.
            m_browsePath.Add(m_explorer.CurrentFolder);
            m_goBackIndex = 0;

            // An expired or disabled add-in offers only the configuration, where a licence can be
            // entered; the commands that work on mail are neither shown nor run.
            bool mailCommands = m_status != Status.Expired && m_status != Status.Disabled;

            // Add-in menu; AddMenuCommand inserts each command at the top.
            m_addinMenuBar = (CommandBarPopup)m_explorer.CommandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, missing, missing, missing, true);
            // Tag that identifies the add-in menu among the menu bar's controls.
            m_addinMenuBar.Tag = "YourAssistantMenu";
            m_addinMenuBar.Visible = true;
            // Each call inserts its command at the top, so the display order is the reverse of the
            // call order: the analyzer first, then maintenance, then configuration.
            AddMenuCommand(ref m_menuConfig, "YourAssistantMenuConfig", ResourceString.Get("TEXT_47"), ResourceImages.Config, OnCmdConfig);
            AddMenuCommand(ref m_menuMaintain, "YourAssistantMenuMaintain", ResourceString.Get("TEXT_46"), ResourceImages.Maintain, OnCmdMaintain, mailCommands);
            AddMenuCommand(ref m_menuEmailAnalyzer, "YourAssistantMenuAnalyzer", ResourceString.Get("TEXT_45"), ResourceImages.Analyzer, OnCmdEmailAnalyzer, mailCommands);

            // Add-in toolbar
            m_addinToolBar = m_explorer.CommandBars.Add(ResourceString.Get("TEXT_43"), MsoBarPosition.msoBarTop, false, true);
            // The sort and Add Sender buttons start disabled; ThisAddIn_SelectionChange enables
            // them once a selected message has suggestions or no sender profile.
            AddToolBarButton(ref m_toolbarSortMessage, ResourceString.Get("TEXT_44"), ResourceString.Get("TEXT_49"), ResourceImages.Sort, "YourAssistantSort",
                             OnCmdSortMessage, isVisible: mailCommands, isEnabled: false);
            // Created without a caption, visible only with the mail commands and disabled until a
            // selection contains at least one mail or meeting item.
            AddToolBarPopup(ref m_toolbarSortMessagePopup, "YourAssistantSortPopup", mailCommands, false);
            AddToolBarButton(ref m_toolbarAddSender, ResourceString.Get("TEXT_125"), ResourceString.Get("TEXT_50"), ResourceImages.AddSender, "YourAssistantAddSender",
                             OnCmdAddSender, isVisible: mailCommands, isEnabled: false);
            AddToolBarButton(ref m_toolbarEmailAnalyzer, ResourceString.Get("TEXT_51"), ResourceString.Get("TEXT_53"), ResourceImages.Analyzer, "YourAssistantAnalyzer",
                             OnCmdEmailAnalyzer, isVisible: mailCommands, isEnabled: mailCommands, beginGroup: true);
            AddToolBarButton(ref m_toolbarMaintain, ResourceString.Get("TEXT_52"), ResourceString.Get("TEXT_54"), ResourceImages.Maintain, "YourAssistantMaintain",
                             OnCmdMaintain, isVisible: mailCommands, isEnabled: mailCommands);
            // Passing no visibility or enabled flags keeps the configuration button visible and
            // usable in every status.
            AddToolBarButton(ref m_toolbarConfig, ResourceString.Get("TEXT_47"), ResourceString.Get("TEXT_47"), ResourceImages.Config, "YourAssistantConfig",
                             OnCmdConfig);
            // Back and Forward start disabled because the history holds only the startup folder;
            // ThisAddIn_BeforeFolderSwitch enables them as entries are added.
            AddToolBarButton(ref m_toolbarGoBack, ResourceString.Get("TEXT_121"), ResourceString.Get("TEXT_117"), ResourceImages.GoBack, "YourAssistantGoBack",
                             OnCmdGoBack, isEnabled: false, beginGroup: true);
            AddToolBarButton(ref m_toolbarGoForward, ResourceString.Get("TEXT_122"), ResourceString.Get("TEXT_118"), ResourceImages.GoForward, "YourAssistantGoForward",
                             OnCmdGoForward, isEnabled: false);
            // The navigation popups are visible in every status but start disabled; for an expired
            // or disabled add-in the selection handler is not attached, so Go Sort Folders stays
            // disabled.
            AddToolBarPopup(ref m_toolbarGoSortFolders, "YourAssistantGoSortFolders", true, false, ResourceString.Get("TEXT_123"));
            AddToolBarPopup(ref m_toolbarGoArchives, "YourAssistantGoArchives", true, false, ResourceString.Get("TEXT_124"));
            m_addinToolBar.Visible = true;
            // Sets the captions again from the resource strings of the culture chosen by
            // SetCulture.
            Bars_SetCulture();

            // BeforeFolderSwitch receives the target folder before the switch and maintains the
            // history; FolderSwitch runs after it and rebuilds the archive popup for the new
            // folder.
            m_explorer.BeforeFolderSwitch += new ExplorerEvents_10_BeforeFolderSwitchEventHandler(ThisAddIn_BeforeFolderSwitch);
            m_explorer.FolderSwitch += new ExplorerEvents_10_FolderSwitchEventHandler(ThisAddIn_FolderSwitch);
            // Called directly once so that the archive popup matches the startup folder without
            // waiting for a switch.
            ThisAddIn_FolderSwitch();
            if (mailCommands)
            {
                m_explorer.SelectionChange += new ExplorerEvents_10_SelectionChangeEventHandler(ThisAddIn_SelectionChange);
                m_application.NewMailEx += new ApplicationEvents_11_NewMailExEventHandler(ThisAddIn_NewMail);
                // Called once so the sort buttons match whatever is already selected when Outlook
                // starts.
                ThisAddIn_SelectionChange();
            }

            StartArchivingManager();
            CheckLatestVersion();
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            // Writes the database and the configuration back when Outlook unloads the add-in.
            m_sendersDb.Save();
            m_config.Save();
        }

        private void CheckLatestVersion()
        {
            // Update checks are on unless the registry value CheckForUpdates, read below, turns
            // them off.
            bool bCheckLatestVersion = true;

            // HTTP POST to remote php file
            XmlDocument xResponse = new XmlDocument();
            xResponse.XmlResolver = null;

            System.Net.WebRequest request = System.Net.WebRequest.Create("http://www.update-check.example/get-current-version.php");
            // The request object is created first, but nothing is sent when the setting is false.
            RegConfig.GetConfigProperty("Main", "CheckForUpdates", ref bCheckLatestVersion);

            if (bCheckLatestVersion == true)
            {
                request.Method = "POST";

                // check if server connection is possible
                try
                {
                    // When the proxy that applies to the request resolves to a different address
                    // than the request itself, the user is asked for proxy credentials before the
                    // request is sent.
                    if (request.Proxy != null)
                    {
                        System.Uri proxyUri = request.Proxy.GetProxy(request.RequestUri);

                        if (proxyUri.Host != null)
                        {
                            if (request.RequestUri != proxyUri)
                            {
                                CredentialsDialog dlgCreds = new CredentialsDialog(proxyUri.Host.ToString(), ResourceString.Get("TEXT_42"));

                                if (dlgCreds.Show() == DialogResult.OK)
                                {
                                    request.Proxy.Credentials = new System.Net.NetworkCredential(dlgCreds.Name, dlgCreds.Password);
                                }
                            }
                        }
                    }

                    // Only the first line of the response is read and loaded as XML; any network
                    // or parsing failure is swallowed and leaves xResponse without nodes, which
                    // skips the analysis below.
                    System.Net.WebResponse response = request.GetResponse();
                    System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());

                    string responseDoc = reader.ReadLine();
                    System.Console.WriteLine(responseDoc);
                    xResponse.LoadXml(responseDoc);
                }
                catch (System.Exception)
                {
                    // skip if server connection fails
                }

                // analyse response
                if (xResponse.HasChildNodes == true)
                {
                    // Expects the first output element's first child to hold the version as three
                    // dot-separated numbers, major, minor and build.
                    XmlNodeList xnList = xResponse.GetElementsByTagName("output");
                    XmlNode xnAddin = xnList.Item(0);
                    XmlNode xnValue = xnAddin.FirstChild;

                    string strValue = xnValue.InnerText;
                    string[] version = strValue.Split('.');
                    int iMajor = Convert.ToInt32(version[0]);
                    int iMinor = Convert.ToInt32(version[1]);
                    int iBuild = Convert.ToInt32(version[2]);
                    int iThisVersionMajor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
                    int iThisVersionMinor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
                    int iThisVersionBuild = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
                    bool bNewVersionAvailable = false;

                    // Compares part by part: a server version of 2.3.0 against 2.2.9 here has
                    // equal majors and a higher minor, so it counts as newer; 2.2.9 against 2.3.0
                    // does not, whatever its build.
                    if (iMajor > iThisVersionMajor) { bNewVersionAvailable = true; }
                    else if (iMajor == iThisVersionMajor) {
                        if (iMinor > iThisVersionMinor) { bNewVersionAvailable = true; }
                        else if (iMinor == iThisVersionMinor) {
                            if (iBuild > iThisVersionBuild) { bNewVersionAvailable = true; }
                        }
                    }

                    if (bNewVersionAvailable == true)
                    {
                        // The server's version text is passed along with the resource keys for the
                        // notice.
                        MessageBox.Show("TEXT_38", "TEXT_39", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, xnValue.InnerText);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the folder suggestions for one item, or for the explorer's selection when item is
        /// null. Each returned path is the four-digit store id followed by a store-relative folder
        /// path, sorted by priority; currentStoreId is the database id of the first item's store,
        /// selectedCount the number of mail and meeting items looked at, and senderProfile is
        /// handed back only when exactly one counted item has a sender profile.
        /// </summary>
        public void GetSortFoldersForSelection(object selectedItem, string folderPath, out uint currentStoreId, out List<string> sortFoldersPaths,
                                               out bool senderProfileExists, out uint selectedCount, out SenderProfile senderProfile)
        {
            SortFolders paths = new SortFolders();
            SortFolder path = new SortFolder();
            SortMessageStores msgStores = new SortMessageStores();
            SortMessageStore msgStore = null;
            MessageStoreInfo storeMatch = null;
            bool moreThanOneStore = false;
            bool useFromAllStores = false;
            int pos = 0;
            int maxPrio = 0;
            string currentStoreIdStr = "";
            string currentPath = "";
            bool sortFromInboxOnly = false;
            uint selectLimit = 0;
            bool processNextEmail = true;
            List<object> selectionList = new List<object>();

            senderProfileExists = false;
            selectedCount = 0;
            currentStoreId = 0;
            senderProfile = null;
            sortFoldersPaths = new List<string>();

            // set selectionList
            if (selectedItem != null) selectionList.Add(selectedItem);
            else
            {
                foreach (object selectedObject in m_explorer.Selection)
                {
                    selectionList.Add(selectedObject);
                }
            }

            // retrieve config values
            if (RegConfig.GetConfigProperty("MessageSorting", "SelectionLimit", ref selectLimit) == false) selectLimit = 10;
            if (RegConfig.GetConfigProperty("MessageSorting", "SortFromInboxOnly", ref sortFromInboxOnly) == false) sortFromInboxOnly = false;

            // verify if selected item count is within acceptable range
            if (selectionList.Count > 0 && selectionList.Count < selectLimit)
            {              
                // get current folder
                if (m_explorer.CurrentFolder != null || folderPath != null)
                {
                    // A folder path passed by the caller wins over the explorer's current folder.
                    currentPath = folderPath == null ? m_explorer.CurrentFolder.FolderPath : folderPath;

                    // remove the double slashes for public folders
                    if (currentPath.Contains("\\\\") == true)
                        currentPath = currentPath.Replace("\\\\", "");

                    // remove account name, if included
                    if (currentPath.IndexOf("\\") > 0)
                    {
                        pos = currentPath.IndexOf("\\");
                        currentPath = currentPath.Substring(pos + 1);
                    }

                    // check if folder is inbox
                    if (sortFromInboxOnly == true)
                    {
                        // With a passed folder path the Inbox is compared by its raw FolderPath;
                        // with the explorer's folder it is compared by EntryID.
                        MAPIFolder inbox = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox) as MAPIFolder;
                        // When sorting only from the Inbox, items from any other folder get no
                        // suggestions; the item's own folder counts when the caller passes it.
                        if (folderPath != null ? inbox.FolderPath != folderPath : inbox.EntryID != m_explorer.CurrentFolder.EntryID)
                        {
                            processNextEmail = false;
                        }
                    }                 
                }

                // iterate through selected items until matching Sender Profile found
                foreach (object item in selectionList)
                {
                    // When the Inbox-only rule blocked the folder, the loop ends before counting
                    // anything, so selectedCount stays 0.
                    if (processNextEmail == false) break;

                    // Other item types are skipped and not counted in selectedCount.
                    if (item is MailItem || item is MeetingItem)
                    {
                        object itemParent = null;
                        string senderName = null;
                        string senderEmailAddr = null;
                        string senderEmailType = null;

                        selectedCount++;

                        // get parent folder and sender of the selected MailItem or MeetingItem
                        if (item is MailItem)
                        {
                            MailItem mailItem = item as MailItem;

                            itemParent = mailItem.Parent;
                            senderName = mailItem.SenderName;
                            senderEmailAddr = mailItem.SenderEmailAddress;
                            senderEmailType = mailItem.SenderEmailType;
                        }
                        if (item is MeetingItem)
                        {
                            MeetingItem meetingItem = item as MeetingItem;

                            itemParent = meetingItem.Parent;
                            senderName = meetingItem.SenderName;
                            senderEmailAddr = meetingItem.SenderEmailAddress;
                            senderEmailType = meetingItem.SenderEmailType;
                        }

                        // The store is resolved once, from the first item whose parent folder
                        // belongs to a store known to the database; later items reuse it even if
                        // they sit in another store, and items seen before a match get no
                        // suggestions.
                        if (storeMatch == null && itemParent is MAPIFolder)
                        {
                            MAPIFolder selParent = itemParent as MAPIFolder;

                            if (Db.MessageStores.GetStoreByMapiID(selParent.StoreID, out storeMatch))
                            {
                                currentStoreId = storeMatch.Id;
                                currentStoreIdStr = storeMatch.Id.ToString("0000");
                            }
                        }

                        if (storeMatch != null && senderName != null)
                        {
                            // Sender profiles are looked up by display name only, not by address.
                            if (Db.GetSenderProfileByName(senderName, out senderProfile) == true)
                            {
                                SortMessageStore offeredStore = new SortMessageStore(storeMatch.Id);

                                // get sort folders for sender storeId
                                if (senderProfile.GetSortMessageStore(storeMatch.Id, out msgStore) == true)
                                {
                                    // add folders to list, exclude folders with same path as selected item
                                    foreach (SortFolder folderFound in msgStore.Folders)
                                    {
                                        if (folderFound.Path != currentPath)
                                        {
                                            path = new SortFolder();
                                            path.Priority = folderFound.Priority;
                                            path.Path = storeMatch.Id.ToString("0000") + folderFound.Path;

                                            offeredStore.Folders.Add(path);
                                        }
                                    }
                                }

                                // get sort folders pertaining to other stores
                                if (RegConfig.GetConfigProperty("MessageSorting", "OfferArchivingFolders", ref useFromAllStores) == true)
                                {                              
                                    if (useFromAllStores == true)
                                    {                                  
                                        foreach (SortMessageStore msgStoreBase in senderProfile.MsgStores)
                                        {
                                            if (msgStoreBase.Id != currentStoreId)
                                            {
                                                if (Db.IsStoreOfType(msgStoreBase.Id, SortMessageStoreType.mstArchiving) == true)
                                                {
                                                    foreach (SortFolder folderFound in msgStoreBase.Folders)
                                                    {
                                                        path = new SortFolder();
                                                        path.Priority = folderFound.Priority;
                                                        path.Path = msgStoreBase.Id.ToString("0000") + folderFound.Path;

                                                        offeredStore.Folders.Add(path);
                                                    }
                                                }
                                            }
                                        }                                  
                                    }
                                }

                                // An empty store is not added, yet senderProfileExists is set
                                // below even when no folder could be offered.
                                if (offeredStore.Folders.Count > 0) msgStores.Add(offeredStore);
                                senderProfileExists = true; 
                            }
                            else
                            {
                                // get sort folders from the sender's domains
                                DomainProfiles domains = null;
                                // Without a sender profile, the domain profiles that match the
                                // sender's SMTP address supply the folders, each domain adding its
                                // own set for the item's store.
                                string emailAddress = Db.GetEmailSmtpAddress(senderEmailAddr, senderEmailType);

                                if (emailAddress != null)
                                {
                                    Db.GetDomainsForEmailAddress(emailAddress, out domains);

                                    if (domains != null)
                                    {
                                        foreach (DomainProfile domain in domains)
                                        {
                                            // get sort folders for sender storeId
                                            if (domain.GetSortMessageStore(storeMatch.Id, out msgStore) == true)
                                            {
                                                SortMessageStore offeredStore = new SortMessageStore(storeMatch.Id);

                                                // add folders to list, exclude folders with same path as selected item
                                                foreach (SortFolder folderFound in msgStore.Folders)
                                                {
                                                    if (folderFound.Path != currentPath)
                                                    {
                                                        path = new SortFolder();
                                                        path.Priority = folderFound.Priority;
                                                        path.Path = storeMatch.Id.ToString("0000") + folderFound.Path;

                                                        offeredStore.Folders.Add(path);
                                                    }
                                                }
                                                
                                                if (offeredStore.Folders.Count > 0) msgStores.Add(offeredStore);
                                            }
                                        }
                                    }
                                }
                            }                              
                        }
                    }
                } //for each

                // merge sort folders list - remove non-matching folders
                foreach (SortMessageStore msgStore2 in msgStores)
                {
                    if (msgStore2.Folders.Count > 0)
                    {
                        if (paths.Count == 0 && moreThanOneStore == false)
                        {
                            // first set of sort folders to add from first store
                            foreach (SortFolder pathN in msgStore2.Folders)
                            {
                                paths.Add(pathN);

                                // find max priority folder
                                if (pathN.Path.Substring(0, 4) != currentStoreIdStr && pathN.Priority > maxPrio) maxPrio = pathN.Priority;
                            }

                            moreThanOneStore = true;
                        }
                        else
                        {
                            for (int i = 0; i < paths.Count; i++)
                            {
                                if (msgStore2.Folders.Have(paths[i].Path) == false)
                                {
                                    paths.RemoveAt(i);
                                    i--;
                                }                               
                            }
                        }
                    }
                }

                // raise the priorities of the folders from the current store
                foreach (SortMessageStore msgStore2 in msgStores)
                {
                    foreach (SortFolder path2 in msgStore2.Folders)
                    {
                        if (path2.Path.Substring(0, 4) == currentStoreIdStr)
                        {
                            path2.Priority += maxPrio;
                        }
                    }
                }

                // After sorting, the first path becomes the main sort button and the target of
                // automatic sorting.
                if (paths.Count > 1) paths.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);
                foreach (SortFolder pathN in paths)
                {
                    sortFoldersPaths.Add(pathN.Path);
                }

                // The profile is withheld when the Inbox-only rule applied, when more or fewer
                // than one item was counted, or when no profile was found.
                if (processNextEmail == false)
                {
                    senderProfile = null;
                }
                else
                {
                    senderProfile = senderProfileExists == true && selectedCount == 1 ? senderProfile : null;
                }
            }
        }

        /// <summary>
        /// Moves a newly arrived mail or meeting item to its first suggested folder when automatic
        /// sorting is enabled; the new item is passed to GetSortFoldersForSelection in place of the
        /// explorer's selection.
        /// </summary>
        private void ThisAddIn_NewMail(string entryId)
        {
            bool bAutoSort = false;
            bool bSortWhenCopy = false;
            NameSpace mapiNameSpace = null;
            object olItem = null;
            List<string> sortFoldersPaths = new List<string>();
            bool senderProfileExists = false;
            bool autoSortOnlyUnique = false;
            uint currentStoreId = 0;
            SenderProfile senderProfile = null;

            // we need to resolve id while we are in the new mail handler
            mapiNameSpace = m_application.GetNamespace("MAPI");
            if (mapiNameSpace != null)
            {
                olItem = mapiNameSpace.GetItemFromID(entryId, Missing.Value);
                // Anything but a mail or meeting item is dropped, which ends the handler below.
                if (olItem is MailItem == false && olItem is MeetingItem == false) olItem = null;
            }               

            // verify if auto sort is enabled from settings
            if (RegConfig.GetConfigProperty("MessageSorting", "AllowAutoSorting", ref bAutoSort) == false) bAutoSort = false;
            if (bAutoSort == false || mapiNameSpace == null || olItem == null) return;

            // apply settings
            try
            {
                // With AutoSortOnlyIfCopy set, sorting happens only when the current user is a CC
                // recipient of a mail or an optional attendee of a meeting; the user is matched
                // both by the raw address and, for an Exchange entry, by its SMTP address.
                if (RegConfig.GetConfigProperty("MessageSorting", "AutoSortOnlyIfCopy", ref bSortWhenCopy) == true)
                {
                    if (bSortWhenCopy == true)
                    {
                        bAutoSort = false;
                        string userAddress = null;
                        string currentUserMapiAddress = mapiNameSpace.CurrentUser.Address;
                        AddressEntry aeUser = mapiNameSpace.CurrentUser.AddressEntry;

                        if (aeUser != null && aeUser.Type == "EX") {
                            userAddress = Db.GetEmailSmtpAddress(aeUser.Address, aeUser.Type);
                        } else {
                            userAddress = currentUserMapiAddress;
                        }

                        // get recipient collection
                        Recipients recipients = null;
                        if (olItem is MailItem)
                        {
                            recipients = (olItem as MailItem).Recipients;
                        }
                        else if (olItem is MeetingItem)
                        {
                            recipients = (olItem as MeetingItem).Recipients;
                        }
 
                        // verify if current user is present within cc list
                        if (recipients != null)
                        {
                            foreach (Recipient srec in recipients)
                            {
                                if (srec.Address == currentUserMapiAddress || srec.Address == userAddress)
                                {
                                    if (olItem is MailItem && (srec.Type == (int)OlMailRecipientType.olCC || srec.Type == (int)OlMailRecipientType.olCC))
                                    {
                                        bAutoSort = true;
                                        continue;
                                    }

                                    if (olItem is MeetingItem && srec.Type == (int)OlMeetingRecipientType.olOptional)
                                    {
                                        bAutoSort = true;
                                    }
                                }                                       
                            }
                        }
                    }
                }

                // The item's own folder is passed so that the Inbox-only rule and the exclusion of
                // the current folder apply to where the mail arrived, not to the folder shown in
                // the explorer.
                if (bAutoSort == true)
                {
                    uint selectedCount = 0;
                    string itemFolderPath = null;

                    if (olItem is MailItem && (olItem as MailItem).Parent is MAPIFolder)
                    {
                        itemFolderPath = ((olItem as MailItem).Parent as MAPIFolder).FolderPath;
                    }
                    if (olItem is MeetingItem && (olItem as MeetingItem).Parent is MAPIFolder)
                    {
                        itemFolderPath = ((olItem as MeetingItem).Parent as MAPIFolder).FolderPath;
                    }

                    GetSortFoldersForSelection(olItem, itemFolderPath, out currentStoreId, out sortFoldersPaths, out senderProfileExists, out selectedCount, out senderProfile);
                    // No suggestion means no move.
                    bAutoSort = sortFoldersPaths.Count > 0;
                }

                // check for autosort only if unique sortFolder
                if (bAutoSort == true && RegConfig.GetConfigProperty("MessageSorting", "AutoSortOnlyIfUniqueFolder", ref autoSortOnlyUnique) == true)
                {
                    if (autoSortOnlyUnique == true)
                    {
                        // With AutoSortOnlyIfUniqueFolder set, a mail with two or more suggestions
                        // stays where it is.
                        bAutoSort = sortFoldersPaths.Count == 1;
                    }
                }

                if (bAutoSort == true)
                {
                    // The first path is split into its four-digit store prefix and folder:
                    // 0003Projects\Alpha gives store 3 and the folder Projects\Alpha.
                    string itemSortFolder = sortFoldersPaths[0].Substring(4);
                    uint itemSortStoreId = Convert.ToUInt32(sortFoldersPaths[0].Substring(0, 4));

                    DoMessagesSort(itemSortStoreId, itemSortFolder, senderProfile, olItem);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception during sorting is reported in a message box titled with the
                // handler's name.
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString(), "ThisAddIn_NewMail");
            }
        }

        /// <summary>
        /// Creates and loads the database on the first call only; later calls leave the loaded
        /// instance in place.
        /// </summary>
        public void LoadDatabase()
        {
            // Load sender db
            if (m_sendersDb == null)
            {
                m_sendersDb = new SendersDb();
                m_sendersDb.Load();
            }
        }

        /// <summary>
        /// Creates and loads the configuration on the first call only.
        /// </summary>
        public void LoadConfiguration()
        {
            // Load add-in configuration
            if (m_config == null)
            {
                m_config = new Config.Configuration();
                m_config.Load();
            }
        }

        /// <summary>
        /// Lists the Outlook stores of the session as MessageStoreInfo entries, leaving out public
        /// folder stores; the Stores collection is indexed from 1.
        /// </summary>
        public MessageStores GetStores()
        {
            MessageStores stores = new MessageStores();
            _NameSpace mapiNS = Application.GetNamespace("MAPI");
            
            _Stores storesV2 = mapiNS.Stores;

            for (int i = 1; i <= storesV2.Count; i++)
            {
                _Store store = storesV2[i];

                MessageStoreInfo storeInfo = new MessageStoreInfo();
                storeInfo.Name = store.DisplayName;
                storeInfo.Type = store.ExchangeStoreType;
                storeInfo.MapiID = store.StoreID;

                // A store that the database knows keeps its id. An id is generated for every other
                // store, including public folder stores that are then not added, past the
                // database's ids.
                MessageStoreInfo dbStore;
                if (Db.MessageStores.GetStoreByMapiID(store.StoreID, out dbStore))
                    storeInfo.Id = dbStore.Id;
                else
                    storeInfo.Id = Math.Max(stores.GenerateId(), Db.MessageStores.GenerateId());

                if (storeInfo.Type != OlExchangeStoreType.olExchangePublicFolder)
                {
                    stores.Add(storeInfo);
                }
            }

            return stores;
        }

        /// <summary>
        /// Rebuilds the folder tree of a store from scratch; if Outlook does not find the store,
        /// the tree is left empty.
        /// </summary>
        public void GetStoreFolders(MessageStoreInfo store)
        {
            _NameSpace mapiNS = Application.GetNamespace("MAPI");

            if (store.Folders == null) store.Folders = new StoreFolders();
            store.Folders.Clear();

            Microsoft.Office.Interop.Outlook.Store mapiStore = mapiNS.GetStoreFromID(store.MapiID);
            if (mapiStore != null)
            {
                MAPIFolder mapiRoot = mapiStore.GetRootFolder();
                GetStoreFolders(store.Folders, mapiRoot, 1, "");
            }
        }

        /// <summary>
        /// Walks a folder's subfolders recursively, recording depth, name, entry id and a
        /// backslash-joined path without the store name; the root's children get depth 1 and a path
        /// equal to their name.
        /// </summary>
        private void GetStoreFolders(StoreFolders folders, MAPIFolder parentFolder, int depth, string path)
        {
            // The session's default folders are fetched on every call, including each recursive
            // one, to tag matching folders with their type.
            MAPIFolder folderInbox = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox) as MAPIFolder;
            MAPIFolder folderOutbox = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderOutbox) as MAPIFolder;
            MAPIFolder folderDeleted = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems) as MAPIFolder;
            MAPIFolder folderSent = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail) as MAPIFolder;
            MAPIFolder folderDraft = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts) as MAPIFolder;
            MAPIFolder folderCalendar = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar) as MAPIFolder;
            MAPIFolder folderContacts = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts) as MAPIFolder;
            MAPIFolder folderTasks = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderTasks) as MAPIFolder;
            MAPIFolder folderJournal = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderJournal) as MAPIFolder;
            MAPIFolder folderNotes = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderNotes) as MAPIFolder;

            foreach (MAPIFolder folder in parentFolder.Folders)
            {
                StoreFolderInfo folderInfo = new StoreFolderInfo();

                folderInfo.Depth = depth;
                folderInfo.Name = folder.Name;
                folderInfo.FolderId = folder.EntryID;

                if (path.Length == 0)
                {
                    folderInfo.Path = folder.Name;
                }
                else
                {
                    folderInfo.Path = path + "\\" + folder.Name;
                }

                folderInfo.m_treeNode = null;

                // set default folder types
                if (folder.EntryID == folderInbox.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftInbox;
                }
                else if (folder.EntryID == folderOutbox.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftOutbox;
                }
                else if (folder.EntryID == folderDeleted.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftDeleted;
                }
                else if (folder.EntryID == folderSent.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftSent;
                }
                else if (folder.EntryID == folderDraft.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftDrafts;
                }
                else if (folder.EntryID == folderCalendar.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftCalendar;
                }
                else if (folder.EntryID == folderContacts.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftContacts;
                }
                else if (folder.EntryID == folderTasks.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftTasks;
                }
                else if (folder.EntryID == folderJournal.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftJournal;
                }
                else if (folder.EntryID == folderNotes.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftNotes;
                }
                else if (folder.EntryID == folderDeleted.EntryID)
                {
                    folderInfo.Type = StoreFolderType.mftCustom;
                }

                folderInfo.IsSelected = false;

                folders.Add(folderInfo);

                // Subfolders get a child list only when they exist, so Folders stays null for
                // leaves; AnalyzeFolderEmails checks for that.
                if (folder.Folders.Count > 0)
                {
                    folderInfo.Folders = new StoreFolders();
                    GetStoreFolders(folderInfo.Folders, folder, depth + 1, folderInfo.Path);
                }
            }
        }

        /// <summary>
        /// Runs the analysis for one store on a BackgroundWorker: the first progress report carries
        /// the number of selected folders, then each selected folder reports its item count and
        /// each mail one tick.
        /// </summary>
        public void AnalyzeEmails(MessageStoreInfo store, ref AnalyzerEnvornment env, BackgroundWorker worker)
        {
            _NameSpace mapiNS = Application.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.Store mapiStore = mapiNS.GetStoreFromID(store.MapiID);

            // progress max value is set to selected folders count
            if (mapiStore != null)
            {
                WorkerProgressStruct progress = new WorkerProgressStruct();
                progress.m_message = WorkerProgressMessage.setupFolders;
                progress.m_value = store.Folders.SelectedCount;
                worker.ReportProgress(0, progress);

                MAPIFolder mapiRoot = mapiStore.GetRootFolder();
                AnalyzeFolderEmails(ref store, store.Folders, mapiRoot, ref env, worker);
            }
        }

        /// <summary>
        /// Walks Outlook's folders and the recorded tree side by side, matching by EntryID; a
        /// folder missing from the tree is skipped with its whole subtree, while an unselected
        /// folder is not analyzed but its subfolders still are.
        /// </summary>
        private void AnalyzeFolderEmails(ref MessageStoreInfo store, StoreFolders folders, MAPIFolder storeFolder, ref AnalyzerEnvornment env, BackgroundWorker worker)
        {
            foreach (MAPIFolder folder in storeFolder.Folders)
            {
                StoreFolderInfo fInfo = folders.GetFolderByID(folder.EntryID, false);

                if (fInfo != null)
                {
                    if (fInfo.IsSelected == true)
                    {
                        // update progress
                        WorkerProgressStruct progress = new WorkerProgressStruct();
                        progress.m_message = WorkerProgressMessage.reportFolder;
                        progress.m_name = fInfo.Path;
                        progress.m_value = folder.Items.Count;
                        worker.ReportProgress(0, progress);

                        if (folder.Items.Count > 0)
                        {
                            AnalyzeFolderEmails(folder, fInfo.Path, ref store, ref env, worker);
                        }
                    }

                    if (fInfo.Folders != null && fInfo.Folders.Count > 0)
                    {
                        AnalyzeFolderEmails(ref store, fInfo.Folders, folder, ref env, worker);
                    }
                }
            }
        }

        /// <summary>
        /// Records the sender of every mail in the folder; meeting and other items are neither
        /// counted nor reported as progress.
        /// </summary>
        private void AnalyzeFolderEmails(MAPIFolder folder, string folderPath, ref MessageStoreInfo store, ref AnalyzerEnvornment env, BackgroundWorker worker)
        {
            int cnt = folder.Items.Count;

            foreach (object item in folder.Items) // can get exception if some articles are renamed, deleted or spam checked
            {
                if (item is MailItem)
                {
                    MailItem mailItem = item as MailItem;
                    if (mailItem != null)
                    {
                        string sender = mailItem.SenderName;
                        string senderMailAddress = mailItem.SenderEmailAddress;
                        string senderMailType = mailItem.SenderEmailType;
                        string type = mailItem.MessageClass.ToString();
                        // Exchange senders are converted to SMTP; when that fails the address
                        // becomes empty and the mail counts as a skipped sender.
                        if (senderMailType == "EX")
                        {
                            string senderMailAddressExch = Db.GetEmailSmtpAddress(senderMailAddress);
                            senderMailAddress = senderMailAddressExch != null ? senderMailAddressExch : "";
                        }
                        env.m_stats.m_emailsTotal++;

                        if (sender != null && senderMailAddress != null && sender.Length > 0 && senderMailAddress.Length > 0)
                        {
                            ProcessEntry(sender, senderMailAddress, ref store, folderPath, ref env); 
                        }
                        else
                        {
                            env.m_stats.m_newSendersSkipped++;
                        }
                    }

                    WorkerProgressStruct progress = new WorkerProgressStruct();
                    progress.m_message = WorkerProgressMessage.reportNextEmail;
                    worker.ReportProgress(0, progress);
                }
            }
        }

        /// <summary>
        /// Adds or updates the sender profile for one analyzed mail so that it lists the folder the
        /// mail was found in, creating the domain and the store entries when they are missing and
        /// counting each outcome in env.m_stats.
        /// </summary>
        private void ProcessEntry(string senderName, string emailAddress, ref MessageStoreInfo store, string folderPath, ref AnalyzerEnvornment env)
        {
            SenderProfile senderProfile = null;
            DomainProfile senderDomain = null;
            MessageStoreInfo storeMatch = null;
            SortFolder storeFolder = null;
            bool bExistingSender = false;
            bool bStoreInDb = false;
        
            if (env.m_config.m_lookupByName == true)
            {
                bExistingSender = Db.GetSenderProfileByName(senderName, out senderProfile);
            }

            // When both lookups are enabled, the result of the address lookup replaces that of the
            // name lookup.
            if (env.m_config.m_lookupByAddr == true)
            {
                bExistingSender = Db.GetSenderProfileByAddress(emailAddress, out senderProfile);
            }

            string senderDomainName;
            // The domain is the text after the first '@', or the whole address when there is none,
            // since IndexOf then returns -1.
            string senderDomainValue = emailAddress.Substring(emailAddress.IndexOf('@') + 1);

            if (Db.GetDomainByAddress(senderDomainValue, out senderDomain))
            {
                senderDomainName = senderDomain.Name;
            }
            else
            {
                senderDomainName = null;
            }

            bStoreInDb = Db.GetMessageStore(store.Id, out storeMatch);

            // A new sender gets a new domain if none matches, the store is added to the database
            // if needed, and the profile starts with the current folder; each step runs only while
            // the previous ones succeeded.
            if (bExistingSender == false)
            {
                // create new sender entry
                if (env.m_config.m_canAddNew == false)
                {
                    env.m_stats.m_newSendersSkipped++;
                }
                else
                {
                    bool bSuccess = true;

                    if (senderDomainName == null)
                    {
                        senderDomain = new DomainProfile();
                        senderDomain.SetNew(senderDomainValue, senderDomainValue);
                        bSuccess = Db.AddDomain(senderDomain);
                        senderDomainName = senderDomain.Name;
                        env.m_stats.m_newDomainsAddedOK++;
                    }

                    if ( bSuccess == true && bStoreInDb == false)
                    {
                        store.SetNew(store.Type != OlExchangeStoreType.olNotExchange, store.Type == OlExchangeStoreType.olNotExchange);
                        bSuccess = Db.AddMessgeStore(store);
                        env.m_stats.m_messageStoresAddedOK++;
                    }

                    senderProfile = new SenderProfile();
                    senderProfile.SetNew(senderName, senderDomainName, emailAddress);

                    if (bSuccess == true && senderProfile.IsSortMessageStore(store.Id) == false)
                        bSuccess = Db.AssignMessageStoreToSender(store.Id, ref senderProfile);

                    if (bSuccess == true)
                        bSuccess = senderProfile.AddSortFolder(store.Id, folderPath, 1, 0);

                    if (bSuccess == true)
                        bSuccess = Db.AddSenderProfile(senderProfile);

                    if (bSuccess == true)
                    {
                        env.m_stats.m_newSendersAddedOK++;
                    }
                    else
                    {
                        env.m_stats.m_newSendersAddFailed++;
                    }
                }
            }

            if( bExistingSender == true )
            {
                // update existing sender entry
                if (env.m_config.m_canUpdateExisting == false && senderProfile.Status != DbEntityStatus.esNew)
                {
                    env.m_stats.m_existingSendersSkipped++;
                    return;
                }

                bool bModified = false;
                bool bSuccess = true;
                
                // Only a profile already saved before this mail counts as updated, and only if the
                // changes below turn it into a modified one.
                if (senderProfile.Status == DbEntityStatus.esSaved)
                    bModified = true;

                if (bStoreInDb == false)
                {
                    store.SetNew(store.Type != OlExchangeStoreType.olNotExchange, store.Type == OlExchangeStoreType.olNotExchange);
                    bSuccess = Db.AddMessgeStore(store);
                    env.m_stats.m_messageStoresAddedOK++;
                }

                // With reorderOnly set, a saved profile gains no new addresses or folders; only
                // the mail counts of folders it already has are raised.
                if (senderProfile.Status == DbEntityStatus.esNew || env.m_config.m_reorderOnly == false)
                {
                    if (senderProfile.HasEmail(emailAddress) == false)
                    {
                        bSuccess = senderProfile.AddEmailAddress(emailAddress);
                        // With the resetIncompDomain option, a new address that does not fit the
                        // profile's other addresses clears its domain.
                        if (bSuccess == true && env.m_config.m_resetIncompDomain == true && senderProfile.IsEmailsCompatible == false)
                        {
                            senderProfile.ResetDomain();
                        }
                    }
                }

                if (bSuccess == true && senderProfile.IsSortMessageStore(store.Id) == false)
                    bSuccess = Db.AssignMessageStoreToSender(store.Id, ref senderProfile);

                storeFolder = null;
                if (bSuccess == true)
                    senderProfile.GetSortFolder(store.Id, folderPath, out storeFolder);

                if (bSuccess == true && storeFolder == null)
                {
                    if (senderProfile.Status == DbEntityStatus.esNew || env.m_config.m_reorderOnly == false)
                        bSuccess = senderProfile.AddSortFolder(store.Id, folderPath, 1, 0);
                }

                if (bSuccess == true && storeFolder != null)
                {
                    // Counts this mail against an existing folder of the profile.
                    storeFolder.EmailsCount++;
                }

                if (bSuccess == true )
                {
                    if (bModified == true && senderProfile.Status == DbEntityStatus.esModified)
                        env.m_stats.m_existingSendersUpdateOK++;
                }

                if (bSuccess == false)
                {
                    env.m_stats.m_existingSendersUpdateFailed++;
                }
            }
        }      

        /// <summary>
        /// Inserts a button before position 1 of the add-in menu, so the latest one added appears
        /// at the top; the click handler is attached through the button's event interface.
        /// </summary>
        private void AddMenuCommand(ref CommandBarButton menuItem, string tag, string caption, stdole.IPictureDisp picture, _CommandBarButtonEvents_ClickEventHandler eventHandler, bool isVisible = true)
        {
            menuItem = (CommandBarButton)m_addinMenuBar.Controls.Add(MsoControlType.msoControlButton, missing, missing, 1, true);

            menuItem.Style = MsoButtonStyle.msoButtonIconAndCaption;
            menuItem.Caption = caption;
            if (picture != null) menuItem.Picture = picture;
            menuItem.Tag = tag;

            (menuItem as _CommandBarButtonEvents_Event).Click += eventHandler;

            menuItem.Visible = isVisible;
        }

        public void OnCmdEmailAnalyzer(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The analyzer dialog runs modally; any exception from it ends in a message box.
            DlgEmailAnalyzer emailAnalyzerDlg = new DlgEmailAnalyzer();
            try
            {
                emailAnalyzerDlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdEmailAnalyzer");
            }
        }

        public void OnCmdMaintain(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            MaintainDb maintainDlg = new MaintainDb();

            try
            {
                Selection selectedItems = m_explorer.Selection;
                // With exactly one selected mail whose sender has a profile, the dialog opens on
                // that sender.
                if (selectedItems.Count == 1 && selectedItems[1] is MailItem)
                {
                    MailItem selMail = selectedItems[1] as MailItem;
                    string sender = selMail.SenderName;
                    SenderProfile senderProfile;

                    if (Db.GetSenderProfileByName(sender, out senderProfile))
                    {
                        maintainDlg.SenderProfile = senderProfile;
                        maintainDlg.OpenAction = MaintainDbCAction.selectSender;
                    }
                }

                maintainDlg.ShowDialog();
                // Refreshes the sort suggestions afterwards, since the dialog may have changed
                // sender profiles.
                ThisAddIn_SelectionChange();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdMaintain");
            }
        }

        public void OnCmdConfig(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            Config.ConfigDlg configDlg = new YourAssistant4Outlook.Config.ConfigDlg();

            try
            {
                configDlg.ShowDialog();

                // The configuration dialog may hand back a mail item, which is opened after the
                // dialog closes.
                if (configDlg.MailItem != null)
                {
                    try
                    {
                        configDlg.MailItem.Display(Missing.Value);
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdConfig");
            }
        }

        public void OnCmdSortMessageMail(object sender, RibbonControlEventArgs e)
        {
            uint id = 0;
            RibbonButton btn = sender as RibbonButton;
            string miTag = null;

            try
            {
                miTag = btn.Tag as string;
                // A four-character tag is a store id; otherwise the id stays 0 and DoMessagesSort
                // takes the store of the first selected item.
                if (miTag != null && miTag.Length == 4)
                {
                    id = Convert.ToUInt32(miTag);
                }

                DoMessagesSort(id, btn.Label, m_selectedSenderProfile, null);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdSortMessageMail");
            }
        }

        public void OnCmdSortMessage(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            uint id = 0;

            try
            {
                // The Parameter is empty for a folder of the selected item's own store, so the id
                // stays 0 in that case.
                if (Ctrl.Parameter != null && Ctrl.Parameter.Length == 4)
                {
                    id = Convert.ToUInt32(Ctrl.Parameter);
                }

                DoMessagesSort(id, Ctrl.Caption, m_selectedSenderProfile, null);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdSortMessage");
            }
        }

        public void OnCmdSortMessageOtherMail(object sender, RibbonControlEventArgs e)
        {
            bool cancellDefault = false;
            OnCmdSortMessageOther(null, ref cancellDefault);
        }

        /// <summary>
        /// Requires a current folder with a store id, because the folder picker only lists folders
        /// of that store.
        /// </summary>
        public void OnCmdSortMessageOther(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (m_explorer.CurrentFolder == null) return;
            if (m_explorer.CurrentFolder.StoreID == null || m_explorer.CurrentFolder.StoreID.Length == 0) return;

            DoMessageSortOther(null, m_explorer.CurrentFolder.StoreID, m_selectedSenderProfile);
        }

        /// <summary>
        /// Lets the user pick any folder of the given store, which must be known to the database,
        /// and moves the item or the selection there. With AddOtherFolder set and a sender profile
        /// that already has this store, the picked folder is added at priority 1 after every
        /// existing folder's priority is raised by one: A at 1 and B at 2 become 2 and 3.
        /// </summary>
        public bool DoMessageSortOther(object item, string mapiStoreId, SenderProfile senderProfile)
        {
            MessageStoreInfo store = null;
            SelectFolderDlg dlg = new YourAssistant4Outlook.SelectFolderDlg();
            bool autoAdd = false;
            bool success = false;

            if (Db.MessageStores.GetStoreByMapiID(mapiStoreId, out store) == false)
                return success;

            try
            {
                dlg.m_msgStore = new YourAssistant4Outlook.Senders_Db.MessageStoreInfo();
                dlg.m_msgStore.Id = store.Id;
                dlg.m_msgStore.MapiID = store.MapiID;

                dlg.ShowDialog();

                // A negative index means the dialog was closed without a choice, and nothing is
                // moved.
                if (dlg.SelectedIndex >= 0)
                {
                    success = DoMessagesSort(store.Id, dlg.SelectedPath, senderProfile, item);

                    // The profile is updated whether or not the move itself succeeded.
                    if (senderProfile != null)
                    {
                        if (RegConfig.GetConfigProperty("MessageSorting", "AddOtherFolder", ref autoAdd) == true)
                        {
                            if( autoAdd == true )
                            {
                                SortMessageStore msgStore = null;
                                SortFolder msgFolder = null;

                                if( senderProfile.GetSortMessageStore(store.Id, out msgStore) == true)
                                {
                                    if (senderProfile.GetSortFolder(msgStore.Id, dlg.SelectedPath, out msgFolder) == false)
                                    {                                           
                                        msgFolder = new SortFolder();
                                        msgFolder.Priority = 1;
                                        msgFolder.Path = dlg.SelectedPath;
                                        msgFolder.EmailsCount = 0;

                                        foreach (SortFolder folderPrio in msgStore.Folders)
                                        {
                                            folderPrio.Priority = folderPrio.Priority + 1;
                                        }

                                        msgStore.Folders.Add(msgFolder);
                                        senderProfile.SetModified();
                                    }
                                }
                            }
                        }
                    }
                } 
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "DoMessageSortOther");
            }
            
            return success;
        }

        public void OnCmdSortMessagePopup(CommandBarButton Ctrl, ref bool CancelDefault)
        {
        }

        public void OnCmdGoBack(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                GoToBack();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdGoBack");
            }
        }

        public void OnCmdGoForward(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                GoToForward();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdGoForward");
            }
        }

        public void OnCmdGoSortFolders(CommandBarButton Ctrl, ref bool CancelDefault)
        {
        }

        public void OnCmdGoArchives(CommandBarButton Ctrl, ref bool CancelDefault)
        {
        }

        /// <summary>
        /// Prepares a new sender profile from the single selected mail and opens the maintenance
        /// dialog in create mode; nothing is stored here.
        /// </summary>
        public void OnCmdAddSender(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                SenderProfile senderProfile;
                DomainProfiles senderDomains = null;
                string senderName = "";
                string senderDomainName = "";
                string senderAddress = "";
                MessageStoreInfo store = null;

                Selection selectedItems = m_explorer.Selection;
                if (selectedItems.Count == 1 && selectedItems[1] is  MailItem)
                {
                    MailItem selMail = selectedItems[1] as MailItem;
                    senderName = selMail.SenderName;

                    senderAddress = Db.GetEmailSmtpAddress(selMail.SenderEmailAddress, selMail.SenderEmailType);
                    if (senderAddress != null)
                    {
                        Db.GetDomainsForEmailAddress(senderAddress, out senderDomains);

                        // The domain is filled in only when exactly one domain matches the
                        // sender's SMTP address; none or several leave it empty.
                        if (senderDomains == null || (senderDomains != null && senderDomains.Count != 1))
                        {
                            senderDomainName = "";
                        }
                        else
                        {
                            senderDomainName = senderDomains[0].Name;
                        }
                    }
                    else
                    {
                        senderDomainName = "";
                    }

                    if (selMail.Parent is MAPIFolder)
                    {
                        MAPIFolder selParent = selMail.Parent as MAPIFolder;
                        Db.MessageStores.GetStoreByMapiID(selParent.StoreID, out store);
                    }

                    senderProfile = new SenderProfile();
                    senderProfile.SetNew(senderName, senderDomainName, senderAddress);

                    if (store != null)
                    {
                        Db.AssignMessageStoreToSender(store.Id, ref senderProfile);
                    }

                    MaintainDb dlg = new MaintainDb();
                    dlg.OpenAction = MaintainDbCAction.createNewSender;
                    dlg.SenderProfile = senderProfile;
                    dlg.ShowDialog();
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "OnCmdAddSender");
            }
        }

        /// <summary>
        /// Moves the given item, or every selected mail and meeting item, to a store-relative
        /// folder and returns true only when all moves completed. A storeId of 0 means the store of
        /// the first selected item.
        /// </summary>
        public bool DoMessagesSort(uint storeId, string destPath, SenderProfile senderProfile, object item)
        {
            string path = destPath;
            List<string> folders = new List<string>();
            int pos = 0;
            bool bMoveSuccess = false;
            MessageStoreInfo store = null;
            MAPIFolder mapiFolder = null;
            MAPIFolder mapiDest = null;
            bool autoIncPriority = false;

            List<object> selectionList = new List<object>();
            try
            {
                if (item != null) selectionList.Add(item);
                else
                {
                    foreach (object selectedObject in m_explorer.Selection)
                    {
                        selectionList.Add(selectedObject);
                    }
                }
            }
            catch { selectionList.Clear(); }

            if (selectionList.Count > 0)
            {
                // Moving three items sets 2, so the next two SelectionChange events are ignored;
                // it is set even when no destination is found later.
                m_skipSelectionChange = (uint)(selectionList.Count - 1);
            }

            // Split the path name for folders
            while ((pos = path.IndexOf('\\')) >= 0)
            {
                string folderName = path.Substring(0, pos);
                folders.Add(folderName);
                path = path.Substring(pos + 1);
            }
            folders.Add(path);

            NameSpace mapiNS = Application.GetNamespace("MAPI");

            if (mapiNS != null)
            {
                try
                {
                    // Get destination store form the selected sender profile or first selected item
                    if (selectionList.Count > 0)
                    {
                        if (storeId == 0)
                        {
                            if (selectionList[0] is MailItem)
                            {
                                MailItem selMail = selectionList[0] as MailItem;

                                if (selMail.Parent is MAPIFolder)
                                {
                                    MAPIFolder selParent = selMail.Parent as MAPIFolder;
                                    Db.MessageStores.GetStoreByMapiID(selParent.StoreID, out store);
                                }
                            }
                            else if (selectionList[0] is MeetingItem)
                            {
                                MeetingItem selMeeting = selectionList[0] as MeetingItem;

                                if (selMeeting.Parent is MAPIFolder)
                                {
                                    MAPIFolder selParent = selMeeting.Parent as MAPIFolder;
                                    Db.MessageStores.GetStoreByMapiID(selParent.StoreID, out store);
                                }
                            }
                        }
                        else
                        {
                            Db.GetMessageStore(storeId, out store);
                        }
                    }
                }
                catch
                {
                    store = null;
                }

                Microsoft.Office.Interop.Outlook.Store mapiStore = null;

                if (store != null)
                {
                    mapiStore = mapiNS.GetStoreFromID(store.MapiID);

                    if (store != null && mapiStore != null)
                    {
                        // Find destination folder in Outlook
                        foreach (MAPIFolder folder in mapiNS.Folders)
                        {
                            if (folder.StoreID == mapiStore.StoreID)
                            {
                                mapiFolder = folder;
                            }
                        }

                        if (mapiFolder != null)
                            mapiDest = GetMapiFolder(mapiFolder.Folders, ref folders, 0);
                    }

                    // Without a destination folder nothing is moved and the result stays false.
                    if (mapiDest != null)
                    {
                        List<object> itemsToBeMoved = new List<object>();

                        // Retrieve items only capable of being moved 
                        foreach (object msgBeingMoved in selectionList)
                        {
                            if (msgBeingMoved is MailItem || msgBeingMoved is MeetingItem)
                            {
                                itemsToBeMoved.Add(msgBeingMoved);
                            }
                        }
                        
                        try
                        {
                            // If one move throws, the items before it stay moved, the rest stay
                            // put and the result is false.
                            foreach (object msgBeingMoved in itemsToBeMoved)
                            {
                                if (msgBeingMoved is MailItem)
                                {
                                    MailItem selMail = msgBeingMoved as MailItem;
                                    selMail.Move(mapiDest);
                                }

                                if (msgBeingMoved is MeetingItem)
                                {
                                    MeetingItem selMeeting = msgBeingMoved as MeetingItem;
                                    selMeeting.Move(mapiDest);
                                }
                            }

                            bMoveSuccess = true;
                        }
                        catch (System.Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "DoMessagesSort 1");
                        }

                        // With IncrementPriority set, the target folder swaps places with the
                        // folder one priority above it: with four folders, a target at 2 goes to 3
                        // and the folder at 3 drops to 2; a target whose priority already equals
                        // the folder count is left as it is. This runs even when the move failed.
                        if (senderProfile != null)
                        {
                            if (RegConfig.GetConfigProperty("MessageSorting", "IncrementPriority", ref autoIncPriority) == true)
                            {
                                if (autoIncPriority == true)
                                {
                                    SortMessageStore msgStore = null;
                                    SortFolder msgFolder = null;

                                    if (senderProfile.GetSortMessageStore(store.Id, out msgStore) == true)
                                    {
                                        if (senderProfile.GetSortFolder(msgStore.Id, destPath, out msgFolder) == true)
                                        {
                                            if (msgFolder.Priority < msgStore.Folders.Count)
                                            {
                                                int nextPriority = msgFolder.Priority + 1;

                                                for (int i = 0; i < msgStore.Folders.Count; i++)
                                                {
                                                    if (msgStore.Folders[i].Priority == nextPriority)
                                                    {
                                                        msgStore.Folders[i].Priority = msgFolder.Priority;
                                                        break;
                                                    }
                                                }

                                                msgFolder.Priority = nextPriority;
                                                senderProfile.SetModified();
                                            }
                                        }
                                    }
                                }
                            }
                        }                       
                    }
                }
            }

            return bMoveSuccess;
        }

        /// <summary>
        /// Follows listPath one name per level, comparing names exactly; if several subfolders
        /// share a name, the last one searched wins, and the result is null when any level has no
        /// match.
        /// </summary>
        public MAPIFolder GetMapiFolder(Microsoft.Office.Interop.Outlook.Folders folders, ref List<string> listPath, int pathIndex)
        {
            MAPIFolder retFolder = null;

            foreach (MAPIFolder folder in folders)
            {
                if (folder.Name == listPath[pathIndex])
                {
                    if (pathIndex + 1 == listPath.Count)
                    {
                        retFolder = folder;
                    }
                    else
                    {
                        retFolder = GetMapiFolder(folder.Folders, ref listPath, pathIndex + 1);
                    }
                }
            }

            return retFolder;
        }
       
        /// <summary>
        /// Sets the captions again from the current resources; the sort and Add Sender captions are
        /// left out because the selection handler sets them.
        /// </summary>
        public void Bars_SetCulture()
        {
            m_addinMenuBar.Caption = ResourceString.Get("TEXT_119");
            m_menuEmailAnalyzer.Caption = ResourceString.Get("TEXT_45");
            m_menuMaintain.Caption = ResourceString.Get("TEXT_46");
            m_menuConfig.Caption = ResourceString.Get("TEXT_47");

            m_toolbarEmailAnalyzer.Caption  = ResourceString.Get("TEXT_51");
            m_toolbarMaintain.Caption = ResourceString.Get("TEXT_52");
            m_toolbarConfig.Caption = ResourceString.Get("TEXT_47");

            m_toolbarGoBack.Caption = ResourceString.Get("TEXT_121");
            m_toolbarGoForward.Caption = ResourceString.Get("TEXT_122");
            m_toolbarGoSortFolders.Caption = ResourceString.Get("TEXT_123");
            m_toolbarGoArchives.Caption = ResourceString.Get("TEXT_124");
        }

        /// <summary>
        /// A null caption gives an icon-only button; the click handler is attached before
        /// visibility and the enabled state are applied.
        /// </summary>
        private void AddToolBarButton(ref CommandBarButton button, string caption, string tooltip, stdole.IPictureDisp picture, string tag, 
                                      _CommandBarButtonEvents_ClickEventHandler clickHandler, MsoControlType type = MsoControlType.msoControlButton, bool isVisible = true, bool isEnabled = true,
                                      bool beginGroup = false)
        {
            button = (CommandBarButton)m_addinToolBar.Controls.Add(type, missing, missing, missing, true);
            if (caption != null)
            {
                button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                button.Caption = caption;
            }
            else
            {
                button.Style = MsoButtonStyle.msoButtonIcon;
            }
            if (picture != null) button.Picture = picture;
            button.Tag = tag;
            button.BeginGroup = beginGroup;

            (button as _CommandBarButtonEvents_Event).Click += clickHandler;

            button.Visible = isVisible;
            button.Enabled = isEnabled;
            button.TooltipText = tooltip;
        }

        private void AddToolBarPopup(ref CommandBarPopup popup, string tag, bool isVisible = true, bool isEnabled = true, string caption = null)
        {
            popup = (CommandBarPopup)m_addinToolBar.Controls.Add(MsoControlType.msoControlPopup, missing, missing, missing, true);
            popup.Tag = tag;
            if (caption == null)
                popup.Caption = " ";
            else
                popup.Caption = caption;
            popup.Visible = isVisible;
            popup.Enabled = isEnabled;
        }

        /// <summary>
        /// The controls are copied to a list first so that deleting them does not change the
        /// collection being enumerated.
        /// </summary>
        private void ClearPopup(CommandBarPopup popup)
        {
            List<CommandBarControl> controls = new List<CommandBarControl>();

            foreach (CommandBarControl control in popup.Controls)
            {
                controls.Add(control);
            }
            foreach (CommandBarControl control in controls)
            {
                control.Delete(missing);
            }
        }

        /// <summary>
        /// Parameter carries the store id or an empty string, which OnCmdSortMessage and
        /// OnCmdGoToFolder read back.
        /// </summary>
        private void AddPopupButton(CommandBarPopup popup, string caption, string parameter, stdole.IPictureDisp picture,
                                    _CommandBarButtonEvents_ClickEventHandler clickHandler, bool beginGroup = false)
        {
            CommandBarButton button = (CommandBarButton)popup.Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);

            button.Style = MsoButtonStyle.msoButtonIconAndCaption;
            button.Caption = caption;
            button.Parameter = parameter;
            if (picture != null) button.Picture = picture;
            button.BeginGroup = beginGroup;

            (button as _CommandBarButtonEvents_Event).Click += clickHandler;

            button.Visible = true;
        }

        private void StartArchivingManager()
        {
            m_archivingManager = new ArchivingManager();
            m_archivingManager.Start();
        }

        /// <summary>
        /// Decides the licence status from the add-in registry key; if the key cannot be opened,
        /// the status stays Unknown and the mail commands are shown.
        /// </summary>
        public void CheckStatus()
        {
            RegistryKey addinKey = null;
            string instanceId = null;
            
            m_status = Status.Unknown;

            if (RegConfig.OpenAddinKey(out addinKey, "Outlook", true) == true)
            {               
                object objValue = addinKey.GetValue(null);

                // No default value and no Database subkey marks a first run, which starts the
                // trial; a Database subkey without a default value disables the add-in.
                if (objValue == null)
                {
                    // check if first instance
                    RegistryKey dbKey = addinKey.OpenSubKey("Database");

                    if (dbKey == null)
                    {
                        // The instance id is a new GUID followed by a dash and the current time in
                        // hexadecimal ticks, stored as the key's default value.
                        Guid guid = Guid.NewGuid();
                        instanceId = guid.ToString();

                        DateTime now = DateTime.Now;
                        instanceId = instanceId + "-" + now.Ticks.ToString("x");
                        addinKey.SetValue(null, instanceId, RegistryValueKind.String);

                        m_status = Status.TrialPeriod;

                        m_instanceId = instanceId;

                        // Ends with pos at the last dash: the GUID string is 36 characters with
                        // four dashes inside, so pos becomes 36 and the ticks follow it.
                        int pos = 0;
                        while (m_instanceId.IndexOf('-', pos + 1) >= 0) pos = m_instanceId.IndexOf('-', pos + 1);
                        m_instanceGuid = m_instanceId.Substring(0, pos);
                        string strTicks = m_instanceId.Substring(pos + 1);
                        DateTime trialPeriodStarted = new DateTime(Convert.ToInt64(strTicks, 16));
                        // Trial length is one month from the recorded start.
                        YourAssistant4Outlook.Config.PeriodRange trialPeriodLength = new YourAssistant4Outlook.Config.PeriodRange(1, YourAssistant4Outlook.Config.RepeatableUnit.unitMonths);
                        m_trialPeriodExpireOn = trialPeriodLength.AddPeriodToDateTime(trialPeriodStarted);
                    }
                    else
                    {
                        m_status = Status.Disabled;
                    }
                }
                else
                {
                    instanceId = objValue.ToString();

                    int pos = 0;
                    while (instanceId.IndexOf('-', pos + 1) >= 0) pos = instanceId.IndexOf('-', pos + 1);
                    m_instanceId = instanceId;
                    m_instanceGuid = m_instanceId.Substring(0, pos);
                    string strTicks = m_instanceId.Substring(pos + 1);
                    DateTime trialPeriodStarted = new DateTime(Convert.ToInt64(strTicks, 16));
                    YourAssistant4Outlook.Config.PeriodRange trialPeriodLength = new YourAssistant4Outlook.Config.PeriodRange(1, YourAssistant4Outlook.Config.RepeatableUnit.unitMonths);
                    m_trialPeriodExpireOn = trialPeriodLength.AddPeriodToDateTime(trialPeriodStarted);

                    // check if add-in is licenced
                    string licenceKey = null;
                    string licencedTo = null;

                    // Both the key and the name must be present; an invalid key removes the stored
                    // key and the activation flag but keeps the name.
                    if (RegConfig.GetConfigProperty("Activation", "LicenceKey", ref licenceKey) == true &&
                        RegConfig.GetConfigProperty("Activation", "LicencedTo", ref licencedTo) == true)
                    {
                        if (CheckLicenceKey(licenceKey, licencedTo) == false)
                        {
                            RegConfig.RemoveConfigProperty("Activation", "LicenceKey");
                            RegConfig.RemoveConfigProperty("Activation", "Activated");
                        }
                        else
                        {
                            m_status = Status.Activated;
                            m_licencedTo = licencedTo;
                        }
                    }
                    // Without a valid licence, the add-in counts as expired once the expiry moment
                    // is at or before now.
                    if (m_status != Status.Activated)
                    {
                        if (m_trialPeriodExpireOn <= DateTime.Now)
                        {
                            m_status = Status.Expired;
                        }
                        else
                        {
                            m_status = Status.TrialPeriod;
                        }
                    }
                }

                addinKey.Close();
            }            
        }

        /// <summary>
        /// Builds the activation key for a name: the 16 GUID bytes followed by the name in two
        /// bytes per character, low byte first, protected with machine-scope DPAPI, written as
        /// uppercase hex, with a two-digit checksum inserted after the 26th character.
        /// </summary>
        public bool GetActivationKey(string licencedTo, out string activationKey)
        {
            Guid guid = new Guid(InstanceGuid);
            int offset = 16;
            bool success = true;
            activationKey = null;

            // A name of three characters gives 16 + 6 = 22 bytes.
            byte[] data = new byte[16 + licencedTo.Length * 2];
            byte[] entropy = new byte[8];

            Array.Copy(guid.ToByteArray(), data, 16);

            char c;
            byte lo, hi;
            unchecked
            {
                foreach (char c2 in licencedTo)
                {
                    c = c2;
                    lo = (byte)(c & 0x00ff);
                    hi = (byte)((c & 0xff00) >> 8);

                    data[offset++] = lo;
                    data[offset++] = hi;
                }
            }
            // The expiry ticks are written into the entropy high byte first: ticks of
            // 0x0102030405060708 give the bytes 01 through 08.
            ulong value = (ulong)ExpiresOn.Ticks;
            uint lsb = (uint)(value & 0xffffffff);
            uint msb = (uint)((value & 0xffffffff00000000) >> 32);
            entropy[0] = (byte)((msb & 0xff000000) >> 24);
            entropy[1] = (byte)((msb & 0x00ff0000) >> 16);
            entropy[2] = (byte)((msb & 0x0000ff00) >> 8);
            entropy[3] = (byte)(msb & 0x000000ff);
            entropy[4] = (byte)((lsb & 0xff000000) >> 24);
            entropy[5] = (byte)((lsb & 0x00ff0000) >> 16);
            entropy[6] = (byte)((lsb & 0x0000ff00) >> 8);
            entropy[7] = (byte)(lsb & 0x000000ff);

            // The same entropy has to be passed to Unprotect, so a key only opens for the same
            // expiry date on the same machine.
            data = System.Security.Cryptography.ProtectedData.Protect(data, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);

            foreach (byte b in data)
            {
                activationKey = activationKey + b.ToString("X2");
            }

            // The sum wraps within a byte: bytes 01 through 08 add up to 36, or 0x24, and a sum of
            // 0 is replaced by 13.
            byte checksum = 0;
            foreach (byte b in entropy)
            {
                checksum += b;
            }
            if (checksum == 0) checksum = 13;
            // Requires at least 26 hex characters of protected output; the result is two
            // characters longer.
            activationKey = activationKey.Substring(0, 26) + checksum.ToString("X2") + activationKey.Substring(26);

            return success;
        }

        /// <summary>
        /// Accepts a licence key only if its length matches, the name hidden in its tail equals
        /// licencedTo, and the protected part opens with this machine's entropy and holds the same
        /// name and this instance's GUID.
        /// </summary>
        public bool CheckLicenceKey(string licenceKey, string licencedTo)
        {
            string strHex = null;
            string strHex2 = null;
            string licenceKeyDecrypted = null;
            byte[] entropy = new byte[8];

            if (GetActivationKey(licencedTo, out strHex) == true)
            {
                bool success = true;

                // A fresh activation key is generated only for its length: the licence must be
                // that long plus four hex digits per character of the name.
                if (strHex.Length + licencedTo.Length * 4 != licenceKey.Length)
                {
                    success = false;
                }
                else
                {
                    ulong value = (ulong)Globals.ThisAddIn.ExpiresOn.Ticks;
                    uint lsb = (uint)(value & 0xffffffff);
                    uint msb = (uint)((value & 0xffffffff00000000) >> 32);
                    entropy[0] = (byte)((msb & 0xff000000) >> 24);
                    entropy[1] = (byte)((msb & 0x00ff0000) >> 16);
                    entropy[2] = (byte)((msb & 0x0000ff00) >> 8);
                    entropy[3] = (byte)(msb & 0x000000ff);
                    entropy[4] = (byte)((lsb & 0xff000000) >> 24);
                    entropy[5] = (byte)((lsb & 0x00ff0000) >> 16);
                    entropy[6] = (byte)((lsb & 0x0000ff00) >> 8);
                    entropy[7] = (byte)(lsb & 0x000000ff);

                    byte checksum = 0;
                    foreach (byte b in entropy)
                    {
                        checksum += b;
                    }
                    if (checksum == 0) checksum = 13;

                    // Each leading byte is shifted back by a rolling checksum that grows by half
                    // of itself after each byte, wrapping within a byte: 0x24 becomes 0x36, then
                    // 0x51.
                    for (int i = 0; i < strHex.Length; i += 2)
                    {
                        string strHexVal = licenceKey.Substring(i, 2);
                        byte ch = Convert.ToByte(strHexVal, 16);
                        ch = (byte)(ch - checksum);
                        licenceKeyDecrypted = licenceKeyDecrypted + ch.ToString("X2");
                        checksum += (byte)(checksum >> 1);
                    }

                    string strHex22 = licenceKey.Substring(licenceKeyDecrypted.Length);
                    string str2 = null;
                    // The tail holds the name as four hex digits per character, each shifted by
                    // the checksum value left after the loop above.
                    for (int i = 0; i < strHex22.Length / 4; i++)
                    {
                        string str = strHex22.Substring(i * 4, 4);
                        short ch = (short)(Convert.ToInt16(str, 16) - checksum);

                        char ch2 = Convert.ToChar(ch);
                        str2 = str2 + ch2;
                    }

                    if (licencedTo != str2) success = false;

                    if (success)
                    {
                        // Removes the two checksum characters inserted after the 26th character
                        // before turning the hex back into bytes.
                        licenceKeyDecrypted = licenceKeyDecrypted.Substring(0, 26) + licenceKeyDecrypted.Substring(28);

                        byte[] btsBlob = new byte[licenceKeyDecrypted.Length / 2];
                        for (int i = 0; i < licenceKeyDecrypted.Length / 2; i++)
                        {
                            string strHexValue = licenceKeyDecrypted.Substring(i * 2, 2);
                            btsBlob[i] = Convert.ToByte(strHexValue, 16);
                        }

                        try
                        {
                            btsBlob = System.Security.Cryptography.ProtectedData.Unprotect(btsBlob, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);
                        }
                        catch (System.Exception ex)
                        {
                            // Failure to unprotect is reported with the exception text and rejects
                            // the key.
                            MessageBox.Show("TEXT_40", "TEXT_41", MessageBoxButtons.OK, MessageBoxIcon.Error, ex.Message.ToString());
                            success = false;
                        }

                        if (success == true)
                        {
                            byte[] btsGuid = new byte[16];
                            Array.Copy(btsBlob, btsGuid, 16);


                            string licenceKeyDecrypted2 = null;
                            // Reads the name back two bytes per character, low byte first, as
                            // GetActivationKey wrote it.
                            for (int i = 16; i < btsBlob.Length; i = i + 2)
                            {
                                byte b1 = btsBlob[i];
                                byte b2 = btsBlob[i + 1];
                                short s = (short)(b1 + b2 * 256);
                                char c = (char)s;
                                licenceKeyDecrypted2 = licenceKeyDecrypted2 + c;
                            }

                            if (licenceKeyDecrypted2 != licencedTo) success = false;

                            if (success == true)
                            {
                                Guid keyGuid = new Guid(btsGuid);

                                if (keyGuid.ToString() != Globals.ThisAddIn.InstanceGuid) success = false;
                            }
                        }
                    }
                }  // count

                return success;
            } // get hex
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps the thread's UI culture, then replaces it with the LanguageId from the registry
        /// when that value is present and non-empty.
        /// </summary>
        private void SetCulture()
        {
            string langId = "";
            m_defaultCulture = Thread.CurrentThread.CurrentUICulture;

            if (RegConfig.GetConfigProperty("Main", "LanguageId", ref langId) == true)
            {
                if (langId.Length > 0)
                {
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(langId);
                }
            }
        }

        /// <summary>
        /// Opens a folder from a ribbon button: a four-character tag is the store id, otherwise 0
        /// selects the current folder's store, and the label is the store-relative path.
        /// </summary>
        public void OnCmdGoToSortFolder2010(object sender, RibbonControlEventArgs e = null)
        {
            RibbonButton btn = sender as RibbonButton;
            uint storeId = 0;

            if (btn != null)
            {                
                if (btn.Tag != null && (btn.Tag as string).Length == 4)
                {
                    storeId = Convert.ToUInt32(btn.Tag);
                }

                GoToFolder(storeId, btn.Label);
            }
        }

        /// <summary>
        /// Opens a store-relative folder path in the explorer and returns whether it was found;
        /// setting CurrentFolder raises BeforeFolderSwitch, which records it in the history.
        /// </summary>
        private bool GoToFolder(uint storeId, string path)
        {
            bool success = false;
            List<string> folders = new List<string>();
            int pos = 0;
            NameSpace mapiNS = null;
            MessageStoreInfo store = null;
            Microsoft.Office.Interop.Outlook.Store mapiStore = null;

            while ((pos = path.IndexOf('\\')) >= 0)
            {
                string folderName = path.Substring(0, pos);

                folders.Add(folderName);

                path = path.Substring(pos + 1);
            }
            folders.Add(path);

            // A store id of 0 is replaced by the database id of the current folder's store.
            if (storeId == 0)
            {
                if (m_explorer.CurrentFolder != null)
                {
                    if (Db.MessageStores.GetStoreByMapiID(m_explorer.CurrentFolder.StoreID, out store) == true)
                    {
                        storeId = store.Id;
                    }
                }
            }

            mapiNS = m_application.GetNamespace("MAPI");
            if (mapiNS != null && Db.GetMessageStore(storeId, out store) == true)
            {
                mapiStore = mapiNS.GetStoreFromID(store.MapiID);

                if (mapiStore != null)
                {
                    MAPIFolder root = mapiStore.GetRootFolder();
                    MAPIFolder mapiDest = null;

                    if (root != null)
                    {
                        // Unlike DoMessagesSort, the path is followed from the store's root
                        // folder.
                        mapiDest = GetMapiFolder(root.Folders, ref folders, 0);
                    }
                    

                    if (mapiDest != null)
                    {
                        success = true;
                        m_explorer.CurrentFolder = mapiDest;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Opens the previous history entry; the flag makes ThisAddIn_BeforeFolderSwitch lower the
        /// index instead of adding an entry.
        /// </summary>
        public bool GoToBack()
        {
            bool success = false;

            if (m_browsePath.Count > 0 && m_goBackIndex > 0)
            {
                MAPIFolder mapiDest = m_browsePath[m_goBackIndex - 1];

                m_browseGoingBack = true;
                success = true;
                m_explorer.CurrentFolder = mapiDest;
            }

            return success;
        }

        /// <summary>
        /// Opens the next history entry; the flag makes ThisAddIn_BeforeFolderSwitch raise the
        /// index.
        /// </summary>
        public bool GoToForward()
        {
            bool success = false;

            if (m_browsePath.Count > 0 && m_goBackIndex + 1 < m_browsePath.Count)
            {
                MAPIFolder mapiDest = m_browsePath[m_goBackIndex + 1];

                m_browseGoingForward = true;
                success = true;
                m_explorer.CurrentFolder = mapiDest;
            }

            return success;
        }

        private void ThisAddIn_BeforeFolderSwitch(object NewFolder, ref bool Cancel)
        {
            if (m_browseGoingBack == true)
            {
                m_goBackIndex -= 1;
            }
            else if (m_browseGoingForward == true)
            {
                m_goBackIndex += 1;
            }
            else
            {
                // A new navigation drops every entry after the current one: with A, B, C and the
                // index on B, opening D leaves A, B, D with the index on D and Forward disabled.
                while (m_browsePath.Count > (m_goBackIndex + 1))
                {
                    m_browsePath.RemoveAt(m_browsePath.Count - 1);
                }

                // The folder being opened is recorded before the switch.
                m_browsePath.Add(NewFolder as MAPIFolder);
                m_goBackIndex += 1;
            }

            // The button states follow the index after every switch, whichever path was taken.
            m_toolbarGoBack.Enabled = m_goBackIndex > 0;
            m_toolbarGoForward.Enabled = m_goBackIndex + 1 < m_browsePath.Count;
            m_browseGoingBack = false;
            m_browseGoingForward = false;
        }

        /// <summary>
        /// Wraps a command bar click in a ribbon button so OnCmdGoToSortFolder2010 can handle it:
        /// the Parameter becomes the tag and the text after " &gt; " becomes the path.
        /// </summary>
        public void OnCmdGoToFolder(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            RibbonButton btn = Globals.Factory.GetRibbonFactory().CreateRibbonButton();
            btn.Tag = Ctrl.Parameter;

            if (Ctrl.Caption.IndexOf(" > ") > 0)
            {
                btn.Label = Ctrl.Caption.Substring(Ctrl.Caption.IndexOf(" > ") + 3);
            }
            else
            {
                btn.Label = Ctrl.Caption;
            }

            OnCmdGoToSortFolder2010(btn, null);
        }

        private void ThisAddIn_SelectionChange()
        {
            uint currentStoreId = 0;
            List<string> sortFoldersPaths = null;
            bool senderProfileExists = false;
            uint selectedCount = 0;
            SenderProfile senderProfile = null;

            // DoMessagesSort announces the selection changes that its own moves cause.
            if (m_skipSelectionChange > 0)
            {
                m_skipSelectionChange--;
                return;
            }

            try
            {
                // Passing null for both the item and the folder path makes the method use the
                // explorer's selection and current folder.
                GetSortFoldersForSelection(null, null, out currentStoreId, out sortFoldersPaths, out senderProfileExists, out selectedCount, out senderProfile);
                m_selectedSenderProfile = senderProfile;

                // The sort commands get the path without its four-digit store prefix; the prefix
                // goes into Parameter only for a folder of another store.
                string currentStoreIdStr = currentStoreId.ToString("0000");
                List<string> parameters = new List<string>();
                List<string> folders = new List<string>();
                List<string> labels = new List<string>();

                foreach (string sortFolderPath in sortFoldersPaths)
                {
                    string storeIdStr = sortFolderPath.Substring(0, 4);
                    string folder = sortFolderPath.Substring(4);
                    MessageStoreInfo messageStore = null;

                    folders.Add(folder);
                    // For the selected item's store the Parameter is empty, so the commands fall
                    // back to that store: with store 2 current, 0002Inbox\A gives an empty
                    // parameter and the label Inbox\A, while 0005Old\A gives 0005 and the store's
                    // name, " > " and Old\A.
                    if (storeIdStr == currentStoreIdStr)
                    {
                        parameters.Add("");
                        labels.Add(folder);
                    }
                    else
                    {
                        parameters.Add(storeIdStr);
                        if (Db.GetMessageStore(Convert.ToUInt32(storeIdStr), out messageStore))
                            labels.Add(messageStore.Name + " > " + folder);
                        else
                            labels.Add("? > " + folder);
                    }
                }

                if (folders.Count > 0)
                {
                    // The main button shows the path without the store name even for a folder of
                    // another store; only the Go menu labels include the store.
                    m_toolbarSortMessage.Caption = folders[0];
                    m_toolbarSortMessage.Parameter = parameters[0];
                }
                else
                {
                    m_toolbarSortMessage.Caption = ResourceString.Get("TEXT_44");
                    m_toolbarSortMessage.Parameter = "";
                }
                m_toolbarSortMessage.Enabled = folders.Count > 0;

                // The popup offers the further folders, then the folder picker.
                ClearPopup(m_toolbarSortMessagePopup);
                // Starts at 1 because the first suggestion is already on the main button.
                for (int index = 1; index < folders.Count; index++)
                {
                    AddPopupButton(m_toolbarSortMessagePopup, folders[index], parameters[index], null, OnCmdSortMessage);
                }
                // The picker entry starts a new group only when folder buttons come before it.
                AddPopupButton(m_toolbarSortMessagePopup, ResourceString.Get("TEXT_120"), "", null, OnCmdSortMessageOther, folders.Count > 1);
                // Enabled whenever a mail or meeting item was counted, even without suggestions,
                // so the folder picker stays reachable.
                m_toolbarSortMessagePopup.Enabled = selectedCount > 0;

                // Every suggested folder can be opened; OnCmdGoToFolder drops the "Store > " part.
                ClearPopup(m_toolbarGoSortFolders);
                for (int index = 0; index < labels.Count; index++)
                {
                    AddPopupButton(m_toolbarGoSortFolders, labels[index], parameters[index], ResourceImages.GoSortFolder, OnCmdGoToFolder);
                }
                m_toolbarGoSortFolders.Enabled = labels.Count > 0;

                // Add Sender is offered only for exactly one selected mail whose sender has no
                // profile.
                m_toolbarAddSender.Enabled = selectedCount == 1 && m_explorer.Selection.Count == 1 && m_explorer.Selection[1] is MailItem && senderProfileExists == false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "ThisAddIn_SelectionChange");
            }
        }

        /// <summary>
        /// Rebuilds the archive list and the Go Archives popup for the newly shown folder from the
        /// configured archiving mappings of its store.
        /// </summary>
        private void ThisAddIn_FolderSwitch()
        {
            MAPIFolder currentFolder = m_explorer.CurrentFolder;
            MessageStoreInfo store = null;
            YourAssistant4Outlook.Config.ArchivingFoldersMappings mappings = null;

            try
            {
                m_archiveFolders.Clear();
                ClearPopup(m_toolbarGoArchives);

                // A folder whose store is not in the database or has no mappings ends up with an
                // empty, disabled popup.
                if (currentFolder != null &&
                    Db.MessageStores.GetStoreByMapiID(currentFolder.StoreID, out store) == true &&
                    Config.GetStoreMappings(store.Id, out mappings) == true)
                {
                    // The store-relative path, e.g. "\\Mailbox\Inbox\Projects" gives "Inbox\Projects".
                    string path = currentFolder.FolderPath;
                    if (path.Contains("\\\\")) path = path.Replace("\\\\", "");
                    if (path.IndexOf("\\") > 0) path = path.Substring(path.IndexOf("\\") + 1);

                    NameSpace mapiNS = m_application.GetNamespace("MAPI");

                    foreach (YourAssistant4Outlook.Config.ArchivingFoldersMapping mapping in mappings)
                    {
                        string archivingPath = mapping.GetArchivingFolder(path);
                        MessageStoreInfo archivingStore = null;

                        // An automatic mapping mirrors the path; the sentinel marks a folder that
                        // is never archived.
                        if (archivingPath == null && mapping.Type == YourAssistant4Outlook.Config.MappingType.Automatic) archivingPath = path;
                        if (archivingPath == null || archivingPath == "\\$$DO$$NOT$$ARCHIVE$$") continue;

                        if (Db.GetMessageStore(mapping.ArchivingStoreId, out archivingStore) == true)
                        {
                            Microsoft.Office.Interop.Outlook.Store mapiStore = mapiNS.GetStoreFromID(archivingStore.MapiID);
                            MAPIFolder root = mapiStore == null ? null : mapiStore.GetRootFolder();
                            // The archiving path is split at backslashes and followed from the
                            // archive store's root.
                            List<string> folders = new List<string>(archivingPath.Split('\\'));
                            MAPIFolder archivingFolder = root == null ? null : GetMapiFolder(root.Folders, ref folders, 0);

                            if (archivingFolder != null)
                            {
                                m_archiveFolders.Add(archivingFolder);
                                // The button label combines the store name and the path;
                                // OnCmdGoToFolder strips the name again and uses the four-digit
                                // store id in the Parameter.
                                AddPopupButton(m_toolbarGoArchives, archivingStore.Name + " > " + archivingPath, archivingStore.Id.ToString("0000"),
                                               ResourceImages.GoArchive, OnCmdGoToFolder);
                            }
                        }
                    }
                }

                m_toolbarGoArchives.Enabled = m_archiveFolders.Count > 0;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex.Message.ToString(), "ThisAddIn_FolderSwitch");
            }
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // FinishInitialization calls this before OnStartup, so both handlers are attached
            // before Startup is raised.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
