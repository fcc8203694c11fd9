/*
 * Draws a sleep-stage or sleep-type confidence plot over time inside a signal sheet, on its own
 * time axis that follows the sheet's axis, with an optional scrollbar, a night-time strip and a
 * highlight of the sheet's visible window. SetSignalSheet, or Initialize with a sheet, subscribes
 * to workspace, scoring and axis events, and most of those handlers call TriggerInvalidate. That
 * restarts a 200 ms timer, and its tick runs a background marker query. The worker stores the
 * result under _syncRoot and then invalidates. OnPaint builds the axis on the first paint after
 * the workspace has loaded, and RenderTo draws the grid, ticks, density plot, selection and y-axis
 * labels. Axis settings round-trip through a PropertyBag that ShowProperties saves as XML in the
 * application settings.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
    public class HypnodensityControl : UserControl, IOverviewControl
    {
        /// <summary>
        /// Converts between a fraction of the axis span and the scrollbar's integer scale;
        /// UpdateHScrollbar multiplies by it and OnHScrollbarValueChanged divides by it, so both
        /// directions stay consistent only while they share this value.
        /// </summary>
        private const double ScrollScale = 1.073741952e+09;

        private IWorkspace _workspace;
        private ISignalSheet _sheet;
        private int _yAxisWidth;
        private bool _drawDayNightIndicator;
        private int _padding;
        private HScrollBar _hScrollbar;
        /// <summary>
        /// Cached night start and stop parsed from the settings; OnApplicationSettingsChanged nulls
        /// both so RenderTo parses them again on its next pass.
        /// </summary>
        private DateTime? _nightTimeStart;
        private DateTime? _nightTimeStop;
        /// <summary>
        /// DateTime.MinValue means no start is set, and the FixedTime branch of InitializeAxisTime
        /// then places the window relative to the sheet's axis instead.
        /// </summary>
        private DateTime _fromTime;
        private TimeSpan _fixedTime;
        /// <summary>
        /// The sheet's own axis, whose visible window is drawn as the selection and which a left
        /// click recentres; _timeAxis is this control's axis, created in Initialize.
        /// </summary>
        private ITimeAxis _refTimeAxis;
        private TimeAxis _timeAxis;
        private TimeAxisType _timeAxisType;
        /// <summary>
        /// Cap applied to the window span for the RecordingPeriod and scoring axis types; the
        /// FixedTime type uses _fixedTime uncapped.
        /// </summary>
        private TimeSpan _maxTimeSpan;
        private bool _restrictMaxTimeSpan;
        private readonly bool _linkToScreenTime;

        /// <summary>
        /// Selection rectangle from the last paint, kept so TimeAxisChanged can repaint the old
        /// area as well as the new one.
        /// </summary>
        private Rectangle _selectionBounds;
        /// <summary>
        /// Latest query result; the worker thread writes it and DrawDensityPlot reads it, both
        /// under _syncRoot.
        /// </summary>
        private IFindResult _markerResults;
        private bool _initialized;
        private Timer _updateTimer;
        private bool _loaded;
        private Lorvitor.ScoringEngine.Core.PSGType _psgType;

        private IContainer components;
        private RibbonControl _ribbon;
        /// <summary>
        /// Debounce timer: TriggerInvalidate restarts it and its tick starts the background query.
        /// </summary>
        private Timer _invalidateTriggerTimer;
        private BackgroundWorker _queryBackgroundWorker;
        private bool _showTimeAxis = true;
        private readonly object _syncRoot = new object();

        #region Constructors

        public HypnodensityControl()
        {
            _loaded = false;
            _initialized = false;
            _fromTime = DateTime.MinValue;
            _restrictMaxTimeSpan = true;
            _maxTimeSpan = TimeSpan.FromHours(12);

            _linkToScreenTime = true;

            DrawSelection = true;

            // Creates _ribbon, so it has to run before the ribbon items below are added.
            InitializeComponent();

            _yAxisWidth = 25;
            _padding = 4;

            // Double buffering avoids flicker, and ResizeRedraw repaints fully on resize because
            // the whole layout is computed from the client size.
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);

            _ribbon.Items.Add(new RibbonItem("properties", Strings.ChangeHypnodensityProperties, false, Images.Properties, null));
            _ribbon.Items.Add(new RibbonItem("info", string.Empty, false, Images.Info_Round_Blue_24, null));
            // The day/night item is a check item seeded from _drawDayNightIndicator, which is
            // still false here; the Properties setter brings it back in line through SetCheck.
            _ribbon.Items.Add(new RibbonItem("daynight", Strings.DrawDayNightCycles, true, Images.LightbulbOff_10, Images.LightbulbOn_10, _drawDayNightIndicator));
        }

        #endregion

        #region Public Methods and Properties

        public bool IsPartOfOverview { get; set; }
        public bool ShowTimeAxis { get; set; }

        /// <summary>
        /// Adds 30 px of room for the "Nights" label when the night strip is drawn, for example 25
        /// becomes 55.
        /// </summary>
        public int YAxisWidth { get { return _yAxisWidth + (_drawDayNightIndicator ? 30 : 0); } }

        public IOverviewParent OverviewParent { get; set; }

        public PropertyBag Properties
        {
            get
            {
                PropertyBag bag = new PropertyBag();
                bag["Type"] = "Hypnodensity";
                bag["TimeAxisType"] = _timeAxisType.ToString();
                bag["FixedTime"] = _fixedTime.Ticks;
                bag["DrawDayNight"] = _drawDayNightIndicator;

                return bag;
            }
            set
            {
                // A null bag is ignored, and each key is applied only when present with the
                // expected type, so a partial bag leaves the other current settings untouched.
                if (value != null)
                {
                    if (value.ValueExists("DrawDayNight", typeof(bool)))
                    {
                        _drawDayNightIndicator = (bool)value["DrawDayNight"];
                        _ribbon.SetCheck("daynight", _drawDayNightIndicator);
                    }

                    if (value.ValueExists("TimeAxisType", typeof(string)))
                    {
                        // Enum.Parse throws if the stored name is not a TimeAxisType member.
                        _timeAxisType = (TimeAxisType)Enum.Parse(typeof(TimeAxisType), value["TimeAxisType"].ToString());
                    }
                    if (value.ValueExists("FixedTime", typeof(long)))
                    {
                        _fixedTime = TimeSpan.FromTicks((long)value["FixedTime"]);
                    }
                    // The axis is rebuilt only once a workspace is attached; InitializeAxisTime
                    // itself does nothing until Initialize has created _timeAxis.
                    if (_workspace != null)
                    {
                        InitializeAxisTime();
                    }
                }
            }
        }

        public string DataType
        {
            get { return _psgType == PSGType.PSG_SAS ? Strings.SleepTypesConfidencePlot : Strings.SleepStagesConfidencePlot; }
        }


        public bool DrawNightIndicator
        {
            get { return _drawDayNightIndicator; }
            // Changing the flag schedules a requery and repaint through the debounce timer.
            set
            {
                _drawDayNightIndicator = value;
                TriggerInvalidate();
            }
        }

        public bool DrawSelection { get; set; }

        public Rectangle SelectionBounds
        {
            // Maps the sheet axis's Low and High to pixels on this axis, measured from this axis's
            // Low and shifted by the view's left edge. The width is clamped to at least 1 px, so a
            // sheet window narrower than one pixel, such as 30 s on an axis of 72 s per pixel,
            // still shows as a line.
            get
            {
                if (_refTimeAxis != null)
                {
                    var cr = ViewBounds;
                    var left = _timeAxis.DateToPixel(_refTimeAxis.Low) + cr.X - _timeAxis.DateToPixel(_timeAxis.Low);
                    var right = _timeAxis.DateToPixel(_refTimeAxis.High) + cr.X - _timeAxis.DateToPixel(_timeAxis.Low);
                    // Starts one pixel above the view and ends 4 px short of its height.
                    var result = new RectangleF(left, cr.Y - 1, right - left, cr.Height - 4);
                    result.Width = Math.Max(1, result.Width);
                    return Rectangle.Truncate(result);
                }
                return Rectangle.Empty;
            }
        }

        public void SetSignalSheet(ISignalSheet sheet)
        {
            // Setting the same sheet again does nothing. The old handlers are detached through
            // _workspace and _refTimeAxis before those fields are overwritten, so this order has
            // to stay.
            if (!ReferenceEquals(sheet, _sheet))
            {
                // detach old event handlers
                if (_sheet != null)
                {
                    _workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
                    _workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
                    _sheet.SheetClosing -= OnSheetClosing;
                    _refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
                    _refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
                    _workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
                    _workspace.Recording.Scorings.Active.MarkerAdded -= Active_MarkerAdded;
                    _workspace.Recording.Scorings.Active.MarkerModified -= Active_MarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerDeleted -= Active_MarkerDeleted;
                    _workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;
                    _workspace.Analysis.AnalysisEnded -= OnAnalysisEnded;
                }

                _sheet = sheet;

                if (_sheet != null)
                {
                    // Overview sheets get no selection highlight.
                    if (_sheet.IsOverviewSheet)
                    {
                        DrawSelection = false;
                    }

                    _refTimeAxis = _sheet.TimeAxis;
                    _workspace = _sheet.Workspace;
                    _workspace.Periods.ActivePeriodChanged += OnActivePeriodChanged;
                    _workspace.Application.Settings.SettingsChanged += OnApplicationSettingsChanged;
                    _sheet.SheetClosing += OnSheetClosing;
                    _refTimeAxis.DelayedAxisTimeChanged += TimeAxisChanged;
                    _refTimeAxis.DelayedAxisMinMaxChanged += TimeAxisMinMaxChanged;
                    _workspace.Recording.Scorings.Active.QuerySourceChanged += QuerySourceChanged;
                    _workspace.Recording.Scorings.Active.Cleared += ActiveCleared;
                    _workspace.Recording.Scorings.Active.MarkerAdded += Active_MarkerAdded;
                    _workspace.Recording.Scorings.Active.MarkerModified += Active_MarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerDeleted += Active_MarkerDeleted;
                    _workspace.Analysis.AnalysisEnded += OnAnalysisEnded;
                }
            }
        }

        private void QuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            // The PSG type is recomputed only when the active scoring has a named group; the title
            // is refreshed either way because its wording depends on the type.
            if (!string.IsNullOrEmpty(_workspace.Recording.Scorings?.Active?.Group?.Name))
            {
                _psgType = _workspace.Recording.Scorings.Active.FindPSGType();
            }

            UpdateText();
        }

        #endregion

        private void _ribbon_ItemHover(object sender, RibbonItemEventArgs e)
        {
            if (e.Item.Name == "info")
            {
                // The tooltip is rebuilt on every hover, so it follows the current PSG type.
                e.Item.TooltipText = GenerateInfoText(true);
            }
        }

        private void OnAnalysisEnded(object sender, AnalysisEventArgs e)
        {
            // Markers added during a running analysis do not trigger redraws (see
            // Active_MarkerAdded); this single redraw at the end of the analysis picks them all
            // up.
            if (_workspace.Recording.Scorings?.Active?.Group != null)
            {
                _psgType = _workspace.Recording.Scorings.Active.FindPSGType();
            }

            TriggerInvalidate();
        }

        private void OnActivePeriodChanged(object sender, EventArgs e)
        {
            // Rebuilds the axis range for the new period, then the scrollbar, and repaints
            // synchronously with Refresh.
            InitializeAxisTime();
            UpdateHScrollbar();
            Refresh();
        }

        private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            // A new window span changes both the scrollbar thumb size and the span shown in the
            // title.
            UpdateHScrollbar();
            UpdateText();
        }

        private void OnSheetClosing(object sender, EventArgs e)
        {
            // Stops the debounce timer so that no further query starts, then detaches every
            // handler attached in SetSignalSheet.
            _invalidateTriggerTimer.Stop();
            _sheet.SheetClosing -= OnSheetClosing;
            _sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
            _workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
            _refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
            _refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
            _workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;
            _workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
            _workspace.Recording.Scorings.Active.MarkerAdded -= Active_MarkerAdded;
            _workspace.Recording.Scorings.Active.MarkerModified -= Active_MarkerModified;
            _workspace.Recording.Scorings.Active.MarkerDeleted -= Active_MarkerDeleted;
            _workspace.Analysis.AnalysisEnded -= OnAnalysisEnded;
        }

        private void OnApplicationSettingsChanged(object sender, EventArgs e)
        {
            // Once disposed, the handler only unsubscribes itself.
            if (IsDisposed)
            {
                _sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
                return;
            }
            // Clearing both cached times makes RenderTo read NightTimeFrom and NightTimeTo again.
            _nightTimeStart = null;
            _nightTimeStop = null;
            TriggerInvalidate();
        }

        private void Active_MarkerDeleted(object sender, MarkerEventArgs e)
        {
            TriggerInvalidate();
        }

        private void Active_MarkerModified(object sender, MarkerEventArgs e)
        {
            TriggerInvalidate();
        }

        private void Active_MarkerAdded(object sender, MarkerEventArgs e)
        {
            // Skipped while an analysis runs, so a burst of added markers does not keep restarting
            // the query; OnAnalysisEnded refreshes once at the end.
            if (!_workspace.AnalysisRunning)
            {
                TriggerInvalidate();
            }
        }

        private void ActiveCleared(object sender, EventArgs e)
        {
            TriggerInvalidate();
        }

        private void TimeAxisMinMaxChanged(object sender, AxisMinMaxTimeArgs e)
        {
            // The sheet's axis bounds changed, so this axis's range is rebuilt and a requery is
            // scheduled.
            InitializeAxisTime();
            TriggerInvalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_timeAxis != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Converts the click's x relative to the view into a time, then adds the
                    // offset of Low from Min, matching SelectionBounds measuring pixels from Low.
                    // Recentring the sheet's axis then raises its own time-change event back into
                    // TimeAxisChanged.
                    var time = _timeAxis.PixelToDate(e.X - ViewBounds.X);
                    time += _timeAxis.Low - _timeAxis.Min;
                    if (_refTimeAxis != null)
                    {
                        _refTimeAxis.Center = time;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        private void TimeAxisChanged(object sender, AxisTimeArgs e)
        {
            if (_timeAxis != null)
            {
                if (_linkToScreenTime)
                {
                    // This axis follows the sheet only when their times differ by more than one
                    // pixel's worth of time. Example: 12 h over 600 px is 72 s per pixel, so a 30
                    // s move of the sheet leaves this axis in place and only the selection
                    // rectangle is repainted.
                    var reso = _timeAxis.PixelToTimeSpan(1);
                    if (Math.Abs((_timeAxis.Low - e.NewTime).Ticks) > reso.Ticks)
                    {
                        _timeAxis.Center = e.NewTime;
                        UpdateHScrollbar();
                        Refresh();
                    }
                }

                // Invalidates the previous and the new selection rectangles, each grown by 1 px to
                // cover the dashed border, and Update paints them at once.
                var r = _selectionBounds;

                r.Inflate(1, 1);
                Invalidate(r);
                r = SelectionBounds;
                r.Inflate(1, 1);
                Invalidate(r);
                Update();
            }
        }

        private void InitializeAxisTime()
        {
            if (_timeAxis != null)
            {
                switch (_timeAxisType)
                {
                    // The range is the active period and the window starts at its beginning. The
                    // span is capped, so a 9 h period shows as a 9 h window without a scrollbar,
                    // while a 20 h period shows 12 h and gets a scrollbar.
                    case TimeAxisType.RecordingPeriod:
                        {
                            RecordingPeriod period = _workspace.Periods.Active;
                            _timeAxis.SetMinMax(period.From, period.To);
                            _timeAxis.Low = period.From;

                            TimeSpan span = period.Duration;

                            if (_restrictMaxTimeSpan)
                            {
                                if (span > _maxTimeSpan)
                                {
                                    span = _maxTimeSpan;
                                }
                            }

                            _timeAxis.WindowSpan = span;
                        }
                        break;
                    case TimeAxisType.ScoringEditArea:
                    case TimeAxisType.ScoringPeriod:
                        UpdateScoringAxisTime(true);
                        break;
                    // With a start set, the range is exactly one fixed-length window. Otherwise
                    // the range is the active period and Low sits half the fixed time before the
                    // sheet's Low, so a 2 h window with the sheet at 01:00 starts at 00:00.
                    case TimeAxisType.FixedTime:
                        if (_fromTime != DateTime.MinValue)
                        {
                            _timeAxis.SetMinMax(_fromTime, _fromTime + _fixedTime);
                            _timeAxis.Low = _fromTime;
                        }
                        else
                        {
                            RecordingPeriod period = _workspace.Periods.Active;
                            _timeAxis.SetMinMax(period.From, period.To);
                            var timeSpan = TimeSpan.FromSeconds(_fixedTime.TotalSeconds / 2);
                            _timeAxis.Low = _refTimeAxis.Low - timeSpan;
                        }
                        _timeAxis.WindowSpan = _fixedTime;
                        break;
                }
            }
        }

        /// <summary>
        /// Fits the axis to the scored body-sleep data: From becomes the start of the first
        /// matching marker at or after the period start, and To the end of the last one at or
        /// before the period end. When no marker is found, the period's own bounds remain.
        /// </summary>
        private void UpdateScoringAxisTime(bool setLow)
        {
            var period = _workspace.Periods.Active;

            var from = period.From;
            var to = period.To;

            IMarkerIterator it;
            Expression expression = null;
            // Builds one OR expression over all body-sleep marker types so that a single iterator
            // search finds any of them.
            foreach (var mt in FullTypes.Sleep.BodySleepGroup)
            {
                if (expression == null)
                {
                    expression = mt;
                }
                else
                {
                    expression |= mt;
                }
            }

            // now find something
            it = _workspace.Recording.Scorings.Active.NextIteratorAt(expression, period.From);
            if (it != null)
            {
                if (it.Value != null)
                {
                    from = it.Value.Period.From;
                }
            }
            it = _workspace.Recording.Scorings.Active.PreviousIteratorAt(expression, period.To);
            if (it != null)
            {
                if (it.Value != null)
                {
                    to = it.Value.Period.To;
                }
            }

            _timeAxis.SetMinMax(from, to);
            _timeAxis.Low = from;
            _timeAxis.High = to;

            if (setLow)
            {
                _timeAxis.Low = from;
            }

            var span = to - from;

            // The whole scored range becomes the window unless it exceeds the 12 h cap.
            if (_restrictMaxTimeSpan && span > _maxTimeSpan)
            {
                span = _maxTimeSpan;
            }

            _timeAxis.WindowSpan = span;
        }

        private void UpdateText()
        {
            if (_timeAxis == null)
                return;

            // The title is the plot name followed by the window span text in parentheses, and the
            // overview parent is told so it can update its heading.
            this.Text = (_psgType == PSGType.PSG_SAS ? Strings.SleepTypesConfidencePlot : Strings.SleepStagesConfidencePlot) +
                        " (" + Lorvitor.SystemUtilities.TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan) + ")";
            if (OverviewParent != null)
                OverviewParent.NotifyTitleChanged();
        }

        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            switch (e.Item.Name)
            {
                case "properties":
                    ShowProperties();
                    break;

                case "info":
                    ShowInformation();
                    break;

                case "daynight":
                    // The checked state of the ribbon item becomes the night-strip flag.
                    DrawNightIndicator = e.Item.Checked;
                    TriggerInvalidate();
                    break;
            }
        }

        private void ShowProperties()
        {
            // On OK the whole property bag is saved as XML under the same settings key that
            // Initialize reads, and the axis, scrollbar and view are rebuilt. The title is updated
            // even when the dialog is cancelled.
            using (TimeBasedChartSettings dlg = new TimeBasedChartSettings(null, null, _timeAxisType, _fixedTime))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _timeAxisType = dlg.TimeAxisType;
                    _fixedTime = dlg.FixedTime;
                    _sheet.Workspace.Application.Settings.SetStringValue("BraneRix.Hypnodensity",
                        Properties.ToXml());
                    _sheet.Workspace.Application.Settings.SaveSettings();
                    InitializeAxisTime();
                    UpdateHScrollbar();
                    Refresh();
                }
            }
            UpdateText();
        }

        private void ShowInformation()
        {
            using (InfoDialog dialog = new InfoDialog(GenerateInfoText(false)))
            {
                dialog.Location = Cursor.Position;
                dialog.ShowDialog(this);
            }
        }

        private string GenerateInfoText(bool isToolTip)
        {
            StringBuilder sb = new StringBuilder();

            // Only the dialog text gets the heading line; the tooltip lists just one
            // "CLASSIFICATION (type)" line per marker type, and Trim drops the trailing newline.
            if (!isToolTip)
            {
                sb.Append(_psgType == PSGType.PSG_SAS ? Strings.HypnodensityInfo_PSG_SAS : Strings.HypnodensityInfo).AppendLine(":").AppendLine();
            }

            foreach (MarkerType mt in ScoringUtilities.GetMarkerTypesForPSGType(_psgType, true))
            {
                sb.AppendLine($"{mt.Classification.ToString().ToUpper()} ({mt.ToString()})");
            }

            return sb.ToString().Trim();
        }

        private void UpdateHScrollbar()
        {
            // A scrollbar exists only while the window is shorter than the full axis span. It is
            // created once, 12 px tall along the bottom, with a fixed integer range.
            if (_timeAxis != null && _timeAxis.WindowSpan < _timeAxis.Span)
            {
                if (_hScrollbar == null)
                {
                    var r = ViewBounds;
                    r.Y = Height - 12;
                    r.Height = 12;
                    _hScrollbar = new HScrollBar();
                    _hScrollbar.Bounds = r;
                    _hScrollbar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    _hScrollbar.Parent = this;
                    _hScrollbar.Minimum = 0;
                    _hScrollbar.Maximum = 1073741823;
                    _hScrollbar.ValueChanged += OnHScrollbarValueChanged;
                }
                // Thumb size is the visible fraction of the span on the ScrollScale, rounded up;
                // for example, 12 h of 24 h gives half of ScrollScale. A small step is 1/100 of
                // that.
                _hScrollbar.LargeChange = (int)Math.Ceiling((_timeAxis.WindowSpan.TotalSeconds / _timeAxis.Span.TotalSeconds) * ScrollScale);
                _hScrollbar.SmallChange = _hScrollbar.LargeChange / 100;
                var pos = _timeAxis.Low - _timeAxis.Min;
                // The position is Low's offset from Min as a fraction of the span, so Low 3 h
                // after Min on a 24 h span gives 0.125 of ScrollScale. Values above Maximum are
                // not applied, and negative values become 0.
                var nvalue = (pos.TotalSeconds / _timeAxis.Span.TotalSeconds) * ScrollScale;
                if (nvalue <= _hScrollbar.Maximum)
                {
                    _hScrollbar.Value = nvalue < 0 ? 0 : (int)nvalue;
                }
            }
            else
            {
                // Once the whole span fits, the scrollbar is disposed and the view repainted,
                // because ViewBounds no longer reserves its height.
                if (_hScrollbar != null)
                {
                    _hScrollbar.Dispose();
                    _hScrollbar = null;
                    Refresh();
                }
            }
        }

        private void Initialize()
        {
            // Runs once, lazily, from OnPaint after the workspace has loaded. The axis is
            // subscribed to span changes before InitializeAxisTime, so the first span already
            // updates the scrollbar and the title.
            if (!_initialized)
            {
                _timeAxis = new TimeAxis();
                _timeAxis.AxisSpanChanged += OnTimeAxisSpanChanged;
                InitializeAxisTime();
                UpdateHScrollbar();
                UpdateText();

                _updateTimer = new Timer { Enabled = false, Interval = 300 };
                _updateTimer.Tick += OnUpdateTimerTick;

                TriggerInvalidate();

                _initialized = true;
            }
        }

        public void Initialize(ISignalSheet sheet, bool usedSavedInfo, bool ribbonVisible = true)
        {
            _ribbon.Visible = ribbonVisible;
            SetSignalSheet(sheet);

            // SetSignalSheet has just set _workspace, which the saved-settings lookup needs;
            // assigning Properties applies the restored axis type, fixed time and day/night state.
            if (usedSavedInfo)
            {
                // restore saved properties
                string xml = _workspace.Application.Settings.GetStringValue("BraneRix.Hypnodensity", string.Empty);
                if (!string.IsNullOrEmpty(xml))
                {
                    PropertyBag bag = new PropertyBag();
                    bag.ReadXml(xml);
                    Properties = bag;
                }
            }
            // While the workspace is still loading, the PSG type is determined once loading
            // finishes.
            if (!_workspace.IsLoaded)
            {
                _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
            }
            else
            {
                _psgType = _workspace.Recording.Scorings.Active.FindPSGType();
            }
        }

        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            // One-shot handler: it unsubscribes itself before reading the loaded scoring.
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            _psgType = _workspace.Recording.Scorings.Active.FindPSGType();
            TriggerInvalidate();
        }

        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            // One-shot tick: for the scoring-period type it refits the axis to the scored range
            // without moving Low, then repaints.
            _updateTimer.Enabled = false;
            if (_timeAxisType == TimeAxisType.ScoringPeriod)
            {
                UpdateScoringAxisTime(false);
            }
            Refresh();
        }

        private void OnHScrollbarValueChanged(object sender, EventArgs e)
        {
            var pos = _hScrollbar.Value;
            // Inverse of UpdateHScrollbar: a value of 0.125 of ScrollScale on a 24 h span puts Low
            // 3 h after Min.
            var t = _timeAxis.Min + TimeSpan.FromSeconds(pos / ScrollScale * _timeAxis.Span.TotalSeconds);
            _timeAxis.Low = t;
            Invalidate();
        }

        public Rectangle ViewBounds
        {
            get
            {
                // The plot area is the client area minus the scrollbar (its height less 2 px), 25
                // px of tick labels, the 6 px night strip, the right padding and the ribbon.
                // Example with a 250x150 client, no scrollbar or strip, and an 18 px ribbon: X 25,
                // Y 4, width 250-29-18=203, height 125.
                var result = ClientRectangle;
                if (_hScrollbar != null)
                {
                    result.Height -= _hScrollbar.Height - 2;
                }

                var r = result;
                r.Y = _padding;
                r.X = YAxisWidth;
                if (_showTimeAxis)
                    r.Height -= 25;

                r.Width -= (YAxisWidth + _padding);
                if (_drawDayNightIndicator)
                {
                    r.Height -= 6;
                }

                // ribbon width
                if (_ribbon.Visible)
                    r.Width -= _ribbon.Width;

                return r;
            }
        }

        private void TriggerInvalidate()
        {
            // Events can arrive on other threads, so the call is marshalled to the UI thread.
            // Restarting the timer merges a burst of events into one query 200 ms after the last
            // one.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(TriggerInvalidate));
                return;
            }

            _invalidateTriggerTimer.Stop();
            _invalidateTriggerTimer.Start();
        }

        #region IOverviewControl members

        int IOverviewControl.Padding { get; set; }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            // Exceptions thrown while painting are caught and dropped, so the paint call itself
            // does not throw.
            try
            {
                if (_workspace.IsLoaded)
                {
                    Initialize();
                }

                if (!_loaded)
                    _loaded = true;

                e.Graphics.SetClip(e.ClipRectangle);

                // In the designer only the outline of the view and a dotted border are drawn.
                if (DesignMode)
                {
                    e.Graphics.DrawRectangle(Pens.LightGray, ViewBounds);
                    ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.LightGray, ButtonBorderStyle.Dotted);
                    return;
                }

                RenderTo(e.Graphics);
            }
            catch
            {
            }
        }

        public void RenderTo(Graphics canvas)
        {
            if (_timeAxis == null)
                return;

            var cr = ViewBounds;
            // The axis width is set to the current view width on every render, so a resize
            // rescales the pixel mapping before anything is drawn.
            _timeAxis?.SetAxisWidth(cr.Width, false);
            RecordingPeriod[] dayPeriods = new RecordingPeriod[0];

            if (_drawDayNightIndicator)
            {
                if (!_nightTimeStart.HasValue && !_nightTimeStop.HasValue)
                {
                    string start = _sheet.Workspace.Application.Settings.GetStringValue("NightTimeFrom", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeFrom);
                    string stop = _sheet.Workspace.Application.Settings.GetStringValue("NightTimeTo", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeTo);
                    _nightTimeStart = start.CompactISOAsDateTime();
                    _nightTimeStop = stop.CompactISOAsDateTime();
                }
                // Night periods are computed across the whole axis range, not just the visible
                // window, and are drawn below relative to Low.
                dayPeriods = DateUtils.SplitIntoPeriods(_timeAxis.Min, _timeAxis.Max, _nightTimeStart.Value, _nightTimeStop.Value, Strings.Dark, false);
            }

            canvas.FillRectangle(Brushes.White, cr);

            // The strip sits just below the plot, 6 px high, and each night is a 3 px grey bar
            // placed 2 px into it.
            if (dayPeriods.Length > 0)
            {
                var rtAxis = cr;
                rtAxis.Y = cr.Bottom;
                rtAxis.Height = 6;
                canvas.SetClip(rtAxis);
                canvas.FillRectangle(Brushes.White, rtAxis);
                foreach (var period in dayPeriods)
                {
                    var left = _timeAxis.DateToPixel(period.From) - _timeAxis.DateToPixel(_timeAxis.Low);
                    var right = _timeAxis.DateToPixel(period.To) - _timeAxis.DateToPixel(_timeAxis.Low);
                    var r = (RectangleF)cr;
                    r.X = left + cr.X;
                    r.Width = right - left;
                    r.Y = r.Bottom + 2;
                    r.Height = 3;
                    using (Brush b = new SolidBrush(Color.LightGray))
                    {
                        canvas.FillRectangle(b, r);
                    }
                }

                canvas.ResetClip();
                canvas.DrawRectangle(Pens.LightGray, rtAxis);
            }

            _timeAxis.DrawGrid(canvas, cr, Color.WhiteSmoke);
            using (var labelFont = new Font("Tahoma", 7.5f))
            {
                // The height is grown and shrunk around DrawTicks so the tick labels land below
                // the night strip and 5 px higher; cr ends up unchanged afterwards.
                if (_drawDayNightIndicator)
                {
                    cr.Height += 6;
                }

                if (_showTimeAxis)
                {
                    cr.Height -= 5;
                    _timeAxis.DrawTicks(canvas, cr, labelFont, BackColor, false, true);
                    cr.Height += 5;
                }

                if (_drawDayNightIndicator)
                {
                    cr.Height -= 6;
                }
            }

            // Clipping to the plot keeps the density plot and the selection inside the view.
            canvas.IntersectClip(cr);

            var r2 = cr;
            r2.Height -= 5;

            DrawDensityPlot(canvas, r2);

            if (DrawSelection)
            {
                var r = SelectionBounds;
                // Stored for TimeAxisChanged, which repaints this old area when the sheet window
                // moves.
                _selectionBounds = r;
                using (var b = new SolidBrush(Color.FromArgb(33, SystemColors.Highlight)))
                {
                    canvas.FillRectangle(b, r);
                    using (Pen p = new Pen(Color.FromArgb(170, SystemColors.Highlight)))
                    {
                        p.DashStyle = DashStyle.Dash;
                        canvas.DrawRectangle(p, r);
                    }
                }
            }

            canvas.ResetClip();
            // The y-axis label area covers the left margin from x 0 to the view's left edge, inset
            // by 10 px at the top and bottom.
            var rl = new Rectangle(0, cr.Top, cr.X, cr.Height);
            rl.Inflate(0, -10);
            DrawAxis(canvas, rl);

            cr.Height -= _padding + 1;

            canvas.DrawRectangle(Pens.LightGray, cr);
        }

        private void DrawDensityPlot(Graphics canvas, Rectangle plotBounds)
        {
            // The lock keeps the worker from replacing the result in the middle of a draw; nothing
            // is drawn before the first query completes.
            lock (_syncRoot)
            {
                if (_markerResults == null) return;

                var eventTypes = _workspace.Application.Events.Types;
                var markerTypes = ScoringUtilities.GetMarkerTypesForPSGType(_psgType, true);
                var typeNames = _psgType == PSGType.PSG_SAS ? HypnodensityHelper.SleepTypeConfidenceStrings : HypnodensityHelper.SleepStageConfidenceStrings;
                HypnodensityHelper.DrawDensity(canvas, plotBounds, _timeAxis, _markerResults.ToMarkers(), markerTypes, typeNames, eventTypes);
                HypnodensityHelper.DrawPlotKey(canvas, plotBounds, markerTypes, eventTypes, 85, _psgType == PSGType.PSG_SAS ? 45 : 72.69f);
            }
        }

        private void DrawAxis(Graphics canvas, RectangleF axisBounds)
        {
            // Labels 1.0 at the top and 0.0 at the bottom, right-aligned 1 px from the margin's
            // edge, with "Nights" placed next to the strip when it is shown.
            using (var font = new Font("Tahoma", 7, FontStyle.Regular))
            {
                var topLabel = "1.0";
                var bottomLabel = "0.0";

                SizeF topLabelSize = canvas.MeasureString(topLabel, font);
                SizeF bottomLabelSize = canvas.MeasureString(bottomLabel, font);

                canvas.DrawString(topLabel, font, Brushes.Black, new PointF(axisBounds.Right - topLabelSize.Width - 1, axisBounds.Top - topLabelSize.Height));
                canvas.DrawString(bottomLabel, font, Brushes.Black, new PointF(axisBounds.Right - bottomLabelSize.Width - 1, axisBounds.Bottom));

                if (_drawDayNightIndicator)
                {
                    var nightsLabel = "Nights";
                    SizeF nightsLabelSize = canvas.MeasureString(nightsLabel, font);
                    canvas.DrawString(nightsLabel, font, Brushes.Black, new PointF(ViewBounds.Left - nightsLabelSize.Width - 2, ViewBounds.Bottom - 2));
                }
            }
        }

        #endregion Drawing


        private void _invalidateTriggerTimer_Tick(object sender, EventArgs e)
        {
            // While a query is running the timer keeps ticking and this check repeats, so a change
            // made during a query still starts another one afterwards.
            if (_queryBackgroundWorker.IsBusy)
            {
                return;
            }

            _invalidateTriggerTimer.Stop();
            _queryBackgroundWorker.RunWorkerAsync();
        }

        private void _queryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The query runs outside the lock, so painting is blocked
            // only for the assignment.
            if (_timeAxis != null && _workspace?.Recording?.Scorings != null)
            {
                var markerResults = this.Find();
                lock(_syncRoot)
                {
                    _markerResults = markerResults;
                }
            }
        }

        private void _queryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker was started from the timer tick on the UI thread, so this completion
            // handler runs there and can invalidate directly.
            this.Invalidate();
        }

        private IFindResult Find()
        {
            // The PSG type is read fresh here instead of from _psgType. The query always covers
            // the whole recording with an overlap relation and picks marker types by PSG type: the
            // sleep group for PSG, sleep/awake for PG, and otherwise body-sleep types, taken from
            // the newest body-sleep scoring when one exists.
            PSGType psgType = _workspace.Recording.Scorings.Active.FindPSGType();

            if (psgType == PSGType.PSG)
            {
                return _workspace.Recording.Scorings.Active.Find(new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime),
                    Period.Relation.Overlaps, FullTypes.Sleep.SleepGroup.ToExpression());
            }
            else if (psgType == PSGType.PG)
            {
                return _workspace.Recording.Scorings.Active.Find(new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime),
                    Period.Relation.Overlaps, FullTypes.Sleep.SleepAwake.ToExpression());
            }
            else
            {
                var scoringKey = _workspace.Recording.Scorings.Active.GetNewestBodySleepScoringKey();
                if (scoringKey == null)
                {
                    return _workspace.Recording.Scorings.Active.Find(new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime),
                        Period.Relation.Overlaps, FullTypes.Sleep.BodySleepGroup.ToExpression());
                }
                else
                {
                    var query = _workspace.Recording.Scorings.Queries.Open(scoringKey);
                    return query.Find(new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime),
                        Period.Relation.Overlaps, FullTypes.Sleep.BodySleepGroup.ToExpression());
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the debounce timer; the ribbon is disposed as a child control by the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the 200 ms debounce interval and docks the ribbon on the right, the width that
        /// ViewBounds subtracts. It also wires the click, hover and worker handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._invalidateTriggerTimer = new Timer(this.components);
            this._ribbon = new RibbonControl();
            this._queryBackgroundWorker = new BackgroundWorker();
            this.SuspendLayout();
            //
            // _invalidateTriggerTimer
            //
            this._invalidateTriggerTimer.Interval = 200;
            this._invalidateTriggerTimer.Tick += new EventHandler(this._invalidateTriggerTimer_Tick);
            //
            // _ribbon
            //
            this._ribbon.BackColor = Color.Transparent;
            this._ribbon.Dock = DockStyle.Right;
            this._ribbon.Location = new Point(132, 0);
            this._ribbon.Name = "_ribbon";
            this._ribbon.Size = new Size(18, 150);
            this._ribbon.TabIndex = 0;
            this._ribbon.ItemClicked += new EventHandler<RibbonItemEventArgs>(this._ribbon_ItemClicked);
            this._ribbon.ItemHoover += new EventHandler<RibbonItemEventArgs>(this._ribbon_ItemHover);
            //
            // _queryBackgroundWorker
            //
            this._queryBackgroundWorker.DoWork += new DoWorkEventHandler(this._queryBackgroundWorker_DoWork);
            this._queryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._queryBackgroundWorker_RunWorkerCompleted);
            //
            // HypnodensityControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this._ribbon);
            this.Name = "HypnodensityControl";
            this.Size = new Size(250, 150);
            this.ResumeLayout(false);
        }
    }
}
