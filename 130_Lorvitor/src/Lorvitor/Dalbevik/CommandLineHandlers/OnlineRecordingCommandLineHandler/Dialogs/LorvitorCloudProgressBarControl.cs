/*
 * Draws an upload progress bar as a fixed-height user control: a rounded bar filled in proportion
 * to reported progress, a medical-record label on the left, a status text centred and truncated to
 * fit, and a status icon on the right. Progress reports arrive through a Progress<double> and only
 * store the fraction and repaint. The task's continuation stores its outcome in _taskResult and
 * calls UpdateLayout, which picks colours, text and image for one of three states: pending, failed
 * or succeeded. While the outcome is pending, OnPaint hosts a Spinner child that rotates the icon.
 * Once the outcome is known, it removes the spinner and draws the final icon itself.
 */
#nullable enable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms;
using TextRenderer = System.Windows.Forms.TextRenderer;

namespace Lorvitor.Dalbevik.CommandLineHandlers.OnlineRecordingCommandLineHandler.Dialogs
{
    public class LorvitorCloudProgressBarControl : UserControl
    {
        /// <summary>
        /// SetBoundsCore forces every height to this value, and the bar height (42 - 2 = 40) and
        /// the vertical centring of both labels derive from it.
        /// </summary>
        private const int ControlHeight = 42;
        private const int BorderWidth = 1;
        private const int CornerRadius = 4;
        private const int MrLabelPadding = 24;
        /// <summary>
        /// Minimum horizontal gap kept between the end of the medical-record label and the status
        /// text.
        /// </summary>
        private const int MinimumLabelPadding = 24;
        private const int MinimumStatusLabelIconPadding = 12;
        private const int ImagePadding = 16;
        private const int ImageWidth = 18;
        private const int ImageHeight = 18;

        private Color _passiveColor;
        private Color _activeColor;
        private Color _borderColor;

        /// <summary>
        /// Full, untruncated status text set by UpdateUIElements; the StatusLabel property returns
        /// the version shortened to fit.
        /// </summary>
        private string _statusLabel;
        private Image? _image;
        private Progress<double> _progress;
        /// <summary>
        /// Progress fraction multiplied by the bar width in OnPaint; a negative value gives no fill
        /// because of Math.Max.
        /// </summary>
        private double _value;
        /// <summary>
        /// True from CreateAndStartSpinner until the first paint that sees a non-null _taskResult.
        /// </summary>
        private bool _spinning;
        private Spinner _spinner;

        private readonly string _mrLabel;
        private readonly string _serverPath;

        private Task<bool>? _progressTask;
        /// <summary>
        /// Null means pending; false covers a cancelled or faulted task as well as a task that
        /// returned false; true means success.
        /// </summary>
        private bool? _taskResult;
        /// <summary>
        /// Raised from the task continuation with the original task, so handlers can inspect its
        /// fault or result.
        /// </summary>
        public EventHandler<Task<bool>>? TaskCompleted;
        private IContainer? components;

        public LorvitorCloudProgressBarControl(string medicalRecord, string serverPath, Task<bool> progressTask, Progress<double> progress)
        {
            InitializeComponent();
            
            // UserPaint with double buffering routes all drawing through OnPaint; ResizeRedraw
            // matters because the label and icon positions depend on Width.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            _mrLabel = medicalRecord;
            _serverPath = serverPath;
            _progress = progress;
            // Progress<T> raises ProgressChanged on the synchronization context captured when it
            // was constructed, not on the thread that reports.
            _progress.ProgressChanged += OnProgressChanged;
            _progressTask = progressTask;
            // Sets the yellow pending state before the first paint, while _taskResult is still
            // null.
            UpdateLayout();
            // The continuation may run off the UI thread; UpdateLayout marshals the redraw.
            // A task that ends before a handler is attached raises TaskCompleted to no one.
            _progressTask.ContinueWith(task =>
            {
                // Cancellation and fault are checked first, so task.Result is read only on a
                // successful run and cannot throw the task's exception here.
                if (task.IsCanceled || task.IsFaulted)
                {
                    _taskResult = false;
                    UpdateLayout();
                }
                else if (task.IsCompleted)
                {
                    _taskResult = task.Result;
                    UpdateLayout();
                }
                // Raised for every outcome, after _taskResult has been assigned.
                TaskCompleted?.Invoke(this, task);
            });
        }

