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
    /// The apnea statistics report part (written from its plugin, ApneaStatisticsReportPartPlugin, the
    /// "Apnea statistics" part of the respiratory category): a row per respiratory event kind over the time in bed, as
    /// the respiratory part counts them: count, index per hour, average and longest duration. Fields "_count"/"_index"/
    /// "_average"/"_longest" followed by the row's key (AH, A, OA, MA, CA, H).
    /// </summary>
    public class ApneaStatisticsReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private const float RowHeight = 0.2F;
        private readonly Detail detail = new Detail { Name = "detail" };

        public ApneaStatisticsReportPart()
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
            AddRow(detail, 0, "", new[] { "", Strings.Count, Strings.Index, Strings.Average + " [s]", Strings.Longest + " [s]" });
            IStatistics inBed = StatsInPeriod.InBed;
            var rows = new[]
            {
                Tuple.Create("AH", Strings.Apnea + " + " + Strings.Hypopnea, (Expression)Types.Apnea | (Expression)Types.Hypopnea),
                Tuple.Create("A", Strings.Apnea, (Expression)Types.Apnea),
                Tuple.Create("OA", FullTypes.Apnea.Obstructive.ToString(), (Expression)FullTypes.Apnea.Obstructive),
                Tuple.Create("MA", Strings.Mixed, (Expression)FullTypes.Apnea.Mixed),
                Tuple.Create("CA", Strings.Central, (Expression)FullTypes.Apnea.Central),
                Tuple.Create("H", Strings.Hypopnea, (Expression)Types.Hypopnea),
            };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = inBed.Markers[rows[i].Item3].Periods;
                AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item2, ReportFormat.Count(periods.Count),
                    ReportFormat.Index(periods.CountPerHour, false), ReportFormat.DurationSeconds(periods.AverageDuration),
                    ReportFormat.DurationSeconds(periods.LongestDuration) });
            }
            detail.Height = (rows.Length + 1) * RowHeight;
        }

        /// <summary>Adds a row of cells named "_label", "_count", "_index", "_average", "_longest" (or the names given) with the row's key.</summary>
        internal static void AddRow(Detail detail, int row, string key, string[] cells, string[] names = null)
        {
            names = names ?? new[] { "_label", "_count", "_index", "_average", "_longest" };
            for (int column = 0; column < cells.Length; column++)
            {
                detail.Controls.Add(new TextBox { Name = names[column] + key, Text = cells[column], Left = column == 0 ? 0 : 1.5F + column * 1.1F,
                    Top = row * RowHeight, Width = column == 0 ? 2.5F : 1.1F, Height = RowHeight });
            }
        }
    }
}
