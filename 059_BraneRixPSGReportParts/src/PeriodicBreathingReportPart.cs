/*
 * Builds a Cheyne-Stokes and periodic breathing table from the in-bed statistics each time the
 * report starts. The constructor adds the one detail section and hooks OnReportStart. The host
 * must set StatsInPeriod before the report runs, because the handler reads it. The handler
 * rebuilds the controls: a header as row 0, then one row per breathing type, each added through
 * ApneaStatisticsReportPart.AddRow with the same column suffixes.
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
    /// The Cheyne-Stokes report part (written from its plugin, PeriodicBreathingPartPlugin, named "Cheyne
    /// Stokes"): Cheyne-Stokes and periodic breathing over the time in bed (keys CheyneStokes, Periodic): count
    /// ("_count"), time in minutes ("_time"), share of the time in bed ("_percent") and longest episode ("_longest").
    /// </summary>
    public class PeriodicBreathingReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public PeriodicBreathingReportPart()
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
            // Clearing first makes a repeated ReportStart rebuild the table instead of adding a
            // second set of rows.
            detail.Controls.Clear();
            string[] names = { "_label", "_count", "_time", "_percent", "_longest" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { "", Strings.Count, Strings.Duration + " [" + Strings.Unit_Minute + "]",
                Strings.Report_PercentOfTIB + " [%]", Strings.Longest + " [" + Strings.Unit_Minute + "]" }, names);
            IStatistics inBed = StatsInPeriod.InBed;
            var rows = new[] { Tuple.Create("CheyneStokes", FullTypes.Breathing.CheyneStokes), Tuple.Create("Periodic", FullTypes.Breathing.Periodic) };
            for (int i = 0; i < rows.Length; i++)
            {
                PeriodStatistics periods = inBed.Markers[rows[i].Item2].Periods;
                // The percentage divides this type's total duration by the whole in-bed duration.
                ApneaStatisticsReportPart.AddRow(detail, i + 1, rows[i].Item1, new[] { rows[i].Item1, ReportFormat.Count(periods.Count),
                    ReportFormat.DurationMinutes(periods.TotalDuration), ReportFormat.PercentageOf(periods.TotalDuration, inBed.Periods.TotalDuration, true),
                    ReportFormat.DurationMinutes(periods.LongestDuration) }, names);
            }
            // Each row, header included, is 0.2 high: two data rows plus the header give 3 × 0.2 =
            // 0.6.
            detail.Height = (rows.Length + 1) * 0.2F;
        }
    }
}
