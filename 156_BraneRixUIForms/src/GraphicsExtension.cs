// Written from its callers: rounded-rectangle drawing on Graphics that the forms' controls (LorvitorButton,
// LorvitorComboBox, LorvitorCappedLabel, RoundedCornerControl, LorvitorCloudProgressBarControl) and UserLoginForm
// call. Only the two members they call.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms
{
    public static class GraphicsExtension
    {
        public static void DrawRoundedRectangle(this Graphics graphics, Pen pen, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundedPath(x, y, width, height, radius))
            {
                graphics.DrawPath(pen, path);
            }
        }

        public static void FillRoundedRectangle(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundedPath(x, y, width, height, radius))
            {
                graphics.FillPath(brush, path);
            }
        }

        /// <summary>Corner radius is capped at half the shorter side; 0 gives square corners.</summary>
        private static GraphicsPath RoundedPath(float x, float y, float width, float height, float radius)
        {
            var path = new GraphicsPath();
            float d = 2 * Math.Min(radius, Math.Min(width, height) / 2);
            if (d <= 0)
            {
                path.AddRectangle(new RectangleF(x, y, width, height));
                return path;
            }
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
