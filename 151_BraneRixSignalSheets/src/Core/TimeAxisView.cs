/*
 * Draws and handles input for a horizontal time axis strip above a signal canvas. It draws a
 * gradient background, major ticks with date labels, minor ticks and dotted markers at the scoring
 * caret's edges, and it offers DrawGrid so the canvas can draw matching vertical grid lines. All
 * pixel positions come from the attached time axis and are shifted left by the canvas XLocation
 * scroll offset. When the sheet is not locked to the whole recording, a left drag starts a stretch
 * task and the context menu offers time-span choices, grid toggles and a properties dialog. The
 * menu handlers detach themselves after one use, because the menu is populated anew each time.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CS = Lorvitor.CommonStrings.Strings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
namespace BraneRix.SignalSheets.Core
{
    public class TimeAxisView : Box
    {
		private bool _lockToWholeRecording;
        private BraneRix.UI.Core.TimeAxis _timeAxis;
        /// <summary>
        /// Length in pixels of each minor tick. The label rectangle in DrawTick is shortened by the
        /// same amount so the text sits above the ticks.
        /// </summary>
        private static readonly int SmallTickSize = 6;
        private readonly bool _mouseOver;
        private bool _swipeMode;
		/// <summary>
		/// The font and its GDI handle are static, so every instance shares them. Each constructor
		/// replaces both.
		/// </summary>
		private static System.Drawing.Font _font;
		private static IntPtr _hFont;
		#region Constructor
		
		/// <summary>
		/// The default size is 200 by 21 pixels, and the bell-shaped gradient is lightest around
		/// its focus, blending to light gray.
		/// </summary>
		public TimeAxisView() : base()
        {
            _timeAxis = null;
            Size = new System.Drawing.Size(200, 21);
            LinearGradientFill fill = new LinearGradientFill(
                System.Drawing.Color.White,
                System.Drawing.Color.LightGray,
                90,
                false);

            fill.GradientType = GradientType.TwoColorBell;
            fill.Angle = 90;
            fill.FocusScale = .7f;
            Fill = fill;
            RenderFill = true;
			_font = new System.Drawing.Font("Verdana", 8);
			_hFont = _font.ToHfont();

        }
        #endregion

        #region Method SetAxisWidth
        /// <summary>
        /// Width is set first, so the time axis receives the new width. Before a time axis is
        /// attached, only this view is resized.
        /// </summary>
        public void SetAxisWidth(int width, bool resize)
        {
            Width = width;
            if (_timeAxis != null)
            {
                _timeAxis.SetAxisWidth(Width, resize);
            }
        }
        #endregion

        #region Properties
        public int DesiredHeight
        {
            get { return Height; }
        }
        public bool LockToWholeRecording
        {
			get { return _lockToWholeRecording; }
            set
            {
                
                _lockToWholeRecording = value;
            }
        }
        #endregion

        #region Method GetCaretBounds
        /// <summary>
        /// The caret's start date becomes an absolute pixel, and the canvas scroll offset is
        /// subtracted. For example, DateToPixel 1500 with XLocation 1200 gives X 300. Width comes
        /// from the caret duration, and height is two pixels less than the axis.
        /// </summary>
        private Rectangle GetCaretBounds(SignalCanvas recordingSurface, ScoringCaret caret)
        {
            long xLocation =recordingSurface.XLocation;
            Rectangle bounds=Bounds;
            bounds.X = (int)(_timeAxis.DateToPixel(caret.From)- xLocation);
            bounds.Width = _timeAxis.TimeSpanToPixels(caret.Duration);
            bounds.Height -= 2;
            return bounds;
        }
        #endregion
        #region Method Draw

        public override void Draw(DrawEventArgs args)
        {
            System.Drawing.RectangleF rectangle = Bounds;
            rectangle.Height -= 1;
            // Background fill and the glossy highlight are skipped when printing; ticks, labels
            // and border lines are drawn in both cases.
            if (!args.Printing)
            {
                SuspendNotifycation = true;
                if (_mouseOver)
                    ((LinearGradientFill)Fill).StartColor = System.Drawing.Color.FromArgb(246, 246, 246);
                else
                    ((LinearGradientFill)Fill).StartColor = System.Drawing.Color.White;
                SuspendNotifycation = false;
                base.Draw(args);
                // The highlight covers only the upper half, fading from white at alpha 90 to
                // transparent with a bell falloff.
                LinearGradientBrush highlight = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rectangle,
                    System.Drawing.Color.FromArgb(90, System.Drawing.Color.White),
                    System.Drawing.Color.Transparent,
                    90);
                highlight.SetSigmaBellShape(.4f, .2f);
                System.Drawing.RectangleF highlightRectangle = rectangle;
                highlightRectangle.Height *= 0.5f;
                args.Canvas.FillRectangle(highlight, highlightRectangle);
                highlight.Dispose();
            }
            // The light line one pixel above the bottom is drawn before the ticks and the dark
            // bottom line after them, so the ticks sit between the two.
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(232,232,232));
            args.Canvas.DrawLine(pen, new System.Drawing.PointF(0, rectangle.Bottom - 1), new System.Drawing.PointF(rectangle.Right, rectangle.Bottom - 1));
            pen.Dispose();
            DrawTicks(args);
            args.Canvas.DrawLine(System.Drawing.Pens.DarkGray, new System.Drawing.PointF(0, rectangle.Bottom), new System.Drawing.PointF(rectangle.Right, rectangle.Bottom));

            args.Canvas.DrawLine(System.Drawing.Pens.WhiteSmoke, 0, 0, rectangle.Right, 0);

            SignalCanvas Canvas = (SignalCanvas)this.Canvas;
            ScoringCaret caret= Canvas.ScoringCaret;
            // Caret edge lines are drawn only when a caret exists and its period overlaps the axis
            // period.
            if (!caret.IsEmpty && caret.Period.IsRelatedTo(_timeAxis.AxisPeriod, Period.Relation.Overlaps))
            {
                Rectangle caretRect = GetCaretBounds(Canvas,caret);
                Pen dottedPen = new Pen(Color.FromArgb(100, System.Drawing.Color.Orange));
                dottedPen.DashStyle = DashStyle.Dot;
                args.Canvas.DrawLine(dottedPen, new Point(caretRect.Left, caretRect.Top), new Point(caretRect.Left, caretRect.Bottom));
                args.Canvas.DrawLine(dottedPen, new Point(caretRect.Right, caretRect.Top), new Point(caretRect.Right, caretRect.Bottom));
                dottedPen.Dispose();
            }

        }
        #endregion

        #region Method CreateMouseTask
        /// <summary>
        /// A null return means no mouse task, which happens for any button other than left and
        /// whenever the axis is locked.
        /// </summary>
        public override MouseTask CreateMouseTask(System.Drawing.Point location,  System.Windows.Forms.MouseButtons whichButton)
        {
            if (whichButton == MouseButtons.Left && !_lockToWholeRecording)
            {
                return (new StretchTimeAxisTask(Canvas, this));
            }
            return (null);
        }
        #endregion

        #region Method MouseMove
        public override void MouseMove(System.Drawing.Point location,System.Windows.Forms.MouseButtons whichButton)
        {
            // The cursor changes only on a hover with no button pressed. With Width 200, x 99 gets
            // the west hand and x 100 the east hand.
            if (!_lockToWholeRecording && whichButton == MouseButtons.None && Canvas != null)
            {
                if ((this.Width / 2) > location.X)
                {
                    this.Canvas.Cursor = BraneRix.UI.Core.AxisCursors.AxisHandW;
                    return;
                }
                this.Canvas.Cursor = BraneRix.UI.Core.AxisCursors.AxisHandE;
            }
        }
        #endregion
        #region Method DrawTicks
        /// <summary>
        /// The dirty region's pixel range is converted to dates, and drawing begins at the major
        /// tick at or before its start. A do-while draws at least one major tick even when the
        /// region is narrow. Minor ticks run from each major to major plus span inclusive, so a
        /// boundary tick is drawn by two iterations. They stop at the visible end and are clipped
        /// to 0 through bounds.Right.
        /// </summary>
        private void DrawTicks(DrawEventArgs args)
        {
            System.Drawing.Graphics g = args.Canvas;
            System.Drawing.Rectangle bounds=args.DirtyBounds;
            System.Drawing.Rectangle rect = Rectangle.Truncate(Bounds);
            rect.Height -= 1;

            // Major tick spacing comes from the axis. For example, MajorSkipInMinutes 60 gives a
            // one-hour step.
            TimeSpan span = TimeSpan.FromMinutes(_timeAxis.MajorSkipInMinutes);

            DateTime visibleStart = _timeAxis.Low+_timeAxis.PixelToTimeSpan(bounds.X);
            DateTime visibleEnd = _timeAxis.Low+_timeAxis.PixelToTimeSpan(bounds.Right);
            DateTime major = _timeAxis.GetPreviousMajor(visibleStart);
            // Canvas can be null here, in which case no scroll offset is applied.
            long viewStart=(Canvas==null)? 0 : Canvas.XLocation;
            do
            {

                DrawTick(args, major);

                DateTime end = major + span;
                for (DateTime minor = major; minor <= end && minor < visibleEnd; minor += TimeSpan.FromMinutes(_timeAxis.MinorMinuteSkip))
                {
                    int x = (int)(_timeAxis.DateToPixel(minor)- viewStart);
                    if (x >= 0 && x <= bounds.Right)
                        g.DrawLine(
                            System.Drawing.Pens.DarkGray,
                            new System.Drawing.Point(x, rect.Bottom),
                            new System.Drawing.Point(x, rect.Bottom - SmallTickSize));
                }
                major += span;

            }
            while (major < visibleEnd);
        }
        #endregion

        #region Method DrawGrid
        /// <summary>
        /// Draws vertical grid lines over the canvas for the dirty region only, ending at maxTime.
        /// Minor lines are drawn only when drawMajor is also true. Five minor steps follow each
        /// major whatever the major span, so with MinorMinuteSkip 10 they fall at +10 to +50
        /// minutes. Minor lines start at ViewStartPosY, and major lines start at the scroll offset.
        /// </summary>
        public void DrawGrid(DrawEventArgs args, int height, System.Drawing.Color majorGridColor, System.Drawing.Color minorGridColor, bool drawMajor, bool drawMinor, DateTime maxTime)
        {
            // A pen width of 0 draws one-pixel lines whatever the transform.
            System.Drawing.Pen majorPen = new System.Drawing.Pen(majorGridColor, 0);
            System.Drawing.Pen minorPen = new System.Drawing.Pen(minorGridColor, 0);

            Rectangle bounds = args.DirtyBounds;
            TimeSpan span = TimeSpan.FromMinutes(_timeAxis.MajorSkipInMinutes);

            DateTime visibleStart = _timeAxis.Low + _timeAxis.PixelToTimeSpan(bounds.X);
            DateTime visibleEnd = visibleStart+_timeAxis.PixelToTimeSpan(bounds.Width);
            if (visibleEnd > maxTime)
                visibleEnd = maxTime;

            // Stepping back one more span is skipped at DateTime.MinValue to avoid underflow.
            // Otherwise it starts the loop a major earlier, and the first line drawn is major plus
            // span.
            DateTime major = _timeAxis.GetPreviousMajor(visibleStart);
            if (major > DateTime.MinValue)
                major -= span;

            if (drawMajor)
            {
                while (major < visibleEnd)
                {
                    if (drawMinor)
                    {
                        DateTime minor=major;
                        for (int k = 0; k < 5; k++)
                        {
                            minor += TimeSpan.FromMinutes(_timeAxis.MinorMinuteSkip);
                            int Xm = (int)(_timeAxis.DateToPixel(minor) - Canvas.XLocation);
                            if (Xm > bounds.Right)
                                break;
                            if (Xm >= 0)
                                args.Canvas.DrawLine(minorPen,
                                     new System.Drawing.Point(Xm, args.ScrollOffsetY+Canvas.ViewStartPosY),
                                     new System.Drawing.Point(Xm, args.ScrollOffsetY+height));
                        }
                    }

                    major += span;
                    int x = (int)(_timeAxis.DateToPixel(major) - Canvas.XLocation);
                    if (x >= 0)
                    {
                        // Major lines may go one pixel past the right edge before the loop stops.
                        if (x > bounds.Right+1)
                            break;
                        else
                            args.Canvas.DrawLine(majorPen, 
                                new System.Drawing.Point(x,args.ScrollOffsetY),
                                new System.Drawing.Point(x,args.ScrollOffsetY+height));
                    }
                }
            }
            majorPen.Dispose();
            minorPen.Dispose();
        }
        #endregion

        #region Method Dispose
        /// <summary>
        /// The base is disposed first and then the time axis. The time axis is not null-checked, so
        /// it must be attached by then.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _timeAxis.Dispose();
        }
        #endregion

        #region Method PopulateContextMenu
        /// <summary>
        /// Nothing is added for a sheet locked to the whole recording. The large-grid, minor-grid
        /// and properties items are tagged with this view; OnTimeMenuItemClicked ignores tagged
        /// items, so only the untagged time items change the span.
        /// </summary>
        public override void PopulateContextMenu(ContextMenuStrip menu,System.Drawing.Point location)
        {
			ISignalSheet srv = (ISignalSheet)((SignalCanvas)Canvas).Document;
            if (!srv.LockToWholeRecording)
            {
                AppUtilities.PopulateTimeMenu(menu, srv.TimeAxis.WindowSpan);
                menu.ItemClicked +=new ToolStripItemClickedEventHandler(OnTimeMenuItemClicked);
                menu.Opening+=new System.ComponentModel.CancelEventHandler(OnTimeMenuOpening);
                menu.Items.Add("-");
                ToolStripMenuItem gi = (ToolStripMenuItem)menu.Items.Add(CS.ShowLargeGrid);
                ToolStripMenuItem mi = (ToolStripMenuItem)menu.Items.Add(CS.ShowMinorGrid);
                gi.Checked = srv.DrawMajorGrid;
                gi.Tag = this;
                mi.Tag = this;
                // The minor-grid item is usable only while the major grid is shown, and it shows a
                // check only when enabled.
                mi.Enabled = srv.DrawMajorGrid;
                if (mi.Enabled) mi.Checked=srv.DrawMinorGrid;
                gi.Click+=new EventHandler(OnToggleMajorGrid);
                mi.Click += new EventHandler(OnToggleMinorGrid);
                menu.Items.Add("-");
                ToolStripMenuItem show = (ToolStripMenuItem)menu.Items.Add(CS.Properties);
                show.Tag = this;
                show.Click +=new EventHandler(OnShowProperties);
            }
        }
        #endregion
        #region Method OnShowProperties
        /// <summary>
        /// The snapshot is taken before the dialog opens. Action recording is suspended while it is
        /// shown, so only the single snapshot action is added, and only on OK. Any exception is
        /// swallowed.
        /// </summary>
        private void OnShowProperties(object sender, EventArgs e)
        {
            try
            {
                ISignalSheet srv = (ISignalSheet)((SignalCanvas)Canvas).Document;
                IWorkspace ws = srv.Workspace;
                BraneRix.UI.Core.Actions.SheetSnapshotAction act=new BraneRix.UI.Core.Actions.SheetSnapshotAction("Sheet Properties", srv);
                ws.ActionManager.SuspendRecording();
                if (ws.Dialogs.Show(Lorvitor.ApplicationModel.DialogID.SheetProperties, srv) == DialogResult.OK)
                {
                    ws.ActionManager.ResumeRecording();
                    ws.ActionManager.Add(act);
                }
                else
                    ws.ActionManager.ResumeRecording();
            }
            catch
            {
            }
        }
        #endregion
        #region Method OnToggleMajorGrid
        private void OnToggleMajorGrid(object sender,EventArgs e)
        {
            ISignalSheet srv = (ISignalSheet)((SignalCanvas)Canvas).Document;
            srv.DrawMajorGrid = !srv.DrawMajorGrid;
        }
        #endregion
        #region Method OnToggleMinorGrid
        private void OnToggleMinorGrid(object sender,EventArgs e)
        {
            ISignalSheet srv = (ISignalSheet)((SignalCanvas)Canvas).Document;
            srv.DrawMinorGrid = !srv.DrawMinorGrid;
        }
        #endregion
		#region Method OnTimeMenuItemClicked
		/// <summary>
		/// The handler detaches itself first, so it runs once per menu population. The center is
		/// read before the window span changes and restored afterwards, so zooming keeps the same
		/// center time. Text that fails to parse is swallowed by the catch.
		/// </summary>
		private void OnTimeMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
            try
            {
                ((ContextMenuStrip)sender).ItemClicked -= new ToolStripItemClickedEventHandler(OnTimeMenuItemClicked);
                if (e.ClickedItem.Tag == null)
                {
                    DateTime center = _timeAxis.Center;
                    TimeSpan item = TimeSpanUtils.TextToTimeSpan(e.ClickedItem.Text);
                    _timeAxis.WindowSpan = item;
                    _timeAxis.Center = center;
                }
            }
            catch
            {
            }
		}
		#endregion
		#region Method OnTimeMenuOpening
		/// <summary>
		/// Every item whose text matches the current window span is checked, and any matching item
		/// after the first is also hidden. The handler detaches itself so it runs once per
		/// population.
		/// </summary>
		private void OnTimeMenuOpening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip menu = (ContextMenuStrip)sender;
			menu.Opening -= new CancelEventHandler(OnTimeMenuOpening);
			string text = TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan);
			bool found = false;
			foreach (ToolStripItem item in menu.Items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem != null && menuItem.Text == text)
				{
					if (found)
					{
						item.Visible = false;
					}
					menuItem.Checked = true;
					found = true;
				}
			}
		}
		#endregion
		#region Method DrawTick
		/// <summary>
		/// Ticks at x of -52 or less are skipped entirely. The label box starts two pixels right of
		/// the tick, is as wide as the measured text and is shortened by SmallTickSize.
		/// </summary>
		private void DrawTick(DrawEventArgs args, DateTime date)
		{
			Graphics graphics = args.Canvas;
			
            string dateString = DateTimeUtils.FormatTickLabel(date,_timeAxis.MajorSkipInMinutes);
            
            long viewStart=(Canvas==null)?0: Canvas.XLocation;
            
            int x = (int)(_timeAxis.DateToPixel(date) - viewStart);
			
            if (x > -52)
			{
				RectangleF axisBounds = Bounds;
				graphics.DrawLine(System.Drawing.Pens.DarkGray, new PointF((float)x, 0f), new PointF((float)x, axisBounds.Bottom));
				SizeF textSize = graphics.MeasureString(dateString, _font);
				RectangleF layoutRectangle = new RectangleF((float)(x + 2), axisBounds.Y, textSize.Width, axisBounds.Height);
				layoutRectangle.Height -= SmallTickSize;
				// When printing, the label is drawn with GDI+ and aligned to the bottom right of
				// its box. The method returns before the GDI path below.
				if (args.Printing)
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Far;
					stringFormat.LineAlignment = StringAlignment.Far;
					Brush textBrush = new SolidBrush(TextStyle.TextColor);
					graphics.DrawString(dateString, _font, textBrush, layoutRectangle, stringFormat);
					textBrush.Dispose();
					stringFormat.Dispose();
					return;
				}
				RECT lpRect=new RECT();
				// On screen, the label goes through GDI: the background mode is set to transparent
				// (1), and the cached font handle is selected. The dirty region's origin is
				// subtracted from the position. The old font is restored before the device context
				// is released, which must come before any further use of graphics.
				IntPtr hdc = graphics.GetHdc();
                WindowsAPI.SetBkMode(hdc, 1);
				IntPtr oldFont = WindowsAPI.SelectObject(hdc, _hFont);
                WindowsAPI.ExtTextOut(
					hdc,
					(int)layoutRectangle.X - args.DirtyBounds.X,
					(int)layoutRectangle.Y - args.DirtyBounds.Y,
                    0, ref lpRect, dateString, (uint)dateString.Length, null);
                WindowsAPI.SelectObject(hdc, oldFont);
				graphics.ReleaseHdc();
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Setting the same value again does nothing; only a real change triggers a redraw.
		/// </summary>
		public bool SwipeMode
		{
            get { return _swipeMode; }
            set
            {
                if (_swipeMode != value)
                {
                    _swipeMode = value;
                    Redraw();
                }
            }
		}

        /// <summary>
        /// Draw, DrawTicks, DrawGrid, GetCaretBounds and DrawTick use the time axis without a null
        /// check, so it must be set before any drawing.
        /// </summary>
        public ITimeAxis TimeAxis
        {
            get { return _timeAxis; }
            // The cast means only the concrete BraneRix.UI.Core.TimeAxis is accepted. Any other
            // ITimeAxis throws.
            set { _timeAxis = (BraneRix.UI.Core.TimeAxis)value ; }
        }
		#endregion
    }
}
