// Stand-in for the VSTO ribbon objects: the ribbon factory and the tab, group, box, button, menu and
// separator it creates. They hold what the add-in sets (also what ComponentResourceManager.ApplyResources
// sets by reflection: Label, Image, ScreenTip, ...) and raise Click and ItemsLoading; InspectorWindow
// renders them and re-renders them whenever Changed is raised.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace OutlookStandIn.Tools
{
    public class StandInRibbonFactory : RibbonFactory
    {
        private StandInRibbonPositionStatics m_position = new StandInRibbonPositionStatics();

        public RibbonPositionStatics RibbonPosition
        {
            get
            {
                return m_position;
            }
        }

        public RibbonBox CreateRibbonBox()
        {
            return new StandInRibbonBox();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new StandInRibbonButton();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new StandInRibbonGroup();
        }

        public RibbonMenu CreateRibbonMenu()
        {
            return new StandInRibbonMenu();
        }

        public RibbonSeparator CreateRibbonSeparator()
        {
            return new StandInRibbonSeparator();
        }

        public RibbonTab CreateRibbonTab()
        {
            return new StandInRibbonTab();
        }
    }

    public class StandInRibbonPositionStatics : RibbonPositionStatics
    {
        public RibbonPosition BeforeOfficeId(string officeId)
        {
            return new StandInRibbonPosition("Before", officeId);
        }
    }

    public class StandInRibbonPosition : RibbonPosition
    {
        public StandInRibbonPosition(string placement, string officeId)
        {
            Placement = placement;
            OfficeId = officeId;
        }

        public string Placement { get; private set; }

        public string OfficeId { get; private set; }
    }

    public class StandInRibbonControlId : RibbonControlId
    {
        public string OfficeId { get; set; }

        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class StandInRibbonControlEventArgs : RibbonControlEventArgs
    {
        public StandInRibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; private set; }
    }

    public class StandInRibbonUIEventArgs : RibbonUIEventArgs
    {
    }

    /// <summary>
    /// A list that raises StandInRibbonComponent.Changed when it changes.
    /// </summary>
    public class RibbonItemList<T> : Collection<T>
    {
        /// <summary>
        /// Every insert, removal, replacement or clear raises Changed once, so adding three
        /// controls one after another re-renders the window three times.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            StandInRibbonComponent.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            StandInRibbonComponent.OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            StandInRibbonComponent.OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            StandInRibbonComponent.OnChanged();
        }
    }

    public class StandInRibbonComponent : Component, RibbonComponent
    {
        private string m_label;

        /// <summary>
        /// Raised after any ribbon object changes.
        /// </summary>
        public static event EventHandler Changed;

        internal static void OnChanged()
        {
            EventHandler changed = Changed;
            if (changed != null)
            {
                changed(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only Label, Enabled, Visible and the item lists raise Changed. Setting Tag, Name,
        /// ScreenTip, Image, ControlSize and the like changes nothing on screen until some other
        /// change triggers a re-render.
        /// </summary>
        public object Tag { get; set; }

        public string Name { get; set; }

        public string Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
                OnChanged();
            }
        }

        /// <summary>
        /// These layout methods have empty bodies here, so changes made between SuspendLayout and
        /// ResumeLayout still raise Changed one by one at once.
        /// </summary>
        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }

        public void SuspendLayout()
        {
        }
    }

    public class StandInRibbonControl : StandInRibbonComponent, RibbonControl
    {
        private bool m_enabled = true;
        private bool m_visible = true;

        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;
                OnChanged();
            }
        }

        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
                OnChanged();
            }
        }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public string KeyTip { get; set; }

        public string Description { get; set; }
    }

    public class StandInRibbonTab : StandInRibbonComponent, RibbonTab
    {
        private RibbonItemList<RibbonGroup> m_groups = new RibbonItemList<RibbonGroup>();

        public StandInRibbonTab()
        {
            ControlId = new StandInRibbonControlId();
        }

        public IList<RibbonGroup> Groups
        {
            get
            {
                return m_groups;
            }
        }

        public RibbonControlId ControlId { get; set; }

        public string KeyTip { get; set; }
    }

    public class StandInRibbonGroup : StandInRibbonComponent, RibbonGroup
    {
        private RibbonItemList<RibbonControl> m_items = new RibbonItemList<RibbonControl>();
        private bool m_visible = true;

        public IList<RibbonControl> Items
        {
            get
            {
                return m_items;
            }
        }

        public RibbonPosition Position { get; set; }

        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
                OnChanged();
            }
        }

        public string KeyTip { get; set; }

        public Image Image { get; set; }
    }

    public class StandInRibbonBox : StandInRibbonControl, RibbonBox
    {
        private RibbonItemList<RibbonControl> m_items = new RibbonItemList<RibbonControl>();

        public RibbonBoxStyle BoxStyle { get; set; }

        public IList<RibbonControl> Items
        {
            get
            {
                return m_items;
            }
        }
    }

    public class StandInRibbonButton : StandInRibbonControl, RibbonButton
    {
        public event RibbonControlEventHandler Click;

        public RibbonControlSize ControlSize { get; set; }

        public bool ShowImage { get; set; }

        public bool ShowLabel { get; set; } = true;

        public Image Image { get; set; }

        public string OfficeImageId { get; set; }

        /// <summary>
        /// Raises Click as the ribbon does, with the button as sender.
        /// </summary>
        public void PerformClick()
        {
            if (Click != null)
            {
                Click(this, new StandInRibbonControlEventArgs(this));
            }
        }
    }

    public class StandInRibbonMenu : StandInRibbonControl, RibbonMenu
    {
        private RibbonItemList<RibbonControl> m_items = new RibbonItemList<RibbonControl>();

        public event RibbonControlEventHandler ItemsLoading;

        public IList<RibbonControl> Items
        {
            get
            {
                return m_items;
            }
        }

        public bool Dynamic { get; set; }

        public bool ShowLabel { get; set; } = true;

        public bool ShowImage { get; set; }

        public Image Image { get; set; }

        public string OfficeImageId { get; set; }

        public RibbonControlSize ControlSize { get; set; }

        /// <summary>
        /// Raised by the window before a dynamic menu opens.
        /// </summary>
        public void OnItemsLoading()
        {
            // A menu that is not Dynamic never raises ItemsLoading, even when handlers are
            // attached.
            if (Dynamic && ItemsLoading != null)
            {
                ItemsLoading(this, new StandInRibbonControlEventArgs(this));
            }
        }
    }

    public class StandInRibbonSeparator : StandInRibbonControl, RibbonSeparator
    {
    }
}
