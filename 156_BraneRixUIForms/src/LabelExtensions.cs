using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Written from its caller: whether a label's text is wider than the
    /// label, so that an AutoEllipsis label shows it cut off.
    /// </summary>
    public static class LabelExtensions
    {
        public static bool IsShowingEllipsis(this Label label)
        {
            return TextRenderer.MeasureText(label.Text ?? string.Empty, label.Font).Width > label.ClientSize.Width;
        }
    }
}
