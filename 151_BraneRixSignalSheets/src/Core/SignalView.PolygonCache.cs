// One signal's trace on a signal sheet, written from its callers and subclasses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using BraneRix.UI.Forms.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Draws one signal's trace inside a time view. The shown signal is either the source signal or
    /// that signal wrapped in the display filters chosen on the view. A lazily built polygon cache
    /// turns the shown signal into point polygons for the visible pixel range and the value axis.
    /// Draw sizes the axis, clips, paints the grid and shifts each ready polygon part into canvas
    /// coordinates. Changes to the value axis, time span, filters or swipe state empty the cache,
    /// and rebuilding the filters also drops it. The view passes itself to the cache as owner:
    /// UpdatePart redraws for parts with content, and NotifyWorkDone hands finished work items back
    /// to their receiver.
    /// </summary>
    public class SignalView : TimeView, ISignalView, IPolygonCacheOwner, INotifyAsynchWorkDone
    {
        /// <summary>
        /// _signal is the source signal; _shownSignal is what gets drawn, either the same object or
        /// _signal wrapped by CreateFilter.
        /// </summary>
        private ISignal _signal, _shownSignal;
        private readonly ISignalSheet _sheet;
        private readonly ValueAxis _valueAxis = new ValueAxis();
        private readonly PolygonFetcher _fetcher;
        /// <summary>
        /// Built on the first read of Cache and set back to null by CreateFilter, so the next read
        /// builds one over the new shown signal.
        /// </summary>
        private PolygonCache _cache;
        private Color _signalColor = Color.Black;
        private MarkerKey _markerKey;
        private IEventGroup _markerGroup;
        private bool _drawTimeAxis, _drawAxisGrid = true, _drawAxisGridBordered, _drawBorder;
        private float _penWidth = 1;

        public SignalView(ISignal signal, ITimeAxis timeAxis, PolygonFetcher fetcher) : this(signal, null, timeAxis, fetcher)
        {
        }

        /// <summary>
        /// With a null signal, the label, the axis range and the marker key stay unset. The axis
        /// change handler is hooked in both cases.
        /// </summary>
        public SignalView(ISignal signal, ISignalSheet sheet, ITimeAxis timeAxis, PolygonFetcher fetcher) : base(timeAxis)
        {
            _signal = _shownSignal = signal;
            _sheet = sheet;
            _fetcher = fetcher;
            Label = signal?.Info.Label;
            if (signal != null) {
                // The value axis starts on the signal's physical range; the centring, scaling and
                // shifting methods below all work from this range.
                _valueAxis.SetLowHigh(signal.Info.PhysicalMinimum, signal.Info.PhysicalMaximum);
                _markerKey = new MarkerKey(MarkerType.Empty, signal.Info.Type);
                bool unipolar = true;
                ImpedancePeriods = new ImpedancePeriods(null, unipolar);
            } else {
                ImpedancePeriods = new ImpedancePeriods(null, true);
            }
            // Cached polygons are computed against this value axis, so any axis change empties
            // them.
            _valueAxis.AxisChanged += (s, e) => ClearCache();
        }

        public override ISignal Signal => _signal;

        /// <summary>The state of the trace's electrode at the sheet's time marker.</summary>
        public ImpedancePeriods ImpedancePeriods { get; private set; }

        /// <summary>
        /// Takes the workspace from the sheet when one was given, else from the canvas's document
        /// when the canvas is a SignalCanvas; null when neither is available.
        /// </summary>
        public IWorkspace Workspace => (_sheet ?? (Canvas as SignalCanvas)?.Document)?.Workspace;

        /// <summary>Shows another signal (e.g. the same type in another recording) in this view.</summary>
        public void SubstituteSignal(ISignal signal)
        {
            // Only the source is replaced; CreateFilter rebuilds the filter chain on it, drops the
            // cache and redraws.
            _signal = signal;
            CreateFilter();
        }

        #region Polygon cache

        protected PolygonCache Cache
        {
            get {
                // Stays null while there is no signal, so callers must check for null. The cache
                // captures _shownSignal as it is when the cache is created.
                if (_cache == null && _signal != null)
                    _cache = new PolygonCache(this, TimeAxis, _valueAxis, _shownSignal, _fetcher) { CalculateInBackground = _calculateInBackground };
                return _cache;
            }
        }

        private bool _calculateInBackground;

        public virtual bool CalculateInBackground
        {
            get { return _calculateInBackground; }
            // Kept in a field so that a cache created later picks the setting up; it is also
            // pushed to an existing cache.
            set { _calculateInBackground = value; if (_cache != null) _cache.CalculateInBackground = value; }
        }

        protected virtual void ClearCache()
        {
            // Empties the cache's contents but keeps the instance, so it still draws the same
            // shown signal.
            _cache?.Clear();
        }

        public void UpdatePart(PolygonPart part)
        {
            // Empty parts bring nothing new to draw, so only parts with content cause a redraw.
            if (!part.IsEmpty)
                Redraw();
        }

        public INotifyAsynchWorkDone NotifyAsyncWorkDone => this;

        public void NotifyWorkDone(IWorkDone receiver, object workItem)
        {
            // Hands the finished item straight back to its receiver, synchronously on the calling
            // thread.
            receiver.WorkDone(workItem);
        }

        #endregion

        #region Drawing

        public override void Draw(DrawEventArgs args)
        {
            base.Draw(args);
            Rectangle bounds = PixelBounds;
            // A zero or negative area has nothing to draw; returning here also keeps the value
            // axis height from being set to zero.
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            // The axis maps values to pixels over the current height, so the height is refreshed
            // on every draw before the grid and the trace use it.
            _valueAxis.Height = bounds.Height;
            Graphics canvas = args.Canvas;
            // Saving the state lets finally undo the clip set below, even if drawing throws.
            GraphicsState state = canvas.Save();
            try {
                if (ClipTrace)
                    canvas.IntersectClip(bounds);
                if (DrawAxisGrid)
                    DrawGrid(canvas, bounds, TimeAxis, _valueAxis, false);
                DrawSignal(canvas, bounds, bounds.Left, bounds.Right, args);
            } finally {
                canvas.Restore(state);
            }
        }

        protected virtual void DrawGrid(Graphics canvas, Rectangle bounds, ITimeAxis timeAxis, IValueAxis yAxis, bool drawMinors)
        {
            // The major and minor pens are translucent grays, at alpha 40 and 20 out of 255.
            using (var major = new Pen(Color.FromArgb(40, Color.Gray)))
            using (var minor = new Pen(Color.FromArgb(20, Color.Gray)))
                DrawValueAxisGrid(canvas, bounds, yAxis, major, minor, drawMinors);
        }

        protected virtual void DrawValueAxisGrid(Graphics canvas, Rectangle bounds, IValueAxis yAxis, Pen majorGridPen, Pen minorGridPen, bool drawMinors)
        {
            // Without a positive step the loop below would never advance.
            if (!yAxis.IsValid || yAxis.MajorStep <= 0)
                return;
            for (double v = yAxis.CalculateFirstMajor(yAxis.Low); v <= yAxis.High; v += yAxis.MajorStep) {
                float y = yAxis.ValueToPixel(v) + bounds.Y;
                // Only lines strictly inside the bounds are drawn; a line falling exactly on Top
                // or Bottom is left out.
                if (y > bounds.Top && y < bounds.Bottom)
                    canvas.DrawLine(majorGridPen, bounds.X, y, bounds.Right, y);
            }
        }

        /// <summary>Draws the trace between the pixels pfrom and pto (canvas coordinates).</summary>
        protected virtual void DrawSignal(Graphics canvas, Rectangle bounds, int pfrom, int pto, DrawEventArgs args)
        {
            PolygonCache cache = Cache;
            // There is no cache while the view has no signal.
            if (cache == null)
                return;
            long offset = StudyCanvas != null ? StudyCanvas.XLocation : 0;
            // The range is in time-axis pixels: the canvas scroll position plus the distance from
            // the trace's left edge. For example, XLocation 1000, bounds.X 50, pfrom 50 and pto
            // 650 give 1000 to 1600.
            var range = new Lorvitor.ComponentModel.Range(offset + pfrom - bounds.X, offset + pto - bounds.X);
            cache.SetScreenRange(range);
            using (var pen = new Pen(_signalColor, _penWidth)) {
                foreach (PolygonPart part in cache.GetPolygon(range)) {
                    // Parts that are not ready yet are skipped on this pass.
                    if (!part.IsReady)
                        continue;
                    Point[] points = part.Points;
                    var shifted = new Point[points.Length];
                    for (int i = 0; i < points.Length; i++) {
                        int y = Inverted ? bounds.Height - points[i].Y : points[i].Y;
                        // Points are relative to their part's range start. To get canvas x, add
                        // the start, subtract the scroll offset and add bounds.X: start 1200,
                        // offset 1000, point x 5 and bounds.X 50 give 255. Inverted mirrors y
                        // within the trace height.
                        shifted[i] = new Point((int)(part.Range.Start - offset) + points[i].X + bounds.X, y + bounds.Y);
                    }
                    if (DrawAsStepPlot)
                        shifted = shifted.SelectMany((p, i) => i == 0 ? new[] { p } : new[] { new Point(p.X, shifted[i - 1].Y), p }).ToArray();
                    if (FillPlot)
                        using (var brush = new SolidBrush(Color.FromArgb(128, _signalColor)))
                            canvas.FillPolygon(brush, shifted.Concat(new[] { new Point(shifted[shifted.Length - 1].X, bounds.Bottom), new Point(shifted[0].X, bounds.Bottom) }).ToArray());
                    // The line is drawn after the fill so it stays on top of it.
                    canvas.DrawLines(pen, shifted);
                }
            }
        }

        public override int DrawValueAxis(Graphics canvas, Rectangle axisBounds, double opacity, Color backColor, bool uiRendering)
        {
            return DrawValueAxisContent(canvas, axisBounds, opacity, backColor, uiRendering);
        }

        protected virtual int DrawValueAxisContent(Graphics canvas, Rectangle axisBounds, double opacity, Color backColor, bool uiRendering)
        {
            return _valueAxis.DrawAxis(canvas, axisBounds, opacity, backColor, uiRendering, string.Empty);
        }

        /// <summary>Bounds of a marker on this trace (canvas coordinates).</summary>
        public virtual Rectangle GetMarkerPixelBounds(Marker marker)
        {
            // X is converted as in DrawSignal, from the time-axis pixel minus the scroll offset.
            // The width is at least one pixel so that very short markers still show. The marker
            // spans the trace's full height.
            long offset = StudyCanvas != null ? StudyCanvas.XLocation : 0;
            int x = (int)(TimeAxis.DateToPixel(marker.Period.From) - offset);
            int width = Math.Max(1, TimeAxis.TimeSpanToPixels(marker.Period.Duration));
            Rectangle bounds = PixelBounds;
            return new Rectangle(x, bounds.Y, width, bounds.Height);
        }

        public Rectangle GetMarkerBounds(Marker marker, Graphics graphics) => GetMarkerPixelBounds(marker);

        /// <summary>The application's event types (the view's default marker type is looked up in them).</summary>
        public IEventManager MarkerTypes => Workspace?.Application.Events;

        protected static bool DeleteObject(IntPtr handle) => WindowsAPI.DeleteObject(handle);

        // The value-axis lines (Signal3DView moves them with MoveAxisLineMouseTask): their values and the one under the pointer.
        protected List<double> _axisLines = new List<double>();
        /// <summary>
        /// -1 means that no axis line is selected.
        /// </summary>
        protected int _selectedAxisLine = -1;

        /// <summary>Draws a marker on the trace when it falls into one of the available periods.</summary>
        public void InternalDrawMarker(DrawEventArgs args, Graphics gr, Periods availablePeriods, Marker selected, Marker marker, bool visible, IEventType type)
        {
            // Markers without a type are never drawn; invisible ones are drawn only while
            // ShowDeleted is true.
            if (type == null || !visible && !ShowDeleted)
                return;
            // A null or empty period list does not filter. Otherwise the marker must overlap at
            // least one period.
            if (availablePeriods != null && availablePeriods.Any() && !availablePeriods.Any(p => p.Overlaps(marker.Period)))
                return;
            // An invisible marker that reaches this point is drawn as deleted, which means faded.
            DrawMarker(args, marker, type, GetMarkerPixelBounds(marker), !visible);
        }

        private bool ShowDeleted => false;

        protected virtual void DrawMarker(DrawEventArgs args, Marker marker, IEventType type, Rectangle bounds, bool isDeleted)
        {
            // Deleted markers are drawn at 0.3 opacity and others at 0.8.
            MarkerDrawing.DrawMarker(marker, isDeleted ? 0.3f : 0.8f, double.NaN, string.Empty, type.Properties, bounds, false, args.Canvas);
        }

        #endregion

        #region ISignalView

        public ValueAxis ValueAxis => _valueAxis;
        IValueAxis ISignalView.ValueAxis => _valueAxis;

        public Color SignalColor
        {
            get { return _signalColor; }
            set { _signalColor = value; Redraw(); }
        }

        public bool ClipTrace { get; set; }
        public bool FillPlot { get; set; }
        public bool DrawAsStepPlot { get; set; }
        public bool DrawSampleSymbols { set { if (Cache != null) Cache.GatherSampleValues = value; } }
        public int SignalValueFontSize { get; set; } = 8;
        public bool ShowValues { get; set; }
        public bool LockAxis { get { return _valueAxis.LockAxis; } set { _valueAxis.LockAxis = value; } }
        public bool PowerlineFilter { get; set; }
        public bool EcgArtifactFilter { get; set; }
        public bool FrontalSignalDisplayFilter { get; set; }
        public bool Inverted { get; set; }
        public double LFF { get; set; }
        public double HFF { get; set; }
        public bool AutoCenterSignal { get; set; }
        public bool AutoScaleSignal { get; set; }
        /// <summary>
        /// The getter returns a copy. The setter copies the given values, and null becomes an empty
        /// list.
        /// </summary>
        public double[] AxisLines { get { return _axisLines.ToArray(); } set { _axisLines = new List<double>(value ?? new double[0]); } }
        public virtual MarkerType DefaultMarkerType { get; set; } = MarkerType.Empty;
        public TimeSpan? DefaultMarkerTypeLength { get; set; }

        public void SetAxisLowHigh(double low, double high)
        {
            _valueAxis.SetLowHigh(low, high);
            // Empties the cached polygons so the next draw recomputes them for the new range.
            ClearCache();
            Redraw();
        }

        /// <summary>Scales to the signal's physical range (whole) or to the values of its sessions in the axis range.</summary>
        public void SetAxisMinMax(bool visibleOnly, IWorkspace workspace)
        {
            if (_signal == null)
                return;
            // Starts from the physical range. With visibleOnly, it reads at most 1,000,000 samples
            // from the start of each session that overlaps the axis window, and drops NaN values.
            double min = _signal.Info.PhysicalMinimum, max = _signal.Info.PhysicalMaximum;
            if (visibleOnly) {
                var values = _signal.Sessions.InPeriod(TimeAxis.Min, TimeAxis.Max)
                    .SelectMany(s => s.ReadSamples(0, Math.Min(s.NumberOfSamples, 1000000), ReadOptions.ReturnFewerSamples) ?? new double[0])
                    .Where(v => !double.IsNaN(v)).ToArray();
                // With no readable values, the physical range is kept.
                if (values.Length > 0) {
                    min = values.Min();
                    max = values.Max();
                }
            }
            // A flat or inverted range (max not above min) leaves the axis unchanged.
            if (max > min)
                _valueAxis.SetLowHigh(min, max);
        }

        public void AutoCenter() => AutoCenterValueAxis();

        public virtual void AutoCenterValueAxis()
        {
            if (Cache == null) return;
            Cache.GetPolygonMinMax(out double min, out double max);
            if (max > min) {
                // Keeps the current range width and centres it on the polygon: range 100, min 10
                // and max 30 give centre 20, so the new range is -30 to 70.
                double half = _valueAxis.Range / 2;
                double center = (min + max) / 2;
                SetAxisLowHigh(center - half, center + half);
            }
        }

        public void AutoScale()
        {
            if (Cache == null) return;
            Cache.GetPolygonMinMax(out double min, out double max);
            // The axis is fitted to the polygon's min and max, but only when the two differ.
            if (max > min)
                SetAxisLowHigh(min, max);
        }

        /// <summary>
        /// A factor of 0.5 halves the range around the centre, making the trace taller; 2 doubles
        /// it. For example, centre 0 with range 100 becomes -25 to 25.
        /// </summary>
        public virtual void IncresePenDeflation() => ScaleRange(0.5);
        public virtual void DecreasePenDeflation() => ScaleRange(2);

        private void ScaleRange(double factor)
        {
            double center = _valueAxis.Center, half = _valueAxis.Range * factor / 2;
            SetAxisLowHigh(center - half, center + half);
        }

        /// <summary>
        /// Moves the axis by a tenth of its range. 0 to 100 becomes -10 to 90 here, so the trace is
        /// drawn higher.
        /// </summary>
        public void ShiftSignalUp() => SetAxisLowHigh(_valueAxis.Low - _valueAxis.Range / 10, _valueAxis.High - _valueAxis.Range / 10);
        public void ShiftSignalDown() => SetAxisLowHigh(_valueAxis.Low + _valueAxis.Range / 10, _valueAxis.High + _valueAxis.Range / 10);

        public virtual void CopySettingsFrom(ISignalView source)
        {
            // Copies only these settings. LFF, HFF and PowerlineFilter take effect once
            // CreateFilter rebuilds the chain, which this method does not call.
            SignalColor = source.SignalColor;
            Inverted = source.Inverted;
            ClipTrace = source.ClipTrace;
            LFF = source.LFF;
            HFF = source.HFF;
            PowerlineFilter = source.PowerlineFilter;
            SetAxisLowHigh(source.ValueAxis.Low, source.ValueAxis.High);
        }

        public virtual void EditProperties()
        {
        }

        public void JumpToNextSession() => JumpToSession(true);
        public void JumpToPreviousSession() => JumpToSession(false);

        private void JumpToSession(bool next)
        {
            if (_signal == null) return;
            DateTime low = TimeAxis.Low;
            ISession target = null;
            for (int i = 0; i < _signal.Sessions.Count; i++) {
                ISession s = _signal.Sessions[i];
                // Picks the session starting nearest after Low (next) or nearest before it. A
                // session starting exactly at Low is never chosen, and without a match the axis
                // stays put.
                if (next && s.StartTime > low && (target == null || s.StartTime < target.StartTime))
                    target = s;
                if (!next && s.StartTime < low && (target == null || s.StartTime > target.StartTime))
                    target = s;
            }
            if (target != null)
                TimeAxis.Low = target.StartTime;
        }

        public void Copy() => Copy(true, false);

        /// <summary>Puts the trace's samples on the clipboard: time and value a line, in the sheet's selections, else in the window.</summary>
        protected virtual void Copy(bool asData, bool asImage)
        {
            // Returns without touching the clipboard unless the copy is as data and there is a
            // shown signal.
            if (!asData || _shownSignal == null)
                return;
            var text = new System.Text.StringBuilder();
            // Uses the sheet's selections when there is at least one, else the visible time
            // window.
            var areas = SignalSheet != null && SignalSheet.Selections.Items.Length > 0
                ? SignalSheet.Selections.Items.Select(a => Tuple.Create(a.From, a.To)) : new[] { Tuple.Create(TimeAxis.Low, TimeAxis.High) };
            foreach (var area in areas)
                foreach (ISession session in _shownSignal.Sessions.FromTimeRange(area.Item1, area.Item2, false)) {
                    // The indexes are clamped to the session, with from at least 0 and to at most
                    // NumberOfSamples; an area that ends before from yields no samples.
                    long from = Math.Max(0, session.DateToIndex(area.Item1)), to = Math.Min(session.NumberOfSamples, session.DateToIndex(area.Item2));
                    double[] samples = to > from ? session.ReadSamples(from, to - from, ReadOptions.None) : new double[0];
                    for (int i = 0; i < samples.Length; i++)
                        text.Append(session.IndexToDate(from + i)).Append('\t').Append(samples[i]).AppendLine();
                }
            var data = new DataObject();
            data.SetData(DataFormats.Text, true, text.ToString());
            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// These sheet notifications empty the cache whenever what is on screen changes;
        /// UpdateWithNewData only redraws, and OnStartSwiping does nothing.
        /// </summary>
        public void OnTimeAxisSpanChanged() => ClearCache();
        public void UpdateWithNewData() => Redraw();

        public virtual void InvalidatePolygonIsScaled()
        {
            ClearCache();
        }

        public void NotifyNewSignalAdded() => ClearCache();
        public void OnNewSwipePageBegin() => ClearCache();
        public void OnStartSwiping() { }
        public void OnStopSwiping() => ClearCache();

        /// <summary>Draws the signal through the display filters set on the view: frontal, low and high cut-off and powerline, ECG artifact (against the recording's ECG).</summary>
        public void CreateFilter()
        {
            // The chain is rebuilt from the source each time, so filters never stack. The frontal
            // filter goes first and only for applicable types, then the cut-off and powerline
            // filter, then the ECG adaptive filter on the outside.
            _shownSignal = _signal;
            if (_signal != null) {
                if (FrontalSignalDisplayFilter && BraneRix.DataEngine.FrontalSignalDisplayFilter.ApplicableSignalTypes.Contains(_signal.Info.Type))
                    _shownSignal = new BraneRix.DataEngine.FrontalSignalDisplayFilter(_shownSignal);
                if (LFF > 0 || HFF > 0 || PowerlineFilter)
                    _shownSignal = new BraneRix.DataEngine.SignalDisplayFilter(_shownSignal, LFF, HFF, PowerlineFilter, false, _signal.IsOnline, false);
                // The ECG filter is added only when the recording has an EKG signal.
                ISignal ecg = EcgArtifactFilter ? Workspace?.Recording?.Signals[SignalTypes.EKG] : null;
                if (ecg != null)
                    _shownSignal = new BraneRix.DataEngine.EcgAdaptiveFilterSignal(_shownSignal, ecg);
            }
            ClearCache();
            // The cache captured the old shown signal, so it is dropped; the next Cache read
            // builds a new one.
            _cache = null;
            Redraw();
        }

        public virtual void AddAxisLine()
        {
            // The new line is placed at the axis's current centre value.
            _axisLines.Add(_valueAxis.Center);
        }

        public virtual void ClearAxisLines()
        {
            _axisLines.Clear();
        }

        #endregion

        #region ISheetView

        public override MarkerKey MarkerKey => _markerKey;
        public override IEventGroup MarkerGroup => _markerGroup;

        public void SetMarkerKey(MarkerKey key) => _markerKey = key;
        public void SetMarkerGroup(IEventGroup group) => _markerGroup = group;

        public override bool IsGroupable => true;
        /// <summary>
        /// The model wraps this view instance.
        /// </summary>
        public override ISheetViewModel GetModel() => new Lorvitor.ApplicationModel.SheetModels.SignalViews.SignalView(this);
        public override bool DrawTimeAxis { get { return _drawTimeAxis; } set { _drawTimeAxis = value; } }
        public override bool DrawAxisGrid { get { return _drawAxisGrid; } set { _drawAxisGrid = value; } }
        public override bool DrawAxisGridBordered { get { return _drawAxisGridBordered; } set { _drawAxisGridBordered = value; } }
        public override bool DrawBorder { get { return _drawBorder; } set { _drawBorder = value; } }

        #endregion

        public override void Dispose()
        {
            // Clears the cache's contents before the base disposal runs.
            _cache?.Clear();
            base.Dispose();
        }
    }
}
