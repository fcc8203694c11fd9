/*
 * Builds a table of apneas plus hypopneas for each sleep state when the report starts, taking the
 * statistics from StatsInPeriod.InBed and the respiratory rate signal from the context's
 * workspace. Context and StatsInPeriod must be set before ReportStart fires, because OnReportStart
 * reads both without null checks. Every row, including the header, is placed by
 * ApneaStatisticsReportPart.AddRow, using the same four control names.
 */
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
    /// The respiration report part (written from its plugin, RespirationPartPlugin): the apneas and hypopneas
    /// in bed by sleep state: count ("_count"), index per hour
    /// of that state ("_index"), and the respiratory rate signal's average there ("_rate"; "-" without such a signal).
    /// </summary>
    public class RespirationReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public RespirationReportPart()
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
            // Clearing first stops a repeated run from stacking a second copy of the rows.
            detail.Controls.Clear();
            string[] names = { "_label", "_count", "_index", "_rate" };
            // Row 0 is the header, so the data rows start at index 1.
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { Strings.Apnea + " + " + Strings.Hypopnea, Strings.Count, Strings.Index, "/min" }, names);
            var settings = new SleepStatisticsSettings();
            IStatistics inBed = StatsInPeriod.InBed;
            ISignal rateSignal = SignalUtility.GetRespRateSignal(Context.Workspace);
            var rows = new[]
            {
                Tuple.Create("Sleep", inBed[settings.SleepExpression | settings.RemExpression]),
                Tuple.Create("NREM", inBed[settings.SleepExpression]),
                Tuple.Create("REM", inBed[settings.RemExpression]),
            };
            for (int i = 0; i < rows.Length; i++)
            {
                IStatistics stats = rows[i].Item2;
                PeriodStatistics events = stats.Markers[(Expression)Types.Apnea | (Expression)Types.Hypopnea].Periods;
                // Rate statistics are asked for only when a rate signal exists and the state has
                // periods. Otherwise rate is null and the last column shows "-".
                ISignalStatistics rate = rateSignal != null && stats.Periods.Count > 0 ? stats.Signal(rateSignal) : null;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1, ReportFormat.Count(events.Count),
                    stats.Periods.Count > 0 ? ReportFormat.Index(events.CountPerHour, false) : "-",
                    rate != null && rate.Periods.Count > 0 ? ReportFormat.Value(rate.Average) : "-" }, names);
            }
            // The height is one header row plus one row per state at 0.2 each, so three states
            // give (3 + 1) × 0.2 = 0.8.
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
