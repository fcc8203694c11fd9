using System;
using System.Drawing;
using DataDynamics.ActiveReports;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;

namespace BraneRix.TordeRex
{
    /// <summary>
    /// The rodent epoch breakdown report part (written from its callers: RodentEpochBreakdownPlugin creates
    /// it, RodentEpochBreakdownCombined overrides PeriodStatistics, RodentEpochBreakdownEditor saves MinimumEpochDuration
    /// in seconds (1 when unset) and UseGroupColors). For each of the report's analysis periods and each state of the
    /// episode summary (active wake, wake, paradoxical, SWS1 with SWS, SWS2, artifact) over that period's statistics:
    /// minutes ("_minutes_p_s"), share of the period's scored time ("_percent_p_s") and the merged state episodes at
    /// least the minimum long ("_episodes_p_s"); with UseGroupColors a state's cells take its event type's colour.
    /// </summary>
    public class RodentEpochBreakdown : ActiveReport3, IReportPart
    {
        private static readonly MarkerType[] States = { FullTypes.Sleep.ActiveWake, FullTypes.Sleep.Wake, FullTypes.Sleep.Paradoxical,
            FullTypes.Sleep.SWS1, FullTypes.Sleep.SWS2, FullTypes.Sleep.Artifact };
        private readonly Detail detail = new Detail { Name = "detail" };

        public RodentEpochBreakdown()
        {
            Sections.Add(detail);
            ReportStart += OnReportStart;
        }

        public IReportContext Context { get; set; }

        public bool KeepWithNext
        {
            get { return false; }
        }

        /// <summary>The statistics of one period; the combined variants take all data up to its end.</summary>
        protected virtual IStatistics PeriodStatistics(Period epoch)
        {
            return Context.Statistics[epoch];
        }

        private void OnReportStart(object sender, EventArgs e)
        {
            detail.Controls.Clear();
            double minimum = Context.Properties.ValueExists("MinimumEpochDuration", typeof(double)) ? (double)Context.Properties["MinimumEpochDuration"] : 1.0;
            bool groupColors = Context.Properties.ValueExists("UseGroupColors", typeof(bool)) && (bool)Context.Properties["UseGroupColors"];
            Period[] periods = Context.AnalysisPeriods;
            int row = 0;
            for (int p = 0; p < periods.Length; p++)
            {
                AddCell(row++, 0, "_period_" + p, periods[p].From + " - " + periods[p].To, Color.Empty);
                IStatistics stats = PeriodStatistics(periods[p]);
                IMarkerStatistics merged = stats.Markers[Types.Sleep].Merged;
                TimeSpan scored = stats.Markers[Types.Sleep].Periods.TotalDuration;
                for (int s = 0; s < States.Length; s++)
                {
                    Expression state = States[s] == FullTypes.Sleep.SWS1 ? FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 : (Expression)States[s];
                    IEventType type = Context.Workspace.Application.Events.Types[States[s]];
                    Color color = groupColors && type != null ? type.Properties.BackgroundColor : Color.Empty;
                    PeriodStatistics time = stats.Markers[state].Periods;
                    int episodes = 0;
                    foreach (Period episode in merged[state].Periods.Content)
                    {
                        if (episode.Duration.TotalSeconds >= minimum)
                            episodes++;
                    }
                    string cell = "_" + p + "_" + s;
                    AddCell(row, 0, "_state" + cell, type != null ? type.Properties.Label : States[s].ToString(), color);
                    AddCell(row, 1, "_minutes" + cell, ReportFormat.DurationMinutes(time.TotalDuration), color);
                    AddCell(row, 2, "_percent" + cell, ReportFormat.PercentageOf(time.TotalDuration, scored, true), color);
                    AddCell(row++, 3, "_episodes" + cell, ReportFormat.Count(episodes), color);
                }
            }
            detail.Height = row * 0.2F;
        }

        private void AddCell(int row, int column, string name, string text, Color color)
        {
            detail.Controls.Add(new TextBox { Name = name, Text = text, Left = column * 1.5F, Top = row * 0.2F, Width = column == 0 ? 1.5F : 1.2F,
                Height = 0.2F, BackColor = color });
        }
    }

    /// <summary>
    /// The second epoch breakdown (RodentEpochBreakdown2Plugin creates it and RodentEpochBreakdown2Combined
    /// derives from it): nothing in its callers tells it apart from the first, so it is the same part.
    /// </summary>
    public class RodentEpochBreakdown2 : RodentEpochBreakdown
    {
    }
}
