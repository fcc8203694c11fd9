/*
 * Paints a Label as a rounded block of CapColor with an 80%-opaque white band laid across its
 * middle. TopCapHeight and BottomCapHeight pixels of cap colour stay visible above and below the
 * band, and the text is centred in the band in TextColor. OnPaint only forwards to DrawTo, which
 * is public so the same picture can be drawn onto any Graphics and rectangle. DrawTo saves and
 * restores the canvas's smoothing and text hints, so a shared canvas is left as it was found.
 */
using BraneRix.UI.Forms.Controls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorCappedLabel : Label
    {
        private int _topCapHeight;
        private int _bottomCapHeight;
        private int _cornerRadius;
        private Color _capColor;
        private Color _textColor;
        private System.ComponentModel.IContainer components;

        public LorvitorCappedLabel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BorderStyle = BorderStyle.None;
            this.Font = Lorvitor.CommonStyles.Fonts.Tahoma.Bold.Px12;
        }

        /// <summary>
        /// Height of cap colour left above the band. Together with BottomCapHeight it is subtracted
        /// from the band's height, which is clamped to 0 when the caps exceed the total.
        /// </summary>
        public int TopCapHeight
        {
            get { return _topCapHeight; }
            set
            {
                if (_topCapHeight != value)
                {
                    _topCapHeight = value;
                    Invalidate();
                }
            }
        }

        public int BottomCapHeight
        {
            get { return _bottomCapHeight; }
            set
            {
                if (_bottomCapHeight != value)
                {
                    _bottomCapHeight = value;
                    Invalidate();
                }
            }
        }

        public int CornerRadius
        {
            get { return _cornerRadius; }
            set
            {
                if (_cornerRadius != value)
                {
                    _cornerRadius = value;
                    Invalidate();
                }
            }
        }

        public Color CapColor
        {
            get { return _capColor; }
            set
            {
                if (_capColor != value)
                {
                    _capColor = value;
                    Invalidate();
                }
            }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                if (_textColor != value)
                {
                    _textColor = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawTo(pe.Graphics, new Rectangle(0, 0, Width, Height));
        }

        public void DrawTo(Graphics canvas, Rectangle bounds)
        {
            SmoothingMode previousMode = canvas.SmoothingMode;
            System.Drawing.Text.TextRenderingHint previousTextHint = canvas.TextRenderingHint;
            // Fills are drawn with hard pixel edges, while text keeps antialiasing.
            canvas.SmoothingMode = SmoothingMode.None;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                // BackColor fills the whole bounds first, so the area outside the rounded corners
                // shows it.
                canvas.FillRectangle(brush, bounds);

                // One brush is reused for every fill by changing its Color between steps.
                brush.Color = CapColor;
#pragma warning disable CA1416 // Validate platform compatibility
                canvas.FillRoundedRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, _cornerRadius);
#pragma warning restore CA1416 // Validate platform compatibility

                brush.Color = Color.FromArgb(204, 255, 255, 255);
                // The band starts TopCapHeight below the top and is one pixel wider than bounds.
                // Height 32 with both caps at 4 gives a 24 px band at y 4.
                Rectangle middleBounds = new Rectangle(bounds.X, bounds.Y + _topCapHeight, bounds.Width + 1,
                        Math.Max(bounds.Height - _topCapHeight - _bottomCapHeight, 0));
                canvas.FillRectangle(brush, middleBounds);

                // Whitespace-only text is not drawn.
                if (!String.IsNullOrWhiteSpace(Text))
                {
                    brush.Color = TextColor;
                    StringFormat format = new StringFormat(StringFormatFlags.NoClip);

#pragma warning disable CA1416 // Validate platform compatibility
                    SizeF textSize = canvas.MeasureString(Text, Font);

                    // Vertical centring uses Font.Height, not the measured height: band 24 and
                    // font 14 give 5, plus the band's y of 4 gives 9. Horizontal centring uses the
                    // measured width, clamped to 0 so text wider than bounds starts at the left.
                    int yPosition = (int)Math.Max((middleBounds.Height - Font.Height) / 2f, 0);
                    int xPosition = (int)Math.Ceiling(Math.Max(Math.Ceiling((bounds.Width - textSize.Width) / 2), 0));
                    yPosition = middleBounds.Y + yPosition;

                    canvas.DrawString(Text, Font, brush, xPosition, yPosition);
#pragma warning restore CA1416 // Validate platform compatibility
                }
            }

            // Restores the canvas settings saved at the start.
            canvas.SmoothingMode = previousMode;
            canvas.TextRenderingHint = previousTextHint;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label takes no part in validation or tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.CausesValidation = false;
            this.TabStop = false;
            this.ResumeLayout(false);
        }
    }
}
