/*
 * Draws a clickable start-page tile and, on click, shows the content control the tile points to.
 * The tile's Tag names a control inside the first Panel among its siblings. OnMouseDown makes that
 * control visible, brings it to the front and refreshes the parent, so every sibling tile
 * repaints. OnPaint counts a tile as selected when the panel's front child is visible and named
 * like the tile's Tag; it draws that tile opaque with a red marker, and draws the others with a
 * faded icon, gradient and frame.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BraneRix.UI.StartPageSheet
{
    /// <summary>
    /// Displays an item of the START PAGE.
    /// </summary>
    public class StartPageItemControl : UserControl
    {
        /// <summary>
        /// Icon at the top left; while it is null OnPaint draws nothing, not even the labels.
        /// </summary>
        private Image _picture;

        private System.ComponentModel.IContainer components;

        public StartPageItemControl()
        {
            InitializeComponent();

            this.DoubleBuffered = true;
        }

        public Image Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                _picture = value;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Needs a Parent holding a Panel, since GetContentPanel returns null otherwise and the
        /// Controls lookup throws. A matching but disabled control ends the click early, with no
        /// repaint. With no match, all content controls are hidden, but only in the designer.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Tag == null)
                Tag = string.Empty;

            Control details = GetContentPanel().Controls[Tag.ToString()];
            if (details != null)
            {
                if (!details.Enabled)
                    return;

                details.Visible = true;
                details.BringToFront();
            }
            else if (DesignMode)
            {
                foreach (Control control in GetContentPanel().Controls)
                    control.Visible = false;
            }

            base.OnMouseDown(e);

            // Repaints the parent and its tiles so each one recomputes its selected state from the
            // new front control.
            Parent.Refresh();
        }

        /// <summary>
        /// Searches the parent's children on every call and returns the first Panel, or null when
        /// there is none.
        /// </summary>
        private Panel GetContentPanel()
        {
            foreach (Control control in Parent.Controls)
            {
                if (control is Panel)
                    return control as Panel;
            }
            return null;
        }

        /// <summary>
        /// BringToFront moves a control to index 0 of its parent's collection, so the last clicked
        /// content sits first; it counts only while visible.
        /// </summary>
        private Control GetVisibleContent()
        {
            if (GetContentPanel().Controls.Count > 0)
            {
                Control first = GetContentPanel().Controls[0];
                if (first.Visible)
                    return first;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Control visibleContent = GetVisibleContent();

            if (Tag == null)
                Tag = string.Empty;

            // Selected means this tile's Tag names the visible front control of the content panel.
            bool selected = false;
            if (visibleContent != null && visibleContent.Name == Tag.ToString())
                selected = true;

            Control details = GetContentPanel().Controls[Tag.ToString()];
            bool enabled = false;
            if (details != null)
                enabled = details.Enabled;

            if (_picture != null)
            {
                // Insets by 2 on each side, then widens by 2 so the frame reaches the right edge:
                // a 304x166 tile gives (2,2,302,162).
                Rectangle rec = ClientRectangle;
                rec.Inflate(-2, -2);
                rec.Width += 2;

                if (!selected)
                {
                    using (LinearGradientBrush brush =
                           new LinearGradientBrush(rec, Color.FromArgb(242, 242, 252), Color.White, LinearGradientMode.BackwardDiagonal))
                    {
                        Rectangle fillRect = rec;
                        fillRect.Width -= 1;
                        brush.SetSigmaBellShape(0.7F, 0.8F);

                        e.Graphics.FillRectangle(brush, fillRect);
                    }
                }

                // Identity except the alpha entry, which scales opacity to 0.7 for the faded
                // unselected icon.
                float[][] matrixItems ={
                   new float[] {1, 0, 0, 0, 0},
                   new float[] {0, 1, 0, 0, 0},
                   new float[] {0, 0, 1, 0, 0},
                   new float[] {0, 0, 0, 0.7f, 0},
                   new float[] {0, 0, 0, 0, 1}
                  };

                ColorMatrix colorMatrix = new ColorMatrix(matrixItems);

                ImageAttributes imageAttributes = new ImageAttributes();
                imageAttributes.SetColorMatrix(colorMatrix,
                   ColorMatrixFlag.Default,
                   ColorAdjustType.Bitmap);
                               
                Point location = new Point(6, 8);                
                // Selected tiles draw the icon fully opaque; others draw it through the alpha
                // matrix at the same size.
                if (!selected)
                    e.Graphics.DrawImage(_picture, new Rectangle(location, _picture.Size), 0, 0, _picture.Width, _picture.Height, GraphicsUnit.Pixel, imageAttributes);
                else
                    e.Graphics.DrawImage(_picture, location);

                //Split line
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                if (!selected)
                {
                    using (Pen pen = new Pen(Color.FromArgb(235, 235, 235), 2F))
                    {
                        e.Graphics.DrawRectangle(pen, rec);
                    }
                    e.Graphics.DrawLine(Pens.LightGray, rec.X, rec.Y, rec.X, rec.Bottom);
                    e.Graphics.DrawLine(Pens.WhiteSmoke, rec.X + 1, rec.Y, rec.X + 1, rec.Bottom);
                }
                else
                {
                    // Selected tiles get a 2-pixel red bar at the left edge instead of the frame,
                    // moved up 3 pixels with its height unchanged.
                    Rectangle marker = ClientRectangle;
                    marker.Width = 2;
                    marker.Y -= 3;
                    e.Graphics.FillRectangle(Brushes.Red, marker);
                }

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Far;

                Font fontHeader = Font;
                Brush headerBrush = Brushes.Black;
                if (!selected)
                    headerBrush = Brushes.DarkBlue;
                // Disabled overrides selection: grey replaces both black (selected) and dark blue
                // (unselected), including tiles that match no content control.
                if (!enabled)
                    headerBrush = SystemBrushes.GrayText;

                // The header starts 9 pixels right of the icon and leaves 6 at the right. With a
                // 48-pixel icon on a 304-wide tile that gives x = 57 and width = 241, as tall as
                // the icon and bottom-aligned.
                Rectangle headerRect = new Rectangle(_picture.Width + 9, 0, Width - _picture.Width - 9 - 6, _picture.Height);
                e.Graphics.DrawString(Label, fontHeader, headerBrush, headerRect, format);

                Font fontSub = new Font("Segoe UI", 8F, FontStyle.Regular);                
                Rectangle lineRect = headerRect;
                // Instruction text starts 10 pixels below the header and 8 from the left, filling
                // the rest with 6-pixel margins; it wraps at words and ends with an ellipsis.
                lineRect.Y = headerRect.Bottom + 10;
                lineRect.X = 8;
                lineRect.Width = Width - lineRect.X - 6;
                lineRect.Height = Height - lineRect.Y - 6;

                Color subColor = Color.Black;
                if (!enabled)
                    subColor = SystemColors.GrayText;

                TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.WordEllipsis;
                TextRenderer.DrawText(e.Graphics, _instructionlabel, fontSub, lineRect, subColor, Color.Transparent, flags);

                // The font and StringFormat are created on every paint, so they are released here.
                fontSub.Dispose();
                format.Dispose();
            }
        }

        private string _tile;

        private string _instructionlabel;

        public string Label
        {
            get
            {
                return _tile;
            }
            set
            {
                _tile = value;
            }
        }

        public string Instructionlabel
        {
            get
            {
                return _instructionlabel;
            }
            set
            {
                _instructionlabel = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the bold 9.75-point font that OnPaint uses for the header, and the default 304x166
        /// size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4);
            this.Name = EncodedStringProvider.GetString(-842619042);
            this.Size = new Size(304, 166);
            this.ResumeLayout(false);
        }
    }
}
