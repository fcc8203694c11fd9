/*
 * Rebuilds a text-box table in the detail section each time the report starts: a header row, then
 * one row for each marker key of the active scoring whose type the saved filter picks, ordered by
 * the type's text. LoadMarkerTypes reads that filter from Context.Properties, AddRow places each
 * cell from the fixed widths, and the section height is set to fit the rows. With no workspace or
 * recording only the header is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// The marker table report part (written from its callers): MarkerTableSubReportPlugin creates it,
    /// MarkerTableSubReportEditor sets its filter (0 valid markers: those shown in the overview list, 1 all available
    /// markers, 2 the markers of the named group). One row per marker type and location of the active scoring: count,
    /// index, total duration, percentage of time in bed and average/shortest/longest duration; scoring events over the
    /// analysis time, others over time in bed.
    /// </summary>
    public class MarkerTableSubReport : ActiveReport, IReportPart
    {
        private const float RowHeight = 0.2F;
        /// <summary>
        /// One width per column, nine in all, summing to 6.4; AddRow indexes this array by cell
        /// position, so a row may hold at most nine cells.
        /// </summary>
        private static readonly float[] ColumnWidths = { 1.3F, 0.9F, 0.5F, 0.5F, 0.7F, 0.7F, 0.6F, 0.6F, 0.6F };
        private readonly Detail detail = new Detail();

        public MarkerTableSubReport()
        {
            detail.Name = "detail";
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
            // Clearing drops the cells of a previous run, so a rerun does not stack two tables.
            detail.Controls.Clear();
            AddRow(0, new[] { Strings.Marker, Strings.Location, Strings.Count, Strings.Index,
                Strings.Duration + " [" + Strings.Unit_Minute + "]", Strings.Report_PercentOfTIB + " [%]",
                Strings.Average + " [s]", Strings.Shortest + " [s]", Strings.Longest + " [s]" });
            // Row 0 is the header; data rows start at 1.
            int row = 1;
            if (Context.Workspace != null && Context.Workspace.Recording != null)
            {
                List<IEventType> types = LoadMarkerTypes();
                foreach (MarkerKey key in Context.Workspace.Recording.Scorings.Active.MarkerKeys.OrderBy(k => k.Type.ToString()))
                {
                    if (!types.Any(t => key.Type.IsTheSameTypeAs(t.Type)))
                    {
                        continue;
                    }
                    IEventType eventType = Context.Workspace.Application.Events.Types[key.Type];
                    // The signal may be missing, in which case the location's own text labels the
                    // row.
                    ISignal signal = Context.Workspace.Recording.Signals[key.Location];
                    // The percentage column divides by this same set's total duration, so for
                    // scoring types it is a share of analysis time.
                    IStatistics stats = eventType.IsScoring ? Context.Workspace.Statistics.Active.InAnalysis : Context.Workspace.Statistics.Active.InBed;
                    PeriodStatistics periods = stats.Markers[(Expression)key.Type & key.Location].Periods;
                    AddRow(row++, new[] { eventType.Properties.Label, signal != null ? signal.Info.Label : key.Location.ToString(),
                        BraneRix.ComponentModel.ReportFormat.Count(periods.Count),
                        BraneRix.ComponentModel.ReportFormat.Index(periods.CountPerHour, false),
                        BraneRix.ComponentModel.ReportFormat.DurationMinutes(periods.TotalDuration),
                        BraneRix.ComponentModel.ReportFormat.PercentageOf(periods.TotalDuration, stats.Periods.TotalDuration, true),
                        BraneRix.ComponentModel.ReportFormat.DurationSeconds(periods.AverageDuration),
                        BraneRix.ComponentModel.ReportFormat.DurationSeconds(periods.ShortestDuration),
                        BraneRix.ComponentModel.ReportFormat.DurationSeconds(periods.LongestDuration) });
                }
            }
            // Example: the header and three marker rows leave row at 4, so the section is 0.8
            // high.
            detail.Height = row * RowHeight;
        }

        /// <summary>The event types the saved filter chooses (see the class).</summary>
        private List<IEventType> LoadMarkerTypes()
        {
            // Filter stays 0 when the property is missing or not an int.
            int filter = 0;
            if (Context.Properties.ValueExists(MarkerTableSubReportEditor.Schema.MarkerFilterType, typeof(int)))
            {
                filter = (int)Context.Properties[MarkerTableSubReportEditor.Schema.MarkerFilterType];
            }
            IEventManager events = Context.Workspace.Application.Events;
            if (filter == 2)
            {
                IEventGroup group = Context.Properties.ValueExists(MarkerTableSubReportEditor.Schema.MarkerGroup, typeof(string))
                    ? events.Groups[(string)Context.Properties[MarkerTableSubReportEditor.Schema.MarkerGroup]] : null;
                // An unnamed or unknown group gives an empty list, so the table has only its
                // header.
                return group != null ? group.Types.ToList() : new List<IEventType>();
            }
            // Period types are dropped; filter 1 keeps the rest, and any other value, 0 included,
            // keeps only those shown in the overview list.
            return Context.Workspace.Recording.Scorings.Active.MarkerKeys.Select(k => events.Types[k.Type])
                .Where(t => !t.IsPeriod && (filter == 1 || t.Properties.ShowInOverviewList)).ToList();
        }

        private void AddRow(int row, string[] cells)
        {
            float left = 0;
            for (int column = 0; column < cells.Length; column++)
            {
                detail.Controls.Add(new TextBox { Name = "_cell_" + row + "_" + column, Text = cells[column], Left = left,
                    Top = row * RowHeight, Width = ColumnWidths[column], Height = RowHeight });
                // Cells run left to right: the third starts at 1.3 + 0.9 = 2.2.
                left += ColumnWidths[column];
            }
        }
    }
}
