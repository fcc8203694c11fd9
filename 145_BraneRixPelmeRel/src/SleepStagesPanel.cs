/*
 * Shows sleep-stage percentages for the workspace's active scoring in a colour key chart and a pie
 * chart, and passes the sleep efficiency and sleep duration data to the key chart. Assigning
 * Workspace subscribes to period, scoring, analysis and marker events, either at once if the
 * workspace is loaded or after its LoadingFinished event. Each of those events only enables a
 * one-shot timer, whose tick rebuilds the charts once and disables the timer again, so a burst of
 * changes leads to one update. A rebuild is skipped while an analysis runs, and also when a hash
 * of the fetched data matches the one last drawn.
 */
namespace BraneRix.PelmeRel
{
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.UI;
    using Lorvitor.ScoringEngine.Core;
    using BraneRix.UI.Forms.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class SleepStagesPanel : UserControl
    {
        IWorkspace _workspace = null;
        /// <summary>
        /// Compared with the hash of freshly fetched data so that an unchanged dataset does not
        /// touch the charts.
        /// </summary>
        private int _lastDataHash = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SleepStagesPanel"/> class.
        /// </summary>
        public SleepStagesPanel()
        {
            this.InitializeComponent();
            this.BackColor = Color.White;

            _updateTimer.Tick += this.OnUpdateTimerTick;
            // The pie stays hidden until data with at least one stage arrives.
            _sleepStagePieChart.Visible = false;
            _colorKeyChart.Visible = true;

            this.SetUpTitle();
        }

        private void SetUpTitle()
        {
            _infoPanel.Title = Strings.SleepParameters;

            // The minimum width is the title width plus the key chart's horizontal padding and
            // margin, so the title always fits; the minimum height is left unchanged.
            this.MinimumSize = new Size(_infoPanel.TitleWidth + _colorKeyChart.Padding.Left + _colorKeyChart.Padding.Right + _colorKeyChart.Margin.Left + _colorKeyChart.Margin.Right,
                                        this.MinimumSize.Height);
        }

        /// <summary>
        /// The timer is disabled on both branches, so each enable yields exactly one tick. If the
        /// workspace is not loaded, nothing is drawn, and loading completion enables the timer
        /// again later.
        /// </summary>
        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            if (_workspace != null && _workspace.IsLoaded)
            {
                this.InvalidateContent();
                this.Visible = true;
                _updateTimer.Enabled = false;
            }
            else
            {
                _updateTimer.Enabled = false;
            }
        }

        private void InvalidateContent()
        {
            this.PaintInInfoPanel();
        }

        private void EnableTimer()
        {
            _updateTimer.Enabled = true;
        }

