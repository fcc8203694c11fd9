/*
 * Shows one frequency-resolved signal as a view on the signal sheet. On each draw it picks between
 * a spectrogram image and small per-epoch 2D plots, depending on how many pixels each epoch gets.
 * In spectrogram mode the picture comes from a bitmap cache that colors values through the current
 * color map. In 2D mode each epoch column gets either colored bars per power band, when the signal
 * carries band descriptions, or a filled spectrum line. Range changes go through SetAxisMinMax,
 * which keeps the value axis, the color map and the cache in step. Scaling, context-menu commands,
 * clipboard export and axis lines (2D mode only) sit on top of the base view.
 */
using Lorvitor.ApplicationModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Data.ValueObjects.CompositeValueObjects;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;

namespace BraneRix.SignalSheets.Core
{
    public class Signal3DView : SignalView, ISignal3DView
    {
        /// <summary>
        /// Height in pixels of the strip under the 2D baseline that holds the horizontal frequency
        /// axis. UpdateValueAxisHeight takes it off the value axis height outside spectrogram mode.
        /// </summary>
        private const int _valueAxisHeight = 14;
        private static readonly Font _valueFont = new Font("Tahoma", 8.0f, FontStyle.Regular);

        private bool _isDisposed;
        /// <summary>
        /// Non-null only when the signal itself implements IPowerbandDescriptions. It switches 2D
        /// drawing to bars, spectrogram drawing to a 0–100 axis, and changes the label and the
        /// copied text header.
        /// </summary>
        private readonly IPowerbandDescriptions _descriptions;
        /// <summary>
        /// When set, Draw clips each trace to the view bounds widened by one pixel.
        /// </summary>
        private bool _clipTrace = true;
        // Fields
        private readonly ValueAxis _zAxis;
        /// <summary>
        /// Horizontal frequency axis drawn under each 2D epoch plot. Its range is copied from the z
        /// axis every time an epoch is drawn.
        /// </summary>
        private readonly ValueAxis _xAxis;
        private readonly bool _suspendAxisUpdate;
        /// <summary>
        /// Time covered by one sample (one epoch) of the signal. The constructor replaces the 30 s
        /// default with the first session's sample period. IsSpectrogramMode divides the visible
        /// window by it.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Maps values to colors for the spectrogram bitmaps. Its MinValue and MaxValue follow the
        /// value axis through SetAxisMinMax.
        /// </summary>
        private ColorMap _colorMap = ColorMap.Burnout();
        /// <summary>
        /// Highest frequency the view can show. The z axis and the x axis are both bounded to
        /// 0…this value, and bin positions are scaled against it. It stays 1.0 when the signal has
        /// no sessions or is not a source signal.
        /// </summary>
        private readonly double _bandwidth = 1.0;

        /// <summary>
        /// Produces and keeps spectrogram bitmaps for time ranges. It is cleared whenever the value
        /// range or the axis changes, because the stored colors depend on that range.
        /// </summary>
        private readonly BitmapCache _bitmapCache;
        /// <summary>
        /// Mode seen at the previous draw. Comparing it with the current mode sets _updateAxis when
        /// the view switches between spectrogram and 2D plotting.
        /// </summary>
        private bool _oldMode;
        private string _zAxisUnit = Strings.Hz;
        /// <summary>
        /// True for the draw in which the mode switched. Draw2DBars reads it to restore the saved
        /// value range, and Draw3DSignal reads it to replace that range with 0–100.
        /// </summary>
        private bool _updateAxis;
        private readonly bool _fillPlot;
        /// <summary>
        /// Index of the chosen color map. The Colormap setter maps 1–5 to specific maps and any
        /// other value to Burnout.
        /// </summary>
        private int _colorMapIndex;

        private bool _showMajorGridLines = true;
        private bool _drawTimeAxis;
        private bool _drawBorder;
        /// <summary>
        /// Value range saved by Draw3DSignal before it forces 0–100 in band mode. Draw2DBars puts
        /// it back and then resets both fields to zero.
        /// </summary>
        private double _oldMaxValue;
        private double _oldMinValue;

        /// <summary>
        /// The base gets null for its third argument. The view starts at 40 px high with its label
        /// taken from the signal info.
        /// </summary>
        public Signal3DView(ISignal signal, ITimeAxis timeAxis, BitmapFetcher fetcher) : base(signal, timeAxis, null)
        {
            SignalColor = Color.Blue;
            // z axis
            _zAxis = new ValueAxis();
            // The starting value range is 0…0.0002, with the minimum pinned at 0. The color map
            // below gets the same range so that the first bitmaps match the axis.
            ValueAxis.SetLowHigh(0.0, 0.0002);
            ValueAxis.Min = 0.0;
            _colorMap.MinValue = 0.0;
            _colorMap.MaxValue = 0.0002;
            // The cache receives the value axis itself, a color table built by
            // CreateColorMap(256), the signal and the shared fetcher. Dispose later removes this
            // view's entries from that fetcher.
            _bitmapCache = new BitmapCache(this, ValueAxis, _colorMap.CreateColorMap(256), signal, fetcher);
            _fillPlot = true;

            _descriptions = signal as IPowerbandDescriptions;

            // frequency
            if (signal.Sessions.Count > 0)
            {
                // One epoch lasts one sample period of the first session. For example, a sampling
                // rate of 0.5 gives an epoch of 2 s.
                _epochDuration = TimeSpan.FromSeconds(1.0 / signal.Sessions[0].SamplingRate);
                if (signal is ISourceSignal)
                {
                    // The bandwidth is half the sampling rate of the first session of the first
                    // source, so a 256 Hz source gives 128. This assumes a source signal has at
                    // least one source with at least one session.
                    _bandwidth = ((ISourceSignal)signal).Sources[0].Sessions[0].SamplingRate / 2.0;
                }
            }
            // The z axis opens on 0 to at most 25. With a 128 bandwidth it shows 0–25, and with a
            // bandwidth of 10 it shows 0–10. Max then caps later moves at the bandwidth.
            _zAxis.SetLowHigh(0.0, Math.Min(25.0, _bandwidth));
            _zAxis.Max = _bandwidth;
            _zAxis.Min = 0.0;

            _zAxis.AxisChanged += (a, b) =>
                {
                    if (!_suspendAxisUpdate)
                        StudyCanvas.NotifyValueAxisChanged();
                };
            // Any change to the value axis throws away cached bitmaps, since their colors were
            // computed for the old range. The canvas is then told so it can refresh labels and
            // axes.
            ValueAxis.AxisChanged += (a, b) =>
                {
                    ClearCache();
                    if (!_suspendAxisUpdate)
                        StudyCanvas.NotifyValueAxisChanged();
                };

            // The x axis uses a smaller font and spans the full 0…bandwidth range. Each 2D draw
            // later narrows it to the z axis range.
            _xAxis = new ValueAxis();
            _xAxis.MajorFont = new Font("Verdana", 6.0f, FontStyle.Regular);
            _xAxis.Orientation = ValueAxis.AxisOrientation.Bottom;
            _xAxis.Min = 0.0;
            _xAxis.Max = _bandwidth;
            _xAxis.SetLowHigh(0.0, _bandwidth);

            Label = signal.Info.Label;
            Height = 40;
        }