        private string? StatusLabel
        {
            get
            {
                // Width budget with an icon, for Width 400 and a 60 px medical-record label:
                // ImageRectangle.X is 365 and the label starts at 25, so 365 - 25 - 60 - 24 - 12 =
                // 244 px remain for status text.
                var labelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                var maxStatusLabelWidth = _image == null
                    ? Width - BorderWidth - ImagePadding - MrLabelLocation.X - labelSize.Width - MinimumLabelPadding
                    // when having an image, we know where exactly the image starts and we should take that into consideration
                    : ImageRectangle.X - MrLabelLocation.X - labelSize.Width - MinimumLabelPadding - MinimumStatusLabelIconPadding;

                // The budget and a measuring function are passed to TruncateString;
                // StatusLabelLocation centres on the width of the full _statusLabel, not this
                // result.
                return _statusLabel.TruncateString(x => TextRenderer.MeasureText(x, LabelFont).Width, maxStatusLabelWidth);
            }
        }

        private Font LabelFont => Fonts.Tahoma.Regular.Px12;

        private Point MrLabelLocation
        {
            get
            {
                var labelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                // x holds the label height. With a height of 14, y = (42 - 14) / 2 + 1 = 15, while
                // x0 stays fixed at 25.
                var x = labelSize.Height;
                var x0 = MrLabelPadding + 1;
                var y = (int)((ControlHeight - x) / 2.0f + 1);
                return new Point(x0, y);
            }
        }

        private Point StatusLabelLocation
        {
            get
            {
                var labelSize = TextRenderer.MeasureText(_statusLabel, LabelFont);
                var x = labelSize.Height;
                // Centres the status text, then pushes it right to clear the medical-record label.
                // Example: Width 400 and text width 200 give x0 = 100; a 60 px medical-record
                // label gives 25 + 60 + 24 = 109, so x0 becomes 109.
                var x0 = (int)Math.Round(0.5 * this.Size.Width) - labelSize.Width/2;
                var y = (int)((ControlHeight - x) / 2.0f + 1);
                var mrLabelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                var mrLabelX = MrLabelLocation.X + mrLabelSize.Width + MinimumLabelPadding;
                if (x0 < mrLabelX)
                {
                    x0 = mrLabelX;
                }
                return new Point(x0, y);
            }
        }

        private Rectangle ImageRectangle
        {
            get
            {
                // Right-aligned inside the border: Width 400 gives x = 400 - 1 - 16 - 18 = 365,
                // and height 42 gives y = 12.
                var x = Width - BorderWidth - ImagePadding - ImageWidth;
                var y = (Height - ImageHeight) / 2;
                return new Rectangle(x, y, ImageWidth, ImageHeight);
            }
        }

