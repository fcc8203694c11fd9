/*
 * A transparent, double-buffered callout control that paints a balloon body with a pointer below
 * it, a drop shadow, optional text and a close image at the top right. Each paint stores the body
 * rectangle and the close image's rectangle, and the mouse handlers hit-test against those stored
 * values, so clicks do nothing until the first paint. Mouse movement toggles a hover flag and
 * repaints only when the flag changes, and the next paint then draws a highlight box behind the
 * close image. A click on the close image hides the control, and a click elsewhere in the body
 * raises TootipClicked.
 */
namespace BraneRix.PelmeRel
{
    using Lorvitor.CommonImages;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class MyTooltip : UserControl
    {
        /// <summary>
        ///  Occurs when the tooltip's area is clicked.
        /// </summary>
        public event EventHandler TootipClicked;

        /// <summary>
        /// Drawn at a fixed offset of (6,6) without wrapping; null or empty means no text is drawn.
        /// </summary>
        private string _label = string.Empty;
        /// <summary>
        /// Body rectangle from the last paint, excluding the pointer and the shadow; it stays empty
        /// before the first paint.
        /// </summary>
        private Rectangle _contentBounds = Rectangle.Empty;
        private Rectangle _closeBounds = Rectangle.Empty;
        /// <summary>
        /// Kept in step by OnMouseMove and OnMouseLeave, and read by OnPaint to decide whether to
        /// draw the highlight.
        /// </summary>
        private bool _mouseOverCloseBounds = false;
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///  Initializes a new instance of the <see cref="MyTooltip"/> class.
        /// </summary>
        public MyTooltip()
        {
            this.InitializeComponent();
            // The transparent background lets the parent show through outside the balloon path,
            // and double buffering avoids flicker on hover repaints.
            this.BackColor = Color.Transparent;
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// draw the content.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rectangle = this.ClientRectangle;
            rectangle.Inflate(-1, -1);
            // The body leaves a 50 px strip at the bottom for the pointer and 4 px on the right
            // for the shadow. For a 200x120 client area, the inflate gives (1,1,198,118), and the
            // body becomes 194x68.
            rectangle.Height -= 50;
            rectangle.Width -= 4;

            GraphicsPath path = new GraphicsPath();
            int starWidth = 10;
            int closeWidth = 13;
            // The pointer starts 30% of the body width in from the right edge: 58 px for a width
            // of 194.
            int starePosition = (int)(rectangle.Width * 0.3);
            int startHeight = 40;

            path.AddLine(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top);
            path.AddLine(rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
            path.AddLine(rectangle.Right, rectangle.Bottom, rectangle.Right - starePosition, rectangle.Bottom);
            // The pointer runs down to a tip 40 px below the body and 10 px to the right, then
            // back up to a point 23 px left of where it started. With the body above, it starts at
            // (137,69), reaches its tip at (147,109) and returns at (114,69).
            path.AddLine(rectangle.Right - starePosition, rectangle.Bottom, rectangle.Right - starePosition + starWidth, rectangle.Bottom + startHeight);
            path.AddLine(rectangle.Right - starePosition + starWidth, rectangle.Bottom + startHeight, rectangle.Right - starePosition - starWidth - closeWidth, rectangle.Bottom);
            path.AddLine(rectangle.Right - starePosition - starWidth - closeWidth, rectangle.Bottom, rectangle.Left, rectangle.Bottom);
            path.AddLine(rectangle.Left, rectangle.Bottom, rectangle.Left, rectangle.Top);

            // Stored before drawing, so clicks on the pointer or shadow fall outside it.
            _contentBounds = rectangle;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The shadow is the same path filled 4 px down and to the right, and the transform is
            // undone before the balloon itself is filled on top.
            e.Graphics.TranslateTransform(4, 4);
            e.Graphics.FillPath(Brushes.Gainsboro, path);
            e.Graphics.TranslateTransform(-4, -4);
            e.Graphics.FillPath(SystemBrushes.Info, path);
            e.Graphics.DrawPath(Pens.Gray, path);

            if (!string.IsNullOrEmpty(_label))
            {
                TextRenderer.DrawText(e.Graphics,
                              _label,
                              this.Font,
                              new Point(6, 6),
                              Color.Black,
                              SystemColors.Info);
            }

            Image close = Images.Red_Cross_16;
            Point closePoint = new Point(rectangle.Right - 15, rectangle.Top);

            // The highlight uses the close bounds stored by the previous paint and is drawn before
            // the image, so the image lies on top of it.
            if (_mouseOverCloseBounds)
            {
                Rectangle m_Bounds = _closeBounds;
                m_Bounds.Inflate(-2, -2);
                m_Bounds.Width -= 2;

                e.Graphics.DrawRectangle(Pens.Gray, m_Bounds);
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, m_Bounds);

            }

            e.Graphics.DrawImage(close, closePoint);
            // Recorded after drawing, for use by the next hit-test and the next hover paint.
            _closeBounds = new Rectangle(closePoint, close.Size);

            path.Dispose();
        }

        /// <summary>
        /// on mouse down event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Tested before the body, so a click on the close image hides the control and never
            // raises TootipClicked.
            if (_closeBounds.Contains(new Point(e.X, e.Y)))
            {
                this.Hide();
                return;
            }

            if (_contentBounds.Contains(new Point(e.X, e.Y)) && TootipClicked != null)
            { TootipClicked(this, EventArgs.Empty); }
        }

        /// <summary>
        /// on mouse move event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_closeBounds.Contains(new Point(e.X, e.Y)))
            {
                if (!_mouseOverCloseBounds)
                {
                    _mouseOverCloseBounds = true;
                    this.Invalidate();
                }
            }
            else
            {
                if (_mouseOverCloseBounds)
                {
                    _mouseOverCloseBounds = false;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// on mouse leave
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // A pointer that leaves the control directly from the close image gets no further
            // OnMouseMove call, so the hover state is cleared here.
            if (_mouseOverCloseBounds)
            {
                _mouseOverCloseBounds = false;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the balloon's text.
        /// </summary>
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                this.CalculateSize();
                // Refresh paints synchronously, which also refreshes the stored hit-test
                // rectangles for the new size.
                this.Refresh();
            }
        }

        /// <summary>
        /// Calculate the ideal size.
        /// </summary>
        public void CalculateSize()
        {
            Graphics g = this.CreateGraphics();
            Size textSize = Size.Truncate(g.MeasureString(_label, this.Font));
            // The control only grows, because each dimension takes the larger of its current size
            // and the measured text plus margins. A 100x15 text gives at least 130x81, where the
            // 66 px of height covers the 50 px pointer strip plus the text offset.
            this.Size = new Size(Math.Max(this.Width, 30 + textSize.Width), Math.Max(this.Height, 66 + textSize.Height));
            g.Dispose();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

    }
}
