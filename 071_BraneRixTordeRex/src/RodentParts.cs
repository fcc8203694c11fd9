using System;
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.TordeRex
{
    /// <summary>
    /// The rodent sleep statistics report part, the epoch summary (written from its plugin,
    /// RodentSleepStatisticsPlugin): per state of the episode summary over the report's statistics: scored epochs of the
    /// workspace's epoch size ("_epochs_s"), minutes ("_minutes_s") and share of the scored time ("_percent_s").
    /// </summary>
    public class RodentSleepStatistics : ActiveReport3, IReportPart
    {
        internal static readonly MarkerType[] States = { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Wake, FullTypes.Sleep.Paradoxical,
            FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS2, FullTypes.Sleep.Artifact };
        protected readonly Detail detail = new Detail { Name = "detail" };

        public RodentSleepStatistics()
        {
            Sections.Add(detail);
            ReportStart += (sender, e) => Fill();
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>The state's expression: SWS1 with plain SWS, as the episode summary reads it.</summary>
        internal static Expression State(MarkerType state)
        {
            return state == FullTypes.Sleep.SWS1 ? FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 : (Expression)state;
        }

        protected void AddCell(int row, int column, string name, string text)
        {
            detail.Controls.Add(new TextBox { Name = name, Text = text, Left = column * 1.3F, Top = row * 0.2F, Width = 1.3F, Height = 0.2F });
        }

        protected virtual void Fill()
        {
            detail.Controls.Clear();
            TimeSpan scored = Context.Statistics.Markers[Types.Sleep].Periods.TotalDuration;
            for (int s = 0; s < States.Length; s++)
            {
                TimeSpan time = Context.Statistics.Markers[State(States[s])].Periods.TotalDuration;
                AddCell(s, 0, "_state_" + s, States[s].ToString());
                AddCell(s, 1, "_epochs_" + s, ReportFormat.DurationEpochs(time, Context.Workspace.EpochSize));
                AddCell(s, 2, "_minutes_" + s, ReportFormat.DurationMinutes(time));
                AddCell(s, 3, "_percent_" + s, ReportFormat.PercentageOf(time, scored, true));
            }
            detail.Height = States.Length * 0.2F;
        }
    }

    /// <summary>The second epoch summary (its plugin differs only in ID, name and picture): the same part.</summary>
    public class RodentSleepStatistics2 : RodentSleepStatistics
    {
    }

    /// <summary>
    /// The rodent sleep episodes analysis (written from its plugin, RodentSleepEpisodesPlugin): a row per
    /// episode (the merged state markers) in time order: state ("_state_i"), start ("_from_i") and seconds ("_duration_i").
    /// </summary>
    public class RodentSleepEpisodes : RodentSleepStatistics
    {
        protected override void Fill()
        {
            detail.Controls.Clear();
            IMarkerStatistics merged = Context.Statistics.Markers[Types.Sleep].Merged;
            var episodes = States.SelectMany(state => merged[State(state)].Periods.Content.Select(p => Tuple.Create(state, p))).OrderBy(t => t.Item2.From).ToArray();
            for (int i = 0; i < episodes.Length; i++)
            {
                AddCell(i, 0, "_state_" + i, episodes[i].Item1.ToString());
                AddCell(i, 1, "_from_" + i, episodes[i].Item2.From.ToLongTimeString());
                AddCell(i, 2, "_duration_" + i, ReportFormat.DurationSeconds(episodes[i].Item2.Duration));
            }
            detail.Height = episodes.Length * 0.2F;
        }
    }

    /// <summary>
    /// The spike train episodes part (written from its plugin, SpikeTrainEpisodesPlugin, over the spike
    /// train markers): a row per spike train in time order: start ("_from_i"), seconds ("_duration_i") and the spikes
    /// in it ("_spikes_i").
    /// </summary>
    public class SpikeTrainEpisodes : RodentSleepStatistics
    {
        protected override void Fill()
        {
            detail.Controls.Clear();
            Period[] trains = Context.Statistics.Markers[FullTypes.Spikes.Train].Periods.Content.OrderBy(p => p.From).ToArray();
            for (int i = 0; i < trains.Length; i++)
            {
                AddCell(i, 0, "_from_" + i, trains[i].From.ToLongTimeString());
                AddCell(i, 1, "_duration_" + i, ReportFormat.DurationSeconds(trains[i].Duration));
                AddCell(i, 2, "_spikes_" + i, ReportFormat.Count(Context.Statistics[trains[i]].Markers[FullTypes.Spikes.Spike].Periods.Count));
            }
            detail.Height = trains.Length * 0.2F;
        }
    }

    /// <summary>
    /// The spike train summary part (written from its plugin, SpikeTrainSummaryPlugin): spike trains' count
    /// ("_trains"), index per hour ("_trainIndex"), average and longest seconds ("_average", "_longest"), and the spikes'
    /// count ("_spikes") and index ("_spikeIndex").
    /// </summary>
    public class SpikeTrainSummary : RodentSleepStatistics
    {
        protected override void Fill()
        {
            detail.Controls.Clear();
            PeriodStatistics trains = Context.Statistics.Markers[FullTypes.Spikes.Train].Periods;
            PeriodStatistics spikes = Context.Statistics.Markers[FullTypes.Spikes.Spike].Periods;
            string[,] rows =
            {
                { "_trains", ReportFormat.Count(trains.Count) }, { "_trainIndex", ReportFormat.Index(trains.CountPerHour, false) },
                { "_average", ReportFormat.DurationSeconds(trains.AverageDuration) }, { "_longest", ReportFormat.DurationSeconds(trains.LongestDuration) },
                { "_spikes", ReportFormat.Count(spikes.Count) }, { "_spikeIndex", ReportFormat.Index(spikes.CountPerHour, false) },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                detail.Controls.Add(new Label { Name = "_label" + rows[i, 0], Text = rows[i, 0].Substring(1), Top = i * 0.2F, Width = 1.3F, Height = 0.2F });
                AddCell(i, 1, rows[i, 0], rows[i, 1]);
            }
            detail.Height = rows.GetLength(0) * 0.2F;
        }
    }
}
