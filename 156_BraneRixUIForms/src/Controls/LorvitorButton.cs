/*
 * Draws a Button entirely in its own OnPaint: a filled, bordered rounded rectangle, an optional
 * image pinned to the left or right edge, and the text placed by TextAlignment around that image.
 * There are three colour sets: the resting one (BackColor, ForeColor, BorderColor), the Hover one
 * and the Click one. The mouse handlers copy one set into the _current* fields and invalidate, and
 * OnPaint reads only those _current* fields. Setting a resting colour also overwrites the matching
 * current colour, so the change shows at once but is replaced by the next mouse event.
 */
using BraneRix.UI.Forms.Controls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorButton : Button
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose; nothing is added to it here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Color _borderColor;
        private Color _backColor;
        /// <summary>
        /// The colours OnPaint actually draws with. They are written by every mouse handler and by
        /// the setters of the matching resting colours.
        /// </summary>
        private Color _currentBorderColor;
        private Color _currentBackColor;
        private Color _currentForeColor;
        /// <summary>
        /// Used as the pen width and, truncated to int, as the inset for the rectangle, the image
        /// and the text.
        /// </summary>
        private float _borderWidth;
        private int _cornerRadius;
        private int _imageHeight;
        private int _imageWidth;
        private Color _foreColor;
        /// <summary>
        /// Gap between image and text. It is used only for left-aligned text with the image on the
        /// left or right-aligned text with the image on the right; centred text ignores it.
        /// </summary>
        private int _imageTextPadding;
        private HorizontalAlignment _textAlignment;
        private ImageLocation _imageLocation;

        public LorvitorButton()
        {
            InitializeComponent();
            // UserPaint makes WinForms leave all button drawing to OnPaint. ResizeRedraw repaints
            // on every size change, and the two buffering flags draw off-screen to avoid flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Backed by a private field and never passed to the base property, so only this control's
        /// drawing uses it. Until it is set, the field is Color.Empty, whose alpha is zero, so the
        /// fill is invisible.
        /// </summary>
        public override Color BackColor
        {
            get { return _backColor; }
            set
            {
                if (_backColor != value)
                {
                    _currentBackColor = _backColor = value;
                    Invalidate();
                }
            }
        }

        public override Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                if (_foreColor != value)
                {
                    _currentForeColor = _foreColor = value;
                    Invalidate();
                }
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (_borderColor != value)
                {
                    _currentBorderColor = _borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A width of 1.5 gives a 1.5 px pen but only a 1 px inset, because OnPaint truncates it to
        /// int.
        /// </summary>
        public float BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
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

        /// <summary>
        /// Zero or less means the image's own height is used; any positive value stretches the
        /// image to it.
        /// </summary>
        public int ImageHeight
        {
            get { return _imageHeight; }
            set
            {
                if (_imageHeight != value)
                {
                    _imageHeight = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Zero or less means the image's own width is used; any positive value stretches the image
        /// to it.
        /// </summary>
        public int ImageWidth
        {
            get { return _imageWidth; }
            set
            {
                if (_imageWidth != value)
                {
                    _imageWidth = value;
                    Invalidate();
                }
            }
        }

        public int ImageTextPadding
        {
            get { return _imageTextPadding; }
            set
            {
                if (_imageTextPadding != value)
                {
                    _imageTextPadding = value;
                    Invalidate();
                }
            }
        }

        public HorizontalAlignment TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                if (_textAlignment == value) { return; }
                _textAlignment = value;
                Invalidate();
            }
        }

        public ImageLocation ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                if (_imageLocation == value) { return; }
                _imageLocation = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Plain properties with no Invalidate, so a change shows only when the next mouse event
        /// copies it into the current fields. Left unset they are Color.Empty, which paints
        /// nothing.
        /// </summary>
        public Color HoverBorderColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color HoverForeColor { get; set; }
        public Color ClickBorderColor { get; set; }
        public Color ClickBackColor { get; set; }
        public Color ClickForeColor { get; set; }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Antialiasing smooths the curved corners of the fill and the border.
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (Pen borderPen = new Pen(_currentBorderColor, BorderWidth))
            {
                // The rectangle is inset by the whole border width on each side: width 2 on an
                // 80×30 control gives 76×26 at (2,2). Math.Max keeps each size at least 1 when the
                // border exceeds half the control.
                int BorderOffset = (int)BorderWidth;
                int borderX = BorderOffset;
                int borderY = BorderOffset;
                int borderSizeX = Math.Max(1, Size.Width - (int)BorderWidth * 2);
                int borderSizeY = Math.Max(1, Size.Height - (int)BorderWidth * 2);

                using (var backBrush = new SolidBrush(_currentBackColor))
                {
                    // The parent's background is painted first so the corner areas outside the
                    // rounded fill show the parent instead of stale pixels.
                    ButtonRenderer.DrawParentBackground(pe.Graphics, pe.ClipRectangle, this);
                    pe.Graphics.FillRoundedRectangle(backBrush, borderX, borderY, borderSizeX, borderSizeY, CornerRadius);
                }

                // The border is stroked after the fill so the fill cannot cover it.
                pe.Graphics.DrawRoundedRectangle(borderPen, borderX, borderY, borderSizeX, borderSizeY, CornerRadius);
            }

            bool hasImage = Image != null && Image.Width != 0 && Image.Height != 0;
            if (hasImage)
            {
                int imageX1;
                int imageX2;

                // A left image starts after the border and Padding.Left. A right image ends before
                // them on the right: with Width 100, border 1, Padding.Right 4 and image width 16,
                // it spans 79 to 95.
                if (ImageLocation == ImageLocation.Left)
                {
                    imageX1 = (int)BorderWidth + Padding.Left;
                    imageX2 = imageX1 + (ImageWidth > 0 ? ImageWidth : Image.Width);
                }
                else
                {
                    imageX2 = Size.Width - (int)BorderWidth - Padding.Right;
                    imageX1 = imageX2 - (ImageWidth > 0 ? ImageWidth : Image.Width);
                }

                int ImageH = ImageHeight > 0 ? ImageHeight : Image.Height;
                // The image is centred on the full Height, without regard to the border: Height 30
                // and ImageH 16 give y 7 to 23.
                int imageY1 = (Height - ImageH) / 2;
                int imageY2 = imageY1 + ImageH;

#pragma warning disable CA1416 // Validate platform compatibility
                // GDI+ takes the three points as upper-left, upper-right and lower-left, and
                // scales the image into the rectangle they span.
                pe.Graphics.DrawImage(Image, new[]
#pragma warning restore CA1416 // Validate platform compatibility
                    {
                    new Point(imageX1, imageY1),
                    new Point(imageX2, imageY1),
                    new Point(imageX1, imageY2)
                    });
            }

            using (var foreBrush = new SolidBrush(_currentForeColor))
            {
#pragma warning disable CA1416 // Validate platform compatibility
                SizeF measurement = pe.Graphics.MeasureString(Text, Font);
#pragma warning restore CA1416 // Validate platform compatibility
                float tHeight = measurement.Height;
                float tWidth = measurement.Width;
                int tPosX = 0;

                switch (TextAlignment)
                {
                    case HorizontalAlignment.Left:
                        // Left text starts after the border and Padding.Left. With the image on
                        // the left, it also skips the image width plus the image-text gap.
                        tPosX = (int)BorderWidth + Padding.Left;
                        if (hasImage && ImageLocation == ImageLocation.Left)
                        {
                            tPosX += (ImageWidth > 0 ? ImageWidth : Image.Width) + _imageTextPadding;
                        }
                        break;
                    case HorizontalAlignment.Center:
                        // The text is centred on the full width and then shifted right by the
                        // border. An image pushes it away by half of its width plus the padding on
                        // its side. Example: Width 100, text 40, border 1, 16 px image on the
                        // left, Padding.Left 4: 31 + 10 = 41.
                        tPosX = (int)((Size.Width - tWidth) / 2f + BorderWidth);
                        if (hasImage)
                        {
                            if (ImageLocation == ImageLocation.Left)
                            {
                                tPosX += (Padding.Left + (ImageWidth > 0 ? ImageWidth : Image.Width)) / 2;
                            }
                            else
                            {
                                tPosX -= (Padding.Right + (ImageWidth > 0 ? ImageWidth : Image.Width)) / 2;
                            }
                        }
                        break;
                    case HorizontalAlignment.Right:
                        // The right edge of the text sits at Width − Padding.Right; no border
                        // width is subtracted on this side. Example: Width 100, padding 4, text 40
                        // gives 56. With a 16 px image on the right and a gap of 5, it becomes 35.
                        tPosX = Width - Padding.Right - (int)tWidth;
                        if (hasImage && ImageLocation == ImageLocation.Right)
                        {
                            tPosX -= (ImageWidth > 0 ? ImageWidth : Image.Width) + _imageTextPadding;
                        }
                        break;
                }

                // The text is centred on the full height and shifted down by the border: Height
                // 30, text 14 high and border 1 give y 9.
                int tPosY = (int)((Size.Height - tHeight) / 2f + BorderWidth);

#pragma warning disable CA1416 // Validate platform compatibility
                // A null Text is drawn as an empty string.
                pe.Graphics.DrawString(Text ?? "", Font, foreBrush, tPosX, tPosY);
#pragma warning restore CA1416 // Validate platform compatibility
            }
        }

        /// <summary>
        /// Switches to the hover set and queues a repaint; base then raises MouseEnter to
        /// subscribers.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            _currentBackColor = HoverBackColor;
            _currentBorderColor = HoverBorderColor;
            _currentForeColor = HoverForeColor;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _currentBackColor = BackColor;
            _currentBorderColor = BorderColor;
            _currentForeColor = ForeColor;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Any mouse button applies the click colours, because e.Button is not checked.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _currentBackColor = ClickBackColor;
            _currentBorderColor = ClickBorderColor;
            _currentForeColor = ClickForeColor;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release inside the control returns to hover colours because the pointer is still
            // over it. A release after dragging off while pressed returns to the resting colours.
            if (ClientRectangle.Contains(e.Location))
            {
                _currentBackColor = HoverBackColor;
                _currentBorderColor = HoverBorderColor;
                _currentForeColor = HoverForeColor;
            }
            else
            {
                _currentBackColor = BackColor;
                _currentBorderColor = BorderColor;
                _currentForeColor = ForeColor;
            }

            Invalidate();
            base.OnMouseUp(e);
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
        /// Creates the container that Dispose later disposes.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // LorvitorButton
            // 
            this.components = new System.ComponentModel.Container();
        }
    }
}
