/*
 * Replaces a named chart frame in a TX Text Control document with a text table of per-marker
 * statistics. ReplaceChart reads the settings stored as JSON in the third semicolon-separated
 * field of the frame name, fills the shared _markerTypes list through LoadMarkerTypes, then builds
 * a DataTable with GetMarkersAsDataTable and copies it into a newly inserted document table.
 * GetMarkersAsDataTable filters through IsValidType against _markerTypes, so LoadMarkerTypes must
 * run first on each replacement. OpenEditDialog edits the same JSON settings and writes them back
 * into the frame name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using TXTextControl.DataVisualization;
using TXTextControl;
using System.Windows.Forms;
using BraneRix.UI.Windows;


namespace BraneRix.TXReportingSheets
{
    class MarkerTableChart : TXChart
    {
        public override void ReplaceChart(IWorkspace workspace, TXCharts charts, string frameName, ServerTextControl serverControl)
        {
            float spacingFactor = 20f;
            // The frame is looked up before removal so its name, which carries the settings, can
            // still be read from this reference afterwards.
            TXTextControl.DataVisualization.ChartFrame oldFrame = serverControl.Charts.GetItem(frameName);
            float width, height;
            width = (oldFrame.Size.Width / spacingFactor);
            height = (oldFrame.Size.Height / spacingFactor);
            width = width + 1;
            height = height + 1;
            serverControl.Charts.Remove(oldFrame);
            // The name must have at least three semicolon-separated fields, otherwise indexing
            // key[2] throws.
            string[] key = oldFrame.Name.Split(';');
            MarkerTableData data = MarkerTableData.FromJson(key[2]);
            var selectedPeriodKey = workspace.Periods.Active;

            LoadMarkerTypes(workspace, data);

            DataTable table = GetMarkersAsDataTable(workspace);
            serverControl.Selection.FontName = "Tahoma";
            serverControl.Selection.FontSize = 160;
            // Starting at 100, the first id with no existing table is used; if tables 100 and 101
            // exist, the new table gets 102.
            int tableId = 100;
            while (serverControl.Tables.GetItem(tableId) != null)
            {
                tableId++;
            }
            // One extra row is for the header. One column fewer than the DataTable because its
            // column 0, "Type", is kept only for sorting and is not shown.
            serverControl.Tables.Add(table.Rows.Count + 1, table.Columns.Count - 1 , tableId);
            // Fetches the table just inserted through the free id given to Tables.Add.
            Table txtable = serverControl.Tables.GetItem(tableId);
            txtable.Cells.GetItem(1, 1).Text = Strings.Marker;
            txtable.Cells.GetItem(1, 2).Text = Strings.Location;
            txtable.Cells.GetItem(1, 3).Text = Strings.Count;
            txtable.Cells.GetItem(1, 4).Text = Strings.Index;
            txtable.Cells.GetItem(1, 5).Text = BraneRix.ComponentModel.ReportFormat.CreateLabelWithUnit(Strings.Duration, Strings.Unit_Minute);
            txtable.Cells.GetItem(1, 6).Text = BraneRix.ComponentModel.ReportFormat.CreateLabelWithUnit(Strings.Report_PercentOfTIB, Strings.Unit_Percent);
            txtable.Cells.GetItem(1, 7).Text = BraneRix.ComponentModel.ReportFormat.CreateLabelWithUnit(Strings.Average, Strings.Unit_Second);
            txtable.Cells.GetItem(1, 8).Text = BraneRix.ComponentModel.ReportFormat.CreateLabelWithUnit(Strings.Shortest, Strings.Unit_Second);
            txtable.Cells.GetItem(1, 9).Text = BraneRix.ComponentModel.ReportFormat.CreateLabelWithUnit(Strings.Longest, Strings.Unit_Second);
            txtable.Rows.GetItem(1).IsHeader = true;
            // Document cells are 1-based, so column c reads DataTable column c, which skips "Type"
            // at index 0, and document row 2 maps to DataTable row 0.
            foreach (TableCell cell in txtable.Cells)
            {
                if(cell.Row>1)
                { 
                    cell.CellFormat.VerticalAlignment = VerticalAlignment.Center;
                    cell.Text = table.Rows[cell.Row - 2][cell.Column].ToString();
                }

            }
        }

        /// <summary>
        /// Rebuilds _markerTypes, either from a named event group or from the marker types present
        /// in the active scoring. If a group name is given but no such group exists, the list is
        /// left empty and the table will have no rows.
        /// </summary>
        private void LoadMarkerTypes(IWorkspace workspace, MarkerTableData data)
        {
            _markerTypes.Clear();
            string group = data.MarkerGroup;
            if (!string.IsNullOrEmpty(group))
            {
                var eventGroup = workspace.Application.Events.Groups[group];
                if (eventGroup != null)
                {
                    foreach (IEventType type in eventGroup.Types)
                    {
                        _markerTypes.Add(type);
                    }
                    return; // done
                }
            }
            else
            {
                // load from query
                if (workspace.Recording == null)
                {
                    return;
                }
                var keys = workspace.Recording.Scorings.Active.MarkerKeys;
                // Keying by MarkerType removes duplicate types and returns them in the order
                // MarkerType sorts by.
                SortedList<MarkerType, IEventType> sortedOnType = new SortedList<MarkerType, IEventType>();
                foreach (MarkerKey key in keys)
                {
                    // A type rejected below is never added, so it is tested again for each further
                    // key of that type; accepted types are tested once.
                    if (!sortedOnType.ContainsKey(key.Type))
                    {
                        IEventType mt = workspace.Application.Events.Types[key.Type];
                        // Period types are never listed; OnlyShowAllowed further limits the rest
                        // to types marked ShowInOverviewList.
                        if (!mt.IsPeriod)
                        {
                            if (data.OnlyShowAllowed)
                            {
                                if (mt.Properties.ShowInOverviewList)
                                {
                                    sortedOnType.Add(key.Type, mt);
                                }
                            }
                            else
                            {
                                sortedOnType.Add(key.Type, mt);
                            }
                        }
                    }
                }
                _markerTypes.AddRange(sortedOnType.Values);
            }
        }

        public override string Label
        {
            get { return Strings.EventTable; }
        }

        public override string Category
        {
            get { return Strings.Charts; }
        }

       

        /// <summary>
        /// True because OpenEditDialog offers the settings editor for this table.
        /// </summary>
        public override bool HasSettings
        {
            get
            {
                return true;
            }
        }

        public override string Id
        {
            get
            {
                return "MarkerTable";
            }
        }

        /// <summary>
        /// Types allowed into the table; cleared and refilled by LoadMarkerTypes on every
        /// ReplaceChart call and read by IsValidType.
        /// </summary>
        List<IEventType> _markerTypes = new List<IEventType>();

        /// <summary>
        /// Builds one row per marker key (type and location pair) of the active scoring whose type
        /// passes IsValidType. Without a recording the table has only its columns and no rows.
        /// </summary>
        private DataTable GetMarkersAsDataTable(IWorkspace workspace)
        {
            DataTable markerTable = new DataTable("Table");
            markerTable.Columns.Add("Type");
            markerTable.Columns.Add("Marker");
            markerTable.Columns.Add("Location");
            markerTable.Columns.Add("Count");
            markerTable.Columns.Add("Index");
            markerTable.Columns.Add("Duration.Total");
            markerTable.Columns.Add("Duration.PercentOfTIB");
            markerTable.Columns.Add("Duration.Average");
            markerTable.Columns.Add("Duration.Shortest");
            markerTable.Columns.Add("Duration.Longest");
            if (workspace.Recording != null)
            {
                foreach (MarkerKey key in workspace.Recording.Scorings.Active.MarkerKeys)
                {
                    if (!IsValidType(key.Type))
                    {
                        continue;
                    }
                    IEventType eventType = workspace.Application.Events.Types[key.Type];
                    bool scoringEvent = eventType.IsScoring;
                    string location = key.Location.ToString();
                    // The location falls back to its plain text form when the recording has no
                    // signal for it.
                    ISignal signal = workspace.Recording.Signals[key.Location];
                    if (signal != null)
                    {
                        location = signal.Label;
                    }
                    DataRow row = markerTable.NewRow();
                    row["Type"] = key.Type;
                    row["Marker"] = eventType.Properties.Label;
                    row["Location"] = location;
                    var period = workspace.Statistics.Active.InAnalysis;
                    // Scoring events are measured over the in-analysis statistics, all other
                    // events over the in-bed statistics.
                    var stats = GetAnalysisStatistics(scoringEvent, workspace);
                    // The query combines type and location so the statistics cover just this key's
                    // markers.
                    Expression query = key.Type & key.Location;
                    row["Count"] = BraneRix.ComponentModel.ReportFormat.Count(stats.Markers[query].Periods.Count);
                    row["Index"] = (BraneRix.ComponentModel.ReportFormat.Index(stats.Markers[query].Periods.CountPerHour, false));
                    row["Duration.Total"] = BraneRix.ComponentModel.ReportFormat.DurationMinutes(stats.Markers[query].Periods.TotalDuration);
                    // The marker's total duration is taken as a percentage of the total period
                    // duration of whichever statistics were chosen above.
                    row["Duration.PercentOfTIB"] = BraneRix.ComponentModel.ReportFormat.PercentageOf(stats.Markers[query].Periods.TotalDuration, stats.Periods.TotalDuration, true);
                    row["Duration.Average"] = BraneRix.ComponentModel.ReportFormat.DurationSeconds(stats.Markers[query].Periods.AverageDuration);
                    row["Duration.Shortest"] = BraneRix.ComponentModel.ReportFormat.DurationSeconds(stats.Markers[query].Periods.ShortestDuration);
                    row["Duration.Longest"] = BraneRix.ComponentModel.ReportFormat.DurationSeconds(stats.Markers[query].Periods.LongestDuration);
                    markerTable.Rows.Add(row);
                }

                // DataView.ToTable returns a new table with the rows in "Type" order, which
                // replaces the unsorted one.
                markerTable = new DataView(markerTable){Sort = "Type" }.ToTable();

            }
            return markerTable;
        }

        private  IStatistics GetAnalysisStatistics(bool scoring,IWorkspace workspace)
        {
            if (scoring)
            {
                return workspace.Statistics.Active.InAnalysis;
            }
            else
            {
                return workspace.Statistics.Active.InBed;
            }
        }

        /// <summary>
        /// Linear search through _markerTypes using IsTheSameTypeAs; with an empty list every type
        /// is rejected.
        /// </summary>
        private bool IsValidType(MarkerType markerType)
        {

            var found = _markerTypes.Find(new Predicate<IEventType>(t1 => markerType.IsTheSameTypeAs(t1.Type)));
            return found != null;
        }
        public override void UpdateEditor(System.Windows.Forms.Panel panel, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
            
        }

        /// <summary>
        /// Reads the settings from the frame name in the same way as ReplaceChart, so the same
        /// three-field rule applies.
        /// </summary>
        public override void OpenEditDialog(TextControl control, TXTextControl.DataVisualization.ChartFrame frame, IWorkspace workspace)
        {
            string[] key = frame.Name.Split(';');
            MarkerTableData data = MarkerTableData.FromJson(key[2]);
            using (var editor = new MarkersTableEditor(data, workspace))
            {
                editor.StartPosition = FormStartPosition.CenterScreen;
                // Only on OK are the editor's changes applied and the frame name rebuilt from the
                // data; on cancel the frame keeps its old name and settings.
                if (editor.ShowDialog(control) == DialogResult.OK)
                {
                    editor.Apply();
                    frame.Name = CalculateName(data);
                }
            }
        }

        /// <summary>
        /// Supplies default settings for a new table, stored as JSON in the same way as those read
        /// back by ReplaceChart and OpenEditDialog.
        /// </summary>
        public override IJsonCreator CreateEmptyData()
        {
            return new MarkerTableData();
        }
    }
}