        public override void Dispose()
        {
            // The flag is set before base disposal so that IsDisposed already reports true to
            // anything that runs during the teardown.
            _isDisposed = true;
            base.Dispose();
            _bitmapCache.Fetcher.RemoveViewEntries(this);
            _zAxis.Dispose();
            _xAxis.Dispose();
        }

        protected override void ClearCache()
        {
            _bitmapCache?.Clear();
        }

        public override bool IsGroupable => true;

        public bool CanCopy => false;

        public double GetImpetanceValue(DateTime time) => -1;

        public override void EditProperties()
        {
            // The change action is added inside the transaction before the dialog opens. Recording
            // is paused while the dialog runs and resumed before the transaction ends. OK commits
            // the transaction, and any other dialog result cancels it.
            ActionManager.BeginTransaction(Strings.SignalProperties);
            ActionManager.Add(new ChangeSignalPropertiesAction(this));
            ActionManager.SuspendRecording();
            bool res = SignalSheet.Workspace.Dialogs.Show(DialogID.SignalProperties, this) == DialogResult.OK;
            ActionManager.ResumeRecording();
            if (res)
            {
                ActionManager.EndTransaction();
            }
            else
            {
                ActionManager.CancelTranscation();
            }
        }

        /// <summary>
        /// This is the single path for changing the value range. When the axis is locked it does
        /// nothing. Otherwise it acts only if either end moves by more than 1e-15, and then it
        /// moves the color map and the axis together and drops the cached bitmaps.
        /// </summary>
        private void SetAxisMinMax(double low, double high)
        {
            if (!ValueAxis.LockAxis)
            {
                double deltaLow = Math.Abs(low - ValueAxis.Low);
                double deltaHigh = Math.Abs(high - ValueAxis.High);
                if (deltaLow > 1e-15 || deltaHigh > 1e-15)
                {
                    _colorMap.MinValue = low;
                    _colorMap.MaxValue = high;
                    ValueAxis.SetLowHigh(low, high);
                    ClearCache();
                }
            }
        }

        /// <summary>
        /// Chooses spectrogram drawing when each epoch would get fewer than 40 pixels. Example: a
        /// 30 s window with 1 s epochs gives 30 epochs. At 900 px wide that is 30 px per epoch, so
        /// spectrogram mode is used. At 1500 px wide it is 50 px per epoch, so 2D plots are used.
        /// </summary>
        private bool IsSpectrogramMode
        {
            get
            {
                var epochs = TimeAxis.WindowSpan.TotalSeconds / _epochDuration.TotalSeconds;
                // Because the result depends on the current width and time window, it can change
                // between any two draws. Callers read it again each time instead of storing it.
                return Bounds.Width / epochs < 40;
            }
        }

        public void AutoCenter()
        {
        }

        public override void AutoCenterValueAxis()
        {
        }

        void ISignalView.SetAxisLowHigh(double low, double high)
        {
            // The scale action is added before Scale changes the axis, so it is created while the
            // old range is still in place.
            var action = new ScaleSignalAction(this);
            SignalSheet.Workspace.ActionManager.Add(action);
            Scale(low, high);
        }

        /// <summary>
        /// Sets the range, then invalidates pixel bounds so cached pixel positions are recomputed,
        /// then redraws.
        /// </summary>
        public void Scale(double low, double high)
        {
            SetAxisMinMax(low, high);
            InvalidatePixelBounds();
            Redraw();
        }

        /// <summary>
        /// The lower end is always reset to 0 and the upper end grows by 10%, for example 0.0002 to
        /// 0.00022. The whole step is skipped when the axis is locked.
        /// </summary>
        public override void IncresePenDeflation()
        {
            if (!ValueAxis.LockAxis)
            {
                double scaleLow = 0;
                double scaleHigh = ValueAxis.High;
                double delta = Math.Abs(scaleHigh - scaleLow) * 0.1d;
                SetAxisMinMax(scaleLow, scaleHigh + delta);
                InvalidatePixelBounds();
                Redraw();
            }
        }

        /// <summary>
        /// Shrinks the upper end by 10% of the current span, for example 0.0002 to 0.00018.
        /// Repeated calls approach 0 geometrically. Once a step is 1e-15 or smaller, SetAxisMinMax
        /// ignores it.
        /// </summary>
        public override void DecreasePenDeflation()
        {
            if (!ValueAxis.LockAxis)
            {
                double scaleLow = 0.00;
                double scaleHigh = ValueAxis.High;
                double delta = Math.Abs(scaleHigh - scaleLow) * 0.1d;
                SetAxisMinMax(scaleLow, scaleHigh - delta);
                InvalidatePixelBounds();
                Redraw();
            }
        }

        /// <summary>
        /// A point must lie inside PixelBounds and either in the view bounds or in those bounds
        /// shifted 4 px down. This counts a 4 px strip below the view as part of it for resizing.
        /// </summary>
        public override bool HitTest(Point location)
        {
            if (PixelBounds.Contains(location))
            {
                var bounds = Bounds;
                var resizeArea = bounds;
                resizeArea.Y += 4;
                return bounds.Contains(location) || resizeArea.Contains(location);
            }

            return false;
        }

        public override void MouseMove(Point location, MouseButtons whichButton)
        {
            Canvas.Cursor = Cursors.Hand;

            // The resize strip is the 4 px band directly under the bottom edge. It only takes
            // effect for bordered views.
            var resizeArea = Bounds;
            resizeArea.Y = resizeArea.Bottom;
            resizeArea.Height = 4;

            if (IsBordered && resizeArea.Contains(location))
            {
                Canvas.Cursor = Cursors.SizeNS;
            }

            base.MouseMove(location, whichButton);

            // Axis lines exist only in 2D mode, so hover testing for them is skipped in
            // spectrogram mode.
            if (!IsSpectrogramMode)
            {
                HitTestAxisLines(location);
            }
        }

        public override MarkerType DefaultMarkerType
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// In spectrogram mode the top of the range is set to 60% of the sampled maximum, for
        /// example a maximum of 0.001 gives 0…0.0006. In 2D mode every epoch in the window is read
        /// one at a time and the range becomes 0…largest value.
        /// </summary>
        public void AutoScale()
        {
            if (IsSpectrogramMode)
            {
                double autoMin, autoMax;
                Signal.GetSampledMinMax(TimeAxis.Low, TimeAxis.High, out autoMin, out autoMax);
                // When the maximum is 0 or below, the current range is kept.
                if (autoMax > 0)
                {
                    Scale(0, autoMax * 0.6);
                }
            }
            else
            {
                DateTime low = TimeAxis.Low;
                DateTime high = TimeAxis.High;
                // The maximum starts at 0 and NaN samples are skipped. A window that holds only
                // NaN, negative or zero values therefore leaves max at 0 and the axis unchanged.
                double max = 0;
                if (Signal != null)
                {
                    double min = 0;
                    max = 0;
                    ISession[] sessions = Signal.Sessions.FromTimeRange(low, high, false);
                    if (sessions.Length > 0)
                        foreach (ISession session in sessions)
                        {
                            long indexFrom = session.DateToIndex(low);
                            long indexTo = session.DateToIndex(high);
                            for (long i = indexFrom; i < indexTo; i++)
                            {
                                double[] sample = session.ReadSamples(i, 1, ReadOptions.None);
                                if (sample.Length > 0)
                                {
                                    foreach (double d in sample)
                                    {
                                        if (!double.IsNaN(d))
                                        {
                                            max = Math.Max(max, d);
                                            min = Math.Min(min, d);
                                        }
                                    }
                                }
                            }
                        }
                }
                if (max > 0)
                {
                    Scale(0, max);
                }
                // The cache is cleared in the 2D branch even when Scale was not reached.
                ClearCache();
            }
        }

