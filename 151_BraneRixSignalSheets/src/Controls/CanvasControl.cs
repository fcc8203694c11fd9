/*
 * Provides the base for a scrollable drawing control that hosts a Canvas and draws it through a
 * Display built for that canvas. Assigning Canvas links the canvas back to this control, creates
 * the display and listens for canvas offset changes. Each offset change becomes a pixel shift of
 * the window through ScrollWindowEx, or a full repaint. External scrollbars are attached with
 * SetScrollbars: their value changes move the canvas, UpdateVScrollbar sizes the vertical bar from
 * the canvas height, and a shared flag keeps these two directions from feeding each other. Wheel
 * messages are forwarded here by a message filter when the pointer is over the control but focus
 * is elsewhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms.Win32;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
	public abstract partial class CanvasControl : UserControl, IMessageFilter
	{
        private Canvas _canvas;
        private Display _display;
        private HScrollBar _hScrollBar;
        private VScrollBar _vScrollBar;
        /// <summary>
        /// Set while a scrollbar change is being handled. Both ValueChanged handlers and
        /// UpdateVScrollbar skip their work while it is true, so a bar moved from code during that
        /// handling doesn't start another round.
        /// </summary>
        protected bool _updatingScrollBars;

        /// <summary>
        /// Raised after the window has been scrolled for a canvas offset change, with the canvas's
        /// own arguments.
        /// </summary>
        public event EventHandler<ScrollOffsetArgs> ScrollOffsetChanged;

		/// <summary>
		/// CreateCanvas is called from this constructor, so a derived override runs before the
		/// derived class's constructor body. The styles make this control paint everything itself
		/// in WM_PAINT with no background erase, which matches the empty OnPaintBackground.
		/// </summary>
		protected CanvasControl()
		{
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);

			CreateCanvas();

            // Stays registered for the life of the control, so PreFilterMessage sees wheel
            // messages headed for other windows; Dispose unregisters it.
            Application.AddMessageFilter(this);
		}

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Application.RemoveMessageFilter(this);
        }

        protected abstract void CreateCanvas();

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseInside = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseInside = false;
        }

        /// <summary>
        /// Runs in the message loop for messages bound for any window. When this control lacks
        /// focus and the pointer is over it, a wheel message is resent to this control's handle.
        /// Returning true keeps the message from the focused control. SendMessage delivers straight
        /// to the window procedure, so the resent message doesn't pass through this filter again.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (!Focused)
            {
                switch (m.Msg)
                {
                    case (int)WindowMessages.WM_MOUSEWHEEL:
                    case (int)WindowMessages.WM_MOUSEHWHEEL:
                        if (_mouseInside)
                        {
                            SendMessage(Handle, m.Msg, m.WParam, m.LParam);
                            return true;
                        }
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Swapping canvases first disposes the old display and unhooks the old canvas's event.
        /// _canvas must be assigned before CreateDisplay runs, because the default CreateDisplay
        /// builds the display from _canvas.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Canvas Canvas
		{
			get { return _canvas; }
			set
			{
                if (_canvas != null)
                {
                    _display.Dispose();

                    _canvas.ScrollOffsetChanged -= OnCanvasScrollOffsetChanged;
                }

				_canvas = value;
			
				if (_canvas != null)
				{
					_canvas.Container = this;
					_display = CreateDisplay();
					_canvas.Display = _display;

                    _canvas.ScrollOffsetChanged += OnCanvasScrollOffsetChanged;
				}
			}
		}

		/// <summary>
		/// Override to supply a Display subclass; it is called from the Canvas setter once _canvas
		/// holds the new canvas.
		/// </summary>
		protected virtual Display CreateDisplay()
		{
			return new Display(_canvas);
		}

		/// <summary>
		/// Either bar may be null. Only the horizontal bar also gets a Scroll handler. The
		/// keyboard, wheel and paging methods use the horizontal bar directly, and Ctrl plus wheel
		/// uses the vertical one.
		/// </summary>
		public void SetScrollbars(HScrollBar hScrollbar, VScrollBar vScrollbar)
		{
			_hScrollBar = hScrollbar;
			_vScrollBar = vScrollbar;
			
			if (_hScrollBar != null)
			{
				_hScrollBar.ValueChanged += hScrollBar_ValueChanged;
                _hScrollBar.Scroll += OnHScrollbarScroll;
			}

			if (_vScrollBar != null)
			{
				_vScrollBar.ValueChanged += vScrollBar_ValueChanged;
			}
		}

        protected virtual void OnHScrollbarScroll(object sender, ScrollEventArgs e)
        {
        }

		public HScrollBar HScrollbar
		{
            get
            {
                return _hScrollBar;
            }
		}

		/// <summary>
		/// A tracking mouse task takes the wheel first. Otherwise Ctrl alone scrolls vertically;
		/// ModifierKeys is compared for equality, so Ctrl+Shift doesn't match. Otherwise the
		/// horizontal bar moves if it is enabled.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
            if (Canvas.Display.CurrentMouseTask != null && Canvas.Display.CurrentMouseTask.IsTracking)
            {
                Canvas.Display.CurrentMouseTask.OnMouseWheel(e.Button, e.Delta);
                return;
            }

            if (Control.ModifierKeys == Keys.Control)
            {
                this.ScrollVertically(e.Delta);
                return;
            }
            if (_hScrollBar.Enabled)
            {
                this.BeginUserScrolling();

                // Delta comes in steps of 120 per notch, and each notch moves four small changes.
                // Example: Delta -240 with SmallChange 5 gives -2*5*4 = -40, so Value grows by 40.
                // A delta smaller than 120 in size gives 0 through integer division, so nothing
                // moves.
                int mouseWheelSpeed = e.Delta / 120;
                mouseWheelSpeed = mouseWheelSpeed * _hScrollBar.SmallChange * 4;

                int scrollValue = _hScrollBar.Value - mouseWheelSpeed;

                if (scrollValue < 0)
                {
                    scrollValue = 0;
                }

                // The highest value a user can reach is Maximum - LargeChange + 1; with Maximum
                // 1000 and LargeChange 100 the cap is 901.
                if (scrollValue > (_hScrollBar.Maximum - _hScrollBar.LargeChange) + 1)
                {
                    scrollValue = (_hScrollBar.Maximum - _hScrollBar.LargeChange) + 1;
                }

                if (scrollValue != _hScrollBar.Value && _hScrollBar.Enabled)
                {
                    _hScrollBar.Value = scrollValue;
                }

                this.EndUserScrolling();
            }
		}

        /// <summary>
        /// Uses the same arithmetic and clamping as the horizontal wheel path, applied to the
        /// vertical bar. A positive delta lowers the value.
        /// </summary>
        protected void ScrollVertically(int delta)
        {
            int mouseWheelSpeed = delta / 120;
            mouseWheelSpeed = mouseWheelSpeed * _vScrollBar.SmallChange * 4;

            int scrollValue = _vScrollBar.Value - mouseWheelSpeed;

            if (scrollValue < 0)
            {
                scrollValue = 0;
            }

            if (scrollValue > (_vScrollBar.Maximum - _vScrollBar.LargeChange) + 1)
            {
                scrollValue = (_vScrollBar.Maximum - _vScrollBar.LargeChange) + 1;
            }

            if (scrollValue != _vScrollBar.Value && _vScrollBar.Enabled)
            {
                _vScrollBar.Value = scrollValue;
            }
        }

        /// <summary>
        /// Declaring these as input keys routes them to OnKeyDown instead of dialog navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Prior:
                case Keys.Next:
                case Keys.Home:
                case Keys.End:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// The base method isn't called, so the KeyUp event is never raised.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Home and End jump the horizontal bar to 0 or to Maximum - LargeChange (900 for Maximum
        /// 1000 and LargeChange 100). The page keys go through the virtual page methods.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs args)
        {
            // Get the latest pixel bounds, just in case the size of the component has changed
            Canvas.UpdatePixelBounds();

            base.OnKeyDown(args);

            switch ( args.KeyCode )
            {
                case Keys.PageUp:
                    if (args.Control) // CTRL-PgUp - go to previous 50% viewport page
                        GoToPreviousHalfPage();
                    else
                        GoToPreviousPage();
                    break;
                case Keys.PageDown:
                    if (args.Control) // CTRL-PgDn - go to next 50% viewport page
                        GoToNextHalfPage();
                    else
                        GoToNextPage();
                    break;
                case Keys.End:
                    _hScrollBar.Value = (_hScrollBar.Maximum - _hScrollBar.LargeChange);
                    break;
                case Keys.Home:
                    _hScrollBar.Value = 0;
                    break;
            }
        }

		/// <summary>
		/// Each of these steps clamps into Minimum..Maximum - LargeChange before assigning Value.
		/// </summary>
		public void ScrollLeft()
		{
            _hScrollBar.Value = Math.Max(_hScrollBar.Minimum, _hScrollBar.Value - _hScrollBar.SmallChange);
		}

		public void ScrollRight()
		{
            _hScrollBar.Value = Math.Min(_hScrollBar.Maximum - _hScrollBar.LargeChange, _hScrollBar.Value + _hScrollBar.SmallChange);
		}
	
		public virtual void GoToNextPage()
		{
            _hScrollBar.Value = Math.Min(_hScrollBar.Maximum - _hScrollBar.LargeChange, _hScrollBar.Value + _hScrollBar.LargeChange);
		}

		public virtual void GoToPreviousPage()
		{
            _hScrollBar.Value = Math.Max(_hScrollBar.Minimum, _hScrollBar.Value - _hScrollBar.LargeChange);
		}

        /// <summary>
        /// A half page is LargeChange / 2 in integer division, so LargeChange 101 gives a step of
        /// 50.
        /// </summary>
        public virtual void GoToNextHalfPage()
        {
            _hScrollBar.Value = Math.Min(_hScrollBar.Maximum - _hScrollBar.LargeChange, _hScrollBar.Value + (_hScrollBar.LargeChange / 2));
        }

        public virtual void GoToPreviousHalfPage()
        {
            _hScrollBar.Value = Math.Max(_hScrollBar.Minimum, _hScrollBar.Value - (_hScrollBar.LargeChange / 2));
        }

        /// <summary>
        /// Hooks around a wheel-driven horizontal scroll; the base versions do nothing.
        /// </summary>
        public virtual void BeginUserScrolling()
		{
		}

		public virtual void EndUserScrolling()
		{
		}

		/// <summary>
		/// Copies the bar value into the canvas's vertical position. It then refreshes the
		/// marker-type view when the canvas is a SignalCanvas that has one.
		/// </summary>
		protected virtual void VScrollbarValueChanged(ScrollBar scrollbar)
		{
			double value = _vScrollBar.Value;
			_canvas.YLocation = (int) System.Math.Floor(value);

            SignalCanvas mtc = Canvas as SignalCanvas;
            if (mtc != null)
            {
                if (mtc.MarkerTypeView != null)
                    mtc.UpdateMarkerTypeView();
            }
		}

		protected virtual void HScrollbarValueChanged(ScrollBar scrollbar)
		{
		}

        //these event handlers will be added if we set any of the scrollbars
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The flag is raised before the virtual handler runs, so ValueChanged events caused by
            // code inside it are ignored.
            if (!_updatingScrollBars)
            {
                _updatingScrollBars = true;
                HScrollbarValueChanged(_hScrollBar);
            }
            _updatingScrollBars = false;
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (!_updatingScrollBars)
            {
                _updatingScrollBars = true;
                VScrollbarValueChanged(_vScrollBar);
            }
            _updatingScrollBars = false;
        }

		/// <summary>
		/// The flag tells whether the change has a vertical part; the base returns the whole client
		/// area for both cases.
		/// </summary>
		protected virtual Rectangle GetScrollArea(bool verticalScroll)
		{
			return this.ClientRectangle;
		}

		public void UpdateHScrollbar()
		{
			if (_hScrollBar != null)
			{
				UpdateHScrollbar(_hScrollBar);
			}
		}

		public void UpdateVScrollbar()
		{
			if (_vScrollBar != null)
			{
				UpdateVScrollbar(_vScrollBar);
			}
		}

		protected virtual void UpdateHScrollbar(ScrollBar bar)
		{
		}

		/// <summary>
		/// The range is the taller of the layers' height and the canvas bounds. If that is no
		/// taller than the bounds, the bar is disabled and reset to 0. Example: LayersHeight 2000
		/// and Bounds.Height 500 give Maximum 2000, LargeChange 500 and SmallChange 5, and a
		/// YLocation of 2100 is clamped to 2000.
		/// </summary>
		void UpdateVScrollbar(ScrollBar bar)
		{	
	        if ( ! _updatingScrollBars)
	        {
                float verticalMarkerHeight = 0;
                int canvasHeight = _canvas.LayersHeight;
				float canvasBoundsHeight = System.Math.Max(canvasHeight, _canvas.Bounds.Height);
				float canvasDeviceHeight = _canvas.Bounds.Height;
				float offsetY = _canvas.YLocation;

				float deltaHeight = (float) System.Math.Floor(canvasBoundsHeight - verticalMarkerHeight);				
				if (deltaHeight == 0.0F || deltaHeight <= canvasDeviceHeight)
				{	
					if (bar.Enabled == true)
					{	
						bar.Enabled = false;
					}
					bar.Value = 0;
				}
				else
				{
					bar.Maximum = (int) canvasBoundsHeight;
					bar.LargeChange = _canvas.Bounds.Height;
					bar.SmallChange = bar.LargeChange / 100;
					int value = (int) offsetY;
					value = System.Math.Min(value, bar.Maximum);
					value = System.Math.Max(0, value);
					if (value != bar.Value)
					{
						bar.Value = value;
					}
					if (bar.Enabled == false)
					{
						bar.Enabled = true;
					}
				}
			}
		}

        /// <summary>
        /// When set, every scroll repaints the whole client area instead of shifting pixels.
        /// </summary>
        bool _alwaysUseFullScroll;
        public bool AlwaysUseFullScroll
        {
            get { return _alwaysUseFullScroll; }
            set { _alwaysUseFullScroll = value; }
        }

        [DllImport("user32.dll")]
        internal static extern int GetUpdateRgn(
          IntPtr hWnd, // Handle to a window whose update region is to be affected
          IntPtr hRgn, // Handle to an existing region. This region will be modified to contain the update region.
          [MarshalAs(UnmanagedType.Bool)]
          bool bErase); // Specified whether the background inside the update region should be erased.

        [DllImport("Gdi32.dll", SetLastError = true)]
        internal static extern IntPtr CreateRectRgn(
          int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);


        /// <summary>
        /// One region shared by all instances; GetUpdateRgn overwrites it on each paint, so its
        /// starting size has no effect.
        /// </summary>
        static readonly IntPtr hRgn = CreateRectRgn(0, 0, 1, 1);
        /// <summary>
        /// These structs mirror the GDI RGNDATA layout, in which the rectangles follow the header
        /// directly; GetRectsPointer steps past the header to reach them.
        /// </summary>
        internal struct RGNDATA
        {
            internal RGNDATAHEADER rdh;
            internal static unsafe RECT* GetRectsPointer(RGNDATA* me)
            {
                byte* result = (byte*)me;
                result += sizeof(RGNDATAHEADER);
                return (RECT*)result;
            }
        }
        internal struct RGNDATAHEADER
        {
            internal uint dwSize;
            internal uint iType;
            internal uint nCount;
            internal uint nRgnSize;
            internal RECT rcBound;
        }
        [DllImport("Gdi32.dll", SetLastError = true)]
        internal static extern unsafe uint GetRegionData(
            IntPtr hRgn,
            uint dwCount,
            RGNDATA* lpRgnData
        );

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

		/// <summary>
		/// WM_SETFOCUS returns early, so neither the base class nor default processing sees it. For
		/// WM_PAINT, the update region is read before base.WndProc, because the base paint handling
		/// validates it. Each of its rectangles is then marked dirty on the display.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == (int)WindowMessages.WM_SETFOCUS)
			{
				return;
			}
			if (m.Msg == (int) WindowMessages.WM_PAINT)
			{

                GetUpdateRgn(Handle, hRgn, false);
				Rectangle[] bounds;
				int count;
				GetRegionScans(hRgn, out bounds, out count);

				foreach (Rectangle bound in bounds)
				{
				    _display.InvalidateDeviceArea(bound);
				}

				// Keeps the control reachable until the native calls using its Handle have
				// returned.
				System.GC.KeepAlive(this);
			}
			
			base.WndProc(ref m);
		}

		/// <summary>
		/// Set by the enter and leave handlers and read by PreFilterMessage.
		/// </summary>
		private bool _mouseInside;
		protected virtual void ScrollWindow(Control control, int xAmount, int yAmount, Rectangle clipRect, bool bErase, bool smoothScroll)
		{
			// Any exception from the scroll is caught and ignored.
			try
			{

                // A large horizontal jump is repainted in full rather than shifted. With Width
                // 500, any xAmount beyond 200 pixels takes this path.
                if (Math.Abs(xAmount) > 0.4 * Width || _alwaysUseFullScroll)
                {
                    _display.InvalidateDeviceArea(ClientRectangle);
                    _display.Update();
                    return;
                }

                IntPtr hwnd = control.Handle;
                RECT clip = new RECT(clipRect);
                RECT updateRect = new RECT();
				// clip serves as both the scroll and the clip rectangle. updateRect receives the
				// strip uncovered by the shift, which is the only area marked dirty and then drawn
				// by Update.
				int result = WindowsAPI.ScrollWindowEx(hwnd, xAmount, yAmount, ref clip, ref clip, IntPtr.Zero, ref updateRect, 0);

				_display.InvalidateDeviceArea(new Rectangle(updateRect.left, updateRect.top,
					updateRect.Width, updateRect.Height));
				_display.Update();
			}
			catch (Exception)
			{
			}
 

		}

        /// <summary>
        /// Offsets are negated because the window content moves opposite to the view. For example,
        /// XDiff 900 on a 600-wide control becomes -600 after clamping to plus or minus Width. The
        /// vertical amount is not clamped. Subscribers are notified only after the window has
        /// scrolled.
        /// </summary>
        private void OnCanvasScrollOffsetChanged(object sender, ScrollOffsetArgs e)
        {
            Rectangle scrollArea = GetScrollArea(e.YDiff != 0);
            
            int xAmount = (int)-e.XDiff;
            if ( xAmount > 0 )
                xAmount = Math.Min(Width, xAmount);
            else
                xAmount = Math.Max(-Width, xAmount);
            
            int yAmount = (int)-e.YDiff;
            ScrollWindow(this, xAmount, yAmount, scrollArea, true, false);

            if (ScrollOffsetChanged != null)
                ScrollOffsetChanged(this, e);
        }
	}
}
