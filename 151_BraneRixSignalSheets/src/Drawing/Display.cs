/*
 * Display ties a Canvas's WinForms container control to drawing and input handlers. Invalidation
 * calls turn canvas rectangles into control coordinates by subtracting YLocation and collect them
 * in a DirtyArea. Update runs on a 20 ms timer or on the control's Paint. It repaints just that
 * region through a BufferedGraphics back buffer, raises Paint with a DrawEventArgs shifted back
 * into canvas coordinates, and then resets the dirty area. Mouse moves are coalesced: each move
 * stores its args and starts a timer whose single tick sends the latest position to the current
 * MouseTask or to MouseMove. DrawingCanvas must be set before invalidating or updating, since
 * these read its Container.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using BraneRix.UI.Core;



namespace BraneRix.SignalSheets.Drawing
{
	public class Display : IDisposable
	{
		/// <summary>
		/// Positions passed to these handlers are in canvas coordinates, produced by
		/// MapControlPosition from control pixels.
		/// </summary>
		public delegate void ButtonHandler (Point position, MouseButtons button, int clickCount);
		public delegate void MouseMoveHandler (Point position, MouseButtons button);
		public delegate void PaintHandler (DrawEventArgs args);

		public event PaintHandler Paint;
		public event MouseMoveHandler MouseMove;
		public event EventHandler MouseLeave;
		public event ButtonHandler ButtonDown;
		public event ButtonHandler ButtonUp;
		public event KeyEventHandler KeyDown;
		public event KeyPressEventHandler KeyPress;
		public event EventHandler MouseTaskChanged;

		private readonly DirtyArea _dirtyArea;
		/// <summary>
		/// Both timers tick every 20 ms. The display timer polls for dirty areas once
		/// StartUpdateTimer runs, and the mouse timer delivers only the latest move.
		/// </summary>
		private readonly System.Windows.Forms.Timer _displayTimer, _mouseTimer;
		private BufferedGraphicsContext _bufferContext = new BufferedGraphicsContext ();
		private Canvas _drawingCanvas;
		private MouseEventArgs _lastMouseMove;
		private MouseTask _mouseTask;
		/// <summary>
		/// Gates Update, so a control Paint before StartUpdateTimer, or after StopUpdateTimer,
		/// draws nothing.
		/// </summary>
		private bool _canRender;


		private Display ()
		{
			_dirtyArea = new DirtyArea ();
			// The Tick handler is not attached here; StartUpdateTimer attaches it, which keeps the
			// subscription paired with the enabled state.
			_displayTimer = new System.Windows.Forms.Timer () { Interval = 20, Enabled = false };
			_mouseTimer = new System.Windows.Forms.Timer () { Interval = 20, Enabled = false };
			_mouseTimer.Tick += OnMouseTimerTick;
		}


		private void OnMouseTimerTick (object sender, EventArgs e)
		{
			// Disabling before delivering makes each burst of moves produce one delivery;
			// ControlMouseMove re-enables the timer on the next move.
			_mouseTimer.Enabled = false;
			OnIdleMouseMove ();
		}


		public Display (Canvas drawingCanvas)
			: this ()
		{
			this.DrawingCanvas = drawingCanvas;
		}


		/// <summary>
		/// The Tick handler is added only while the timer is disabled, so repeated calls do not
		/// subscribe it twice.
		/// </summary>
		public void StartUpdateTimer ()
		{
			_canRender = true;
			if (!_displayTimer.Enabled) {
                _displayTimer.Tick += this.OnUpdateDisplay;
				_displayTimer.Enabled = true;
			}
		}

		public void StopUpdateTimer ()
		{
			_canRender = false;
			if (_displayTimer.Enabled) {
				_displayTimer.Enabled = false;
				_displayTimer.Tick -= this.OnUpdateDisplay;
			}
		}


		/// <summary>
		/// The Tick handler is removed only if the timer is still enabled, since StopUpdateTimer
		/// removes it when disabling. UnwireContainer reads the canvas's Container, so
		/// DrawingCanvas is expected to be set.
		/// </summary>
		public void Dispose ()
		{
			if (_bufferContext != null) {
				_bufferContext.Dispose ();
				_bufferContext = null;
			}
			if (_displayTimer.Enabled) {
				_displayTimer.Tick -= this.OnUpdateDisplay;
			}
            _displayTimer.Dispose();
            this.UnwireContainer();
		}


		/// <summary>
		/// The area is already in control pixels and is widened by 10 horizontally and 1 vertically
		/// before clipping to the client area, e.g. (100,50,20,10) becomes (90,49,40,12).
		/// </summary>
		public void InvalidateDeviceArea (Rectangle area)
		{
			area.Inflate (10, 1);
			area = Rectangle.Intersect (area, _drawingCanvas.Container.ClientRectangle);
			_dirtyArea.InvalidateArea (area);
		}


		/// <summary>
		/// The area is in canvas coordinates. With YLocation 400, Y=500 becomes control Y=100, and
		/// anything outside the client rectangle is dropped.
		/// </summary>
		public void InvalidateArea (Rectangle area)
		{
			area.Y -= _drawingCanvas.YLocation;
			area = Rectangle.Intersect (area, _drawingCanvas.Container.ClientRectangle);
			_dirtyArea.InvalidateArea (area);
		}

		/// <summary>
		/// The union covers both the new and the erased bounds, so the vacated pixels are repainted
		/// as well.
		/// </summary>
		public void InvalidateArea (Rectangle area, Rectangle eraseArea) {
			area = Rectangle.Union (area, eraseArea);
			area.Y -= _drawingCanvas.YLocation;
			area = Rectangle.Intersect (area, _drawingCanvas.Container.ClientRectangle);
			_dirtyArea.InvalidateArea (area);
		}
        
		private void OnUpdateDisplay (object sender, EventArgs args)
		{
			this.Update ();
		}


		public bool IsDirty
		{
			get{ return _dirtyArea.IsDirty; } 
		}


		/// <summary>
		/// A Graphics for the container is created and disposed per update, and only when rendering
		/// is enabled and something is dirty.
		/// </summary>
		public void Update ()
		{
			if (_canRender && _dirtyArea.IsDirty) {
				using (Graphics screenCanvas = _drawingCanvas.Container.CreateGraphics ())
					UpdateBackBuffer (screenCanvas);
			}
		}


		/// <summary>
		/// controlDC is passed by ref so the caller learns whether it still holds the HDC; zero
		/// means the fallback released it.
		/// </summary>
		private BufferedGraphics AllocateBuffer(Graphics controlCanvas, ref IntPtr controlDC, Rectangle area)
		{
			try
			{
				return _bufferContext.Allocate(controlDC, area);
			}
			catch (NotImplementedException)
			{
				// Mono: no buffer over a device context; the buffer draws to the control's Graphics
				controlCanvas.ReleaseHdc();
				controlDC = IntPtr.Zero;
				return _bufferContext.Allocate(controlCanvas, area);
			}
		}

		/// <summary>
		/// The GDI region handle and HDC are taken before allocating the buffer over the dirty
		/// bounds. Clipping is applied both to the DC and to the buffer's Graphics, and the clip is
		/// cleared afterwards. The region handle is deleted, and the HDC is released only if the
		/// fallback did not already release it.
		/// </summary>
		private void UpdateBackBuffer (Graphics controlCanvas)
		{
            try
            {
                // Both the region and its enclosing bounds are in control coordinates.
                Region updateRegion = _dirtyArea.ClippingRegion;
                Rectangle refreshArea = _dirtyArea.EnclosingBounds;
                IntPtr hRgn = updateRegion.GetHrgn(controlCanvas);
                IntPtr controlDC = controlCanvas.GetHdc();
                using (BufferedGraphics vramBuffer = AllocateBuffer(controlCanvas, ref controlDC, refreshArea))
                {
                    BraneRix.UI.Forms.Win32.WindowsAPI.SelectClipRgn(controlDC, hRgn);
                    vramBuffer.Graphics.Clip = updateRegion;
                    vramBuffer.Graphics.Clear(_drawingCanvas.BackColor);
                    vramBuffer.Graphics.CompositingQuality = CompositingQuality.AssumeLinear;
                    int visibleYOffset = _drawingCanvas.YLocation;
                    // Paint handlers draw in canvas coordinates. With YLocation 400, a shape at
                    // canvas Y=450 lands on control Y=50.
                    vramBuffer.Graphics.TranslateTransform(0, -visibleYOffset);
                    if (this.Paint != null)
                    {
                        DrawEventArgs paintArgs = new DrawEventArgs(vramBuffer.Graphics, visibleYOffset, updateRegion, refreshArea, false, false);
                        paintArgs.GdiClipping = hRgn;
                        Paint.Invoke(paintArgs);
                    }
                    // Undoes the translation before the buffer is rendered.
                    vramBuffer.Graphics.TranslateTransform (0, visibleYOffset);
                    // A zero DC means the buffer was allocated on the control's Graphics, so it
                    // renders there instead of to an HDC.
                    if (controlDC == IntPtr.Zero)
                        vramBuffer.Render();
                    else
                        vramBuffer.Render(controlDC);
                }
                BraneRix.UI.Forms.Win32.WindowsAPI.SelectClipRgn(controlDC, IntPtr.Zero);
                BraneRix.UI.Forms.Win32.WindowsAPI.DeleteObject(hRgn);
                if (controlDC != IntPtr.Zero)
                    controlCanvas.ReleaseHdc();
            }
            catch
            {
                
            }
            finally
            {
                // Runs whether painting succeeded or threw, so the same dirty area is never drawn
                // twice.
                _dirtyArea.ResetArea();
            }
		}


		/// <summary>
		/// The task is told first; clearing it through the property then releases mouse capture and
		/// raises MouseTaskChanged.
		/// </summary>
		public void CancelMouseTracking ()
		{
			if (_mouseTask != null) {
				_mouseTask.OnCancelTracking ();
				this.CurrentMouseTask = null;
			}
		}


		/// <summary>
		/// The setter moves every event subscription from the old container to the new one.
		/// MaximumBuffer is sized to the container so back buffers up to that size can be reused,
		/// and this is skipped while the size is empty.
		/// </summary>
		public Canvas DrawingCanvas
		{
			get { 
				return _drawingCanvas;
			}
			set {
				if (_drawingCanvas != value) {
					if (_drawingCanvas != null)
						this.UnwireContainer ();
					_drawingCanvas = value;
					if (_drawingCanvas != null) {
						this.WireContainer ();
						if (_drawingCanvas.Container.Size != Size.Empty)
							_bufferContext.MaximumBuffer = _drawingCanvas.Container.Size;
					}
				}
			}
		}

		public Cursor Cursor { get; set; }
		

		/// <summary>
		/// Goes through the same dirty-area path, so only areas already invalidated through this
		/// class are redrawn.
		/// </summary>
		private void PaintInControl (object sender, PaintEventArgs args)
		{
			this.Update ();
		}


		private void WireContainer ()
		{
			Control ct = _drawingCanvas.Container;
			ct.Paint += this.PaintInControl;
			ct.SizeChanged += this.ControlSizeChanged;
			ct.MouseMove += this.ControlMouseMove;
			ct.MouseDown += this.OnControlMouseDown;
            ct.MouseLeave += this.OnControlMouseLeave;
			ct.MouseUp += this.OnControlMouseUp;
			ct.KeyDown += this.OnControlKeyDown;
			ct.KeyPress += this.OnControlKeyPress;
		}


		private void UnwireContainer ()
		{
			Control ct = _drawingCanvas.Container;
			ct.Paint -= this.PaintInControl;
			ct.SizeChanged -= this.ControlSizeChanged;
			ct.MouseMove -= this.ControlMouseMove;
            ct.MouseLeave -= this.OnControlMouseLeave;
			ct.MouseDown -= this.OnControlMouseDown;
			ct.MouseUp -= this.OnControlMouseUp;
			ct.KeyDown -= this.OnControlKeyDown;
			ct.KeyPress -= this.OnControlKeyPress;
		}


		private void ControlSizeChanged (object sender, EventArgs e)
		{
			_bufferContext.MaximumBuffer = _drawingCanvas.Container.Size;
		}


		private void OnControlKeyPress (object sender, KeyPressEventArgs args)
		{
			if (this.KeyPress != null)
				this.KeyPress (this, args);
		}


		private void OnControlKeyDown (object sender, KeyEventArgs args)
		{
			if (this.KeyDown != null)
				this.KeyDown (this, args);
		}


		/// <summary>
		/// Only the newest args are kept; OnIdleMouseMove delivers them when the timer fires.
		/// </summary>
		private void ControlMouseMove (object sender, MouseEventArgs args)
		{
			_lastMouseMove = args;
			if (!_mouseTimer.Enabled)
				_mouseTimer.Enabled = true;
		}


		/// <summary>
		/// Pixel bounds are refreshed before handlers run, and only when a handler is attached.
		/// </summary>
		private void OnControlMouseDown (object sender, MouseEventArgs e)
		{
			if (ButtonDown != null) {
				DrawingCanvas.UpdatePixelBounds ();
				Point location = new Point (e.X, e.Y);
				ButtonDown.Invoke (MapControlPosition (location), e.Button, e.Clicks);
			}
		}


		/// <summary>
		/// With a task active whose FirstMouseMove is false, ButtonUp is suppressed except for the
		/// right button. The task is ended if tracking, otherwise aborted, and it is cleared either
		/// way.
		/// </summary>
		private void OnControlMouseUp (object sender, MouseEventArgs e)
		{
			bool buttonAllowed = true;
			if (_mouseTask != null) {
				if (!_mouseTask.FirstMouseMove)
					buttonAllowed = false;
				if (_mouseTask.IsTracking)
					_mouseTask.OnEndTracking ();
				else
					_mouseTask.Abort ();
				this.CurrentMouseTask = null;
			}

			if (buttonAllowed || e.Button == MouseButtons.Right) {
				if (ButtonUp != null) {
					Point location = new Point (e.X, e.Y);
					ButtonUp.Invoke (MapControlPosition (location), e.Button, e.Clicks);
				}
			}
		}


		/// <summary>
		/// If a task is active but the container has lost capture, the task is aborted and no move
		/// or cursor change is delivered. Otherwise the task or MouseMove gets the position and the
		/// Cursor property is applied.
		/// </summary>
		private void OnIdleMouseMove ()
		{
			if (_lastMouseMove != null) {
				Point controlLocation = this.MapControlPosition (new Point (_lastMouseMove.X, _lastMouseMove.Y));
				if (_mouseTask != null) {
					if (!_drawingCanvas.Container.Capture) {
						_mouseTask.Abort ();
						this.CurrentMouseTask = null;
						return;
					}
					_mouseTask.OnKeepTracking (controlLocation);
				} else if (MouseMove != null)
					MouseMove (controlLocation, _lastMouseMove.Button);
				_drawingCanvas.Container.Cursor = Cursor;
			}
		}


		private void OnControlMouseLeave (object sender, EventArgs e)
		{
			if (MouseLeave != null)
				MouseLeave.Invoke (this, EventArgs.Empty);
		}


		/// <summary>
		/// Capture is taken for a non-null task and released for null, and MouseTaskChanged is
		/// raised only when the value actually changes.
		/// </summary>
		public MouseTask CurrentMouseTask
		{
			get{ 
				return _mouseTask;
			}
			set {
				if (_mouseTask != value) {
					_mouseTask = value;
					_drawingCanvas.Container.Capture = _mouseTask != null; 
					if (MouseTaskChanged != null)
						MouseTaskChanged.Invoke (this, EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// This is the inverse of InvalidateArea's shift: control Y=50 with YLocation 400 gives
		/// canvas Y=450.
		/// </summary>
		private Point MapControlPosition (Point position)
		{
			return new Point (position.X, position.Y + _drawingCanvas.YLocation);
		}
		
	}
}
