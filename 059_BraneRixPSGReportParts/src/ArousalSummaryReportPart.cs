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
    /// The arousal summary report part (written from its plugin, ArousalSummaryPartPlugin): a row for all
    /// arousals and one per arousal kind over the time in bed, as the AASM arousal table reads them: count, index per
    /// hour, average and longest duration. Field names as ApneaStatisticsReportPart's, keyed All, Spontaneous,
    /// Respiratory, LimbMovement, PLM.
    /// </summary>
    public class ArousalSummaryReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public ArousalSummaryReportPart()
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
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { Strings.Arousals, Strings.Count, Strings.Index, Strings.Average + " [s]", Strings.Longest + " [s]" });
            IStatistics inBed = StatsInPeriod.InBed;
            var rows = new[]
            {
                Tuple.Create("All", (Expression)Types.Arousal),
                Tuple.Create("Spontaneous", (Expression)FullTypes.Arousal.Spontaneous),
                Tuple.Create("Respiratory", (Expression)FullTypes.Arousal.Respiratory),
                Tuple.Create("LimbMovement", (Expression)FullTypes.Arousal.LimbMovement),
                Tuple.Create("PLM", (Expression)FullTypes.Arousal.PLM),
            };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = inBed.Markers[rows[i].Item2].Periods;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { i == 0 ? Strings.Total : rows[i].Item1,
                    ReportFormat.Count(periods.Count), ReportFormat.Index(periods.CountPerHour, false),
                    ReportFormat.DurationSeconds(periods.AverageDuration), ReportFormat.DurationSeconds(periods.LongestDuration) });
            }
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
