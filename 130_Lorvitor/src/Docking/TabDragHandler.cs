/*
 * Handles dragging a tab out of a tab strip. A left press records the tab and where it was hit.
 * Moving more than about 6 pixels off a press on the tab's content starts a drag-drop loop on the
 * container. HandleDrag takes the QueryContinueDrag arguments and does one of two things: inside
 * the strip it reorders the tab, and outside it removes the tab and moves a floating drag form,
 * showing right or bottom split hints. HandleDrop then splits, floats the tab in a new
 * DockContainerForm, or reinserts it on cancel. After that it resets every field and disposes the
 * hint and drag forms. A drag needs _container set through SetDragContainer first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Docking {
	internal class TabDragHandler {

		/// <summary>
		/// Shared instance whose fields hold the state of the drag in progress.
		/// </summary>
		public static TabDragHandler Handler = new TabDragHandler();
		/// <summary>
		/// Last mouse position handled, in tab panel client coordinates; HandleDrag compares
		/// against it to skip repeated work when the cursor has not moved.
		/// </summary>
		private Point CurrentPos = new Point();
		

		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		internal const int SWP_NOSIZE = 0x0001;
		internal const int SWP_NOMOVE = 0x0002;
		internal const int SWP_NOACTIVATE = 0x0010;
		internal const int SWP_SHOWWINDOW = 0X0040;
		internal const int HWND_TOP = 0;
		internal const int HWND_TOPMOST = -1;
		[DllImport ( "USER32.dll" )]
		internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		DockingTab _dragedTab = null;
		/// <summary>
		/// Zone hit at the press: Content lets a move start a drag, and CloseButton makes the
		/// release close the tab.
		/// </summary>
		TabHitTest _hitTest = TabHitTest.None;
		/// <summary>
		/// Press point in panel client coordinates; the drag starts only once the cursor leaves a
		/// 12x12 box around it.
		/// </summary>
		Point _clickedPos = new Point();
		/// <summary>
		/// X is tab left minus click X, and Y is click Y minus tab top; it keeps the grab point
		/// under the cursor.
		/// </summary>
		Point _dragOffset = Point.Empty;
		TabManager _initialManager = null;
		/// <summary>
		/// Index of the tab before it was removed from its strip, or -1 while it has not been
		/// removed; restored on cancel.
		/// </summary>
		int _tabIndex = -1;
		DockingContainer _container = null;
		/// <summary>
		/// Active tab before the press, shown again in the source strip once the dragged tab leaves
		/// it.
		/// </summary>
		DockingTab _savedActiveTab = null;

		public TabDragHandler() {
			_dragedTab = null;
			_initialManager = null;
			_container = null;
			_savedActiveTab = null;

		}

		public void Clear() {
		

		}

		public DockingTab DraggedTab {
			get {
				return _dragedTab;
			}
			// Clearing the dragged tab relays out its old panel so the tab is drawn back in its
			// normal place.
			private set {
				if (_dragedTab != value) {
					DockingTab oldTab = _dragedTab;
					_dragedTab = value;
					if (oldTab != null && oldTab.Manager != null) {
						if (_dragedTab == null) {
							oldTab.Manager.TabPanel.UpdateLayout(true);
						}
					}
				}
			}
		}

		internal void MouseMoveInTabStrip(TabPanel panel,Point mousePosition) {
			CurrentPos = mousePosition;
			DockingTab tab;
			TabHitTest hitTest = TabHitTest.None;
			panel.HitTest(CurrentPos, out tab, out hitTest);
			panel.SetMouseHoverTab(tab, hitTest);
					// A drag is armed only by a left press on a tab; see MouseDownInTabStrip.
					if (DraggedTab != null) {
							Rectangle bounds = new Rectangle(_clickedPos, Size.Empty);
							bounds.Inflate(6, 6);
							if (_hitTest == TabHitTest.Content && !bounds.Contains(CurrentPos)) {
								if (DraggedTab.CanMove) {
									CurrentPos = mousePosition;
									_initialManager = panel.Manager;
									// Control.DoDragDrop runs its own loop until the drop or
									// cancel, passing this handler as the drag data.
									_container.DoDragDrop(this, DragDropEffects.All);
								}
							}
					}
				}
		internal void MouseDownInTabStrip(TabPanel panel, MouseEventArgs args) {
			_savedActiveTab =panel.Manager.ActiveTab;
			_clickedPos = args.Location;
			DockingTab tab;
			TabHitTest hitTest;
			panel.HitTest(_clickedPos, out tab, out hitTest);
		     // With the left button, the press arms a possible drag. The close button is excluded
		     // from activation so clicking it does not switch tabs.
		     if (args.Button == MouseButtons.Left) {
				DraggedTab = tab;
				_hitTest = hitTest;
				if (DraggedTab != null) {
					if (_hitTest != TabHitTest.CloseButton)
						panel.Manager.ActiveTab = DraggedTab;
					if (_hitTest == TabHitTest.Content) {
						// Example: tab left 100, top 4, and a click at (130, 10) give an offset of
						// (-30, 6).
						_dragOffset = new Point(DraggedTab.Bounds.Left - _clickedPos.X, _clickedPos.Y - DraggedTab.Bounds.Y);
					}
				}
				return;
			}
			// Other buttons just activate the hit tab, which may be null.
			panel.Manager.ActiveTab = tab;
		}

		internal void MouseUpInTabStrip(TabPanel tab, MouseEventArgs args) {

			if (args.Button == MouseButtons.Right) {
				tab.Manager.RaiseShowTabContextMenu(tab, args.Location);
			}

			// A finished drag has already nulled DraggedTab in HandleDrop, so this runs only for a
			// press that never became a drag.
			if (DraggedTab != null) {
				DockingTab oldDragTab = DraggedTab;
				DraggedTab = null;

				if (_hitTest == TabHitTest.CloseButton) {
					oldDragTab.TryToClose();
				}
				_hitTest = TabHitTest.None;
			}

		}

		/// <summary>
		/// Inserts the tab just after destTab and links the pair both ways; true marks a right
		/// split, while DoBottomSplit passes false.
		/// </summary>
		public void DoRightSplit(DockingTab tab, DockingTab destTab) {
			int index = _container.TabManager.IndexOfTab(destTab);
			_container.TabManager.InsertTab(tab, index + 1);

			if (destTab != null) {
				DraggedTab.SetLink(destTab,true);
				destTab.SetLink(tab, true);
			}
		}

		public void DoBottomSplit(DockingTab tab, DockingTab destTab) {
			int index = _container.TabManager.IndexOfTab(destTab);
			_container.TabManager.InsertTab(tab, index + 1);

			if (destTab != null) {
				DraggedTab.SetLink(destTab, false);
				destTab.SetLink(tab, false);
			}
		}

		private void HandleDrop(Point screenPos,DragAction action) {

			bool bottomDock = false;
			bool rightDock = false;
			if (_container != null)	{
				Point containerPos =  _container.PointToClient(screenPos);
			}
			
			// The split choice comes from which hint form DragFormMoved left visible, not from the
			// drop point.
			bottomDock = _container != null && _bottomDockNotifyForm != null && _bottomDockNotifyForm.Visible;
			rightDock = _container != null && _rightDockNotifyForm != null && _rightDockNotifyForm.Visible;

            // While a container is set, links are cleared before every drop or cancel path, so a tab
            // is never left linked to its old split partner.
            if (_container != null)
                _container.TabManager.RemoveTabLinks(DraggedTab);

			if (action == DragAction.Drop) {

				if (rightDock) {
					this.DoRightSplit(DraggedTab, _container.TabManager.ActiveTab);
				} else if (bottomDock) {
					this.DoBottomSplit(DraggedTab, _container.TabManager.ActiveTab);
				} else {
					// A null Manager means the tab was torn out of every strip, so it floats in a
					// new window. A tab dropped back in a strip is already placed.
					if (DraggedTab.Manager == null) {


						DockContainerForm form = new DockContainerForm();
						form.StartPosition = FormStartPosition.Manual;
						// Subtracting the caption height lines the new window's client area up
						// with the grab point rather than its title bar.
						form.Location = new Point(screenPos.X + _dragOffset.X , screenPos.Y - _dragOffset.Y - SystemInformation.CaptionHeight);
						form.TabManager.InsertTab(DraggedTab, 0);
						form.Show();
						form.TabManager.ActiveTab = DraggedTab;
					}
				}
				
			} else if (action == DragAction.Cancel ) {
				// Cancel puts the tab back where it started, using the index saved by
				// UpdateDragForm.
				_initialManager.InsertTab(DraggedTab, _tabIndex);
				_initialManager.ActiveTab = DraggedTab;
			}
			// Resets every field so the next press starts clean.
			_tabIndex = -1;
			DraggedTab = null;
			_hitTest = TabHitTest.None;
			_initialManager = null;
			RemoveBottomDockHint();
			RemoveRightDockHint();
			DisposeDragForm();
		}

		/// <summary>
		/// The screen position is not used; the container's manager is always the target.
		/// </summary>
		private TabManager GetManager(Point screenPos) {
			return _container.TabManager;
		}
	
		internal void HandleDrag(QueryContinueDragEventArgs e) {
			Cursor.Current = Cursors.Arrow;
			Point screenPos = Cursor.Position;
			if (e.Action == DragAction.Drop || e.Action == DragAction.Cancel) {
				HandleDrop(screenPos,e.Action);
				return;
			}
			// Without a container only the floating form follows the cursor.
			if (_container == null) {
				UpdateDragForm(screenPos);
				RemoveRightDockHint();
				RemoveBottomDockHint();
				return;
			}
			TabManager manager = GetManager(screenPos);
			TabPanel panel = manager.TabPanel;
			Point panelPos = panel.PointToClient(screenPos);
			if (panelPos != CurrentPos) {
				CurrentPos = panelPos;
				Rectangle rectangle = manager.TabPanel.ClientRectangle;
				bool isInManager = panel.Manager.ContainsTab(DraggedTab.Id);
				if (isInManager) {
					// A tab already in the strip may wander 15 pixels above or below it before it
					// is torn out.
					rectangle.Inflate(0, 15);
				}

				if (rectangle.Contains(CurrentPos) && panel.Visible) {

					if (!isInManager) {
						// Re-entering the strip inserts the tab at the slot under the cursor and
						// drops the floating visuals.
						manager.InsertTab(DraggedTab, panel.TabIndexFromPoint(panelPos));
						panel.Manager.ActiveTab = DraggedTab;
						RemoveRightDockHint();
						RemoveBottomDockHint();
						DisposeDragForm();
					}

					// The tab follows the cursor horizontally, keeping the grab offset.
					DraggedTab.Left = CurrentPos.X + _dragOffset.X;
					UpdateTrackingLayout(manager);

					panel.UpdateLayout(true);
					return;
				} else {
					UpdateDragForm(screenPos);
					DragFormMoved(manager.TabPanel.DockingContainer.PointToClient(screenPos));
				}
				
			}
		}

		/// <summary>
		/// Band 200 pixels wide along the container's right side, starting 4 pixels below its top.
		/// </summary>
		Rectangle RightDockArea {
			get {
				return new Rectangle(_container.Right - 200, _container.Top +4 , 200, _container.Height - _container.Top - 4);
			}
		}

		/// <summary>
		/// Band 200 pixels high across the container's full width at its bottom.
		/// </summary>
		Rectangle BottomDockArea {
			get {
				return new Rectangle(0, _container.Bottom - 200, _container.Width , 200);
			}
		}

		NotifyDockForm _bottomDockNotifyForm = null;
		NotifyDockForm _rightDockNotifyForm = null;

		/// <summary>
		/// Hints appear only when an active content panel exists that is not already split, and
		/// only if the tab can split with the active tab. Right wins over bottom. Each hint form is
		/// created once and kept while the cursor stays in its band.
		/// </summary>
		protected virtual void DragFormMoved(Point containerCursorPos) {
			Rectangle rightDockArea = RightDockArea;
			Rectangle bottomDockArea = BottomDockArea;
			bool rightDockVisible = false;
			bool bottomDockVisible = false;

			if (_container.ActiveContentPanel != null) {
				rightDockVisible = rightDockArea.Contains(containerCursorPos) && !_container.ActiveContentPanel.IsInSplit;
				bottomDockVisible = bottomDockArea.Contains(containerCursorPos) && !_container.ActiveContentPanel.IsInSplit;
			}
			if (rightDockVisible) {
				if (_container.TabManager.ActiveTab != null && _rightDockNotifyForm == null && _dragedTab.CanSplitWith(_container.TabManager.ActiveTab)) {
					_rightDockNotifyForm = new NotifyDockForm();
					_rightDockNotifyForm.Bounds = _container.RectangleToScreen(rightDockArea);
					_rightDockNotifyForm.Show();
				}
			} else {
				RemoveRightDockHint();
			}
			if (bottomDockVisible && !rightDockVisible) {
				if (_container.TabManager.ActiveTab != null &&  _container.ActiveContentPanel != null  && _bottomDockNotifyForm == null && _dragedTab.CanSplitWith(_container.TabManager.ActiveTab)) {
					_bottomDockNotifyForm = new NotifyDockForm();
					_bottomDockNotifyForm.Bounds = _container.RectangleToScreen(bottomDockArea);
					_bottomDockNotifyForm.Show();
				}
			} else {
				RemoveBottomDockHint();
			}


		}

		/// <summary>
		/// NOMOVE and NOSIZE make SetWindowPos ignore the empty bounds, so only z-order changes,
		/// without activating the form.
		/// </summary>
		void UpdateZOrder(Form form, IntPtr after) {
			uint uFlags = SWP_NOACTIVATE;
			Rectangle bounds = Rectangle.Empty;
			uFlags = uFlags | SWP_NOMOVE | SWP_NOSIZE;
			SetWindowPos(form.Handle, after, bounds.X, bounds.Y, bounds.Width, bounds.Height, uFlags);

		}

		private void UpdateDragForm(Point screenPos) {
			// The first call of a drag tears the tab out of its strip. The index is read before
			// RemoveTab, because afterwards the tab is no longer found.
			if (DraggedTab.Manager != null) {
				if (_savedActiveTab  != null)
					DraggedTab.Manager.TabPanel.Manager.ActiveTab = _savedActiveTab;
				
				if (_tabIndex == -1) {
					_tabIndex = DraggedTab.Manager.TabPanel.Manager.IndexOfTab(DraggedTab);
				}
				DraggedTab.Manager.RemoveTab(DraggedTab.Id);
			}

			if (_dragForm == null) {
				_dragForm = new TabDragForm();
				_dragForm.UpdateLocation(screenPos);
				_dragForm.CursorDiff = new Point(screenPos.X - _dragForm.Location.X - _dragOffset.X, screenPos.Y - _dragForm.Location.Y - _dragOffset.Y);
				_dragForm.BackColor = Color.Green;
				_dragForm.Size = new System.Drawing.Size(300, 250);
				_dragForm.SetTab(DraggedTab);
				_dragForm.ShowForm();
			}
			_dragForm.Location = new Point(Cursor.Position.X - _dragForm.CursorDiff.X, Cursor.Position.Y - _dragForm.CursorDiff.Y);
		}

		internal void DisposeDragForm() {
			if (_dragForm != null) {
				_dragForm.Dispose();
				_dragForm = null;
			}
		}

		TabDragForm _dragForm = null;

		private void RemoveRightDockHint() {
			if (_rightDockNotifyForm != null) {
				_rightDockNotifyForm.Dispose();
				_rightDockNotifyForm = null;
			}
			
		}

		private void RemoveBottomDockHint() {
			if (_bottomDockNotifyForm != null) {
				_bottomDockNotifyForm.Dispose();
				_bottomDockNotifyForm = null;
			}
		}

		/// <summary>
		/// Moves the Disposed subscription to the new container so only the current one is watched.
		/// </summary>
		public void SetDragContainer(DockingContainer container) {
			if (container == null) {
				Clear();
				return;
			}
			if (_container != container) {
				if (_container != null) {
					_container.Disposed -= new EventHandler(OncontainerDisposed);
				}
				_container = container;
				_container.Disposed += new EventHandler(OncontainerDisposed);
			}
		}
		/// <summary>
		/// Forgets a disposed container, so later drags take the no-container path in HandleDrag.
		/// </summary>
		private void OncontainerDisposed(object sender, EventArgs e) {
			_container.Disposed -= new EventHandler(OncontainerDisposed);
			_container = null;
		}

		/// <summary>
		/// Probes at the cursor X and the dragged tab's top. The first other movable,
		/// non-transitioning tab of the same category under that point gives up its split link, and
		/// the dragged tab takes its index. Example: the cursor over the tab at index 3 moves the
		/// dragged tab to index 3.
		/// </summary>
		private void UpdateTrackingLayout(TabManager manager) {
			Point point = CurrentPos;

			int index;
			Rectangle bounds = DraggedTab.Bounds;

			point.Y = bounds.Y;

			foreach (DockingTab tab in _container.TabManager.Tabs) {
				if (tab != DraggedTab && tab.Transition == null) {
					if (tab.Bounds.Contains(point)) {
						if (tab.Category == DraggedTab.Category && tab.CanMove) {
							index = _container.TabManager.IndexOfTab(tab);

							if ( tab.LinkedTab!= null) {
								tab.Manager.RemoveTabLinks(tab);
							}

							manager.SetTabIndex(DraggedTab, index);
							break;
						}
					}
				}
			}
		}

	}

}