        /// <summary>
        /// Only stores the value and repaints; colours, text and image change only through
        /// UpdateLayout.
        /// </summary>
        private void OnProgressChanged(object sender, double e)
        {
            _value = e;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Nothing is drawn without a parent, because the background below is copied from the
            // parent.
            if (Parent == null) return;

            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Bar inset by the border on each side: Width 400 gives 398 x 40, and _value 0.5 fills
            // round(0.5 * 398) = 199 px.
            var progressBarWidth = Math.Max(BorderWidth, this.Size.Width - 2 * BorderWidth);
            var progressBarHeight = Math.Max(CornerRadius, ControlHeight - 2 * BorderWidth);
            var usedWidth = Math.Max(0, (int)(Math.Round(_value * progressBarWidth)));

            using (var passiveBrush = new SolidBrush(_passiveColor))
            {
                // The parent background goes down first so the areas outside the rounded corners
                // show the parent rather than a default fill.
                ButtonRenderer.DrawParentBackground(pe.Graphics, pe.ClipRectangle, this);
                pe.Graphics.FillRoundedRectangle(passiveBrush, BorderWidth, BorderWidth, progressBarWidth, progressBarHeight, CornerRadius);
            }

            using (var activeBrush = new SolidBrush(_activeColor))
            {
                // Zero progress draws no active fill at all.
                if (usedWidth > 0)
                {
                    pe.Graphics.FillRoundedRectangle(activeBrush, BorderWidth, BorderWidth, usedWidth, progressBarHeight, CornerRadius);
                }
            }

            using (var borderPen = new Pen(_borderColor, BorderWidth))
            {
                pe.Graphics.DrawRoundedRectangle(borderPen, BorderWidth, BorderWidth, progressBarWidth, progressBarHeight, CornerRadius);
            }
            
            using(var blackBrush = new SolidBrush(Color.Black))
            {
                var mrLabelLocation = MrLabelLocation;
                pe.Graphics.DrawString(_mrLabel ?? "", LabelFont, blackBrush,
                    mrLabelLocation.X, mrLabelLocation.Y);

                var statusLabelLocation = StatusLabelLocation;
                pe.Graphics.DrawString(StatusLabel ?? "", LabelFont, blackBrush,
                    statusLabelLocation.X, statusLabelLocation.Y);
            }

            if (_image == null) return;
            
            // Not spinning and pending starts the spinner and returns; spinning and still pending
            // returns; any known outcome falls through to stop the spinner and draw the final
            // icon.
            if (!_spinning)
            {
                if (_taskResult == null)
                {
                    CreateAndStartSpinner();
                    return;
                }
            }
            else if (_taskResult == null)
            {
                return;
            }

            _spinning = false;
            // Also runs when no spinner was ever created, because the helper uses null-conditional
            // access.
            RemoveAndDisposeOfSpinner();

            // The result icon takes the rectangle the spinner was centred on.
            pe.Graphics.DrawImage(_image, ImageRectangle);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Width and position come from the caller; the height always becomes ControlHeight,
            // including the 31 set in InitializeComponent.
            base.SetBoundsCore(x, y, width, ControlHeight, specified);
        }

        private void UpdateLayout()
        {
            // State fields and the repaint are updated together, so OnPaint always sees matching
            // colours, text and image.
            this.InvokeIfRequired(() =>
            {
                UpdateUIElements();
                Invalidate();
            });
        }

        private void UpdateUIElements()
        {
            // Example: a task that returns false skips this branch and takes the red branch below.
            if (_taskResult == null)
            {
                _passiveColor = Colors.Yellow.FortyPercent;
                _activeColor = Colors.Yellow.SixtyPercent;
                _borderColor = Colors.Yellow.Primary;
                _statusLabel = string.Format(Strings.UploadingRecordingToServer, _serverPath);
                _image = Images.Spinner_Yellow;
                return;
            }
            
            // Only false can reach this point, because null has already returned.
            if (_taskResult != true)
            {
                _passiveColor = Colors.Red.FortyPercent;
                // Active and passive colours are the same here and in the success branch, so the
                // fill level no longer shows once the task has finished.
                _activeColor = Colors.Red.FortyPercent;
                _borderColor = Colors.Red.Primary;
                _statusLabel = string.Format(Strings.UploadToServerFailed, _serverPath);
                _image = Images.Warning_Red;
                return;
            }
            
            _passiveColor = Colors.Green.FortyPercent;
            _activeColor = Colors.Green.FortyPercent;
            _borderColor = Colors.Green.Primary;
            _statusLabel = Strings.UploadSuccessful;
            _image = Images.CloudCheck_Green;
        }

