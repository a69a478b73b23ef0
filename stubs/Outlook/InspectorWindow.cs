// Stand-in for Outlook's inspector: the window that shows one item. It creates the add-in's ribbons
// whose RibbonType fits the item (for a received mail, "Microsoft.Outlook.Mail.Read"), sets their
// Context to this inspector, raises Load and renders their groups, buttons and menus in a tool strip;
// a click raises the control's Click. A new mail is shown with editable fields and a Send button.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using OutlookStandIn.Tools;

namespace OutlookStandIn.Outlook
{
    public class InspectorWindow : Form, Inspector
    {
        private OutlookApplication m_application;
        private OutlookItem m_item;
        private List<RibbonBase> m_ribbons = new List<RibbonBase>();
        private ToolStrip m_ribbonStrip = new ToolStrip();
        private TextBox m_to = new TextBox();
        private TextBox m_subject = new TextBox();
        private TextBox m_body = new TextBox();
        private bool m_ribbonPending;

        internal InspectorWindow(OutlookApplication application, OutlookItem item)
        {
            m_application = application;
            m_item = item;

            Text = (item.Subject != null && item.Subject.Length > 0 ? item.Subject : "Untitled") + " - Message";
            Size = new Size(700, 500);
            m_body.Multiline = true;
            m_body.ScrollBars = ScrollBars.Vertical;
            m_body.Dock = DockStyle.Fill;
            m_ribbonStrip.Dock = DockStyle.Top;
            m_ribbonStrip.GripStyle = ToolStripGripStyle.Hidden;

            OutlookMailItem mail = item as OutlookMailItem;
            if (mail != null && mail.IsNew)
            {
                // A new mail: To, Subject and Body can be edited, and Send sends it.
                TableLayoutPanel fields = new TableLayoutPanel();
                fields.Dock = DockStyle.Top;
                fields.ColumnCount = 2;
                fields.RowCount = 2;
                fields.Height = 60;
                fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
                fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                m_to.Dock = DockStyle.Fill;
                m_subject.Dock = DockStyle.Fill;
                m_to.Text = mail.RecipientList.ToString(1);
                m_subject.Text = mail.Subject;
                fields.Controls.Add(new Label() { Text = "To:", AutoSize = true }, 0, 0);
                fields.Controls.Add(m_to, 1, 0);
                fields.Controls.Add(new Label() { Text = "Subject:", AutoSize = true }, 0, 1);
                fields.Controls.Add(m_subject, 1, 1);
                m_body.Text = mail.Body;
                ToolStrip sendStrip = new ToolStrip();
                sendStrip.GripStyle = ToolStripGripStyle.Hidden;
                sendStrip.Items.Add("Send", null, delegate
                {
                    Send();
                });
                Controls.Add(m_body);
                Controls.Add(fields);
                Controls.Add(sendStrip);
            }
            else
            {
                m_body.ReadOnly = true;
                m_body.Text = "From: " + item.SenderName + " <" + item.SenderEmailAddress + ">\r\n" +
                              "To: " + item.RecipientList.ToString(1) + "\r\n" +
                              "Cc: " + item.RecipientList.ToString(2) + "\r\n" +
                              "Subject: " + item.Subject + "\r\n" +
                              "Received: " + item.ReceivedTime.ToString("g") + "\r\n" +
                              "Categories: " + item.Categories + "\r\n\r\n" +
                              item.Body;
                Controls.Add(m_body);
            }
            Controls.Add(m_ribbonStrip);

            StandInRibbonComponent.Changed += Ribbon_Changed;
            CreateHandle();
            LoadRibbons();
        }

        public object CurrentItem
        {
            get
            {
                return m_item;
            }
        }

        public OutlookItem Item
        {
            get
            {
                return m_item;
            }
        }

        public List<RibbonBase> Ribbons
        {
            get
            {
                return m_ribbons;
            }
        }

