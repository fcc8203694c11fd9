/*
 * Draws a menu strip as a single button with a layout icon, centred text and a dropdown arrow, and
 * opens the dropdown of its only menu item when pressed. Two flags drive the painting:
 * _mouseInside comes from the mouse enter and leave overrides, and _menuOpen comes from the item's
 * DropDownOpening and DropDownClosed events. Each flag change repaints at once, so the border and
 * background follow the state without delay. Changing Text resizes the control through UpdateSize,
 * which needs Parent to be set. The nested renderer draws its own black border only around
 * dropdowns taller than 600 pixels.
 */
using System;
using System.Windows.Forms;
using BraneRix.Viewer.Properties;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms.VisualStyles;
namespace Docking
{
    public class NewTabDropDownButton : BraneRix.UI.Forms.MenuStripEx
    {
        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseLeave; while true, OnPaint uses a gray border
        /// and a WhiteSmoke background.
        /// </summary>
        private bool _mouseInside = false;
        /// <summary>
        /// True from DropDownOpening until DropDownClosed of _mainItem; it stops OnMouseDown from
        /// reopening the menu and makes OnPaint leave the bottom border edge undrawn.
        /// </summary>
        private bool _menuOpen = false;
        /// <summary>
        /// Only toolstrips whose affected bounds are taller than 600 pixels get the custom 1-pixel
        /// black border; any smaller one falls back to the professional renderer's default border.
        /// </summary>
        class Rendererex : ToolStripProfessionalRenderer
        {
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                if (e.AffectedBounds.Height > 600)
                {
                    // Start drawing.
                    Rectangle rect = new Rectangle(Point.Empty, e.ToolStrip.Size);
                    var g = e.Graphics;

                    // Excludes a 28-by-1 strip at the top edge, starting at x=1, so the rectangle
                    // below leaves a gap in its top line there.
                    g.SetClip(new Rectangle(1, 0, 28, 1), System.Drawing.Drawing2D.CombineMode.Exclude);
                    // Draw the black border.
                    g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    // Clears the exclusion so later drawing on the same Graphics is not clipped.
                    g.ResetClip();
                }
                else
                    base.OnRenderToolStripBorder(e);
            }
        }

        /// <summary>
        /// Gives callers the strip's only item, whose dropdown OnMouseDown opens.
        /// </summary>
        public ToolStripMenuItem HitMenuItem { get { return _mainItem; } }
        private ToolStripMenuItem _mainItem;
        /// <summary>
        /// Builds the single item, removes padding, sets a 10-pixel top margin, installs the custom
        /// renderer, and subscribes to the item's open and close events that keep _menuOpen
        /// current.
        /// </summary>
        public NewTabDropDownButton(TabPanel panel)
            : base()
        {
            _mainItem = new ToolStripMenuItem();
            this.Padding = new Padding(0, 0, 0, 0);
            this.Margin = new Padding(0, 10, 0, 0);
            this.Renderer = new Rendererex();

            Items.Add(_mainItem);
            _mainItem.DropDownOpening += OnMainItemOpen;
            _mainItem.DropDownClosed += OnMainItemClosed;

        }

        /// <summary>
        /// The width is the measured text width plus 33 pixels for the icon, the arrow and the
        /// spacing; text measuring 60 pixels gives a width of 93. Reading Parent.Height throws
        /// NullReferenceException if the control has no parent yet.
        /// </summary>
        public void UpdateSize()
        {
            Size size = TextRenderer.MeasureText(this.Text, this.Font);
            this.Width = 33 + size.Width;
            this.Left = 5;
            this.Top = 2;
            this.Height = this.Parent.Height - 3;
        }

        /// <summary>
        /// Resizes to fit the new text and repaints synchronously.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            UpdateSize();
            this.Refresh();
        }

        /// <summary>
        /// Empties the item collection and detaches the control from its parent before the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Items.Clear();
            this.Parent = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Invalidate followed by Update repaints right away, so the full border comes back as soon
        /// as the menu closes.
        /// </summary>
        void OnMainItemClosed(object sender, EventArgs e)
        {
            _menuOpen = false;
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Repaints immediately so the open-bottom border shows while the dropdown is up.
        /// </summary>
        void OnMainItemOpen(object sender, EventArgs e)
        {
            _menuOpen = true;
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Ignores presses while the menu is already open, so a click cannot reopen the dropdown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mea)
        {
            if (_menuOpen == false)
            {
                _mainItem.ShowDropDown();
            }
        }

        /// <summary>
        /// Plain white fill; OnPaint then fills the whole surface again with the state colour.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
        }

        /// <summary>
        /// Paints in this order: background, icon, arrow, border, then text, so the text lies on
        /// top of everything.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            Color outer = Color.Gainsboro;


            Color bg = this.BackColor;

            if (_mouseInside || _menuOpen)
            {
                outer = Color.Gray;
            }

            int width = Width;


            Rectangle surface = new Rectangle(0, 0, width, this.Height);

            if (_mouseInside)
            {
                bg = Color.WhiteSmoke;
            }

            using (Brush b = new SolidBrush(bg))
            {
                g.FillRectangle(b, surface);
            }

            // The 16x16 icon sits at x=3 and is centred vertically; a height of 24 gives y = 12 -
            // 8 = 4.
            g.DrawImage(Resources.workspacelayout, 3, (this.Height) / 2 - 8, 16, 16);

            // The arrow's left edge is 8 pixels from the right; with a height of 24, y = -2 + 27/2
            // = 11 in integer math.
            g.DrawImage(Resources.smalldropdownarrow, width - 8, -2 + (3 + this.Height) / 2);


            // Draw border
            Rectangle borderSurface = surface;
            // Shrinking by one pixel keeps the right border line inside the client area, because
            // DrawRectangle covers Width+1 pixels.
            borderSurface.Width -= 1;
            borderSurface.Height -= 2;

            using (Pen borderPen = new Pen(outer))
            {
                // With the menu open, only the top, right and left sides are drawn.
                if (_menuOpen)
                {
                    g.DrawLine(borderPen, 0, 0, borderSurface.Right, 0);
                    g.DrawLine(borderPen, borderSurface.Right, 0, borderSurface.Right, borderSurface.Bottom);
                    g.DrawLine(borderPen, 0, 0, 0, borderSurface.Bottom);
                }
                else
                {
                    g.DrawRectangle(borderPen, borderSurface);
                }
            }

            // Draw text
            Rectangle textSurface = borderSurface;
            // Moves the text area 12 pixels right, and the text is centred in what is left.
            textSurface.X += 12;
            textSurface.Width -= 12;
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            // Passing bg as the background colour lets the text smoothing blend with the fill
            // painted above.
            TextRenderer.DrawText(g, Text, this.Font, textSurface, Color.FromArgb(40, 40, 40), bg, flags);

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The base handler runs first, then the flag is set and the control repainted.
            _mouseInside = true;
            this.Invalidate();
            this.Update();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseInside = false;
            this.Invalidate();
            this.Update();
        }
    }
}
