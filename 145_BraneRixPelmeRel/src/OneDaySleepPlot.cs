/*
 * Shows one period of a recording as a vertical stack of result views that all share one
 * SleepPlotInfo, with a time axis across the content, view axes in the left panel and computed
 * parameters in the right panel. The constructor builds every view, reads display settings and
 * wires sheet and workspace events. Painting renders the visible views into a backbuffer bitmap,
 * then draws on top of it: shading outside the analysis period, the sync-time marker and drag
 * selection, the analysis start and stop markers, and invalid-data periods. Statistics are
 * recalculated on a BackgroundWorker and drawn once done. Mouse drags either move the analysis
 * markers, which are written back to the workspace when capture is released, or go to the views or
 * move the sync time. InvalidateContent and a debounced refresh start a new render and stats pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Scoring;
using Lorvitor.CommonImages;
using Lorvitor.CommonStyles;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SignalProcessing.Preprocessing;
using Lorvitor.SystemUI;
using ScoringEngine.Core.Enums;
using BraneRix.UI.Core;
using BraneRix.PelmeRel.ParameterManagers;
using BraneRix.UI.Core.Actions;
using log4net;
using Lorvitor.ApplicationModel.Extensions;

namespace BraneRix.PelmeRel
{
    public partial class OneDaySleepPlot : UserControl
    {
        /// <summary>
        /// Used by the parameter recalculation to log panel updates and exceptions caught by
        /// parameter managers.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(OneDaySleepPlot));

        /// <summary>
        /// A drag must span more than this many pixels to count as a selection. With 1 or 2 pixels
        /// no hatched selection is drawn and mouse-up offers no menu; with 0 it is treated as a
        /// plain click.
        /// </summary>
        private const int MINIMUM_SELECTION_WIDTH = 2;

        /// <summary>
        /// Progress of the background statistics pass. NotStarted makes the next stats draw start
        /// UpdateSleepParameters, InProgress makes stats drawing skip, and Done lets the views draw
        /// their stats. InvalidateContent sets it back to NotStarted.
        /// </summary>
        private enum CalculationState
        {
            NotStarted,
            InProgress,
            Done
        };
        /// <summary>
        /// What lies under the pointer, as found by GetHitMode. On mouse-down it is fixed for the
        /// whole drag and picks between moving a marker and handling content. On hover it picks the
        /// cursor and the marker tooltip.
        /// </summary>
        private enum HitMode
        {
            Content,
            LeftMarker,
            RightMarker,
            TimeMarker
        };

        /// <summary>
        /// Loaded once from an embedded .cur resource and may be null if the resource is absent.
        /// HandleMouse sets it while the pointer is over a view that has published tooltip text.
        /// </summary>
        public static Cursor EventSelectionCursor = LoadCursor("EventSelect");

        /// <summary>
        /// Bitmap holding the rendered views. RefreshViews disposes it when its size no longer
        /// matches the control, and the next content paint recreates it at the current Width and
        /// Height.
        /// </summary>
        private Image _backbuffer;
        /// <summary>
        /// Set by OnSizeChanged and cleared by RefreshViews. While set, a content paint clears the
        /// backbuffer without rendering views into it.
        /// </summary>
        private bool _isInResize;
        /// <summary>
        /// Drawn centred on the sync-time pixel, with its bottom edge on the top gap.
        /// </summary>
        private readonly Image _timeMarker;
        private readonly Image _leftTimeMarkerImage;
        private readonly Image _rightTimeMarkerImage;
        /// <summary>
        /// Half the time-marker image width, subtracted from the sync pixel so the image is
        /// centred. A width of 11 gives 5.
        /// </summary>
        private readonly int _extraWidth;
        /// <summary>
        /// False means the next content paint must re-render every visible view into the
        /// backbuffer.
        /// </summary>
        private bool _drawingIsValid;
        private HitMode _hitMode;
        /// <summary>
        /// True while a left or right analysis marker is being dragged. DrawMain skips the hatched
        /// selection while it is set.
        /// </summary>
        private bool _movingMarker;
        /// <summary>
        /// Local working copy of the analysis period. Marker drags edit it directly, and it is
        /// pushed to the workspace only when capture is released. While it is null, AnalysisPeriod
        /// falls back to the enclosure.
        /// </summary>
        private Period _analysisPeriod;
        /// <summary>
        /// Serialises the background stats pass so that updating the views' result values and
        /// recalculating the parameters do not interleave with another pass.
        /// </summary>
        private readonly object _statsPadlock = new object();
        /// <summary>
        /// Shows the sync time while dragging or during automatic playback. _viewTooltip below
        /// serves the marker hints and the hover text published by the views.
        /// </summary>
        private readonly ToolTip _scrollingTooltip = new ToolTip();
        private readonly ToolTip _viewTooltip = new ToolTip();
        /// <summary>
        /// State shared with every view: workspace, sheet, time axis, stats and tooltip text.
        /// OnSheetClosing sets it to null.
        /// </summary>
        private SleepPlotInfo _data;
        /// <summary>
        /// Re-entry guard for InvalidateContentPanel. Each content paint also clears it.
        /// </summary>
        private bool _drawingPending;
        /// <summary>
        /// False makes the next content paint reload the analysis period from the workspace and
        /// synchronise the report period.
        /// </summary>
        private bool _periodsValid;
        private CalculationState _statCalculationState;

        private readonly PeriodsView _periodsView;
        private readonly FlowLimitationResultView _flowLimitationResultView;
        private readonly LegMovementResultView _legsResultView;
        private readonly ApneaResultView _respirationView;
        private readonly SpectrogramView _spectrogramView;
        private readonly HypnogramResultsView _hypnogramView;
        private readonly SleepStagesBarChartResultsView _sleepStagesView;
        /// <summary>
        /// Last subject age seen. OnRecordingInfoChanged compares against it, and a different age
        /// invalidates the content.
        /// </summary>
        private int? _age;

        /// <summary>
        /// Pixels reserved above the views for the time-marker image. The bottom gap reserves space
        /// below the views, where the time-axis ticks are drawn from the content's bottom edge.
        /// </summary>
        private const int _topGapHeight = 16;
        private const int _bottomGapHeight = 40;

        /// <summary>
        /// Total height of the stacked visible views, computed by UpdateViewsLayout and used for
        /// every full-height rectangle and line.
        /// </summary>
        private int _contentHeight;
        /// <summary>
        /// Set when an invalidation is requested while the control is hidden. The next OnPaint then
        /// runs RefreshViews and clears it.
        /// </summary>
        private bool _drawingUpdatePending;
        /// <summary>
        /// Pixel rectangles of the invalid-data markers, paired with their markers. DrawMain
        /// rebuilds the list on every draw, and mouse-up hit-tests against it.
        /// </summary>
        private readonly List<Pair<Rectangle, Marker>> _invalidPeriodBounds = new List<Pair<Rectangle, Marker>>();
        /// <summary>
        /// Invalid marker found under a click at mouse-up, kept for the Delete Period menu handler.
        /// </summary>
        private Marker _clickedInvalidMarker;

        /// <summary>
        /// Raised after a drag on the content moves the workspace sync time.
        /// </summary>
        public event EventHandler TimeMarkerChanged;

        /// <summary>
        /// View that last received MouseMove, so it can be sent MouseLeave when the pointer moves
        /// to another view or off all views.
        /// </summary>
        private ResultView _lastMouseMoveView;
        /// <summary>
        /// View under the pointer at mouse-down. DrawMain highlights it, mouse-up checks whether it
        /// is the periods view, and OnMouseUp clears it.
        /// </summary>
        private ResultView _mouseClickView;
        private readonly DebounceDispatcher _refreshDebounceDispatcher = new DebounceDispatcher();
        /// <summary>
        /// Pixel x of the press and of the current drag end. Mouse-down resets both to -1, which
        /// keeps a stale selection from being drawn. Mouse-up reads them back through ClickFrom and
        /// ClickTo.
        /// </summary>
        private int _clickFromX;
        private int _clickToX;

        /// <summary>
        /// Sync time at the last scrolling-tip update. Changes of less than a second are skipped.
        /// Switching to manual playback resets it so that the next change always passes.
        /// </summary>
        private DateTime _lastSyncTime = DateTime.MinValue;
        private readonly BraneRix.PelmeRel.ParameterManagers.ParameterManagers _parameterManagers;
        /// <summary>
        /// Key into the per-day spectrogram settings dictionaries stored in the workspace extra
        /// properties.
        /// </summary>
        private readonly int _dayIndex;

        /// <summary>
        /// Order matters here. _data must exist before Workspace is assigned, because the setter
        /// subscribes through _data. The Workspace must be set before the persisted spectrogram
        /// settings are read. The views must be in the list before UpdateViewsLayout sizes the
        /// control.
        /// </summary>
        public OneDaySleepPlot(IWorkspace workspace, LorvitorStartPageSheet sheet, IStatsInPeriod reportPeriod, IParameters parameters, IInterpreter interpreter, Period date, int dayIndex = 0)
        {
            InitializeComponent();
            _dayIndex = dayIndex;

            var showFlow = sheet.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowFlatteningInOverview, false);
            var showRip = sheet.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowRipPhaseInOverview, true);
            var showSpectrogram = sheet.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowSpectogramInOverview, true);
            var showSleepStages = sheet.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowSleepStagesInOverview, true);
            // The hypnogram can start active only when the sleep-stage bar chart is off, so the
            // two never start active together.
            var showHypnogram = !showSleepStages && sheet.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowHypnogramInOverview, false);

            // Extend the result panel a bit, seems tight without extra space
            _resultsPanel.Width += 10;

            _contentPanel.MouseLeave += OnContentPanelMouseLeave;

            _timeMarker = Images.TimeMarker;
            _leftTimeMarkerImage = Images.RightTimeMarker;
            _rightTimeMarkerImage = Images.LeftTimeMarker;
            TimeAxis timeAxis = new TimeAxis(date.From, date.To, date.From, date.To);

            // Setting Control to this lets the views and the mouse-up code reach ClickFrom,
            // ClickTo and the parent through _data.
            _data = new SleepPlotInfo()
            {
                Control = this
            };
            _data.ViewVisibleStateChanged += new EventHandler(this.OnViewsVisibleStateChanged);
            _data.ViewNeedsRedrawing += new EventHandler(this.OnViewNeedsRedrawing);
            _data.ViewAxisNeedsRedrawing += new EventHandler(this.OnViewAxisNeedsDrawing);
            _data.ViewLayoutNeedsUpdate += new EventHandler(this.OnViewLayoutNeedsUpdate);
            _data.Fetcher = sheet.Fetcher;
            _data.Sheet = sheet;
            _data.SetStats(interpreter, parameters, reportPeriod);
            _data.TimeAxis = timeAxis;

            sheet.SheetClosing += new EventHandler(OnSheetClosing);
            sheet.AnalysisRunningStateChanged += new EventHandler(OnAnalysisRunningStateChanged);

            // Subscribes to workspace sync-time, analysis-period, recording-info and
            // parameter-panel events, and caches the subject age.
            Workspace = workspace;

            _extraWidth = _timeMarker.Width / 2;

            // The order of Views.Add is the top-to-bottom stacking order used by
            // UpdateViewsLayout, and also the order in which the axis panel and results panel
            // draw.
            _periodsView = new PeriodsView(_data);
            _data.Views.Add(_periodsView);

            // Restores the signal and colour map last chosen for this day index. Both values are
            // null when nothing has been stored.
            var (signalLabel, colorMapLabel) = GetPersistedSpectrogramSettings();
            _spectrogramView = new SpectrogramView(_data, signalLabel, colorMapLabel);
            _data.Views.Add(_spectrogramView);
            _spectrogramView.Active = showSpectrogram;
            _hypnogramView = new HypnogramResultsView(_data);
            _hypnogramView.Active = showHypnogram;
            _data.Views.Add(_hypnogramView);
            _sleepStagesView = new SleepStagesBarChartResultsView(_data);
            _sleepStagesView.Active = showSleepStages;
            _data.Views.Add(_sleepStagesView);

            ArousalsResultView arousalsResultView = new ArousalsResultView(_data);
            _data.Views.Add(arousalsResultView);
            MovementResultView movementResultView = new MovementResultView(_data);
            _data.Views.Add(movementResultView);
            PositionResultView posResultView = new PositionResultView(_data);
            _data.Views.Add(posResultView);
            _respirationView = new ApneaResultView(_data);
            _data.Views.Add(_respirationView);
            RipPhaseResultView phaseResultView = new RipPhaseResultView(_data);
            phaseResultView.Active = showRip;
            _data.Views.Add(phaseResultView);
            _flowLimitationResultView = new FlowLimitationResultView(_data);
            _flowLimitationResultView.Active = showFlow;
            _data.Views.Add(_flowLimitationResultView);
            OximeterResultView satResultView = new OximeterResultView(_data);
            _data.Views.Add(satResultView);
            PulseResultView pulseResultView = new PulseResultView(_data);
            _data.Views.Add(pulseResultView);
            SnoringView snoringView = new SnoringView(_data);
            _data.Views.Add(snoringView);
            _legsResultView = new LegMovementResultView(_data);
            _data.Views.Add(_legsResultView);
            CO2ResultView co2ResultView = new CO2ResultView(_data);
            _data.Views.Add(co2ResultView);
            SetPressureResultView sprResultView = new SetPressureResultView(_data);
            _data.Views.Add(sprResultView);
            LeakPressureResultView leakPressureResultView = new LeakPressureResultView(_data);
            _data.Views.Add(leakPressureResultView);
            ManualTitrationView manTitrResultView = new ManualTitrationView(_data);
            _data.Views.Add(manTitrResultView);
            OxygenView oxygenResultView = new OxygenView(_data);
            _data.Views.Add(oxygenResultView);
            ArtifactsView artifactsResultView = new ArtifactsView(_data);
            _data.Views.Add(artifactsResultView);

            // Setup events
            _contentPanel.SizeChanged += new EventHandler(OnContentPanelSizeChanged);
            _backbuffer = null;

            _data.Sheet.PlayBackModeChanged += OnSheetPlaymodeChanged;

            // The axis panel gets the same list, so it always reflects the views added here.
            _axisPanel.Views = _data.Views;
            UpdateViewsLayout();

            sheet.UpdateViewsWithNewData += sheet_UpdateViewsWithNewData;

            _scrollingTooltip.ShowAlways = true;
            // Starts with only the parameters the settings list as enabled. Later toggles arrive
            // through ParameterPanelManagerOnParameterChanged.
            _parameterManagers = new ParameterManagers.ParameterManagers();
            foreach (var enabledParam in _data.Workspace.Application.Settings.ParameterPanelManager.GetEnabled())
            {
                _parameterManagers.SetEnabled(enabledParam, enabled: true);
            }
        }

        /// <summary>
        /// Enables or disables one parameter manager, then recalculates all parameters right away
        /// on the caller's thread, outside the stats lock.
        /// </summary>
        private void ParameterPanelManagerOnParameterChanged(object sender, ParameterPanelVisibilityChangedArgs e)
        {
            _parameterManagers.SetEnabled(e.Identifier, e.IsEnabled);
            RecalculateAllParameters();
        }

        /// <summary>
        /// Applies a refresh that InvalidateContentPanel deferred while the control was hidden.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_drawingUpdatePending)
            {
                RefreshViews();
                _drawingUpdatePending = false;
            }
        }

        /// <summary>
        /// Forces an immediate, synchronous repaint of the whole control instead of waiting for the
        /// message loop.
        /// </summary>
        private void OnViewAxisNeedsDrawing(object sender, EventArgs e)
        {
            Invalidate();
            Update();
        }

        public void NewSignalAdded(ISignal signal)
        {
            foreach (var view in _data.Views)
            {
                view.NewSignalAdded(signal);
            }
        }

        /// <summary>
        /// True when the spectrogram view has a signal it can use.
        /// </summary>
        public bool SpectrogramAvailable => _spectrogramView.UsableSignalsAvailable;

        /// <summary>
        /// True only when the workspace, the recording and the active scorings all exist and the
        /// scorings' PSG type is known.
        /// </summary>
        public bool SleepStagesAvailable
        {
            get
            {
                IMarkers scorings = Workspace?.Recording?.Scorings?.Active;
                return scorings != null && scorings.FindPSGType() != PSGType.Unknown;
            }
        }

        /// <summary>
        /// The getter reads the view's Visible state, while the setter writes its Active flag.
        /// </summary>
        public bool SpectrogramViewVisible
        {
            get => _spectrogramView.Visible;
            set => _spectrogramView.Active = value;
        }

        public bool HypnogramViewActive
        {
            get => _hypnogramView.Active;
            set => _hypnogramView.Active = value;
        }

        public bool SleepStagesViewActive
        {
            get => _sleepStagesView.Active;
            set => _sleepStagesView.Active = value;
        }

        public bool FlatteningViewVisible
        {
            get => _flowLimitationResultView.Visible;
            set => _flowLimitationResultView.Active = value;
        }

        /// <summary>
        /// When an analysis run finishes, invalidates the content so the stats are recalculated
        /// against the new results.
        /// </summary>
        void OnAnalysisRunningStateChanged(object sender, EventArgs e)
        {
            if (!_data.Sheet.AnalysisRunning)
            {
                InvalidateContent();
            }
        }

        /// <summary>
        /// Tears the control down. Workspace must be set to null while _data still exists, because
        /// the setter unsubscribes through _data. After this method, _data is null.
        /// </summary>
        void OnSheetClosing(object sender, EventArgs e)
        {
            _data.Sheet.SheetClosing -= new EventHandler(OnSheetClosing);
            _data.Sheet.AnalysisRunningStateChanged -= new EventHandler(OnAnalysisRunningStateChanged);
            _data.Sheet.UpdateViewsWithNewData -= sheet_UpdateViewsWithNewData;
            _data.Sheet.PlayBackModeChanged -= OnSheetPlaymodeChanged;
            Workspace = null;

            _data.Fetcher.Dispose();

            foreach (var view in _data.Views)
            {
                view.Dispose();
            }

            _viewTooltip?.Dispose();
            _scrollingTooltip?.Dispose();

            _data.ClearStats();
            _data.Workspace = null;
            _data.Sheet = null;
            _data = null;
        }

        /// <summary>
        /// Forwards the sheet's new-data notification to every view, visible or not.
        /// </summary>
        private void sheet_UpdateViewsWithNewData(object sender, EventArgs e)
        {
            foreach (var view in _data.Views)
            {
                view.UpdateWithNewData();
            }
        }

        /// <summary>
        /// A view asked to be redrawn. The request goes through InvalidateDrawing, which marks the
        /// backbuffer stale.
        /// </summary>
        void OnViewNeedsRedrawing(object sender, EventArgs e)
        {
            InvalidateDrawing();
        }

        /// <summary>
        /// Keeps the view tooltip while the mouse is captured during a drag. The clicked view is
        /// told the pointer left.
        /// </summary>
        void OnContentPanelMouseLeave(object sender, EventArgs e)
        {
            if (!Capture)
            {
                _viewTooltip.Hide(_contentPanel);
            }
            _mouseClickView?.MouseLeave();
        }

        void OnViewsVisibleStateChanged(object sender, EventArgs e)
        {
            UpdateViewsLayout();
        }

        void OnViewLayoutNeedsUpdate(object sender, EventArgs e)
        {
            UpdateViewsLayout();
        }

        /// <summary>
        /// Entering manual playback removes the scrolling tip, and resetting _lastSyncTime lets the
        /// next sync change through the one-second filter.
        /// </summary>
        void OnSheetPlaymodeChanged(object sender, EventArgs e)
        {
            if (_data.Sheet.PlayBackMode == PlayBackMode.Manual)
            {
                _scrollingTooltip.RemoveAll();
                _lastSyncTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Composes the screen image in layers: view separators, the backbuffer, shading outside
        /// the analysis period, the sync marker and selection, the analysis markers, the invalid
        /// periods, the clicked-view highlight, the boundary lines and the ticks. Printing skips
        /// the sync marker, the selection and the analysis markers. Nothing is drawn without a
        /// workspace.
        /// </summary>
        private void DrawMain(Graphics canvas, bool isPrinting)
        {
            if (_data.Workspace == null)
            {
                return;
            }

            Period period = AnalysisPeriod;

            ColorMatrix opacityMatrix = new ColorMatrix();
            opacityMatrix.Matrix33 = 0.25f;
            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetColorMatrix(opacityMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            this.DrawNightsBackground(canvas);

            int leftMarkerPos = (int)_data.TimeAxis.DateToPixel(period.From);
            int rightMarkerPos = (int)_data.TimeAxis.DateToPixel(period.To);

            // The inversion is taken against the whole axis period, so with the analysis period
            // inside the axis the gaps before its start and after its end appear among the
            // periods. Only the first and last entries are shaded. With an axis from 22:00 to
            // 07:00 and analysis from 23:00 to 06:00, that gives 22:00 to 23:00 and 06:00 to
            // 07:00.
            var analysisPeriods = new Periods(this.AnalysisPeriod).Inverted(_data.TimeAxis.AxisPeriod);

            canvas.DrawImageUnscaled(_backbuffer, Point.Empty);

            using (var analysisPeriodsBrush = new SolidBrush(Color.FromArgb(0x1A, Colors.Blue.Primary)))
            {
                foreach (var analysisPeriod in analysisPeriods)
                {
                    if (analysisPeriod.Equals(analysisPeriods.First) || analysisPeriod.Equals(analysisPeriods.Last))
                    {
                        int analysisPeriodStart = (int)_data.TimeAxis.DateToPixel(analysisPeriod.From);
                        int analysisPeriodEnd = (int)_data.TimeAxis.DateToPixel(analysisPeriod.To);

                        Rectangle rect = new Rectangle(analysisPeriodStart, _topGapHeight, analysisPeriodEnd - analysisPeriodStart, _contentHeight);
                        canvas.FillRectangle(analysisPeriodsBrush, rect);
                    }
                }
            }

            Color markerColor = Colors.Blue.Primary;

            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            if (!isPrinting)
            {
                if (_data.Workspace.SyncTime != DateTime.MinValue)
                {
                    // Any exception while drawing the sync marker or the selection is swallowed,
                    // so the rest of the paint still runs and only these items are skipped.
                    try
                    {
                        int syncPos = (int)_data.TimeAxis.DateToPixel(_data.Workspace.SyncTime);
                        using (var syncTimePen = new Pen(markerColor))
                        {
                            using (HatchBrush fillBrush =
                                new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(0x33, Color.White),
                                               Color.FromArgb(0x1A, Colors.Blue.Primary)))
                            {
                                // Timemarker line
                                canvas.DrawLine(syncTimePen, syncPos, _topGapHeight - _timeMarker.Height / 2, syncPos, _topGapHeight + _contentHeight);

                                // Selection
                                Rectangle cliprect = Rectangle.Empty;
                                // An unhandled drag moves the sync time to the drag end. A press
                                // to the right of the sync pixel therefore means a leftward drag,
                                // and the drag end becomes the left edge. A press at 300 dragged
                                // to 200 puts the sync at 200 and gives X = 200 and width 100.
                                cliprect.X = _clickFromX;
                                if (_clickFromX > syncPos)
                                {
                                    cliprect.X = _clickToX;
                                }
                                cliprect.Y = _topGapHeight;
                                cliprect.Height = _contentHeight;
                                cliprect.Width = Math.Abs(_clickToX - _clickFromX);

                                // X > 0 excludes the -1 reset from mouse-down, as well as a
                                // selection starting at pixel 0.
                                if (cliprect.X > 0 && !_movingMarker && cliprect.Width > MINIMUM_SELECTION_WIDTH)
                                {
                                    // The solid line marks the edge where the drag started: the
                                    // right edge for a leftward drag and the left edge for a
                                    // rightward one.
                                    if (_clickFromX > _clickToX)
                                    {
                                        canvas.FillRectangle(fillBrush, cliprect);
                                        canvas.DrawLine(syncTimePen, cliprect.Right, cliprect.Y, cliprect.Right, cliprect.Bottom);
                                    }
                                    else
                                    {
                                        canvas.FillRectangle(fillBrush, cliprect);
                                        canvas.DrawLine(syncTimePen, cliprect.Left, cliprect.Y, cliprect.Left, cliprect.Bottom);
                                    }
                                }
                            }
                        }
                        // Centred on syncPos by _extraWidth and placed so that its bottom edge
                        // sits on the top gap line.
                        canvas.DrawImageUnscaled(_timeMarker, syncPos - _extraWidth, (_topGapHeight - _timeMarker.Height));
                    }
                    catch (Exception) { }
                }

                canvas.SmoothingMode = SmoothingMode.None;

                // The analysis start and stop markers exist only for recordings that are not
                // online. GetHitMode also ignores them for online recordings.
                if (!_data.Workspace.Recording.IsOnlineRecording)
                {
                    using (Pen reportTimePen = new Pen(Color.FromArgb(100, Colors.Blue.Primary)))
                    {
                        canvas.ResetClip();
                        canvas.DrawLine(reportTimePen, leftMarkerPos, _topGapHeight, leftMarkerPos, _topGapHeight + _contentHeight);
                        canvas.DrawLine(reportTimePen, rightMarkerPos, _topGapHeight, rightMarkerPos, _topGapHeight + _contentHeight);
                    }

                    // Hovering or dragging a marker sets _hitMode, which adds a translucent
                    // highlight over that marker.
                    canvas.DrawImageUnscaled(_leftTimeMarkerImage, this.LeftMarkerBounds.Location);
                    if (_hitMode == HitMode.LeftMarker)
                    {
                        using (Brush fillBrush = new SolidBrush(Color.FromArgb(0x33, Colors.Blue.Primary)))
                        {
                            canvas.FillRectangle(fillBrush, this.LeftMarkerBounds);
                        }
                    }

                    canvas.DrawImageUnscaled(_rightTimeMarkerImage, this.RightMarkerBounds.Location);
                    if (_hitMode == HitMode.RightMarker)
                    {
                        using (Brush fillBrush = new SolidBrush(Color.FromArgb(0x33, Colors.Blue.Primary)))
                        {
                            canvas.FillRectangle(fillBrush, this.RightMarkerBounds);
                        }
                    }
                }
            }

            // Rebuilt on every draw, printing included, so mouse-up hit-tests against the
            // positions drawn last.
            _invalidPeriodBounds.Clear();
            foreach (var invalidMarker in _data.Workspace.Statistics.RecordingStats[_data.Enclosure].Markers[FullTypes.Signal.Invalid].OverlappingReference.Items.ToMarkers())
            {
                if (invalidMarker.Period.IsEmpty)
                    continue;
                int from = (int)_data.TimeAxis.DateToPixel(invalidMarker.Period.From);
                int width = (int)_data.TimeAxis.DateToPixel(invalidMarker.Period.To) - from;
                // A period shorter than one pixel is widened to 1 so it stays visible and
                // clickable. Such a period is drawn as a red line instead of being hatched.
                if (width == 0)
                    width = 1;

                var invalidRect = new Rectangle(from, _topGapHeight, width, _contentHeight);

                _invalidPeriodBounds.Add(new Pair<Rectangle, Marker>(invalidRect, invalidMarker));

                if (invalidRect.Width == 1)
                {
                    using (Pen invalidPenthingy = new Pen(Color.FromArgb(200, Colors.Red.Primary)))
                    {
                        canvas.DrawLine(invalidPenthingy, invalidRect.X, invalidRect.Bottom, invalidRect.X, invalidRect.Top);
                    }
                }
                else
                {
                    using (Brush fillBrush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(0x33, Color.White), Color.FromArgb(0x33, Colors.Red.Primary)))
                    {
                        canvas.FillRectangle(fillBrush, invalidRect);
                    }
                }
            }

            // Highlights the view that was pressed, for as long as _mouseClickView is set.
            if (_mouseClickView != null)
            {
                // Highlight the parameter the user clicked on
                var clickBox = _mouseClickView.Bounds;
                using (var selectionBrush = new SolidBrush(Color.FromArgb(0x1A, Colors.Green.Primary)))
                {
                    canvas.FillRectangle(selectionBrush, clickBox);
                }
            }
            using (Pen boundary = new Pen(Color.FromArgb(0xBE, Color.LightGray)))
            {
                canvas.DrawLine(boundary, 0, _topGapHeight + _contentHeight, this.Right, _topGapHeight + _contentHeight);
                canvas.DrawLine(boundary, 0, _topGapHeight, this.Right, _topGapHeight);
            }

            // Tick marks run along the bottom boundary of the content and extend into the bottom
            // gap.
            using (Font font = Fonts.Tahoma.Regular.Px10)
            {
                _data.TimeAxis.DrawTicks(canvas, new Rectangle(this.Left, _topGapHeight + _contentHeight, _contentPanel.Width, 0), font, Color.DarkBlue, true, false);
            }
            canvas.SmoothingMode = SmoothingMode.None;
        }

        /// <summary>
        /// Printing counterpart of DrawStats, used by DrawTo. Visible views render straight onto
        /// the canvas with the printing flag. If stats are not done, nothing is drawn and a
        /// NotStarted state starts a calculation.
        /// </summary>
        private void RenderStats(Graphics canvas)
        {
            if (_statCalculationState == CalculationState.InProgress)
                return;
            else if (_statCalculationState == CalculationState.NotStarted)
            {
                UpdateSleepParameters();
                return;
            }

            foreach (var view in _data.Views)
            {
                if (view.Visible)
                    view.Render(canvas, true);
            }
        }

        /// <summary>
        /// Draws each visible view's top layer over the composed image. With NotStarted it starts
        /// the background pass and draws nothing. When the pass finishes, Refresh repaints, and
        /// this time the state is Done, so the views draw.
        /// </summary>
        private void DrawStats(Graphics canvas)
        {
            if (_statCalculationState == CalculationState.InProgress)
                return;
            else if (_statCalculationState == CalculationState.NotStarted)
            {
                UpdateSleepParameters();
                return;
            }

            foreach (var view in _data.Views)
            {
                if (view.Visible)
                    view.DrawInTopLayer(canvas);
            }
        }

        /// <summary>
        /// Centred on the analysis start pixel and vertically on the control, then clamped so X is
        /// never negative. When start and end fall on the same pixel, the left marker shifts a full
        /// image width left. With a 10-pixel image at pixel 100, X becomes 90, while the right
        /// marker sits at 100, so the two end up side by side.
        /// </summary>
        private Rectangle LeftMarkerBounds
        {
            get
            {
                int leftMarkerPos = (int)_data.TimeAxis.DateToPixel(this.AnalysisPeriod.From);
                int rightMarkerPos = (int)_data.TimeAxis.DateToPixel(this.AnalysisPeriod.To);
                int halfWidth = _leftTimeMarkerImage.Width / 2;

                if (leftMarkerPos == rightMarkerPos)
                {
                    halfWidth += halfWidth;
                }
                Rectangle rect = new Rectangle(new Point(leftMarkerPos - halfWidth, this.Height / 2 - _leftTimeMarkerImage.Height / 2), _leftTimeMarkerImage.Size);
                if (rect.X < 0)
                {
                    rect.X = 0;
                }
                return rect;
            }
        }
        /// <summary>
        /// Centred on the analysis end pixel, except when start and end share a pixel: then
        /// halfWidth becomes 0 and the marker starts at the end pixel, to the right of the shifted
        /// left marker. No clamping is applied.
        /// </summary>
        private Rectangle RightMarkerBounds
        {
            get
            {
                Period period = this.AnalysisPeriod;
                int before = (int)_data.TimeAxis.DateToPixel(period.To);
                int leftMarkerPos = (int)_data.TimeAxis.DateToPixel(period.From);
                int halfWidth = _rightTimeMarkerImage.Width / 2;
                if (leftMarkerPos == before)
                {
                    halfWidth -= halfWidth;
                }
                return new Rectangle(new Point(before - halfWidth, this.Height / 2 - _rightTimeMarkerImage.Height / 2), _rightTimeMarkerImage.Size);
            }
        }

        /// <summary>
        /// X is one pixel right of the sync pixel, and the width is (pos − 1) − (pos + 1) = −2.
        /// GetHitMode uses this X for its band check.
        /// </summary>
        private Rectangle TimeMarkerBounds
        {
            get
            {
                int markerPos = (int)_data.TimeAxis.DateToPixel(_data.Workspace.SyncTime);
                int beforeMarkerPos = markerPos - 1;
                int afterMarkerPos = markerPos + 1;
                return new Rectangle(afterMarkerPos, 0, beforeMarkerPos - afterMarkerPos, _topGapHeight + _contentHeight);
            }
        }

        /// <summary>
        /// The time marker is tested first, so it wins where it overlaps an analysis marker. Its
        /// band covers X from the sync pixel to two pixels right of it, below the periods view. An
        /// analysis marker is hit inside its image, or within one pixel of its centre column below
        /// the periods view, but only for recordings that are not online.
        /// </summary>
        private HitMode GetHitMode(Point p)
        {
            Rectangle timeMarkerBounds = this.TimeMarkerBounds;
            if (timeMarkerBounds.Contains(p) || (p.X >= timeMarkerBounds.X - 1 && p.X <= timeMarkerBounds.X + 1 && p.Y > _periodsView.Bounds.Bottom))
            {
                return HitMode.TimeMarker;
            }
            if (!_data.Workspace.Recording.IsOnlineRecording)
            {
                if (p.Y > _periodsView.Bounds.Bottom)
                {
                    Rectangle leftMarkerRect = this.LeftMarkerBounds;
                    Rectangle rightMarkerRect = this.RightMarkerBounds;
                    if (leftMarkerRect.Contains(p) || (p.X >= (leftMarkerRect.X - 1 + leftMarkerRect.Width / 2) && p.X <= (leftMarkerRect.X + 1 + leftMarkerRect.Width / 2)))
                    {
                        return HitMode.LeftMarker;
                    }
                    if (rightMarkerRect.Contains(p) || (p.X >= (rightMarkerRect.X - 1 + rightMarkerRect.Width / 2) && p.X <= (rightMarkerRect.X + 1 + rightMarkerRect.Width / 2)))
                    {
                        return HitMode.RightMarker;
                    }
                }
            }
            return HitMode.Content;
        }

        /// <summary>
        /// Called explicitly at the end of OnContentMouseUp, after the menu logic has read
        /// _mouseClickView.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mouseClickView = null;
            base.OnMouseUp(e);
            _contentPanel.Capture = false;
        }

        /// <summary>
        /// Draws a faint separator under each visible view, clipped to the content band so no line
        /// reaches the gaps.
        /// </summary>
        private void DrawNightsBackground(Graphics canvas)
        {
            Rectangle clipRect = new Rectangle(0, _topGapHeight, this.Width, _contentHeight);
            canvas.SetClip(clipRect);

            using (Pen pen = new Pen(Colors.Black.TenPercent))
            {
                foreach (var view in _data.Views)
                {
                    if (view.Visible)
                    {
                        Rectangle viewBounds = view.LayoutBounds;
                        canvas.DrawLine(pen, 0, viewBounds.Bottom, _contentPanel.Right, viewBounds.Bottom);
                    }
                }
            }
            canvas.ResetClip();
        }

        /// <summary>
        /// Clamps the pixel to [0, panel width], converts it to a time and clamps that to the
        /// recording start and stop. It then sets the workspace sync time, updates the scrolling
        /// tip, repaints and raises TimeMarkerChanged.
        /// </summary>
        private void UpdateSynchTime(int xValue)
        {
            int workingValue = xValue;
            workingValue = Math.Max(0, (int)workingValue);
            workingValue = Math.Min(workingValue, (int)_contentPanel.Width);

            DateTime time = _data.TimeAxis.PixelToDate(workingValue);
            if (time < _data.Workspace.Recording.StartTime)
            {
                time = _data.Workspace.Recording.StartTime;
            }
            if (time > _data.Workspace.Recording.StopTime)
            {
                time = _data.Workspace.Recording.StopTime;
            }

            _data.Workspace.SetSyncTime(null, time);
            UpdateScrollingTip();

            this.InvalidateContentPanel();
            TimeMarkerChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Repaints the whole control so a sync time changed elsewhere is redrawn.
        /// </summary>
        public void UpdateTimeMarker()
        {
            Invalidate();
        }

        /// <summary>
        /// Clamps the pixel to the panel, then the time to the enclosure, then to no later than the
        /// current end, so start ≤ end always holds. Only the local _analysisPeriod changes. The
        /// workspace is updated when capture is released.
        /// </summary>
        private void UpdateLeftMarkerTime(int xValue)
        {
            int workingValue = xValue;
            workingValue = Math.Max(0, workingValue);
            workingValue = Math.Min(workingValue, _contentPanel.Width);
            DateTime time = _data.TimeAxis.PixelToDate(workingValue);

            if (time < _data.Enclosure.From)
            {
                time = _data.Enclosure.From;
            }
            if (time > _data.Enclosure.To)
            {
                time = _data.Enclosure.To;
            }
            if (time > this.AnalysisPeriod.To)
            {
                time = this.AnalysisPeriod.To;
            }
            _analysisPeriod = new Period(time, this.AnalysisPeriod.To);

            this.InvalidateContentPanel();
        }

        /// <summary>
        /// Mirror of UpdateLeftMarkerTime: the new end is kept within the enclosure and no earlier
        /// than the current start.
        /// </summary>
        private void UpdateRightMarkerTime(int xValue)
        {
            int workingValue = xValue;
            workingValue = Math.Max(0, workingValue);
            workingValue = Math.Min(workingValue, _contentPanel.Width);
            DateTime time = _data.TimeAxis.PixelToDate(workingValue);

            if (time < _data.Enclosure.From)
            {
                time = _data.Enclosure.From;
            }
            if (time > _data.Enclosure.To)
            {
                time = _data.Enclosure.To;
            }
            if (time < this.AnalysisPeriod.From)
            {
                time = this.AnalysisPeriod.From;
            }
            _analysisPeriod = new Period(this.AnalysisPeriod.From, time);

            this.InvalidateContentPanel();
        }

        /// <summary>
        /// Acts only when the drawing is currently valid, and marshals to the UI thread when called
        /// from another thread. While the content panel holds capture, the request is dropped and
        /// the drawing stays marked valid.
        /// </summary>
        private void InvalidateDrawing()
        {
            if (_drawingIsValid)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(this.InvalidateDrawing));
                    return;
                }
                if (!_contentPanel.Capture)
                {
                    _drawingIsValid = false;
                    this.InvalidateContentPanel();
                }
            }
        }

        /// <summary>
        /// Only a flag is set and a refresh is queued. The views are re-rendered by RefreshViews
        /// once the debounce fires.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Debounce resizes a bit since they may be quite heavy to work with
            _isInResize = true;
            TriggerRefresh();
        }

        /// <summary>
        /// Triggers a refresh of views if there are too much time between this and last refresh
        /// </summary>
        private void TriggerRefresh()
        {
            // Routed to the UI thread, and then through the debounce dispatcher with a 1000 ms
            // interval, before RefreshViews runs.
            this.InvokeIfRequired(() =>
            {
                _refreshDebounceDispatcher.Debounce(
                    intervalInMilliseconds: 1000,
                    (p) =>
                    {
                        RefreshViews();
                    });
            });
        }

        /// <summary>
        /// Update view with new data.
        /// </summary>
        private void RefreshViews()
        {
            // Clears the resize flag first so the paint it triggers renders the views again.
            _isInResize = false;
            if (_data != null)
            {
                // We have to resize before we clear because some views may contain points that are in the wrong location after resize, so we cant
                // clear it right away.
                foreach (var view in _data.Views)
                {
                    // Each view resizes before it clears, so that points laid out for the old size
                    // are not kept after the resize.
                    view.OnSizeChanged();
                    view.Clear();
                }
            }

            _drawingIsValid = false;
            // A backbuffer of the wrong size is dropped so that the next content paint recreates
            // it at the current size.
            if (_backbuffer != null && _backbuffer.Size != Size)
            {
                _backbuffer.Dispose();
                _backbuffer = null;
            }
            this.InvalidateContentPanel();
        }

        /// <summary>
        /// Moves the four event subscriptions from the old workspace to the new one. Null is
        /// allowed and only unsubscribes. The drawing is always marked stale afterwards.
        /// </summary>
        public IWorkspace Workspace
        {
            get => _data.Workspace;
            set
            {
                //
                // NB
                // this method is also used to indicate that the current workspace is to be
                // unbound from this document, so we must check for a null workspace below
                //
                if (_data.Workspace != null)
                {
                    _data.Workspace.SynchTimeChanged -= new EventHandler(this._workspace_SynchTimeChanged);
                    _data.Workspace.Periods.AnalysisPeriodsChanged -= new EventHandler(OnWorkspaceAnalysisPeriodsChanged);
                    _data.Workspace.Recording.Info.InfoChanged -= OnRecordingInfoChanged;
                    _data.Workspace.Application.Settings.ParameterPanelManager.ParameterChanged -= ParameterPanelManagerOnParameterChanged;
                }

                _data.Workspace = value;

                if (_data.Workspace != null)
                {
                    _data.Workspace.SynchTimeChanged += new EventHandler(this._workspace_SynchTimeChanged);
                    _data.Workspace.Recording.Info.InfoChanged += OnRecordingInfoChanged;
                    _data.Workspace.Periods.AnalysisPeriodsChanged += new EventHandler(OnWorkspaceAnalysisPeriodsChanged);
                    _data.Workspace.Application.Settings.ParameterPanelManager.ParameterChanged += ParameterPanelManagerOnParameterChanged;

                    // Any exception while reading the subject age is swallowed, which leaves _age
                    // at its previous value.
                    try
                    {
                        if (_data.Workspace.Recording != null)
                        {
                            _age = _data.Workspace.Recording.Info.SubjectAge;
                        }
                    }
                    catch { }
                }

                _drawingIsValid = false;
            }
        }

        /// <summary>
        /// The analysis period was changed outside this control. The handler reloads it, restarts
        /// the stats, repaints and resynchronises the report period.
        /// </summary>
        private void OnWorkspaceAnalysisPeriodsChanged(object sender, EventArgs e)
        {
            this.UpdateAnalysisPeriod();
            this.InvalidateContent();
            this.InvalidateContentPanel();

            _data.ReportPeriod.Synchronize();
        }

        /// <summary>
        /// Only a change in subject age invalidates the content. If reading the age throws, nothing
        /// is invalidated.
        /// </summary>
        private void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            bool invalidate = false;

            try
            {
                var age = _data.Workspace.Recording.Info.SubjectAge;
                if (age != _age)
                {
                    invalidate = true;
                    _age = _data.Workspace.Recording.Info.SubjectAge;
                }
            }
            catch
            {

            }

            if(invalidate)
                InvalidateContent();
        }

        /// <summary>
        /// Reloads the local analysis period from the workspace, limited to this plot's enclosure.
        /// </summary>
        private void UpdateAnalysisPeriod()
        {
            _analysisPeriod = _data.Workspace.Periods.GetAnalysisPeriodIn(_data.Enclosure);
        }

        private void _workspace_SynchTimeChanged(object sender, EventArgs e)
        {
            UpdateScrollingTip();
        }

        /// <summary>
        /// Stores the chosen labels under this day index in dictionaries held by the workspace
        /// extra properties. A blank label is skipped, which keeps the previously stored value.
        /// </summary>
        internal void SaveSpectrogramSettings(string signalLabel, string colorMapLabel)
        {
            // In unit tests, this may not be available
            if (Workspace?.ExtraProperties == null)
                return;
            
            if (!string.IsNullOrWhiteSpace(signalLabel))
            {
                var signalLabels = SpectrogramSettingsForKey("overview_spectrogram_signal_labels");
                signalLabels[_dayIndex] = signalLabel;
            }
            
            if (!string.IsNullOrWhiteSpace(colorMapLabel))
            {
                var colorMapLabels = SpectrogramSettingsForKey("overview_spectrogram_colormap_labels");
                colorMapLabels[_dayIndex] = colorMapLabel;
            }
        }

        /// <summary>
        /// Returns the dictionary instance held in the extra properties, creating and storing an
        /// empty one on first use. Writes to the returned dictionary therefore land in the
        /// workspace.
        /// </summary>
        private Dictionary<int, string> SpectrogramSettingsForKey(string key)
        {
            var dict = Workspace.GetExtraProperty<Dictionary<int, string>>(key);
            if (dict != null)
                return dict;
            dict = new Dictionary<int, string>();
            Workspace.ExtraProperties[key] = dict;
            return dict;
        }

        /// <summary>
        /// A missing dictionary or a missing day index leaves the matching label null. The
        /// constructor passes these values to SpectrogramView.
        /// </summary>
        private (string signalLabel, string colorMapLabel) GetPersistedSpectrogramSettings()
        {
            var workspace = Workspace;
            if (workspace?.ExtraProperties == null)
                return (signalLabel: null, colorMapLabel: null);
            string signalLabel = null;
            string colorMapLabel = null;

            var signalLabels = workspace.GetExtraProperty<Dictionary<int, string>>("overview_spectrogram_signal_labels");
            signalLabels?.TryGetValue(_dayIndex, out signalLabel);
            
            var colorMapLabels = workspace.GetExtraProperty<Dictionary<int, string>>("overview_spectrogram_colormap_labels");
            colorMapLabels?.TryGetValue(_dayIndex, out colorMapLabel);
            
            return (signalLabel, colorMapLabel);
        }

        /// <summary>
        /// Starts at most one background pass at a time. The state is set to InProgress before the
        /// worker starts. RunWorkerCompleted calls Refresh, which repaints the control so DrawStats
        /// can draw the finished stats.
        /// </summary>
        private void UpdateSleepParameters()
        {
            // There ins't much to do in case the same view is already re-calculating things.
            if (_statCalculationState != CalculationState.NotStarted)
            {
                return;
            }

            // Delegate background work to a worker.
            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (sender, e) =>
            {
                bool dirty = false;

                // Because we need to update the stats and then render them we need to lock down these calculations we don't mix up stuff
                lock (_statsPadlock)
                {
                    if (_data != null)
                    {
                        foreach (var view in _data.Views)
                        {
                            // _data is checked again on each step because closing the sheet sets
                            // it to null on the UI thread while the worker may still be running.
                            if (_data != null)
                            {
                                view.UpdateResultValues(_data.Interpreter, _data.Parameters, _data.ReportPeriod); ;
                            }
                        }
                                    

                        dirty = RecalculateAllParameters();
                    }

                    // An invalidation during the calculation leaves NotStarted so a new run follows.
                    if (_statCalculationState == CalculationState.InProgress)
                    {
                        _statCalculationState = CalculationState.Done;
                    }
                }

                if(dirty)
                {
                    _logger.Debug("Result panels needs update. Invalidating");
                    _resultsPanel.Invalidate();
                }
            };

            worker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
            {
                // After we are done calculating our updated panel needs refreshing to show the right stuff
                Refresh();
            };

            _statCalculationState = CalculationState.InProgress;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Polls every enabled parameter manager and applies each result to the results panel.
        /// Returns true if any parameter was added, updated or removed. A failed calculation
        /// removes that parameter and logs the exception. An unknown update type throws.
        /// </summary>
        private bool RecalculateAllParameters()
        {
            if (_data?.Workspace == null)
                return false;

            bool dirty = false;

            // Due to the utter lack of messages and every other used parameter related to parameters in the info views we have to use
            // an old school poll to see if the active parameter selection changed.
            // But at least create the parameters now and only create new ones later if new ones pop up
            var results = _parameterManagers.CalculateAll(_data);

            foreach (var result in results)
            {
                switch (result.UpdateType)
                {
                    case ParameterUpdateType.AddOrUpdate:
                        // This parameter set changed or wasn't added before, add it
                        _resultsPanel.AddOrUpdate(result.Result);
                        dirty = true;
                        break;
                    case ParameterUpdateType.Remove:
                        // A parameter manager decided there is nothing to do, remove it.
                        _resultsPanel.Remove(result.IdToRemove);
                        dirty = true;
                        break;
                    case ParameterUpdateType.ExceptionWhileCalculating:
                    {
                        _resultsPanel.Remove(result.IdToRemove);
                        _logger.Error("Caught exception while calculating " + result.IdToRemove, result.CaughtException);
                        dirty = true;
                        break;
                    }
                    case ParameterUpdateType.NoUpdateRequired:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return dirty;
        }

        /// <summary>
        /// Does nothing visible unless the sheet is shown. Returns early when the sync time lies
        /// outside the axis or differs by less than a second from the last update. The tip is shown
        /// only while dragging or during automatic playback. It sits below the sync pixel, shifted
        /// by the axis panel width minus 25: pixel 200 with a 155-pixel panel gives x = 330.
        /// Seconds are appended without padding, so 7 becomes ":7".
        /// </summary>
        private void UpdateScrollingTip()
        {
            if (_data.Sheet.IsVisible)
            {
                // It's possible for the scroll tip not to be visible sometime (I don't know when)
                _scrollingTooltip.ShowAlways = true;

                var time = _data.Workspace.SyncTime;

                if (!_data.TimeAxis.AxisPeriod.Contains(time))
                    return;

                int pos = (int)_data.TimeAxis.DateToPixel(time);
                if (Math.Abs((time - _lastSyncTime).TotalSeconds) < 1)
                    return;

                InvalidateContentPanel();

                if (_contentPanel.Capture || (_data.Sheet.Workspace != null && _data.Sheet.PlayBackMode != PlayBackMode.Manual))
                {
                    Point toolTipLocation = new Point(pos + _axisPanel.Width - 25, Bottom - 9);
                    if (Parent.Bottom < toolTipLocation.Y)
                    {
                        toolTipLocation.Y = Parent.Height;
                    }

                    _scrollingTooltip.Show(
                        $"{time.ToShortTimeString()}:{time.Second.ToString()}",
                        Parent,
                        toolTipLocation,
                        20000); ;
                }
                // Recorded even when no tip was shown, so the one-second filter measures from the
                // last accepted change.
                _lastSyncTime = time;
            }
            else
            {
                _scrollingTooltip.ShowAlways = false;
            }
        }

        /// <summary>
        /// Keeps the time axis width equal to the content panel width and restacks the views. It is
        /// skipped when no axis exists yet.
        /// </summary>
        private void OnContentPanelSizeChanged(object sender, EventArgs e)
        {
            if (_data.TimeAxis != null)
            {
                _data.TimeAxis.SetAxisWidth(_contentPanel.Width, false);
                UpdateViewsLayout();
            }
        }

        /// <summary>
        /// Draws the whole plot onto an external canvas, such as for printing. Periods are
        /// synchronised first. The backbuffer is replaced and marked stale, so the next screen
        /// paint re-renders it. The axis and results panels are drawn translated to their
        /// positions. Finally RenderStats draws the views onto the untranslated canvas.
        /// </summary>
        public void DrawTo(Graphics canvas)
        {
            var stack = canvas.Save();

            UpdateAnalysisPeriod();
            _data.ReportPeriod.Synchronize();

            canvas.TranslateTransform(_contentPanel.Left, _contentPanel.Top);
            _backbuffer?.Dispose();
            _backbuffer = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
            _drawingIsValid = false;
            canvas.TranslateTransform(-_contentPanel.Left, -_contentPanel.Top);
            canvas.Restore(stack);

            canvas.TranslateTransform(_axisPanel.Left, _axisPanel.Top);
            DrawAxisPanel(canvas, true);
            canvas.TranslateTransform(-_axisPanel.Left, -_axisPanel.Top);

            // These calls translate the drawing area to the right panel and onto the actual table
            canvas.TranslateTransform(_resultsPanel.Left, _resultsPanel.Top);
            DrawResultsPanel(canvas);
            canvas.TranslateTransform(-_resultsPanel.Left, -_resultsPanel.Top);

            RenderStats(canvas);
        }

        /// <summary>
        /// Skipped without a workspace or at zero height. Periods are refreshed before rendering
        /// because the views draw against the analysis and report periods.
        /// </summary>
        private void OnContentPanelPaint(object sender, PaintEventArgs e)
        {
            if (_data.Workspace == null || this.Height == 0)
            {
                return;
            }
            _drawingPending = false;

            // Redraw backbuffer if it or periods is invalid
            if (!_periodsValid)
            {
                this.UpdateAnalysisPeriod();
                _data.ReportPeriod.Synchronize();
                _periodsValid = true;
            }
            if (!_drawingIsValid || _backbuffer == null)
            {
                // Marked valid before rendering, so that a view asking for a redraw during
                // rendering flips the flag back and the next paint renders again.
                _drawingIsValid = true;

                if (_backbuffer == null)
                {
                    // Only create a backbuffer if we don't already have one that match our sizes.
                    _backbuffer = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
                }

                Graphics backGraphics = Graphics.FromImage(_backbuffer);
                backGraphics.Clear(Color.Transparent);

                // If we are resizing the layout, don't redraw the content since it will mess up the rendering of it.
                // We will do that later anyways.
                if (!_isInResize)
                {
                    foreach (var view in _data.Views)
                    {
                        if (view.Visible)
                        {
                            view.Render(backGraphics, false);
                        }
                    }
                }
                backGraphics.Dispose();
            }

            this.DrawMain(e.Graphics, false);
            this.DrawStats(e.Graphics);
        }

        /// <summary>
        /// Resets both click positions to -1, takes capture and fixes the hit mode for the whole
        /// drag. HandleMouse then records the press position.
        /// </summary>
        private void OnContentMouseDown(object sender, MouseEventArgs e)
        {
            _clickToX = -1;
            _clickFromX = -1;
            _contentPanel.Capture = true;
            _hitMode = this.GetHitMode(new Point(e.X, e.Y));
            HandleMouse(e, true);
        }

        /// <summary>
        /// A click with no drag offers Delete Period over an invalid period, or the periods view's
        /// menu if that view was pressed. A drag over 2 pixels offers Score Invalid Data. Drags of
        /// 1 or 2 pixels show no menu. Releasing capture afterwards triggers
        /// OnContentCaptureChanged.
        /// </summary>
        private void OnContentMouseUp(object sender, MouseEventArgs e)
        {
            _clickedInvalidMarker = null;
            int mouseDragDistance = Math.Abs(_data.Control.ClickTo - _data.Control.ClickFrom);
            var menu = new ContextMenuStrip();

            if (mouseDragDistance == 0)
            {
                bool mouseWasOnInvalidMarker = false;
                foreach (var invalidPair in _invalidPeriodBounds)
                {
                    var invalidBound = invalidPair.First;
                    if (invalidBound.Contains(new Point(e.X, e.Y)))
                    {
                        mouseWasOnInvalidMarker = true;
                        _clickedInvalidMarker = invalidPair.Second;
                        break;
                    }
                }
                if (mouseWasOnInvalidMarker)
                {
                    var delete = (ToolStripMenuItem)menu.Items.Add(Strings.DeletePeriod);
                    delete.Click += OnDeletePeriod;
                }
                else
                {
                    // This reads _mouseClickView before OnMouseUp below clears it, so the
                    // order of these steps matters.
                    if (_mouseClickView == _periodsView)
                    {
                        _periodsView.DisplayMenuItems(menu);
                    }
                }
            }
            else if (mouseDragDistance > MINIMUM_SELECTION_WIDTH)
            {
                var menuItem = menu.Items.Add(Strings.ScoreInvalidData);
                menuItem.Click += OnScoreInvalidData;
            }

            if (menu.Items.Count > 0)
            {
                menu.Show(_data.Control.Parent, new Point(e.X, e.Y));
            }
            // Must run after the menu logic above, because it clears _mouseClickView.
            OnMouseUp(e);
            _contentPanel.Capture = false;
        }

        /// <summary>
        /// Removes the clicked invalid marker from the active scorings. Unlike OnScoreInvalidData,
        /// this handler adds no action to the ActionManager.
        /// </summary>
        private void OnDeletePeriod(object sender, EventArgs e)
        {
            if (_clickedInvalidMarker != null)
            {
                _data.Workspace.Recording.Scorings.Active.Remove(_clickedInvalidMarker);
            }
        }

        /// <summary>
        /// Converts both drag ends to times and snaps each with ConstraintToEpochSize. They are
        /// then put in order, so a drag from 400 to 250 yields a period from the time at 250 to the
        /// time at 400. The new invalid marker is registered as an AddMarkerAction and then added
        /// to the active scorings.
        /// </summary>
        private void OnScoreInvalidData(object sender, EventArgs e)
        {
            DateTime timeFrom = _data.Workspace.ConstraintToEpochSize(_data.TimeAxis.PixelToDate(_data.Control.ClickFrom));
            DateTime timeTo = _data.Workspace.ConstraintToEpochSize(_data.TimeAxis.PixelToDate(_data.Control.ClickTo));

            if (timeFrom > timeTo)
            {
                //Swap them if they are the wrong way around
                DateTime time2 = timeTo;
                timeTo = timeFrom;
                timeFrom = time2;
            }

            var period = new Period(timeFrom, timeTo);

            var mark = new Marker(period, FullTypes.Signal.Invalid, SignalTypes.VoltageCore, null);

            var action = new AddMarkerAction(mark);
            _data.Workspace.ActionManager.Add(action);

            _data.Workspace.Recording.Scorings.Active.Add(mark);
        }

        private void OnContentMouseMove(object sender, MouseEventArgs e)
        {
            HandleMouse(e, false);
        }

        /// <summary>
        /// With capture held this is a press or drag: it moves a marker, lets a view handle the
        /// event, or moves the sync time. Without capture it is a hover: it updates the cursor, the
        /// marker tooltips and the view hover state. The content panel is updated synchronously at
        /// the end.
        /// </summary>
        private void HandleMouse(MouseEventArgs args, bool mouseClick)
        {
            // Not sure why the mouse still exists on controls that has been disposed,
            // but it crashed because of that trying to show the menu on the parent.
            if(IsDisposed)
                return;
            Point point = new Point(args.X, args.Y);
            if (_contentPanel.Capture)
            {
                // Clamped to the panel, so -15 becomes 0 and a position past the right edge
                // becomes the panel width.
                int navigatedTime = Math.Min(args.X, _contentPanel.Width);
                navigatedTime = Math.Max(0, navigatedTime);

                if (mouseClick)
                {
                    _clickFromX = navigatedTime;
                    _clickToX = navigatedTime;
                }

                DateTime clickedDate = _data.TimeAxis.PixelToDate(navigatedTime);

                _movingMarker = _hitMode == HitMode.LeftMarker || _hitMode == HitMode.RightMarker;
                if (_hitMode == HitMode.LeftMarker)
                {
                    UpdateLeftMarkerTime(navigatedTime);
                    // Shows the time being dragged near the marker, offset by the axis panel width
                    // minus 25, for 2000 ms.
                    _viewTooltip.Show(clickedDate.ToShortTimeString() + ":" + clickedDate.Second.ToString(), Parent, new Point(this.LeftMarkerBounds.X + _axisPanel.Width - 0x19, Bottom - 9), 0x7d0);
                }
                else if (_hitMode == HitMode.RightMarker)
                {
                    UpdateRightMarkerTime(navigatedTime);
                    _viewTooltip.Show(clickedDate.ToShortTimeString() + ":" + clickedDate.Second.ToString(), Parent, new Point(this.RightMarkerBounds.X + _axisPanel.Width - 0x19, Bottom - 9), 0x7d0);
                }
                else
                {
                    // This is where custom views are handled when clicked
                    // Find out which views wants to handle this, and send the MouseDown message to each of them
                    bool handled = false;
                    
                    // The first visible view under the point that reports the event as handled
                    // ends the search. On a press, the view under the point is recorded as clicked
                    // even if it does not handle the event.
                    foreach (var view in _data.Views)
                    {
                        if (view.Visible)
                        {
                            var viewBounds = view.LayoutBounds;
                            if (viewBounds.Contains(point))
                            {
                                if (mouseClick)
                                    _mouseClickView = view;
                                handled = view.MouseDown(point, args.Button);
                                if (handled)
                                {
                                    this.InvalidateContentPanel();

                                    break;
                                }
                            }
                        }
                    }

                    // When no view handles the event, the drag end follows the mouse and the sync
                    // time moves with it, which also drives the selection drawn by DrawMain.
                    if (!handled)
                    {
                        //Update the sync time
                        _clickToX = navigatedTime;
                        UpdateSynchTime(navigatedTime);
                    }
                }
            }
            else
            {
                //handle mouse position update the update tooltip for the screen
                int navigatedTime = Math.Min(args.X, _contentPanel.Width);
                // Hover path. A change of hit mode repaints the marker highlight and shows a
                // marker tooltip, unless a view has published text.
                navigatedTime = Math.Max(0, (int)navigatedTime);

                DateTime clickedDate = _data.TimeAxis.PixelToDate(navigatedTime);

                HitMode mode = this.GetHitMode(new Point(args.X, args.Y));

                // Marker hits get the horizontal resize cursor. Everything else gets the default
                // cursor, which the view-tooltip branch below may replace.
                if (mode != HitMode.LeftMarker && mode != HitMode.RightMarker && mode != HitMode.TimeMarker)
                {
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    this.Cursor = Cursors.SizeWE;
                }

                if (_hitMode != mode)
                {
                    _hitMode = mode;

                    this.InvalidateContentPanel();

                    if (string.IsNullOrEmpty(_data.ToolTip))
                    {
                        switch (_hitMode)
                        {
                            case HitMode.LeftMarker:
                            {
                                _viewTooltip.Show(Resources.Strings.AnalysisStart + " (" + this.AnalysisPeriod.From.ToLongTimeString() + ")",
                                                  Parent, new Point(this.LeftMarkerBounds.X + _axisPanel.Width - 0x19, Bottom - 9), 0x7d0);
                                break;
                            }

                            case HitMode.RightMarker:
                            {
                                _viewTooltip.Show(Resources.Strings.AnalysisStop + " (" + this.AnalysisPeriod.To.ToLongTimeString() + ")", Parent,
                                                  new Point(this.RightMarkerBounds.X + _axisPanel.Width - 0x19,
                                                            Math.Min(Parent.Height, Bottom) - 9), 0x7d0);
                                break;
                            }
                        }
                    }
                }
                else if (mode == HitMode.Content)
                {
                    // Find out if this mouse move has hit a view, if not, clear the tooltip
                    bool onView = false;
                    // Only when the hit mode is unchanged and still Content are hover events
                    // routed to the views. The view that was hovered last gets MouseLeave when
                    // another view or empty space is entered.
                    foreach (var view in _data.Views)
                    {
                        if (!view.Visible)
                            continue;

                        var viewBounds = view.LayoutBounds;
                        if (viewBounds.Contains(point))
                        {
                            if (_lastMouseMoveView != view)
                            {
                                _lastMouseMoveView?.MouseLeave();
                            }
                            _lastMouseMoveView = view;
                            view.MouseMove(point);
                            onView = true;
                            break;
                        }
                    }
                    if (!onView)
                    {
                        _lastMouseMoveView?.MouseLeave();
                    }

                    // Text a view published in _data.ToolTip becomes the panel tooltip, with the
                    // event-selection cursor. Otherwise the view tooltip is cleared and hidden.
                    if (_data.ToolTip != string.Empty)
                    {
                        point.Y += 20;
                        if (_viewTooltip.GetToolTip(_contentPanel) != _data.ToolTip)
                        {
                            _viewTooltip.SetToolTip(_contentPanel, _data.ToolTip);
                        }
                        Cursor = EventSelectionCursor;
                    }
                    else
                    {
                        _viewTooltip.ShowAlways = true;
                        _viewTooltip.RemoveAll();
                        _viewTooltip.Hide(_contentPanel);
                    }
                }
            }

            _contentPanel.Update();
        }
        /// <summary>
        /// When capture ends after a marker drag, the analysis period is limited to the enclosure
        /// and written to the workspace. The handler is detached during the write so that this
        /// control's own change does not echo back into OnWorkspaceAnalysisPeriodsChanged.
        /// InvalidateContent then recalculates the stats for the new period.
        /// </summary>
        private void OnContentCaptureChanged(object sender, EventArgs e)
        {
            if (_data.Sheet.PlayBackMode == PlayBackMode.Manual)
            {
                _scrollingTooltip.RemoveAll();
            }
            if (!_contentPanel.Capture)
            {
                if (_hitMode == HitMode.LeftMarker || _hitMode == HitMode.RightMarker)
                {
                    _data.Workspace.Periods.AnalysisPeriodsChanged -= new EventHandler(this.OnWorkspaceAnalysisPeriodsChanged);
                    _hitMode = HitMode.Content;
                    _analysisPeriod = (this.AnalysisPeriod & _data.Enclosure);
                    _data.Workspace.Periods.SetAnalysisPeriodAs(_data.TimeAxis.AxisPeriod, _analysisPeriod);
                    _data.Workspace.Periods.AnalysisPeriodsChanged += new EventHandler(this.OnWorkspaceAnalysisPeriodsChanged);
                    InvalidateContent();
                }
                InvalidateContentPanel();
            }
        }

        internal Rectangle ContentBounds
        {
            get { return _contentPanel.Bounds; }
        }

        private void AxisPanelPaint(object sender, PaintEventArgs e)
        {
            DrawAxisPanel(e.Graphics, false);
        }

        /// <summary>
        /// Draws the top gap line and a separator under each visible view, then lets each visible
        /// view draw its own axis across the panel width.
        /// </summary>
        private void DrawAxisPanel(Graphics canvas, bool isPrinting)
        {
            using (Pen pen = new Pen(Colors.Gray.FivePercent))
            {
                //
                // Draw top graphical element
                //
                canvas.DrawLine(pen, 0, _topGapHeight, _axisPanel.Width, _topGapHeight);

                foreach (var view in _data.Views)
                {
                    // If this view is active, draw its axis
                    if (!view.Visible)
                        continue;
                    var viewBounds = view.LayoutBounds;
                    // Draw a separator line between views
                    canvas.DrawLine(pen, 0, viewBounds.Bottom, viewBounds.Right, viewBounds.Bottom);
                    // Draw view
                    view.DrawAxis(canvas, _axisPanel.Width, isPrinting);
                }
            }
        }

        private void OnResultPanelPaint(object sender, PaintEventArgs e)
        {
            DrawResultsPanel(e.Graphics);
        }

        /// <summary>
        /// Visible views with non-zero height show their results and all others hide them. The
        /// spectrogram and sleep-stage results are then shown or hidden according to the
        /// hypnogram's CanDraw, overriding the loop for those two. Height only grows here, to fit
        /// the results panel.
        /// </summary>
        private void DrawResultsPanel(Graphics canvas)
        {
            foreach (var view in _data.Views)
            {
                // Draw the results for views that are visible
                if (view.Visible && view.Height != 0)
                    view.DrawResults(_resultsPanel);
                else 
                    view.HideResults(_resultsPanel);
            }

            if (_hypnogramView.CanDraw)
            {
                _spectrogramView.DrawResults(_resultsPanel);
                _sleepStagesView.DrawResults(_resultsPanel);
            }
            else
            {
                _spectrogramView.HideResults(_resultsPanel);
                _sleepStagesView.HideResults(_resultsPanel);
            }
            
            //set dynamic page height to always fit all parameters
            Height = Math.Max(Height, _resultsPanel.RequiredHeight);

        }

        /// <summary>
        /// Stacks the visible views from the top gap down. Each view's bounds start at the bottom
        /// of the previous view's LayoutBounds plus its YMargin, with its own Height. Views
        /// stacking down to y = 316 give a content height of 300 and a requested control height of
        /// 16 + 300 + 40 = 356.
        /// </summary>
        private void UpdateViewsLayout()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(this.UpdateViewsLayout));
                return;
            }
            Rectangle viewsRect = new Rectangle(0, _topGapHeight, _contentPanel.Width, this.Height);
            foreach (var view in _data.Views)
            {
                if (view.Visible)
                {
                    Rectangle bounds = viewsRect;
                    bounds.Y += view.YMargin;
                    bounds.Height = view.Height;
                    view.Bounds = bounds;
                    Rectangle viewBounds = view.LayoutBounds;
                    viewBounds.Y += viewBounds.Height;
                    viewsRect = viewBounds;
                }
            }
            _contentHeight = viewsRect.Y - _topGapHeight;
            this.UpdateHeight(_topGapHeight + _contentHeight + _bottomGapHeight);
            Invalidate();
        }

        /// <summary>
        /// Never goes below the results panel's required height. A new height resizes the control,
        /// which debounces a refresh through OnSizeChanged. An unchanged height invalidates the
        /// content instead.
        /// </summary>
        private void UpdateHeight(int newHeight)
        {
            int height = Math.Max(newHeight, _resultsPanel.RequiredHeight);
            if (height != this.Height)
            {
                this.Height = height;
            }
            else
            {
                // Dirty the parent
                this.InvalidateContent();
            }
        }

        public ITimeAxis TimeAxis
        {
            get { return _data.TimeAxis; }
        }

        /// <summary>
        /// Falls back to the whole enclosure until a period has been loaded or dragged.
        /// </summary>
        private Period AnalysisPeriod
        {
            get
            {
                if (_analysisPeriod == null)
                {
                    return _data.Enclosure;
                }
                return _analysisPeriod;
            }
        }

        /// <summary>
        /// Marks the periods, stats and drawing stale, then queues a debounced refresh. The next
        /// paint reloads the periods, re-renders the views and starts a new stats pass.
        /// </summary>
        internal void InvalidateContent()
        {
            _periodsValid = false;
            _statCalculationState = CalculationState.NotStarted;
            _drawingIsValid = false;

            TriggerRefresh();
        }

        /// <summary>
        /// When visible, invalidates the content panel under the _drawingPending guard. When
        /// hidden, records the request so that the next OnPaint runs RefreshViews.
        /// </summary>
        private void InvalidateContentPanel()
        {
            // This one is to prevent nested calls to invalidate on the content panel
            if(!_drawingPending) {
                // This one is to prevent painting new stuff when it's not visible. 
                if(Visible) {
                    _drawingPending = true;
                    _contentPanel.Invalidate();
                    _drawingPending = false;
                } 
                else {
                    _drawingUpdatePending = true;
                }
            }        
        }

        /// <summary>
        /// Builds the resource name from this type's namespace, so "EventSelect" becomes
        /// "BraneRix.PelmeRel.EventSelect.cur". Returns null when no such resource exists. The
        /// stream is closed in every case.
        /// </summary>
        private static Cursor LoadCursor(string name)
        {
            String resName = typeof(OneDaySleepPlot).Namespace + "." + name + ".cur";
            Stream stream = null;
            try
            {
                stream = typeof(OneDaySleepPlot).Assembly.GetManifestResourceStream(resName);
                if (stream != null)
                    return new Cursor(stream);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return null;
        }

        /// <summary>
        /// Read back through _data.Control by OnContentMouseUp and OnScoreInvalidData. Both values
        /// are -1 after a press until HandleMouse records the position.
        /// </summary>
        public int ClickFrom
        {
            get { return _clickFromX; }
        }
        public int ClickTo
        {
            get { return _clickToX; }
        }

    }

}
