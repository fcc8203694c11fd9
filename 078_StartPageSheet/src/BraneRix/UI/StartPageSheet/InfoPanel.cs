/*
 * Draws a rounded, bordered panel with a filled caption tab at the top-left that holds the title,
 * an optional picture near the bottom-right and an arrow bitmap in the top-right corner. All
 * drawing happens in OnPaintBackground, and OnPaint is left empty. The rounded outline comes from
 * CreateShape, which builds a plain rectangle, a rounded rectangle or a capsule from a corner
 * radius. Most appearance setters call Refresh, so changes repaint at once. The caption font is
 * owned by the panel and is disposed when it is replaced.
 */
namespace BraneRix.UI.StartPageSheet
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class InfoPanel : UserControl
    {
        private System.Drawing.Color _captioFillColor;
        private System.Drawing.Color _textColor;
        private System.Drawing.Image _BackgroundPicture;
        private System.Drawing.Color _borderColor;
        private System.Drawing.Font _captionFont;
        private System.ComponentModel.IContainer _components;
        private string _title;
        private System.Drawing.Color _ContentColor = System.Drawing.Color.White;

        public InfoPanel()
        {
            this._title = BraneRix.UI.StartPageSheet.Resources.@__ApplicationResources.InfoPanelText;
            this._captionFont = new Font(BraneRix.UI.StartPageSheet.Resources.@__ApplicationResources.StartPage_Captions_Font_Family, 12f, FontStyle.Regular);
            this._captioFillColor = System.Drawing.Color.FromArgb(0x60, 0x81, 0xb6);
            this._borderColor = System.Drawing.Color.FromArgb(0xCC, 0xCC, 0xCC);
            this._textColor = System.Drawing.Color.LightBlue;
            this.InitializeComponent();
            // ResizeRedraw makes the whole control repaint on every resize, because the outline
            // and the picture position depend on the full client size.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.DoubleBuffered = true;
        }

        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// The setter does not repaint, so a new picture shows only on the next paint.
        /// </summary>
        public System.Drawing.Image BackgroundPicture
        {
            get
            {
                return this._BackgroundPicture;
            }
            set
            {
                this._BackgroundPicture = value;
            }
        }

        /// <summary>
        /// Steps run in this order: clip out the arrow area, fill and stroke the rounded outline,
        /// clip to that outline to paint the caption band and the picture, reset the clip, draw the
        /// title, then draw the arrow last on top.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle rect;
            Brush brush;
            Pen pen;
            Brush brush3;
            Brush brush4;
            base.OnPaintBackground(e);
            Rectangle clientRectangle = base.ClientRectangle;
            // The rectangle is shrunk by one pixel so that the 1-pixel border drawn on the right
            // and bottom edges falls inside the client area and is not cut off.
            clientRectangle.Width--;
            clientRectangle.Height--;
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            Image image = ImageResources.GetBitmap12();
            // The arrow sits flush with the right edge, one pixel down. For example, with Width
            // 300 and a 20×15 image it lands at (280, 1).
            Point arrowLocation = new Point(base.Width, 0);
            arrowLocation.X -= image.Width;
            arrowLocation.Y++;
            Rectangle rectangle2 = new Rectangle(arrowLocation, image.Size);
            // The excluded area is grown one pixel upward, to (280, 0, 20, 16) in that example, so
            // the fill and border leave row 0 under the arrow untouched as well. The two lines
            // after the exclusion put the rectangle back to its original bounds.
            rectangle2.Y--;
            rectangle2.Height++;
            e.Graphics.ExcludeClip(rectangle2);
            rectangle2.Y++;
            rectangle2.Height--;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // A 5-pixel corner radius gives rounded corners unless the panel is under 10 pixels on
            // its shorter side, where CreateShape switches to a capsule.
            GraphicsPath path2 = CreateShape(clientRectangle, 5f);
            using (brush = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillPath(brush, path2);
            }
            using (pen = new Pen(this._borderColor))
            {
                e.Graphics.DrawPath(pen, path2);
            }
            
            // Only the origin (0, 0) of this initial rectangle survives, because the next line
            // replaces its size with the measured size of the title.
            rect = new Rectangle(0, 0, 110, 0x1d);
            rect.Size = Size.Truncate(e.Graphics.MeasureString(this._title, this._captionFont));
            // The measured title gets 10 pixels of extra width and 2 of extra height as padding
            // inside the caption band.
            rect.Width += 10;
            rect.Height += 2;
            // SetClip replaces the earlier arrow exclusion, so the square caption band and the
            // picture are cut to the rounded outline at the top-left corner.
            e.Graphics.SetClip(path2);
            using (brush3 = new SolidBrush(this._captioFillColor))
            {
                e.Graphics.FillRectangle(brush3, rect);
            }
            if (_BackgroundPicture != null)
            {
                // The picture's bottom-right corner is placed 37 pixels in from the right and
                // bottom edges of the client area.
                e.Graphics.DrawImage(_BackgroundPicture, this.ClientRectangle.Right - _BackgroundPicture.Width - 37, this.ClientRectangle.Bottom - _BackgroundPicture.Height - 37);
            }
            e.Graphics.ResetClip();
            StringFormat format = new StringFormat();
            try
            {
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                using (brush4 = new SolidBrush(this._textColor))
                {
                    // Moving the text rectangle up one pixel shifts the centred title slightly
                    // upward within the band.
                    rect.Y--;
                    e.Graphics.DrawString(this._title, this._captionFont, brush4, rect, format);
                }
            }
            finally
            {
                format.Dispose();
            }
            path2.Dispose();
            e.Graphics.DrawImage(image, arrowLocation.X, arrowLocation.Y);
        }

        /// <summary>
        /// Left empty, with no call to base, so handlers attached to the Paint event are not
        /// raised; all visible output comes from OnPaintBackground.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// With a radius of zero or less the result is a plain rectangle. With a radius of at least
        /// half the shorter side the result is a capsule. Otherwise four quarter arcs of diameter
        /// 2r go clockwise from the top-left, and GraphicsPath joins them with straight edges. For
        /// example, a 299×199 rectangle with radius 5 gets 10×10 arcs at (0,0), (289,0), (289,189)
        /// and (0,189).
        /// </summary>
        private GraphicsPath CreateShape(RectangleF rect, float cornerRadius)
        {
            GraphicsPath path;
            float diameter;
            RectangleF rectangleF;
            if (cornerRadius <= 0f)
            {
                path = new GraphicsPath();
                path.AddRectangle(rect);
                path.CloseFigure();
                return path;
            }
            if (cornerRadius >= (Math.Min(rect.Width, rect.Height) / 2.0))
            {
                return CreateShape(rect);
            }
            diameter = cornerRadius * 2f;
            SizeF sizef = new SizeF(diameter, diameter);
            rectangleF = new RectangleF(rect.Location, sizef);
            GraphicsPath roundedPath = new GraphicsPath();
            roundedPath.AddArc(rectangleF, 180f, 90f);
            rectangleF.X = rect.Right - diameter;
            roundedPath.AddArc(rectangleF, 270f, 90f);
            rectangleF.Y = rect.Bottom - diameter;
            roundedPath.AddArc(rectangleF, 0f, 90f);
            rectangleF.X = rect.Left;
            roundedPath.AddArc(rectangleF, 90f, 90f);
            roundedPath.CloseFigure();
            return roundedPath;
        }

        /// <summary>
        /// Builds a capsule whose round ends lie on the longer axis and have a diameter equal to
        /// the shorter side. A square gives a circle, and a zero or negative size gives an empty
        /// path. For example, 100×40 gives half-circle arcs in 40×40 boxes at x=0 and x=60.
        /// </summary>
        private GraphicsPath CreateShape(RectangleF rect)
        {
            float diameter;
            if (((rect.Width <= 0f) || (rect.Height <= 0f)))
            {
                return new GraphicsPath();
            }
            RectangleF rectangleF;
            GraphicsPath path = new GraphicsPath();
            try
            {
                try
                {
                    if (rect.Width > rect.Height)
                    {
                        diameter = rect.Height;
                        SizeF sizef = new SizeF(diameter, diameter);
                        rectangleF = new RectangleF(rect.Location, sizef);
                        path.AddArc(rectangleF, 90f, 180f);
                        rectangleF.X = rect.Right - diameter;
                        path.AddArc(rectangleF, 270f, 180f);
                    }
                    else if (rect.Width < rect.Height)
                    {
                        diameter = rect.Width;
                        SizeF sizef2 = new SizeF(diameter, diameter);
                        rectangleF = new RectangleF(rect.Location, sizef2);
                        path.AddArc(rectangleF, 180f, 180f);
                        rectangleF.Y = rect.Bottom - diameter;
                        path.AddArc(rectangleF, 0f, 180f);
                    }
                    else
                    {
                        path.AddEllipse(rect);
                    }
                }
                catch(Exception)
                {
                    // If adding the arcs throws, the path falls back to an ellipse over the same
                    // rectangle. The finally block closes the figure in every case.
                    path.AddEllipse(rect);
                }
            }
            finally
            {
                path.CloseFigure();
            }
            return path;
        }

        /// <summary>
        /// The default matches the constructor value, so the designer does not serialize this
        /// colour while it is unchanged.
        /// </summary>
        [DefaultValue(typeof(Color), "LightBlue")]
        public System.Drawing.Color TextColor
        {
            get
            {
                return this._textColor;
            }
            set
            {
                this._textColor = value;
                this.Refresh();
            }
        }

        [DefaultValue(typeof(Color), "#580CB3")]
        public System.Drawing.Color BorderColor
        {
            get
            {
                return this._borderColor;
            }
            set
            {
                this._borderColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// The default matches the 0x60, 0x81, 0xB6 colour set in the constructor.
        /// </summary>
        [DefaultValue(typeof(Color), "#6081B6")]
        public System.Drawing.Color CaptioFillColor
        {
            get
            {
                return this._captioFillColor;
            }
            set
            {
                this._captioFillColor = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// A null value is ignored. Otherwise the current font is disposed before the new one is
        /// stored, so a font handed to the panel must not still be in use elsewhere once it is
        /// replaced.
        /// </summary>
        public System.Drawing.Font TitleFont
        {
            get
            {
                return this._captionFont;
            }
            set
            {
                if (value != null)
                {
                    if (this._captionFont != null)
                    {
                        this._captionFont.Dispose();
                    }
                    this._captionFont = value;
                    this.Refresh();
                }
            }
        }

        public System.Drawing.Color ContentColor
        {
            get
            {
                return this._ContentColor;
            }
            set
            {
                this._ContentColor = value;
                this.Refresh();
            }
        }

        public void StartProgress()
        {
        }

        public void StopProgress()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The container created here is the one Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