        public ToolStrip RibbonStrip
        {
            get
            {
                return m_ribbonStrip;
            }
        }

        /// <summary>
        /// The ribbon type Outlook gives this inspector.
        /// </summary>
        public string RibbonType
        {
            get
            {
                // Meeting and post items always get a Read type here, even when they are new;
                // Outlook also has compose types for them, such as Microsoft.Outlook.Post.Compose
                // for a new post.
                if (m_item is OutlookMeetingItem)
                {
                    return "Microsoft.Outlook.MeetingRequest.Read";
                }
                if (m_item is OutlookPostItem)
                {
                    return "Microsoft.Outlook.Post.Read";
                }
                if (((OutlookMailItem)m_item).IsNew)
                {
                    return "Microsoft.Outlook.Mail.Compose";
                }
                return "Microsoft.Outlook.Mail.Read";
            }
        }

        /// <summary>
        /// Creates each ribbon class of the add-in whose RibbonType lists this inspector's type, sets
        /// its Context and raises its Load.
        /// </summary>
        private void LoadRibbons()
        {
            if (m_application.AddInAssembly == null)
            {
                return;
            }
            foreach (Type type in m_application.AddInAssembly.GetTypes())
            {
                if (!type.IsSubclassOf(typeof(RibbonBase)) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                RibbonBase ribbon = (RibbonBase)Activator.CreateInstance(type);
                if (Array.IndexOf(ribbon.RibbonType.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries), RibbonType) < 0)
                {
                    ribbon.Dispose();
                    continue;
                }
                ribbon.Context = this;
                m_ribbons.Add(ribbon);
                ribbon.OnLoad(new StandInRibbonUIEventArgs());
            }
            RenderRibbons();
        }

        private void Ribbon_Changed(object sender, EventArgs e)
        {
            if (m_ribbonPending || IsDisposed || !IsHandleCreated)
            {
                return;
            }
            m_ribbonPending = true;
            BeginInvoke((MethodInvoker)RenderRibbons);
        }

