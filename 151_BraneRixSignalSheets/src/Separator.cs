// Written from its caller ParameterViewControl: a thin separator line, drawn through the
// middle of the control inside its padding, vertical or horizontal, in SeparatorColor.
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
	public class Separator : Control
	{
		public BraneRix.UI.Core.Orientation Orientation { get; set; } = BraneRix.UI.Core.Orientation.Horizontal;
		public Color SeparatorColor { get; set; } = SystemColors.ControlDark;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
			using (var pen = new Pen(SeparatorColor))
			{
				if (Orientation == BraneRix.UI.Core.Orientation.Vertical)
					e.Graphics.DrawLine(pen, r.Left + r.Width / 2, r.Top, r.Left + r.Width / 2, r.Bottom);
				else
					e.Graphics.DrawLine(pen, r.Left, r.Top + r.Height / 2, r.Right, r.Top + r.Height / 2);
			}
		}
	}
}