        public override MouseTask CreateMouseTask(Point location, MouseButtons whichButton)
        {
            StudyCanvas.FocusView = this;
            // Left-button drags move the selected axis line when one is highlighted in 2D mode.
            // Otherwise they move the view or make a selection. The else belongs to the inner if,
            // so other buttons fall through to the base.
            if (whichButton == MouseButtons.Left)
                if (!IsSpectrogramMode && _selectedAxisLine != -1)
                {
                    return new MoveAxisLineMouseTask(Canvas, this, _axisLines, _selectedAxisLine);
                }
                else
                {
                    return new MoveViewOrSelectionMouseTask(Canvas, this);
                }
            return base.CreateMouseTask(location, whichButton);
        }

        public override int DrawValueAxis(Graphics canvas, Rectangle axisBounds, double opacity, Color backColor, bool uiRendering)
        {
            // The axis is drawn one pixel higher than the given bounds.
            axisBounds.Y -= 1;
            // Only a spectrogram without band descriptions shows frequency on the vertical axis.
            // Band spectrograms and all 2D plots show the value axis.
            if (IsSpectrogramMode && _descriptions == null)
            {
                return _zAxis.DrawAxis(canvas, axisBounds, opacity, uiRendering);
            }

            return ValueAxis.DrawAxis(canvas, axisBounds, opacity, uiRendering);
        }

        public override void PopulateContextMenu(ContextMenuStrip menu, Point location)
        {
            ToolStripMenuItem trashTraceMenuItem = new ToolStripMenuItem(Strings.ScaleToFit, Images.ScaleToFit, OnAutoScaleTrace);
            ToolStripMenuItem remabeTraceMenuItem = new ToolStripMenuItem(Strings.RemoveSignal, Images.Red_Delete_16, OnRemoveTrace);
            ToolStripMenuItem propertiesTraceMenuItem = new ToolStripMenuItem(Strings.Properties + "...", Images.Properties, OnShowSignalProperties);

            ToolStripMenuItem copyMenuItem = new ToolStripMenuItem(Strings.Copy, Images.CopyImage);
            ToolStripMenuItem copyAsDataMenuItem = new ToolStripMenuItem(Strings.CopyData);
            ToolStripMenuItem copyAsImageMenuItem = new ToolStripMenuItem(Strings.CopyImage);

            var addAxisLinemenuItem = new ToolStripMenuItem(Strings.AddAxisLine, null, OnAddAxisLine);
            var removeAxisLinesMenuItem = new ToolStripMenuItem(Strings.RemoveAxisLines, null, OnRemoveAxisLines);

            copyAsImageMenuItem.Click += OnCopyAsImage;
            copyAsDataMenuItem.Click += OnCopyAsData;

            copyMenuItem.DropDownItems.Add(copyAsDataMenuItem);
            copyMenuItem.DropDownItems.Add(copyAsImageMenuItem);

            // Scale-to-fit stays in the menu but is disabled while the value axis is locked,
            // because AutoScale could not change it.
            if (ValueAxis.LockAxis)
            {
                trashTraceMenuItem.Enabled = false;
            }
            menu.Items.Add(trashTraceMenuItem);
            menu.Items.Add(copyMenuItem);
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(remabeTraceMenuItem);
            menu.Items.Add(new ToolStripSeparator());
            // Axis-line commands are only offered in 2D mode. AddAxisLine and ClearAxisLines check
            // the mode again themselves.
            if (!IsSpectrogramMode)
            {
                menu.Items.Add(addAxisLinemenuItem);
                menu.Items.Add(removeAxisLinesMenuItem);
                menu.Items.Add(new ToolStripSeparator());
            }
            menu.Items.Add(propertiesTraceMenuItem);
        }

        void OnRemoveAxisLines(object sender, EventArgs args)
        {
            ClearAxisLines();
        }

        void OnAddAxisLine(object sender, EventArgs args)
        {
            AddAxisLine();
        }

        /// <summary>
        /// In spectrogram mode this is a no-op, so axis lines cannot be added from any caller
        /// there.
        /// </summary>
        public override void AddAxisLine()
        {
            if (!IsSpectrogramMode)
            {
                base.AddAxisLine();
            }
        }

        public override void ClearAxisLines()
        {
            if (!IsSpectrogramMode)
            {
                base.ClearAxisLines();
            }
        }

        /// <summary>
        /// An axis line counts as hit when its pixel row is less than 2 px from the cursor, which
        /// allows a 0 or 1 px offset. The first line hit is selected. A redraw happens only when
        /// the selection changes.
        /// </summary>
        private void HitTestAxisLines(Point location)
        {
            var hitAxisline = false;
            for (var i = 0; i < AxisLines.Length; i++)
            {
                // ValueToPixel gives a y relative to the view, so Bounds.Y is added to compare it
                // with canvas coordinates.
                if (Math.Abs((int)(ValueAxis.ValueToPixel(AxisLines[i]) + Bounds.Y) - location.Y) < 2)
                {
                    hitAxisline = true;
                    if (_selectedAxisLine != i)
                    {
                        _selectedAxisLine = i;
                        Redraw();
                    }
                    Canvas.Cursor = Cursors.HSplit;
                    break;
                }
            }

            // Leaving every line clears the selection with -1. CreateMouseTask reads -1 as no line
            // to drag.
            if ((!hitAxisline) && (_selectedAxisLine != -1))
            {
                _selectedAxisLine = -1;
                Redraw();
            }
        }

        private void OnRemoveTrace(object sender, EventArgs args)
        {
            StudyCanvas.Document.Remove(Signal);
        }

        private void OnShowSignalProperties(object sender, EventArgs args)
        {
            StudyCanvas.Document.Workspace.Dialogs.Show(DialogID.SignalProperties, this);
        }

        /// <summary>
        /// Each call flips trace clipping on or off.
        /// </summary>
        private void OnClipTrace(object sender, EventArgs args)
        {
            ClipTrace = !ClipTrace;
        }

        private void OnAutoCenterTrace(object sender, EventArgs args)
        {
            var action = new CenterSignalAction(this);
            SignalSheet.Workspace.ActionManager.Add(action);
            AutoCenter();
            Redraw();
        }

        private void OnAutoScaleTrace(object sender, EventArgs args)
        {
            var action = new ScaleSignalAction(this);
            SignalSheet.Workspace.ActionManager.Add(action);
            AutoScale();
            Redraw();
        }

