/*
 * Builds the PAP statistics table in two passes. UpdateFieldWithValue replaces the report field
 * with an empty, fixed text frame, whose name carries a numeric id and the field's Definition
 * after a '#'. PopulatePapField later reads that definition back as chart JSON and chooses
 * sequence or summary statistics. It sizes one table for every non-empty therapy group and fills
 * the groups in a fixed order, each with a merged heading row, a sub-header row and one row per
 * period. Each Populate*Table method returns the next free row, and FormatTable then styles the
 * rows and shrinks the frame to fit its text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using BraneRix.Statistics;
using BraneRix.Statistics.PAP;
using BraneRix.TXReportingSheets.Charts;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    internal class PapField : LorvitorField
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(PapField));
        /// <summary>
        /// This static counter supplies frame IDs and is shared by every PapField. It is not
        /// guarded, so concurrent updates could hand out the same ID.
        /// </summary>
        private static int _fieldId;
        private const int ParameterStartColumn = 4;
        /// <summary>
        /// Set at the start of every PopulatePapField call and read by PopulateSummaryTable and
        /// PopulateSequenceTable. It must be assigned before any rows are written.
        /// </summary>
        private static Func<double, string> PressureFormat;

        /// <summary>
        /// Pairs a resolved application parameter with the column label chosen in the chart data.
        /// The label is used in the sub-header row and the parameter's value in the data rows.
        /// </summary>
        private class ParameterWithLabel
        {
            public ParameterWithLabel(IParameter parameter, string label)
            {
                Parameter = parameter;
                Label = label;
            }

            public IParameter Parameter { get; private set; }

            public string Label { get; private set;}
        }

        public PapField(ApplicationField field) : base(field)
        {
        }

        #region IField implementation

        /// <summary>
        /// Insert a frame and remove the argument field
        /// </summary>
        /// <param name="server"></param>
        public override void UpdateFieldWithValue(ServerTextControl server, IWorkspace workspace, bool useInvariantCulture)
        {
            server.Selection.Start = CoreField.Start;
            // Insert a text frame. We use the Page width setting for the text frame to ensure that 
            // the table is not too wide
            int frameId = ++_fieldId;
            // The counter wraps back to 1 shortly before int.MaxValue, so the increment can never
            // overflow.
            if (_fieldId >= int.MaxValue - 10)
            {
                _fieldId = 1;
            }

            // The frame width is the first page's width minus the left and right margins, which
            // are scaled by 14.4 first. The fixed height of 2700 is replaced when the table is
            // formatted.
            var pap = new TextFrame(new Size((int)((server.GetPages().GetItem().Bounds.Width - ((server.PageMargins.Left + server.PageMargins.Right)*14.4))), 2700)) { Moveable = false, Sizeable = false, ID = frameId, BorderWidth = 0 };
            // PopulatePapField parses this name, so its "PAPFRAME:id#definition" shape must be
            // kept.
            pap.Name = "PAPFRAME:" + frameId + "#" + Definition; // The name we use to store the report component identifier in
            // If one would want to move it (the text frame), it needs an explicit paragraph break at the end.
            server.TextFrames.Add(pap, new Point(0, 0), -1, TextFrameInsertionMode.AboveTheText);
            // The frame is looked up by the ID just assigned and activated, and the original field
            // is then removed from the document.
            server.TextFrames.GetItem(frameId).Activate();
            server.TextFields.Remove(CoreField);
        }

        #endregion 
        // Populate the pre-allocated text frame with the field data.
        public static void PopulatePapField(ServerTextControl server, IWorkspace workspace, TextFrame frame)
        {
            if (frame == null)
            {
                return;
            }

            // The field ID is always after the first # (or last : if no # present)
            int idx = frame.Name.IndexOf("#", StringComparison.Ordinal);
            // An index of 0 or -1 means no usable '#', so the first ':' is used instead. If
            // neither character is present, idx stays -1 and the whole name is taken as data.
            if (idx <= 0) // If the report is from V<SW 6.8.8
            {
                idx = frame.Name.IndexOf(":", StringComparison.Ordinal);
            }

            // Takes everything after the separator. For example, "PAPFRAME:7#{...}" has '#' at 10,
            // so the data starts at index 11.
            string data = frame.Name.Substring(idx + 1, frame.Name.Length - idx - 1);

            frame.InsertionMode = TextFrameInsertionMode.AsCharacter;

            // Existing tables are cleared so repeated population does not stack several tables in
            // the frame.
            frame.Tables.Clear();

            var chartData = ChartDataBase<PapEditorFormData>.FromJson(data);

            // Statistics are restricted to the recording period, to analysis time and to periods
            // where signals are valid. The result is then combined with the workspace's active
            // periods through AndWith.
            var validPeriods = workspace.Statistics.In(workspace.Recording.GetPeriod()).InAnalysis.WhereSignalsAreValid().Periods.Content;
            validPeriods.AndWith(workspace.Periods.Active);

            var papStatistics = new PapStatistics(workspace.Recording, (name) => workspace.Application.SignalTypes.Groups.Find(name), validPeriods);

            // Manual PAP data is formatted with ReportFormat.Value, and other data with
            // ReportFormat.Value0.
            PressureFormat = papStatistics.IsManual ? (Func<double, string>) ReportFormat.Value : ReportFormat.Value0;

            // Missing or unparsable chart data falls back to a sequence chart with no parameter
            // columns.
            bool isSequenceChart = chartData == null || chartData.Type == PapEditorFormData.ChartType.SequenceChart;

            int tableIndex = GetTableIndex(server);

            var parameters = ParametersFrom(workspace, chartData);

            var cPapCount = isSequenceChart ? papStatistics.CPapSequence.Length : papStatistics.CPapSummary.Length;
            var bPapCount = isSequenceChart ? papStatistics.BPapSequence.Length : papStatistics.BPapSummary.Length;
            var asvCount = isSequenceChart ? papStatistics.ASVSequence.Length : papStatistics.ASVSummary.Length;
            var asvAutoCount = isSequenceChart ? papStatistics.ASVAutoSequence.Length : papStatistics.ASVAutoSummary.Length;
            var autoSetCount = isSequenceChart ? papStatistics.AutoSetSequence.Length : papStatistics.AutoSetSummary.Length;
            var customCount = isSequenceChart ? papStatistics.CustomPapSequence.Length : papStatistics.CustomPapSummary.Length;
            if ((cPapCount + bPapCount + asvCount + asvAutoCount + autoSetCount + customCount) == 0)
            {
                // If every group is empty, the frame is left with no table.
                return;
            }

            // Each non-empty group needs its period rows plus two extra rows, for the heading and
            // the sub-headers; Math.Sign adds those two only when the count is positive. For
            // example, 3 CPAP periods and no others give 3 + 2 = 5 rows.
            int rowCounter = cPapCount + (2*Math.Sign(cPapCount)) +
                bPapCount + (2 * Math.Sign(bPapCount)) +
                asvCount + (2 * Math.Sign(asvCount)) +
                asvAutoCount + (2 * Math.Sign(asvAutoCount)) +
                autoSetCount + (2 * Math.Sign(autoSetCount)) +
                customCount + (2 * Math.Sign(customCount));

            // columns
            // pressure if there is data
            // oxygen if there is data
            // duration
            // parameters
            int columnCounter = (papStatistics.HasPressure ? 1 : 0) +
                (papStatistics.HasOxygen ? 1 : 0) +
                1 + parameters.Length;

            frame.Tables.Add(rowCounter, columnCounter, tableIndex);
            Table pap = frame.Tables.GetItem(tableIndex);
            int rowPosition = 1;
            // The groups are filled in this order, and each call receives the row after the
            // previous group's last row. The order and conditions must match the rowCounter sum,
            // or rows would be missing or left blank.
            if (cPapCount > 0)
            {
                rowPosition = PopulateCpapTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }
            if (bPapCount > 0)
            {
                rowPosition = PopulateBpapTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }
            if (asvCount > 0)
            {
                rowPosition = PopulateASVTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }
            if (asvAutoCount > 0)
            {
                rowPosition = PopulateASVAutoTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }
            if (autoSetCount > 0)
            {
                rowPosition = PopulateAutoSetTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }
            if (customCount > 0)
            {
                rowPosition = PopulateCustomTable(pap, parameters, workspace, papStatistics, isSequenceChart, rowPosition);
            }

            // Formatting runs after all text is in place, because it styles rows by their first
            // cell's text and sizes the frame from the laid-out lines.
            FormatTable(frame, pap);
        }

        private static void FormatTable(TextFrame frame, Table table)
        {
            var smaller = new TableCellFormat()
            {
                BottomBorderWidth = 0,
                LeftBorderWidth = 0,
                RightBorderWidth = 0,
                LeftTextDistance = 0,
                RightTextDistance = 80,
                BottomTextDistance = 0,
                TopTextDistance = 20,
            };
            var bigger = new TableCellFormat()
            {
                BottomBorderWidth = 14,
                BottomBorderColor = Colors.LorvitorBlue.Primary,
                TopTextDistance = 100,
                TopBorderWidth = 0,
                LeftBorderWidth = 0,
                RightBorderWidth = 0,
                BottomTextDistance = 20,
            };

            var minHeight = frame.Lines.Count*20*24; // approximate a base for the height in twips
            var size = frame.Size;
            frame.Size = new Size(size.Width, minHeight);
            // Formatting
            for (var r = 1; r <= table.Rows.Count; r++)
            {
                // Heading rows are recognized by the suffix that the Populate*Table methods append
                // to their titles. Changing those titles would change which rows get the heading
                // style.
                var title = table.Cells.GetItem(r, 1).Text;
                var row = table.Rows.GetItem(r);
                row.Select();
                if (title.EndsWith(Strings.PAPTableTypeSequence) || title.EndsWith(Strings.PAPTableTypeSummary))
                {
                    // Heading rows use 12 pt text (TX font sizes are in twips, 20 per point) and
                    // get a blue bottom border from the bigger format.
                    frame.Selection.FontName = "Tahoma";
                    frame.Selection.FontSize = 12 * 20;
                    frame.Selection.Bold = false;
                    frame.Selection.ForeColor = Colors.Black.SixtyPercent;
                    row.CellFormat = bigger;
                }
                else
                {
                    // The sign flips for each cell, and only positive values get the highlight
                    // colour. Column 1 is white, column 2 is tinted, column 3 is white, and so on.
                    var highlight = -1;  // Start at -1 to start the highlight in table
                    Color highlightColor = Color.FromArgb(242, 248, 252);

                    for (var c = 1; c <= table.Columns.Count; c++)
                    {
                        var cell = table.Cells.GetItem(r, c);
                        cell.Select();
                        cell.CellFormat.BackColor = (highlight > 0) ? highlightColor : Color.White;
                        highlight = -highlight;
                    }
                    // Sub-header and data rows are reselected as a whole, centered, and set to 8
                    // pt.
                    row.Select();
                    frame.Selection.ParagraphFormat.Alignment = HorizontalAlignment.Center;
                    frame.Selection.FontName = "Tahoma";
                    frame.Selection.FontSize = 8 * 20;
                    frame.Selection.Bold = false;
                    frame.Selection.ForeColor = Colors.Black.Text;
                    // Collapses the selection so that the formatting just applied is not carried
                    // into later edits.
                    frame.Selection.Length = 0;
                    row.CellFormat = smaller;
                }
            }

            // set the frame height
            int top = int.MaxValue, btm = int.MinValue;
            foreach (Line line in frame.Lines)
            {
                var bounds = line.TextBounds;
                if (bounds.Top < top)
                {
                    top = bounds.Top;
                }
                if (bounds.Bottom > btm)
                {
                    btm = bounds.Bottom;
                }
            }

            // Adds 240 twips (12 pt) below the text span.
            frame.Size = new Size(frame.Size.Width, (btm - top + 12 * 20));
        }

        /// <summary>
        /// Resolves each chart item's Definition to an application parameter. Unknown definitions
        /// are skipped, so the result can be shorter than data.Items. Null data gives an empty
        /// array.
        /// </summary>
        private static ParameterWithLabel[] ParametersFrom(IWorkspace workspace, PapEditorFormData data)
        {
            if (data == null)
            {
                return new ParameterWithLabel[0];
            }

            var list = new List<ParameterWithLabel>();
            foreach (var item in data.Items)
            {
                var parameter = workspace.Application.Parameters.Get(item.Definition);
                if (parameter != null)
                    list.Add(new ParameterWithLabel(parameter, item.Label));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Gets the next free table index.
        /// Start looking at 1944 for now, since that seems to be the beginning.
        /// since editing of tables removes them.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private static int GetTableIndex(IFormattedText control)
        {
            int i = 1944;
            // If the control has no Tables collection, no probe is made and the starting index is
            // returned.
            var table = control.Tables?.GetItem(i);
            while (table != null)
            {
                ++i;
                table = control.Tables.GetItem(i);
            }
            return i;
        }

        /// <summary>
        /// Writes the CPAP heading, the sub-header row and then the period rows. It returns the row
        /// after the last one written. The other Populate*Table methods differ only in their
        /// titles, pressure headings and statistics arrays.
        /// </summary>
        private static int PopulateCpapTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition = 1)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;
            string title = "CPAP " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            // The title ends with the sequence or summary string that FormatTable uses to detect
            // heading rows.
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var headings = new List<string>();
            if (hasPressure)
            {
                headings.Add(Strings.Label_Pressure);
            }
            if (hasOxygen)
            {
                headings.Add(Strings.Label_Oxygen);
            }
            headings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, headings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.CPapSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.CPapSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        private static int PopulateBpapTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition = 1)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;
            
            string title = "BPAP " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var headings = new List<string>();
            if (hasPressure)
            {
                // For BPAP, the pressure column is labelled with both IPAP and EPAP.
                headings.Add(Strings.IPAP + " / " + Strings.EPAP);
            }
            if (hasOxygen)
            {
                headings.Add(Strings.Label_Oxygen);
            }
            headings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, headings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.BPapSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.BPapSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        private static int PopulateAutoSetTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition = 1)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;
          
            string title = "AutoSet " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var headings = new List<string>();
            if (hasPressure)
            {
                // For AutoSet, the pressure column is labelled with the maximum and minimum APAP.
                headings.Add(Strings.MaxAPAP + " / " + Strings.MinAPAP);
            }
            if (hasOxygen)
            {
                headings.Add(Strings.Label_Oxygen);
            }
            headings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, headings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.AutoSetSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.AutoSetSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        private static int PopulateASVTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition = 1)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;
            
            string title = "ASV " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var headings = new List<string>();
            if (hasPressure)
            {
                // For ASV, the pressure column is labelled with EPAP and the max/min pressure
                // support.
                headings.Add(Strings.EPAP + " - " + Strings.MaxMinPS);
            }
            if (hasOxygen)
            {
                headings.Add(Strings.Label_Oxygen);
            }
            headings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, headings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.ASVSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.ASVSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        private static int PopulateASVAutoTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition = 1)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;

            string title = "ASV Auto " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var headings = new List<string>();
            if (hasPressure)
            {
                // For ASV Auto, the pressure column is labelled with the max/min EPAP and the
                // max/min pressure support.
                headings.Add(Strings.MaxMinEPAP + " - " + Strings.MaxMinPS);
            }
            if (hasOxygen)
            {
                headings.Add(Strings.Label_Oxygen);
            }
            headings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, headings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.ASVAutoSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.ASVAutoSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        /// <summary>
        /// Unlike the other group writers, this one has no default for rowPosition and must always
        /// be given the current row.
        /// </summary>
        private static int PopulateCustomTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, PapStatistics papPeriods, bool isSequenceChart, int rowPosition)
        {
            bool hasOxygen = papPeriods.HasOxygen;
            bool hasPressure = papPeriods.HasPressure;
            
            string title = Strings.Titration + " " + (isSequenceChart ? Strings.PAPTableTypeSequence : Strings.PAPTableTypeSummary);
            SetHeading(table, rowPosition, title);
            rowPosition++;
            // Headings
            var subHeadings = new List<string>();
            if (hasPressure)
            {
                // For custom titration, the pressure column gets the generic Setting label.
                subHeadings.Add(Strings.Setting);
            }
            if (hasOxygen)
            {
                subHeadings.Add(Strings.Label_Oxygen);
            }
            subHeadings.Add(Strings.DurationM);
            SetSubHeaders(table, rowPosition, subHeadings, parameters);
            rowPosition++;
            rowPosition = isSequenceChart ? PopulateSequenceTable(table, parameters, workspace, papPeriods.CustomPapSequence, hasPressure, hasOxygen, rowPosition) : PopulateSummaryTable(table, parameters, workspace, papPeriods.CustomPapSummary, hasPressure, hasOxygen, rowPosition);
            return rowPosition;
        }

        /// <summary>
        /// Writes one row per grouped summary entry, starting at rowPosition, and returns the next
        /// free row. Duration and parameter values come from the entry's combined Periods.
        /// </summary>
        private static int PopulateSummaryTable<T>(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, IEnumerable<PapPeriods<T>> summary, bool hasPressure, bool hasOxygen, int rowPosition = 1) where T: PapPeriod
        {
            foreach (var period in summary)
            {
                int colPosition = 1;
                // Column 1 receives the pressure text only when the table has a pressure column.
                // Otherwise it is filled by oxygen or duration.
                var cell = table.Cells.GetItem(rowPosition, colPosition);
                if (hasPressure)
                {
                    // A period without pressure leaves the cell empty, so the columns stay
                    // aligned.
                    var pressure = period.HasPressure ? period.ToFormattedValues(PressureFormat) : string.Empty;
                    cell.Text = pressure;
                    colPosition++;
                }
                if (hasOxygen)
                {
                    colPosition = AddOtherTitrationVariables(table, rowPosition, colPosition, period.Oxygen);
                }
                cell = table.Cells.GetItem(rowPosition, colPosition);
                cell.Text = ReportFormat.DurationMinutes(period.Periods.Duration);
                colPosition++;
                // Parameter values are evaluated only over this entry's periods.
                var interpreter = workspace.StatsInterpreterIn(period.Periods);
                PopulateParameterCells(parameters, table, rowPosition, colPosition, interpreter);
                rowPosition++;
            }
            return rowPosition;
        }

        /// <summary>
        /// Writes one row per period in sequence order, in the same column layout as
        /// PopulateSummaryTable. Duration and parameters come from the single Period.
        /// </summary>
        private static int PopulateSequenceTable(Table table, ParameterWithLabel[] parameters, IWorkspace workspace, IEnumerable<PapPeriod> sequence, bool hasPressure, bool hasOxygen, int rowPosition = 1)
        {
            foreach (var period in sequence)
            {
                int colPosition = 1;
                var cell = table.Cells.GetItem(rowPosition, colPosition);
                if (hasPressure)
                {
                    var pressure = period.HasPressure ? period.ToFormattedValues(PressureFormat) : string.Empty;
                    cell.Text = pressure;
                    colPosition++;
                }
                if (hasOxygen)
                {
                    colPosition = AddOtherTitrationVariables(table, rowPosition, colPosition, period.Oxygen);
                }
                // Duration
                cell = table.Cells.GetItem(rowPosition, colPosition);
                cell.Text = ReportFormat.DurationMinutes(period.Period.Duration);
                colPosition++;
                // Parameters
                var interpreter = workspace.StatsInterpreterIn(period.Period);
                PopulateParameterCells(parameters, table, rowPosition, colPosition, interpreter);
                rowPosition++;
            }
            return rowPosition;
        }

        /// <summary>
        /// Writes one cell per value passed, starting at colPosition. Null values become empty
        /// cells, and the next free column is returned.
        /// </summary>
        private static int AddOtherTitrationVariables(Table table, int rowPosition, int colPosition, params float?[] variables)
        {
            foreach (var variable in variables)
            {
                table.Cells.GetItem(rowPosition, colPosition).Text = variable.HasValue ? ReportFormat.Value(variable.Value) : string.Empty;
                colPosition++;
            }
            return colPosition;
        }

        /// <summary>
        /// The fixed headings fill columns 1 to n, and the parameter labels follow from column n+1
        /// in array order.
        /// </summary>
        private static void SetSubHeaders(Table table, int row, List<string> headings, ParameterWithLabel[] parameters)
        {
            for (int i = 0; i < headings.Count; i++)
            {
                table.Cells.GetItem(row, i + 1).Text = headings[i];
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                table.Cells.GetItem(row, i + headings.Count + 1).Text = parameters[i].Label;
            }
        }

        /// <summary>
        /// Writes one value per parameter, starting at colStartPosition, in the same order as the
        /// labels from SetSubHeaders.
        /// </summary>
        private static void PopulateParameterCells(ParameterWithLabel[] parameters, Table table, int rowPosition, int colStartPosition, IInterpreter interpreter)
        {
            // column count should always be correct otherwise to string will fail horribly
            int colCounter = colStartPosition;
            foreach (IParameter parameter in parameters.Select(paraWithLabel => paraWithLabel.Parameter))
            {
                table.Cells.GetItem(rowPosition, colCounter).Text = ApplicationParameterTranslator.GetValueAsString(parameter, interpreter);
                colCounter++;
            }
        }

        private static void SetHeading(Table table, int iRow, string label)
        {
            // Selects the whole row and merges it, so the heading spans all columns. If merging is
            // not possible, the label goes only into column 1.
            table.Select(iRow, 1, iRow, table.Columns.Count);
            if (table.CanMergeCells)
            {
                table.MergeCells();
            }
            table.Cells.GetItem(iRow, 1).Text = label;
        }

        #region Not Implemented
        public override void GenerateValueAsync(IWorkspace workspace)
        {
            // Not Implemented
        }
        #endregion
    }
}
