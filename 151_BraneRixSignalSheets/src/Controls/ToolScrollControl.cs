/*
 * Defines a fixed 10-by-40, double-buffered, white-smoke control with no behaviour of its own.
 */
namespace BraneRix.SignalSheets.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class ToolScrollControl : Control
    {
        public ToolScrollControl()
        {
            DoubleBuffered = true;

            BackColor = Color.WhiteSmoke;
            Width = 10;
            Height = 40;
            Cursor = Cursors.Arrow;
        }
    }
}
