// Written from its caller: ParametersPanel's control for an indicator
// parameter (the capsule's sibling): its label over its value, NaN shown as a dash.
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorParameterIcon : UserControl
    {
        /// <summary>
        /// The Label setter turns null into an empty string, so OnPaint never draws a null text.
        /// </summary>
        private string _label = string.Empty;
        /// <summary>
        /// Starts as NaN, so a new icon shows a dash until Value is set.
        /// </summary>
        private double _value = double.NaN;

        public LorvitorParameterIcon()
        {
            DoubleBuffered = true;
            Size = new Size(70, 44);
        }

        public string Label { get { return _label; } set { _label = value ?? string.Empty; Invalidate(); } }

        public double Value { get { return _value; } set { _value = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The upper half holds the label, bottom-aligned, and the lower half holds the value,
            // top-aligned, so the two meet at the middle; at the default height of 44, each half
            // is 22 pixels.
            var half = Height / 2;
            TextRenderer.DrawText(e.Graphics, _label, Font, new Rectangle(0, 0, Width, half), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
            // The "0.#" format keeps at most one decimal: 12.46 shows as 12.5 and 7.0 shows as 7.
            var text = double.IsNaN(_value) ? "-" : _value.ToString("0.#");
            // The bold font is derived from Font and disposed of once the value is drawn.
            using (var bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, text, bold, new Rectangle(0, half, Width, Height - half), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.Top);
        }
    }
}