        public override void ButtonUp(Point location, MouseButtons whichButton)
        {
            StudyCanvas.FocusView = this;
        }
        /// <summary>
        /// Each line is dashed and runs across the full width. The selected line is drawn 2 px
        /// thick and gets its value and unit printed in a small box at the top left.
        /// </summary>
        private void DrawAxisLines(Graphics canvas, Rectangle bounds)
        {
            for (var i = 0; i < AxisLines.Length; i++)
            {
                var pixel = (int)ValueAxis.ValueToPixel(AxisLines[i]);

                var thickness =
                    _selectedAxisLine == i
                    ? 2
                    : 1;
                using (var pen = new Pen(SignalSheet.Colors.AxisLineColor, thickness))
                {
                    pen.DashStyle = DashStyle.Dash;
                    canvas.DrawLine(pen, bounds.X, pixel, bounds.Right, pixel);
                    if (_selectedAxisLine == i)
                    {
                        var valueStr = ValueAxis.GetValueAsString(AxisLines[i],1,true)+ Signal.Info.Unit;
                        var measureSize = canvas.MeasureString(valueStr, _valueFont);
                        var valueRect = new Rectangle(1, 0, (int)measureSize.Width, (int)measureSize.Height);
                        canvas.FillRectangle(Brushes.WhiteSmoke, valueRect);
                        canvas.DrawString(valueStr, _valueFont, Brushes.Black, valueRect);
                    }
                }
            }
        }

        public override void Draw(DrawEventArgs args)
        {
            try
            {
                ITimeAxis timeAxis = TimeAxis;
                // DirtyBounds is in view pixels. Adding the pixel of the time axis start converts
                // it into time-axis pixels, which PixelToDate turns into the time range that needs
                // drawing.
                long xLocation = timeAxis.DateToPixel(timeAxis.Low);
                DateTime drawFrom = timeAxis.PixelToDate(args.DirtyBounds.X + xLocation);
                DateTime drawTo = timeAxis.PixelToDate(args.DirtyBounds.Right + xLocation);

                var bounds = Bounds;
                // Content padding is removed from the top and bottom before the trace area is used
                // for clipping and translation.
                bounds.Y += ContentPadding.Top;
                bounds.Height -= ContentPadding.Top + ContentPadding.Bottom;

                if (StudyCanvas.Document.SmoothTraceDrawing)
                {
                    args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                }

                Region currentClip = null;
                if (_clipTrace)
                {
                    Rectangle clipBounds = bounds;
                    clipBounds.Inflate(1, 1);
                    // The previous clip is saved so that it can be restored after the trace is
                    // drawn inside the padded bounds.
                    currentClip = args.Canvas.Clip;
                    args.Canvas.SetClip(clipBounds, CombineMode.Intersect);
                }
                // Both drawing paths work with y starting at 0 at the top of the trace area. The
                // transform is undone after them.
                args.Canvas.TranslateTransform(0.0f, bounds.Y);
                bool calcInBackground = _bitmapCache.CalculateInBackground;
                // For printing, bitmaps are computed synchronously so the printed page does not
                // miss parts that are still being calculated. The earlier setting is restored
                // afterwards.
                if (args.Printing)
                {
                    _bitmapCache.CalculateInBackground = false;
                }

                if (IsSpectrogramMode)
                {
                    Draw3DSignal(args, timeAxis, xLocation, ref drawFrom, ref drawTo);
                }
                else
                {
                    Draw2DSignal(args, timeAxis, xLocation, ref drawFrom, ref drawTo);
                }

                if (args.Printing)
                {
                    _bitmapCache.CalculateInBackground = calcInBackground;
                }

                args.Canvas.TranslateTransform(0.0f, -bounds.Y);

                if (_clipTrace && currentClip != null)
                {
                    args.Canvas.Clip = currentClip;
                    currentClip.Dispose();
                }

                args.Canvas.SmoothingMode = SmoothingMode.Default;

                // Time ticks and the border are drawn after the transform and clip are undone, so
                // they use canvas coordinates and are not clipped to the trace.
                if (_drawTimeAxis)
                {
                    using (var font = new Font("Tahoma", 7.5f))
                    {
                        TimeAxis.DrawTicks(args.Canvas, Rectangle.Truncate(bounds), font, Color.White, false, false);
                    }
                }

                if (_drawBorder)
                {
                    using (var pen = new Pen(SignalSheet.Colors.ViewBorderColor))
                    {
                        args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        args.Canvas.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                        args.Canvas.SmoothingMode = SmoothingMode.Default;
                    }
                }
            }
            catch (InvalidOperationException) { }
            catch (Exception) { }
        }

        private void Draw2DSignal(DrawEventArgs args, ITimeAxis timeAxis, long xLocation, ref DateTime drawFrom, ref DateTime drawTo)
        {
            // Only sessions overlapping the dirty time range are drawn. With none, the mode
            // tracking below is skipped as well.
            ISession[] sessions = Signal.Sessions.FromTimeRange(drawFrom, drawTo, false);
            if (sessions.Length <= 0)
            {
                return;
            }

            // signal mode changed?
            _updateAxis = _oldMode != IsSpectrogramMode;
            // The value axis height is recalculated when the mode has switched since the last
            // draw, because 2D mode reserves space for the x axis strip.
            _oldMode = IsSpectrogramMode;
            if (_updateAxis)
            {
                UpdateValueAxisHeight();
            }

            foreach (ISession session in sessions)
            {
                var from = Math.Max(0, session.DateToIndex(drawFrom));
                // The end index is capped at the sample count and then extended by one. The loop
                // runs to it inclusively, so an epoch that only partly enters the dirty area on
                // the right is still drawn.
                var to = Math.Min(session.NumberOfSamples, session.DateToIndex(drawTo)) + 1;
                for (long i = from; i <= to; i++)
                {
                    DateTime fromTime = session.IndexToDate(i);
                    DateTime toTime = session.IndexToDate(i + 1);
                    float x = timeAxis.DateToPixel(fromTime) - xLocation;
                    float nextX = timeAxis.DateToPixel(toTime) - xLocation;

                    // One epoch comes back as an array: frequency bins for a spectrum, or one
                    // value per band when descriptions are present.
                    double[] samples = session.ReadSamples(i, 1, ReadOptions.None);
                    bool hasInvalidSamples = false;

                    if (_updateAxis)
                    {
                        StudyCanvas.NotifyValueAxisChanged();
                    }

                    foreach (double v in samples)
                    {
                        // A single NaN marks the whole epoch as invalid. Its column gets a gray
                        // label if it is wider than 30 px, and is left empty otherwise.
                        if (double.IsNaN(v))
                        {
                            hasInvalidSamples = true;
                            break;
                        }
                    }

                    if (samples.Length == 0)
                    {
                        continue;
                    }

                    if (hasInvalidSamples)
                    {
                        if ((nextX - x) > 30)
                        {
                            using (var font = new Font("Tahoma", 10f))
                            using (var stringFormat = new StringFormat())
                            {
                                stringFormat.Alignment = StringAlignment.Center;
                                stringFormat.LineAlignment = StringAlignment.Center;

                                var invalidRect = new RectangleF(x, 0, nextX - x, Height);
                                args.Canvas.DrawString(Strings.InvalidSamples, font, Brushes.DarkGray, invalidRect, stringFormat);
                            }
                        }
                        continue;
                    }

                    if (_descriptions != null)
                    {
                        Draw2DBars(args, x, nextX, samples);
                    }
                    else
                    {
                        Draw2DSpectrum(args, x, nextX, samples);
                    }
                }
            }

            // Axis lines are drawn once, after all epoch columns.
            if (AxisLines.Length > 0)
            {
                DrawAxisLines(args.Canvas, Bounds);
            }
        }

