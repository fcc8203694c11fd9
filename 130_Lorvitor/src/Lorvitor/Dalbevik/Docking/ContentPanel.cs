/*
 * Shows the content of one docking tab, or two tabs side by side, inside a SplitContainer. AddTab
 * records a tab in _tabs and then calls AddTabContent to place its content control: the first tab
 * fills Panel1, and the second fills Panel2 and opens the split in the orientation that tab asks
 * for. RemoveTab reverses this. It moves a remaining tab's content back into Panel1 and collapses
 * Panel2. The tab list drives IsInSplit, the corner-clip flag on the tabs, and the IsViewable flag
 * that is set when visibility changes. The shared TabManager supplies the active tab whose colors
 * paint the background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Docking.ExtensionMethods;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class ContentPanel : SplitContainer
    {
        private TabManager _tabManager;

        /// <summary>
        /// Starts hidden, with no size and with Panel2 collapsed, so a new panel shows one pane
        /// until a second tab arrives. Selectable is turned off so the panel itself does not take
        /// focus.
        /// </summary>
        public ContentPanel(TabManager tabManager)
        {
            Padding = new Padding(0);
            Size = Size.Empty;
            _tabs = new System.Collections.Generic.List<DockingTab>();
            _tabManager = tabManager;
            SplitterWidth = 2;
            Panel2Collapsed = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            DoubleBuffered = true;
            Visible = false;
        }

        #region Disposal

        /// <summary>
        /// Releases the reference to the shared TabManager before base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _tabManager = null;
            base.Dispose(disposing);
        }

        #endregion

        #region Tab

        /// <summary>
        /// True only while two or more tabs are tracked, which is when Panel2 has been opened for a
        /// second tab.
        /// </summary>
        public bool IsInSplit
        {
            get
            {
                return _tabs.Count > 1;
            }
        }

        #endregion

        #region Paint And Visibility

        /// <summary>
        /// Copies this panel's visibility into the IsViewable flag of each tracked tab, so hiding
        /// the panel marks all of its tabs as not viewable.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            foreach (var t in _tabs)
            {
                t.IsViewable = Visible;
            }
        }

        /// <summary>
        /// Clears the area with a lightened BackgroundSouth taken from the active tab, using
        /// TempColors when it is set and Colors otherwise. With no active tab nothing is cleared
        /// here, and only the base background paint runs.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_tabManager.ActiveTab != null)
            {
                if (_tabManager.ActiveTab.TempColors != null)
                {
                    var color = _tabManager.ActiveTab.TempColors.BackgroundSouth.Lighten(1.4f);
                    e.Graphics.Clear(color);
                }
                else
                {
                    var color = _tabManager.ActiveTab.Colors.BackgroundSouth.Lighten(1.4f);
                    e.Graphics.Clear(color);
                }
            }

            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Do nothing
            
        }

        #endregion

        #region TabSplit

        /// <summary>
        /// Tabs shown in this panel, in the order they were added. Index 0 is the tab placed in
        /// Panel1 and index 1 is the tab placed in Panel2.
        /// </summary>
        private readonly System.Collections.Generic.List<DockingTab> _tabs;

        /// <summary>
        /// A tab that is already tracked is ignored, so repeated calls are harmless. As soon as a
        /// second tab is present, every tracked tab is switched to DrawCornerClip.
        /// </summary>
        public void AddTab(DockingTab tab)
        {
            if (!_tabs.Contains(tab))
            {
                _tabs.Add(tab);

                AddTabContent(tab);

                if (_tabs.Count > 1)
                {
                    foreach (var t in _tabs)
                    {
                        t.DrawCornerClip = true;
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for a tab that is not tracked. DrawCornerClip is cleared on
        /// every tab first, including the one being removed, before that tab's content control is
        /// detached by clearing its Parent.
        /// </summary>
        public void RemoveTab(DockingTab tab)
        {
            if (!_tabs.Contains(tab))
            {
                throw new ArgumentException();
            }

            foreach (var t in _tabs)
            {
                t.DrawCornerClip = false;
            }

            _tabs.Remove(tab);

            tab.ContentControl.Parent = null;

            if (_tabs.None())
            {
                if (Panel1.Controls.Contains(tab.ContentControl))
                {
                    Panel1.Controls.Remove(tab.ContentControl);
                }
            }
            else
            {
                // With one tab left, its content moves to Panel1 and the split closes by collapsing Panel2.
                if (_tabs[0].ContentControl.Parent == Panel2)
                {
                    Panel1.Controls.Add(_tabs[0].ContentControl);
                }
                Panel2Collapsed = true;
                if (Panel2.Controls.Contains(tab.ContentControl))
                {
                    Panel2.Controls.Remove(tab.ContentControl);
                }
            }
        }

        public bool ContainsTab(DockingTab tab)
        {
            return _tabs.Contains(tab);
        }

        // Must be internal, otherwise can be called when
        // the tab already is displayed in the other container.
        internal void AddTabContent(DockingTab tab)
        {
            // Acts only when the content is not already in either pane. The pane is chosen by the
            // tab count at call time: with exactly one tab the control fills Panel1, and with
            // more, only the tab at index 1 goes to Panel2. A third or later tab is given no pane,
            // but still becomes the active tab below.
            if (tab.ContentControl.Parent != Panel1 &&
                tab.ContentControl.Parent != Panel2)
            {
                // Add control to our parent
                if (_tabs.Count == 1)
                {
                    tab.ContentControl.Size = Panel1.Size;
                    tab.ContentControl.Dock = DockStyle.Fill;
                    Panel1.Controls.Add(tab.ContentControl);
                    Panel1Collapsed = false;
                }
                else if (_tabs.Count > 1 &&
                         tab == _tabs[1])
                {
                    tab.ContentControl.Size = Panel2.Size;
                    tab.ContentControl.Dock = DockStyle.Fill;
                    Panel2.Controls.Add(tab.ContentControl);
                    Panel2Collapsed = false;

                    if (tab.VerticalSplit)
                    {
                        Orientation = System.Windows.Forms.Orientation.Vertical;
                        // Splits at half the relevant dimension, with truncation. For example, a
                        // Width of 801 gives a SplitterDistance of 400; a horizontal split uses
                        // Height the same way.
                        SplitterDistance = (int)(Width * 0.5);
                    }
                    else
                    {
                        Orientation = System.Windows.Forms.Orientation.Horizontal;
                        SplitterDistance = (int)(Height * 0.5);
                    }
                }
                tab.Manager.ActiveTab = tab; //triggers ActiveTabChanged
            }
        }

        #endregion
    }
}
