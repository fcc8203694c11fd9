using System;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The sleep overview report part (written from its plugin, SleepOverviewReportPartPlugin, beside the
    /// sleep summary, which gives the stages' times): SleepStatistics over the report's statistics: time in bed
    /// ("_tib"), total sleep time ("_tst"), sleep latency ("_sleepLatency"), REM latency ("_remLatency"), wake after sleep
    /// onset ("_waso"), all in minutes, sleep efficiency ("_efficiency", %) and awakenings ("_awakenings", the wake
    /// periods after sleep onset).
    /// </summary>
    public class SleepOverviewReportPart : ActiveReport, IReportPart
    {
        private readonly Detail detail = new Detail { Name = "detail" };

        public SleepOverviewReportPart()
        {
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
            detail.Controls.Clear();
            var stats = new SleepStatistics(Context.Statistics);
            IStatistics afterOnset = Context.Statistics[new Period(Context.Statistics.Periods.From + stats.SleepLatencyDuration, Context.Statistics.Periods.To)];
            string[,] rows =
            {
                { "_tib", ReportFormat.DurationMinutes(stats.TotalScoringDuration) },
                { "_tst", ReportFormat.DurationMinutes(stats.SleepDuration) },
                { "_sleepLatency", ReportFormat.DurationMinutes(stats.SleepLatencyDuration) },
                { "_remLatency", ReportFormat.DurationMinutes(stats.RemLatencyDuration) },
                { "_waso", ReportFormat.DurationMinutes(stats.WakeTimeAfterSleepOnsetDuration) },
                { "_efficiency", ReportFormat.PercentageCell(stats.SleepEfficiency) },
                { "_awakenings", ReportFormat.Count(afterOnset.Markers[stats.Settings.WakeExpression].Merged.Periods.Count) },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                detail.Controls.Add(new Label { Name = "_label" + rows[i, 0], Text = rows[i, 0].Substring(1), Top = i * 0.2F, Width = 2F, Height = 0.2F });
                detail.Controls.Add(new TextBox { Name = rows[i, 0], Text = rows[i, 1], Left = 2F, Top = i * 0.2F, Width = 1.2F, Height = 0.2F });
            }
            detail.Height = rows.GetLength(0) * 0.2F;
        }
    }
}
