using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Written for this build from its caller (145's InfoPanel, built in Core): whether a label's text is wider than the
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
