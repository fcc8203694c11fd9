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
    /// The position report part (written from its plugin, PositionPartPlugin, of the movement and position
    /// category): a row per body position over the time in bed: the position markers' count ("_count"), time in minutes
    /// ("_time") and share of the time in bed ("_percent"), keyed Supine, Prone, Left, Right, Upright, Unknown.
    /// </summary>
    public class PositionReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public PositionReportPart()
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
            string[] names = { "_label", "_count", "_time", "_percent" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { "", Strings.Count, Strings.Duration + " [" + Strings.Unit_Minute + "]", Strings.Report_PercentOfTIB + " [%]" }, names);
            IStatistics inBed = StatsInPeriod.InBed;
            string[] keys = { "Supine", "Prone", "Left", "Right", "Upright", "Unknown" };
            var rows = new[] { FullTypes.Position.Supine, FullTypes.Position.Prone, FullTypes.Position.Left, FullTypes.Position.Right,
                FullTypes.Position.Upright, FullTypes.Position.Unknown };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = inBed.Markers[rows[i]].Periods;
                string key = keys[i];
                ApneaStatisticsReportPart.AddRow(detail, i + 1, key, new[] { key, ReportFormat.Count(periods.Count),
                    ReportFormat.DurationMinutes(periods.TotalDuration),
                    ReportFormat.PercentageOf(periods.TotalDuration, inBed.Periods.TotalDuration, true) }, names);
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
