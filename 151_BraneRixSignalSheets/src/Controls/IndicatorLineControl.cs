/*
 * Draws a single vertical line, centred horizontally on a white background, with the width and
 * colour taken from an IndicatorLineMetadata at construction.
 */
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Controls
{
	[DesignTimeVisible(false)]
	internal class IndicatorLineControl : UserControl
	{
		public float LineWidth { get; set; }

		public Color LineColor { get; set; }
   
		public IndicatorLineControl(IndicatorLineMetadata indicatorLineMetadata) : base()
		{
			// With Opaque and AllPaintingInWmPaint no background erase happens, so OnPaint must
			// clear to white itself.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
			LineWidth = indicatorLineMetadata.Width;
			LineColor = indicatorLineMetadata.Color;
		}

   		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.White);
			
			Rectangle r = ClientRectangle;
			
			// Integer halving: a control 7 pixels wide draws its line at x = 3.
			int x = r.X + r.Width/2;
			
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			
			using (var p = new Pen(LineColor))
			{
				p.Width = LineWidth;
				e.Graphics.DrawLine(p, x, r.Y, x, r.Bottom);
			}
			
			e.Graphics.SmoothingMode = SmoothingMode.None;
		}
   }
}
