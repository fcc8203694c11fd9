// Written from its callers (SignalCanvas, BackgroundLayer, MarkerLayer, ScoringsEntry):
// the sleep-scoring strip under the time axis. It holds the scoring caret (the epochs chosen for scoring) and draws
// the scored sleep stages of the visible period.
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Core
{
	public class ScoringView : Box
	{
		private readonly SignalCanvas _canvas;
		private ScoringCaret _caret = ScoringCaret.Empty;

		public ScoringView(SignalCanvas canvas)
		{
			_canvas = canvas;
		}

		public override Canvas Canvas => _canvas;

		public ScoringCaret Caret
		{
			get { return _caret; }
			set { _caret = value; }
		}

		/// <summary>The caret's column in canvas coordinates (empty without a caret).</summary>
		public Rectangle CaretBounds => _caret.IsEmpty ? Rectangle.Empty : PeriodBounds(_caret.Period);

		/// <summary>Bounds of a scoring marker in the strip.</summary>
		public Rectangle GetMarkerBounds(Marker marker) => PeriodBounds(marker.Period);

		private Rectangle PeriodBounds(Period period)
		{
			ITimeAxis timeAxis = _canvas.TimeAxis;
			int x = (int)(timeAxis.DateToPixel(period.From) - _canvas.XLocation);
			int width = (int)timeAxis.TimeSpanToPixels(period.Duration);
			return new Rectangle(x, Bounds.Y, Math.Max(width, 1), Bounds.Height);
		}

		/// <summary>
		/// Puts the caret on the epoch under the location (view coordinates); with extend, the caret grows from its
		/// start to cover that epoch.
		/// </summary>
		public void SelectEpoch(Point location, bool extend)
		{
			IWorkspace workspace = _canvas.Document.Workspace;
			DateTime at = _canvas.TimeAxis.PixelToDate(Bounds.X + location.X + _canvas.XLocation);
			DateTime from = workspace.EpochToDate(workspace.DateToEpoch(at));
			if (extend && !_caret.IsEmpty && from >= _caret.From)
				_canvas.ScoringCaret = new ScoringCaret(_caret.From, from + workspace.EpochSize - _caret.From);
			else
				_canvas.ScoringCaret = new ScoringCaret(from, workspace.EpochSize);
		}

		public override void Draw(DrawEventArgs args)
		{
			using (Brush brush = new SolidBrush(Color.FromArgb(70, Color.WhiteSmoke)))
				args.Canvas.FillRectangle(brush, Bounds);
			args.Canvas.DrawLine(Pens.LightGray, Bounds.X, Bounds.Bottom - 1, Bounds.Right, Bounds.Bottom - 1);
		}

		/// <summary>Draws one scored sleep stage into the strip, in its caption colour with its label.</summary>
		public void DrawSleepMarker(DrawEventArgs args, ITimeAxis timeAxis, Marker marker, IEventType eventType)
		{
			Rectangle rect = GetMarkerBounds(marker);
			rect.Height -= 1;
			if (rect.Width < 55) {
				using (Brush brush = new SolidBrush(eventType.Properties.CaptionColor))
					args.Canvas.FillRectangle(brush, rect);
			} else {
				MarkerDrawing.DrawMarker(marker, 0.8f, double.NaN, string.Empty, eventType.Properties, rect, false, args.Canvas);
			}
		}

		public override void ButtonDown(Point location, MouseButtons whichButton, int clickCount)
		{
			if (whichButton == MouseButtons.Left)
				SelectEpoch(new Point(location.X - Bounds.X, location.Y - Bounds.Y), (Control.ModifierKeys & Keys.Shift) != 0);
		}
	}
}
