/*
 * Draws a horizontal bar chart of sleep-stage markers from the active scoring, plotted over its
 * own time axis, with a y-axis of stage labels, an optional strip of dark periods, and a
 * translucent rectangle that mirrors the window of the sheet's reference time axis. Public
 * Initialize attaches the control to a signal sheet and its workspace events and applies saved
 * settings; the private Initialize then runs lazily on the first paint after the workspace has
 * loaded, creating the time axis and choosing a marker group. Change events from the scoring,
 * settings and sheet all go through TriggerInvalidate, which restarts a 200 ms timer. When the
 * timer fires, a background worker queries the markers of the group for the whole recording and
 * stores the result. When the worker completes, the control is invalidated so the next paint draws
 * the fresh result. Clicking the chart or moving the scrollbar moves either the reference axis or
 * the local window.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Implements IOverviewControl so it can be hosted as one of several charts; OverviewParent is
    /// told when the title text changes.
    /// </summary>
    public class SleepStagesBarChartControl : UserControl, IOverviewControl
    {
        public bool IsPartOfOverview { get; set; }

        private IWorkspace _workspace;
        private ISignalSheet _sheet;

        private static readonly Dictionary<MarkerType, int> _bodySleepIndices =
            new Dictionary<MarkerType, int>()
            {
                { FullTypes.Sleep.Wake, 4 },
                { FullTypes.Sleep.REM, 3 },
                { FullTypes.Sleep.NREM, 2 },
            };

        /// <summary>
        /// Gap in pixels kept above the plot area and to its right; ViewBounds uses it as the top
        /// offset and part of the width reduction.
        /// </summary>
        private int _padding;
        /// <summary>
        /// Base width of the y-axis label column; YAxisWidth adds 30 to it when the day/night strip
        /// is drawn, to make room for the "Nights" label.
        /// </summary>
        private int _yAxisWidth;
        private bool _drawDayNightIndicator;
        private PSGType _psgType;
        /// <summary>
        /// The chart's own axis, created only on the first paint after the workspace has loaded;
        /// while it is null, RenderTo draws nothing and most handlers return early.
        /// </summary>
        private BraneRix.UI.Core.TimeAxis _timeAxis;
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Written by the background worker under _syncRoot and read by RenderTo; it holds every
        /// marker of the group for the whole recording, not only the visible window.
        /// </summary>
        private IFindResult _markerResults;

        /// <summary>
        /// Stays at DateTime.MinValue unless set, which makes ShowFixedTime center on the reference
        /// axis instead of starting at a fixed time.
        /// </summary>
        private DateTime _fromTime;
        /// <summary>
        /// Window length for ShowFixedTime, 30 minutes by default; it is persisted as ticks in
        /// Properties.
        /// </summary>
        private TimeSpan _fixedTime;

        /// <summary>
        /// Cached night start and end read from application settings; null means they must be read
        /// again, which OnApplicationSettingsChanged forces.
        /// </summary>
        private DateTime? _nightTimeStart;
        private DateTime? _nightTimeStop;

        public bool ShowTimeAxis { get; set; }
        /// <summary>
        /// Created only while the window is narrower than the axis span, and disposed again once
        /// the whole span fits.
        /// </summary>
        private HScrollBar _hScrollbar;

        private bool _restrictMaxTimeSpan;
        /// <summary>
        /// When _restrictMaxTimeSpan is set, no mode lets the visible window exceed this span (12
        /// hours by default); the rest is reached by scrolling.
        /// </summary>
        private TimeSpan _maxTimeSpan;

        /// <summary>
        /// The sheet's main time axis; this chart follows its movement and draws its Low–High range
        /// as the selection.
        /// </summary>
        private ITimeAxis _refTimeAxis;
        private TimeAxisType _timeAxisType;

        private bool _showTimeAxis;

        private RibbonControl _ribbon;
        private bool _loaded, _initialized;

        /// <summary>
        /// When true, TimeAxisChanged recenters this chart's axis on each move of the reference
        /// axis.
        /// </summary>
        private readonly bool _linkToScreenTime;

        /// <summary>
        /// Selection rectangle as last painted, kept so TimeAxisChanged can invalidate the old
        /// position as well as the new one.
        /// </summary>
        private System.Drawing.Rectangle _selectionBounds;

        private Timer _updateTimer;
        private IContainer components;
        private Timer _invalidateTriggerTimer;
        private BackgroundWorker _queryBackgroundWorker;

        /// <summary>
        /// Sets defaults before InitializeComponent, because the ribbon item for day/night takes
        /// its initial check state from _drawDayNightIndicator, which is still false here.
        /// </summary>
        public SleepStagesBarChartControl()
        {
            _loaded = _initialized = false;
            _fromTime = DateTime.MinValue;
            _restrictMaxTimeSpan = true;
            _maxTimeSpan = TimeSpan.FromHours(12);
            _showTimeAxis = true;
            _linkToScreenTime = true;
            DrawSelection = true;
            _padding = 4;
            _yAxisWidth = 25;
            _fixedTime = TimeSpan.FromMinutes(30);

            InitializeComponent();

            // Double buffering and ResizeRedraw make a resize repaint the whole control in one
            // pass, so the bars and axes are laid out again for the new size.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            _ribbon.Items.Add(new RibbonItem("properties", Strings.ChangeSleepTypesProperties, false, Images.Properties, null));
            _ribbon.Items.Add(new RibbonItem("info", string.Empty, false, Images.Info_Round_Blue_24, null));
            _ribbon.Items.Add(new RibbonItem("daynight", Strings.DrawDayNightCycles, true, Images.LightbulbOff_10, Images.LightbulbOn_10, _drawDayNightIndicator));
        }

        /// <summary>
        /// For example, 25 pixels normally, and 25 + 30 = 55 pixels when the day/night strip is
        /// shown.
        /// </summary>
        public int YAxisWidth
        {
            get
            {
                return _yAxisWidth + (_drawDayNightIndicator ? 30 : 0);
            }
        }

        public BraneRix.UI.Core.IOverviewParent OverviewParent { get; set; }

        public PropertyBag Properties
        {
            get
            {
                // FixedTime is stored as ticks, so 30 minutes becomes 18,000,000,000; the setter
                // reads it back as a long.
                return new PropertyBag()
                {
                    ["Type"] = "SleepTypes",
                    ["TimeAxisType"] = _timeAxisType.ToString(),
                    ["FixedTime"] = _fixedTime.Ticks,
                    ["DrawDayNight"] = _drawDayNightIndicator,
                };
            }
            set
            {
                // A null bag is ignored, and each key is applied only when present with the
                // expected type, so a partial bag leaves the other settings unchanged.
                if (value != null)
                {
                    if (value.ValueExists("DrawDayNight", typeof(bool)))
                    {
                        _drawDayNightIndicator = (bool)value["DrawDayNight"];
                        _ribbon.SetCheck("daynight", _drawDayNightIndicator);
                    }
                    if (value.ValueExists("TimeAxisType", typeof(string)))
                    {
                        // Enum.Parse throws if the stored text is not a TimeAxisType member name.
                        _timeAxisType = (TimeAxisType)Enum.Parse(typeof(TimeAxisType), value["TimeAxisType"].ToString());
                    }

                    if (value.ValueExists("FixedTime", typeof(long)))
                    {
                        _fixedTime = TimeSpan.FromTicks((long)value["FixedTime"]);
                    }

                    // The axis is rebuilt only once a workspace is attached, and
                    // InitializeAxisTime itself does nothing until the time axis has been created.
                    if (_workspace != null)
                    {
                        InitializeAxisTime();
                    }
                }
            }
        }

        public string DataType
        {
            get
            {
                return MarkerGroup.ToString();
            }
        }

        private IEventGroup MarkerGroup { get; set; }

        int IOverviewControl.Padding { get; set; }

        public bool DrawSelection { get; set; }

        public bool DrawNightIndicator
        {
            get { return _drawDayNightIndicator; }
            set
            {
                _drawDayNightIndicator = value;
                TriggerInvalidate();
            }
        }

        private bool HasBodySleepData
        {
            get { return _psgType == PSGType.BodySleep; }
        }

        /// <summary>
        /// FirstOrDefault returns null when no group qualifies; the group must contain every type
        /// in the listed set, not just one of them.
        /// </summary>
        private IEventGroup SelectDefaultGroup()
        {
            switch (_psgType)
            {
                case PSGType.SleepAwake:
                    // The default group depends on the PSG type: sleep/awake types for SleepAwake, body
                    // sleep types for BodySleep, and otherwise the first group with scoring events.
                    return _workspace.Application.Events.Groups.FirstOrDefault(g => FullTypes.Sleep.SleepAwake.All(t => g.Contains(t)));
                case PSGType.BodySleep:
                    return _workspace.Application.Events.Groups.FirstOrDefault(g => FullTypes.Sleep.BodySleepGroup.All(t => g.Contains(t)));
                case PSGType.None:
                default:
                    return _workspace.Application.Events.Groups.FirstOrDefault(g => g.HasScoringEvents);
            }
        }

        /// <summary>
        /// Dispatches on the ribbon item names registered in the constructor; names that are not
        /// listed are ignored.
        /// </summary>
        private void _ribbon_ItemClicked(object sender, RibbonItemEventArgs e)
        {
            string id = e.Item.Name;

            switch (id)
            {
                case "properties":
                    {
                        ShowProperties();
                    }
                    break;

                case "info":
                    {
                        ShowInformation();
                    }
                    break;

                case "daynight":
                    {
                        // The item's Checked state is the new value; the setter of
                        // DrawNightIndicator also queues a redraw.
                        DrawNightIndicator = e.Item.Checked;
                        TriggerInvalidate();
                    }
                    break;
            }
        }

        private void ActiveCleared(object sender, EventArgs e)
        {
            TriggerInvalidate();
        }

        private void ActiveMarkerDeleted(object sender, MarkerEventArgs e)
        {
            TriggerInvalidate();
        }

        private void ActiveMarkerModified(object sender, MarkerEventArgs e)
        {
            TriggerInvalidate();
        }

        /// <summary>
        /// While an analysis is running, single additions do not queue a query; OnAnalysisEnded
        /// queues one when the run is over.
        /// </summary>
        private void ActiveMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (!_workspace.AnalysisRunning)
                TriggerInvalidate();
        }

        private void ShowInformation()
        {
            using (var dialog = new InfoDialog(GenerateInfoText(false)))
            {
                dialog.Location = Cursor.Position;
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// On OK, applies the chosen group, axis mode and fixed time, then saves the settings under
        /// the same key that Initialize reads back when usedSavedInfo is true. After that it
        /// rebuilds the axis range and the scrollbar and repaints. The title is refreshed even when
        /// the dialog is cancelled.
        /// </summary>
        private void ShowProperties()
        {
            using (TimeBasedChartSettings dialog = new TimeBasedChartSettings(this.MarkerGroup, _workspace.Application.Events, _timeAxisType, _fixedTime))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (dialog.MarkerGroup != null)
                    {
                        SetMarkerGroup(dialog.MarkerGroup);
                    }
                    _timeAxisType = dialog.TimeAxisType;

                    _fixedTime = dialog.FixedTime;

                    _sheet.Workspace.Application.Settings.SetStringValue("BraneRix.SleepStagesBarChart", this.Properties.ToXml());
                    _sheet.Workspace.Application.Settings.SaveSettings();

                    InitializeAxisTime();
                    UpdateHScrollbar();
                    this.Refresh();
                }
            }
            UpdateText();
        }

        /// <summary>
        /// The heading line is added only for the dialog text; each following line lists a type of
        /// the current group as its label followed by its type in parentheses.
        /// </summary>
        private string GenerateInfoText(bool isToolTip)
        {
            StringBuilder sb = new StringBuilder();

            if (!isToolTip)
                sb.Append(HasBodySleepData ? Strings.SleepTypesInfo : Strings.SleepStagesInfo).AppendLine(":").AppendLine();

            if (MarkerGroup != null)
            {
                foreach (var mt in MarkerGroup.Types)
                {
                    var ct = _workspace.Application.Events.Types[mt.Type];
                    sb.AppendLine($"{ct.Properties.Label} ({ct.Type})");
                }
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Lazy setup runs from here, so the time axis exists only after a paint that occurs once
        /// the workspace has loaded. Exceptions thrown while painting are swallowed, which leaves
        /// the frame partly drawn instead of raising the error out of the paint handler.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (_workspace.IsLoaded)
                    Initialize();

                _loaded = true;

                e.Graphics.SetClip(e.ClipRectangle);

                if (this.DesignMode)
                {
                    e.Graphics.DrawRectangle(Pens.LightGray, this.ViewBounds);
                    ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.LightGray, ButtonBorderStyle.Dotted);
                }
                else
                {
                    RenderTo(e.Graphics);
                }
            }
            catch (Exception)
            {
            }
        }

        private void RenderTo(Graphics canvas)
        {
            if (_timeAxis != null)
            {
                Rectangle viewBounds = this.ViewBounds;
                // The axis is told the current plot width on every paint, so its pixel conversions
                // follow control resizes.
                _timeAxis.SetAxisWidth(viewBounds.Width, false);

                if (_drawDayNightIndicator)
                {
                    // Night times are read from settings only when both cached values are null, so
                    // they are read once after each settings change.
                    if (_nightTimeStart == null && _nightTimeStop == null)
                    {
                        string fromSetting = _sheet.Workspace.Application.Settings.GetStringValue("NightTimeFrom", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeFrom);
                        string toSetting = _sheet.Workspace.Application.Settings.GetStringValue("NightTimeTo", BraneRix.ComponentModel.Constants.Settings.DefaultNightTimeTo);

                        _nightTimeStart = fromSetting.CompactISOAsDateTime();
                        _nightTimeStop = toSetting.CompactISOAsDateTime();
                    }

                    var periods = DateUtils.SplitIntoPeriods (_timeAxis.Min, _timeAxis.Max, _nightTimeStart.Value,
                        _nightTimeStop.Value, Strings.Dark, false);

                    if (periods.Length > 0)
                    {
                        // The strip is 6 pixels high and sits directly below the plot area;
                        // ViewBounds reserves that height when the indicator is on.
                        Rectangle nightIndicatorBounds = viewBounds;
                        nightIndicatorBounds.Y = viewBounds.Bottom;
                        nightIndicatorBounds.Height = 6;

                        canvas.SetClip(nightIndicatorBounds);
                        canvas.FillRectangle(Brushes.White, nightIndicatorBounds);

                        foreach (var period in periods)
                        {
                            // Pixel positions are taken relative to the axis Low, so the periods
                            // move with scrolling; w is the end x, which makes the width w − x.
                            float x = _timeAxis.DateToPixel(period.From) - _timeAxis.DateToPixel(_timeAxis.Low);
                            float w = _timeAxis.DateToPixel(period.To) - _timeAxis.DateToPixel(_timeAxis.Low);

                            RectangleF r = viewBounds;
                            r.X = (float)(x + viewBounds.X);
                            r.Width = w - x;
                            // r still has the plot's bounds, so each dark period becomes a 3-pixel
                            // bar placed 2 pixels below the bottom of the plot, inside the 6-pixel
                            // strip.
                            r.Y = (float)(r.Bottom + 2);
                            r.Height = 3;

                            using (Brush b = new SolidBrush(Color.LightGray))
                                canvas.FillRectangle(b, r);
                        }

                        canvas.ResetClip();
                        canvas.DrawRectangle(Pens.LightGray, nightIndicatorBounds);
                    }
                }

                _timeAxis.DrawGrid(canvas, viewBounds, Color.WhiteSmoke);

                using (Font f = new Font("Tahoma", 7.5f))
                {
                    // The height is grown by the strip and shrunk by 5 only for drawing the ticks,
                    // so they sit below the strip; both changes are undone afterwards so
                    // viewBounds is again the plot area before clipping.
                    if (_drawDayNightIndicator)
                    {
                        viewBounds.Height += 6;
                    }
                    if (_showTimeAxis)
                    {
                        viewBounds.Height -= 5;
                        _timeAxis.DrawTicks(canvas, viewBounds, f, this.BackColor, false, true);
                        viewBounds.Height += 5;
                    }

                    if (_drawDayNightIndicator)
                    {
                        viewBounds.Height -= 6;
                    }
                }

                canvas.IntersectClip(viewBounds);
                Rectangle barBounds = viewBounds;
                // Bars stop 5 pixels above the plot's bottom edge, matching the height given to
                // the y-axis labels below.
                barBounds.Height -= 5;
                SleepStagesBarChartHelper.DrawBlocks(canvas, barBounds, _timeAxis, this.MarkerGroup.Types, _markerResults);

                if (DrawSelection)
                {
                    //Draw Selection Rectangle
                    Rectangle selectionBounds = this.SelectionBounds;
                    // The rectangle is kept so that TimeAxisChanged can later invalidate exactly
                    // this area once the selection moves.
                    _selectionBounds = selectionBounds;

                    using (Brush b = new SolidBrush(Color.FromArgb(33, SystemColors.Highlight)))
                    {
                        canvas.FillRectangle(b, selectionBounds);

                        using (Pen p = new Pen(Color.FromArgb(170, SystemColors.Highlight)))
                        {
                            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            canvas.DrawRectangle(p, selectionBounds);
                        }
                    }
                }

                canvas.ResetClip();

                // The y-axis fills the column from x 0 to the left edge of the plot, with the same
                // top and 5 pixels shorter than the plot, like the bars.
                Rectangle axisBounds = new Rectangle(0, viewBounds.Top, viewBounds.X, viewBounds.Height - 5);
                DrawAxis(canvas, axisBounds);

                // Lets the border end above the bottom margin and padding instead of at the tick
                // area.
                viewBounds.Height -= _padding + 1;

                canvas.DrawRectangle(Pens.LightGray, viewBounds);
            }
        }

        private void DrawAxis(Graphics canvas, RectangleF axisBounds)
        {
            SleepStagesBarChartHelper.DrawYAxis(canvas, Rectangle.Truncate(axisBounds), this.MarkerGroup.Types, 9);

            using (Font f = new Font("Tahoma", 7f, FontStyle.Regular))
            {
                //Night indicator
                if (_drawDayNightIndicator)
                {
                    string s = "Nights";
                    SizeF size = canvas.MeasureString(s, f);

                    // The label is right-aligned 2 pixels to the left of the plot, level with the
                    // day/night strip below it.
                    canvas.DrawString(s, f, Brushes.Black, new PointF(this.ViewBounds.Left - size.Width - 2, (float)(this.ViewBounds.Bottom - 2)));
                }
            }
        }

        private void OnAnalysisEnded(object sender, AnalysisEventArgs e)
        {
            TriggerInvalidate();
        }

        /// <summary>
        /// A new active period changes the axis range, so the range, scrollbar and image are
        /// rebuilt together and at once, without waiting for the timer.
        /// </summary>
        private void OnActivePeriodChanged(object sender, EventArgs e)
        {
            InitializeAxisTime();
            UpdateHScrollbar();
            this.Refresh();
        }

        private void OnTimeAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            UpdateHScrollbar();
            UpdateText();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_timeAxis != null && e.Button == MouseButtons.Left)
            {
                // PixelToDate works on the offset from the plot's left edge; adding Low − Min
                // mirrors how rendering subtracts DateToPixel(Low), so when the chart is scrolled
                // the click maps to the time shown under the cursor.
                DateTime time = _timeAxis.PixelToDate((long)(e.X - ViewBounds.X));
                time += _timeAxis.Low - _timeAxis.Min;

                if (_refTimeAxis != null)
                {
                    // A click does not move this chart directly; it centers the sheet's reference
                    // axis, and the change returns through TimeAxisChanged.
                    _refTimeAxis.Center = time;
                }
            }
            base.OnMouseDown(e);
        }

        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            // Disabling first makes each Enable give exactly one tick.
            _updateTimer.Enabled = false;
            if (_timeAxisType == TimeAxisType.ShowScoring)
            {
                UpdateScoringAxisTime(false);
            }
            this.Refresh();
        }

        /// <summary>
        /// The scrollbar range from 0 to Int32.MaxValue / 2 (1,073,741,823) is mapped
        /// proportionally onto the axis span. With an 8 hour span and a 2 hour window, LargeChange
        /// is ceil(0.25 × 1,073,741,823) = 268,435,456 and SmallChange is one hundredth of that. If
        /// Low is 2 hours after Min, Value becomes about 268,435,455.
        /// </summary>
        private void UpdateHScrollbar()
        {
            if (_timeAxis != null && _timeAxis.WindowSpan < _timeAxis.Span)
            {
                if (_hScrollbar == null)
                {
                    Rectangle viewBounds = this.ViewBounds;
                    viewBounds.Y = this.Height - 12;
                    viewBounds.Height = 12;

                    _hScrollbar = new HScrollBar();
                    _hScrollbar.Bounds = viewBounds;
                    _hScrollbar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    _hScrollbar.Parent = this;
                    _hScrollbar.Minimum = 0;
                    _hScrollbar.Maximum = Int32.MaxValue / 2;
                    _hScrollbar.ValueChanged += OnHScrollbarValueChanged;
                }

                _hScrollbar.LargeChange = (int)Math.Ceiling(_timeAxis.WindowSpan.TotalSeconds / _timeAxis.Span.TotalSeconds * (Int32.MaxValue / 2));
                _hScrollbar.SmallChange = _hScrollbar.LargeChange / 100;

                TimeSpan elapsed = _timeAxis.Low - _timeAxis.Min;

                double percentage = (elapsed.TotalSeconds / _timeAxis.Span.TotalSeconds) * (Int32.MaxValue / 2);

                // Positions beyond Maximum are not applied, and negative positions are clamped to
                // 0, so Value stays in the scrollbar's range.
                if (percentage <= _hScrollbar.Maximum)
                {
                    _hScrollbar.Value = percentage < 0 ? 0 : (int)percentage;
                }
            }
            else if (_hScrollbar != null)
            {
                // Once the window covers the whole span the scrollbar is removed, and the repaint
                // lets ViewBounds give its height back to the plot.
                _hScrollbar.Dispose();
                _hScrollbar = null;
                this.Refresh();
            }
        }
        private Rectangle ExtendedViewBounds
        {
            get
            {
                Rectangle r = this.ViewBounds;

                return new Rectangle(1, 2, 3, 4);
            }
        }

        /// <summary>
        /// Computes the plot area from the client size. For example, with a 300 × 150 client, no
        /// scrollbar, the time axis shown, no day/night strip and an 18 pixel ribbon, the plot
        /// starts at (25, 4) and measures 300 − 29 − 18 = 253 by 150 − 25 = 125 pixels.
        /// </summary>
        public Rectangle ViewBounds
        {
            get
            {
                Rectangle r = this.ClientRectangle;

                if (_hScrollbar != null)
                {
                    // The plot loses the scrollbar height minus 2 pixels, not the full height.
                    r.Height -= _hScrollbar.Height - 2;
                }

                Rectangle viewBounds = r;
                viewBounds.Y = _padding;
                viewBounds.X = this.YAxisWidth;
                if (_showTimeAxis)
                {
                    viewBounds.Height -= 25;
                }
                viewBounds.Width -= this.YAxisWidth + _padding;
                if (_drawDayNightIndicator)
                    viewBounds.Height -= 6;

                if (_ribbon.Visible)
                    viewBounds.Width -= _ribbon.Width;

                return viewBounds;
            }
        }

        /// <summary>
        /// Projects the reference axis's Low–High range into this chart's pixels, relative to its
        /// own scrolled Low. The width is kept at least 1 pixel so a very short window still shows
        /// as a line. The result is empty when no sheet is attached.
        /// </summary>
        public Rectangle SelectionBounds
        {
            get
            {
                if (_refTimeAxis == null)
                    return Rectangle.Empty;

                Rectangle viewBounds = this.ViewBounds;
                float x = _timeAxis.DateToPixel(_refTimeAxis.Low) + viewBounds.X - _timeAxis.DateToPixel(_timeAxis.Low);
                float w = _timeAxis.DateToPixel(_refTimeAxis.High) + viewBounds.X - _timeAxis.DateToPixel(_timeAxis.Low);

                RectangleF selectionBounds = new RectangleF(x, viewBounds.Y, w - x, viewBounds.Height - 4);
                selectionBounds.Width = Math.Max(1, selectionBounds.Width);

                return Rectangle.Truncate(selectionBounds);
            }
        }

        private void UpdateText()
        {
            // The title shows the span of the visible window, so it changes whenever the window
            // span does (OnTimeAxisSpanChanged).
            this.Text = (HasBodySleepData ? Strings.SleepTypes : Strings.SleepStages) + " (" + TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan) + ")";

            if (this.OverviewParent != null)
            {
                OverviewParent.NotifyTitleChanged();
            }
        }

        /// <summary>
        /// Sets the axis range and window for the current mode. ShowWholeRecording uses the active
        /// period and caps the window, so a 20 hour period shows 12 hours with a scrollbar.
        /// ShowFixedTime without a start time keeps the whole period as range and puts Low half the
        /// fixed time before the reference axis Low; with 30 minutes and a reference Low of 02:00,
        /// Low becomes 01:45.
        /// </summary>
        private void InitializeAxisTime()
        {
            if (_timeAxis != null)
            {
                switch (_timeAxisType)
                {
                    case TimeAxisType.ShowScoring:
                    case TimeAxisType.ShowAnalysis:
                        UpdateScoringAxisTime(true); break;

                    case TimeAxisType.ShowWholeRecording:
                        {
                            var period = _workspace.Periods.Active;
                            _timeAxis.SetMinMax(period.From, period.To);
                            _timeAxis.Low = period.From;
                            TimeSpan span = period.Duration;
                            if (_restrictMaxTimeSpan && span > _maxTimeSpan)
                            {
                                span = _maxTimeSpan;
                            }
                            _timeAxis.WindowSpan = span;
                        }
                        break;

                    case TimeAxisType.ShowFixedTime:
                        // With a start time the range is exactly one fixed window, so no scrolling
                        // is possible.
                        if (_fromTime != DateTime.MinValue)
                        {
                            _timeAxis.SetMinMax(_fromTime, _fromTime + _fixedTime);
                            _timeAxis.Low = _fromTime;
                        }
                        else
                        {
                            var period = _workspace.Periods.Active;
                            _timeAxis.SetMinMax(period.From, period.To);

                            TimeSpan offset = TimeSpan.FromSeconds(_fixedTime.TotalSeconds / 2);
                            _timeAxis.Low = _refTimeAxis.Low - offset;
                        }
                        _timeAxis.WindowSpan = _fixedTime;
                        break;
                }
            }
        }

        /// <summary>
        /// Raised when the reference axis moves. This chart follows only when the reference axis
        /// moves by more than the time of one pixel, which avoids redrawing the whole chart for
        /// sub-pixel moves. The old and new selection rectangles, each grown by 1 pixel for the
        /// dashed border, are then invalidated and painted at once with Update.
        /// </summary>
        private void TimeAxisChanged(object sender, AxisTimeArgs e)
        {
            if (_timeAxis == null)
                return;

            //Update only if property is set.
            if (_linkToScreenTime)
            {
                TimeSpan pixelDelta = _timeAxis.PixelToTimeSpan(1);
                TimeSpan delta = (_timeAxis.Low - e.NewTime).Duration();

                // Move when the delta is more than 1 pixel.
                if (delta > pixelDelta)
                {
                    _timeAxis.Center = e.NewTime;
                    UpdateHScrollbar();
                    this.Refresh();
                }
            }

            Rectangle updatedArea = _selectionBounds;
            updatedArea.Inflate(1, 1);

            this.Invalidate(updatedArea);

            updatedArea = this.SelectionBounds;
            updatedArea.Inflate(1, 1);

            this.Invalidate(updatedArea);
            this.Update();
        }

        private void TimeAxisMinMaxChanged(object sender, AxisMinMaxTimeArgs e)
        {
            InitializeAxisTime();
            TriggerInvalidate();
        }

        /// <summary>
        /// Narrows the axis to the scored part of the active period. The group's types are
        /// OR-combined into one expression; the first matching marker from the period start and the
        /// last one before the period end give the bounds. If no marker is found in a direction,
        /// the period bound is kept. The window is capped like in ShowWholeRecording.
        /// </summary>
        private void UpdateScoringAxisTime(bool setLow)
        {
            var period = _workspace.Periods.Active;

            DateTime low = period.From;
            DateTime high = period.To;

            Expression markers = null;

            foreach (var mt in this.MarkerGroup.Types.Select(mt => mt.Type))
            {
                if (markers == null)
                    markers = mt;
                else
                    markers |= mt;
            }
            var it = _workspace.Recording.Scorings.Active.NextIteratorAt(markers, period.From);
            if (it != null && it.Value != null)
            {
                low = it.Value.Period.From;
            }
            it = _workspace.Recording.Scorings.Active.PreviousIteratorAt(markers, period.To);
            if (it != null && it.Value != null)
            {
                high = it.Value.Period.To;
            }

            _timeAxis.SetMinMax(low, high);
            _timeAxis.Low = low;
            _timeAxis.High = high;
            if (setLow)
            {
                _timeAxis.Low = low;
            }
            TimeSpan span = high - low;
            if (_restrictMaxTimeSpan && span > _maxTimeSpan)
            {
                span = _maxTimeSpan;
            }
            _timeAxis.WindowSpan = span;
        }

        /// <summary>
        /// A one-shot handler: it detaches itself and takes the PSG type once the recording is
        /// available, which decides both the default group and the title.
        /// </summary>
        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            _psgType = ScoringExtensions.FindPSGType(_workspace.Recording.Scorings.Active);

            TriggerInvalidate();
        }

        /// <summary>
        /// Undoes the subscriptions made in SetSignalSheet and stops the debounce timer so that no
        /// query starts for a closing sheet; clearing the group makes the worker return without
        /// querying.
        /// </summary>
        private void OnSheetClosing(object sender, EventArgs e)
        {
            _invalidateTriggerTimer.Stop();
            _sheet.SheetClosing -= OnSheetClosing;
            _sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
            _workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
            _refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
            _refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
            _workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;
            _workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
            _workspace.Recording.Scorings.Active.MarkerAdded -= ActiveMarkerAdded;
            _workspace.Recording.Scorings.Active.MarkerModified -= ActiveMarkerModified;
            _workspace.Recording.Scorings.Active.MarkerDeleted -= ActiveMarkerDeleted;
            _workspace.Analysis.AnalysisEnded -= OnAnalysisEnded;
            SetMarkerGroup(null);
        }

        /// <summary>
        /// The inverse of the mapping in UpdateHScrollbar: a Value of a quarter of the range on an
        /// 8 hour span puts Low 2 hours after Min.
        /// </summary>
        private void OnHScrollbarValueChanged(object sender, EventArgs e)
        {
            double value = _hScrollbar.Value;
            DateTime low = _timeAxis.Min + TimeSpan.FromSeconds(value / (Int32.MaxValue / 2) * _timeAxis.Span.TotalSeconds);

            _timeAxis.Low = low;
            this.Invalidate();
        }

        #region Public Methods

        /// <summary>
        /// The entry point for hosts: it attaches to the sheet first, so _workspace is set before
        /// the saved settings are read from it. The PSG type is set at once when the workspace is
        /// already loaded, and otherwise deferred to OnWorkspaceLoadingFinished.
        /// </summary>
        public void Initialize(ISignalSheet sheet, bool usedSavedInfo, bool ribbonVisible = true)
        {
            _ribbon.Visible = ribbonVisible;
            SetSignalSheet(sheet);
            if (usedSavedInfo)
            {
                var stringValue = _workspace.Application.Settings.GetStringValue("BraneRix.SleepStagesBarChart", string.Empty);

                if (!string.IsNullOrEmpty(stringValue))
                {
                    PropertyBag settings = new PropertyBag();
                    settings.ReadXml(stringValue);

                    Properties = settings;
                }
            }
            if (_workspace.IsLoaded == false)
            {
                _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
            }
            else
            {
                _psgType = ScoringExtensions.FindPSGType(_workspace.Recording.Scorings.Active);
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Runs once, from OnPaint, after the workspace has loaded. A group set earlier is kept and
        /// passed through SetMarkerGroup again only to queue a query. The axis span handler is
        /// attached after the range is set up, so these first changes do not trigger it.
        /// </summary>
        private void Initialize()
        {
            if (!_initialized)
            {
                _timeAxis = new BraneRix.UI.Core.TimeAxis();
                if (this.MarkerGroup == null)
                {
                    SetMarkerGroup(SelectDefaultGroup());
                }
                else
                {
                    SetMarkerGroup(this.MarkerGroup);
                }
                InitializeAxisTime();
                UpdateHScrollbar();
                UpdateText();
                _updateTimer = new Timer() { Enabled = false, Interval = 300 };
                _updateTimer.Tick += new EventHandler(OnUpdateTimerTick);

                _timeAxis.AxisSpanChanged += OnTimeAxisSpanChanged;
                TriggerInvalidate();

                _initialized = true;
            }
        }

        /// <summary>
        /// Passing the same sheet does nothing. Otherwise every handler is detached from the
        /// previous sheet and workspace before the new ones are attached, so events from the old
        /// recording stop reaching this control.
        /// </summary>
        public void SetSignalSheet(ISignalSheet sheet)
        {
            if (sheet != _sheet)
            {
                if (_sheet != null)
                {
                    _workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
                    _workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
                    _sheet.SheetClosing -= OnSheetClosing;
                    _refTimeAxis.DelayedAxisTimeChanged -= TimeAxisChanged;
                    _refTimeAxis.DelayedAxisMinMaxChanged -= TimeAxisMinMaxChanged;
                    _workspace.Recording.Scorings.Active.QuerySourceChanged -= QuerySourceChanged;

                    _workspace.Recording.Scorings.Active.Cleared -= ActiveCleared;
                    _workspace.Recording.Scorings.Active.MarkerAdded -= ActiveMarkerAdded;
                    _workspace.Recording.Scorings.Active.MarkerModified -= ActiveMarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerDeleted -= ActiveMarkerDeleted;
                    _workspace.Analysis.AnalysisEnded -= OnAnalysisEnded;
                }

                _sheet = sheet;

                if (_sheet != null)
                {
                    // On an overview sheet the selection rectangle is not drawn.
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
                    _workspace.Recording.Scorings.Active.MarkerAdded += ActiveMarkerAdded;
                    _workspace.Recording.Scorings.Active.MarkerModified += ActiveMarkerModified;
                    _workspace.Recording.Scorings.Active.MarkerDeleted += ActiveMarkerDeleted;
                    _workspace.Analysis.AnalysisEnded += OnAnalysisEnded;
                }
            }
        }

        /// <summary>
        /// The PSG type is recomputed only when the active scoring has a named group. The default
        /// group is then chosen again, which replaces a group picked in the properties dialog when
        /// the names differ.
        /// </summary>
        private void QuerySourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (_workspace.Recording.Scorings?.Active?.Group?.Name != null)
            {
                _psgType = ScoringExtensions.FindPSGType(_workspace.Recording.Scorings.Active);
            }

            SetMarkerGroup(SelectDefaultGroup());
            TriggerInvalidate();
        }

        /// <summary>
        /// Replaces the group when either side is null or the names differ; a group with the same
        /// name keeps the existing object. A query is queued in every case.
        /// </summary>
        public void SetMarkerGroup(IEventGroup group)
        {
            if (MarkerGroup == null || group == null || MarkerGroup.Name.CompareTo(group.Name) != 0)
            {
                this.MarkerGroup = group;
            }
            TriggerInvalidate();
        }

        /// <summary>
        /// Clearing the cached night times makes the next paint read them from settings again.
        /// After disposal, the handler only detaches itself.
        /// </summary>
        private void OnApplicationSettingsChanged(object sender, EventArgs e)
        {
            if (!IsDisposed)
            {
                _nightTimeStart = null;
                _nightTimeStop = null;

                TriggerInvalidate();
            }
            else
            {
                _sheet.Workspace.Application.Settings.SettingsChanged -= OnApplicationSettingsChanged;
            }
        }

        private void _ribbon_ItemHover(object sender, RibbonItemEventArgs e)
        {
        }

        /// <summary>
        /// Debounces every change request: calls from other threads are marshalled to the UI
        /// thread, and restarting the 200 ms timer means a burst of events leads to a single query
        /// 200 ms after the last one.
        /// </summary>
        private void TriggerInvalidate()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action(TriggerInvalidate));
                return;
            }
            _invalidateTriggerTimer.Stop();
            _invalidateTriggerTimer.Start();
        }

        private void _invalidateTriggerTimer_Tick(object sender, EventArgs e)
        {
            // While a query is running the timer keeps going, so the request is retried on the
            // next tick instead of being lost.
            if (_queryBackgroundWorker.IsBusy)
            {
                return;
            }
            _invalidateTriggerTimer.Stop();
            _queryBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Raised on the UI thread; the repaint draws from the result just stored.
        /// </summary>
        private void _queryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Runs on a worker thread. Until the group, the axis and the scorings exist, it leaves the
        /// previous result in place.
        /// </summary>
        private void _queryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (MarkerGroup == null || _timeAxis == null || _workspace?.Recording?.Scorings == null)
            {
                return;
            }
            lock (_syncRoot)
            {
                _markerResults = Find();
            }
        }

        /// <summary>
        /// Queries the whole recording, from its start to its stop time, instead of only the
        /// visible window, so scrolling and zooming need no new query.
        /// </summary>
        private IFindResult Find()
        {
            return _workspace.Recording.Scorings.Active.Find(new Period(_workspace.Recording.StartTime, _workspace.Recording.StopTime), Period.Relation.LiesWithin, MarkerGroup.ToExpression());
        }

        protected override void Dispose(bool disposing)
        {
            // The container holds the invalidate timer, which was created with it in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon docked on the right, whose width ViewBounds subtracts while it is
        /// visible, the 200 ms debounce timer and the query worker, and wires their events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ribbon = new RibbonControl();
            this._invalidateTriggerTimer = new System.Windows.Forms.Timer(this.components);
            this._queryBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // _ribbon
            // 
            this._ribbon.BackColor = System.Drawing.Color.Transparent;
            this._ribbon.Dock = System.Windows.Forms.DockStyle.Right;
            this._ribbon.Location = new System.Drawing.Point(132, 0);
            this._ribbon.Name = "_ribbon";
            this._ribbon.Size = new System.Drawing.Size(18, 150);
            this._ribbon.TabIndex = 0;
            this._ribbon.ItemClicked += new System.EventHandler<RibbonItemEventArgs>(this._ribbon_ItemClicked);
            this._ribbon.ItemHoover += new System.EventHandler<RibbonItemEventArgs>(this._ribbon_ItemHover);
            // 
            // _invalidateTriggerTimer
            // 
            this._invalidateTriggerTimer.Interval = 200;
            this._invalidateTriggerTimer.Tick += new System.EventHandler(this._invalidateTriggerTimer_Tick);
            // 
            // _queryBackgroundWorker
            // 
            this._queryBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._queryBackgroundWorker_DoWork);
            this._queryBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._queryBackgroundWorker_RunWorkerCompleted);
            // 
            // SleepStagesBarChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._ribbon);
            this.Name = "SleepStagesControl";
            this.ResumeLayout(false);
        }
    }
}
