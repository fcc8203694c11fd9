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
    /// The summary by position report part (written from its plugin, SummaryByPositionReportPartPlugin): for
    /// all of the time in bed, its supine and its non-supine part (keys All, Supine, NonSupine) the time in minutes
    /// ("_time"), the apnea/hypopnea index ("_ahi"), the desaturation index ("_odi") and the arousal index ("_ai"),
    /// each index per hour of that part's own time, as the respiratory part reads its supine indices.
    /// </summary>
    public class SummaryByPositionReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public SummaryByPositionReportPart()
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
            string[] names = { "_label", "_time", "_ahi", "_odi", "_ai" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { "", Strings.Duration + " [" + Strings.Unit_Minute + "]", "AHI", "ODI", Strings.Arousals }, names);
            IStatistics inBed = StatsInPeriod.InBed;
            var rows = new[]
            {
                Tuple.Create("All", inBed),
                Tuple.Create("Supine", inBed[FullTypes.Position.Supine]),
                Tuple.Create("NonSupine", inBed[!(Expression)FullTypes.Position.Supine]),
            };
            for (int i = 0; i < rows.Length; i++)
            {
                IStatistics stats = rows[i].Item2;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1,
                    ReportFormat.DurationMinutes(stats.Periods.TotalDuration),
                    ReportFormat.Index(stats.Markers[(Expression)Types.Apnea | (Expression)Types.Hypopnea].Periods.CountPerHour, false),
                    ReportFormat.Index(stats.Markers[FullTypes.OxygenSaturation.Drop].Periods.CountPerHour, false),
                    ReportFormat.Index(stats.Markers[Types.Arousal].Periods.CountPerHour, false) }, names);
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