        /// <summary>
        ///  Gets or sets this Workspace
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set
            {
                // Assigning the same instance again is a no-op, which prevents double
                // subscription.
                if (!ReferenceEquals(_workspace, value))
                {
                    // The old workspace is unwired first, including any pending LoadingFinished
                    // handler.
                    if (_workspace != null)
                    { this.UnwireWorkspace(); }

                    _workspace = value;

                    if (_workspace != null)
                    {
                        if (_workspace.IsLoaded)
                        {
                            this.WireWorkspace();
                            this.EnableTimer();
                        }
                        else
                        { _workspace.LoadingFinished += this.OnWorkspaceLoadingFinished; }
                    }
                }
            }
        }

        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            // The handler detaches itself, so it runs once per assignment.
            _workspace.LoadingFinished -= this.OnWorkspaceLoadingFinished;
            this.WireWorkspace();
            this.EnableTimer();
        }

        /// <summary>
        /// False from AnalysisStarted until AnalysisEnded; during that time PaintInInfoPanel
        /// returns without updating anything.
        /// </summary>
        private bool _canDraw = true;

        /// <summary>
        /// draw the data on the sheet.
        /// </summary>
        /// <param name="canvas"></param>
        public void DrawTo(Graphics canvas)
        {
            // Only the info panel is drawn onto the canvas here; the chart update that follows is
            // subject to the same guards and the same hash check as a timer tick.
            _infoPanel.DrawTo(canvas);
            this.PaintInInfoPanel();
        }

        private void WireWorkspace()
        {
            _workspace.Periods.ActivePeriodChanged += this.Periods_ActiveChanged;
            _workspace.Periods.AnalysisPeriodsChanged += this.Periods_AnalysisChanged;

            // The recording and the analysis may be null, so their events are wired only when
            // present; UnwireWorkspace applies the same conditions.
            if (_workspace.Recording != null)
            { _workspace.Recording.Scorings.Active.QuerySourceChanged += this.Markers_SourceChanged; }

            if (_workspace.Analysis != null)
            {
                _workspace.Analysis.AnalysisStarted += this.Analysis_AnalysisStarted;
                _workspace.Analysis.AnalysisEnded += this.Analysis_AnalysisEnded;
            }

            // The marker service is optional and is obtained through the workspace's
            // IServiceProvider.
            if (((IServiceProvider)_workspace).GetService(typeof(IMarkerChangedService)) is IMarkerChangedService srv)
            {
                srv.MarkerAdded += this.MarkersChangedService_MarkerAdded;
                srv.MarkerRemoved += this.MarkersChangedService_MarkerRemoved;
            }
        }

        private void UnwireWorkspace()
        {
            // Removing LoadingFinished here covers a workspace that is replaced before it finishes
            // loading.
            _workspace.LoadingFinished -= this.OnWorkspaceLoadingFinished;
            _workspace.Periods.ActivePeriodChanged -= this.Periods_ActiveChanged;
            _workspace.Periods.AnalysisPeriodsChanged -= this.Periods_AnalysisChanged;

            if (_workspace.Recording != null)
            { _workspace.Recording.Scorings.Active.QuerySourceChanged -= this.Markers_SourceChanged; }

            if (_workspace.Analysis != null)
            {
                _workspace.Analysis.AnalysisStarted -= this.Analysis_AnalysisStarted;
                _workspace.Analysis.AnalysisEnded -= this.Analysis_AnalysisEnded;
            }

            if (((IServiceProvider)_workspace).GetService(typeof(IMarkerChangedService)) is IMarkerChangedService srv)
            {
                srv.MarkerAdded -= this.MarkersChangedService_MarkerAdded;
                srv.MarkerRemoved -= this.MarkersChangedService_MarkerRemoved;
            }
        }

        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            // Analysis events may arrive off the UI thread, and BeginInvoke queues the state
            // change onto it without blocking the caller.
            if (this.InvokeRequired)
            { this.BeginInvoke(new Action(this.AnalysisStarted)); }
            else
            { this.AnalysisStarted(); }
        }

        private void AnalysisStarted()
        {
            _canDraw = false;
            this.Refresh();
        }

        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            if (this.InvokeRequired)
            { this.BeginInvoke(new Action(this.AnalysisEnded)); }
            else
            { this.AnalysisEnded(); }
        }

        private void AnalysisEnded()
        {
            _canDraw = true;
            // Drawing is re-enabled and the timer is scheduled, so the analysis results are shown
            // on the next tick.
            this.EnableTimer();
            this.Refresh();
        }

        private void Markers_SourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            // Marker and period handlers only schedule the timer, so several changes within one
            // timer interval produce a single update.
            this.InvokeIfRequired(() => this.EnableTimer());
        }

        private void MarkersChangedService_MarkerAdded(object sender, MarkerEventArgs e)
        {
            this.InvokeIfRequired(() => this.EnableTimer());
        }

        private void MarkersChangedService_MarkerRemoved(object sender, MarkerEventArgs e)
        {
            this.InvokeIfRequired(() => this.EnableTimer());
        }

        private void Periods_ActiveChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(() => this.EnableTimer());
        }

        private void Periods_AnalysisChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(() => this.EnableTimer());
        }
        private void PaintInInfoPanel()
        {
            if (_workspace == null || !_workspace.IsLoaded || !_canDraw)
            { return; }

            // The PSG type of the active scoring selects which efficiency, duration and stage data
            // the workspace returns.
            PSGType psgType = _workspace.Recording.Scorings.Active.FindPSGType();

            SleepEfficiencyParameterData sleepEfficiencyData = _workspace.GetSleepEfficiencyData(psgType);
            SleepDurationParameterData sleepDurationData = _workspace.GetSleepDurationData(psgType);

            var data = _workspace.GetSleepStagesData(psgType);

            int dataHash = this.CalculateDataHash(sleepEfficiencyData, sleepDurationData, data);

            // The hash covers all three inputs, and an unchanged result leaves the charts as they
            // are.
            if (dataHash == _lastDataHash)
            { return; }

            _lastDataHash = dataHash;

            // These are parallel lists: index i in each one describes the same stage, in the order
            // of the data.
            List<double> values = new List<double>();
            List<string> names = new List<string>();
            List<Color> colors = new List<Color>();

            foreach (var item in data)
            {
                values.Add(item.Percentage);
                names.Add(item.Label);
                colors.Add(item.Color);
            }

            // Layout is suspended around the chart updates, so size and visibility changes cause a
            // single layout pass.
            SuspendLayout(); 
            this.InvokeIfRequired(() =>
            {
                _colorKeyChart.UpdateInfo(names, values, colors, sleepEfficiencyData, sleepDurationData);
                // With an empty stage list, the key chart is still updated, but the pie is hidden.
                if (values.Count > 0)
                {
                    _sleepStagePieChart.UpdateInfo(names, values, colors, sleepDurationData.Duration);
                    _sleepStagePieChart.Visible = true;
                }
                else
                {
                    _sleepStagePieChart.Visible = false;
                }
            });            
            ResumeLayout();
        }

        private int CalculateDataHash(SleepEfficiencyParameterData sleepEfficiencyData, SleepDurationParameterData sleepDurationData, List<SleepStageColorPercentage> data)
        {
            // The hash starts at 17 and adds each field after multiplying by 23, so the first step
            // gives 391 plus the first label's hash; in the default unchecked context, overflow
            // wraps around. Null labels and descriptions add 0, the order of the stages changes
            // the result, and both parameter objects are dereferenced without a null check.
            int hash = 17;
     
            // Include SleepEfficiency data
            hash = hash * 23 + (sleepEfficiencyData.Label?.GetHashCode() ?? 0);
            hash = hash * 23 + (sleepEfficiencyData.Description?.GetHashCode() ?? 0);
            hash = hash * 23 + sleepEfficiencyData.Value.GetHashCode();
            
            // Include SleepDuration data
            hash = hash * 23 + (sleepDurationData.Label?.GetHashCode() ?? 0);
            hash = hash * 23 + (sleepDurationData.Description?.GetHashCode() ?? 0);
            hash = hash * 23 + sleepDurationData.Duration.GetHashCode();
            
            // Include SleepStageColorPercentage data
            foreach (var item in data)
            {
                hash = hash * 23 + (item.Label?.GetHashCode() ?? 0);
                hash = hash * 23 + item.Percentage.GetHashCode();
                hash = hash * 23 + item.Color.GetHashCode();
            }
            
            return hash;
        }
    }
}
