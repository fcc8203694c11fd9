/*
 * Draws a fixed-height rounded progress bar that shows the MrNumber label, a status text and a
 * state icon for one background task. The constructor takes the task, its Progress<double>
 * reporter and three status texts from the args. Progress reports store a value and repaint. A
 * continuation on the task records the outcome in _taskResult, restyles the control and raises
 * TaskCompleted. UpdateUIElements picks colours, label and icon from the three states of
 * _taskResult. OnPaint draws them, running a Spinner over the icon area while the result is
 * unknown and drawing a static icon once it is known.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.CommonImages;
using Lorvitor.CommonStyles;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class LorvitorCloudProgressBarControl : UserControl
    {
        private Color _passiveColor;
        private Color _activeColor;
        private Color _borderColor;

        private string _statusLabel;
        private Image _image;

        /// <summary>
        /// Every layout calculation uses this height rather than the requested one, and
        /// SetBoundsCore forces the control's height to it.
        /// </summary>
        private const int ControlHeight = 42;

        private const int BorderWidth = 1;
        private const int CornerRadius = 4;
        private const int MrLabelPadding = 24;
        private const int MinimumLabelPadding = 24;
        private const int MinimumStatusLabelIconPadding = 12;
        private const int ImagePadding = 16;
        private const int ImageWidth = 18;
        private const int ImageHeight = 18;

        /// <summary>
        /// Fraction of the bar to fill, set by progress reports; OnPaint multiplies it by the inner
        /// width.
        /// </summary>
        private double _value;
        private bool _spinning;
        private Spinner _spinner;

        private readonly Progress<double> _progress;
        private readonly string _mrLabel;
        private readonly Task<bool> _progressTask;

        /// <summary>
        /// null while the task runs; false when it faulted, was cancelled or returned false; true
        /// when it returned true. Drives UpdateUIElements and the spinner logic in OnPaint.
        /// </summary>
        private bool? _taskResult;
        private readonly string _runningStatusLabel;
        private readonly string _failedStatusLabel;
        private readonly string _successfulStatusLabel;

        /// <summary>
        /// Raised from the task continuation, so handlers may run on a thread other than the UI
        /// thread.
        /// </summary>
        public EventHandler<Task<bool>> TaskCompleted;

        public LorvitorCloudProgressBarControl(ILorvitorCloudProgressBarArgs args)
        {
            InitializeComponent();
            // UserPaint with double buffering lets OnPaint draw the whole control itself, and
            // ResizeRedraw repaints on every size change so the centred label and right-aligned
            // icon follow the width.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            _mrLabel = args.MrNumber;
            _progress = args.Progress;
            _progressTask = args.ProgressTask;
            _progress.ProgressChanged += OnProgressChanged;

            _runningStatusLabel = args.RunningStatusLabel;
            _failedStatusLabel = args.FailedStatusLabel;
            _successfulStatusLabel = args.SuccessfulStatusLabel;

            // Sets the running-state colours, label and icon before the first paint.
            UpdateLayout();

            // Runs once the task ends in any state. Cancelled and faulted tasks count as failure,
            // and task.Result is read only on the remaining branch, which is reached only when the
            // task ran to completion.
            _progressTask.ContinueWith(task =>
            {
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

                TaskCompleted?.Invoke(this, task);
            });
        }

        /// <summary>
        /// Truncates the status text to the space between the end of the MrNumber label plus its
        /// padding and either the icon or the right edge. Example: a width of 438 with an icon
        /// gives ImageRectangle.X = 438-1-16-18 = 403; with the label at x 25 and 60 pixels wide,
        /// the text gets 403-25-60-24-12 = 282 pixels.
        /// </summary>
        private string StatusLabel
        {
            get
            {
                Size mrLabelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                int statusLabelMaxWidth;
                if (_image == null)
                {
                    statusLabelMaxWidth = Width - BorderWidth - ImagePadding - MrLabelLocation.X - mrLabelSize.Width - MrLabelPadding;
                }
                else
                {
                    statusLabelMaxWidth = ImageRectangle.X - MrLabelLocation.X - mrLabelSize.Width - MrLabelPadding - MinimumStatusLabelIconPadding;
                }
                return _statusLabel.TruncateString(x =>
                    {
                        return TextRenderer.MeasureText(x, LabelFont).Width;
                    }, statusLabelMaxWidth);
            }
        }

        private Font LabelFont => Fonts.Tahoma.Regular.Px12;

        private Point MrLabelLocation
        {
            get
            {
                Size mrLabelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                int height = mrLabelSize.Height;
                // Centres the text vertically in the 42-pixel height, one pixel lower; a text 14
                // pixels high gives y = (42-14)/2+1 = 15.
                int y = (int)((ControlHeight - height) / 2f + 1);
                int x = MinimumLabelPadding + BorderWidth;

                return new Point(x, y);
            }
        }

        /// <summary>
        /// Centres the status text horizontally using its full, untruncated width, but never lets
        /// it start before the end of the MrNumber label plus MrLabelPadding.
        /// </summary>
        private Point StatusLabelLocation
        {
            get
            {
                Size statusLabelSize = TextRenderer.MeasureText(_statusLabel, LabelFont);
                int height = statusLabelSize.Height;
                int x = ((int)Math.Round(Size.Width * 0.5)) - (statusLabelSize.Width / 2);
                int y = (int)((ControlHeight - height) / 2f + 1);

                Size mrLabelSize = TextRenderer.MeasureText(_mrLabel, LabelFont);
                int minimumXPoint = MrLabelLocation.X + mrLabelSize.Width + MrLabelPadding;
                if (x < minimumXPoint)
                {
                    x = minimumXPoint;
                }
                return new Point(x, y);
            }
        }

        private Rectangle ImageRectangle
        {
            get
            {
                // Right-aligns the 18-by-18 icon inside the border and ImagePadding and centres it
                // vertically; a 438-by-42 control gives (403, 12).
                int x = Width - BorderWidth - ImagePadding - ImageWidth;
                int y = (Height - ImageHeight) / 2;
                return new Rectangle(x, y, ImageWidth, ImageHeight);
            }
        }

        private void OnProgressChanged(object sender, double e)
        {
            // Only stores the value and invalidates; the next paint picks it up.
            _value = e;
            Invalidate();
        }
        
        protected override void OnSizeChanged(EventArgs e)
        {
            // A running spinner is a child control, so it has to be moved by hand when the size
            // changes.
            if (_spinner != null)
            {
                _spinner.PictureBox.Location = ImageRectangle.Location;
            }
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Nothing is drawn until the control has a parent, whose background
            // DrawParentBackground paints behind the rounded corners.
            if (Parent == null) return;
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int width = Math.Max(1, (Size.Width - (BorderWidth * 2)));
            int height = Math.Max(1, (ControlHeight - (BorderWidth * 2)));
            // Example: a width of 438 leaves an inner width of 436, so a value of 0.5 fills 218
            // pixels; negative values fill nothing.
            int rangedWidth = Math.Max(0, (int)Math.Round(_value * width));

            using (SolidBrush passiveBrush = new SolidBrush(_passiveColor))
            {
                ButtonRenderer.DrawParentBackground(pe.Graphics, pe.ClipRectangle, this);
                pe.Graphics.FillRoundedRectangle(passiveBrush, 1, 1, width, height, CornerRadius);
            }

            using (SolidBrush activeBrush = new SolidBrush(_activeColor))
            {
                if (rangedWidth > 0)
                {
                    pe.Graphics.FillRoundedRectangle(activeBrush, BorderWidth, BorderWidth, rangedWidth, height, CornerRadius);
                }
            }
            using (Pen penBorder = new Pen(_borderColor, BorderWidth))
            {
                pe.Graphics.DrawRoundedRectangle(penBorder, BorderWidth, BorderWidth, width, height, CornerRadius);
            }

            using (SolidBrush labelBrush = new SolidBrush(Color.Black))
            {
                Point mrLabelLocation = MrLabelLocation;
                pe.Graphics.DrawString(_mrLabel ?? string.Empty, LabelFont, labelBrush, mrLabelLocation.X, mrLabelLocation.Y);
                Point statusLabelLocation = StatusLabelLocation;
                pe.Graphics.DrawString(StatusLabel ?? string.Empty, LabelFont, labelBrush, statusLabelLocation.X, statusLabelLocation.Y);
            }

            // Three paths. With no spinner and no result, a spinner starts and the static icon is
            // skipped. A running spinner with no result keeps spinning. Once the result is known,
            // any spinner is removed and the result icon is drawn.
            if (_image != null)
            {
                if (!_spinning)
                {
                    if (!_taskResult.HasValue)
                    {
                        CreateAndStartSpinner();
                        return;
                    }
                }
                else if (!_taskResult.HasValue)
                {
                    return;
                }
                _spinning = false;
                RemoveAndDisposeOfSpinner();

                pe.Graphics.DrawImage(_image, ImageRectangle);
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Ignores the requested height, including one set by docking, so the bar is always
            // ControlHeight pixels tall.
            base.SetBoundsCore(x, y, width, ControlHeight, specified);
        }

        private void UpdateLayout()
        {
            // Called from the constructor and from the task continuation, which may run off the UI
            // thread.
            this.InvokeIfRequired(() =>
            {
                UpdateUIElements();
                Invalidate();
            });
        }

        private void UpdateUIElements()
        {
            if (!_taskResult.HasValue)
            {
                _passiveColor = Colors.Yellow.FortyPercent;
                _activeColor = Colors.Yellow.SixtyPercent;
                _borderColor = Colors.Yellow.Primary;
                _statusLabel = _runningStatusLabel;
                _image = Images.Spinner_Yellow;
            }
            else if (!_taskResult.Value)
            {
                _passiveColor = Colors.Red.FortyPercent;
                _activeColor = Colors.Red.FortyPercent;
                _borderColor = Colors.Red.Primary;
                _statusLabel = _failedStatusLabel;
                _image = Images.Warning_Red;
            }
            else
            {
                _passiveColor = Colors.Green.FortyPercent;
                _activeColor = Colors.Green.FortyPercent;
                _borderColor = Colors.Green.Primary;
                _statusLabel = _successfulStatusLabel;
                _image = Images.CloudCheck_Green;
            }
        }

        private void CreateAndStartSpinner()
        {
            // The spinner gets its own PictureBox child, sized to hold the rotated icon; _spinning
            // stops later paints from creating another.
            _spinner = new Spinner(_image, ImageRectangle);
            Controls.Add(_spinner.PictureBox);
            _spinner.Start();
            _spinning = true;
        }

        private void RemoveAndDisposeOfSpinner()
        {
            // Removes the picture box only when it is still a child, so this can run when no
            // spinner was ever started, as on a paint after the result is already known.
            if (_spinner?.PictureBox != null && Controls.Contains(_spinner.PictureBox))
            {
                Controls.Remove(_spinner.PictureBox);
            }
            _spinner?.Dispose();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Detaches from the progress reporter, so later reports no longer invalidate this
            // control once its handle is gone.
            if (_progressTask != null)
            {
                _progress.ProgressChanged -= OnProgressChanged;
            }
            base.OnHandleDestroyed(e);
        }
    }
}
