using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Chart;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The sleep statistics graph report part (written from its plugin, SleepStatisticsGraphPlugin, "sleep
    /// summary graph", as the sleep statistics graph draws its stages): a chart ("_chart") of one series, a point per
    /// stage (wake, REM, N1, N2, N3) giving its share of the scoring time in percent.
    /// </summary>
    public class SleepStatisticsGraph : ActiveReport, IReportPart
    {
        private readonly Detail detail = new Detail { Name = "detail", Height = 2.5F };
        private readonly ChartControl _chart = new ChartControl { Name = "_chart", Width = 6.5F, Height = 2.5F };

        public SleepStatisticsGraph()
        {
            _chart.Series.Add(new Series { Name = "Stages" });
            detail.Controls.Add(_chart);
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            var stats = new SleepStatistics(Context.Statistics);
            _chart.Series[0].Points.Clear();
            foreach (MarkerType stage in new[] { FullTypes.Sleep.Wake, FullTypes.Sleep.REM, FullTypes.Sleep.N1, FullTypes.Sleep.N2, FullTypes.Sleep.N3 })
            {
                double percentage = stats.GetTotalPercentage(stage) * 100;
                DataPoint point = _chart.Series[0].Points.AddXY(_chart.Series[0].Points.Count, percentage);
                point.LegendText = stage + " " + Math.Round(percentage, 1) + "%";
            }
        }
    }
}