        private void Draw3DSignal(DrawEventArgs args, ITimeAxis timeAxis, long xLocation, ref DateTime drawFrom, ref DateTime drawTo)
        {
            // signal mode changed?
            _updateAxis = _oldMode != IsSpectrogramMode;
            // Draw3DSignal has its own copy of the mode check, because the mode can change between
            // draws in either direction.
            _oldMode = IsSpectrogramMode;
            if (_updateAxis)
            {
                UpdateValueAxisHeight();
            }
            // The cache returns parts covering the dirty range. Parts whose bitmap is still null
            // are skipped, for example while they are being calculated in the background.
            var parts = _bitmapCache.GetBitmap(drawFrom, drawTo, timeAxis.Low, timeAxis.High);
            if (_descriptions == null)
            {
                foreach (BitmapPart part in parts)
                {
                    if (part.Bitmap != null)
                    {
                        int xFrom = (int)(TimeAxis.DateToPixel(part.From) - xLocation);
                        int xTo = (int)(TimeAxis.DateToPixel(part.To) - xLocation);
                        // Only the rows inside the z axis range are cut out. Row 0 is the top of
                        // the bitmap, so the z range is counted up from the bottom. Example: z
                        // 0–25, bandwidth 128, bitmap 256 rows high: destKey0 = 0 and destKey1 =
                        // 50, so the source starts at row 206 and is 50 rows tall, stretched to
                        // the view height.
                        int destKey0 = (int)((_zAxis.Low / _bandwidth) * part.Bitmap.Height);
                        int destKey1 = (int)((_zAxis.High / _bandwidth) * part.Bitmap.Height);
                        var destRect = new Rectangle(xFrom, 0, xTo - xFrom, Height);
                        var sourceRect = new Rectangle(0, part.Bitmap.Height - destKey1, part.Bitmap.Width - 1, destKey1 - destKey0);
                        args.Canvas.DrawImage(part.Bitmap, destRect, sourceRect, GraphicsUnit.Pixel);
                    }
                }
                return;
            }
            // Band mode shows percentages. On entry the current range is saved, 0–100 is forced
            // and the axis is locked. The parts are then fetched again, because the axis change
            // cleared the cache.
            if (_updateAxis)
            {
                _oldMaxValue = ValueAxis.High;
                _oldMinValue = ValueAxis.Low;
                ValueAxis.SetLowHigh(0.0, 100.0);
                ValueAxis.LockAxis = true;
                _updateAxis = false;
                parts = _bitmapCache.GetBitmap(drawFrom, drawTo, timeAxis.Low, timeAxis.High);
            }
            foreach (BitmapPart part2 in parts)
            {
                if (part2.Bitmap != null)
                {
                    int xFrom2 = (int)(TimeAxis.DateToPixel(part2.From) - xLocation);
                    int xTo2 = (int)(TimeAxis.DateToPixel(part2.To) - xLocation);
                    var destRect2 = new Rectangle(xFrom2, 0, xTo2 - xFrom2, Height);
                    // Band bitmaps are drawn whole vertically, with the two rightmost source
                    // columns dropped. Smoothing is turned off just for the copy and restored
                    // afterwards.
                    var sourceRect2 = new Rectangle(0, 0, part2.Bitmap.Width - 2, part2.Bitmap.Height);
                    var mode = args.Canvas.SmoothingMode;
                    args.Canvas.SmoothingMode = SmoothingMode.None;
                    args.Canvas.DrawImage(part2.Bitmap, destRect2, sourceRect2, GraphicsUnit.Pixel);
                    args.Canvas.SmoothingMode = mode;
                }
            }
        }

        /// <summary>
        /// The image is 50 px wider for the value axis and 30 px taller for the time ticks. The
        /// view is shifted right by 50 and down by 5. Subtracting Bounds.Y cancels the translation
        /// that Draw applies, so the trace lands at the top of the image.
        /// </summary>
        private Image DrawToBitmap(Size size)
        {
            var image = new Bitmap(size.Width + 50, size.Height + 30);
            var g = Graphics.FromImage(image);
            g.Clear(Color.White);

            var bounds = new Rectangle(0, 0, size.Width, size.Height);
            g.TranslateTransform(50, -Bounds.Y + 5);
            Draw(new DrawEventArgs(g, 0, null, Rectangle.Truncate(bounds), false, IsBordered));
            g.ResetTransform();
            g.TranslateTransform(0, 5);

            // In 2D mode the axis area is 30 px shorter than the image content.
            var axisBounds = new Rectangle(0, 0, 50, size.Height - (IsSpectrogramMode ? 0 : 30));
            DrawValueAxis(g, axisBounds, 1.0, Color.Transparent, false);
            g.DrawLine(Pens.Black, new Point(50, 0), new Point(50, size.Height));
            g.ResetTransform();
            g.TranslateTransform(50, 5);

            TimeAxis.DrawTicks(g, Rectangle.Truncate(bounds), _valueFont, Color.White, false, true);
            g.DrawLine(Pens.Black, new Point(0, size.Height), new Point(size.Width, size.Height));

            g.Dispose();

            return image;
        }

