/*
 * Menu item for a phrase whose text has its hash-delimited sections stripped, painted in one of
 * two styles chosen by Tag. With a Tag it draws as an entry with its shortcut keys right-aligned;
 * without one it is a bold centered heading. Each item gets a light gray line near its bottom
 * edge. The static CurrentItem holds the instance the mouse last entered and is cleared on leave,
 * and Measure sizes the item from its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    internal class PhraseToolStripItem : ToolStripMenuItem
    {
        public static PhraseToolStripItem CurrentItem;

        static PhraseToolStripItem()
        {
        }

        public PhraseToolStripItem(string txt)
        {
            // Removes each run of one or more characters enclosed by a pair of hash marks, the
            // marks included; "Pain #x# level" becomes "Pain  level", while a lone hash or an
            // empty "##" pair stays.
            Text = System.Text.RegularExpressions.Regex.Replace(txt, @"#[^#]+#", "");
            TextAlign = ContentAlignment.TopLeft;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ToolStripRenderer renderer = Owner.Renderer;
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            if (Tag != null)
            {
                sf.Trimming = StringTrimming.EllipsisWord;
                // For a width of 200, the shortcut text is right-aligned in a box from x 30 to
                // 200, and the phrase is drawn in a 140-wide box from x 30, ending 30 pixels short
                // of the edge.
                RectangleF r = (RectangleF)new Rectangle(30, 2, Width, Height);
                renderer.DrawMenuItemBackground(new ToolStripItemRenderEventArgs(e.Graphics, this));
                string keys = string.Empty;
                if (ShortcutKeys != Keys.None)
                {
                    // The Keys type converter gives the shortcut in readable form, such as
                    // "Ctrl+S".
                    keys = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(ShortcutKeys);
                }
                r.Width -= 30;
                renderer.DrawItemText(new ToolStripItemTextRenderEventArgs(e.Graphics, this, keys, Rectangle.Truncate(r), Color.Black, Font, ContentAlignment.TopRight));
                r.Width -= 30;
                e.Graphics.DrawString(Text, Font, Brushes.Black, r, sf);    
            }
            else
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    sf.Trimming = StringTrimming.EllipsisWord;
                    RectangleF r = (RectangleF)new Rectangle(30, 2, Width, Height);
                    
                    sf.Alignment = StringAlignment.Center;
                    r.Width -= 50;
                    e.Graphics.DrawString(Text, bold, Brushes.Black, r, sf);
                }
                e.Graphics.DrawLine(Pens.LightGray, 30, Height-2, Width, Height-2);
            }
            e.Graphics.DrawLine(Pens.LightGray, 30, Height - 2, Width, Height - 2);
            sf.Dispose();   
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            CurrentItem = this;
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            CurrentItem = null;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        public void Measure(Graphics g)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            SizeF sz = g.MeasureString(Text, Font);
            sz.Width += 60;
            sz.Height += 4;
            if (Tag !=null)
            {
                // With a Tag the height is capped at 180; text measuring 100 by 15 yields a 160 by
                // 19 item.
                sz.Height = Math.Min(180f,sz.Height);
            }
            Size = Size.Truncate(sz);
        }
    }
}
