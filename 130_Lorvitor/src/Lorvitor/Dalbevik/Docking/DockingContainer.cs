/*
 * Hosts a tab strip above a content area and keeps the content area showing the ContentPanel of
 * the TabManager's active tab. The content area holds ContentPanels, created on demand, plus a
 * placeholder label. On every change of active tab, ActiveTabChanged finds or creates the owning
 * ContentPanel, places the tab's content, and brings that panel to the front while sending back
 * and hiding the others. TabManager link events add or remove the second tab of a split in its
 * owner panel. The placeholder text appears half a second after only the label is left, and is
 * cleared as soon as a panel is added.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms;
using UI = BraneRix.UI.Forms.UI;

namespace Lorvitor.Dalbevik.Docking
{
    public class DockingContainer : Control
    {
        private readonly TabPanel _tabPanel;
        private readonly ContainerPanel _mainContentPanel;
        private readonly Label _emptyLabel;
        private Timer _showLabelTimer;

        public DockingContainer()
        {
            SuspendLayout();

            // Tab strip docked to the top. It also owns the TabManager exposed by the TabManager
            // property below.
            _tabPanel = new TabPanel { Dock = DockStyle.Top, Height = 26, DockingContainer = this };
            _mainContentPanel = new ContainerPanel { Dock = DockStyle.Fill };

            // The fill panel is added before the top strip so that the strip is docked first and
            // the fill panel takes only the space that is left.
            Controls.Add(_mainContentPanel);
            Controls.Add(_tabPanel);

            _emptyLabel = new System.Windows.Forms.Label
            {
                AutoSize = false,
                BackColor = System.Drawing.Color.White,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                ForeColor = System.Drawing.SystemColors.GrayText,
                Font = new System.Drawing.Font("Tahoma", 16F),
                Text = string.Empty,
                Dock = DockStyle.Fill
            };

            // The label is the first child, so the content area has exactly one control whenever
            // no ContentPanel is present. The ControlAdded and ControlRemoved handlers depend on
            // that count.
            _mainContentPanel.Controls.Add(_emptyLabel);
            _mainContentPanel.ControlAdded += OnMainContentPanelControlAdded;
            _mainContentPanel.ControlRemoved += OnMainContentPanelControlRemoved;
            _mainContentPanel.Visible = true;

            Size = new System.Drawing.Size(754, 393);
            ResumeLayout(false);

            // These TabManager events drive all later changes to which content is displayed.
            TabManager.ActiveTabChanged += OnActiveTabChanged;
            TabManager.TabLinkAdded += OnTabLinkAdded;
            TabManager.TabLinkRemoved += OnTabLinkRemoved;

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);

            AllowDrop = false;
        }

        /// <summary>
        /// A count above one means a ContentPanel now sits beside the label. Any pending timer is
        /// therefore disposed before it can tick, and the placeholder text is blanked.
        /// </summary>
        private void OnMainContentPanelControlAdded(object sender, ControlEventArgs e)
        {
            if (_mainContentPanel.Controls.Count > 1)
            {
                if (_showLabelTimer != null)
                {
                    _showLabelTimer.Dispose();
                    _showLabelTimer = null;
                }

                _emptyLabel.Text = string.Empty;
            }
        }

        private void OnMainContentPanelControlRemoved(object sender, ControlEventArgs e)
        {
            if (_mainContentPanel.Controls.Count == 1)
            {
                // When only the label remains, a 500 ms timer starts and the message is set on its
                // first tick. If a panel is re-added within that time, the message never appears.
                _showLabelTimer = new Timer { Interval = 500 };
                _showLabelTimer.Tick += OnShowLabelTimerTick;
                _showLabelTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the placeholder text, then unsubscribes from and disposes the timer so that it
        /// fires only once.
        /// </summary>
        private void OnShowLabelTimerTick(object sender, EventArgs e)
        {
            _emptyLabel.Text = Strings.NoSheetDisplayed;
            _showLabelTimer.Tick -= OnShowLabelTimerTick;
            _showLabelTimer.Dispose();
        }

        /// <summary>
        /// Left empty so the container never paints its own background; the docked children fill
        /// the area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do nothing!
        }

        /// <summary>
        /// Looks for the panel in this order. First, a panel in the content area that already
        /// tracks the tab. Next, a ContentPanel that is the content control's parent, or its
        /// grandparent when the content sits in Panel1 or Panel2; that panel is reattached to the
        /// content area. Otherwise, a new panel from CreateContentPanel with the tab added to it.
        /// Each result therefore ends up as a child of the content area.
        /// </summary>
        private ContentPanel GetOwnerPanel(DockingTab tab)
        {
            foreach (var control in _mainContentPanel.Controls)
            {
                var panel = control as ContentPanel;
                if (panel != null && panel.ContainsTab(tab))
                {
                    return panel;
                }
            }
            // Is it already in a panel but floating (rearranging sheets)
            if (tab.ContentControl.Parent is ContentPanel)
            {
                var panel = (ContentPanel)tab.ContentControl.Parent;
                panel.Parent = _mainContentPanel;
                return panel;
            }
            // Is it already in a floating panel (which might be in a panel in a panel)
            else if (tab.ContentControl.Parent?.Parent is ContentPanel)
            {
                var panel = (ContentPanel)tab.ContentControl.Parent.Parent;
                panel.Parent = _mainContentPanel;
                return panel;
            }

            var createdPanel = CreateContentPanel(tab);
            createdPanel.AddTab(tab);
            return createdPanel;
        }

        /// <summary>
        /// Returns early when there is no active tab or it has no content. For a secondary linked
        /// tab (LinkedTab set and IsPrimary false), the owner is looked up through the linked tab,
        /// so both halves of a pair resolve to the same panel.
        /// </summary>
        private void ActiveTabChanged()
        {
            if (TabManager.ActiveTab?.ContentControl == null)
            {
                return;
            }

            ContentPanel activeContentPanel;
            if (TabManager.ActiveTab.LinkedTab != null &&
                !TabManager.ActiveTab.IsPrimary)
            {
                activeContentPanel = GetOwnerPanel(TabManager.ActiveTab.LinkedTab);
            }
            else
            {
                activeContentPanel = GetOwnerPanel(TabManager.ActiveTab);
            }

            // Content that is not yet in either pane is placed through AddTabControlToPanel.
            // Painting of the whole container tree is suspended while the panel becomes visible,
            // and resumed before an explicit Refresh.
            if (TabManager.ActiveTab.ContentControl.Parent != activeContentPanel.Panel1 &&
                TabManager.ActiveTab.ContentControl.Parent != activeContentPanel.Panel2)
            {
                AddTabControlToPanel(TabManager.ActiveTab, true);


                SuspendControlDrawing(this);
                activeContentPanel.Visible = true;
                ResumeControlDrawing(this);
                activeContentPanel.Refresh();
            }

            // Single-tab case, chosen when the content control's ToString contains "Container":
            // the control's painting is suspended around the refresh, and the control is
            // invalidated afterwards. Otherwise, the same show, bring-to-front and refresh steps
            // run through InvokeIfRequired.
            var contentControlAsString = TabManager.ActiveTab.ContentControl.ToString();
            if (TabManager.TabCount == 1 && contentControlAsString.Contains("Container"))
            {
                BraneRix.UI.Forms.UI.SuspendControlPainting(TabManager.ActiveTab.ContentControl);
                activeContentPanel.Visible = true;
                activeContentPanel.BringToFront();
                TabManager.ActiveTab.ContentControl.Refresh();
                BraneRix.UI.Forms.UI.ResumeControlPainting(TabManager.ActiveTab.ContentControl);
                TabManager.ActiveTab.ContentControl.Invalidate();
            }
            else
            {
                this.InvokeIfRequired(() =>
                                      {
                                          activeContentPanel.Visible = true;
                                          activeContentPanel.BringToFront();
                                          TabManager.ActiveTab.ContentControl.Refresh();
                                      });
            }

            if (TabManager.ActiveTab.LinkedTab != null)
            {
                // For a linked pair, the non-primary tab is added to the shared panel. AddTab
                // ignores a tab it already tracks, so repeated activations do not duplicate it.
                activeContentPanel.AddTab(!TabManager.ActiveTab.IsPrimary
                                              ? TabManager.ActiveTab
                                              : TabManager.ActiveTab.LinkedTab);
            }

            // Runs over a copy: SendToBack reorders the collection.
            foreach (Control panel in _mainContentPanel.Controls.Cast<Control>().ToArray())
            {
                // Every other ContentPanel is sent back and hidden. Hiding it also sets IsViewable
                // to false on its tabs through ContentPanel.OnVisibleChanged.
                if (panel is ContentPanel && panel != activeContentPanel)
                {
                    panel.SendToBack();
                    panel.Visible = false;
                }
            }
        }

        private void OnActiveTabChanged(object sender, EventArgs e)
        {
            ActiveTabChanged();
        }

        /// <summary>
        /// The only caller passes TabManager.ActiveTab, so the panel lookup and the placed content
        /// refer to the same tab. Visible follows activate, which that caller passes as true.
        /// </summary>
        private void AddTabControlToPanel(DockingTab tab, bool activate)
        {
            ContentPanel panel = GetOwnerPanel(tab);

            tab.ContentControl.Dock = DockStyle.Fill;

            panel.AddTabContent(TabManager.ActiveTab);

            tab.ContentControl.Visible = activate;
        }

        /// <summary>
        /// The sender is the tab whose link was just cleared by SetLink. It is removed from its
        /// owner panel, which collapses the split, and the activation logic runs again if it was
        /// the active tab.
        /// </summary>
        private void OnTabLinkRemoved(object sender, EventArgs e)
        {
            var tab = (DockingTab)sender;

            ContentPanel panel = GetOwnerPanel(tab);
            panel.RemoveTab(tab);

            if (TabManager.ActiveTab == tab)
            {
                ActiveTabChanged();
            }
        }

        private void OnTabLinkAdded(object sender, EventArgs e)
        {
            var tab = (DockingTab)sender;

            // Returns early only when neither this tab nor its partner is active; LinkedTab is
            // already assigned when SetLink raises this event. Otherwise the tab joins its
            // partner's panel as that panel's second tab.
            if ((TabManager.ActiveTab != tab && tab.LinkedTab != null && TabManager.ActiveTab != tab.LinkedTab))
            {
                return;
            }

            ContentPanel panel = GetOwnerPanel(tab.LinkedTab);
            panel.AddTab(tab);
        }

        public ContentPanel ActiveContentPanel
        {
            get
            {
                // Walks up from the content control to the pane (Panel1 or Panel2) and then to its
                // ContentPanel. The result is null when there is no active tab or the content sits
                // anywhere else.
                return TabManager.ActiveTab?.ContentControl?.Parent?.Parent as ContentPanel;
            }
        }

        #region Drag Support

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            // Drag decisions are handed to the shared TabDragHandler. Entering registers this
            // container as the drag target and leaving clears it.
            TabDragHandler.Handler.HandleDrag(e);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            TabDragHandler.Handler.SetDragContainer(this);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            TabDragHandler.Handler.SetDragContainer(null);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            // Turns off the system drag cursors; no cursor is set in this handler.
            e.UseDefaultCursors = false;
        }

        #endregion

        public TabManager TabManager
        {
            get
            {
                return _tabPanel.Manager;
            }
        }

        public ContainerPanel ContainerPanel
        {
            get
            {
                return _mainContentPanel;
            }
        }

        /// <summary>
        /// The tab builds the panel, so a DockingTab subclass can supply its own ContentPanel type.
        /// Adding the panel to the content area fires the ControlAdded handler, which cancels the
        /// placeholder.
        /// </summary>
        private ContentPanel CreateContentPanel(DockingTab tab)
        {
            ContentPanel contentPanel = tab.CreateContentPanel(TabManager);
            contentPanel.Dock = DockStyle.Fill;

            _mainContentPanel.Controls.Add(contentPanel);

            return contentPanel;
        }

        /// <summary>
        /// After a resize, Update forces pending paints of the container and of each direct child
        /// to run synchronously.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Update();
            foreach (var c in Controls)
            {
                var control = c as Control;
                control.Update();
            }
        }

        /// <summary>
        /// Suspends painting on the control and on all its descendants, recursively. It is paired
        /// with ResumeControlDrawing on the same tree.
        /// </summary>
        private void SuspendControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.SuspendControlPainting(control);
            foreach (Control subControl in control.Controls)
            {
                SuspendControlDrawing(subControl);
            }
        }

        private void ResumeControlDrawing(Control control)
        {
            BraneRix.UI.Forms.UI.ResumeControlPainting(control);
            foreach (Control subControl in control.Controls)
            {
                ResumeControlDrawing(subControl);
            }
        }

        internal void HideTabPanel()
        {
            _tabPanel.Hide();
        }

        internal void ShowTabPanel()
        {
            _tabPanel.Show();
        }
    }
}
