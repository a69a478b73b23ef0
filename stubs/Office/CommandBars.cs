// Stand-in for Office's command bars: the explorer's menu bar and toolbars with their buttons and
// popups. The objects only hold state and raise Click; ExplorerWindow renders them as WinForms menus
// and tool strips and re-renders them whenever Changed is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace OutlookStandIn.Office
{
    public class OfficeCommandBars : CommandBars
    {
        private List<OfficeCommandBar> m_bars = new List<OfficeCommandBar>();
        private OfficeCommandBar m_menuBar;

        /// <summary>
        /// Raised after any bar or control changes.
        /// </summary>
        public event EventHandler Changed;

        public OfficeCommandBars()
        {
            m_menuBar = new OfficeCommandBar(this, "Menu Bar");
            m_menuBar.Visible = true;
            m_bars.Add(m_menuBar);
        }

        public List<OfficeCommandBar> Bars
        {
            get
            {
                return m_bars;
            }
        }

        /// <summary>
        /// A new bar is hidden until its Visible is set, as in Office.
        /// </summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            // Only the name is kept: Position, MenuBar and Temporary are ignored in this stub. In
            // Office, Position sets where the bar docks and a Temporary bar is deleted when the
            // application closes; here every visible bar is drawn as a tool strip at the top.
            OfficeCommandBar bar = new OfficeCommandBar(this, Name as string);
            m_bars.Add(bar);
            OnChanged();
            return bar;
        }

        public CommandBar ActiveMenuBar
        {
            get
            {
                return m_menuBar;
            }
        }

        /// <summary>
        /// Index is 1-based or a bar's name; an unknown name throws, as in Office.
        /// </summary>
        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    foreach (OfficeCommandBar bar in m_bars)
                    {
                        if (bar.Name == (string)Index)
                        {
                            return bar;
                        }
                    }
                    throw new ArgumentException("Value does not fall within the expected range.");
                }
                return m_bars[Convert.ToInt32(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_bars.GetEnumerator();
        }

        internal void Remove(OfficeCommandBar bar)
        {
            m_bars.Remove(bar);
            OnChanged();
        }

        internal void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// All buttons of all bars, also those inside popups.
        /// </summary>
        public List<OfficeCommandBarButton> GetButtons()
        {
            List<OfficeCommandBarButton> buttons = new List<OfficeCommandBarButton>();
            foreach (OfficeCommandBar bar in m_bars)
            {
                bar.ControlList.CollectButtons(buttons);
            }
            return buttons;
        }
    }

    public class OfficeCommandBar : CommandBar
    {
        private OfficeCommandBars m_bars;
        private string m_name;
        private bool m_visible;
        private OfficeCommandBarControls m_controls;

        internal OfficeCommandBar(OfficeCommandBars bars, string name)
        {
            m_bars = bars;
            m_name = name;
            m_controls = new OfficeCommandBarControls(bars);
        }

        public CommandBarControls Controls
        {
            get
            {
                return m_controls;
            }
        }

        public OfficeCommandBarControls ControlList
        {
            get
            {
                return m_controls;
            }
        }

        public void Delete()
        {
            m_bars.Remove(this);
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
                m_bars.OnChanged();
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
                m_bars.OnChanged();
            }
        }

        /// <summary>
        /// True for the menu bar, which is shown as a menu strip.
        /// </summary>
        public bool IsMenuBar
        {
            get
            {
                return m_bars.ActiveMenuBar == this;
            }
        }
    }

    public class OfficeCommandBarControls : CommandBarControls
    {
        private OfficeCommandBars m_bars;
        private List<OfficeCommandBarControl> m_list = new List<OfficeCommandBarControl>();

        internal OfficeCommandBarControls(OfficeCommandBars bars)
        {
            m_bars = bars;
        }

        public List<OfficeCommandBarControl> List
        {
            get
            {
                return m_list;
            }
        }

        /// <summary>
        /// Adds a button (Type omitted or msoControlButton) or a popup; Before is the 1-based position,
        /// omitted for the end.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            OfficeCommandBarControl control;
            // Every Type other than msoControlPopup, such as msoControlEdit or msoControlComboBox,
            // gives a plain button in this stub, and Id and Temporary are ignored. Office instead
            // creates a control of the given Type and, for a nonzero Id, a copy of that built-in
            // control.
            if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
            {
                control = new OfficeCommandBarPopup(m_bars, this);
            }
            else
            {
                control = new OfficeCommandBarButton(m_bars, this);
            }
            if (Parameter is string)
            {
                control.Parameter = (string)Parameter;
            }
            if (Before is int && (int)Before >= 1 && (int)Before <= m_list.Count)
            {
                m_list.Insert((int)Before - 1, control);
            }
            else
            {
                m_list.Add(control);
            }
            m_bars.OnChanged();
            return control;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<OfficeCommandBarControl>(m_list).GetEnumerator();
        }

        internal void Remove(OfficeCommandBarControl control)
        {
            m_list.Remove(control);
            m_bars.OnChanged();
        }

        internal void CollectButtons(List<OfficeCommandBarButton> buttons)
        {
            foreach (OfficeCommandBarControl control in m_list)
            {
                if (control is OfficeCommandBarButton)
                {
                    buttons.Add((OfficeCommandBarButton)control);
                }
                else
                {
                    ((OfficeCommandBarPopup)control).ControlList.CollectButtons(buttons);
                }
            }
        }
    }

    /// <summary>
    /// What buttons and popups share.
    /// </summary>
    public abstract class OfficeCommandBarControl : CommandBarControl
    {
        private OfficeCommandBars m_bars;
        private OfficeCommandBarControls m_owner;
        private string m_caption;
        private bool m_enabled = true;
        private bool m_visible = true;
        private string m_tag;
        private string m_parameter;
        private bool m_beginGroup;
        private string m_tooltipText;

        protected OfficeCommandBarControl(OfficeCommandBars bars, OfficeCommandBarControls owner)
        {
            m_bars = bars;
            m_owner = owner;
        }

        protected OfficeCommandBars Bars
        {
            get
            {
                return m_bars;
            }
        }

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                m_caption = value;
                m_bars.OnChanged();
            }
        }

        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;
                m_bars.OnChanged();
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
                m_bars.OnChanged();
            }
        }

        public string Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        public string Parameter
        {
            get
            {
                return m_parameter;
            }
            set
            {
                m_parameter = value;
            }
        }

        public bool BeginGroup
        {
            get
            {
                return m_beginGroup;
            }
            set
            {
                m_beginGroup = value;
                m_bars.OnChanged();
            }
        }

        public string TooltipText
        {
            get
            {
                return m_tooltipText;
            }
            set
            {
                m_tooltipText = value;
                m_bars.OnChanged();
            }
        }

        public void Delete(object Temporary)
        {
            m_owner.Remove(this);
        }

        public override string ToString()
        {
            return m_caption;
        }
    }

    public class OfficeCommandBarButton : OfficeCommandBarControl, CommandBarButton
    {
        private MsoButtonStyle m_style;
        private stdole.IPictureDisp m_picture;

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        internal OfficeCommandBarButton(OfficeCommandBars bars, OfficeCommandBarControls owner)
            : base(bars, owner)
        {
        }

        public MsoButtonStyle Style
        {
            get
            {
                return m_style;
            }
            set
            {
                m_style = value;
                Bars.OnChanged();
            }
        }

        /// <summary>
        /// Kept, not drawn: the windows show captions only.
        /// </summary>
        public stdole.IPictureDisp Picture
        {
            get
            {
                return m_picture;
            }
            set
            {
                m_picture = value;
            }
        }

        /// <summary>
        /// Raises Click with the button itself as Ctrl; returns CancelDefault.
        /// </summary>
        public bool PerformClick()
        {
            bool cancel = false;
            if (Click != null)
            {
                // Only this button's own handlers run. In Office, a click also raises Click on
                // every other button that has the same Tag.
                Click(this, ref cancel);
            }
            return cancel;
        }
    }

    public class OfficeCommandBarPopup : OfficeCommandBarControl, CommandBarPopup
    {
        private OfficeCommandBarControls m_controls;

        internal OfficeCommandBarPopup(OfficeCommandBars bars, OfficeCommandBarControls owner)
            : base(bars, owner)
        {
            m_controls = new OfficeCommandBarControls(bars);
        }

        public CommandBarControls Controls
        {
            get
            {
                return m_controls;
            }
        }

        public OfficeCommandBarControls ControlList
        {
            get
            {
                return m_controls;
            }
        }
    }
}
