/*
 * Paints a one-item menu strip as a flat button with a layout icon, centered text and a drop-down
 * arrow, and opens that item's drop-down on mouse down. Two flags hold the button's state: the
 * mouse enter and leave overrides set the hover flag, and the item's DropDownOpening and
 * DropDownClosed handlers set the open flag. Each change forces an immediate repaint, and OnPaint
 * picks its colors and border shape from the flags. A text change resizes the control to fit, and
 * the nested renderer draws its own border for very tall tool strips.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class NewTabDropDownButton : MenuStripEx
    {
        private bool _mouseInside;
        private bool _menuOpen;
        /// <summary>
        /// The only item on the strip, exposed through HitMenuItem; its drop-down events keep
        /// _menuOpen up to date.
        /// </summary>
        ToolStripMenuItem _mainItem;

        public NewTabDropDownButton(TabPanel panel)
        {
            _mainItem = new ToolStripMenuItem();

            Padding = new Padding(0, 0, 0, 0);
            Margin = new Padding(0, 10, 0, 0);
            Renderer = new Rendererex();
            Items.Add(_mainItem);

            // These handlers keep _menuOpen in step with the real drop-down, so OnMouseDown does
            // not reopen it and OnPaint draws the open border.
            _mainItem.DropDownOpening += OnMainItemOpen;
            _mainItem.DropDownClosed += OnMainItemClosed;
        }

        public ToolStripMenuItem HitMenuItem
        {
            get { return _mainItem; }
        }

        public void UpdateSize()
        {
            Size size = TextRenderer.MeasureText(Text, Font);
            // The fixed 33 pixels leave room for the icon and arrow beside the text; text
            // measuring 60 pixels gives a width of 93.
            Width = 33 + size.Width;
            Left = 5;
            Top = 2;
            // This reads Parent, so the button must already sit in a container before this runs,
            // including when it runs from OnTextChanged.
            Height = Parent.Height - 3;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            // Resizing before Refresh makes the repaint use the new width.
            UpdateSize();
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            Items.Clear();
            Parent = null;
            base.Dispose(disposing);
        }

        private void OnMainItemClosed(object sender, System.EventArgs e)
        {
            _menuOpen = false;
            Invalidate();
            // Calling Update after Invalidate paints at once instead of waiting for a later paint,
            // so the border changes as soon as the menu closes.
            Update();
        }

        private void OnMainItemOpen(object sender, System.EventArgs e)
        {
            _menuOpen = true;
            Invalidate();
            Update();
        }

        private class Rendererex : ToolStripProfessionalRenderer
        {
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                // Only tool strips taller than 600 pixels get this custom border; all others use
                // the standard professional border.
                if (e.AffectedBounds.Height > 600)
                {
                    // When the menu is open, complete our border draw after the frame draw, hiding 
                    // the frame across the width of the drop down button.
                    Rectangle bounds = new Rectangle(Point.Empty, e.ToolStrip.Size);
                    System.Drawing.Graphics g = e.Graphics;
                    Rectangle clipRectangle = new Rectangle(1, 0, 28, 1);

                    // Excluding the 28-by-1 strip at the top left leaves the top edge undrawn
                    // across that width while the rest of the black frame is drawn.
                    g.SetClip(clipRectangle, CombineMode.Exclude);
                    g.DrawRectangle(Pens.Black, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    g.ResetClip();
                }
                else
                {
                    base.OnRenderToolStripBorder(e);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs mea)
        {
            // Skipping while the menu is open keeps a showing drop-down from being opened again;
            // base mouse handling is not called.
            if (!_menuOpen)
            {
                _mainItem.ShowDropDown();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color border = Color.Gainsboro;
            Color back = BackColor;

            // The border turns gray on hover or while the menu is open, but the background changes
            // only on hover.
            if ((_mouseInside) || (_menuOpen))
            {
                border = Color.Gray;
            }

            int width = Width;
            Rectangle rect = new Rectangle(0, 0, width, Height);

            if (_mouseInside)
            {
                back = Color.WhiteSmoke;
            }

            using (SolidBrush backBrush = new SolidBrush(back))
            {
                g.FillRectangle(backBrush, rect);
            }

            g.DrawImage(Images.Workspace_Layout, 3, Height / 2 - 8, 16, 16);
            // The arrow sits 8 pixels from the right edge at y = (3 + Height) / 2 - 2, so a height
            // of 25 gives y = 12.
            g.DrawImage(Images.Small_Dropdown_Arrow, width - 8, -2 + ((3 + Height) / 2));

            Rectangle bounds = rect;
            bounds.Width -= 1;
            bounds.Height -= 2;

            using (Pen pen = new Pen(border))
            {
                // When open, only the top, right and left edges are drawn, which leaves the bottom
                // edge open.
                if (_menuOpen)
                {
                    g.DrawLine(pen, 0, 0, bounds.Right, 0);
                    g.DrawLine(pen, bounds.Right, 0, bounds.Right, bounds.Bottom);
                    g.DrawLine(pen, 0, 0, 0, bounds.Bottom);
                }
                else
                {
                    g.DrawRectangle(pen, bounds);
                }
            }

            Rectangle textBounds = bounds;

            // Shifting the text box 12 pixels to the right lets the centered text clear the icon
            // on the left.
            textBounds.X += 12;
            textBounds.Width -= 12;

            TextFormatFlags formatFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

            // Passing back as the background color makes the text background match the fill drawn
            // above.
            TextRenderer.DrawText(g, Text, Font, textBounds, Color.FromArgb(40, 40, 40), back, formatFlags);
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseInside = true;
            Invalidate();
            Update();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseInside = false;
            Invalidate();
            Update();
        }
    }
}
