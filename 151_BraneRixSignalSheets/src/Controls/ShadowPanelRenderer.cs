/*
 * Draws a drop shadow along the bottom and right edges of a rectangle onto a Graphics surface.
 * Tiled texture brushes fill the two straight strips, and single images cap three corners so the
 * pieces meet edge to edge. Render moves the origin to the rectangle's top-left corner and resets
 * the transform when it finishes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Controls
{
    public class ShadowPanelRenderer
    {
        public Color BorderColor { set; get; }
        public ShadowPanelRenderer() { }

        private static Image shadowDownRight = Lorvitor.CommonImages.Images.TShadowDownRight;
        private static Image shadowDownLeft = Lorvitor.CommonImages.Images.TShadowDownLeft;
        private static Image shadowDown = Lorvitor.CommonImages.Images.TShadowDown;
        private static Image shadowRight = Lorvitor.CommonImages.Images.TShadowRight;
        private static Image shadowTopRight = Lorvitor.CommonImages.Images.TShadowTopRight;

        private int shadowSize = 5;
        private int shadowMargin = 2;

        public void Render(Graphics g, Rectangle bounds)
        {
            g.TranslateTransform(bounds.X, bounds.Y);
            TextureBrush brushRight = new TextureBrush(shadowRight, WrapMode.Tile);
            TextureBrush brushDown = new TextureBrush(shadowDown, WrapMode.Tile);

            // Shifting each brush's origin to its strip makes the tiled image start at the strip's
            // edge rather than at the panel's origin.
            brushDown.TranslateTransform(0, bounds.Height - shadowSize);
            brushRight.TranslateTransform(bounds.Width - shadowSize, 0);

            Rectangle downArea = new Rectangle(shadowSize + shadowMargin, bounds.Height - shadowSize, bounds.Width - (shadowSize * 2 + shadowMargin), shadowSize);

            // For a 100x50 bounds, downArea starts at X=7 with width 88; after this shift it is
            // X=13 with width 82. It ends at 95, where the down-right corner image begins.
            downArea.X += 6;
            downArea.Width -= 6;

            Rectangle rightArea = new Rectangle(bounds.Width - shadowSize, shadowSize + shadowMargin, shadowSize, bounds.Height - (shadowSize * 2 + shadowMargin));

            // Likewise rightArea becomes Y=13 with height 32, running from the top-right corner's
            // bottom edge (8+5=13) to the down-right corner at Y=45.
            rightArea.Y += 6;
            rightArea.Height -= 6;

            g.FillRectangle(brushDown, downArea);
            g.FillRectangle(brushRight, rightArea);

            g.DrawImage(shadowTopRight, new Rectangle(bounds.Width - shadowSize, shadowMargin + 6, shadowSize, shadowSize));
            g.DrawImage(shadowDownRight, new Rectangle(bounds.Width - shadowSize, bounds.Height - shadowSize, shadowSize, shadowSize));
            g.DrawImage(shadowDownLeft, new Rectangle(shadowMargin + 6, bounds.Height - shadowSize, shadowSize, shadowSize));

            // The brushes are created on every call, so they are released here before returning.
            brushDown.Dispose();
            brushRight.Dispose();
            brushDown = null;
            brushRight = null;

            g.ResetTransform();
        }


    }
}
