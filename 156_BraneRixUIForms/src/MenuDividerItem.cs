/*
 * Menu item drawn as a labelled divider: its category caption in bold dark blue, vertically
 * centered, above a cornflower-blue line along the bottom edge, both starting 30 pixels from the
 * left.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class MenuDividerItem : ToolStripMenuItem
    {
        #region Constructors

        public MenuDividerItem(string category)
        {
            _category = category;
        }

        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base OnPaint is not called, so the item's own text and standard rendering never
            // appear.
            e.Graphics.DrawLine(Pens.CornflowerBlue, 30, ContentRectangle.Bottom - 1, ContentRectangle.Width, ContentRectangle.Bottom - 1);

            StringFormat textFormat = new StringFormat();
            textFormat.LineAlignment = StringAlignment.Center;
            Rectangle tr = ContentRectangle;
            tr.X += 30;
            using (Font itemFont = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(_category, itemFont, Brushes.DarkBlue, tr, textFormat);

            }
            textFormat.Dispose();
        }

        #endregion

        #region Fields (1)

        private string _category;

        #endregion
    }
}
