/*
 * Animates an image by rotating it inside a PictureBox that the owner adds as a child control. The
 * constructor sizes the box to the image's diagonal and shifts it so the rotated image stays
 * centred on the given rectangle. Start begins a WinForms timer, and each tick renders a new
 * rotated bitmap and disposes the previous one. Dispose stops and detaches the timer but does not
 * touch the PictureBox.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    internal class Spinner : IDisposable
    {
        private Timer _timer;
        private int rotationAngle;
        private const int Rotation = 5;
        private Image _image;
        private int canvasSize;

        public PictureBox PictureBox;

        public Spinner(Image image, Rectangle imageRectangle)
        {
            _image = image;

            PictureBox = new PictureBox();
            PictureBox.Name = "SpinnerBox";
            PictureBox.Size = imageRectangle.Size;
            PictureBox.Location = imageRectangle.Location;
            PictureBox.BorderStyle = BorderStyle.None;
            PictureBox.BackColor = Color.Transparent;

            // The square canvas must fit the image's diagonal so no corner is clipped at any
            // angle; an 18-by-18 image gives 25.46, rounded up to 26.
            double diagonalRadius = Math.Sqrt(Math.Pow(image.Width, 2) + Math.Pow(image.Height, 2));
            canvasSize = (int)Math.Ceiling(diagonalRadius);

            PictureBox.Size = new Size(canvasSize, canvasSize);

            // Moves the box up and left by half the extra size so the image's centre stays put;
            // for an 18-pixel image at x 403 that is 403-3.73, truncated to 399.
            double spinnerCanvasX = imageRectangle.X - ((diagonalRadius - image.Width) / 2);
            double spinnerCanvasY = imageRectangle.Y - ((diagonalRadius - image.Height) / 2);
            PictureBox.Location = new Point((int)spinnerCanvasX, (int)spinnerCanvasY);

            _timer = new Timer();
            // At 5 degrees per tick, a full turn takes 72 ticks, about 0.72 seconds at the nominal
            // 10 ms interval.
            _timer.Interval = 10;
            _timer.Tick += TimerOnTick;
        }

        public void Start()
        {
            _timer.Start();
        }

        private void TimerOnTick(object sender, EventArgs e)
        {
            rotationAngle += Rotation;
            var previousImage = PictureBox.Image;
            PictureBox.Image = RotateImage(_image, rotationAngle);
            // The old bitmap is disposed only after the new one is assigned, so the box is never
            // left showing a disposed image.
            previousImage?.Dispose();
        }

        private Image RotateImage(Image image, float angle)
        {
            var bmp = new Bitmap(canvasSize, canvasSize);
            using (var g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Rotates about the canvas centre, then draws the image centred on the canvas.
                g.TranslateTransform(canvasSize / 2f, canvasSize / 2f);
                g.RotateTransform(angle);
                g.TranslateTransform(-(float)canvasSize / 2, -(float)canvasSize / 2);
                g.DrawImage(image, (canvasSize - image.Width) / 2, (canvasSize - image.Height) / 2);
            }
            return bmp;
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Tick -= TimerOnTick;
            _timer.Dispose();
        }
    }
}
