/*
 * Shortens a label's text to fit a pixel width, appending "..." and putting the full text in a
 * balloon tooltip.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public static class TextBoxExtension
    {
        public static void Trim(this Label text, int maxLength)
        {
            string p = text.Text;

            if (p.Length == 0 || text.Width == 0) { return; }

            if (TextRenderer.MeasureText(p, text.Font).Width <= maxLength) { return; }

            int i = p.Length;

            // Drops one character at a time until the text plus "..." fits, and if nothing fits
            // the label shows only "...". Example: "Hello" tries "Hello...", then "Hell...".
            while (TextRenderer.MeasureText(p + "...", text.Font).Width > maxLength)
            {
                p = text.Text.Substring(0, --i);
                if (i == 0)
                    break;
            }

            // Each call that truncates creates a new tooltip.
            ToolTip Tip = new ToolTip();
            Tip.ToolTipIcon = ToolTipIcon.Info;
            Tip.IsBalloon = true;
            Tip.ShowAlways = true;

            Tip.SetToolTip(text, text.Text);
            text.Text = p + "...";
        }
    }
}
