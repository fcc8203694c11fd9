/*
 * Backs a spreadsheet-style sheet whose rows are time slices of a recording and whose columns are
 * signal, marker, formula, scoring, bout, epoch-number and time-stamp columns, all held in one
 * SignalGridModel. The constructor wires the model to a controller and to workspace, analysis and
 * marker events. Those handlers keep the model's time range and invalid periods current and clear
 * the grid control's cache. The grid control exists only after CreateUI, so most paths check
 * _control for null first. Columns come from the controller's request event, from the IColumnSheet
 * calls or from templates. The same model drives the Excel, text, CSV and parameter-file exports,
 * which write only visible rows and stop when the progress dialog cancels.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using BraneRix.DataSpreadSheet.Resources;
using System.IO;
using System.Globalization;
using System.Text;
using BraneRix.UI.Core;

#endregion
namespace BraneRix.DataSpreadSheet
{
    public class DataSheet : AppSheet, IColumnSheet, ISheet, INavigationSheet, ITemplateSheet, ITimeSyncSheet
    {
        #region private Fields

        /// <summary>
        /// Holds the state exposed by NavigationBarCollapsed; every set raises
        /// NavigationBarCollapsedChanged, even when the value is unchanged.
        /// </summary>
        private bool _navigationBarVisible;

        /// <summary>
        /// Grid control built by CreateUI and null until then, which is why event handlers, exports
        /// and sync calls test it before use.
        /// </summary>
        private DataSpreadSheet _control;

        /// <summary>
        /// Shared with the controller and with every column this sheet creates; column lists, row
        /// counts, visibility and time ranges all come from it.
        /// </summary>
        private readonly SignalGridModel _model;
        /// <summary>
        /// Raises CreateColumnRequest when the user asks the grid for a new column; the request is
        /// served by _controller_CreateColumnRequest.
        /// </summary>
        private readonly SignalGridController _controller;

        /// <summary>
        /// ID of the template this sheet was created from or saved as; Guid.Empty means no link,
        /// which disables the revert and update menu items and makes UpdateTemplate return at once.
        /// </summary>
        private Guid _basedOnSheetID = Guid.Empty;

        /// <summary>
        /// Set by the export progress dialog's Cancel handler; every export loop checks it once per
        /// row and returns, so the file keeps only the rows written so far.
        /// </summary>
        private bool _cancelExport;
        private bool _isLoaded;
        /// <summary>
        /// Routes .txt paths in Export to the parameter-file writer instead of the tab-delimited
        /// one; cleared each time the export dialog opens.
        /// </summary>
        private bool _evralixExport;
        private bool _isTimeSynced;
        /// <summary>
        /// Chooses UTF-16 over ASCII for the text and CSV writers; set from the chosen filter in
        /// ShowExportDialog.
        /// </summary>
        private bool _exportUnicode;
        /// <summary>
        /// True between AnalysisStarted and AnalysisEnded; marker changes are ignored meanwhile and
        /// handled once in bulk when analysis ends.
        /// </summary>
        private bool _analysisRunning;

        #endregion

        /// <summary>
        /// Falls back to the resource name when name is null or empty. With a null workspace the
        /// body is skipped, so _model and _controller stay null and no events are hooked.
        /// </summary>
        public DataSheet(IWorkspace workspace, String name)
            : base(workspace,
            string.IsNullOrEmpty(name) ? Strings.SignalGrid : name)
        {
            SheetTabColor = Color.Silver;
            _isLoaded = false;
            if (Workspace != null)
            {
                // With an active period the model spans that period inside the whole recording
                // period; with none, both ranges are Period.Any.
                if (Workspace.Periods.Active != null)
                {
                    RecordingPeriod period = Workspace.Periods.Active;
                    _model = new SignalGridModel(period, Workspace.Recording.GetPeriod());
                }
                else
                {
                    _model = new SignalGridModel(Period.Any, Period.Any);
                }
                // The scoring epoch length is copied from the workspace once here; later workspace
                // changes do not reach the model through this code.
                _model.ScoringEpochDuration = workspace.EpochSize;
                _controller = new SignalGridController(_model);
                _controller.CreateColumnRequest += this._controller_CreateColumnRequest;
                Workspace.Periods.ActivePeriodChanged += Workspace_ActivePeriodChanged;
                // Analysis handlers are attached now when the workspace has loaded, otherwise by
                // Workspace_LoadingFinished, so they are attached once either way.
                if (Workspace.IsLoaded)
                {
                    Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
                    Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
                }
                else
                {
                    Workspace.LoadingFinished += Workspace_LoadingFinished;
                }
                // The marker service is optional; without it the sheet gets no marker
                // notifications and its cache is cleared only by period and analysis events.
                var markerService = ((IServiceProvider)Workspace).GetService(typeof(Lorvitor.ComponentModel.UI.IMarkerChangedService)) as Lorvitor.ComponentModel.UI.IMarkerChangedService;
                if (markerService != null)
                {
                    markerService.MarkerAdded += OnMarkerChanged;
                    markerService.MarkerRemoved += OnMarkerChanged;
                    markerService.ActiveQueryChanged += OnMarkerPerspectiveChanged;
                }
                // Computes invalid periods now; UpdateInvalidPeriods does nothing while the
                // workspace is still loading, and LoadingFinished repeats the call.
                UpdateInvalidPeriods();
            }
        }

        /// <summary>
        /// Runs once: it unsubscribes itself first, then attaches the analysis handlers and
        /// computes invalid periods now that workspace statistics exist.
        /// </summary>
        private void Workspace_LoadingFinished(object sender, RecordingArgs e)
        {
            Workspace.LoadingFinished -= Workspace_LoadingFinished;
            Workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
            Workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
            UpdateInvalidPeriods();
        }

        /// <summary>
        /// Clears the running flag, then resets the grid and drops cached cells so values from the
        /// finished analysis are shown, and recomputes invalid periods from the new statistics.
        /// </summary>
        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            _analysisRunning = false;
            if (_control != null)
            {
                _control.ResetGrid();
                _control.InvalidateCache();
            }
            UpdateInvalidPeriods();
        }

        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            _analysisRunning = true;
        }

        /// <summary>
        /// A change of the active marker query can alter any marker-based cell, so the whole cache
        /// is dropped and invalid periods are recomputed.
        /// </summary>
        private void OnMarkerPerspectiveChanged(object sender, Lorvitor.ComponentModel.MarkerQuerySourceChangeEventArgs e)
        {
            if (_control != null)
                _control.InvalidateCache();
            UpdateInvalidPeriods();
        }

        private void OnMarkerChanged(object sender, Lorvitor.ComponentModel.MarkerEventArgs e)
        {
            // While analysis runs, single marker events are skipped; Analysis_AnalysisEnded
            // refreshes everything once instead.
            if (_analysisRunning)
            {
                return;
            }
            if (_control != null)
                _control.InvalidateCache();
            // Only markers of the signal-invalid type affect the analysis periods, so only they
            // trigger a recompute; other markers just clear the cache.
            if (e.Marker.Key.Type.CompareTo(FullTypes.Signal.Invalid) == 0)
            {
                UpdateInvalidPeriods();
            }
        }

        /// <summary>
        /// Undoes each subscription made in the constructor and Workspace_LoadingFinished; removing
        /// a handler that is not attached, such as LoadingFinished after it fired, is a no-op for
        /// C# events.
        /// </summary>
        public override void Closing()
        {
            Workspace.Periods.ActivePeriodChanged -= Workspace_ActivePeriodChanged;
            Workspace.LoadingFinished -= Workspace_LoadingFinished;
            if (Workspace.Analysis != null)
            {
                Workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
                Workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
            }
            var markerService = ((IServiceProvider)Workspace).GetService(typeof(Lorvitor.ComponentModel.UI.IMarkerChangedService)) as Lorvitor.ComponentModel.UI.IMarkerChangedService;
            if (markerService != null)
            {
                markerService.MarkerAdded -= OnMarkerChanged;
                markerService.MarkerRemoved -= OnMarkerChanged;
                markerService.ActiveQueryChanged -= OnMarkerPerspectiveChanged;
            }
        }

        /// <summary>
        /// Moves the model to the new active period inside the recording and resets the grid;
        /// unlike EndLoad it leaves the loaded flag and LoadComplete alone.
        /// </summary>
        private void Workspace_ActivePeriodChanged(object sender, EventArgs e)
        {
            RecordingPeriod period = Workspace.Periods.Active;
            _model.SetTimeRange(period, Workspace.Recording.GetPeriod());
            if (_control != null)
                _control.ResetGrid();
        }

        /// <summary>
        /// Dispatches the controller's request by column type; each creator adds zero or more
        /// columns to e.Columns, and an unknown type or a cancelled wizard adds none.
        /// </summary>
        private void _controller_CreateColumnRequest(object sender, CreateColumnEventArgs e)
        {
            switch (e.Type)
            {
                case ColumnType.Signal:
                    CreateSignalColumn(e);
                    break;
                case ColumnType.Marker:
                    CreateMarkerColumn(e);
                    break;
                case ColumnType.Formula:
                    CreateFormulaColumn(e);
                    break;
                case ColumnType.Scoring:
                    CreateScoringColumn(e);
                    break;
                case ColumnType.Bout:
                    CreateBoutColumn(e);
                    break;
                case ColumnType.EpochNumber:
                    CreateEpochNumberColumn(e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Epoch-number columns need no user input, so one is added straight away.
        /// </summary>
        private void CreateEpochNumberColumn(CreateColumnEventArgs e)
        {
            EpochNumberColumn col = this.CreateNewEpochNumberColumn();
            e.Columns.Add(col);
        }

        /// <summary>
        /// Each CreateNew helper keeps a name the column set for itself and otherwise asks the
        /// model for one built from a short prefix, here "epoch".
        /// </summary>
        private EpochNumberColumn CreateNewEpochNumberColumn()
        {
            EpochNumberColumn result = new EpochNumberColumn(this._model);
            if (string.IsNullOrEmpty(result.Name))
            {
                result.Name = _model.GetColumnIndex("epoch");
            }
            return result;
        }

        private void CreateBoutColumn(CreateColumnEventArgs e)
        {
            // The wizard is disposed when the using block ends, whether or not the user confirmed;
            // only OK adds a column built from the chosen format.
            using (BoutColumnWizard wizard = new BoutColumnWizard(Workspace))
            {
                if (wizard.ShowDialog(_control) == DialogResult.OK)
                {
                    Column col = CreateNewBoutColumn(wizard.Format);
                    e.Columns.Add(col);
                }
            }
        }

        private Column CreateNewBoutColumn(BoutFormat boutFormat)
        {
            BoutColumn result = new BoutColumn(this.Workspace, boutFormat, this._model);
            if (string.IsNullOrEmpty(result.Name))
            {
                result.Name = _model.GetColumnIndex("bout");
            }
            return result;
        }

        /// <summary>
        /// Scoring columns are added without a dialog; their group starts at whatever ScoringColumn
        /// sets by default.
        /// </summary>
        private void CreateScoringColumn(CreateColumnEventArgs e)
        {
            var scoringColumn = this.CreateNewScoringColumn();
            e.Columns.Add(scoringColumn);
        }

        private ScoringColumn CreateNewScoringColumn()
        {
            ScoringColumn result = new ScoringColumn(Workspace, _model);
            if (string.IsNullOrEmpty(result.Name))
            {
                result.Name = _model.GetColumnIndex("scor");
            }
            return result;
        }

        private void CreateFormulaColumn(CreateColumnEventArgs e)
        {
            // A formula needs existing columns to refer to, so on an empty grid no wizard opens
            // and nothing is added.
            if (this._model.Columns.Length != 0)
            {
                using (FormulaColumnWizard wizard = new FormulaColumnWizard(this._model))
                {
                    if (wizard.ShowDialog(_control) == DialogResult.OK)
                    {
                        e.Columns.Add(CreateNewFormulaColumn(wizard.Formula));
                    }
                }
            }
        }

        private FormulaColumn CreateNewFormulaColumn(string formula)
        {
            FormulaColumn result = new FormulaColumn(string.Empty, Strings.FormulaLabel, "",
                formula, _model);
            if (string.IsNullOrEmpty(result.Name))
            {
                result.Name = _model.GetColumnIndex("form");
            }
            return result;
        }

        private void CreateSignalColumn(CreateColumnEventArgs e)
        {
            // Without a recording there are no signals to choose, so the request is dropped and
            // nothing is added.
            if (Workspace.Recording != null)
            {
                // The wizard starts from the model's epoch length and scoring-epoch sync setting
                // so derived signals match the grid's row layout.
                using (SignalGridWizard wizard = new SignalGridWizard(Workspace, _model.EpochDuration, _model.SynchronizeToScoringEpochs))
                {
                    if (wizard.ShowDialog(_control) == DialogResult.OK)
                    {
                        // One confirmed wizard can yield several derived signals; each becomes its
                        // own column, in the order the wizard returns them.
                        foreach (ISignal signal in wizard.DerivedSignals)
                        {
                            e.Columns.Add(CreateNewSignalColumn(signal));
                        }
                    }
                }
            }
        }

        private SignalColumn CreateNewSignalColumn(ISignal signal)
        {
            SignalColumn column = new SignalColumn(string.Empty, signal, _model);
            if (string.IsNullOrEmpty(column.Name))
            {
                column.Name = _model.GetColumnIndex("sign");
            }
            return column;
        }

        private void CreateMarkerColumn(CreateColumnEventArgs e)
        {
            using (MarkerColumnWizard wizard = new MarkerColumnWizard(Workspace))
            {
                if (wizard.ShowDialog(_control) == DialogResult.OK)
                {
                    Column col = CreateNewMarkerColumn(wizard.Format);
                    e.Columns.Add(col);
                }
            }
        }

        /// <summary>
        /// Called with a null format by GetDefaultColumn, so MarkerColumn must accept one;
        /// properties are assigned afterwards by Create.
        /// </summary>
        private MarkerColumn CreateNewMarkerColumn(MarkerFormat format)
        {
            MarkerColumn result = new MarkerColumn(string.Empty, Strings.EventsLabel, Workspace, format, _model);
            if (string.IsNullOrEmpty(result.Name))
            {
                result.Name = _model.GetColumnIndex("mark");
            }
            return result;
        }

        public SignalGridModel Model
        {
            get { return this._model; }
        }

        public void SubstitueSignal(ISignal source, ISignal newSignal)
        {

        }

        public event EventHandler<SignalSheetArgs> LoadComplete;
        public event EventHandler LoadStarted;
        public event EventHandler<NavigationArgs> NavigationBarCollapsedChanged;

        #region ISignalSheet Members

        public void AddAllSignals()
        {

        }

        /// <summary>
        /// Removes only the first column whose tag matches the signal by IsMatch; nothing happens
        /// when none matches.
        /// </summary>
        public void Remove(ISignal signal)
        {
            var result = FindColumn(signal);
            if (result != null)
            {
                _model.Remove(result);
            }
        }

        public void RemoveAll()
        {

        }
        public void Add(ISignal signal)
        {
            // Accepts only derived signals not already shown, so repeated calls never add a second
            // column for a matching signal; other signals are ignored without error.
            if (signal != null && signal is IDerivedSignal && this.Contains(signal) == false)
            {
                _model.Add(CreateNewSignalColumn(signal));
            }
        }

        /// <summary>
        /// Matching uses IsMatch on each column tag, not reference equality, so a different
        /// instance of an equivalent signal counts as present.
        /// </summary>
        public bool Contains(ISignal signal)
        {
            foreach (var column in _model.Columns)
            {
                if (column.Tag is ISignal && ((ISignal)column.Tag).IsMatch(signal))
                {
                    return true;
                }
            }
            return false;
        }

        public bool NavigationBarCollapsed
        {
            get
            {
                return _navigationBarVisible;
            }

            set
            {
                _navigationBarVisible = value;
                if (NavigationBarCollapsedChanged != null)
                {
                    NavigationBarCollapsedChanged(this, new NavigationArgs(this));
                }
            }
        }
        /// <summary>
        /// Reads and writes the model's epoch duration directly; the read-only EpochDuration
        /// property further down returns the same value.
        /// </summary>
        public TimeSpan EpochSize
        {
            get
            {
                return _model.EpochDuration;
            }
            set
            {
                _model.EpochDuration = value;
            }
        }

        #endregion
        #region ISignalSheet Members

        /// <summary>
        /// Collects the tag of every SignalColumn in grid order; a signal column whose tag is not
        /// an ISignal contributes a null entry.
        /// </summary>
        public ISignal[] Signals
        {
            get
            {
                List<ISignal> Signals = new List<ISignal>();
                foreach (var column in _model.Columns)
                {
                    if (column is SignalColumn)
                    {
                        Signals.Add((column as SignalColumn).Tag as ISignal);
                    }
                }
                return Signals.ToArray();
            }
        }

        public override bool IsLoaded => _isLoaded;

        public bool LockToWholeRecording => false;

        #endregion

        #region ISheet Members

        public bool CanShowNavigationBar => true;

        #endregion

        #region ISheet Members

        public bool IsOverviewSheet => true;

        public Guid BasedOnSheet { get => _basedOnSheetID; set => _basedOnSheetID = value; }

        #endregion

        #region ISheet Members


        public ISignal ActiveSignal
        {
            get
            {
                // Yields the active column's tag as a signal, or null when no column is active or
                // the active column's tag is not a signal.
                if (_model.ActiveColumn != null)
                {
                    return _model.ActiveColumn.Tag as ISignal;
                }
                return null;
            }
            set
            {
                // Setting the current value, or a signal with no matching column, leaves the
                // active column as it is.
                if (value == ActiveSignal)
                    return;
                Column matchingColumn = FindColumn(value);
                if (matchingColumn != null)
                {
                    _model.ActiveColumn = matchingColumn;
                }
            }
        }

        #endregion

        #region ISheet Members

        /// <summary>
        /// Writes the current layout back into the linked template; it returns when there is no
        /// link or the template is gone. The cast requires the stored template to be a
        /// SignalSheetTemplate.
        /// </summary>
        public void UpdateTemplate()
        {
            if (_basedOnSheetID == Guid.Empty)
                return;
            BraneRix.UI.Core.SignalSheetTemplate template = (BraneRix.UI.Core.SignalSheetTemplate)Workspace.Application.Templates.FindTemplate(_basedOnSheetID);
            if (template == null)
                return;
            template.SheetModel = GetModel();
            Workspace.Application.Templates.Update(template);
        }

        public void ApplyTemplate()
        {
            // Looks up the linked template by ID, or by sheet name when there is no link; after
            // applying it, a load still pending is completed through EndLoad.
            ISheetTemplate t = _basedOnSheetID != Guid.Empty ?
                Workspace.Application.Templates.FindTemplate(_basedOnSheetID) :
                Workspace.Application.Templates.FindTemplate(Name);
            if (t == null)
                return;
            t.Apply(this);
            if (!_isLoaded)
                EndLoad();
        }

        #endregion

        #region ISignalSheet2 Members

        /// <summary>
        /// Pairs with EndLoad: marks the sheet unloaded and tells listeners a load began, so
        /// IsLoaded is false until EndLoad runs.
        /// </summary>
        public void BeginLoad()
        {
            _isLoaded = false;
            if (LoadStarted != null)
                LoadStarted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Recomputes the time range from the active period, resets the grid when it exists, then
        /// marks the sheet loaded and raises LoadComplete with no signal attached.
        /// </summary>
        public void EndLoad()
        {
            RecordingPeriod period = Workspace.Periods.Active;
            _model.SetTimeRange(period, Workspace.Recording.GetPeriod());
            if (_control != null)
                _control.ResetGrid();
            _isLoaded = true;
            if (LoadComplete != null)
                LoadComplete(this, new SignalSheetArgs(null));
        }

        #endregion
        /// <summary>
        /// Same matching rule as Contains, but returns the first matching column itself, or null.
        /// </summary>
        private Column FindColumn(ISignal signal)
        {
            foreach (var column in _model.Columns)
            {
                if (column.Tag is ISignal && ((ISignal)column.Tag).IsMatch(signal))
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the grid control on the shared controller; the model's UseEpochDuration is
        /// cleared before Initialize runs, and later calls reach the control through _control.
        /// </summary>
        public override System.Windows.Forms.Control CreateUI()
        {
            this._control = new DataSpreadSheet(this._controller);
            this._model.UseEpochDuration = false;
            this._control.Initialize(Workspace, this);
            return this._control;
        }

        /// <summary>
        /// Snapshots epoch duration, sync flag and, per column, its description and current width;
        /// widths fall back to 100 while no control exists.
        /// </summary>
        public override Lorvitor.ApplicationModel.SheetModel GetModel()
        {
            return new DataSheetModel(this, Model.EpochDuration, IsTimeSynched, Model.Columns.Select(c => new Lorvitor.ApplicationModel.SheetModels.ColumnInfo(c.GetDescription(),
                GetColumnWidth(c))));
        }

        public override int GroupCategory => 300;

        /// <summary>
        /// Revert and Update are listed but disabled when the sheet has no template link; the sync
        /// item's check mark shows IsTimeSynched as it was when the menu was built.
        /// </summary>
        public override void AddContextMenuItems(System.Windows.Forms.ToolStripItemCollection menu)
        {
            menu.Add(new System.Windows.Forms.ToolStripMenuItem(
                Lorvitor.CommonStrings.Strings.CreateTemplate, null, new EventHandler(OnCreateTemplateFromSheet)));

            ToolStripMenuItem revertToTemplate = new System.Windows.Forms.ToolStripMenuItem(
                Lorvitor.CommonStrings.Strings.RevertToTemplate, null, new EventHandler(OnRevertToSheetTemplate));

            ToolStripMenuItem updateTemplate = new System.Windows.Forms.ToolStripMenuItem(
                Lorvitor.CommonStrings.Strings.UpdateTemplate, null, new EventHandler(OnUpdateTemplate));

            ToolStripMenuItem syncSheetTime = new System.Windows.Forms.ToolStripMenuItem(
                Strings.SyncSheetTime, null, new EventHandler(OnSyncSheetTime));
            syncSheetTime.Checked = this.IsTimeSynched;

            if (_basedOnSheetID == Guid.Empty)
            {
                revertToTemplate.Enabled = false;
                updateTemplate.Enabled = false;
            }
            menu.Add(revertToTemplate);
            menu.Add(updateTemplate);
            menu.Add(new ToolStripSeparator());
            menu.Add(syncSheetTime);
            menu.Add(new ToolStripSeparator());

            menu.Add(new System.Windows.Forms.ToolStripMenuItem(
                Strings.ExportGridData, null, OnExportGridData));
        }

        private void OnCreateTemplateFromSheet(object sender, EventArgs args)
        {
            this.AddTemplateFromSheet();
        }

        /// <summary>
        /// Flips the sync flag; the IsTimeSynched setter passes the new value on to the control
        /// when it exists.
        /// </summary>
        private void OnSyncSheetTime(object sender, EventArgs args)
        {
            this.IsTimeSynched = !this.IsTimeSynched;
        }

        /// <summary>
        /// Reapplies the linked template; unlike ApplyTemplate it never falls back to a name lookup
        /// and never calls EndLoad.
        /// </summary>
        private void OnRevertToSheetTemplate(object sender, EventArgs args)
        {
            if (_basedOnSheetID != Guid.Empty)
            {
                var sheetTemplate = Workspace.Application.Templates.FindTemplate(_basedOnSheetID);
                if (sheetTemplate != null)
                {
                    sheetTemplate.Apply(this);
                }
            }
        }

        private void OnUpdateTemplate(object sender, EventArgs args)
        {
            this.UpdateTemplate();
        }

        private void OnExportGridData(object sender, EventArgs args)
        {
            this.ShowExportDialog();
        }

        /// <summary>
        /// Asks for a target file, records format choices in fields, then opens the modal progress
        /// dialog with the path and this sheet; the writers read those fields rather than
        /// parameters.
        /// </summary>
        public override void ShowExportDialog()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.CheckPathExists = true;
                dlg.AddExtension = true;
                // Filter indices are one-based in display order: 1 Excel, 2 text, 3 Unicode text,
                // 4 CSV, 5 Unicode CSV; the extension of the chosen file picks the writer in
                // Export.
                dlg.Filter = String.Format("{0} (*.xlsx)|*.xlsx|{1} (*.txt)|*.txt|{1} UNICODE (*.txt)|*.txt|{2} (*.csv)|*.csv|{2} UNICODE (*.csv)|*.csv",
                    Strings.ExcelFiles,
                    Strings.TextFiles,
                    Strings.CVS);
                dlg.AddExtension = true;
                _evralixExport = false;
                // Starts in the recording's storage directory and proposes the sheet name as the
                // file name.
                dlg.InitialDirectory = Workspace.Recording.Storage.Directory;
                dlg.FileName = Name;
                if (dlg.ShowDialog(_control) == DialogResult.OK)
                {
                    // Reset before each export so a Unicode choice from an earlier export does not
                    // carry over.
                    _exportUnicode = false;
                    if (dlg.FilterIndex == 6)
                        _evralixExport = true;
                    else if (dlg.FilterIndex == 3 || dlg.FilterIndex == 5)
                    {
                        _exportUnicode = true;
                    }
                    using (ExportProgressDialog exportProgressDlg =
                        new ExportProgressDialog(dlg.FileName, this))
                    {
                        // Reset per export; the Cancel handler only sets the flag, and the running
                        // writer stops at its next check.
                        _cancelExport = false;
                        exportProgressDlg.Cancel += delegate
                        {
                            _cancelExport = true;
                        };
                        exportProgressDlg.ShowDialog(_control);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a writer by extension, compared case-insensitively in the current culture. A path
        /// with no extension gets .xlsx appended, so "report" is written as "report.xlsx". An
        /// extension matching none of the three writes nothing, yet SheetExported is still raised
        /// with the path.
        /// </summary>
        public override void Export(string path)
        {
            string extension = Path.GetExtension(path);
            if (String.IsNullOrEmpty(extension))
            {
                extension = ".xlsx";
                path += extension;
            }
            if (String.Compare(extension, ".xlsx", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ExportExcelFile(path);
            }
            else if (String.Compare(extension, ".txt", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // A .txt path goes to the parameter-file writer only when _evralixExport is set;
                // otherwise to the tab-delimited writer, whose encoding follows _exportUnicode.
                if (_evralixExport)
                {
                    ExportEVRALIXParameterFile(path);
                }
                else
                {
                    ExportTextFile(path);
                }
            }
            else if (string.Compare(extension, ".csv", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ExportCSV(path);
            }
            RaiseSheetExported(new SheetExportArgs(path));
        }

        /// <summary>
        /// Writes an ASCII file of "#" header lines (creation time, recording start, one line per
        /// column, a fixed sleep-stage legend), then one comma-and-tab separated line per visible
        /// row, led by elapsed seconds. Time-stamp columns are left out of both parts.
        /// </summary>
        private void ExportEVRALIXParameterFile(string path)
        {
            StreamWriter writer = null;
            int rows = _model.RowCount;
            try
            {
                writer = new StreamWriter(path, false,
                  Encoding.ASCII);
                // The UTC offset is read for DateTime(0) from the local time zone and only its
                // whole-hour part is written.
                writer.WriteLine("# File Created {0} {1} (UTC {2})",
                  DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss"),
                  TimeZone.CurrentTimeZone.StandardName,
                  TimeZone.CurrentTimeZone.GetUtcOffset(new DateTime(0)).Hours);
                writer.WriteLine("# Time: {0}",
                  Workspace.Recording.StartTime.ToString("yyyy/MM/dd hh:mm:ss"));

                writer.WriteLine("# UTC: {0}",
                  TimeZone.CurrentTimeZone.ToUniversalTime(
                  Workspace.Recording.StartTime).ToString("yyyy/MM/dd hh:mm:ss"));
                writer.WriteLine("# Period: Seconds");
                writer.WriteLine("# Scoring Legend: 0=Wake, 1=Active, 2=SWS, 3=PS, 4=Artifact");
                // epochTypes maps a scoring label to its marker type and epochValues maps the five
                // sleep types to legend digits; chained, they turn a label into a digit, so the
                // label of the SWS type becomes "2".
                SortedList<string, MarkerType> epochTypes = new SortedList<string, MarkerType>();
                SortedList<MarkerType, string> epochValues = new SortedList<MarkerType, string>();
                epochValues.Add(FullTypes.Sleep.Wake, "0");
                epochValues.Add(FullTypes.Sleep.ActiveWake, "1");
                epochValues.Add(FullTypes.Sleep.SWS, "2");
                epochValues.Add(FullTypes.Sleep.Paradoxical, "3");
                epochValues.Add(FullTypes.Sleep.Artifact, "4");
                foreach (Column column in _model.Columns)
                {
                    if (column is TimeStampColumn)
                    {
                        continue;
                    }
                    // A spectral-averaged derived signal gets one header line per powerband
                    // description; such a signal without descriptions gets none, while every other
                    // column gets exactly one.
                    if (column is SignalColumn && (column as SignalColumn).Signal != null &&
                      (column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived)
                    {
                        var signal = (column as SignalColumn).Signal;
                        // special case for 3d signal--should work in general now
                        if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                        {
                            foreach (var desc in (signal as Lorvitor.ApplicationModel.IPowerbandDescriptions).Descriptions)
                            {
                                // Fields are subject ID and label joined by a dot, subject ID, a
                                // zero, label and units; commas inside them become semicolons so
                                // the comma-separated fields stay aligned.
                                writer.WriteLine("# Col: {0}.{1}, {0}, {2}, {1}, {3}",
                                Workspace.Recording.Info.SubjectInfo.ID.Replace(",", ";"),
                                desc.ToString().Replace(",", ";"),
                                0,
                                (column as IColumn).Units.Replace(",", ";"));
                            }
                        }
                    }
                    else
                    {
                        writer.WriteLine("# Col: {0}.{1}, {0}, {2}, {1}, {3}",
                          Workspace.Recording.Info.SubjectInfo.ID.Replace(",", ";"),
                          column.Label.Replace(",", ";"),
                          0,
                          (column as IColumn).Units.Replace(",", ";"));
                        if (column is ScoringColumn)
                        {
                            IEventGroup group = ((ScoringColumn)column).ScoringFormat.Group;
                            // Only the first scoring column with a group fills the label table;
                            // later scoring columns reuse it. SortedList.Add throws if the group
                            // holds two types with the same label.
                            if ((group != null) && (epochTypes.Count == 0))
                            {
                                foreach (IEventType t in group.Types)
                                {
                                    epochTypes.Add(t.Properties.Label, t.Type);
                                }
                            }
                        }
                    }
                }
                // index counts written rows only, so hidden rows leave no gap in the time column:
                // with 30 s epochs the third visible row starts with 60, whatever its row number.
                int index = 0;
                for (int i = 0; i < rows; ++i)
                {
                    if (_cancelExport)
                        return;
                    if (_model.IsRowVisible(i))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append((index * EpochDuration.TotalSeconds).ToString(
                          CultureInfo.InvariantCulture) + ",\t");
                        foreach (Column column in _model.Columns)
                        {
                            if (column is TimeStampColumn)
                            {
                                continue;
                            }
                            if (column is ScoringColumn)
                            {
                                // A scoring value whose label is in the table is replaced by its
                                // digit; an unknown label, or any label when no group was found,
                                // is written unchanged.
                                string value = column.GetFormattedValues(i)[0];
                                if (epochTypes.ContainsKey(value))
                                {
                                    value = epochValues[epochTypes[value]];
                                }
                                sb.Append(value);
                                sb.Append(",\t");
                            }
                            else if (column is SignalColumn && (column as SignalColumn).Signal != null &&
                                (column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived)
                            {
                                SignalColumn col = (SignalColumn)column;
                                // special case for more than two-dimensional signals (3d so far)
                                if (col.Signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                                {
                                    // Each element of a spectral row becomes its own field; empty
                                    // ones become "nan" and decimal commas become points so a
                                    // value is not split in two.
                                    string[] values = col.GetFormattedValues(i);
                                    if (values != null)
                                    {
                                        foreach (var value in values)
                                        {
                                            if (String.IsNullOrEmpty(value))
                                                sb.Append("nan");
                                            else
                                                sb.Append(value.Replace(",", "."));
                                            sb.Append(",\t");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Ordinary columns export their first formatted value, with the
                                // same "nan" and decimal-comma rules as spectral elements.
                                string value = column.GetFormattedValues(i)[0];
                                if (String.IsNullOrEmpty(value))
                                    value = "nan";
                                sb.Append(value.Replace(",", "."));
                                sb.Append(",\t");
                            }
                        }
                        // Strips the separator left after the last field before the line is
                        // written.
                        writer.WriteLine(sb.ToString().TrimEnd(',', '\t'));
                        ++index;
                    }
                }
            }
            finally
            {
                // The writer is closed in finally, so the file is released also after a cancel
                // return or an exception.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Streams a one-sheet .xlsx with OpenXmlWriter: the worksheet part first (heading row,
        /// units row, then one row per visible model row), then the workbook part that names it
        /// Sheet1 and points to it. Every row is capped at 256 cells.
        /// </summary>
        private void ExportExcelFile(string path)
        {
            int rows = _model.RowCount;
            using (var spreadSheet = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(path,
                       DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var (standardAttributes, doubleAttributes, dateAttributes) = Lorvitor.UI.ExportUtilities.Excel.CreateAttributes();
                spreadSheet.AddWorkbookPart();
                var workSheet = spreadSheet.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                // Style definitions are added to the package before any cell refers to the style
                // attributes created above.
                Lorvitor.UI.ExportUtilities.Excel.CreateWorkSheetStyles(spreadSheet);

                var writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(workSheet);
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Worksheet());
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.SheetData());

                WriteHeadingRow(standardAttributes, writer);
                WriteUnitsRow(standardAttributes, writer);

                for (int i = 0; i < rows; ++i)
                {
                    // On cancel the method returns inside the using block, so the spreadsheet
                    // document is still disposed.
                    if (_cancelExport)
                        return;
                    if (_model.IsRowVisible(i))
                    {
                        writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());
                        int written = 0;
                        foreach (Column c in _model.Columns)
                        {
                            // Each raw value is typed: a double becomes one numeric cell, a
                            // DateTime one date cell stored as an OLE Automation date, a double[]
                            // one cell per element, anything else one general cell.
                            var value = c.GetRawValue(i);
                            if (value is double)
                            {
                                double doubleVal = (double)value;
                                var signalCol = c as SignalColumn;
                                if (signalCol != null)
                                {
                                    // Signal columns scale the raw sample before writing; other
                                    // double columns are written as they are.
                                    doubleVal = signalCol.ScaleValue(doubleVal);
                                }
                                // A NaN writes no cell but still counts toward the 256-cell limit.
                                if (!Double.IsNaN(doubleVal))
                                {
                                    Lorvitor.UI.ExportUtilities.Excel.WriteCell(doubleAttributes, writer, doubleVal, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                                }
                                ++written;
                            }
                            else if (value is DateTime)
                            {
                                DateTime dt = (DateTime)value;
                                Lorvitor.UI.ExportUtilities.Excel.WriteCell(dateAttributes, writer, dt.ToOADate(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Date);
                                ++written;
                            }
                            else
                            {
                                double[] doubleArray = value as double[];
                                if (doubleArray != null)
                                {
                                    SignalColumn signalCol = c as SignalColumn;
                                    foreach (double val in doubleArray)
                                    {
                                        if (!Double.IsNaN(val))
                                        {
                                            double w = val;
                                            if (signalCol != null)
                                            {
                                                w = signalCol.ScaleValue(w);
                                            }
                                            Lorvitor.UI.ExportUtilities.Excel.WriteCell<double>(doubleAttributes, writer, w);
                                        }
                                        ++written;
                                        // The limit is checked inside the array loop too: a
                                        // 300-element array in the first column writes elements 0
                                        // to 255, then the outer check ends the row.
                                        if (written >= 256)
                                            break;
                                    }
                                }
                                else
                                {
                                    Lorvitor.UI.ExportUtilities.Excel.WriteCell<object>(standardAttributes, writer, value);
                                    ++written;
                                }
                            }
                            if (written >= 256)
                                break;
                            if (_cancelExport)
                                return;
                        }
                        writer.WriteEndElement();
                    }
                }
                // Closes SheetData and Worksheet, then the writer, so the worksheet part is
                // complete before the workbook part is written.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();

                // The workbook part is written last because the Sheet entry needs the relationship
                // ID of the finished worksheet part.
                writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(spreadSheet.WorkbookPart);
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Workbook());
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Sheets());
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.Sheet()
                {
                    Name = "Sheet1",
                    SheetId = 1U,
                    Id = spreadSheet.WorkbookPart.GetIdOfPart(workSheet)
                });
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();
            }
        }

        /// <summary>
        /// Writes one heading per exported position: plain columns their label, spectral signals
        /// with descriptions "source label (description)" per band, and other spectral signals the
        /// indices 0 to n-1, where n is the length of a one-sample read at position 1 of the first
        /// session.
        /// </summary>
        private void WriteHeadingRow(List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes, DocumentFormat.OpenXml.OpenXmlWriter writer)
        {
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());
            int written = 0;
            foreach (Column col in _model.Columns)
            {
                SignalColumn signalCol = col as SignalColumn;
                if (signalCol != null && signalCol.Signal != null &&
                    signalCol.Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived)
                {
                    var signal = signalCol.Signal;
                    if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                    {
                        var derivedSignal = signal.GetSource();
                        foreach (var desc in (signal as Lorvitor.ApplicationModel.IPowerbandDescriptions).Descriptions)
                        {
                            Lorvitor.UI.ExportUtilities.Excel.WriteCell<string>(attributes, writer,
                                $"{derivedSignal.Info.Label} ({desc})"); 
                        }
                        // For a described signal the counter counts the column once, after all its
                        // band headings are written, before the limit test.
                        if (++written > 255)
                            break;
                    }
                    else if (signal.Sessions.Count > 0)
                    {
                        var signalValues = signal.Sessions[0].ReadSamples(
                            1, 1, ReadOptions.None);
                        // Index headings stop once more than 255 cells are counted, as the data
                        // rows do at 256.
                        for (int k = 0; k < signalValues.Length; k++)
                        {
                            Lorvitor.UI.ExportUtilities.Excel.WriteCell<int>(attributes, writer, k);
                            if (++written > 255)
                                break;
                        }
                    }
                }
                else
                {
                    Lorvitor.UI.ExportUtilities.Excel.WriteCell<string>(attributes, writer, col.Label);
                    ++written;
                }
                // Ends the row after more than 255 cells, which stops further columns as well.
                if (written > 255)
                {
                    break;
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Follows WriteHeadingRow's layout, writing the column's units in brackets in place of
        /// each label.
        /// </summary>
        private void WriteUnitsRow(List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes, DocumentFormat.OpenXml.OpenXmlWriter writer)
        {
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row());
            int written = 0;
            foreach (Column col in _model.Columns)
            {
                SignalColumn signalCol = col as SignalColumn;
                if (signalCol != null && signalCol.Signal != null &&
                    signalCol.Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived)
                {
                    var signal = signalCol.Signal;
                    if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                    {
                        var derivedSignal = signal.GetSource();
                        foreach (var desc in (signal as Lorvitor.ApplicationModel.IPowerbandDescriptions).Descriptions)
                        {
                            Lorvitor.UI.ExportUtilities.Excel.WriteCell<string>(attributes, writer, "[" + col.Units + "]");
                        }
                        if (++written > 255)
                            break;
                    }
                    else if (signal.Sessions.Count > 0)
                    {
                        var signalValues = signal.Sessions[0].ReadSamples(
                            1, 1, ReadOptions.None);
                        for (int k = 0; k < signalValues.Length; k++)
                        {
                            Lorvitor.UI.ExportUtilities.Excel.WriteCell<string>(attributes, writer, "[" + col.Units + "]");
                            if (++written > 255)
                                break;
                        }
                    }
                }
                else
                {
                    Lorvitor.UI.ExportUtilities.Excel.WriteCell<string>(attributes, writer, "[" + col.Units + "]");
                    ++written;
                }
                if (written > 255)
                {
                    break;
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Counts exported columns with the same expansion as the heading row but without the 256
        /// cap: a plain column plus a spectral column with 4 bands gives 5.
        /// </summary>
        internal int GetColumnCount()
        {
            int result = 0;
            foreach (Column col in _model.Columns)
            {
                if (col is SignalColumn && (col as SignalColumn).Signal != null &&
                    (col as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived)
                {
                    ISignal signal = (col as SignalColumn).Signal;
                    if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                    {
                        foreach (var desc in (signal as Lorvitor.ApplicationModel.IPowerbandDescriptions).Descriptions)
                        {
                            ++result;
                        }
                    }
                    else if (signal.Sessions.Count > 0)
                    {
                        // Reads one sample at position 1 of the first session just to learn how
                        // many values each row of this signal holds.
                        var signalValues = signal.Sessions[0].ReadSamples(
                            1, 1, ReadOptions.None);
                        for (int k = 0; k < signalValues.Length; k++)
                        {
                            ++result;
                        }
                    }
                }
                else
                {
                    ++result;
                }
            }
            return result;
        }

        // similar to tab-delimited text format, but can be processed
        // in Excel right away without warnings or text import wizard
        private void ExportCSV(string path)
        {
            // Writes a heading line and a bracketed units line, then one line per visible row, all
            // comma-separated, in ASCII unless a Unicode CSV filter was chosen.
            StreamWriter writer = null;
            int rows = _model.RowCount;
            try
            {
                Encoding encoding = _exportUnicode ?
                    Encoding.Unicode : Encoding.ASCII;
                writer = new StreamWriter(path, false, encoding);
                string heading = string.Empty;
                string units = string.Empty;
                foreach (Column column in _model.Columns)
                {
                    // Spectral-averaged derived signals expand into several headings, by band
                    // descriptions when present and otherwise by element index.
                    if (column is SignalColumn && ((column as SignalColumn).Signal != null) &&
                      ((column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived))
                    {
                        // special case for 3d signal--should work in general now

                        ISignal signal = (column as SignalColumn).Signal;
                        if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                        {
                            CreateHeaderFrom3dDescriptions((SignalColumn)column, signal, ref heading, ref units, ",");
                        }
                        else
                        {
                            CreateHeaderFrom3dSignal((SignalColumn)column, signal, ref heading, ref units, ",");
                        }
                    }
                    else
                    {
                        // Commas in labels become semicolons so a label stays a single field.
                        heading += column.Label.Replace(",", ";") + ",";
                        units += "[" + column.Units + "],";
                    }
                }
                // µ becomes u so the unit stays readable in ASCII, where Encoding.ASCII writes
                // characters it cannot encode as "?"; the replacement also applies to Unicode
                // files.
                units = units.Replace("µ", "u");
                // Trim removes surrounding whitespace only; the comma after the last field stays
                // in place.
                writer.WriteLine(heading.Trim());
                writer.WriteLine(units.Trim());
                for (int i = 0; i < rows; ++i)
                {
                    if (_cancelExport)
                        return;
                    if (_model.IsRowVisible(i))
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (Column column in _model.Columns)
                        {
                            if (column is SignalColumn && ((column as SignalColumn).Signal != null) &&
                              ((column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived))
                            {
                                SignalColumn signalColumn = (SignalColumn)column;
                                string[] values = signalColumn.GetFormattedValues(i);
                                if (values != null)
                                {
                                    // not efficient but I don't want a separate function
                                    foreach (var value in values)
                                    {
                                        // Decimal commas become points so each value stays one
                                        // field: "3,5" is written as "3.5".
                                        sb.Append(value.Replace(",", "."));
                                        sb.Append(",");
                                    }
                                }
                            }
                            else
                            {
                                // Ordinary columns export their first formatted value with the
                                // same comma rule.
                                sb.Append(column.GetFormattedValues(i)[0].Replace(",", "."));
                                sb.Append(",");
                            }
                        }
                        // The line break added here is trimmed again before WriteLine adds its
                        // own, so each row ends with exactly one newline.
                        sb.AppendLine();
                        writer.WriteLine(sb.ToString().Trim());
                    }
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Appends one label and one bracketed unit per powerband description, each followed by the
        /// delimiter; labels take the source signal's label, as in "Source (desc)", with commas in
        /// the description turned into semicolons.
        /// </summary>
        private void CreateHeaderFrom3dDescriptions(Column column, ISignal signal, ref string labels, ref string units, string delimeter)
        {
            var signalDescription = signal as Lorvitor.ApplicationModel.IPowerbandDescriptions;
            var derivedSignal = signal.GetSource();
            var descriptions = signalDescription.Descriptions;
            foreach (var desc in descriptions)
            {
                labels += string.Format("{0} ({1}){2}",
                    derivedSignal.Info.Label,
                    desc.ToString().Replace(",", ";"),
                    delimeter);
                units += string.Format("[{0}]{1}",
                    (column as IColumn).Units,
                    delimeter);
            }
        }

        /// <summary>
        /// Reads one sample at position 0 of the first session to learn the vector length n, then
        /// appends labels 0 to n-1 with one unit each; no sessions or a null read adds nothing.
        /// </summary>
        private void CreateHeaderFrom3dSignal(Column column, ISignal signal, ref string labels, ref string units, string delimeter)
        {
            if (signal != null && signal.Sessions.Count > 0)
            {
                var signalValues = signal.Sessions[0].ReadSamples(
                    0, 1, ReadOptions.None);
                if (signalValues != null)
                {
                    for (int j = 0; j < signalValues.Length; ++j)
                    {
                        labels += j.ToString() + delimeter;
                        units += string.Format("[{0}]{1}",
                            (column as IColumn).Units,
                            delimeter);
                    }
                }
            }
        }

        /// <summary>
        /// Tab-delimited counterpart of ExportCSV; labels and values keep their commas because tabs
        /// separate the fields.
        /// </summary>
        private void ExportTextFile(string path)
        {
            StreamWriter writer = null;
            int rows = _model.RowCount;
            try
            {
                Encoding encoding = _exportUnicode ?
                    Encoding.Unicode : Encoding.ASCII;
                writer = new StreamWriter(path, false, encoding);
                string heading = string.Empty;
                string units = string.Empty;
                foreach (Column column in _model.Columns)
                {
                    if (column is SignalColumn && ((column as SignalColumn).Signal != null) &&
                      ((column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived))
                    {
                        // special case for 3d signal--should work in general now

                        ISignal signal = (column as SignalColumn).Signal;
                        if (signal is Lorvitor.ApplicationModel.IPowerbandDescriptions)
                        {
                            CreateHeaderFrom3dDescriptions((SignalColumn)column, signal, ref heading, ref units, "\t");
                        }
                        else
                        {
                            CreateHeaderFrom3dSignal((SignalColumn)column, signal, ref heading, ref units, "\t");
                        }
                    }
                    else
                    {
                        // Plain columns add their label and bracketed units, each followed by a
                        // tab.
                        heading += column.Label + "\t";
                        units += "[" + (column as IColumn).Units + "]\t";
                    }
                }
                // Trim drops the trailing tab, since a tab counts as whitespace; the µ replacement
                // happens after the heading line is written, so it affects units only.
                writer.WriteLine(heading.Trim());
                units = units.Replace("µ", "u");
                writer.WriteLine(units.Trim());
                for (int i = 0; i < rows; ++i)
                {
                    if (_cancelExport)
                        return;
                    if (_model.IsRowVisible(i))
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (Column column in _model.Columns)
                        {
                            if (column is SignalColumn && ((column as SignalColumn).Signal != null) &&
                              ((column as SignalColumn).Signal.Info.SourceType == SourceType.NumericalSpectralAveragedDerived))
                            {
                                SignalColumn signalColumn = (SignalColumn)column;
                                string[] values = signalColumn.GetFormattedValues(i);
                                if (values != null)
                                {
                                    // not efficient but I don't want a separate function
                                    foreach (var value in values)
                                    {
                                        sb.Append(value);
                                        sb.Append("\t");
                                    }
                                }
                            }
                            else
                            {
                                sb.Append(column.GetFormattedValues(i)[0]);
                                sb.Append("\t");
                            }
                        }
                        // Trim again removes the tab after the last field.
                        writer.WriteLine(sb.ToString().Trim());
                    }
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }


        public override bool CanExport => true;

        public override bool CanPrint => false;
        public override ISheetPlugin Plugin => new DataSpreadSheetPlugin();

        /// <summary>
        /// Add, Insert and Remove accept only Column instances; other IColumn implementations and
        /// null are ignored without error.
        /// </summary>
        public void Add(IColumn column)
        {
            if (column != null && column is Column)
                _model.Add(column as Column);
        }

        public void Insert(IColumn column, int index)
        {
            if (column != null && column is Column)
                _model.Insert(index, column as Column);
        }

        public void Remove(IColumn column)
        {
            if (column != null && column is Column)
                _model.Remove(column as Column);
        }

        public TimeSpan EpochDuration => _model.EpochDuration;

        /// <summary>
        /// Builds a column and adds it to the grid only when asked; either way the caller gets it
        /// back, named with the "sign" prefix if it had no name.
        /// </summary>
        public IColumn CreateSignalColumn(IDerivedSignal signal, bool addToGrid)
        {
            Column col = CreateNewSignalColumn(signal);
            if (addToGrid)
                _model.Add(col);
            return col;
        }

        /// <summary>
        /// A non-null group replaces the scoring column's default group before the column is
        /// optionally added.
        /// </summary>
        public IColumn CreateScoringColummn(IEventGroup group, bool addToGrid)
        {
            ScoringColumn col = CreateNewScoringColumn();
            if (group != null)
                col.ScoringFormat.Group = group;
            if (addToGrid)
                _model.Add(col);
            return col;
        }

        public IColumn CreateFormulaColumn(string formula, bool addToGrid)
        {
            Column col = CreateNewFormulaColumn(formula);
            if (addToGrid)
                _model.Add(col);
            return col;
        }

        public bool TimeStampVisible
        {
            get { return this._model.TimeStampColumnVisible; }
            set { this._model.TimeStampColumnVisible = value; }
        }

        /// <summary>
        /// Builds a template from the current layout and links this sheet to it by ID when the
        /// model snapshot exists. The thumbnail is drawn by _control, so CreateUI must have run
        /// first.
        /// </summary>
        public ISheetTemplate CreateTemplateFromSheet()
        {
            BraneRix.UI.Core.SignalSheetTemplate result = new BraneRix.UI.Core.SignalSheetTemplate();
            result.SheetModel = this.GetModel();
            if (result.SheetModel != null)
            {
                result.SheetModel.SetBaseTemplateID(result.ID);
                this._basedOnSheetID = result.ID;
            }
            result.IsOverviewSheet = this.IsOverviewSheet;
            result.IsGridSheet = true;
            result.Thumbnail = this._control.GetThumbnail(new Size(96, 120));
            return result;
        }

        /// <summary>
        /// Only a confirmed dialog registers the template, records it as CreateTemplate and renames
        /// the sheet to the template's name.
        /// </summary>
        public void AddTemplateFromSheet()
        {
            using (BraneRix.UI.Forms.Dialogs.NewSignalTemplateDialog dlg = new BraneRix.UI.Forms.Dialogs.NewSignalTemplateDialog(Workspace.Application))
            {
                ISheetTemplate template = this.CreateTemplateFromSheet();
                dlg.Template = template;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Workspace.Application.Templates.AddTemplate(template);
                    this.CreateTemplate = template;
                    Name = template.Name;
                }
            }
        }

        #region IColumnSheet Members

        /// <summary>
        /// Returns a new array of the model's columns, so adding or removing entries in it leaves
        /// the grid unchanged.
        /// </summary>
        public IColumn[] Columns
        {
            get
            {
                List<Column> Columns = new List<Column>();
                Columns.AddRange(this._model.Columns);
                IColumn[] result = Columns.ToArray();
                return result;
            }
        }

        /// <summary>
        /// Builds the default column for a type key and replaces its property bag with the given
        /// one; an unknown key returns null.
        /// </summary>
        public IColumn Create(string type, PropertyBag properties)
        {
            IColumn result = GetDefaultColumn(type);
            if (result != null)
            {
                result.Properties = properties;
            }
            return result;
        }

        public string[] ColumnTypes => ColumnUtilities.ColumnTypes;

        /// <summary>
        /// Keys are matched exactly. Signal, marker and bout columns are built with a null signal
        /// or format, and keys not listed here, such as formula or epoch number, give null.
        /// </summary>
        private IColumn GetDefaultColumn(string type)
        {
            switch (type)
            {
                case "SignalGrid.SignalColumn":
                    return this.CreateNewSignalColumn(null);
                case "SignalGrid.MarkerColumn":
                    return this.CreateNewMarkerColumn(null);
                case "SignalGrid.BoutColumn":
                    return this.CreateNewBoutColumn(null);
                case "SignalGrid.ScoringColumn":
                    return this.CreateNewScoringColumn();
                case "SignalGrid.TimeStampColumn":
                    return new TimeStampColumn(this._model);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the property bag of a freshly built default column, or null for an unknown type
        /// key.
        /// </summary>
        public PropertyBag GetDefaultColumnProperties(string type)
        {
            IColumn col = this.GetDefaultColumn(type);
            if (col != null)
            {
                return col.Properties;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Forwards a sync time to the grid; without a control the call has no effect.
        /// </summary>
        public void SetSyncTime(DateTime time)
        {
            if (this._control != null)
            {
                this._control.SetSyncTime(time);
            }
        }

        /// <summary>
        /// The flag is stored even without a control; when one exists it is told at once.
        /// </summary>
        public bool IsTimeSynched
        {
            get { return _isTimeSynced; }
            set
            {
                _isTimeSynced = value;
                if (_control != null)
                {
                    _control.SetIsTimeSynced(value);
                }
            }
        }

        public override bool IsVisible
        {
            get => base.IsVisible;
            set
            {
                // Setting the same value returns early, so the control is notified only on real
                // changes.
                if (base.IsVisible == value)
                {
                    return;
                }
                base.IsVisible = value;
                // When a synced sheet becomes visible, the grid jumps to the workspace's current
                // sync time.
                if (base.IsVisible && _isTimeSynced && _control != null)
                {
                    _control.SetSyncTime(Workspace.SyncTime);
                }
                if (_control != null)
                {
                    _control.OnVisibleChange();
                }
            }
        }

        /// <summary>
        /// Without a control every column reports a width of 100, which is what GetModel saves in
        /// that case.
        /// </summary>
        internal int GetColumnWidth(Column column)
        {
            if (_control != null)
            {
                return _control.GetColumnWidth(column);
            }
            return 100;
        }

        internal void SetColumnWidth(int index, int width)
        {
            // Indexes at or beyond the column count are ignored, as is any call before CreateUI.
            if (_control != null && this._model.Columns.Length > index)
            {
                _control.SetColumnWidth(_model.Columns[index], width);
            }
        }

        /// <summary>
        /// Marks as invalid everything outside the active statistics' in-analysis periods by
        /// inverting them within Period.Any, then drops cached cells so the grid redraws with the
        /// new periods. Does nothing until the workspace has loaded.
        /// </summary>
        void UpdateInvalidPeriods()
        {
            if (Workspace.IsLoaded)
            {
                var analysisType = Workspace.Statistics.Active.InAnalysis.Periods;
                var periods = analysisType.Content.Inverted(Period.Any);
                _model.SetInvalidPeriods(periods);
                if (_control != null)
                {
                    _control.InvalidateCache();
                }
            }
        }
    }
}
