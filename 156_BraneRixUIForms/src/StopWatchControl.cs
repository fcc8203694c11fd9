/*
 * Draws a time of day as seven-segment digits with tenths of a second, over a blue rounded panel
 * that is cached as a bitmap. OnPaint builds that bitmap once for each size, copies it to the
 * screen and then draws the live digits and any AM/PM marker on top. OnSizeChanged discards the
 * bitmap so the next paint rebuilds it. Setting Time repaints at once. The AM/PM check during
 * paint can widen or narrow the control by 5 pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms
{
	public class StopWatchControl : UserControl
	{
		private readonly System.ComponentModel.Container _components;
		private DateTime _time;
		private Image _background;
		private SevenSegmentDisplay _timerPaint;
		private int _fontHeight = 10;
		private bool _hasAmPmWidth = true;
		/// <summary>
		/// Makes the DPI check in OnPaint run on the first paint only.
		/// </summary>
		private bool _first = true;

		public StopWatchControl()
		{
			InitializeComponent();
			DoubleBuffered = true;
			_time = DateTime.Now;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disposing the cached panel here makes OnPaint draw it again at the new size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			if (_background != null)
			{
				_background.Dispose();
				_background = null;
			}
			base.OnSizeChanged(e);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(StopWatchControl));
			SuspendLayout();
			Name = "StopWatchControl";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
		}

		#endregion Component Designer generated code

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_timerPaint == null)
			{
				_timerPaint = new SevenSegmentDisplay(e.Graphics, true);
			}
			var fontColor = Color.White;
			if (_first)
			{
				_first = false;
				// On a 120 DPI surface the digit height becomes 7 on the first paint; later paints
				// keep whatever FontHeight holds.
				if (e.Graphics.DpiX == 120F)
				{
					_fontHeight = 7;
				}
			}
			var rect = ClientRectangle;
			rect.Inflate(-1, -1);
			rect.Width -= 5;
			rect.Height -= 2;
			// "tt" gives the culture's AM/PM designator, or an empty string where the culture has
			// none; an empty result keeps the 24-hour "HH" format and any other result selects
			// 12-hour "hh".
			var ampm = _time.ToString("tt");
			// Runs before the cache check, so a width change made here disposes the bitmap through
			// OnSizeChanged, and the bitmap is rebuilt below in this same paint.
			HasAmPmWidth = ampm.Length > 0;
			var timeFormat = "HH:mm:ss";
			if (!string.IsNullOrEmpty(ampm))
			{
				//does contain alpha characters
				timeFormat = "hh:mm:ss";
			}

			var time = _time.ToString(timeFormat);
			// Appends the tenths digit: 14:05:09 with 750 ms becomes "14:05:09.7".
			time += "." + ((_time.Millisecond / 100).ToString(""));
			if (_background == null)
			{
				_background = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
				var graphics = Graphics.FromImage(_background);
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				var rr = new RoundedRectangle(rect, 0.09);
				var path = rr.ToGraphicsPath();
				graphics.FillPath(Brushes.SteelBlue, path);
				var ssd = new SevenSegmentDisplay(graphics, false);
				using (Brush shadow = new SolidBrush(Color.FromArgb(40, fontColor)))
				{
					// Faint "00:00:00.0" digits at alpha 40 sit under the live digits, so unlit
					// segments stay dimly visible.
					ssd.DrawString("00:00:00.0", _fontHeight, shadow, 6, 6, true);
				}

				var r = rect;
				// The gloss gradient covers only the top half of the panel.
				r.Height = rect.Height / 2;
				var gradientBrush = new LinearGradientBrush(r, Color.Transparent, Color.FromArgb(120, Color.White), 90F);
				gradientBrush.SetSigmaBellShape(0.37F);
				graphics.FillRectangle(gradientBrush, r);
				gradientBrush.Dispose();
				graphics.DrawPath(Pens.SlateBlue, path);
				path.Dispose();
			}

			e.Graphics.DrawImageUnscaled(_background, Point.Empty);
			// Each paint event supplies a new Graphics, so the reused display is pointed at this
			// one before drawing.
			_timerPaint.Canvas = e.Graphics;
			using (Brush brush = new SolidBrush(fontColor))
			{
				_timerPaint.DrawString(time, _fontHeight, brush, 6, 6, false);
			}

			if (ampm.Length > 0)
			{
				rect = ClientRectangle;
				rect.Inflate(-7, -1);
				using (var font = new Font("Verdana", 5F, FontStyle.Regular))
				{
					using (var sf = new StringFormat(StringFormat.GenericTypographic))
					{
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Near;
						e.Graphics.DrawString(ampm, font, Brushes.White, rect, sf);
						e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
					}
				}
			}
		}

		public DateTime Time
		{
			get => _time;
			set
			{
				// Repaints only when the value really changes; Update makes the repaint happen now
				// instead of waiting for the message queue.
				if (_time != value)
				{
					_time = value;
					Invalidate();
					Update();
				}
			}
		}

		public int FontHeight
		{
			get => _fontHeight;
			set => _fontHeight = value;
		}

		private bool HasAmPmWidth
		{
			get => _hasAmPmWidth;
			set
			{
				// The field starts as true, so in a culture without AM/PM the first paint shrinks
				// the control by 5 pixels.
				if (_hasAmPmWidth != value)
				{
					_hasAmPmWidth = value;
					if (_hasAmPmWidth)
					{
						Width += 5;
					}
					else
					{
						Width -= 5;
					}
				}
			}
		}
	}
}
