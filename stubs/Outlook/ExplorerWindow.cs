// Stand-in for Outlook's explorer: the main window with the command bars the add-in adds (the menu bar
// as a MenuStrip, each visible toolbar as a ToolStrip), the folder tree of every store and the items of
// the current folder with multiple selection. It raises SelectionChange, BeforeFolderSwitch and
// FolderSwitch like Outlook. Tests can drive it without a user: SwitchFolder, SelectItems, ClickButton,
// OpenItem and DeliverIncoming do what the mouse does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OutlookStandIn.Office;

namespace OutlookStandIn.Outlook
{
    /// <summary>
    /// Keeps the current folder and the selected items as its own state and mirrors them into the
    /// folder tree and the item list, while the m_updating flag marks changes made by code so that
    /// the tree and list handlers turn only user actions into SwitchFolder and SelectionChange.
    /// Command-bar changes and list clicks set a pending flag and post one BeginInvoke, so a burst
    /// of changes is handled once, after the current handler returns, and mailbox item changes are
    /// always posted the same way. The handle is created in the constructor, so this posting works
    /// before the window is shown.
    /// </summary>
    public class ExplorerWindow : Form, Explorer
    {
        public const string DeliverIncomingTag = "OutlookStandIn.DeliverIncoming";

        private OutlookApplication m_application;
        private OfficeCommandBars m_commandBars = new OfficeCommandBars();
        private OutlookFolder m_currentFolder;
        private List<OutlookItem> m_selection = new List<OutlookItem>();
        private MenuStrip m_menuStrip = new MenuStrip();
        private Panel m_toolPanel = new Panel();
        private List<ToolStrip> m_toolStrips = new List<ToolStrip>();
        private SplitContainer m_split = new SplitContainer();
        private TreeView m_tree = new TreeView();
        private ListView m_list = new ListView();
        private bool m_updating;
        private bool m_barsPending;
        private bool m_selectionPending;

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;

        internal ExplorerWindow(OutlookApplication application)
        {
            m_application = application;

            Text = "Outlook";
            Size = new Size(1000, 650);
            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            m_tree.AfterSelect += Tree_AfterSelect;
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.MultiSelect = true;
            m_list.HideSelection = false;
            m_list.Columns.Add("From", 180);
            m_list.Columns.Add("Subject", 330);
            m_list.Columns.Add("Received", 130);
            m_list.Columns.Add("Categories", 160);
            m_list.SelectedIndexChanged += List_SelectedIndexChanged;
            m_list.DoubleClick += List_DoubleClick;
            m_split.Dock = DockStyle.Fill;
            m_split.FixedPanel = FixedPanel.Panel1;
            m_split.Panel1.Controls.Add(m_tree);
            m_split.Panel2.Controls.Add(m_list);
            m_toolPanel.Dock = DockStyle.Top;
            m_toolPanel.Height = 0;
            Controls.Add(m_split);
            Controls.Add(m_toolPanel);
            Controls.Add(m_menuStrip);
            MainMenuStrip = m_menuStrip;
            m_split.SplitterDistance = 250;

            // Outlook's own File menu, with the command that delivers the mailbox file's incoming mail.
            OfficeCommandBarPopup file = (OfficeCommandBarPopup)m_commandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            file.Caption = "File";
            OfficeCommandBarButton deliver = (OfficeCommandBarButton)file.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            deliver.Caption = "Deliver incoming mail";
            deliver.Tag = DeliverIncomingTag;
            deliver.Click += delegate(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                DeliverIncoming();
            };
            OfficeCommandBarButton exit = (OfficeCommandBarButton)file.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            exit.Caption = "Exit";
            exit.Click += delegate(CommandBarButton Ctrl, ref bool CancelDefault)
            {
                Close();
            };

            m_commandBars.Changed += delegate
            {
                ScheduleCommandBars();
            };
            m_application.Mailbox.ItemsChanged += Mailbox_ItemsChanged;
            m_application.Mailbox.FoldersChanged += delegate
            {
                RunOnWindowThread(FillTree);
            };

            // The handle is made now, so changes from other threads can be posted to this window
            // even while it is not shown; the tree and list get theirs so they work unshown too.
            CreateHandle();
            IntPtr handle = m_tree.Handle;
            handle = m_list.Handle;
            m_currentFolder = m_application.Mailbox.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            FillTree();
            FillList();
            RebuildCommandBars();
        }

        public CommandBars CommandBars
        {
            get
            {
                return m_commandBars;
            }
        }

        public OfficeCommandBars CommandBarSet
        {
            get
            {
                return m_commandBars;
            }
        }

        /// <summary>
        /// Setting it switches folders as the user does, raising BeforeFolderSwitch and FolderSwitch.
        /// </summary>
        public MAPIFolder CurrentFolder
        {
            get
            {
                return m_currentFolder;
            }
            set
            {
                SwitchFolder((OutlookFolder)value);
            }
        }

        public Selection Selection
        {
            get
            {
                return new OutlookSelection(m_selection);
            }
        }

        public List<OutlookItem> SelectedItems
        {
            get
            {
                return new List<OutlookItem>(m_selection);
            }
        }

