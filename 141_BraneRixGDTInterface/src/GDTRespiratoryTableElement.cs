/*
 * Writes a fixed-width respiratory event table into a GDT file, with one column per event group
 * and one row per statistic. ExportTable builds the event expressions, the column headers and the
 * row definitions, then writes a header line and one line per row between StartTable and EndTable.
 * Each row pairs a label with a delegate. GetFormatedLine takes the active in-bed statistics,
 * narrows them by the optional filter, and calls the row's delegate once per event expression,
 * padding each cell to a fixed width.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.GDTInterface
{
    class GDTRespiratoryTableElement : GDTTableElement
    {
        /// <summary>
        /// Optional filter applied to the in-bed statistics before any row is computed; when it is
        /// null, the rows use the unfiltered in-bed statistics.
        /// </summary>
        Expression _filter;

        public GDTRespiratoryTableElement(
            string name,
            string label,
            Expression filter)
        {
            this.Name = name;
            this.Label = label;
            _filter = filter;
        }

        /// <summary>
        /// Produces the text of one cell from the statistics and one event expression; each row
        /// method below matches this signature.
        /// </summary>
        private delegate string ExportDelegate(
            IStatistics statistics,
            Expression expression);

        private class TableLine
        {
            public TableLine(
                string label,
                ExportDelegate function)
            {
                Label = label;
                Function = function;
            }
            public string Label { get; private set; }
            public ExportDelegate Function { get; private set; }
        }

        public override void ExportTable(
            GDTFile file,
            IWorkspace workspace)
        {
            // The label column is 24 characters wide and each value column is 6. Both are passed
            // to the header and to every row so that columns line up. string.Format does not cut
            // wider values, so those push later cells to the right.
            int headerOffset = 24;
            int size = 6;

            List<Expression> eventTypes =
                new List<Expression>();
            List<string> Headers =
                new List<string>();
            List<TableLine> Lines =
                new List<TableLine>();

            // The order of this list must match Headers: index 0 is the GDT_AH column, index 1 the
            // OA column, and so on. A new column needs an entry in both lists at the same index.
            eventTypes.Add(Types.Apnea | Types.Hypopnea);
            eventTypes.Add(FullTypes.Apnea.Obstructive | FullTypes.Apnea.Default);
            eventTypes.Add(FullTypes.Apnea.Mixed);
            eventTypes.Add(FullTypes.Apnea.Central);
            eventTypes.Add(Types.Hypopnea);
            eventTypes.Add(FullTypes.OxygenSaturation.Drop);

            Headers.Add(Strings.GDT_AH);
            Headers.Add(Strings.OA);
            Headers.Add(Strings.MA);
            Headers.Add(Strings.CA);
            Headers.Add(Strings.H);
            Headers.Add(Strings.Desat);

            // Rows appear in the output in the order of this list.
            Lines.Add(new TableLine(Strings.TotalEvents, new ExportDelegate(ExportTotalEvents)));
            Lines.Add(new TableLine(Strings.GDT_TotalDurationMin, new ExportDelegate(ExportTotalDurationMinutes)));
            Lines.Add(new TableLine(Strings.GDT_TotalDuration, new ExportDelegate(ExportTotalDurationPercentage)));
            Lines.Add(new TableLine(Strings.GDT_IndexH, new ExportDelegate(ExportIndex)));
            Lines.Add(new TableLine(Strings.GDT_LongestEventS, new ExportDelegate(ExportLongestEventDuration)));
            Lines.Add(new TableLine(Strings.GDT_AverageEventS, new ExportDelegate(ExportAverageEventDuration)));

            StartTable(file);
            AddTableLine(file, GetTableHeader(headerOffset, size, Headers));
            foreach (TableLine line in Lines)
            {
                AddTableLine(file, GetFormatedLine(file, eventTypes, line.Label, workspace.Statistics.Active, headerOffset, size, line.Function));
            }
            EndTable(file);
        }

        private string GetFormatedLine(
            GDTFile file,
            List<Expression> eventTypes,
            string valueLabel,
            IStatsInPeriod stats,
            int offset,
            int size,
            ExportDelegate callback)
        {
            IStatistics statistics = stats.InBed;
            if (_filter != null)
            {
                // The indexer narrows the statistics to the filter, so every cell in the row is
                // computed only over the filtered data.
                statistics = statistics[_filter];
            }
            StringBuilder str = new StringBuilder();
            // A negative alignment left-justifies the value. For example, an offset of 24 gives
            // "{0,-24}", so a 5-character label is followed by 19 spaces.
            str.Append(
                string.Format(
                    "{0,-" + (offset).ToString() + "}",
                    valueLabel));
            foreach (Expression exp in eventTypes)
            {
                str.Append(
                    string.Format(
                        "{0,-" + (size).ToString() + "}",
                        callback(
                            statistics,
                            exp)));
            }
            return str.ToString();
        }

        private string ExportAverageEventDuration(
            IStatistics statistics,
            Expression expression)
        {
            // Formats the average period duration for the expression as seconds.
            return ReportFormat.DurationSeconds(statistics.Markers[expression].Periods.AverageDuration, true);
        }

        private string ExportLongestEventDuration(
            IStatistics statistics,
            Expression expression)
        {
            return ReportFormat.DurationSeconds(statistics.Markers[expression].Periods.LongestDuration, true);
        }

        private string ExportIndex(
            IStatistics statistics,
            Expression expression)
        {
            // Formats the number of periods per hour as an index.
            return ReportFormat.Index(statistics.Markers[expression].Periods.CountPerHour, false);
        }

        private string ExportTotalDurationPercentage(
            IStatistics statistics,
            Expression expression)
        {
            // Unlike the other rows, this one reads statistics[expression] instead of
            // Markers[expression]. It gives that total duration as a percentage of the total
            // duration of the filtered in-bed statistics.
            return ReportFormat.PercentageOf(statistics[expression].Periods.TotalDuration, statistics.Periods.TotalDuration, true);
        }

        private string ExportTotalDurationMinutes(
            IStatistics statistics,
            Expression expression)
        {
            return ReportFormat.DurationMinutes(statistics.Markers[expression].Periods.TotalDuration, true);
        }

        private string ExportTotalEvents(
            IStatistics statistics,
            Expression expression)
        {
            // Formats the number of periods found for the expression.
            return ReportFormat.Count(statistics.Markers[expression].Periods.Count);
        }

    }
}
