/*
 * Draws one horizontal lane per marker entry, with each marker a short 2-pixel line placed by time
 * on a shared x-axis. Entry labels go on the y-axis, and an optional legend of event types sits at
 * the top right. The visible period, taken from the constructor or a one-day default, fixes the
 * axis once in Initialize, and markers are clipped to it. Consecutive markers of the same color
 * that nearly touch are merged into one line, and Query, when set, filters out the markers it
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Lorvitor.DataManagement;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.UI.Forms.Controls
{
    public class MarkerBarViewControl : TimeGraphBase
	{
		#region fields
		private IMarkers _query = null;
		private Period _period;
		/// <summary>
		/// One lane per entry, in list order; each lane's height is the drawing height divided by
		/// this count.
		/// </summary>
		private List<MarkerEntry> _markerEntries = new List<MarkerEntry>();
		/// <summary>
		/// Feeds the legend and guards the y-axis labels; the lanes themselves come from
		/// _markerEntries.
		/// </summary>
		private List<IEventType> _eventTypes = new List<IEventType>();
		private bool _showLegend = true;


		#endregion fields

		#region constructor methods
	    public MarkerBarViewControl()
	    {
		    _period = new Period(DateTime.MinValue.AddYears(100), (DateTime.MinValue.AddYears(100)).AddDays(1));
		    Initialize();
	    }

	    public MarkerBarViewControl(Period period)
	    {
		    _period = period;
		    Initialize();
	    }

	    public sealed override void Initialize()
	    {
		    base.Initialize();
		    InitializeTimeAxis();
	    }
	    #endregion

	    #region Properties
		public IMarkers Query
		{
			get { return _query; }
			set { _query = value;}
		}

	    #endregion

		#region methods
		private void InitializeTimeAxis()
	    {
		    XAxis.SetMinMax(_period.From, _period.To);
		    XAxis.Low = _period.From;
		    XAxis.WindowSpan = _period.Duration;
	    }

	    /// <summary>
	    /// Replaces the legend's event types but appends the entries to those already present, so
	    /// repeated calls add lanes.
	    /// </summary>
	    public void AddMarkers(IEventType[] types, IEnumerable<MarkerEntry> entries)
	    {
		    _eventTypes.Clear();
		    _eventTypes.AddRange(types);
		    foreach (MarkerEntry markerEntry in entries)
		    {
			    _markerEntries.Add(markerEntry);
		    }
	    }

		/// <summary>
		/// Appends to both lists, so calling it twice with the same type lists that type twice in
		/// the legend.
		/// </summary>
		public void AddMarkers(IEventType type, MarkerEntry entry)
		{
			_eventTypes.Add(type);
			_markerEntries.Add(entry);
		}
		#endregion

		#region drawing methods
		public override void OnDrawXAxis(System.Drawing.Graphics canvas, System.Drawing.Rectangle bounds)
		{
			// no x-axis needed
			if (!this.ShowXAxis)
				return;

			Rectangle viewBounds = this.ViewBounds;
			// clip bounds so that we never over-draw the y-Axis margins
			Rectangle clippedBounds = new Rectangle(viewBounds.X, bounds.Y, viewBounds.Width, bounds.Height);

			using (Font minTimeFont = new Font("Tahoma", 7.0f, System.Drawing.GraphicsUnit.Pixel))
			{
				_xAxis.DrawTicks(canvas,
					 clippedBounds,
					 minTimeFont,
					 this.BackColor,
					 false,
					 true);
			}
		}
		
		public override void OnDrawYAxis(Graphics canvas, Rectangle bounds) 
		{
			// Shifting the origin lets the labels be laid out from 0,0; the matching reverse shift
			// at the end restores the canvas.
			canvas.TranslateTransform(bounds.X, bounds.Y);

			if (_eventTypes.Count > 0)
			{
				// Example: 60 pixels over 10 entries gives 6 pixels per lane, so the 6-pixel font
				// is used; below 6 pixels per lane the font drops to 5.
				float ydelta = (float)bounds.Height / (float)_markerEntries.Count;

				int fontSize = 7;
				if ((ydelta >= 6) && (ydelta <= 7))
					fontSize = 6;
				if (ydelta < 6)
					fontSize = 5;

				using (Font font = new Font("Tahoma", (float)fontSize, System.Drawing.GraphicsUnit.Pixel))
				{
					StringFormat format = new StringFormat();
					format.Trimming = StringTrimming.Character;
					format.FormatFlags |= StringFormatFlags.NoWrap;
					// Labels are right-aligned and vertically centred in each lane, trimmed by
					// character instead of wrapped.
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Center;

					for (int i = 0; i < _markerEntries.Count; i++)
					{
						MarkerEntry entry = _markerEntries[i];
						RectangleF r = new RectangleF();
						r.X = -2;
						r.Width = (bounds.Width - 1);
						r.Y = ydelta * i;
						r.Height = ydelta;

						string label = entry.Label;
						canvas.DrawString(label, font, Brushes.Black,r, format);
					}
					format.Dispose();
				}
			}

			canvas.TranslateTransform(-bounds.X, -bounds.Y);
		}

		protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
		{
			canvas.TranslateTransform(bounds.X, bounds.Y);
			if (_markerEntries.Count > 0)
			{
				int n = 0;
				foreach (MarkerEntry markerEntry in _markerEntries)
				{
					List<Pair<int, int>> markerSpans = new List<Pair<int, int>>();
					Rectangle colliderRect = Rectangle.Empty;
					Color colliderColor = Color.Empty;

					// Merging compares only against the pending rectangle, so only markers that
					// follow each other in the entry's order are combined.
					foreach (Marker marker in markerEntry.Markers)
					{
						Color markercolor = markerEntry.ColorFor(marker);
						// Markers with empty periods are skipped, and so are the markers the Query
						// reports when a Query is set.
						if (marker.Period.IsEmpty || (Query != null && Query.MarkerIsWakeCriticalAndStartsInWake(marker)))
							continue;
						Period period = marker.Period;
						// clip markers to field of view
						if (period.From < _period.From)
							period = new Period(_period.From, period.To);
						if (period.To > _period.To)
							period = new Period(period.From, _period.To);

                        int x1 = (int)_xAxis.DateToPixel(period.From);

                        int x2 = (int)_xAxis.DateToPixel(period.To);
						int xw = x2 - x1;

						// A marker shorter than one pixel still gets a width of 1.
						if (xw == 0)
							xw = 1;

						float ydelta = ((float)bounds.Height / (float)_markerEntries.Count);

						// Example: 40 pixels over 4 entries gives ydelta 10. Lane n = 1 then gives
						// (int)(15 - 3) + 2 = 14, and DrawPeriod strokes along the rectangle's
						// bottom at y 16.
						int y = (int)((n + 0.5f) * ydelta - 2 - 1) + 2;
						
						Rectangle markerRect = new Rectangle(x1, y, xw, 2);
						Rectangle potentialCollider = markerRect;
						// The rectangle is widened by 2 pixels on each side, so a marker merges
						// with the pending one when the gap between them is under 2 pixels and the
						// colors are equal.
						potentialCollider.Inflate(2, 0);
						if (colliderRect.IntersectsWith(potentialCollider) == true &&
							markercolor.Equals(colliderColor))
						{
							colliderRect = Rectangle.Union(colliderRect, markerRect);
							markerSpans.Add(new Pair<int, int>(x1, x2));
						}
						else
						{
							// A new color or a wider gap draws the pending rectangle and starts a
							// new one from this marker.
							if (colliderRect != Rectangle.Empty)
							{
								DrawPeriod(canvas, colliderColor, colliderRect);
							}


							markerSpans.Clear();
							colliderRect = markerRect;
							colliderColor = markercolor;
						}
					}
					// this is for the last pending color
					if (colliderRect != Rectangle.Empty)
					{
						DrawPeriod(canvas, colliderColor, colliderRect);
					}

					n++;
				}
			}
			if (_showLegend)
			{
				using (Font font = new Font("Tahoma", 6.0f, System.Drawing.GraphicsUnit.Pixel))
				{
					// The legend runs right to left. For example, a width of 300 and a 20-pixel
					// label give start 274, a 4x4 swatch at 274 and the text at 280. The offset
					// then grows by 28, to 34, for the next label.
					int currOffset = 6;

					foreach (IEventType evtType in _eventTypes)
					{
						int stringWidth = (int)canvas.MeasureString(evtType.Properties.Label, font).Width;

						int ypos = 1; // offset from top 
						int start = bounds.Width - stringWidth - currOffset;

						Size markColSize = new Size(4, 4);
						Rectangle rect = new Rectangle(new Point(start, ypos + 1), markColSize);
						using (Brush bgbrush = new SolidBrush(evtType.Properties.BackgroundColor))
						{
							canvas.FillRectangle(bgbrush, rect);
						}
						canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
						canvas.DrawString(evtType.Properties.Label, font, Brushes.Gray, start + 6, ypos);
						currOffset += stringWidth + 8;
					}

				}
			}
			canvas.TranslateTransform(-bounds.X, -bounds.Y);
		}

		/// <summary>
		/// Strokes a 2-pixel line along the bottom edge of r with anti-aliasing off; the
		/// SmoothingMode change stays on the Graphics after the call returns.
		/// </summary>
		private void DrawPeriod(Graphics graphics, Color color, Rectangle r)
		{
			graphics.SmoothingMode = SmoothingMode.None;
			using (Pen pen = new Pen(color, 2.0f))
			{
				graphics.DrawLine(pen, r.X, r.Bottom, r.Right, r.Bottom);
			}
		}

		/// <summary>
		/// Repaints into the given Graphics through the normal paint path, using this control's
		/// Bounds.
		/// </summary>
		public override void RenderTo(Graphics canvas)
	    {
		    PaintEventArgs args = new PaintEventArgs(canvas, this.Bounds);

		    OnPaint(args);
	    }

	    public bool ShowLegend
		{
			get {return _showLegend;}
			set { _showLegend = value;}
		}

		#endregion

		#region Layout
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Name = "SignalViewControl";
			this.Size = new System.Drawing.Size(331, 129);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
