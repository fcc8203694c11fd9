using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The flow limitation report part (written from its plugin, FlowLimitationReportPartPlugin): the
    /// flow-limited breaths (Breath-Limitation markers) over the time in bed, all and supine (keys All, Supine): count
    /// ("_count"), index ("_index"), time in minutes ("_time") and share of that time in bed ("_percent").
    /// </summary>
    public class FlowLimitationReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public FlowLimitationReportPart()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public StatsInPeriod StatsInPeriod { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            string[] names = { "_label", "_count", "_index", "_time", "_percent" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { Strings.FlowLimitation, Strings.Count, Strings.Index,
                Strings.Duration + " [" + Strings.Unit_Minute + "]", Strings.Report_PercentOfTIB + " [%]" }, names);
            var rows = new[] { Tuple.Create("All", StatsInPeriod.InBed), Tuple.Create("Supine", StatsInPeriod.InBed[FullTypes.Position.Supine]) };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = rows[i].Item2.Markers[FullTypes.Breath.Limitation].Periods;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1, ReportFormat.Count(periods.Count),
                    ReportFormat.Index(periods.CountPerHour, false), ReportFormat.DurationMinutes(periods.TotalDuration),
                    ReportFormat.PercentageOf(periods.TotalDuration, rows[i].Item2.Periods.TotalDuration, true) }, names);
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
