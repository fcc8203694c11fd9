// Written from its callers, from SignalLayoutContainer's calls: the panel left of the traces that shows
// each trace's label and value axis, drawn by the canvas's views.
using System.Drawing;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using View = BraneRix.SignalSheets.Drawing.View;

namespace BraneRix.SignalSheets.Controls
{
	public class TraceInfoPanel : Control
	{
		private SignalCanvas _surface;

		public TraceInfoPanel()
		{
			DoubleBuffered = true;
		}

		public SignalCanvas RecordingSurface
		{
			get { return _surface; }
			set { _surface = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_surface == null)
				return;
			foreach (View view in _surface.SignalLayer.Views) {
				var timeView = view as TimeView;
				if (timeView == null)
					continue;
				var bounds = new Rectangle(0, timeView.Bounds.Y - _surface.YLocation, Width, timeView.Bounds.Height);
				TextRenderer.DrawText(e.Graphics, timeView.DisplayLabel, Font, bounds, ForeColor, TextFormatFlags.Left | TextFormatFlags.Top);
				timeView.DrawValueAxis(e.Graphics, bounds, 1.0, BackColor, true);
			}
		}
	}
}