        public MenuStrip MenuStrip
        {
            get
            {
                return m_menuStrip;
            }
        }

        public List<ToolStrip> ToolStrips
        {
            get
            {
                return m_toolStrips;
            }
        }

        public TreeView FolderTree
        {
            get
            {
                return m_tree;
            }
        }

        public ListView ItemList
        {
            get
            {
                return m_list;
            }
        }

        /// <summary>
        /// Shows another folder. A handler of BeforeFolderSwitch may cancel; then false is returned and
        /// the current folder stays.
        /// </summary>
        public bool SwitchFolder(OutlookFolder folder)
        {
            if (folder == m_currentFolder)
            {
                return true;
            }
            bool cancel = false;
            if (BeforeFolderSwitch != null)
            {
                BeforeFolderSwitch(folder, ref cancel);
            }
            if (cancel)
            {
                SelectTreeNode(m_tree.Nodes);
                return false;
            }
            m_currentFolder = folder;
            bool hadSelection = m_selection.Count > 0;
            m_selection = new List<OutlookItem>();
            SelectTreeNode(m_tree.Nodes);
            FillList();
            if (FolderSwitch != null)
            {
                FolderSwitch();
            }
            if (hadSelection && SelectionChange != null)
            {
                SelectionChange();
            }
            return true;
        }

        /// <summary>
        /// Selects these items of the current folder, as the user does, and raises SelectionChange.
        /// </summary>
        public void SelectItems(params OutlookItem[] items)
        {
            m_selection = new List<OutlookItem>(items);
            ShowSelection();
            if (SelectionChange != null)
            {
                SelectionChange();
            }
        }

        /// <summary>
        /// Clicks the enabled, visible command bar button with this caption or tag; returns false when
        /// there is none.
        /// </summary>
        public bool ClickButton(string captionOrTag)
        {
            foreach (OfficeCommandBarButton button in m_commandBars.GetButtons())
            {
                if ((button.Caption == captionOrTag || button.Tag == captionOrTag) && button.Enabled && button.Visible)
                {
                    button.PerformClick();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens an inspector on an item, as a double-click does.
        /// </summary>
        public InspectorWindow OpenItem(OutlookItem item)
        {
            return m_application.Display(item);
        }

        public List<OutlookItem> DeliverIncoming()
        {
            return m_application.DeliverIncoming();
        }

        /// <summary>
        /// Runs an action on this window's thread: at once when called there, else posted.
        /// </summary>
        private void RunOnWindowThread(MethodInvoker action)
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void Mailbox_ItemsChanged(OutlookFolder folder, OutlookItem item)
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            // Posted even on this thread: the add-in is often in the middle of moving a selection.
            BeginInvoke((MethodInvoker)delegate
            {
                if (folder != m_currentFolder)
                {
                    return;
                }
                FillList();
                if (item != null && m_selection.Contains(item) && item.Folder != m_currentFolder)
                {
                    // A new list, as Selection may be read from another thread meanwhile.
                    List<OutlookItem> selection = new List<OutlookItem>(m_selection);
                    selection.Remove(item);
                    m_selection = selection;
                    ShowSelection();
                    if (SelectionChange != null)
                    {
                        SelectionChange();
                    }
                }
            });
        }

        private void FillTree()
        {
            m_updating = true;
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            foreach (OutlookStore store in m_application.Mailbox.Stores)
            {
                TreeNode node = AddTreeNode(m_tree.Nodes, store.Root);
                node.Expand();
            }
            m_tree.EndUpdate();
            SelectTreeNode(m_tree.Nodes);
            m_updating = false;
        }

        private TreeNode AddTreeNode(TreeNodeCollection nodes, OutlookFolder folder)
        {
            TreeNode node = nodes.Add(folder.Name);
            node.Tag = folder;
            foreach (OutlookFolder subFolder in folder.GetFolders())
            {
                AddTreeNode(node.Nodes, subFolder);
            }
            return node;
        }

        private bool SelectTreeNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == m_currentFolder)
                {
                    bool updating = m_updating;
                    m_updating = true;
                    m_tree.SelectedNode = node;
                    m_updating = updating;
                    return true;
                }
                if (SelectTreeNode(node.Nodes))
                {
                    return true;
                }
            }
            return false;
        }

        private void FillList()
        {
            m_updating = true;
            m_list.BeginUpdate();
            m_list.Items.Clear();
            List<OutlookItem> items = m_currentFolder.GetItems();
            // Newest first, as Outlook shows them.
            items.Sort(delegate(OutlookItem a, OutlookItem b)
            {
                return b.ReceivedTime.CompareTo(a.ReceivedTime);
            });
            foreach (OutlookItem item in items)
            {
                ListViewItem listItem = new ListViewItem(new string[]
                {
                    item.SenderName,
                    item.Subject,
                    item.ReceivedTime == Mailbox.NoDate ? "" : item.ReceivedTime.ToString("g"),
                    item.Categories
                });
                listItem.Tag = item;
                if (item.UnRead)
                {
                    listItem.Font = new Font(m_list.Font, FontStyle.Bold);
                }
                m_list.Items.Add(listItem);
            }
            m_list.EndUpdate();
            Text = m_currentFolder.Name + " - Outlook";
            m_updating = false;
            ShowSelection();
        }