        /// <summary>
        /// Each band becomes a bar from LowerBounds to UpperBounds along the z range. Example: z
        /// 0–25 and a 100 px column give scale 4, so an 8–12 band starts 32 px in and is 16 px
        /// wide. Bars outside the column are clipped away.
        /// </summary>
        private void Draw2DBars(DrawEventArgs args, float x, float nextX, double[] values)
        {
            // This is the pixel of value 0. Bars grow up or down from it, and the x axis and
            // baseline are drawn just below it.
            var baseY = ValueAxis.ValueToPixel(0);
            // Entering 2D after band spectrogram mode puts back the range saved in Draw3DSignal,
            // unless the saved range is empty. It then unlocks the axis and clears the saved
            // values.
            if (_updateAxis)
            {
                if (_oldMinValue != _oldMaxValue)
                {
                    ValueAxis.SetLowHigh(_oldMinValue, _oldMaxValue);
                }
                ValueAxis.LockAxis = false;
                _oldMaxValue = 0.0;
                _oldMinValue = 0.0;
                _updateAxis = false;
            }
            // Calc relative scale factor
            var width = nextX - x;
            var range = (float)_zAxis.Range;
            var scale = width / range;

            // Draw X-axis
            _xAxis.Height = nextX - x;
            _xAxis.SetLowHigh(_zAxis.Low, _zAxis.High);
            var xAxisRect = new RectangleF(x, baseY + 1, nextX - x, _valueAxisHeight);
            _xAxis.DrawAxis(args.Canvas, Rectangle.Truncate(xAxisRect), 1.0, true);

            // Draw grid
            var gridBounds = new RectangleF(x, 0, nextX, baseY);
            if (_showMajorGridLines)
            {
                using (var majorGridPen = new Pen(Color.WhiteSmoke))
                {
                    DrawGrid(args.Canvas, Rectangle.Truncate(gridBounds), _xAxis, ValueAxis, majorGridPen);
                }
            }

            var currentClip = args.Canvas.Clip;
            var clipBounds = new RectangleF(x, 0, nextX - x, Height);
            args.Canvas.SetClip(clipBounds, CombineMode.Intersect);
            try
            {
                for (var i = 0; i < values.Length; i++)
                {
                    var relativeX = (float)(_descriptions.Descriptions[i].LowerBounds - _zAxis.Low) * scale;
                    var w = (float)(_descriptions.Descriptions[i].UpperBounds - _zAxis.Low) * scale;
                    // The value is clamped into the axis range before conversion, so a bar never
                    // extends past the view. tooHigh remembers the unclamped overflow.
                    var y = ValueAxis.ValueToPixel(Math.Max(Math.Min(values[i], ValueAxis.High), ValueAxis.Low));
                    var uy = baseY;
                    bool tooHigh = values[i] > ValueAxis.High;

                    RectangleF barBounds;
                    // The rectangle is normalized so its height is positive whichever side of the
                    // baseline the value falls on. Empty bars are not drawn.
                    if (y > uy)
                    {
                        barBounds = new RectangleF(x + relativeX, uy, w - relativeX, y - uy);
                    }
                    else
                    {
                        barBounds = new RectangleF(x + relativeX, y, w - relativeX, uy - y);
                    }
                    if ((barBounds.Width > 0) && (barBounds.Height > 0))
                    {
                        // Bars are filled in the band's color at alpha 150 and outlined in the
                        // solid color.
                        using (SolidBrush b = new SolidBrush(Color.FromArgb(150, _descriptions.Descriptions[i].ForeColor)))
                        {
                            args.Canvas.FillRectangle(b, barBounds);
                        }

                        using (Pen p = new Pen(_descriptions.Descriptions[i].ForeColor))
                        {
                            args.Canvas.DrawRectangle(p, barBounds.X, barBounds.Y, barBounds.Width, barBounds.Height);
                        }

                        // A bar cut off at the top gets a white chevron near the top edge. Its
                        // half-width is at most 5 px, and narrower for thin bars.
                        if (tooHigh)
                        {
                            using (Pen p = new Pen(Color.White, 2))
                            {
                                float tcenter = barBounds.X + (barBounds.Width / 2f);
                                float r = Math.Min(5f, (barBounds.Width / 2f) - 2);
                                float h = 5f;
                                float ty = 5;

                                var points = new PointF[3];
                                points[0] = new PointF(tcenter - r, ty + h);
                                points[1] = new PointF(tcenter, ty);
                                points[2] = new PointF(tcenter + r, ty + h);
                                args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                                args.Canvas.DrawLines(p, points);
                                args.Canvas.SmoothingMode = SmoothingMode.Default;
                            }
                        }
                    }
                }
            }
            finally
            {
                args.Canvas.Clip = currentClip;
                currentClip.Dispose();
            }

            // The gray baseline and the vertical axis line with an arrow cap frame the plot.
            // Smoothing ends set to None, not to the mode found on entry.
            using (Pen pen = new Pen(Color.Gray))
            {
                args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                args.Canvas.DrawLine(pen, new PointF(x - 1, baseY + 1), new PointF(nextX + 1, baseY + 1));
                pen.CustomEndCap = new AdjustableArrowCap(3, 3);
                args.Canvas.DrawLine(pen, new PointF(x - 1, baseY + 1), new PointF(x - 1, 0));
                args.Canvas.SmoothingMode = SmoothingMode.None;
            }
        }

        public bool IsDisposed => _isDisposed;

        /// <summary>
        /// The column is inset by one pixel on each side. Only bins inside the z range are plotted.
        /// Example: 512 bins, bandwidth 128, z 0–25 gives f0 = 0 and f1 = ceil(100) = 100, and a
        /// 198 px column gives w = 198/99 = 2 px between points.
        /// </summary>
        private void Draw2DSpectrum(DrawEventArgs args, float x, float nextX, double[] values)
        {
            x += 1;
            nextX -= 1;
            var baseY = ValueAxis.ValueToPixel(0);
            var f0 = (int)Math.Floor(_zAxis.Low / _bandwidth * values.Length);
            var f1 = (int)Math.Ceiling(_zAxis.High / _bandwidth * values.Length);
            // An empty or inverted bin range draws nothing, not even the axis or grid.
            if (f0 >= f1)
            {
                return;
            }

            var w = (nextX - x) / ((f1 - f0) - 1);

            // Draw X-axis
            _xAxis.Height = nextX - x;
            _xAxis.SetLowHigh(_zAxis.Low, _zAxis.High);
            var xAxisRect = new RectangleF(x, baseY + 1, nextX - x, _valueAxisHeight);
            _xAxis.DrawAxis(args.Canvas, Rectangle.Truncate(xAxisRect), 1.0, true);

            // Draw grid
            var gridBounds = new RectangleF(x, 0, nextX - x, baseY);
            if (_showMajorGridLines)
            {
                using (var majorGridPen = new Pen(Color.WhiteSmoke))
                {
                    DrawGrid(args.Canvas, Rectangle.Truncate(gridBounds), _xAxis, ValueAxis, majorGridPen);
                }
            }

            // The array has three extra slots so the same array can be closed into a fill polygon.
            // They are later overwritten for the outline.
            var points = new PointF[(f1 - f0) + 3];
            for (var i = f0; i < f1; i++)
            {
                var x0 = x + (w * (i - f0));
                var value = values[i];
                var y = ValueAxis.ValueToPixel(value);
                // Pixel y values are clamped to ±10000 so very large values do not pass extreme
                // coordinates to GDI+.
                if (y > 10000)
                {
                    y = 10000;
                }

                if (y < -10000)
                {
                    y = -10000;
                }

                points[i - f0] = new PointF(x0, y);
            }

            if (_fillPlot)
            {
                // The fill polygon goes down from the last point to the baseline, across to the
                // first x, and back up to the first point. The gradient runs vertically from faint
                // to stronger in the signal color.
                points[points.Length - 3] = new PointF(points[points.Length - 4].X, baseY);
                points[points.Length - 2] = new PointF(points[0].X, baseY);
                points[points.Length - 1] = new PointF(points[0].X, points[0].Y);

                using (var brush = new LinearGradientBrush(Rectangle.Truncate(gridBounds), Color.FromArgb(20, SignalColor), Color.FromArgb(100, SignalColor), 90.0f))
                {
                    args.Canvas.FillPolygon(brush, points);
                }
            }

            // The three extra slots are set to copies of the last data point, so DrawLines draws
            // only zero-length segments after the curve.
            points[points.Length - 1] = points[points.Length - 4];
            points[points.Length - 2] = points[points.Length - 4];
            points[points.Length - 3] = points[points.Length - 4];
            using (var pen = new Pen(SignalColor))
            {
                args.Canvas.DrawLines(pen, points);
            }

            using (Pen pen = new Pen(Color.Gray))
            {
                args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                args.Canvas.DrawLine(pen, new PointF(x - 1, baseY), new PointF(nextX + 1, baseY));
                pen.CustomEndCap = new AdjustableArrowCap(3, 3);
                args.Canvas.DrawLine(pen, new PointF(x - 1, baseY), new PointF(x - 1, 0));
                args.Canvas.SmoothingMode = SmoothingMode.None;
            }
        }

