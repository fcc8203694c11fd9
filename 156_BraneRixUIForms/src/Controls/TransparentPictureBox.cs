/*
 * Picture box that imitates transparency over overlapping siblings. After the normal background
 * paint, it draws each visible sibling that overlaps it and sits later in the parent's Controls
 * list into its own background.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class TransparentPictureBox : PictureBox
    {
        public TransparentPictureBox()
        {
            BackColor = Color.Transparent;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            var g = e.Graphics;
            if (Parent != null)
            {
                // Later indexes are further back in z-order. The loop goes from the last child
                // toward this one, so nearer siblings paint over farther ones.
                int index = Parent.Controls.GetChildIndex(this);
                for (int i = Parent.Controls.Count - 1; i > index; i--)
                {
                    Control c = Parent.Controls[i];
                    if (c.Bounds.IntersectsWith(Bounds) && c.Visible)
                    {
                        // A bitmap is made for each overlapping sibling on every paint and
                        // disposed after drawing.
                        var bmp = new Bitmap(c.Width, c.Height, g);
                        c.DrawToBitmap(bmp, c.ClientRectangle);
                        // This shifts to the sibling's offset relative to the box, draws at that
                        // spot, and then undoes the shift exactly before the next sibling.
                        g.TranslateTransform(c.Left - Left, c.Top - Top);
                        g.DrawImageUnscaled(bmp, Point.Empty);
                        g.TranslateTransform(Left - c.Left, Top - c.Top);
                        bmp.Dispose();
                    }
                }
            }

        }
    }

}
