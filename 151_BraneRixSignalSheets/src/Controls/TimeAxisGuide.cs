/*
 * Draws a draggable marker handle above a time axis and keeps it, together with a thin vertical
 * indicator line, aligned with the axis's time marker. Dragging with the left button converts the
 * handle's centre pixel into a time and writes it to the axis. Marker changes coming from the axis
 * are converted back to pixels and move the handle, and the _inUpdate flag stops each path from
 * re-entering the other. The indicator line is a separate control, added to and removed from this
 * control's parent as tracking, hover, the always-visible setting and the playback mode change. A
 * right-click menu adds period markers at the current marker time and schedules one canvas refresh
 * for the next idle moment.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Core;

namespace BraneRix.SignalSheets.Controls
{
    public class TimeAxisGuide : Control
    {
        bool _mouseInside;
        bool _isTracking;
        /// <summary>
        /// Where the mouse sat inside the handle when the left button went down; OnMouseMove
        /// subtracts it so the grabbed point stays under the cursor instead of the handle jumping.
        /// </summary>
        Point _startTrakcPos = Point.Empty;
        readonly ITimeAxis _timeAxis;
        /// <summary>
        /// Set while this control moves the marker itself, so the TimeMarkerChanged callback into
        /// UpdateTimeMarkerPosition returns early instead of placing the handle a second time.
        /// </summary>
        bool _inUpdate;
        readonly IndicatorLineControl _indicatorLineControl;
        ISignalSheet _sheet;
        /// <summary>
        /// True while an Application.Idle handler is subscribed, so several marker additions before
        /// the next idle moment produce a single canvas refresh.
        /// </summary>
        bool _idlePending;
        /// <summary>
        /// Cached from the indicator metadata and re-read in
        /// IndicatorLineMetadataOnPropertyChanged.
        /// </summary>
        bool _lineAlwaysVisible;

        public TimeAxisGuide(ISignalSheet sheet)
        {
            // Only OnPaint draws, double-buffered, and clicks never give the handle focus.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);
            _sheet = sheet;
            _timeAxis = sheet.TimeAxis;
            sheet.PlayBackModeChanged += OnPlayModeChanged;
            _timeAxis.TimeMarkerChanged += OnTimeAxisTimeMarkerChanged;
            // The line gets no parent here; ShowLineIndicator attaches it to this control's
            // parent.
            _indicatorLineControl = new IndicatorLineControl(sheet.IndicatorLineMetadata)
            {
                Width = 3
            };
            _lineAlwaysVisible = sheet.IndicatorLineMetadata.AlwaysVisible;
            sheet.IndicatorLineMetadata.PropertyChanged += IndicatorLineMetadataOnPropertyChanged;
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Opening += ContextMenuStripOpening;
        }

        /// <summary>
        /// Copies width, colour and the always-visible flag from the metadata, then re-decides
        /// visibility; a repaint is forced only when the line is showing.
        /// </summary>
        void IndicatorLineMetadataOnPropertyChanged(object sender, EventArgs e)
        {
            _indicatorLineControl.LineWidth = _sheet.IndicatorLineMetadata.Width;
            _indicatorLineControl.LineColor = _sheet.IndicatorLineMetadata.Color;
            _lineAlwaysVisible = _sheet.IndicatorLineMetadata.AlwaysVisible;
            UpdateLineIndicator();
            if (_indicatorLineControl.Visible)
            {
                _indicatorLineControl.Refresh();
            }
        }

        /// <summary>
        /// Detaches the playback handler and drops the sheet reference; any exception is swallowed
        /// so closing carries on.
        /// </summary>
        internal void SheetClosing()
        {
            try
            {
                if (null != _sheet)
                {
                    _sheet.PlayBackModeChanged -= OnPlayModeChanged;
                    _sheet = null;
                }
            }
            catch
            {
                // ignored
            }
        }

        void OnPlayModeChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(() =>
            {
                UpdateLineIndicator();
            });
        }
        
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (null != Parent)
            {
                // Subscribes once for every new parent this control receives.
                Parent.SizeChanged += OnParentSizeChanged;
            }
        }

        /// <summary>
        /// Stretches the line to the parent's new height and re-clamps the handle, because the
        /// right-hand limit depends on Parent.Width.
        /// </summary>
        void OnParentSizeChanged(object sender, EventArgs e)
        {
            if (null != _indicatorLineControl.Parent)
            {
                _indicatorLineControl.Height = Parent.Height;
            }
            UpdateTimeMarkerPosition();
        }

        void OnTimeAxisTimeMarkerChanged(object sender, EventArgs e)
        {
            UpdateTimeMarkerPosition();
        }

        /// <summary>
        /// Left empty so no background is erased; all drawing happens in OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            
        }

        /// <summary>
        /// Example: marker at pixel 100 and Width 20 puts the handle at X 90, clamped between -10
        /// and Parent.Width - 6; a 3-pixel line then goes at 90 + 10 - 1 = 99, centred under the
        /// handle.
        /// </summary>
        public void UpdateTimeMarkerPosition()
        {
            if (null == Parent)
            {
                return;
            }

            // Set by OnMouseMove while it writes TimeMarker, so the axis event it raises does not
            // move the handle again.
            if (_inUpdate)
            {
                return;
            }
            _inUpdate = true;

            int x = _timeAxis.TimeSpanToPixels(_timeAxis.TimeMarker);
            Point pt = new Point(x - Width / 2, Location.Y);
            pt.X = Math.Max(-Width / 2, pt.X);
            pt.X = Math.Min(Parent.Width - 6, pt.X);
            Location = pt;
            _indicatorLineControl.Location = new Point(pt.X + Width / 2 - _indicatorLineControl.Width / 2, _indicatorLineControl.Location.Y);

            _inUpdate = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rc = ClientRectangle;
            e.Graphics.FillRectangle(Brushes.Transparent, rc);
            // A baseline 4 pixels above the bottom edge, then the marker image at the top-left,
            // using the highlighted image while the mouse is inside.
            e.Graphics.DrawLine(Pens.DarkGray, 0, rc.Bottom - 4, rc.Width, rc.Bottom - 4);
            e.Graphics.DrawImage(_mouseInside ? Images.TimeMarkerHighlight : Images.TimeMarker, Point.Empty);
        }

        /// <summary>
        /// Rebuilt on every opening with two items per dynamic period group, From then To; each Tag
        /// holds the PeriodMarkerInfo that OnAddMarkerPeriod reads back.
        /// </summary>
        private void ContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip.Items.Clear();
            foreach (NamedPeriodTemplateGroup templateGroup in _sheet.Workspace.Periods.DynamicPeriods.Groups)
            {
                ToolStripMenuItem miFrom = new ToolStripMenuItem(templateGroup.FromInfo.Label) { Tag = templateGroup.FromInfo };
                miFrom.Click += OnAddMarkerPeriod;
                ContextMenuStrip.Items.Add(miFrom);

                ToolStripMenuItem miTo = new ToolStripMenuItem(templateGroup.ToInfo.Label) { Tag = templateGroup.ToInfo };
                miTo.Click += OnAddMarkerPeriod;
                ContextMenuStrip.Items.Add(miTo);
            }
        }

        private void OnAddMarkerPeriod(object sender, EventArgs e)
        {
            PeriodMarkerInfo pmi = ((ToolStripMenuItem)sender).Tag as PeriodMarkerInfo;
            // The marker is placed at the axis Low plus the current TimeMarker value.
            _sheet.Workspace.Periods.AddPeriodMarker(pmi.MarkerType, (_sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker));

            if (!_idlePending)
            {
                _idlePending = true;
                Application.Idle += Application_Idle;
            }
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            _idlePending = false;
            // Unsubscribes first so the refresh runs once per scheduled idle.
            Application.Idle -= Application_Idle;
            ((SignalCanvas)(object)_sheet.SignalCanvas).Container.Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Tracking, and with it capture and the line's visibility, starts on any left press.
            IsTracking = true;
            if (_sheet.PlayBackMode != PlayBackMode.PlayFromStart || _sheet.PlayBackMode != PlayBackMode.PlayFromTimeMarker)
            {
                _startTrakcPos = new Point(e.X, e.Y);
                Capture = true;
            }

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clearing IsTracking also releases capture through the setter.
            IsTracking = false;
            Capture = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                IsTracking = false;
            }
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            // Tracking ends whenever capture is lost; when the setter itself released it, the
            // setter's equality check stops the re-entry.
            if (!Capture)
            {
                IsTracking = false;
            }
        }

        bool IsTracking
        {
            set
            {
                // Skipping unchanged values keeps Capture and OnMouseCaptureChanged from calling
                // back into this setter in a loop.
                if (_isTracking == value)
                {
                    return;
                }
                _isTracking = value;
                Capture = _isTracking;
                UpdateLineIndicator();
            }
        }

        public void UpdateLineIndicator()
        {
            this.InvokeIfRequired(() =>
            {
                // The line shows if any one of four holds: the always-visible setting, an active
                // drag, hover, or a playback mode other than Off.
                if (_lineAlwaysVisible || _isTracking || _mouseInside 
                    || _sheet.PlayBackMode != PlayBackMode.Off)
                {
                    ShowLineIndicator();
                }
                else
                {
                    ClearLineIndicator();
                }
            });
        }

        void ShowLineIndicator()
        {
            // Does nothing without a parent or when the line is already attached, so repeated
            // calls are harmless.
            if (null == Parent || null != _indicatorLineControl.Parent)
            {
                return;
            }
            _indicatorLineControl.Parent = Parent;
            _indicatorLineControl.Height = Parent.Height;
            _indicatorLineControl.Location = new Point(
                Location.X + Width / 2 - _indicatorLineControl.Width / 2, 
                Bottom - 2);
            Visible = true;

            _indicatorLineControl.Visible = true;
            _indicatorLineControl.BringToFront();
            _indicatorLineControl.Refresh();
        }

        void ClearLineIndicator()
        {
            if (null == Parent)
            {
                return;
            }

            // Detaching the line from the parent is what hides it; focus then returns to the
            // parent.
            _indicatorLineControl.Parent = null;
            Parent.Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Dragging is ignored while the axis keeps the marker locked to its end.
            if (_isTracking && !_timeAxis.LockTimeMarkerToEnd)
            {
                // Converts the mouse point to parent coordinates; subtracting the grab offset
                // gives the handle's new left edge, clamped as in UpdateTimeMarkerPosition.
                Point screen = new Point(e.X + Location.X, e.Y + Location.Y);
                Point pt = new Point(screen.X - _startTrakcPos.X, Location.Y);
                pt.X = Math.Max(- Width/2, pt.X);
                pt.X = Math.Min(Parent.Width - 6, pt.X);
                _inUpdate = true;
                // The handle's centre pixel becomes the new marker time.
                _timeAxis.TimeMarker = _timeAxis.PixelToTimeSpan(pt.X + Width / 2);
                _inUpdate = false;
                Location = pt;
                _indicatorLineControl.Location = new Point(pt.X + Width / 2, _indicatorLineControl.Location.Y);
                // Repaints this control and the parent at once so the handle follows the mouse
                // without lag.
                Update();
                Parent.Update();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Cursor = Cursors.Arrow;
            _mouseInside = true;
            // Hovering alone is enough to show the line.
            UpdateLineIndicator();
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseInside = false;
            UpdateLineIndicator();
            Invalidate();
        }
    }
}