        /// <summary>
        /// Major lines start at the first major tick at or above Low and step by MajorStep up to
        /// High. x positions are relative to the column, so bounds.X is added, and lines at or past
        /// the right edge are dropped.
        /// </summary>
        private void DrawGrid(Graphics canvas, Rectangle bounds, IValueAxis xAxis, IValueAxis yAxis, Pen majorGridPen)
        {
            if (xAxis != null)
            {
                for (var f = xAxis.CalculateFirstMajor(xAxis.Low); f < xAxis.High; f += xAxis.MajorStep)
                {
                    var x0 = xAxis.ValueToPixel(f) + bounds.X;
                    if (x0 < bounds.Right)
                    {
                        canvas.DrawLine(majorGridPen, new PointF(x0, bounds.Y), new PointF(x0, bounds.Bottom));
                    }
                }
            }

            if (yAxis != null)
            {
                for (var v = yAxis.CalculateFirstMajor(yAxis.Low); v < yAxis.High; v += yAxis.MajorStep)
                {
                    var y = yAxis.ValueToPixel(v);
                    canvas.DrawLine(majorGridPen, new PointF(bounds.X, y + bounds.Y), new PointF(bounds.Right, y + bounds.Y));
                }
            }
        }

        public override int MinSize => 30;

        /// <summary>
        /// In band spectrogram mode the label gives only a percent unit. Otherwise it shows the z
        /// range rounded to one decimal and the value range scaled by the axis magnitude. Example:
        /// z 0.04–24.96 prints as [0-25 …].
        /// </summary>
        public override string DisplayLabel
        {
            get
            {
                if (_descriptions != null && IsSpectrogramMode)
                {
                    String bar = Label;
                    bar += Environment.NewLine + "[" + Strings.Unit_Percent + "]";
                    return bar;
                }
                var label = Label + Environment.NewLine + String.Format("[{0}-{1} {2}]", Math.Round(_zAxis.Low, 1), Math.Round(_zAxis.High, 1), _zAxisUnit);
                var Low = AxisUtils.ScaleValueDown(ValueAxis.Low, ValueAxis.Magnitude);
                var High = AxisUtils.ScaleValueDown(ValueAxis.High, ValueAxis.Magnitude);
                label += Environment.NewLine + String.Format("[{0}-{1} {2}]",
                    Math.Round(Low, ValueAxis.DecimalPlaces), Math.Round(High, ValueAxis.DecimalPlaces), GetUnits()
                );
                return label;
            }
        }

        /// <summary>
        /// At magnitude One the plain signal unit is used, or empty if there is none. Any other
        /// magnitude is prefixed by its enum name and a space.
        /// </summary>
        private string GetUnits()
        {
            var units = String.Empty;
            if (ValueAxis.Magnitude == Magnitude.One)
            {
                if (Signal.Info.Unit.IsNotNullOrEmpty())
                    units = Signal.Info.Unit;
            }
            else
            {
                units = ValueAxis.Magnitude.ToString() + " " + Signal.Info.Unit;
            }

            return units;
        }

        /// <summary>
        /// The z axis follows the full view height, while the value axis depends on the mode.
        /// </summary>
        protected override void HeightChanged(float oldHeight, float newHeight)
        {
            _zAxis.Height = Height;
            UpdateValueAxisHeight();
        }

        private void UpdateValueAxisHeight()
        {
            // A spectrogram uses the full height. 2D mode leaves _valueAxisHeight pixels under the
            // baseline for the frequency axis.
            if (IsSpectrogramMode)
            {
                ValueAxis.Height = Height;
            }
            else
            {
                ValueAxis.Height = Height - _valueAxisHeight;
            }
        }

        protected override void ParentSet()
        {
            // Heights are set from the bounds before the base runs, so the axes are sized when the
            // view joins its parent.
            _zAxis.Height = Bounds.Height;
            UpdateValueAxisHeight();
            base.ParentSet();
        }

        public override void CopySettingsFrom(ISignalView source)
        {
            var bounds = Bounds;
            bounds.Height = source.Height;
            bounds.Y = source.YPosition;
            SetBounds(bounds);
            _clipTrace = source.ClipTrace;
            SignalColor = source.SignalColor;
            Label = source.Label;
            ValueAxis.Height = source.Height;
            _zAxis.Height = source.Height;
            // The range is copied before LockAxis, because SetAxisMinMax does nothing while this
            // view's own axis is locked. The view's earlier lock state therefore decides whether
            // the range is taken over.
            SetAxisMinMax(source.ValueAxis.Low, source.ValueAxis.High);
            ValueAxis.LockAxis = source.ValueAxis.LockAxis;

            var sourceView = source as ISignal3DView;
            if (sourceView != null)
            {
                // The z range is read from the source's z axis, so it is clamped to
                // 0…_bandwidth and ignored unless low < high.
                SetZAxisLowHigh(sourceView.ZAxisLow, sourceView.ZAxisHigh);
                // The Colormap setter rebuilds the table only when the index differs, and it uses
                // the value range just copied above.
                Colormap = sourceView.Colormap;
                ZAxisUnit = sourceView.ZAxisUnit;
            }
        }

        public override bool CalculateInBackground
        {
            set
            {
                // Only a setter exists. It passes the flag straight to the bitmap cache.
                _bitmapCache.CalculateInBackground = value;
            }
        }

        public override string ToolTip => DisplayLabel;

        public override void ButtonDown(Point location, MouseButtons whichButton, int clickCount)
        {
            // A double click opens the properties dialog, and the base still handles the press.
            if (clickCount == 2)
            {
                SignalSheet.Workspace.Dialogs.Show(DialogID.SignalProperties, this);
            }
            base.ButtonDown(location, whichButton, clickCount);
        }

        /// <summary>
        /// The bitmap is placed in a DataObject. Passing true to SetDataObject keeps it on the
        /// clipboard after the application exits.
        /// </summary>
        private void OnCopyAsImage(object sender, EventArgs e)
        {
            Image drawn = DrawToBitmap(new Size(Bounds.Size.Width, Bounds.Size.Height));
            var data = new DataObject();
            data.SetData(DataFormats.Bitmap, true, drawn);
            Clipboard.SetDataObject(data, true);
        }

