using System;
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.PSGReportParts
{
    /// <summary>
    /// The Cheyne-Stokes sequence report part (written from its plugin,
    /// PeriodicBreathingSequenceReportPartPlugin, "Cheyne Stokes Sequence"): a row per Cheyne-Stokes or periodic breathing
    /// episode in bed in time order: start ("_from_i") and duration in seconds ("_duration_i").
    /// </summary>
    public class PeriodicBreathingSequenceReportPart : ActiveReport, IReportPart, IReportPeriodsProvider
    {
        private readonly Detail detail = new Detail { Name = "detail" };
        private readonly Expression _episodes;

        public PeriodicBreathingSequenceReportPart() : this((Expression)FullTypes.Breathing.CheyneStokes | (Expression)FullTypes.Breathing.Periodic)
        {
        }

        protected PeriodicBreathingSequenceReportPart(Expression episodes)
        {
            _episodes = episodes;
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
            Period[] episodes = StatsInPeriod.InBed.Markers[_episodes].Periods.Content.OrderBy(p => p.From).ToArray();
            for (int i = 0; i < episodes.Length; i++)
                ApneaStatisticsReportPart.AddRow(detail, i, "_" + i, new[] { episodes[i].From.ToLongTimeString(), ReportFormat.DurationSeconds(episodes[i].Duration) },
                    new[] { "_from", "_duration" });
            detail.Height = episodes.Length * 0.2F;
        }
    }

    /// <summary>
    /// The snore train sequence report part (written from its plugin, SnoreTrainSequenceReportPartPlugin,
    /// beside the Cheyne-Stokes sequence): a row per snore train in bed in time order, as that part's rows.
    /// </summary>
    public class SnoreTrainSequenceReportPart : PeriodicBreathingSequenceReportPart
    {
        public SnoreTrainSequenceReportPart() : base(FullTypes.Snore.Train)
        {
        }
    }
}
