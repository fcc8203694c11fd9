/*
 * Builds the position table: one row for each body position, for movement activity and for
 * invalid-signal time. Each row gives the total minutes and the percentage for its marker, under
 * "Min" and percent headers. Rows use the active in-analysis statistics as they are, without
 * narrowing them to the Sleep period as the other tables do.
 */
using System.Text;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using static Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.GDTInterface
{
    class GDTPositionTableElement : GDTTableElement
    {
        #region Nested
        delegate string ExportDelegate(IStatistics statistics, Expression position); 
        #endregion

        public GDTPositionTableElement() {
            Name    = "Position";
            Label   = Strings.Position;
        }
        /// <summary>
        /// Methode that export the content of the table into the GDT file.
        /// </summary>
        /// <param name="file">The GDT file where the table is exported.</param>
        /// <param name="workspace">The workspace in which the data is avaliable.</param>
        public override void ExportTable(GDTFile file, IWorkspace workspace) {
            List<string> columHeaders = new List<string>();
            List<TableLine> tableItems = new List<TableLine>();
            columHeaders.Add(Strings.Min);
            columHeaders.Add(Strings.Unit_Percent);
            tableItems.Add(new TableLine(Strings.Supine, Position.Supine));
            tableItems.Add(new TableLine(Strings.Left, Position.Left));
            tableItems.Add(new TableLine(Strings.Right, Position.Right));
            tableItems.Add(new TableLine(Strings.Prone, Position.Prone));
            tableItems.Add(new TableLine(Strings.Upright, Position.Upright));
            tableItems.Add(new TableLine(Strings.Activity, Activity.Movement));
            tableItems.Add(new TableLine(Strings.InvalidData, Signal.Invalid));

            // The label column is 30 characters wide and each of the two value columns is 10 wide.
            int itemSize = 30;
            int columSize = 10;
            StartTable(file);
            AddTableLine(file, GetTableHeader(itemSize, columSize, columHeaders));
            foreach(TableLine tableItem in tableItems) {
                // Each row's Marker expression selects which marked periods are measured.
                AddTableLine(file, GetFormatedLine(file, tableItem.Label, workspace.Statistics.Active.InAnalysis, itemSize, columSize, tableItem.Marker));
            }
            EndTable(file);
        }
        private string GetFormatedLine(GDTFile file, string valueLabel, IStatistics statistics, int offset, int size, Expression markerType) {
            IStatistics sleepStatistics = statistics;
            _ = sleepStatistics.Periods;
            // Holds the periods of the statistics where the row's marker applies. Their summed
            // duration becomes the minutes cell.
            PeriodStatistics markerStatistics = sleepStatistics[markerType].Periods;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(string.Format("{0,-" + offset.ToString() + "}", valueLabel));
            string durationCell = ReportFormat.DurationMinutes(markerStatistics.TotalDuration);
            stringBuilder.Append(string.Format("{0,-" + size.ToString() + "}", durationCell));
            // The percentage comes from the same marker filter applied to
            // sleepStatistics.AsReference(), not from markerStatistics.
            // ReportFormat.PercentageCell formats it.
            string percentageCell = ReportFormat.PercentageCell(sleepStatistics.AsReference()[markerType].Periods.DurationPercentage);
            stringBuilder.Append(string.Format("{0,-" + size.ToString() + "}", percentageCell));
            return stringBuilder.ToString();
        }

        
        /// <summary>
        /// Pairs a row label with the marker expression whose periods that row measures.
        /// </summary>
        private class TableLine
        {
            #region Publics
            public TableLine(string label, Expression marker) {
                Label   = label;
                Marker  = marker;
            }
            #endregion
            #region Properties
            public string Label {
                get;
                private set;
            }
            public Expression Marker {
                get;
                private set;
            }
            #endregion
        }
    }
}