        private void CreateAndStartSpinner()
        {
            // Built from the current _image, the pending spinner icon, and positioned on
            // ImageRectangle; its PictureBox is added as a child so it draws over the painted
            // control.
            _spinner = new Spinner(_image, ImageRectangle);
            Controls.Add(_spinner.PictureBox);
            _spinner.Start();
            _spinning = true;
        }

        private void RemoveAndDisposeOfSpinner()
        {
            // Removes the PictureBox only if it is still a child; disposing the spinner stops its
            // timer.
            if (_spinner?.PictureBox != null && Controls.Contains(_spinner.PictureBox)) Controls.Remove(_spinner.PictureBox);
            _spinner?.Dispose();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Unsubscribes so that later progress reports no longer invalidate this control after
            // its handle is gone.
            if (_progressTask != null)
            {
                _progress.ProgressChanged -= OnProgressChanged;
            }
            base.OnHandleDestroyed(e);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the spinner's timer so no ticks arrive after disposal.
                RemoveAndDisposeOfSpinner();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "LorvitorCloudProgressBarControl";
            this.Size = new Size(249, 31);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Rotates an image inside its own PictureBox: a System.Windows.Forms timer ticks every 10 ms
    /// on the UI thread and adds 5 degrees per tick, so one full turn takes 72 ticks.
    /// </summary>
    internal class Spinner : IDisposable
    {
        private Timer _timer;
        private int rotationAngle = 0;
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
            
            // A canvas size is computed that takes into account rotation. i.e. the picture box must be big enough to be able to rotate the original picture
            var diagonal = Math.Sqrt(Math.Pow(image.Width, 2) + Math.Pow(image.Height, 2));
            
            canvasSize = (int)Math.Ceiling(diagonal);
            PictureBox.Size = new Size(canvasSize, canvasSize);
            
            // since the picture box is larger then the image, we need to compensate for that otherwise the image will appear to be floating away as it rotates.
            var imageX = imageRectangle.X - (diagonal - image.Width) / 2;
            // Shifts the box up and left by half the extra size. Example: an icon at X 365 gives
            // 365 - (25.46 - 18) / 2 = 361.27, truncated to 361.
            var imageY = imageRectangle.Y - (diagonal - image.Height) / 2;
            PictureBox.Location = new Point((int)imageX, (int)imageY);
            
            _timer = new Timer();
            _timer.Interval = 10;
            _timer.Tick += TimerOnTick;
        }

        public void Start()
        {
            // No image shows in the box until the first tick.
            _timer.Start();
        }

        private void TimerOnTick(object sender, EventArgs e)
        {
            rotationAngle += Rotation;
            // Each tick allocates a new bitmap; the previous one is disposed once replaced.
            var previousImage = PictureBox.Image;
            PictureBox.Image = RotateImage(_image, rotationAngle);
            previousImage?.Dispose();
        }

        private Image RotateImage(Image image, float angle)
        {
            // Rotates about the canvas centre by translating to the centre, rotating and
            // translating back, then draws the image centred; the caller owns the returned bitmap,
            // and using disposes only the Graphics.
            var rotatedImage = new Bitmap(canvasSize, canvasSize);
            using (var g = Graphics.FromImage(rotatedImage))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(((float) canvasSize) / 2, ((float) canvasSize) / 2);
                g.RotateTransform(angle);
                g.TranslateTransform(-((float) canvasSize) / 2, -((float) canvasSize) / 2);
                g.DrawImage(image, (canvasSize - image.Width) / 2, (canvasSize - image.Height) / 2);
                return rotatedImage;
            }
        }

        public void Dispose()
        {
            // Stopped before unsubscribing so no tick fires into a disposed spinner.
            _timer.Stop();
            _timer.Tick -= TimerOnTick;
            _timer.Dispose();
        }
    }
}
