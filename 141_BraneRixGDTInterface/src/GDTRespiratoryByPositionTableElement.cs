/*
 * Builds a fixed-width text table of respiratory event statistics broken down by body position and
 * writes it into a GDT file. ExportTable pairs five position expressions with column headings and
 * fourteen row definitions, each holding a label and an export callback. For each row,
 * GetFormatedLine pads the label into a wide first column, then calls the row's callback once per
 * position and pads each result into a narrow column. The callbacks read the in-bed statistics of
 * the active period, indexed first by position and then by marker type, and format a count, hourly
 * index or duration. All rows are written between StartTable and EndTable.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.Text;

namespace BraneRix.GDTInterface
{
    class GDTRespiratoryByPositionTableElement : GDTTableElement
    {
        public GDTRespiratoryByPositionTableElement()
        {
            Name = "RespiratoryByPosition";
            Label = Strings.GDT_RespiratoryByPosition;
        }

        public override void ExportTable(GDTFile file, IWorkspace workspace)
        {
            List<Expression> eventTypes = new List<Expression>();
            List<string> positionLabels = new List<string>();
            List<TableLine> tableLines = new List<TableLine>();

            // eventTypes and positionLabels must keep the same order and length. The header takes
            // its columns from positionLabels, while every data row takes its columns from
            // eventTypes, so a mismatch would put values under the wrong heading.
            eventTypes.Add(Types.Position);
            eventTypes.Add(FullTypes.Position.Supine);
            eventTypes.Add(FullTypes.Position.Left);
            eventTypes.Add(FullTypes.Position.Right);
            eventTypes.Add(FullTypes.Position.Prone);
            positionLabels.Add(Strings.All);
            positionLabels.Add(Strings.Supine);
            positionLabels.Add(Strings.Left);
            positionLabels.Add(Strings.Right);
            positionLabels.Add(Strings.Prone);

            // Each row pairs a label with the callback that fills its cells, and the rows are
            // written in the order they are added here.
            tableLines.Add(new TableLine(Strings.GDT_AHCount, ExportAHCount));
            tableLines.Add(new TableLine(Strings.GDT_AHIndexH, ExportAHIndex));
            tableLines.Add(new TableLine(Strings.GDT_ApneaCount, ExportApneaCount));
            tableLines.Add(new TableLine(Strings.GDT_ApneaIndexH, ExportApneaIndex));
            tableLines.Add(new TableLine(Strings.GDT_LongestApneaS, ExportLongestApneaDuration));
            tableLines.Add(new TableLine(Strings.GDT_AverageApneaS, ExportAverageApneaDuration));
            tableLines.Add(new TableLine(Strings.HypopneaCount, ExportHypopneaCount));
            tableLines.Add(new TableLine(Strings.GDT_HypopneaIndexH, ExportHypopneaIndex));
            tableLines.Add(new TableLine(Strings.GDT_LongestHypopneaS, ExportLongestHypopneaDuration));
            tableLines.Add(new TableLine(Strings.GDT_AverageHypopneaS, ExportAverageHypopneaDuration));
            tableLines.Add(new TableLine(Strings.DesatCount, ExportDesatCount));
            tableLines.Add(new TableLine(Strings.GDT_DesatIndexH, ExportDesatIndex));
            tableLines.Add(new TableLine(Strings.GDT_LongestDesatS, ExportLongestDesatDuration));
            tableLines.Add(new TableLine(Strings.GDT_AverageDesatS, ExportAverageDesatDuration));

            // labelOffset is the width of the row-label column and labelSize the width of each
            // position column. Both go to the header and to every data line so the columns line
            // up. For example, a line is 24 + 5 × 7 = 59 characters when no value is wider than
            // its column.
            int labelOffset = 24;
            int labelSize = 7;

            // The table is opened before any line is added and closed only after the last row.
            StartTable(file);
            AddTableLine(file, GetTableHeader(labelOffset, labelSize, positionLabels));
            foreach (TableLine line in tableLines)
            {
                // The active statistics are fetched again for each row and handed to
                // GetFormatedLine together with that row's label and callback.
                AddTableLine(file, GetFormatedLine(file, eventTypes, line.Label, workspace.Statistics.Active, labelOffset, labelSize, line.Function));
            }
            EndTable(file);
        }

        private string GetFormatedLine(GDTFile file, List<Expression> eventTypes, string valueLabel, IStatsInPeriod stats, int offset, int size, ExportDelegate callback)
        {
            // Only the InBed subset of the period is used, so every cell covers in-bed time only.
            IStatistics positionTimes = stats.InBed;
            StringBuilder strBuilder = new StringBuilder();
            // The format string is built at run time, for example "{0,-24}", which left-aligns the
            // text and pads it with spaces. A negative-width format pads but never truncates, so a
            // value longer than its width shifts every later column to the right.
            strBuilder.Append(string.Format("{0,-" + offset.ToString() + "}", valueLabel));
            foreach (Expression eventType in eventTypes)
                strBuilder.Append(string.Format("{0,-" + size.ToString() + "}", callback(positionTimes, eventType)));
            return strBuilder.ToString();
        }

        /// <summary>
        /// Holds one row definition: the text for the first column and the callback for the
        /// position cells. Both are fixed once the row is constructed.
        /// </summary>
        private class TableLine
        {
            public TableLine(string label, ExportDelegate function)
            {
                this.Label = label;
                this.Function = function;
            }
            public string Label { get; private set; }
            public ExportDelegate Function { get; private set; }
        }

        /// <summary>
        /// Signature shared by every cell exporter: it takes the statistics and one position
        /// expression and returns the formatted cell text.
        /// </summary>
        delegate string ExportDelegate(IStatistics statistics, Expression position);

        string ExportAHCount(IStatistics statistics, Expression position)
        {
            // Apnea and hypopnea are combined with Expression's | operator and looked up as a
            // single marker.
            return ExportCount(statistics, position, Types.Apnea | Types.Hypopnea);
        }
        string ExportApneaCount(IStatistics statistics, Expression position)
        {
            return ExportCount(statistics, position, Types.Apnea);
        }
        string ExportHypopneaCount(IStatistics statistics, Expression position)
        {
            return ExportCount(statistics, position, Types.Hypopnea);
        }
        string ExportDesatCount(IStatistics statistics, Expression position)
        {
            return ExportCount(statistics, position, FullTypes.OxygenSaturation.Drop);
        }

        string ExportCount(IStatistics statistics, Expression position, Expression marker)
        {
            // Looks up the statistics for the position, then the entry for the marker, and formats
            // how many periods it holds.
            return ReportFormat.Count(statistics[position].Markers[(marker)].Periods.Count);
        }

        string ExportAHIndex(IStatistics statistics, Expression position)
        {
            return ExportIndex(statistics, position, Types.Apnea | Types.Hypopnea);
        }
        string ExportApneaIndex(IStatistics statistics, Expression position)
        {
            return ExportIndex(statistics, position, Types.Apnea);
        }
        string ExportHypopneaIndex(IStatistics statistics, Expression position)
        {
            return ExportIndex(statistics, position, Types.Hypopnea);
        }
        string ExportDesatIndex(IStatistics statistics, Expression position)
        {
            return ExportIndex(statistics, position, FullTypes.OxygenSaturation.Drop);
        }

        string ExportIndex(IStatistics statistics, Expression position, Expression marker)
        {
            // Formats the periods' CountPerHour through ReportFormat.Index, with false as its
            // second argument.
            return ReportFormat.Index(statistics[position].Markers[(marker)].Periods.CountPerHour, false);
        }

        string ExportLongestApneaDuration(IStatistics statistics, Expression position)
        {
            return ExportLongestDuration(statistics, position, Types.Apnea);
        }
        string ExportLongestHypopneaDuration(IStatistics statistics, Expression position)
        {
            return ExportLongestDuration(statistics, position, Types.Hypopnea);
        }
        string ExportLongestDesatDuration(IStatistics statistics, Expression position)
        {
            return ExportLongestDuration(statistics, position, FullTypes.OxygenSaturation.Drop);
        }

        string ExportLongestDuration(IStatistics statistics, Expression position, Expression marker)
        {
            // The longest period of the marker within this position is formatted in seconds, with
            // true as the second argument to DurationSeconds.
            return ReportFormat.DurationSeconds(statistics[position].Markers[(marker)].Periods.LongestDuration, true);
        }

        string ExportAverageApneaDuration(IStatistics statistics, Expression position)
        {
            return ExportAverageDuration(statistics, position, Types.Apnea);
        }
        string ExportAverageHypopneaDuration(IStatistics statistics, Expression position)
        {
            return ExportAverageDuration(statistics, position, Types.Hypopnea);
        }
        string ExportAverageDesatDuration(IStatistics statistics, Expression position)
        {
            return ExportAverageDuration(statistics, position, FullTypes.OxygenSaturation.Drop);
        }

        string ExportAverageDuration(IStatistics statistics, Expression position, Expression marker)
        {
            // Same lookup as ExportLongestDuration, but it formats the mean period length instead
            // of the maximum.
            return ReportFormat.DurationSeconds(statistics[position].Markers[(marker)].Periods.AverageDuration, true);
        }
    }
}
