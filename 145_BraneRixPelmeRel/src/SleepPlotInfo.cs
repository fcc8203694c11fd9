// Written from its callers: the state that OneDaySleepPlot shares with
// its result views: the plot (Control), its sheet (the start page sheet),
// its ordered Views, the time axis, the statistics of the day, the tool tip, and the events the views
// raise (each with the view as sender). SleepPlotInfo is the older form over the views.
using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.PelmeRel
{
    public class SleepPlotInfo
    {
        private string _toolTip = string.Empty;

        public event EventHandler ViewVisibleStateChanged;
        public event EventHandler ViewNeedsRedrawing;
        public event EventHandler ViewAxisNeedsRedrawing;
        public event EventHandler ViewLayoutNeedsUpdate;
        public event EventHandler ToolTipChanged;

        public IStatsInPeriod ReportPeriod;
        public ITimeAxis TimeAxis;
        public OneDaySleepPlot Control;

        /// <summary>The views in their order on the plot (top to bottom, and drawing order).</summary>
        public List<ResultView> Views { get; } = new List<ResultView>();

        public IWorkspace Workspace { get; set; }
        public LorvitorStartPageSheet Sheet { get; set; }
        public BraneRix.UI.Core.Polygons.PolygonFetcherF Fetcher { get; set; }
        public IInterpreter Interpreter { get; private set; }
        public IParameters Parameters { get; private set; }

        public Period Enclosure
        {
            get { return ReportPeriod.Period; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                if (_toolTip == value) return;
                _toolTip = value;
                ToolTipChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsVisible
        {
            get { return Sheet != null && Sheet.IsVisible; }
        }

        public void SetStats(IInterpreter interpreter, IParameters parameters, IStatsInPeriod reportPeriod)
        {
            Interpreter = interpreter;
            Parameters = parameters;
            ReportPeriod = reportPeriod;
        }

        public void ClearStats()
        {
            SetStats(null, null, null);
        }

        public bool ContainsSleepStages()
        {
            IMarkers scorings = Workspace?.Recording?.Scorings?.Active;
            return scorings != null && scorings.FindPSGType() != PSGType.None;
        }

        public void RaiseViewNeedsRedraw(ResultView view) { ViewNeedsRedrawing?.Invoke(view, EventArgs.Empty); }
        public void RaiseViewAxisNeedsRedrawing(ResultView view) { ViewAxisNeedsRedrawing?.Invoke(view, EventArgs.Empty); }
        public void RaiseVisibleChanged(ResultView view) { ViewVisibleStateChanged?.Invoke(view, EventArgs.Empty); }
        public void RaiseViewLayoutNeedsUpdate(ResultView view) { ViewLayoutNeedsUpdate?.Invoke(view, EventArgs.Empty); }
    }
}
