/*
 * Builds the tabbed document area. DockingContainer stacks a TabPanel strip over a ContainerPanel
 * holding one ContentPanel per group of linked tabs, and DockContainerForm puts a container in a
 * window that follows its TabManager. Each change of active tab finds or creates the owning
 * ContentPanel, ensures the tab's content sits in it, shows and raises that panel and hides all
 * others. Link events move a tab into or out of its partner's panel. While the main area holds
 * only its placeholder label, a short timer fills the label with a message; adding a control
 * clears it again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Docking.ExtensionMethods;
  using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
  
namespace Docking {
	public class DockContainerForm: Form {
		System.ComponentModel.IContainer components;
		DockingContainer _container;

		public DockContainerForm ()
		{
			InitializeComponent ();
			_container.TabManager.TabRemoved += OnTabRemoved;
			_container.TabManager.ActiveTabChanged += OnTabManagerActiveChanged;
			_container.TabManager.TabPanel.ShowNewSheetButton = false;
		}

		void OnTabRemoved (object sender, EventArgs e)
		{
			// Hide leaves the form and its container undisposed.
			if (_container.TabManager.TabCount == 0)
            {
                Hide();

            }

		}
		
		void OnTabManagerActiveChanged (object sender, EventArgs e)
		{
			// With no active tab the title keeps its last value.
			if (_container.TabManager.ActiveTab != null)
				Text = _container.TabManager.ActiveTab.Title;
		}

		public TabManager TabManager {
			get { return _container.TabManager; }
		}

		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged(e);
			// Repaints the form, and its parent if any, immediately after each resize.
			Update();
			if (Parent != null)
				Parent.Update();
		}

		protected override void Dispose (bool disposing)
		{
			if( disposing && components != null ){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent ()
		{

			// Supplies the window icon from the form's embedded resources.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(DockContainerForm));
			this._container = new DockingContainer();
			this.SuspendLayout ();

			this._container.AllowDrop = true;
            this._container.Dock = DockStyle.Fill;
            this._container.Location = new System.Drawing.Point(0, 0);
            this._container.Name = "_container";
            this._container.Size = new System.Drawing.Size(1107, 607);
            this._container.TabIndex = 0;

			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (1107, 607);
			this.Controls.Add (_container);
			this.Icon = ((System.Drawing.Icon)resources.GetObject ("$this.Icon"));
			this.Name = "DockContainerForm";
			this.ResumeLayout (false);
		}

	} // end of DockContainerForm

	/// <summary>
	/// Opaque with an empty OnPaint, so neither background nor foreground is drawn; only the child
	/// controls paint this area.
	/// </summary>
	public class ContainerPanel : Control {
		public ContainerPanel ()
		{
			SetStyle (ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override void OnPaint (PaintEventArgs e)
		{
			// Do nothing
		}
	}

	public class DockingContainer : Control {
	
		TabPanel _tabPanel;
		ContainerPanel _mainContentPanel;
		Label _emptyLabel;
		Timer _showLabelTimer;

		public DockingContainer ()
		{
			SuspendLayout ();
			
			// Fixed 26-pixel strip across the top; its Manager is the TabManager this container
			// exposes.
			_tabPanel = new TabPanel ();
			_tabPanel.Dock = DockStyle.Top;
			_tabPanel.Height = 26;
			_tabPanel.DockingContainer = this;
			
			_mainContentPanel = new ContainerPanel ();
			_mainContentPanel.Dock = DockStyle.Fill;
			
			Controls.Add (_mainContentPanel);
			Controls.Add (_tabPanel);

			// Placeholder filling the main area; its text stays empty until OnShowLabelTimerTick
			// runs.
			_emptyLabel = new Label ();
			_emptyLabel.AutoSize = false;
			_emptyLabel.BackColor = Color.White;
			_emptyLabel.TextAlign = ContentAlignment.MiddleCenter;
			_emptyLabel.ForeColor = SystemColors.GrayText;
			_emptyLabel.Font = new Font ("Tahoma", 16);
			_emptyLabel.Text = "";
			_emptyLabel.Dock = DockStyle.Fill;
			
			_mainContentPanel.Controls.Add (_emptyLabel);
			_mainContentPanel.ControlAdded += OnMainContentPanelControlAdded;
			_mainContentPanel.ControlRemoved += OnMainContentPanelControlRemoved;
			_mainContentPanel.Visible = true;
			Size = new Size (754, 393);
			ResumeLayout (false);

			TabManager.TabAdded += OnTabAdded;
			this.TabManager.TabRemoved += OnTabRemoved;
			this.TabManager.ActiveTabChanged += OnActiveTabChanged;
			this.TabManager.TabLinkAdded += OnTabLinkAdded;
			this.TabManager.TabLinkRemoved += OnTabLinkRemoved;
			this.TabManager.TabChanged += OnTabChanged;
			
			this.SetStyle (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			AllowDrop = false;
		}
		void OnMainContentPanelControlAdded (object sender, ControlEventArgs e)
		{
			// A count above 1 means a control besides the label arrived, so a pending message
			// timer is cancelled and the label blanked.
			if (_mainContentPanel.Controls.Count > 1) {
				if (_showLabelTimer != null) {
					_showLabelTimer.Dispose ();
					_showLabelTimer = null;
				}
				_emptyLabel.Text = "";
			}
		}
		
		void OnMainContentPanelControlRemoved (object sender, ControlEventArgs e)
		{
			// A count of 1 means only the label is left. The message waits 500 ms, so a control
			// added within that time cancels it before it shows.
			if (_mainContentPanel.Controls.Count == 1) {
				_showLabelTimer = new Timer ();
				_showLabelTimer.Interval = 500;
				_showLabelTimer.Tick += OnShowLabelTimerTick;
				_showLabelTimer.Enabled = true;
			}
		}
		
		/// <summary>
		/// Runs once: the handler unhooks itself and the timer is disposed.
		/// </summary>
		void OnShowLabelTimerTick (object sender, EventArgs e)
		{
			_emptyLabel.Text = Strings.NoSheetDisplayed;
			_showLabelTimer.Tick -= OnShowLabelTimerTick;
			_showLabelTimer.Dispose ();
		}
		
		protected override void OnPaintBackground (PaintEventArgs pevent)
		{
			// Do nothing
		}

		/// <summary>
		/// Finds a tab's panel in three steps: a panel in the main area that lists the tab; else
		/// the ContentPanel already parenting the content, moved into the main area; else a new
		/// panel from tab.CreateContentPanel that takes the tab through AddTab, so its content is
		/// already a child on return.
		/// </summary>
		ContentPanel GetOwnerPanel (DockingTab tab)
		{
			foreach (Control c in _mainContentPanel.Controls) {
				ContentPanel panel = c as ContentPanel;
				if (panel != null && panel.ContainsTab (tab)) {
					return panel;
				}
			}
			if (tab.ContentControl.Parent != null && tab.ContentControl.Parent is ContentPanel) {
				ContentPanel m = (ContentPanel)tab.ContentControl.Parent;
				m.Parent = _mainContentPanel;
				return m;
			}
			ContentPanel mi = CreateContentPanel (tab);
			mi.AddTab (tab);
			return mi;
		}

		void OnTabAdded (object sender, EventArgs e)
		{
			DockingTab tab = (DockingTab)sender;
		}

		void OnTabRemoved (object sender, EventArgs e)
		{
			DockingTab tab = (DockingTab)sender;
		}

		/// <summary>
		/// A panel just made by GetOwnerPanel already holds the content, so the attach branch runs
		/// only for an existing panel lacking it, and shows that panel between paired UI suspend
		/// and resume calls over every control in the container.
		/// </summary>
		void ActiveTabChanged ()
		{
			if (this.TabManager.ActiveTab != null && this.TabManager.ActiveTab.ContentControl != null) {
				ContentPanel panel = GetOwnerPanel (this.TabManager.ActiveTab);
				if (this.TabManager.ActiveTab.ContentControl.Parent != panel) {
					this.AddTabControlToPanel (this.TabManager.ActiveTab, true);
					this.SuspendControlDrawing (this);
					panel.Visible = true;
					this.ResumeControlDrawing (this);
					panel.Refresh ();
				}
				
				string s = this.TabManager.ActiveTab.ContentControl.ToString ();

				// A lone tab whose content's ToString text contains "Container" is shown, raised
				// and refreshed while its painting is suspended, then invalidated once painting
				// resumes.
				if (this.TabManager.TabCount == 1 && s.Contains ("Container"))
				{
					UI.SuspendControlPainting (this.TabManager.ActiveTab.ContentControl);
					panel.Visible = true;
					panel.BringToFront ();
					this.TabManager.ActiveTab.ContentControl.Refresh ();
					UI.ResumeControlPainting (this.TabManager.ActiveTab.ContentControl);
					this.TabManager.ActiveTab.ContentControl.Invalidate ();
				} else {
					panel.Visible = true;
					panel.BringToFront ();
					this.TabManager.ActiveTab.ContentControl.Refresh ();
				}

				// Hides every other panel. Runs over a copy: SendToBack reorders the collection.
				foreach (Control c in _mainContentPanel.Controls.Cast<Control> ().ToArray ())
				{
					if (c is ContentPanel && c != panel) {
						c.SendToBack ();
						c.Visible = false;
					}
				}

			}
		}

		void OnActiveTabChanged (object sender, EventArgs e)
		{
			ActiveTabChanged ();
		}

		/// <summary>
		/// Its one caller passes the active tab, so tab and TabManager.ActiveTab are the same
		/// object here.
		/// </summary>
		void AddTabControlToPanel (DockingTab tab, bool activate)
		{
			ContentPanel panel = GetOwnerPanel (tab);
			tab.ContentControl.Dock = DockStyle.Fill;
			panel.AddTabContent (this.TabManager.ActiveTab);
			if (activate)
				tab.ContentControl.Visible = true;
			else
				tab.ContentControl.Visible = false;
		}

		void OnTabChanged (DockingTab tab, string property)
		{
		}

		/// <summary>
		/// RemoveTab leaves the content without a parent, so GetOwnerPanel later builds this tab a
		/// panel of its own; that happens at once only when the unlinked tab is active.
		/// </summary>
		void OnTabLinkRemoved (object sender, EventArgs e)
		{
			DockingTab tab = (DockingTab)sender;
			ContentPanel panel = GetOwnerPanel (tab);
			panel.RemoveTab (tab);
			if (this.TabManager.ActiveTab == tab)
				ActiveTabChanged ();
		}

		/// <summary>
		/// Joins the tab to its LinkedTab's panel, where AddTab makes it the split partner if it
		/// becomes that panel's second tab.
		/// </summary>
		void OnTabLinkAdded (object sender, EventArgs e)
		{
			DockingTab tab = (DockingTab)sender;
			ContentPanel panel = GetOwnerPanel (tab.LinkedTab);
			panel.AddTab (tab);
		}

		/// <summary>
		/// Null when there is no active tab, it has no content, or the content's parent is not a
		/// ContentPanel.
		/// </summary>
		public ContentPanel ActiveContentPanel {
			get {
				if (this.TabManager.ActiveTab == null)
					return null;
				else
					return this.TabManager.ActiveTab.ContentControl?.Parent as ContentPanel;
			}
		}

		/// <summary>
		/// Drag handling goes to the shared TabDragHandler, which learns from enter and leave which
		/// container the drag is over.
		/// </summary>
		protected override void OnQueryContinueDrag (QueryContinueDragEventArgs e)
		{
			TabDragHandler.Handler.HandleDrag (e);
		}

		protected override void OnDragEnter (DragEventArgs drgevent)
		{
			TabDragHandler.Handler.SetDragContainer (this);
		}

		protected override void OnDragLeave (EventArgs e)
		{
			TabDragHandler.Handler.SetDragContainer (null);
		}

		protected override void OnGiveFeedback (GiveFeedbackEventArgs e)
		{
			// With default cursors off, cursor choice during the drag is left to the application.
			e.UseDefaultCursors = false;
		}

		public TabManager TabManager {
			get { return _tabPanel.Manager; }
		}

		public ContainerPanel ContainerPanel {
			get { return _mainContentPanel; }
		}

		/// <summary>
		/// The tab builds the panel; it is docked to fill and added to the main area.
		/// </summary>
		ContentPanel CreateContentPanel (DockingTab tab)
		{
			ContentPanel panel = tab.CreateContentPanel (this.TabManager);
			panel.Dock = DockStyle.Fill;
			_mainContentPanel.Controls.Add (panel);
			return panel;
		}

		/// <summary>
		/// Repaints the container and each direct child immediately after a resize.
		/// </summary>
		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged(e);
			Update();
			foreach (Control c in Controls) {
				c.Update();
			}
		}
		
		/// <summary>
		/// Calls UI suspend on a control and then each descendant, parent first;
		/// ResumeControlDrawing walks the same tree in the same order, so calls must be paired.
		/// </summary>
		void SuspendControlDrawing (Control control)
		{
			UI.SuspendControlPainting (control);
			foreach (Control c in control.Controls) {
				SuspendControlDrawing(c);
			}
		}
		
		void ResumeControlDrawing (Control control)
		{
			UI.ResumeControlPainting (control);
			foreach (Control c in control.Controls) {
				ResumeControlDrawing (c);
			}
		}
		
		void RemoveAllSuspendDrawingReference (Control control)
		{
			UI.RemoveAllSuspendDrawingReference (control);
			foreach (Control c in control.Controls) {
				RemoveAllSuspendDrawingReference (c);
			}
		}

	} // end of DockingContainer
	
} // end of namespace