        private void ShowSelection()
        {
            m_updating = true;
            foreach (ListViewItem listItem in m_list.Items)
            {
                listItem.Selected = m_selection.Contains((OutlookItem)listItem.Tag);
            }
            m_updating = false;
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!m_updating && e.Node != null)
            {
                SwitchFolder((OutlookFolder)e.Node.Tag);
            }
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One click changes several items; the selection is read once they are done.
            if (m_updating || m_selectionPending)
            {
                return;
            }
            m_selectionPending = true;
            BeginInvoke((MethodInvoker)delegate
            {
                m_selectionPending = false;
                List<OutlookItem> selection = new List<OutlookItem>();
                foreach (ListViewItem listItem in m_list.SelectedItems)
                {
                    selection.Add((OutlookItem)listItem.Tag);
                }
                if (selection.Count != m_selection.Count || !selection.TrueForAll(m_selection.Contains))
                {
                    m_selection = selection;
                    if (SelectionChange != null)
                    {
                        SelectionChange();
                    }
                }
            });
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count > 0)
            {
                OpenItem((OutlookItem)m_list.SelectedItems[0].Tag);
            }
        }

        private void ScheduleCommandBars()
        {
            if (m_barsPending || IsDisposed || !IsHandleCreated)
            {
                return;
            }
            m_barsPending = true;
            BeginInvoke((MethodInvoker)RebuildCommandBars);
        }

        /// <summary>
        /// Renders the command bars again: the menu bar into the menu strip, each visible toolbar into
        /// a tool strip.
        /// </summary>
        public void RebuildCommandBars()
        {
            m_barsPending = false;
            m_menuStrip.Items.Clear();
            AddControls(m_menuStrip.Items, ((OfficeCommandBar)m_commandBars.ActiveMenuBar).ControlList, true);

            foreach (ToolStrip strip in m_toolStrips)
            {
                m_toolPanel.Controls.Remove(strip);
                strip.Dispose();
            }
            m_toolStrips.Clear();
            int height = 0;
            foreach (OfficeCommandBar bar in m_commandBars.Bars)
            {
                if (bar.IsMenuBar || !bar.Visible)
                {
                    continue;
                }
                ToolStrip strip = new ToolStrip();
                strip.Name = bar.Name;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Dock = DockStyle.Top;
                AddControls(strip.Items, bar.ControlList, false);
                m_toolStrips.Add(strip);
                height += strip.Height;
            }
            // Docked controls added later sit higher, so the strips are added last first.
            for (int i = m_toolStrips.Count - 1; i >= 0; i--)
            {
                m_toolPanel.Controls.Add(m_toolStrips[i]);
            }
            m_toolPanel.Height = height;
        }

        private void AddControls(ToolStripItemCollection items, OfficeCommandBarControls controls, bool menu)
        {
            foreach (OfficeCommandBarControl control in controls.List)
            {
                if (!control.Visible)
                {
                    continue;
                }
                if (control.BeginGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                ToolStripItem item;
                string text = control.Caption;
                if (control is OfficeCommandBarPopup)
                {
                    ToolStripDropDownItem dropDown;
                    if (menu)
                    {
                        dropDown = new ToolStripMenuItem();
                    }
                    else
                    {
                        dropDown = new ToolStripDropDownButton();
                    }
                    AddControls(dropDown.DropDownItems, ((OfficeCommandBarPopup)control).ControlList, true);
                    item = dropDown;
                    if (text == null || text.Trim().Length == 0)
                    {
                        text = "\u25BC";
                    }
                }
                else
                {
                    OfficeCommandBarButton button = (OfficeCommandBarButton)control;
                    if (menu)
                    {
                        item = new ToolStripMenuItem();
                    }
                    else
                    {
                        item = new ToolStripButton();
                    }
                    item.Click += delegate
                    {
                        button.PerformClick();
                    };
                    // Icons are not drawn, so an icon-only button shows its tooltip or tag instead.
                    if (text == null || text.Length == 0)
                    {
                        text = control.TooltipText != null && control.TooltipText.Length > 0 ? control.TooltipText : control.Tag;
                    }
                }
                item.Text = text;
                item.ToolTipText = control.TooltipText;
                item.Enabled = control.Enabled;
                item.Tag = control;
                items.Add(item);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (InspectorWindow inspector in new List<InspectorWindow>(m_application.Inspectors))
            {
                inspector.Close();
            }
            m_application.Mailbox.ItemsChanged -= Mailbox_ItemsChanged;
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The items selected in the explorer when Selection was read; 1-based.
    /// </summary>
    public class OutlookSelection : Selection
    {
        private List<OutlookItem> m_items;

        internal OutlookSelection(List<OutlookItem> items)
        {
            m_items = new List<OutlookItem>(items);
        }

        public int Count
        {
            get
            {
                return m_items.Count;
            }
        }

        public object this[object Index]
        {
            get
            {
                return m_items[Convert.ToInt32(Index) - 1];
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
