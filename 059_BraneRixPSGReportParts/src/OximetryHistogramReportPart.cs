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
    /// The apnea-screen oximetry histogram report part, written from its plugin: the time in bed spent in each
    /// SpO2 band (keys 95, 90, 85, 80, 0 for 95-100,
    /// 90-94, 85-89, 80-84 and below 80 %): minutes ("_time") and share of the time in bed ("_percent"); SpO2 values of 0
    /// or above 100 are left out as artifacts.
    /// </summary>
    public class OximetryHistogramReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public OximetryHistogramReportPart()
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
            string[] names = { "_label", "_time", "_percent" };
            ApneaStatisticsReportPart.AddRow(detail, 0, "", new[] { "SpO2 [%]", Strings.Duration + " [" + Strings.Unit_Minute + "]", Strings.Report_PercentOfTIB + " [%]" }, names);
            ISignal signal = SignalUtility.GetSaturationSignal(Context.Workspace);
            IStatistics inBed = StatsInPeriod.InBed;
            int[] from = { 95, 90, 85, 80, 0 };
            for (int i = 0; i < from.Length; i++)
            {
                double low = from[i], high = i == 0 ? 100 : from[i - 1];
                ISignalStatistics band = signal != null ? inBed.Signal(signal)[x => x > 0 && x >= low && (i == 0 ? x <= high : x < high)] : null;
                TimeSpan time = band != null ? band.Periods.TotalDuration : TimeSpan.Zero;
                ApneaStatisticsReportPart.AddRow(detail, i + 1, from[i].ToString(), new[] { i == from.Length - 1 ? "< 80" : low + "-" + (i == 0 ? high : high - 1),
                    ReportFormat.DurationMinutes(time), ReportFormat.PercentageOf(time, inBed.Periods.TotalDuration, true) }, names);
            }
            detail.Height = (from.Length + 1) * 0.2F;
        }
    }
}
