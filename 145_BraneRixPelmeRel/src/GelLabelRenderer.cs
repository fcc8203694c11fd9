/*
 * Draws one rounded value badge: a shadow image under the box, a rounded fill in the given color,
 * centered white bold text, a translucent highlight over the upper part and an outline in a
 * desaturated version of the fill color. The result views call the static Draw once per badge
 * while painting their results.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using Properties = BraneRix.TrendViews.Properties;

namespace BraneRix.PelmeRel
{
    public class GelLabelRenderer
    {
        /// <summary>
        /// Loaded once for the type; if the resource yields null, Draw returns at once and paints
        /// nothing.
        /// </summary>
        private static Image _gelLabelShadow = Properties.Resources.gelLabel_Shadow;

        #region Static Public Methods
        public static void Draw(Graphics canvas, Color backColor, Rectangle bounds, string label)
        {
            if (_gelLabelShadow == null)
                return;
            Font font = new Font("Tahoma", 12, FontStyle.Bold);
            // Rectangle is a struct, so this shrinks only the local copy, 2 px per side; a 49x27
            // box becomes 45x23 moved to X+2, Y+2.
            bounds.Inflate(-2, -2);
            Size shadowSize = _gelLabelShadow.Size;
            // The shadow strip starts 3 px above the shrunk bottom edge and reaches 2 px left and
            // 3 px right of it, so its lower part shows beneath the rounded fill drawn next.
            canvas.DrawImage(_gelLabelShadow, new Rectangle(new Point(bounds.X - 2, bounds.Bottom - 3), new Size(bounds.Width + 5, shadowSize.Height)));
            RoundedRectangle rect = new RoundedRectangle(bounds, .15);
            GraphicsPath path = rect.ToGraphicsPath();
            using (Brush b = new SolidBrush(backColor))
            {
                canvas.FillPath(b, path);
            }
            bounds.Y = (int)(bounds.Y);
            StringFormat flags = new StringFormat(StringFormat.GenericTypographic);
            flags.Alignment = StringAlignment.Center;
            flags.LineAlignment = StringAlignment.Center;
            // NoWrap and NoClip keep a long value on one line even when it runs past the box.
            flags.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            canvas.DrawString(label, font, Brushes.White, bounds, flags);
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            flags.Dispose();

            Rectangle outerBounds = Rectangle.Truncate(path.GetBounds());
            outerBounds.Width += 2;
            LinearGradientBrush br = new LinearGradientBrush(outerBounds, Color.FromArgb(55, Color.WhiteSmoke), Color.Transparent, 60f);
            br.SetSigmaBellShape(.4f, .15f);
            RectangleF gradBounds = outerBounds;
            // Only the top 44% of the path bounds gets the gloss, e.g. about 10 px of a 23-px-high
            // badge.
            gradBounds.Height *= .44f;
            canvas.FillRectangle(br, gradBounds);
            br.Dispose();

            Color ModColor = backColor;
            ModColor = ColorHelper.ModifySaturation(ModColor, .8);
            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(ModColor, 2f))
            {
                canvas.DrawPath(pen, path);
            }
            // Smoothing and text hints are set back to fixed values, not to whatever the caller
            // had before.
            canvas.SmoothingMode = SmoothingMode.None;

            font.Dispose();
        }
        #endregion

    }
}
