/*
 * Hosts the content controls of the docking tabs shown together in one area. One tab fills the
 * panel, and a second linked tab is docked to the right or bottom edge with a SplitterX between
 * the two. AddTab and RemoveTab keep the _tabs list and the child controls in step, while
 * OnControlRemoved drops the splitter once one content remains and disposes the panel when nothing
 * is left. A split made while the panel is hidden is sized later, in OnSizeChanged, through
 * _splitSizeUpdatePending. The shared TabManager supplies the active tab, whose colours paint the
 * background and which mouse activation updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Docking.ExtensionMethods;

namespace Docking {

	public class ContentPanel : UserControl {
		
		/// <summary>
		/// Shared manager: source of the active tab, the tab strip and task window state; released
		/// in Dispose.
		/// </summary>
		TabManager _tabManager;
		SplitterX _splitter;
		/// <summary>
		/// Tabs in insertion order; index 1, when present, is the split partner placed beside index
		/// 0.
		/// </summary>
		List<DockingTab> _tabs;
		int _category;
		/// <summary>
		/// Set when a split is made while the panel is hidden, so halving waits for a real size.
		/// </summary>
		bool _splitSizeUpdatePending;

		public ContentPanel (TabManager tabManager) {
			Size = Size.Empty;
			_tabs = new List<DockingTab> ();
			_tabManager = tabManager;

			SetStyle (ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			// The panel itself cannot take focus.
			SetStyle (ControlStyles.Selectable, false);
			this.DoubleBuffered = true;
			Visible = false;

			// Padding depends on the docked task windows, so it is computed now and again on every
			// state change.
			tabManager.TaskWindowStateChanged += OnTaskWindowStateChanged;
			UpdatePadding ();
		}

		protected override void Dispose (bool disposing)
		{
			_tabManager.TaskWindowStateChanged -= OnTaskWindowStateChanged;
            _tabManager = null;
			base.Dispose (disposing);
		}

		void OnTaskWindowStateChanged (object sender, EventArgs e)
		{
			UpdatePadding ();
		}

		/// <summary>
		/// Gives a 3-pixel margin on every side, dropping the bottom or right one while that task
		/// window is docked; with only the bottom docked the result is (3,3,3,0) as left, top,
		/// right, bottom.
		/// </summary>
		void UpdatePadding ()
		{
			SuspendLayout ();
			var p = new Padding (3,3,3,3);
			if (_tabManager.BottomTaskWindowIsDocked) {
				p.Bottom = 0;
			}
			if (_tabManager.RightTaskWindowIsDocked) {
				p.Right = 0;
			}
			Padding = p;
			ResumeLayout ();
		}

		public bool IsInSplit {
			get { return _tabs.Count > 1; }
		}

		/// <summary>
		/// Tells each hosted tab whether its content can currently be seen.
		/// </summary>
		protected override void OnVisibleChanged (EventArgs e)
		{
			foreach (DockingTab tab in _tabs)
				tab.IsViewable = Visible;
		}
		
		protected override void OnControlRemoved (ControlEventArgs e)
		{
			// Detaching content in RemoveTab lands here. With contents A and B split, removing A
			// leaves the splitter at index 0 and B at 1, so the first branch fills B; removing B
			// leaves A at 0 and the splitter at 1, so the second branch fills A.
			if (Controls.Count == 0) {
				// All controls removed. Close this panel.
				Dispose ();
			}
			else if (_splitter != null && _splitter.Parent == this && Controls.Count == 2) {
				// One of the two panels has been removed.
				// We don't want to keep a splitter attached to an empty panel.
				if (Controls[0] is Splitter && Controls[0].Tag == this) {
					// The splitter is the first control in the collection.
					// Dock the remaining panel to fill.
					Controls[1].Dock = DockStyle.Fill;
					// Disposing the splitter removes it too, re-entering this method with one
					// control left, where neither branch applies.
					Controls[0].Dispose ();
				}
				else if (Controls[1] is Splitter) {
					// The splitter is the second control in the collection.
					// Dock the remaining panel to fill.
					Controls[0].Dock = DockStyle.Fill;
					Controls[1].Dispose ();
				}
			}
		}

		protected override void OnMouseLeave (EventArgs e)
		{
			base.OnMouseLeave (e);
			Cursor = Cursors.Default;
		}

		void OnSplitterMoved (object sender, SplitterEventArgs e)
		{
			Invalidate();
		}
		
		/// <summary>
		/// Clears with the active tab's BackgroundSouth colour, taken from TempColors when set and
		/// from Colors otherwise, lightened by 1.4; with no active tab nothing is drawn.
		/// </summary>
		protected override void OnPaintBackground (PaintEventArgs e)
		{
            if (_tabManager.ActiveTab != null)
            {
                if (_tabManager.ActiveTab.TempColors != null)
                {
                    Color c = _tabManager.ActiveTab.TempColors.BackgroundSouth;
                    c = ColorExtension.Lighten(c, 1.4f);
                    e.Graphics.Clear(c);

                }
                else
                {
                    Color c = _tabManager.ActiveTab.Colors.BackgroundSouth;

                    c = ColorExtension.Lighten(c, 1.4f);
                    e.Graphics.Clear(c);
                }


            }
		}
		
		/// <summary>
		/// Left empty so only the background fill and the child controls appear.
		/// </summary>
		protected override void OnPaint (PaintEventArgs e)
		{
		}
		
		/// <summary>
		/// Returns the manager's TabPanel when the screen point lies inside this panel or inside
		/// that tab strip, each tested in its own client coordinates; otherwise null.
		/// </summary>
		public TabPanel GetTabPanel(Point screenPos)
		{
			Rectangle cr = ClientRectangle;
			
			if (cr.Contains(PointToClient(screenPos)))
				return _tabManager.TabPanel;
			
			if (_tabManager.TabPanel.ClientRectangle.Contains(_tabManager.TabPanel.PointToClient(screenPos)))
				return _tabManager.TabPanel;
			
			return null;
		}

		/// <summary>
		/// A tab already present is ignored. Once a second tab joins, every tab here gets
		/// DrawCornerClip set.
		/// </summary>
		public void AddTab (DockingTab tab)
		{
			if (!_tabs.Contains (tab)) {
				_tabs.Add (tab);
				AddTabContent (tab);

				if (_tabs.Count > 1) {
					foreach (DockingTab dt in _tabs)
						dt.DrawCornerClip = true;
				}
			}
		}

		public void RemoveTab (DockingTab tab)
		{
			// The tab must belong to this panel; anything else raises ArgumentException.
			if (!_tabs.Contains (tab))
				throw new ArgumentException ();
			foreach (DockingTab dt in _tabs)
				dt.DrawCornerClip = false;
			_tabs.Remove (tab);
			// Clearing the parent fires OnControlRemoved, which removes the splitter or disposes
			// the emptied panel.
			tab.ContentControl.Parent = null;
		}

		public bool ContainsTab (DockingTab tab)
		{
			return _tabs.Contains (tab);
		}

		/// <summary>
		/// Places a tab's content unless it is already a child. The tab at index 1 becomes a split
		/// half on the right or bottom, chosen by RightSideLink; any other tab fills the panel.
		/// Each path then makes the tab the manager's active tab.
		/// </summary>
		internal void AddTabContent (DockingTab tab)
		{
			if (tab.ContentControl.Parent != this)
			{
				if (_tabs.Count > 1 && tab == _tabs [1]) {
					if (tab.RightSideLink) {
						_splitter = new SplitterX ();
						_splitter.Tag = this;
						// Left padding is always 3, so this splitter is 5 pixels wide.
						_splitter.Width = Padding.Left + 2;
						_splitter.Dock = DockStyle.Right;

						_splitter.Parent = this;
						
						tab.ContentControl.Dock = DockStyle.Right;
						Controls.Add (tab.ContentControl);
						
						if (Visible) {
							// The new half gets the space beside the splitter split evenly: width
							// 805 with a 5-pixel splitter gives 400.
							tab.ContentControl.Width = (Width - _splitter.Width)/2;
						}
						else
							_splitSizeUpdatePending = true;
						
						tab.Manager.ActiveTab = tab;
					}
					else {
						_splitter = new SplitterX ();
						_splitter.Width = Padding.Top + 2;
						_splitter.Dock = DockStyle.Bottom;
						_splitter.Tag = this;
						
						_splitter.Parent = this;

						tab.ContentControl.Dock = DockStyle.Bottom;
						Controls.Add (tab.ContentControl);
						
						if (Visible) {
							tab.ContentControl.Height = (Height - _splitter.Height)/2;
						}
						else
							_splitSizeUpdatePending = true;
						
						tab.Manager.ActiveTab = tab;
					}
				}
				else {
					tab.ContentControl.Size = Size;
					tab.ContentControl.Dock = DockStyle.Fill;
					
					Controls.Add (tab.ContentControl);
					tab.Manager.ActiveTab = tab;
				}
			}
		}

		public int Category
		{
			get { return _category; }
			set { _category = value; }
		}

		public IEnumerable<DockingTab> Tabs
		{
			// Exposes the live list itself, not a copy.
			get { return _tabs; }
		}
		
		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged(e);
			
			// The next resize while the flag is set splits the space evenly once and clears it.
			if (_splitSizeUpdatePending && _tabs.Count < 2)
				UpdateSplitSizesAfterLoading ();
			// With fewer than two tabs the call above has already cleared the flag, so _tabs[1] is
			// read only when it exists. While the panel stays hidden the flag stays set, so every
			// resize re-halves the second tab until one happens while visible.
			if (_splitSizeUpdatePending) {
				DockingTab tab = _tabs [1];
				if (tab.RightSideLink) {
					tab.ContentControl.Width = (Width - _splitter.Width)/2;
				}
				else {
					tab.ContentControl.Height = (Height - _splitter.Height)/2;
				}
				if (Visible)
					UpdateSplitSizesAfterLoading ();
			}
			// Paints any invalidated area at once instead of waiting for the message loop.
			Update();
		}
		
		void UpdateSplitSizesAfterLoading ()
		{
			_splitSizeUpdatePending = false;
		}

		/// <summary>
		/// On WM_MOUSEACTIVATE the tab whose content lies under the cursor becomes active. The
		/// first loop descends through visible children at the cursor point; the second climbs back
		/// to the ancestor sitting directly in a ContentPanel, which is matched against the tabs'
		/// content controls. The message always goes on to the base handler.
		/// </summary>
		protected override void WndProc (ref Message m)
		{
			const int WM_MOUSEACTIVATE = 0x0021;

			if (m.Msg == (int)WM_MOUSEACTIVATE) {
				Point p = PointToClient (Cursor.Position);
				Control c = this;
				
				do {
					Control child = c.GetChildAtPoint (p, GetChildAtPointSkip.Invisible);
					if (child == null)
						break;
					c = child;
				}
				while (true);
				while (true)
				{
					if (c.Parent is ContentPanel)
						break;
					if (c.Parent == null)
						break;
					c = c.Parent;
				}
					
				foreach (DockingTab tab in _tabs) {
					if (tab.ContentControl == c) {
						_tabManager.ActiveTab = tab;
						break;
					}
				}
			}
			base.WndProc (ref m);
		}
	} // end of ContentPanel

} // end of namespace
