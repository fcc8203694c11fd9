/*
 * Holds the result panel and several rows of the sleep result plot. ResultsPanel hit-tests mouse
 * positions against its assigned ResultView list, forwards presses, and shows each view's tooltip
 * after a short timer. GroupView is the container base: it derives its visibility from an activity
 * flag and its children, and its height from stacking or overlaying them. The snoring, oximeter,
 * apnea and movement rows are GroupViews that build SignalView traces and PeriodView marker rows
 * in their constructors. Signal3DResultView draws a periodogram of one signal as cached bitmaps
 * cropped to a frequency axis.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using Lorvitor.CommonStyles;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Routes mouse input to result views by their vertical band. The Views list must be assigned
    /// before the first mouse move or press, since both handlers loop over it without a null check.
    /// </summary>
    internal class ResultsPanel : DoubleBufferedPanel
    {
        private readonly ToolTip _tooltip;
        private List<ResultView> _views;
        /// <summary>
        /// The current tooltip text and the rectangle it belongs to; null when no tooltip is
        /// pending or shown.
        /// </summary>
        private Pair<string, Rectangle> _toolTipValue;
        private readonly System.Windows.Forms.Timer _toolTipTimer;

        public ResultsPanel()
        {
            _tooltip = new ToolTip();
            _toolTipTimer = new System.Windows.Forms.Timer
            {
                Interval = 2000
            };
            _toolTipTimer.Tick += OnTooltipTimerTick;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the pointer stays inside the current tooltip's rectangle, the tooltip is kept
            // and no new hit test runs.
            if (_toolTipValue != null && _toolTipValue.Second.Contains(e.Location))
            {
                Cursor = Cursors.Default;
                return;
            }

            // Otherwise any old tooltip is dropped and its pending timer is stopped before the
            // search starts again.
            _tooltip.Hide(this);
            _toolTipValue = null;
            _toolTipTimer.Enabled = false;

            foreach (var resultView in _views)
            {
                if (resultView.Visible)
                {
                    var bounds = resultView.LayoutBounds;
                    // Only the vertical band of each view matters. Its bounds are widened to the
                    // whole panel width, so a point anywhere across a row hits that row.
                    bounds.X = 0;
                    bounds.Width = Width;
                    if (bounds.Contains(e.Location))
                    {
                        _toolTipValue = resultView.GetResultToolTip(e.Location);
                        if (resultView.CanClickResultsTooltip(e.Location))
                        {
                            Cursor = Cursors.Hand;
                        }
                        // The tooltip appears 300 ms later through OnTooltipTimerTick, and every
                        // move outside the current tooltip rectangle restarts this delay.
                        _toolTipTimer.Interval = 300;
                        _toolTipTimer.Enabled = true;
                        return;
                    }
                }
            }
            Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the first visible view whose band contains the point receives the press.
            foreach (var resultView in _views)
            {
                if (resultView.Visible)
                {
                    var bounds = resultView.LayoutBounds;
                    bounds.X = 0;
                    bounds.Width = Width;
                    if (bounds.Contains(e.Location))
                    {
                        resultView.ResultViewMouseDown(e.Location);
                        return;
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _toolTipValue = null;
            _toolTipTimer.Enabled = false;
            _tooltip.Hide(this);
        }

        /// <summary>
        /// Left empty so that the base handling, which raises the MouseHover event, does not run.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
        }

        public List<ResultView> Views
        {
            get => _views;
            set => _views = value;
        }

#pragma warning disable CA1416
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, uint msg, int wParam, int lParam);
#pragma warning restore CA1416

        private void OnTooltipTimerTick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire once per pending tooltip. Empty or missing
            // text shows nothing.
            _toolTipTimer.Enabled = false;
            if (_toolTipValue != null && !string.IsNullOrEmpty(_toolTipValue.First))
            {
                _tooltip.Hide(this);
                const uint TTM_SETMAXTIPWIDTH = 0x0418;

                // Reads the native tooltip window handle through the non-public Handle property,
                // then sets a maximum tip width of 200 pixels so long text wraps.
                var tooltipHandle = (IntPtr)typeof(ToolTip).InvokeMember("Handle",
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty,
                    null, _tooltip, null);
#pragma warning disable CA1416
                SendMessage(tooltipHandle, TTM_SETMAXTIPWIDTH, 0, 200);
#pragma warning restore CA1416

                // The tooltip is placed at the rectangle's left edge, 20 pixels below its bottom.
                _tooltip.Show(_toolTipValue.First, this, new Point(_toolTipValue.Second.X, _toolTipValue.Second.Bottom + 20));
            }
        }
    }

    /// <summary>
    /// Draws a periodogram of one signal as a time-frequency image. Bitmaps from the cache are
    /// stretched across the time axis and cropped to the frequency range held in the z axis.
    /// </summary>
    internal class Signal3DResultView : ResultView, BraneRix.UI.Core.Polygons.IPolygonCacheOwner, INotifyAsynchWorkDone
    {
        private BitmapCache _bitmapCache;
        private ISignal _signal;
        private ISignal _sourceSignal;
        private readonly BraneRix.UI.Core.ValueAxis _valueAxis;
        private BraneRix.UI.Core.ValueAxis _zAxis;
        /// <summary>
        /// False until the z axis has been set from the signal's sampling rate. SetSignal resets it
        /// so that a new signal recomputes the range.
        /// </summary>
        private bool _axisSet;
        private BitmapFetcher _fetcher = new BitmapFetcher();
        /// <summary>
        /// Half the source sampling rate, which the crop maths treats as the frequency at the top
        /// of each bitmap. It stays 25 until a source signal sets it on the first draw.
        /// </summary>
        private double _bandwidth = 25;
        /// <summary>
        /// Cap on the upper end of the initially visible frequency range.
        /// </summary>
        private double _maxBandwidth = 15;

        public Signal3DResultView(ISignal signal, SleepPlotInfo info, int height, string initialColorMapLabel = null)
            : base(info, height)
        {
            _zAxis = new BraneRix.UI.Core.ValueAxis();
            _valueAxis = new BraneRix.UI.Core.ValueAxis
            {
                Height = height
            };
            // Order matters here: the value axis must exist before SetSignal hands it to the
            // bitmap cache, and the color map can reach the cache only after SetSignal has created
            // it.
            SetSignal(signal);
            SetInitialColorMap(initialColorMapLabel);

            _valueAxis.SetLowHigh(0, 0.00001);
        }

        public override void Dispose()
        {
            _fetcher.Dispose();
            _bitmapCache = null;
            _signal = null;
            _sourceSignal = null;
            _zAxis = null;
            _fetcher = null;
        }

        // public for the provider
        public void SetColorMap(ColorMap map)
        {
            // Does nothing when no bitmap cache exists.
            _bitmapCache?.SetColorMap(map);
        }

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Graphics.ResetClip doesn't work on Mono, so don't assume this is set already.
            canvas.SetClip(LayoutBounds);
            var bounds = Bounds;        // X and Y equal the wave point and Y margin
            // Keeps the value axis in step with the current layout height before the bitmaps are
            // drawn. Base drawing runs afterwards and paints over the image.
            _valueAxis.Height = bounds.Height;
            DrawSignal(canvas, bounds, isPrinting);

            base.Draw(canvas, isPrinting);
        }

        protected virtual void DrawSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
        {
            if (_signal != null)
            {
                Draw3DSignal(canvas, bounds, isPrinting);
            }
        }

        private void Draw3DSignal(Graphics canvas, Rectangle bounds, bool isPrinting)
        {
            // Runs once per signal, on the first draw where the signal has sessions. For example,
            // a source session sampled at 200 gives a bandwidth of 100, so the visible range is 0
            // to 15 while the axis may span 0 to 100; a rate of 20 gives 0 to 10.
            if (!_axisSet && (_signal != null) && (_signal.Sessions.Count > 0))
            {
                var sourceSignal = _signal as ISourceSignal;
                if (sourceSignal != null)
                {
                    _bandwidth = sourceSignal.Sources[0].Sessions[0].SamplingRate / 2.0;
                }

                _zAxis.SetLowHigh(0, Math.Min(_maxBandwidth, _bandwidth));
                _zAxis.Max = _bandwidth;
                _zAxis.Min = 0;
                _axisSet = true;
                Info.RaiseViewAxisNeedsRedrawing(this);
            }

            // Requests bitmaps up to whichever is later, the visible end or the signal's stop
            // time.
            DateTime endTime = Info.TimeAxis.High;
            if (Info.TimeAxis.High < _signal.StopTime)
            {
                endTime = _signal.StopTime;
            }

            // Calculate and completely draw the entire visible range in the background if this is not
            // being printed.
            _bitmapCache.CalculateInBackground = !isPrinting;

            // GetBitmap may return multiple bitmaps.
            foreach (var part in _bitmapCache.GetBitmap(Info.TimeAxis.Low, endTime))
            {
                if (part.Bitmap != null)
                {
                    // Map this bitmap's dates to pixels.
                    int x1 = (int)Info.TimeAxis.DateToPixel(part.From);
                    int x2 = (int)Info.TimeAxis.DateToPixel(part.To);

                    // Map this value axis' area to pixels within the bitmap.
                    int lower = (int)((_zAxis.Low / _bandwidth) * part.Bitmap.Height);
                    int upper = (int)((_zAxis.High / _bandwidth) * part.Bitmap.Height);

                    // The horizontal placement comes from the time-axis pixels of the part's start
                    // and end, offset by the view's X.
                    Rectangle dst = new Rectangle(bounds.X + x1, bounds.Y, x2 - x1, Height);
                    Rectangle src = new Rectangle(0, part.Bitmap.Height - upper, part.Bitmap.Width - 1, (upper - lower));
                    canvas.DrawImage(part.Bitmap, dst, src, GraphicsUnit.Pixel);
                }
            }
        }

        public void SetSignal(ISignal signal)
        {
            // The raw signal is kept as SourceSignal, while the displayed signal is the
            // periodogram derived from it.
            _sourceSignal = signal;
            // Without the periodogram plugin no signal or bitmap cache is created.
            var periodogram = (ICustomDerivedSignalPlugin)Info.Workspace.Application.Plugins.Find("BraneRix.Periodogram");
            if (periodogram != null)
            {
                var per = (IDerivedSignal)periodogram.CreateSignal();
                ((ISourceSignal)per).Add(signal);
                per.Initialize();
                signal = per;

                _signal = signal;

                _bitmapCache = new BitmapCache(this, Info.TimeAxis, _valueAxis, _signal, _fetcher);
                _axisSet = false;
            }
        }

        public void SetInitialColorMap(string preferredColorMapLabel = null)
        {
            // An explicit label wins; otherwise the saved application setting is used. If neither
            // matches a periodogram map by label, the high-contrast map is used.
            var savedColorMapLabel = preferredColorMapLabel;
            if (string.IsNullOrEmpty(savedColorMapLabel))
            {
                savedColorMapLabel = Info.Workspace.Application.Settings.GetStringValue("OverviewSheetColorMap", "");
            }

            ColorMap currentColorMap = null;
            foreach (var map in ColorMap.PeriodogramMaps)
            {
                if (map.Label == savedColorMapLabel)
                {
                    currentColorMap = map;
                    break;
                }
            }

            if (currentColorMap == null)
            {
                currentColorMap = ColorMap.HighContrast();
            }

            // The value range is fixed at 0 to 0.0002 whichever map was chosen.
            currentColorMap.MinValue = 0;
            currentColorMap.MaxValue = 0.0002;
            SetColorMap(currentColorMap);
        }

        internal BraneRix.UI.Core.ValueAxis ZAxis
        {
            get => _zAxis;
        }

        public override void Clear()
        {
            _bitmapCache?.Clear();
        }

        public BraneRix.UI.Core.ValueAxis ValueAxis
        {
            get => _valueAxis;
        }

        public ISignal SourceSignal
        {
            get => _sourceSignal;
        }

        public ISignal Signal
        {
            get => _signal;
        }

        internal BitmapCache Cache
        {
            get => _bitmapCache;
        }

        public override void UpdateWithNewData()
        {
        }

        public void UpdatePart(BraneRix.UI.Core.Polygons.PolygonPart part)
        {
            // A redraw is requested only for parts that hold data; empty parts cause no repaint.
            if (!part.IsEmpty)
            {
                Info.RaiseViewNeedsRedraw(this);
            }
        }

        #region INotifyAsychWorkDone Members

        public INotifyAsynchWorkDone NotifyAsyncWorkDone => this;

        /// <summary>
        /// Forwards the result to the receiver directly, on the calling thread.
        /// </summary>
        public void NotifyWorkDone(IWorkDone receiver, object workItem)
        {
            receiver.WorkDone(workItem);
        }

        #endregion
    }

    /// <summary>
    /// Snoring row showing one snore trace chosen by priority, with a green snore-train marker row
    /// centered inside the trace.
    /// </summary>
    internal class SnoringView : GroupView
    {
        private readonly SignalView _snoreSignalView;
        private bool _dbTrace;
        private readonly List<SignalType> _signalPriorityOrder;
        private SignalType _displayedSignalType;

        #region Initialization

        public SnoringView(SleepPlotInfo info)
            : base(info)
        {
            AxisImage = Images.Snoring_24;
            AxisLabel = Strings.Snoring;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            // Earlier entries are preferred: the dB envelope first, then pressure, then flow.
            _signalPriorityOrder = new List<SignalType>
            {
                SignalType.Parse("Snore.Envelope", "Audio.dB"),
                SignalType.Parse("Snore", "Pressure"),
                SignalType.Parse("Snore", "Flow")
            };

            // Listens for signals added later, so that a better-ranked snore signal can replace
            // the one shown.
            Info.Workspace.Recording.Signals.SignalAdded += OnSignalAdded;

            _snoreSignalView = new SignalView(Info, 32) { Visible = false }; // Start hidden so it doesn't snap on during the splash screen startup phase if we end up not displaying.
            AddChild(_snoreSignalView);

            const int markHeight = 10;
            // (32 - 10) / 2 = 11 centers the 10-pixel mark in the 32-pixel trace. The mark is a
            // child of the trace, not of the group.
            int markMargin = (32 - markHeight) / 2;
            PeriodView snoreMarkView = new PeriodView(Info, markHeight, Color.Green, FullTypes.Snore.Train, true)
            {
                AutoArrange = false,
                YMargin = markMargin
            };
            _snoreSignalView.AddChild(snoreMarkView);

            InitializeSnoreSignal();
        }

        private void OnSignalAdded(object sender, SignalEventArgs e)
        {
            SignalType addedSignalType = e.Signal.Info.Type;

            // Ignores types that are not in the priority list, and the type already shown.
            if (!_signalPriorityOrder.Contains(addedSignalType) || (_displayedSignalType != null && _displayedSignalType.Equals(addedSignalType)))
            {
                return;
            }

            int addedSignalTypeIndex = _signalPriorityOrder.IndexOf(addedSignalType);
            int displayedSignalTypeIndex = _signalPriorityOrder.IndexOf(_displayedSignalType);

            // Switches only to a better-ranked type. For example, with Snore/Flow shown (index 2),
            // adding Snore/Pressure (index 1) reinitializes, while adding Flow when Pressure is
            // shown does nothing. With nothing shown, any listed type reinitializes.
            if (_displayedSignalType == null || addedSignalTypeIndex < displayedSignalTypeIndex)
            {
                InitializeSnoreSignal();
            }
        }

        private void InitializeSnoreSignal()
        {
            _snoreSignalView.Initialize(GetSnoreSignal);
            // The dB ticks depend on _dbTrace, which GetSnoreSignal sets when it picks the dB
            // envelope. This class never sets it back to false.
            if (_dbTrace)
            {
                // The tick fractions 0.2 and 0.8 label the 100 dB and 60 dB levels.
                AxisTicks = new List<(string label, double yPosition)>()
                {
                    ("100", 0.2),
                    ("60",0.8)
                };
            }
        }

        private ISignal GetSnoreSignal()
        {
            ISignal snoreSignal = null;
            // Takes the first listed type for which CreateSignal yields a signal and records it as
            // the displayed type. If no type yields a signal, the displayed type is cleared.
            foreach (var signalType in _signalPriorityOrder)
            {
                snoreSignal = CreateSignal(signalType);
                if (snoreSignal != null)
                {
                    _displayedSignalType = signalType;
                    break;
                }
            }

            if (snoreSignal == null)
            {
                _displayedSignalType = null;
                return null;
            }

            // The value range follows the signal: 55 to 110 for the dB envelope, 0 to 0.002 when
            // the unit contains "bar", -40 to 40 when it contains "snoring", and -1 to 1
            // otherwise. The unit checks ignore case.
            if (snoreSignal.Info.Type.SubType == "Audio.dB")
            {
                _snoreSignalView.ValueAxis.SetLowHigh(55, 110);
                _dbTrace = true;
                AxisLabel += " dB";
            }
            else if (snoreSignal.Info.Unit.ToLower().Contains("bar"))
            {
                _snoreSignalView.ValueAxis.SetLowHigh(0, 0.002d);
            }
            else if (snoreSignal.Info.Unit.ToLower().Contains("snoring"))
            {
                _snoreSignalView.ValueAxis.SetLowHigh(-40, 40);
            }
            else
            {
                _snoreSignalView.ValueAxis.SetLowHigh(-1, +1);
            }

            return snoreSignal;
        }
        #endregion

        #region Drawing

        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Faint reference lines at 60, 80 and 100 dB are drawn one pixel above each level's
            // pixel. They are drawn before base drawing, so the trace lies over them.
            if (_dbTrace)
            {
                var snoreBounds = _snoreSignalView.Bounds;
                float[] dBtoDraw = { 60, 80, 100 };
                foreach (var db in dBtoDraw)
                {
                    float y = _snoreSignalView.ValueAxis.ValueToPixel(db);
                    using (Pen blu = new Pen(Color.FromArgb(70, Color.CornflowerBlue)))
                    {
                        canvas.DrawLine(blu, new PointF(0, snoreBounds.Y + y - 1), new PointF(snoreBounds.Right, snoreBounds.Y + y - 1));
                    }
                }
            }
            base.Draw(canvas, isPrinting);
        }
        #endregion
    }

    /// <summary>
    /// Oxygen saturation row: a trace scaled 80 to 100 with desaturation markers, plus a ring on
    /// the lowest value in the in-bed period. Clicking the ring moves the workspace sync time to
    /// that point.
    /// </summary>
    internal class OximeterResultView : GroupView
    {
        private readonly SignalView _sp02SignalView;
        private double _minValue;
        /// <summary>
        /// DateTime.MinValue means no minimum is known, and it hides the ring.
        /// </summary>
        private DateTime _minValueTime;
        /// <summary>
        /// True while the pointer is over the ring; it picks the ring's color and lets MouseDown
        /// act.
        /// </summary>
        private bool _mouseInMin;
        private const int _indicatorRadius = 4;
        private const int _indicatorThickness = 2;

        #region Initialization
        public OximeterResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisImage = Images.Desaturation_24;
            AxisLabel = Strings.Desaturation;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            const int h = 32;

            _sp02SignalView = new SignalView(Info, h) { YMargin = 25 };
            _sp02SignalView.ValueAxis.SetLowHigh(80, 100);
            AddChild(_sp02SignalView);

            const int markHeight = 10;
            PeriodView spo2DesatMarkView = new PeriodView(Info, markHeight, Color.CornflowerBlue, Types.OxygenSaturation, true)
            {
                AutoArrange = false,
                YMargin = 10
            };
            AddChild(spo2DesatMarkView);

            _sp02SignalView.Initialize(GetSignal);

            AxisTicks = new List<(string label, double yPosition)>(new[]
            {
                ((100).ToString(), 0.45),
                ((80).ToString(), 0.8)
            });
        }

        private ISignal GetSignal()
        {
            return SignalUtility.GetSaturationSignal(Info.Workspace);
        }

        public override bool MouseDown(Point pt, MouseButtons whichButton)
        {
            if (_mouseInMin)
            {
                // Moves the workspace sync time to the minimum and consumes the click.
                Info.Workspace.SetSyncTime(null, _minValueTime);
                return true;
            }

            return false;
        }

        public override void DrawInTopLayer(Graphics canvas)
        {
            base.DrawInTopLayer(canvas);
            // Any exception while drawing the ring is caught and ignored; the base top-layer
            // drawing has already run by then.
            try
            {
                canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (_minValueTime != DateTime.MinValue)
                {
                    var bounds = _sp02SignalView.LayoutBounds;
                    var indicatorRect = MinValueBounds;
                    using (var pen = new Pen(_mouseInMin ? Colors.Green.Primary : Colors.Gold.Primary, _indicatorThickness))
                    {
                        // The ring is drawn only when it overlaps the trace bounds grown by 6
                        // pixels up and down, and it is clipped to that area.
                        bounds.Inflate(0, 6);
                        if (bounds.IntersectsWith(indicatorRect))
                        {
                            canvas.SetClip(bounds);
                            canvas.DrawEllipse(pen, indicatorRect);
                            canvas.ResetClip();
                        }
                    }
                    canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }
            catch
            {
            }
        }

        private Rectangle MinValueBounds
        {
            get
            {
                var bounds = _sp02SignalView.LayoutBounds;
                var x = (int)Info.TimeAxis.DateToPixel(_minValueTime);
                var y = (int)_sp02SignalView.ValueAxis.ValueToPixel(_minValue);
                // An 8 × 8 square centered on the minimum's time and value pixels. If its top
                // falls below bounds.Bottom - 4 it is pulled up: with bounds.Y 100, a bottom of
                // 132 and a value pixel of 40, a top of 136 becomes 128.
                var r = new Rectangle(x - _indicatorRadius, bounds.Y - _indicatorRadius + y, 2 * _indicatorRadius, 2 * _indicatorRadius);
                if (r.Top > bounds.Bottom - _indicatorRadius) // pixels may be above high of the value axis
                {
                    r.Y = bounds.Bottom - _indicatorRadius;
                }
                return r;
            }
        }
        #endregion

        public override void MouseMove(Point pt)
        {
            // A redraw is requested only when the hover state changes, not on every move.
            if (MinValueBounds.Contains(pt))
            {
                if (!_mouseInMin)
                {
                    _mouseInMin = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else if (_mouseInMin)
            {
                _mouseInMin = false;
                Info.RaiseViewNeedsRedraw(this);
            }

            base.MouseMove(pt);
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportPeriod)
        {
            // With no signal or no sessions, the previous minimum and the base results stay as
            // they are.
            if (_sp02SignalView.Signal == null || _sp02SignalView.Signal.Sessions.Count == 0)
            {
                return;
            }

            var stats = SignalDisplayUtilities.GetDesatSignalStatistics(_sp02SignalView.Signal, reportPeriod.InBed);
            // Without a minimum, the ring is hidden and the hover state is cleared; the base
            // results are not updated in that case.
            if (stats?.Min == null)
            {
                _minValueTime = DateTime.MinValue;
                _mouseInMin = false;
                return;
            }

            double value = stats.Min.Value;
            _minValueTime = stats.Min.Time;

            // A NaN value keeps the previous value, while the time still moves to the new minimum.
            if (!double.IsNaN(value))
            {
                _minValue = value;
            }

            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }
    }

    /// <summary>
    /// Apnea row made of three marker rows, shown whenever it is active even with no signal.
    /// Central and mixed apneas share one row through a bitwise OR of their types.
    /// </summary>
    internal class ApneaResultView : GroupView
    {
        #region Initialization
        public ApneaResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisImage = Images.Apneas_24;
            AxisLabel = Strings.Apneas;
            Visibility = GroupViewVisibility.AlwaysWhenActive;

            // If all three markers stack, 3 × (10 + 5) = 45, which GroupView.Height raises to this
            // 50-pixel minimum.
            MinimumHeight = 50;

            int yMargin = 5;
            const int markHeight = 10;
            PeriodView oaMarkView = new PeriodView(Info, markHeight, Colors.Orange.Primary, Lorvitor.ComponentModel.FullTypes.Apnea.Obstructive, true)
            {
                YMargin = yMargin
            };
            AddChild(oaMarkView);
            PeriodView caMarkView = new PeriodView(Info, markHeight, Colors.Red.SixtyPercent, Lorvitor.ComponentModel.FullTypes.Apnea.Central | Lorvitor.ComponentModel.FullTypes.Apnea.Mixed, true)
            {
                YMargin = yMargin
            };
            AddChild(caMarkView);
            PeriodView haMarkView = new PeriodView(Info, markHeight, Colors.Blue.Primary, Types.Hypopnea, true)
            {
                YMargin = yMargin
            };
            AddChild(haMarkView);

            // The fractions 0.2, 0.5 and 0.8 label the three marker rows in the order they were
            // added.
            AxisTicks = new List<(string label, double yPosition)>(new[]
            {
                (Strings.OA, 0.2),
                (Strings.CA + " + " + Strings.MA, 0.5),
                (Strings.H, 0.8)
            });
        }
        #endregion
    }

    internal class MovementResultView : GroupView
    {
        #region Initialization
        public MovementResultView(SleepPlotInfo info)
            : base(info)
        {
            AxisImage = Images.Movement_24;
            AxisLabel = Strings.Movement;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            const int movementHeight = 32;
            const int movementMarkHeight = 10;
            // (32 - 10) / 2 = 11 centers the movement mark on the trace it overlays.
            const int movementMarkMargin = (movementHeight - movementMarkHeight) / 2;

            SignalView movementSignalView = new SignalView(info, movementHeight);
            movementSignalView.ValueAxis.SetLowHigh(0, 2);
            // Starts hidden; under ActiveAndAnySignalViewVisible the group shows only once this
            // trace becomes visible.
            movementSignalView.Visible = false;

            AddChild(movementSignalView);

            PeriodView movementMarkView = new PeriodView(info, movementMarkHeight, Colors.Orange.EightyPercent, Lorvitor.ComponentModel.FullTypes.Activity.Movement, true)
            {
                AutoArrange = false,
                YMargin = movementMarkMargin
            };
            AddChild(movementMarkView);

            movementSignalView.Initialize(GetSignal);
        }

        private ISignal GetSignal()
        {
            return CreateSignal(SignalType.Parse("Activity"));
        }
        #endregion
    }

    /// <summary>
    /// Container view whose height and visibility come from its child views. The base is given a
    /// height of 0 because Height is computed here.
    /// </summary>
    internal class GroupView : ResultView
    {
        private bool _isActive = true;

        public GroupView(SleepPlotInfo info)
            : base(info, 0)
        {
        }

        protected GroupViewVisibility Visibility { get; set; }

        public override void Clear()
        {
            foreach (ResultView child in Children)
            {
                child.Clear();
            }
        }

        public override void Dispose()
        {
            foreach (ResultView child in Children)
            {
                child.Dispose();
            }
        }

        /// <summary>
        /// Assignments are ignored. Visibility is computed from Active and, depending on the mode,
        /// from whether any child, or any SignalView child, is visible. Unrecognized modes behave
        /// like AlwaysWhenActive.
        /// </summary>
        public override bool Visible
        {
            get
            {
                switch (Visibility)
                {
                    case GroupViewVisibility.ActiveAndAnyChildVisible:
                        if (this.Active)
                        {
                            return Children.Any(c => c.Visible);
                        }
                        return false;
                    case GroupViewVisibility.ActiveAndAnySignalViewVisible:
                        var anyChildSignalViewVisible = Children.Any(c => c is SignalView && c.Visible);
                        return Active && anyChildSignalViewVisible;
                    case GroupViewVisibility.AlwaysWhenActive:
                    default:
                        return this.Active;
                }
            }
            set
            {
            }
        }

        public virtual bool Active
        {
            get { return _isActive; }
            set
            {
                // Listeners are told only when the value actually changes.
                if (_isActive != value)
                {
                    _isActive = value;
                    Info.RaiseVisibleChanged(this);
                }
            }
        }

        public override int Height
        {
            get
            {
                // Auto-arranged children stack, so their heights plus margins add up; the other
                // children overlay the group, so only the tallest counts. For example, two stacked
                // zero-margin 32-pixel traces give 64, and an overlaid 10-pixel marker with margin
                // 27 gives 37, so the height is 64 unless MinimumHeight is larger.
                int heightFromChildrenWithAutoArrange = 0;
                int maxHeightFromChildrenWithoutAutoArrange = 0;
                foreach (ResultView child in Children)
                {
                    if (child.AutoArrange)
                    {
                        heightFromChildrenWithAutoArrange += child.Height + child.YMargin;
                    }
                    else
                    {
                        maxHeightFromChildrenWithoutAutoArrange = Math.Max(maxHeightFromChildrenWithoutAutoArrange, child.Height + child.YMargin);
                    }
                }

                return Math.Max(Math.Max(heightFromChildrenWithAutoArrange, maxHeightFromChildrenWithoutAutoArrange), this.MinimumHeight);
            }
        }

        public int MinimumHeight { get; set; }

    }
}
