/*
 * Presents a grid of workspace markers, one row per marker and one column per MarkerColumn, and
 * exports it to Excel, tab-separated text or CSV. The sheet owns the column list and shares it
 * with a MarkerModel, which the MarkerGridSheetControl created in CreateUI displays. Workspace,
 * analysis and marker-service events drive rebuilds through InitializeModel, which ends in
 * EndLoad; _isLoaded and _analysisRunning gate which events may rebuild. Columns are added through
 * Add/Insert, either from the Create*Column helpers or from Create(type, properties) when a
 * template is applied. Template commands link the sheet to a template through _basedOnSheetID.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.SheetModels;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.SystemUtilities;
using Lorvitor.UI.ExportUtilities;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;

namespace BraneRix.MarkerGridSheet
{
    public class MarkerGridSheet : AppSheet, IColumnSheet, ITemplateSheet
    {
        /// <summary>
        /// Null until CreateUI runs; most handlers check it, but mc_PropertyChanged and
        /// CreateTemplateFromSheet use it directly, so those need the UI to exist.
        /// </summary>
        private MarkerGridSheetControl _control;
        /// <summary>
        /// The only store of the sheet's columns; the model receives this same list in the
        /// constructor, and Insert/Remove change it in place.
        /// </summary>
        private readonly List<MarkerColumn> _columns = new List<MarkerColumn>();
        /// <summary>
        /// Set by the progress dialog's Cancel event and polled by the export loops, which stop
        /// writing when it turns true.
        /// </summary>
        private bool _cancelExport;
        /// <summary>
        /// False from construction and from BeginLoad until EndLoad; while false, active-period
        /// changes are ignored.
        /// </summary>
        private bool _isLoaded;
        private readonly MarkerModel _model;
        /// <summary>
        /// True between AnalysisStarted and AnalysisEnded; marker and query changes don't rebuild
        /// the model while it is set.
        /// </summary>
        private bool _analysisRunning;
        /// <summary>
        /// The last non-null query that triggered a rebuild, so a repeated notification for the
        /// same query doesn't rebuild again.
        /// </summary>
        private IMarkerQuery _oldPerspective;
        /// <summary>
        /// Chosen in ShowExportDialog from the filter index and read by the text and CSV writers to
        /// pick UTF-16 or ASCII.
        /// </summary>
        private bool _unicodeExport;
        private static ILog _logger = LogManager.GetLogger(typeof(MarkerGridSheet));

        /// <summary>
        /// Guid.Empty means the sheet is not linked to a template; revert and update are then
        /// disabled or do nothing.
        /// </summary>
        private Guid _basedOnSheetID = Guid.Empty;

        // Used to debounce UI updates when a lot of markers are added or removed.
        private const int MarkerChangedDebounceDelay = 500; // milliseconds to debounce by.
        private readonly DebounceDispatcher _markerChangedDebounceDispatcher = new DebounceDispatcher();

        /// <summary>
        /// An empty name is replaced by the resource grid title. With a null workspace the model is
        /// still built but no events are subscribed.
        /// </summary>
        public MarkerGridSheet(IWorkspace workspace, string name)
            : base(workspace, name == string.Empty ? Resources.Strings.EventGrid : name)
        {
            SheetTabColor = Color.Azure;
            _isLoaded = false;

            _model = new MarkerModel(workspace, _columns);

            if (Workspace == null) return;

            // Analysis events are subscribed now if the workspace has finished loading, otherwise
            // only once LoadingFinished fires.
            Workspace.Periods.ActivePeriodChanged += Workspace_ActivePeriodChanged;

            if (Workspace.IsLoaded)
            {
                Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
                Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
            }
            else
            {
                Workspace.LoadingFinished += Workspace_LoadingFinished;
            }

            // The marker service is optional; without it the grid doesn't react to added or
            // removed markers or to query changes.
            if (Workspace.GetService(typeof(IMarkerChangedService)) is IMarkerChangedService markerChangedService)
            {
                markerChangedService.MarkerAdded += OnMarkerChanged;
                markerChangedService.MarkerRemoved += OnMarkerChanged;
                markerChangedService.ActiveQueryChanged += OnMarkerPerspectiveChanged;
            }
        }

        /// <summary>
        /// Unsubscribes itself first so the analysis handlers are attached exactly once, however
        /// often loading finishes.
        /// </summary>
        private void Workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            Workspace.LoadingFinished -= Workspace_LoadingFinished;

            Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
            Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
        }

        /// <summary>
        /// Marker and query changes are skipped while analysis runs, so the model is rebuilt here
        /// once it is over.
        /// </summary>
        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            _analysisRunning = false;
            InitializeModel();
            _control?.ResetGrid();
        }

        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            _analysisRunning = true;
        }

        public MarkerModel Model => _model;

        /// <summary>
        /// The control is told only when visibility really changes; setting the same value twice
        /// does nothing.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }
            set
            {
                if (base.IsVisible == value) return;

                base.IsVisible = value;
                _control?.OnVisibleChange();
            }
        }

        /// <summary>
        /// With a UI, the grid is emptied and the control rebuilds the model through
        /// InvokeIfRequired; without one, only the statistics are built. EndLoad runs in both cases
        /// and does nothing once the sheet is already loaded.
        /// </summary>
        internal void InitializeModel()
        {
            if (Workspace == null) return;

            if (_control != null)
            {
                _control.InvokeIfRequired((MethodInvoker)(() =>
                {
                    _control.EmptyGrid();
                    _control.InitializeModelAsync(_model);
                }
                ));
            }
            else
            {
                _model.InitializeStatistics();
            }

            EndLoad();
        }

        /// <summary>
        /// Rebuilds only for a non-null query that differs from the last one and only when no
        /// analysis is running. In every other case, including the same query arriving twice, the
        /// statistics are cleared instead. The grid is reset either way.
        /// </summary>
        private void OnMarkerPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (!(e.Current is null) && e.Current != _oldPerspective && !_analysisRunning)
            {
                _oldPerspective = e.Current;
                InitializeModel();
            }
            else
            {
                _model.ClearStatistics();
            }

            _control?.ResetGrid();
        }

        /// <summary>
        /// Ignored during analysis and before CreateUI. The work passes through the debounce
        /// dispatcher with a 500 ms delay at ApplicationIdle priority, and then clears the
        /// control's cache and rebuilds the statistics.
        /// </summary>
        private void OnMarkerChanged(object sender, MarkerEventArgs e)
        {
            if (!_analysisRunning && _control != null)
            {
                _markerChangedDebounceDispatcher.Debounce(MarkerChangedDebounceDelay, (action) =>
                {
                    _control.InvalidateCache();
                    _model.InitializeStatistics();
                },
                null,
                DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Undoes the constructor's subscriptions. The analysis handlers are removed only if the
        /// workspace is loaded, which matches when they were attached.
        /// </summary>
        public override void Closing()
        {
            Workspace.Periods.ActivePeriodChanged -= Workspace_ActivePeriodChanged;

            if (Workspace.IsLoaded)
            {
                Workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
                Workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
            }

            if (Workspace.GetService(typeof(IMarkerChangedService)) is IMarkerChangedService markerChangedService)
            {
                markerChangedService.MarkerAdded -= OnMarkerChanged;
                markerChangedService.MarkerRemoved -= OnMarkerChanged;
                markerChangedService.ActiveQueryChanged -= OnMarkerPerspectiveChanged;
            }
        }

        /// <summary>
        /// Before the first EndLoad the change is ignored; the initial load builds the model for
        /// the current period anyway.
        /// </summary>
        private void Workspace_ActivePeriodChanged(object sender, EventArgs e)
        {
            if (!_isLoaded) return;

            InitializeModel();
            _control?.ResetGrid();
        }

        /// <summary>
        /// Clears the loaded flag so the next EndLoad runs in full and raises LoadComplete again.
        /// </summary>
        public void BeginLoad()
        {
            _isLoaded = false;
            LoadStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs once per load cycle: after it sets _isLoaded, later calls return at once until
        /// BeginLoad clears the flag. The grid is reset before LoadComplete fires, and the cache is
        /// invalidated only when the sheet is visible.
        /// </summary>
        public void EndLoad()
        {
            if (_isLoaded)
            {
                return;
            }

            _control?.ResetGrid();

            _isLoaded = true;
            LoadComplete?.Invoke(this, EventArgs.Empty);

            if (IsVisible)
            {
                _control?.InvalidateCache();
            }
        }

        /// <summary>
        /// Each call makes a new control and replaces _control, so the sheet's handlers always work
        /// on the latest one.
        /// </summary>
        public override Control CreateUI()
        {
            _control = new MarkerGridSheetControl();
            _control.Initialize(Workspace, this);

            return _control;
        }

        public bool IsEmpty => false;

        /// <summary>
        /// Builds a snapshot for templates: the marker selection and extension settings, with the
        /// extension amounts as strings, plus each column's description and current width (100 when
        /// there is no UI).
        /// </summary>
        public override SheetModel GetModel()
        {
            return new MarkerGridModel(this, Model.MergeMarkers, Model.ExtendMarkers,
                    DoubleUtils.DoubleValueToString(Model.ExtendAfter), DoubleUtils.DoubleValueToString(Model.ExtendBefore),
                    Model.MarkerTypes.Select(t => t.ToString()),
                    _columns.Select(c => new ColumnInfo(c.GetDescription(), GetColumnWidth(c))));
        }

        /// <summary>
        /// Revert and Update are always added but are disabled when the sheet has no base template.
        /// </summary>
        public override void AddContextMenuItems(ToolStripItemCollection items)
        {
            items.Add(new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.CreateTemplate, null, OnCreateTemplateFromSheet));

            ToolStripMenuItem revertItem = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.RevertToTemplate, null, OnRevertToSheetTemplate);
            ToolStripMenuItem updateItem = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.UpdateTemplate, null, OnUpdateTemplate);
            if (_basedOnSheetID == Guid.Empty)
            {
                revertItem.Enabled = false;
                updateItem.Enabled = false;
            }
            items.Add(revertItem);
            items.Add(updateItem);
            items.Add(new ToolStripSeparator());
            items.Add(new ToolStripMenuItem(Resources.Strings.ExportGridData, null, OnExportGridData));
        }

        private void OnCreateTemplateFromSheet(object sender, EventArgs args)
        {
            AddTemplateFromSheet();
        }

        /// <summary>
        /// Does nothing if the stored template ID is no longer found among the application's
        /// templates.
        /// </summary>
        private void OnRevertToSheetTemplate(object sender, EventArgs args)
        {
            if (_basedOnSheetID != Guid.Empty)
            {
                ISheetTemplate p = Workspace.Application.Templates.FindTemplate(_basedOnSheetID);
                p?.Apply(this);
            }
        }

        private void OnUpdateTemplate(object sender, EventArgs args)
        {
            UpdateTemplate();
        }

        private void OnExportGridData(object sender, EventArgs args)
        {
            ShowExportDialog();
        }

        public override ISheetPlugin Plugin => new MarkerGridSheetPlugin();

        public override void Print()
        {
        }

        public override void PageSetup()
        {
        }

        /// <summary>
        /// Does nothing when there are no columns. The progress dialog gets this sheet and the
        /// chosen path. The cancel flag is reset before the dialog opens, so a cancel from an
        /// earlier export doesn't stop this one.
        /// </summary>
        public override void ShowExportDialog()
        {
            if (_columns.Count <= 0) return;

            using (var dlg = new SaveFileDialog())
            {
                dlg.CheckPathExists = true;
                dlg.AddExtension = true;
                dlg.Filter = $"{Resources.Strings.ExcelFiles} (*.xlsx)|*.xlsx|{Resources.Strings.TextFiles} (*.txt)|*.txt|{Resources.Strings.TextFiles} UNICODE (*.txt)|*.txt|{Resources.Strings.CVS} (*.csv)|*.csv|{Resources.Strings.CVS} UNICODE (*.csv)|*.csv";
                dlg.AddExtension = true;
                dlg.InitialDirectory = Workspace.Recording.Storage.Directory;
                dlg.FileName = Name;

                if (dlg.ShowDialog(_control) == DialogResult.OK)
                {
                    // FilterIndex counts from 1, so 3 and 5 are the UNICODE text and CSV entries
                    // of the filter string above.
                    if (dlg.FilterIndex == 3 || dlg.FilterIndex == 5) // UNICODE option
                    {
                        _unicodeExport = true;
                    }
                    else
                    {
                        _unicodeExport = false;
                    }

                    using (var p = new ExportProgressDialog(dlg.FileName, this))
                    {
                        _cancelExport = false;
                        p.Cancel += (c, e) => { _cancelExport = true; };

                        p.ShowDialog(_control);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the writer from the extension, ignoring case. With no extension, ".xls" is added
        /// and the Excel writer is used. Any other extension, or an empty column list, writes
        /// nothing.
        /// </summary>
        public override void Export(string path)
        {
            if (_columns.Count <= 0) return;

            var ext = System.IO.Path.GetExtension(path);
            if (string.Compare(ext, ".xlsx", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ExportExcelFile(path);
            }
            else if (string.Compare(ext, ".txt", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ExportTextFile(path);
            }
            else if (string.Compare(ext, ".csv", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ExportCSV(path);
            }
            else if (string.IsNullOrEmpty(ext))
            {
                path = System.IO.Path.ChangeExtension(path, ".xls");
                ExportExcelFile(path);
            }
        }

        /// <summary>
        /// Streams the worksheet with OpenXmlWriter: a heading row, a units row, then one row per
        /// marker. It then writes the workbook part with a single sheet, "Sheet1", which points to
        /// the worksheet through its relationship ID. On cancel, return leaves the using block,
        /// which disposes the document.
        /// </summary>
        private void ExportExcelFile(string path)
        {
            var markerCount = _model.MarkerCount;

            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                // Three attribute lists: the first is used for text and heading cells, the second
                // is the base for numeric cells, and the third is used for date cells.
                var (attributes, dataAttributes, attributes2) = Excel.CreateAttributes();

                document.AddWorkbookPart();

                DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();

                Excel.CreateWorkSheetStyles(document);

                DocumentFormat.OpenXml.OpenXmlWriter writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(worksheetPart);
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Worksheet());
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.SheetData());

                WriteHeadingRow(attributes, writer, _columns);
                WriteUnitsRow(attributes, writer, _columns);

                for (int markerItr = 0; markerItr < markerCount; ++markerItr)
                {
                    writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());

                    var cellCount = 0;
                    foreach (var column in _columns)
                    {
                        // The alignment style index goes into each numeric cell's "s" attribute
                        // next to the data attributes.
                        uint format = DetermineFormat(column);

                        object value = column.GetRawValue(markerItr);

                        if (value is double)
                        {
                            double daValue = (double)value;
                            // Signal and duration columns store raw values that need their
                            // column's scaling before export; other doubles are written unchanged.
                            if (column is MarkerSignalColumn markerColumn)
                            {
                                daValue = markerColumn.ScaleValue(daValue);
                            }
                            else if (column is MarkerDurationColumn durationColumn)
                            {
                                daValue = durationColumn.ScaleValue(daValue);
                            }
                            // A NaN after scaling produces no cell for that column in this row.
                            if (!double.IsNaN(daValue))
                            {
                                Excel.WriteCell(new List<DocumentFormat.OpenXml.OpenXmlAttribute>(dataAttributes) { new DocumentFormat.OpenXml.OpenXmlAttribute("s", null, format.ToString()) }, writer, daValue, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                            }
                        }
                        else if (value is DateTime)
                        {
                            var daTimeValue = (DateTime)value;
                            // Dates are written as OLE Automation numbers formatted with the
                            // invariant culture, so the decimal separator is a period whatever the
                            // user's locale.
                            Excel.WriteCell(attributes2, writer, daTimeValue.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                        }
                        else
                        {
                            Excel.WriteCell(attributes, writer, value);
                        }

                        if (_cancelExport) return;

                        // A row stops after 256 cells, the heading row's limit, so cells stay
                        // under their labels.
                        if (++cellCount > 255)
                            break;
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();

                // The workbook XML is written only after the worksheet is closed, because the
                // Sheet element needs the worksheet part's ID.
                writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(document.WorkbookPart);
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Workbook());
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Sheets());

                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Name = "Sheet1", SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(worksheetPart) });
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();
            }
        }

        /// <summary>
        /// Maps the column's text alignment to a cell style index: Near 1, Center 2, Far 3, and 0
        /// for other values or when the column has no MarkerTextFormat. For example, a centred
        /// column gives 2.
        /// </summary>
        private static uint DetermineFormat(MarkerColumn column)
        {
            uint format = 0;
            if (column.HasFormat(typeof(MarkerTextFormat)))
            {
                var textFormat = (MarkerTextFormat)column.GetFormat(typeof(MarkerTextFormat));
                switch (textFormat.Alignment)
                {
                    case StringAlignment.Near:
                        format = 1;
                        break;
                    case StringAlignment.Center:
                        format = 2;
                        break;
                    case StringAlignment.Far:
                        format = 3;
                        break;
                    default:
                        format = 0;
                        break;
                }
            }

            return format;
        }

        /// <summary>
        /// Writes column labels and stops after 256 cells; data rows apply the same limit so values
        /// line up under their labels.
        /// </summary>
        public static void WriteHeadingRow(List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes, DocumentFormat.OpenXml.OpenXmlWriter writer, IEnumerable<IColumn> columns)
        {
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());

            var count = 0;
            foreach (IColumn column in columns)
            {
                Excel.WriteCell(attributes, writer, column.Label);

                if (++count > 255)
                    break;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each unit in square brackets, for example "[s]" for a unit "s", with the same
        /// 256-cell limit as the heading row.
        /// </summary>
        public static void WriteUnitsRow(List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes, DocumentFormat.OpenXml.OpenXmlWriter writer, IEnumerable<IColumn> columns)
        {
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());

            var count = 0;
            foreach (IColumn column in columns)
            {
                Excel.WriteCell(attributes, writer, "[" + column.Units + "]");

                if (++count > 255)
                    break;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes labels and units as the first two lines, then one line per marker of raw values
        /// with commas replaced by periods. Trim removes only whitespace, so each line keeps its
        /// trailing comma. The file is closed in finally even on cancel or error, but SheetExported
        /// is raised only when every row was written.
        /// </summary>
        private void ExportCSV(string path)
        {
            StreamWriter dataFile = null;

            var markerCount = _model.MarkerCount;

            try
            {
                // Encoding.Unicode is UTF-16 little-endian; otherwise ASCII is used and characters
                // outside it are written as substitutes.
                Encoding encoding = _unicodeExport ? Encoding.Unicode : Encoding.ASCII;

                dataFile = new StreamWriter(path, false, encoding);

                string columnIDLine = string.Empty;
                string unitsLine = string.Empty;
                foreach (MarkerColumn col in _columns)
                {
                    columnIDLine += col.Label + ",";
                    unitsLine += "[" + col.Units + "],";
                }

                dataFile.WriteLine(columnIDLine.Trim());
                dataFile.WriteLine(unitsLine.Trim());

                for (var markerItr = 0; markerItr < markerCount; ++markerItr)
                {
                    if (_cancelExport)
                    {
                        return;
                    }

                    var outputLine = new StringBuilder();
                    foreach (var column in _columns)
                    {
                        //
                        // Replace the comma decimal separator in the locale format with a period to be consistent with .csv
                        //
                        outputLine.Append(column.GetRawValue(markerItr).ToString().Replace(",", "."));
                        outputLine.Append(",");
                    }
                    // AppendLine adds a line break that Trim strips again before WriteLine, so
                    // each marker ends up on exactly one line.
                    outputLine.AppendLine();

                    dataFile.WriteLine(outputLine.ToString().Trim());
                }
            }
            finally
            {
                dataFile?.Close();
            }

            RaiseSheetExported(new SheetExportArgs(path));
        }

        /// <summary>
        /// Same layout as the CSV writer but tab-separated. It uses formatted values, and one
        /// column may contribute several values to a row. Trim removes the trailing tab from each
        /// line.
        /// </summary>
        private void ExportTextFile(string path)
        {
            StreamWriter dataFile = null;

            var markerCount = _model.MarkerCount;

            try
            {
                Encoding encoding = _unicodeExport ? Encoding.Unicode : Encoding.ASCII;

                dataFile = new StreamWriter(path, false, encoding);

                string columnIDLine = string.Empty;
                string unitsLine = string.Empty;
                foreach (MarkerColumn col in _columns)
                {
                    columnIDLine += col.Label + "\t";
                    unitsLine += "[" + col.Units + "]\t";
                }

                dataFile.WriteLine(columnIDLine.Trim());
                dataFile.WriteLine(unitsLine.Trim());

                for (var markerItr = 0; markerItr < markerCount; ++markerItr)
                {
                    if (_cancelExport)
                    {
                        return;
                    }

                    var outputLine = new StringBuilder();
                    foreach (var column in _columns)
                    {
                        foreach (var val in column.GetFormattedValues(markerItr))
                        {
                            outputLine.Append(val);
                            outputLine.Append("\t");
                        }
                    }
                    dataFile.WriteLine(outputLine.ToString().Trim());
                }
            }
            finally
            {
                dataFile?.Close();
            }

            RaiseSheetExported(new SheetExportArgs(path));
        }

        public override bool CanExport => true;

        public override bool CanPrint => false;

        /// <summary>
        /// Returns a copy, so callers can't change the sheet's list through it.
        /// </summary>
        public IColumn[] Columns => _columns.ToArray(); 

        public void Add(IColumn column)
        {
            Insert(column, _columns.Count);
        }

        /// <summary>
        /// Only MarkerColumn instances not already in the list are inserted; anything else is
        /// ignored and no event is raised. The column's PropertyChanged is hooked so property edits
        /// refresh the grid.
        /// </summary>
        public void Insert(IColumn column, int index)
        {
            if ((column is MarkerColumn) && _columns.Contains(column as MarkerColumn) == false)
            {
                var markerColumn = column as MarkerColumn;
                _columns.Insert(index, markerColumn);

                markerColumn.PropertyChanged += new EventHandler<MarkerColumnEventArgs>(mc_PropertyChanged);

                ColumnAdded?.Invoke(this, new MarkerColumnArgs(new[] { column }));
            }
        }

        /// <summary>
        /// Uses _control without a null check, so a column property change before CreateUI would
        /// throw.
        /// </summary>
        private void mc_PropertyChanged(object sender, MarkerColumnEventArgs e)
        {
            _control.RefreshGrid();
        }

        public void Remove(IColumn column)
        {
            if (column is MarkerColumn)
            {
                _columns.Remove(column as MarkerColumn);

                ColumnRemoved?.Invoke(this, new MarkerColumnArgs(new[] { column }));
            }
        }

        /// <summary>
        /// Gets a default column of the named type and then replaces its properties with the given
        /// bag. An unknown type returns null. The column is not added to the sheet.
        /// </summary>
        public IColumn Create(string type, PropertyBag properties)
        {
            IColumn column = GetDefaultColumn(type);

            if (column != null)
                column.Properties = properties;

            return column;
        }

        /// <summary>
        /// Maps the type names used in templates to new columns with unique names. Signal,
        /// statistics and scoring columns start with no format. There is no case for formula
        /// columns, so that type gives null.
        /// </summary>
        private IColumn GetDefaultColumn(string type)
        {
            switch (type)
            {
                case "MarkerGrid.MarkerDurationColumn": return CreateNewDurationColumn();

                case "MarkerGrid.MarkerEndEpochColumn": return CreateNewEndEpochColumn();

                case "MarkerGrid.MarkerEndTimeColumn": return CreateNewEndTimeColumn();

                case "MarkerGrid.MarkerInfoColumn": return CreateNewLabelColumn();

                case "MarkerGrid.MarkerSignalColumn": return CreateNewMarkerSignalColumn(null);

                case "MarkerGrid.MarkerStartEpochColumn": return CreateNewStartEpochColumn();

                case "MarkerGrid.MarkerStartTimeColumn": return CreateNewStartTimeColumn();

                case "MarkerGrid.MarkerStatisticsColumn": return CreateNewMarkersColumn(null);

                case "MarkerGrid.MarkerScoringColumn": return CreateNewScoringColumn(null);
            }

            return null;
        }

        public string[] ColumnTypes => MarkerColumnUtilities.ColumnTypes;

        /// <summary>
        /// Builds a throwaway column only to read its default properties; it is not added. Unknown
        /// types give null.
        /// </summary>
        public PropertyBag GetDefaultColumnProperties(string type)
        {
            IColumn column = GetDefaultColumn(type);
            return column == null ? null : column.Properties;
        }

        /// <summary>
        /// Links the sheet to the new template's ID at once, before AddTemplateFromSheet's dialog
        /// is confirmed. The thumbnail needs the control, so CreateUI must have run.
        /// </summary>
        public ISheetTemplate CreateTemplateFromSheet()
        {
            var template = new SignalSheetTemplate();

            template.SheetModel = GetModel();

            if (template.SheetModel != null)
            {
                template.SheetModel.SetBaseTemplateID(template.ID);
                _basedOnSheetID = template.ID;
            }

            template.IsOverviewSheet = true;
            template.IsGridSheet = true;

            template.Thumbnail = _control.GetThumbnail(new Size(96, 120));

            return template;
        }

        /// <summary>
        /// The template is added to the application, and the sheet is renamed after it, only when
        /// the dialog returns OK.
        /// </summary>
        public void AddTemplateFromSheet()
        {
            using (var dlg = new NewSignalTemplateDialog(Workspace.Application))
            {
                ISheetTemplate template = CreateTemplateFromSheet();

                dlg.Template = template;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Workspace.Application.Templates.AddTemplate(template);
                    this.CreateTemplate = template;
                    this.Name = template.Name;
                }
            }
        }

        public Guid BasedOnSheet
        {
            get => _basedOnSheetID;
            set => _basedOnSheetID = value;
        }

        /// <summary>
        /// Overwrites the linked template's model with the sheet's current state. The cast throws
        /// if the stored template is not a SignalSheetTemplate.
        /// </summary>
        public void UpdateTemplate()
        {
            if (_basedOnSheetID == Guid.Empty) return;

            ISheetTemplate tmp = Workspace.Application.Templates.FindTemplate(_basedOnSheetID);

            if (tmp != null)
            {
                var template = (SignalSheetTemplate)tmp;
                template.SheetModel = GetModel();
                Workspace.Application.Templates.Update(template);
            }
        }

        /// <summary>
        /// Applies the linked template if it can still be found, and completes loading if the sheet
        /// isn't loaded yet.
        /// </summary>
        public void ApplyTemplate()
        {
            if (_basedOnSheetID == Guid.Empty) return;

            ISheetTemplate tmp = Workspace.Application.Templates.FindTemplate(_basedOnSheetID);

            tmp?.Apply(this);

            if (!_isLoaded)
            {
                EndLoad();
            }
        }

        /// <summary>
        /// The extension amounts are taken from the dialog only when extension is on; otherwise the
        /// model keeps its earlier values. Any OK rebuilds the model.
        /// </summary>
        internal void SelectMarkers()
        {
            using (var dlg = new MarkerSelectionDialog(Workspace, _model))
            {
                if (dlg.ShowDialog(Control) == DialogResult.OK)
                {
                    _model.MarkerTypes = dlg.GetSelectedMarkerTypes();
                    _model.MergeMarkers = dlg.ShowBouts;
                    _model.ExtendMarkers = dlg.ExtendMarkers;
                    if (dlg.ExtendMarkers)
                    {
                        _model.ExtendAfter = dlg.ExtendAfter;
                        _model.ExtendBefore = dlg.ExtendBefore;
                    }
                    
                    InitializeModel();
                }
            }
        }

        internal void CreateLabelColumn()
        {
            var column = CreateNewLabelColumn();
            Add(column);
        }

        private MarkerInfoColumn CreateNewLabelColumn()
        {
            return new MarkerInfoColumn(CreateColumnName("label"), _model);
        }

        internal void CreateDurationColumn()
        {
            var column = CreateNewDurationColumn();
            Add(column);
        }

        private MarkerDurationColumn CreateNewDurationColumn()
        {
            return new MarkerDurationColumn(CreateColumnName("duration"), _model);
        }

        internal void CreateStartTimeColumn()
        {
            var column = CreateNewStartTimeColumn();
            Add(column);
        }

        private MarkerStartTimeColumn CreateNewStartTimeColumn()
        {
            return new MarkerStartTimeColumn(CreateColumnName("starttime"), _model);
        }

        internal void CreateEndTimeColumn()
        {
            var column = CreateNewEndTimeColumn();
            Add(column);
        }

        private MarkerEndTimeColumn CreateNewEndTimeColumn()
        {
            return new MarkerEndTimeColumn(CreateColumnName("endtime"), _model);
        }

        internal void CreateStartEpochColumn()
        {
            var column = CreateNewStartEpochColumn();
            Add(column);
        }

        private MarkerStartEpochColumn CreateNewStartEpochColumn()
        {
            return new MarkerStartEpochColumn(CreateColumnName("startepoch"), _model);
        }

        internal void CreateEndEpochColumn()
        {
            var column = CreateNewEndEpochColumn();
            Add(column);
        }

        private MarkerEndEpochColumn CreateNewEndEpochColumn()
        {
            return new MarkerEndEpochColumn(CreateColumnName("endepoch"), _model);
        }

        /// <summary>
        /// Iterates over a copy, because Remove changes _columns and changing it while enumerating
        /// it directly would throw.
        /// </summary>
        internal void Clear()
        {
            foreach (var col in new List<MarkerColumn>(_columns))
            {
                Remove(col);
            }
        }

        /// <summary>
        /// The statistics column is created only if the wizard returns OK, using the format the
        /// wizard built.
        /// </summary>
        internal void CreateMarkersColumn()
        {
            using (var dlg = new MarkerColumnWizard(Workspace))
            {
                if (dlg.ShowDialog(_control) == DialogResult.OK)
                {
                    Add(CreateNewMarkersColumn(dlg.Format));
                }
            }
        }

        private MarkerStatisticsColumn CreateNewMarkersColumn(BraneRix.MarkerGridSheet.Formats.MarkerStatisticsFormat format)
        {
            return new MarkerStatisticsColumn(CreateColumnName("markers"), _model, format);
        }

        internal void CreateScoringColumn()
        {
            MarkerScoringColumn column = CreateNewScoringColumn(null);
            Add(column);
        }

        private MarkerScoringColumn CreateNewScoringColumn(MarkerScoringFormat format)
        {
            return new MarkerScoringColumn(Workspace, CreateColumnName("scoring"), _model, format);
        }

        internal void CreateSignalsColumn()
        {
            using (var dlg = new MarkerSignalColumnWizard(Workspace))
            {
                if (dlg.ShowDialog(_control) == DialogResult.OK)
                {
                    Add(CreateNewMarkerSignalColumn(dlg.SignalFormat));
                }
            }
        }

        private MarkerSignalColumn CreateNewMarkerSignalColumn(MarkerSignalFormat markerSignalFormat)
        {
            return new MarkerSignalColumn(CreateColumnName("signal"), _model, markerSignalFormat);
        }

        /// <summary>
        /// Tries name1, name2, … name999 and returns the first that no column uses. For example,
        /// with "duration1" and "duration2" taken, "duration" gives "duration3". If all 999 are
        /// taken, the bare name is returned.
        /// </summary>
        private string CreateColumnName(string name)
        {
            for (var i = 1; i < 1000; ++i)
            {
                string s = name + i.ToString();

                var unique = true;
                foreach (MarkerColumn col in _columns)
                {
                    if (s == col.Name)
                        unique = false;
                }

                if (unique)
                {
                    return s;
                }
            }
            return name;
        }

        /// <summary>
        /// The formula from the wizard goes to the new column; nothing is added if the wizard is
        /// cancelled.
        /// </summary>
        internal void CreateFormulaColumn()
        {
            using (var dlg = new MarkerFormulaColumnWizard(_model))
            {
                if (dlg.ShowDialog(_control) == DialogResult.OK)
                {
                    Add(CreateNewFormulaSignalColumn(dlg.Formula));
                }
            }
        }

        private MarkerFormulaColumn CreateNewFormulaSignalColumn(string formula)
        {
            return new MarkerFormulaColumn(CreateColumnName("formula"), formula, _model);
        }

        public override bool IsLoaded => _isLoaded;

        /// <summary>
        /// Falls back to 100 when there is no control, so GetModel can run before the UI exists.
        /// </summary>
        public int GetColumnWidth(MarkerColumn column)
        {
            return _control != null ? _control.GetColumnWidth(column) : 100;
        }

        /// <summary>
        /// Indexes the model's column array; an index at or past its length is ignored, as is any
        /// call before CreateUI.
        /// </summary>
        internal void SetColumnWidth(int index, int width)
        {
            if (_control != null && _model.Columns.Length > index)
            {
                _control.SetColumnWidth(_model.Columns[index], width);
            }
        }

        public override int GroupCategory => 300;

        public event EventHandler<MarkerColumnArgs> ColumnAdded;

        public event EventHandler<MarkerColumnArgs> ColumnRemoved;

        public event EventHandler LoadStarted;

        public event EventHandler LoadComplete;
    }
}