        private void OnCopyAsData(object sender, EventArgs e)
        {
            var builder = new System.Text.StringBuilder();
            // Each selected area is exported in turn. With no selection the visible time window is
            // used.
            if (SignalSheet.Selections.Items.Length > 0)
            {
                foreach (ISelectedArea area in SignalSheet.Selections.Items)
                {
                    SamplesToText(area.From, area.To, builder);
                }
            }
            else
            {
                SamplesToText(TimeAxis.Low, TimeAxis.High, builder);
            }
            var data = new DataObject();
            data.SetData(DataFormats.Text, true, builder.ToString());
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Indices are clamped to 0…NumberOfSamples and the loop is inclusive. The header is
        /// written once per call, before the first non-empty epoch, so each selection gets its own
        /// header. A blank line follows every session.
        /// </summary>
        private void SamplesToText(DateTime from, DateTime to, System.Text.StringBuilder builder)
        {
            var printHeader = false;
            ISession[] sessions = Signal.Sessions.FromTimeRange(from, to, false);
            foreach (var session in sessions)
            {
                long indexFrom = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(from)));
                long indexTo = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(to)));
                for (long i = indexFrom; i <= indexTo; i++)
                {
                    double[] samples = session.ReadSamples(i, 1, ReadOptions.None);
                    if (samples.Length > 0)
                    {
                        if (!printHeader)
                        {
                            if (_descriptions == null)
                            {
                                // Spectrum headers list the frequency of each bin. Example:
                                // bandwidth 128 and 512 bins give a step of 0.25, so the header
                                // reads 0, 0.25, 0.5 and so on.
                                builder.Append(Strings.Hz);

                                builder.Append("\t");
                                double scale = _bandwidth / (double)samples.Length;
                                for (int j = 0; j < samples.Length; j++)
                                {
                                    builder.Append(j * scale);
                                    builder.Append("\t");
                                }
                            }
                            else
                            {
                                builder.Append(Strings.Time);
                                builder.Append("\t");
                                foreach (var powerbandDescription in _descriptions.Descriptions)
                                {
                                    builder.Append(powerbandDescription.ToString(Strings.Hz));
                                    builder.Append("\t");
                                }
                            }

                            builder.AppendLine();
                            printHeader = true;
                        }

                        // Each row starts with the epoch's date, followed by its values, with
                        // every field followed by a tab.
                        var date = session.IndexToDate(i);
                        builder.Append(date);

                        builder.Append("\t");
                        foreach (var d in samples)
                        {
                            builder.Append(d);
                            builder.Append("\t");
                        }

                        builder.AppendLine();
                    }
                }

                builder.AppendLine();
            }
        }

        /// <summary>
        /// Data and image go into one DataObject so a single clipboard entry carries both formats.
        /// When neither is asked for, nothing is done and the clipboard is left alone.
        /// </summary>
        protected override void Copy(bool asData, bool asImage)
        {
            if (!asData && !asImage)
            {
                return;
            }

            var data = new DataObject();

            if (asData)
            {
                var builder = new System.Text.StringBuilder();
                if (SignalSheet.Selections.Items.Length > 0)
                {
                    foreach (ISelectedArea area in SignalSheet.Selections.Items)
                    {
                        SamplesToText(area.From, area.To, builder);
                    }
                }
                else
                {
                    SamplesToText(TimeAxis.Low, TimeAxis.High, builder);
                }
                data.SetData(DataFormats.Text, true, builder.ToString());
            }

            if (asImage)
            {
                Image drawn = DrawToBitmap(new Size(Bounds.Size.Width, Bounds.Size.Height));
                data.SetData(DataFormats.Bitmap, true, drawn);
            }
            Clipboard.SetDataObject(data, true);
        }

        public int Colormap
        {
            get
            {
                return _colorMapIndex;
            }
            set
            {
                if (_colorMapIndex != value)
                {
                    _colorMapIndex = value;

                    // The new map takes the current value range. The cache then gets a freshly
                    // built table, and the redraw uses it for new bitmaps.
                    switch (_colorMapIndex)
                    {
                        case 1:
                            _colorMap = ColorMap.HighContrast(ValueAxis.Low, ValueAxis.High);
                            break;
                        case 2:
                            _colorMap = ColorMap.BlackWhite(ValueAxis.Low, ValueAxis.High);
                            break;
                        case 3:
                            _colorMap = ColorMap.WhiteBlack(ValueAxis.Low, ValueAxis.High);
                            break;
                        case 4:
                            _colorMap = ColorMap.AudioSpectrum(ValueAxis.Low, ValueAxis.High);
                            break;
                        case 5:
                            _colorMap = ColorMap.Enhanced(ValueAxis.Low, ValueAxis.High);
                            break;
                        default:
                            _colorMap = ColorMap.Burnout(ValueAxis.Low, ValueAxis.High);
                            break;
                    }
                    _bitmapCache.Colormap = _colorMap.CreateColorMap(256);

                    Redraw();
                }
            }
        }

        public double ZAxisLow
        {
            get
            {
                return _zAxis.Low;
            }
        }

        public double ZAxisHigh
        {
            get
            {
                return _zAxis.High;
            }
        }

        /// <summary>
        /// Both ends are clamped to 0…bandwidth, and the change is ignored unless low &lt; high.
        /// Example: with bandwidth 128, (-5, 200) becomes 0–128, while (30, 30) leaves the axis
        /// unchanged.
        /// </summary>
        public void SetZAxisLowHigh(double low, double high)
        {
            low = Math.Min(_bandwidth, Math.Max(0, low));
            high = Math.Min(_bandwidth, Math.Max(0, high));
            if (low < high)
            {
                _zAxis.SetLowHigh(low, high);
                Redraw();
            }
        }

        public string ZAxisUnit
        {
            get
            {
                return _zAxisUnit;
            }
            set
            {
                // The canvas is notified because the unit appears in DisplayLabel.
                _zAxisUnit = value;
                if (!_suspendAxisUpdate)
                {
                    StudyCanvas.NotifyValueAxisChanged();
                }
            }
        }

        public bool ShowMajorGridLines
        {
            get
            {
                return _showMajorGridLines;
            }
            set
            {
                if (_showMajorGridLines != value)
                {
                    _showMajorGridLines = value;
                    // The grid exists only in the 2D plots, so a redraw is skipped in spectrogram
                    // mode.
                    if (!IsSpectrogramMode)
                    {
                        Redraw();
                    }
                }
            }
        }

        public override ISheetViewModel GetModel()
        {
            return new Lorvitor.ApplicationModel.SheetModels.SignalViews.Signal3DView(this);
        }

        public override bool DrawTimeAxis
        {
            get { return _drawTimeAxis; }
            // The setter does not redraw. The change shows at the next draw.
            set { _drawTimeAxis = value; }
        }

        public override bool DrawBorder
        {
            get { return _drawBorder; }
            set { _drawBorder = value; Redraw(); }
        }

        public override bool DrawAxisGrid
        {
            // Always true, and the setter ignores any value.
            get { return true; }
            set { }
        }

        public override bool DrawAxisGridBordered
        {
            get { return true; }
            set { }
        }

        public override void InvalidatePolygonIsScaled()
        {
        }
    }
}