        /// <summary>
        /// Renders the groups of all ribbons into the tool strip: the group's label, then its controls.
        /// </summary>
        public void RenderRibbons()
        {
            m_ribbonPending = false;
            m_ribbonStrip.Items.Clear();
            foreach (RibbonBase ribbon in m_ribbons)
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                {
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        if (!group.Visible)
                        {
                            continue;
                        }
                        if (m_ribbonStrip.Items.Count > 0)
                        {
                            m_ribbonStrip.Items.Add(new ToolStripSeparator());
                        }
                        ToolStripLabel label = new ToolStripLabel(((StandInRibbonGroup)group).Label);
                        label.Font = new Font(m_ribbonStrip.Font, FontStyle.Bold);
                        m_ribbonStrip.Items.Add(label);
                        AddRibbonControls(m_ribbonStrip.Items, group.Items);
                    }
                }
            }
        }

        /// <summary>
        /// Only boxes, separators, menus and buttons get a tool-strip item here, and a box is
        /// flattened into the surrounding items. A control of any other kind is left out, so it is
        /// not drawn at all, although Office would show it in the group. Boxes, menus and buttons
        /// that are not visible are left out too.
        /// </summary>
        private void AddRibbonControls(ToolStripItemCollection items, IList<RibbonControl> controls)
        {
            foreach (RibbonControl control in controls)
            {
                StandInRibbonControl standIn = control as StandInRibbonControl;
                if (standIn == null || !standIn.Visible)
                {
                    continue;
                }
                if (control is StandInRibbonBox)
                {
                    AddRibbonControls(items, ((StandInRibbonBox)control).Items);
                }
                else if (control is StandInRibbonSeparator)
                {
                    items.Add(new ToolStripSeparator());
                }
                else if (control is StandInRibbonMenu)
                {
                    StandInRibbonMenu menu = (StandInRibbonMenu)control;
                    ToolStripItem item;
                    if (items == m_ribbonStrip.Items)
                    {
                        item = new ToolStripDropDownButton();
                    }
                    else
                    {
                        item = new ToolStripMenuItem();
                    }
                    ToolStripDropDownItem dropDown = (ToolStripDropDownItem)item;
                    AddRibbonControls(dropDown.DropDownItems, menu.Items);
                    dropDown.DropDownOpening += delegate
                    {
                        menu.OnItemsLoading();
                        dropDown.DropDownItems.Clear();
                        AddRibbonControls(dropDown.DropDownItems, menu.Items);
                    };
                    SetItem(item, menu, menu.Label, menu.ShowLabel, menu.Image);
                    if (item.Text.Length == 0 && item.Image == null)
                    {
                        item.Text = "\u25BC";
                    }
                    items.Add(item);
                }
                else if (control is StandInRibbonButton)
                {
                    StandInRibbonButton button = (StandInRibbonButton)control;
                    ToolStripItem item;
                    if (items == m_ribbonStrip.Items)
                    {
                        item = new ToolStripButton();
                    }
                    else
                    {
                        item = new ToolStripMenuItem();
                    }
                    item.Click += delegate
                    {
                        button.PerformClick();
                    };
                    SetItem(item, button, button.Label, button.ShowLabel, button.Image);
                    items.Add(item);
                }
            }
        }

        private static void SetItem(ToolStripItem item, StandInRibbonControl control, string label, bool showLabel, Image image)
        {
            item.Image = image;
            item.Text = showLabel || image == null ? (label ?? "") : "";
            item.ToolTipText = control.ScreenTip ?? label;
            item.Enabled = control.Enabled;
            item.Tag = control;
        }

        /// <summary>
        /// Clicks the enabled ribbon button, at any depth, with this label or name; returns false when
        /// there is none.
        /// </summary>
        public bool ClickRibbonButton(string labelOrName)
        {
            foreach (RibbonBase ribbon in m_ribbons)
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                {
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        StandInRibbonButton button = FindButton(group.Items, labelOrName);
                        if (button != null)
                        {
                            button.PerformClick();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static StandInRibbonButton FindButton(IList<RibbonControl> controls, string labelOrName)
        {
            foreach (RibbonControl control in controls)
            {
                StandInRibbonButton button = control as StandInRibbonButton;
                // Visible is never checked in this search, so a button in a hidden group, box or
                // menu is still found and clicked. In Office a user could not click such a button.
                // Every menu passed on the way also has its OnItemsLoading raised, even when that
                // menu is never opened.
                if (button != null && button.Enabled && (button.Label == labelOrName || button.Name == labelOrName))
                {
                    return button;
                }
                IList<RibbonControl> children = null;
                if (control is StandInRibbonBox)
                {
                    children = ((StandInRibbonBox)control).Items;
                }
                else if (control is StandInRibbonMenu)
                {
                    ((StandInRibbonMenu)control).OnItemsLoading();
                    children = ((StandInRibbonMenu)control).Items;
                }
                if (children != null)
                {
                    button = FindButton(children, labelOrName);
                    if (button != null)
                    {
                        return button;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the new mail shown: To (separated by ';'), Subject and Body are taken from the fields.
        /// </summary>
        public void Send()
        {
            OutlookMailItem mail = (OutlookMailItem)m_item;
            mail.Subject = m_subject.Text;
            mail.Body = m_body.Text;
            mail.RecipientList.Clear();
            foreach (string name in m_to.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (name.Trim().Length > 0)
                {
                    mail.Recipients.Add(name.Trim());
                }
            }
            mail.Send();
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_body.Select(0, 0);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            StandInRibbonComponent.Changed -= Ribbon_Changed;
            foreach (RibbonBase ribbon in m_ribbons)
            {
                ribbon.OnClose();
            }
            m_ribbons.Clear();
            base.OnFormClosed(e);
        }
    }
}
