/*
 * Hosts a batch run of one chosen workflow over a list of recordings, inside a sheet of a larger
 * workspace. A caller assigns Sheet, which fills the workflow combo box and subscribes to engine
 * and workspace events, then sets RecordingEntries to fill the recordings list. Clicking Run
 * creates a time-stamped output folder, watches it for files, and starts an asynchronous batch
 * runner whose start, stop and done events arrive on other threads and are marshalled to the UI
 * thread before touching controls. The selected workflow's ID is kept in application settings
 * under "SelectedWorkflow", so the combo box can restore it after each repopulation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.IO;
using BraneRix.UI.Forms;
using System.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.ApplicationModel;
using BraneRix.UI.BatchProcessing.Properties;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// User control that runs a workflow over a batch of recordings
    /// </summary>
    public partial class BatchRunnerControl : UserControl
    {
        /// <summary>
        /// Owning sheet; its Workspace provides the application, workflow engine, settings and
        /// sheet list used throughout.
        /// </summary>
        private BatchRunnerSheet _sheet;
        /// <summary>
        /// Non-null only while a batch is running: set in StartBatchRunner and cleared in
        /// OnBatchRunDone, which makes it both the run handle and the IsRunning flag.
        /// </summary>
        private IBatchWorkflowRunner _batchRunner;
        /// <summary>
        /// Engine instance of the workflow chosen in the combo box; it is what StartBatchRunner
        /// runs and what the edit link clones.
        /// </summary>
        private IWorkflowProtocol _selectedWorkflow;
        /// <summary>
        /// Root folder under the user's documents; every run gets its own subfolder beneath it.
        /// </summary>
        private readonly string _exportPath;
        /// <summary>
        /// Output folder of the current or most recent run, read by the folder watcher handler to
        /// list result files.
        /// </summary>
        private string _currentDirecotry;
        /// <summary>
        /// Watches _currentDirecotry so the Output tab refreshes as the runner writes files;
        /// replaced on every run.
        /// </summary>
        private FileSystemWatcher _folderWatcher;
        /// <summary>
        /// System large-icon list that supplies per-file-type icons for the results view.
        /// </summary>
        private readonly SystemImageList _largeImageList;
        /// <summary>
        /// Recordings queued for the batch; UpdateListView mirrors them into the recordings list
        /// with each row's Tag pointing back to its entry.
        /// </summary>
        private List<BatchEntry> _batchEntries;
        /// <summary>
        /// Editor sheet opened by the edit link; non-null while it is open, which blocks a second
        /// editor from being opened.
        /// </summary>
        private WorkflowEditorSheet _editSheet;
       
        /// <summary>
        /// Instantiates a new class
        /// </summary>
        public BatchRunnerControl()
        {
            //This call is required by the designer.
            InitializeComponent();
            // Builds the export root from the Personal special folder plus a resource-supplied
            // folder name and makes sure it exists before any run needs it.
            var myDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _exportPath = Path.Combine(myDocs, Properties.Resources.MyWorkflowRuns);
            if (Directory.Exists(_exportPath) == false)
            {
                Directory.CreateDirectory(_exportPath);
            }

            // Attaches the system icon list to the results view so OnFolderChanged can use icon
            // indices from it.
            _largeImageList = new SystemImageList(SystemImageListSize.LargeIcons);
            SystemImageListHelper.SetListViewImageList(_resultsListView, _largeImageList, false);

            // Watcher and runner are disposed when the control goes away, via
            // BatchRunnerControlDisposed.
            Disposed += BatchRunnerControlDisposed;
            _resultsListView.SelectedIndexChanged += new EventHandler(OnResultsListViewSelectedIndexChanged);
        }

       

        /// <summary>
        /// Open and Show in Explorer act on the first selected result, so they are enabled only
        /// while a result is selected.
        /// </summary>
        void OnResultsListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_resultsListView.SelectedItems.Count > 0)
            {
                var item = _resultsListView.SelectedItems[0];
                if (item != null)
                {
                    _openLinkButton.Enabled = true;
                    _showInExplorerLinkButton.Enabled = true;
                }
            }
            else
            {
                _openLinkButton.Enabled = false;
                _showInExplorerLinkButton.Enabled = false;
            }
        }
        
        /// <summary>
        /// Releases the folder watcher and any runner still alive when the control is disposed.
        /// </summary>
        void BatchRunnerControlDisposed(object sender, EventArgs e)
        {
            if (_folderWatcher != null)
                _folderWatcher.Dispose();

            if (_batchRunner != null)
                _batchRunner.Dispose();

        }

        /// <summary>
        /// Assigning a sheet repopulates the combo box and subscribes to WorkflowUpdated and
        /// CanOpenRecording; assigning null removes those handlers from the previous sheet's
        /// workspace when it had one.
        /// </summary>
        public BatchRunnerSheet Sheet
        {
            get { return _sheet; }
            set
            {
                if ((value == null && _sheet != null) && (_sheet.Workspace != null))
                {
                    _sheet.Workspace.Application.WorkflowEngine.WorkflowUpdated -= OnWorkflowUpdated;
                    _sheet.Workspace.CanOpenRecording -= Workspace_CanOpenRecording;
                }

                _sheet = value;
                if (_sheet != null)
                {
                    PopulateWorkflowComboBox();
                    _sheet.Workspace.Application.WorkflowEngine.WorkflowUpdated += OnWorkflowUpdated;
                    _sheet.Workspace.CanOpenRecording += Workspace_CanOpenRecording;
                }
            }
        }

        /// <summary>
        /// While this control is attached, any attempt to open a recording in the sheet's workspace
        /// is refused with a message owned by the workspace window, and the event is cancelled.
        /// </summary>
        void Workspace_CanOpenRecording(object sender, CancelEventArgs e)
        {
            var owner = ((IServiceProvider)_sheet.Workspace).GetService(typeof(IWin32Window)) as IWin32Window;
            MessageBox.Show(owner, "You cannot open a recording while the batch processing sheet is open.");
            e.Cancel = true;
        }
      
        /// <summary>
        /// Saves the updated workflow's ID as the selection before repopulating, so
        /// PopulateWorkflowComboBox reselects that workflow rather than the previous one.
        /// </summary>
        void OnWorkflowUpdated(object sender, WorkflowEventArgs e)
        {
            if (_sheet != null && _sheet.Workspace != null)
            {
                _sheet.Workspace.Application.Settings.SetStringValue("SelectedWorkflow", e.Protocol.Info.ID.ToString());
            }
            PopulateWorkflowComboBox();
        }

        #region Workflow Management

        /// <summary>
        /// Chooses the item to select in this order: the ID saved in settings, else the currently
        /// selected item when no usable saved ID exists, else the first workflow; with no workflows
        /// nothing is selected.
        /// </summary>
        private void PopulateWorkflowComboBox()
        {
            var selectedWorkflowId = Guid.Empty;
            if (_sheet != null)
            {
                var lastId = _sheet.Workspace.Application.Settings.GetStringValue("SelectedWorkflow", string.Empty);
                if (string.IsNullOrEmpty(lastId) == false)
                {
                    // A failed parse leaves selectedWorkflowId as Guid.Empty, which makes the
                    // current combo selection the fallback below.
                    Guid.TryParse(lastId, out selectedWorkflowId);
                }
            }

            if (_workflowComboBox.SelectedItem != null && selectedWorkflowId == Guid.Empty)
            {
                var selectedWorkflow = (IWorkflowProtocol) _workflowComboBox.SelectedItem;
                selectedWorkflowId = selectedWorkflow.Info.ID;
            }

            bool foundWorkflow = false;
            object foundWorkflowObject = null;
            // The list is rebuilt from the engine every time, so deleted or renamed workflows
            // disappear; setting SelectedItem afterwards raises the value-changed handler.
            _workflowComboBox.Items.Clear();
            if (_sheet.Workspace != null)
            {
                var workflows = _sheet.Workspace.Application.WorkflowEngine.Workflows.ToArray();
                foreach (var p in workflows)
                {
                    _workflowComboBox.Items.Add(p);
                    // CompareTo returning 0 means equal IDs; if several workflows share an ID, the
                    // last one seen is selected.
                    if (selectedWorkflowId.CompareTo(p.Info.ID) == 0)
                    {
                        foundWorkflow = true;
                        foundWorkflowObject = p;
                    }
                }

                if (foundWorkflow == false)
                {
                    if (workflows.Length > 0)
                        _workflowComboBox.SelectedItem = workflows[0];
                }
                else
                {
                    _workflowComboBox.SelectedItem = foundWorkflowObject;
                }

            }
        }

        /// <summary>
        /// Looks the chosen item up again by ID in the engine, so the panel and _selectedWorkflow
        /// get the engine's current instance; if the lookup fails the previous selection stays in
        /// place.
        /// </summary>
        void OnSelectedWorkflowComboValueChanged(object sender, EventArgs e)
        {
            var protocol = _workflowComboBox.SelectedItem as IWorkflowProtocol;
            if (protocol != null)
                protocol = _sheet.Workspace.Application.WorkflowEngine.Find(protocol.Info.ID);
            // Runner visuals belong to the old workflow, so they are cleared before the panel is
            // switched.
            _workflowPanel.RemoveRunners();

            if (protocol != null)
            {
                _selectedWorkflow = protocol;
                _workflowPanel.Workflow = protocol;

                //Save it for later
                if (_sheet != null && _workflowComboBox.SelectedItem != null)
                {
                    _sheet.Workspace.Application.Settings.SetStringValue("SelectedWorkflow", protocol.Info.ID.ToString());
                }
            }

            // The edit link stays enabled once any workflow has been selected, even if this
            // particular lookup failed.
            if (_selectedWorkflow == null)
            {
                _editWorkflowLink.Enabled = false;
            }
            else
            {
                _editWorkflowLink.Enabled = true;
            }
        }

        #endregion

        #region RunWorkflow Button
        /// <summary>
        /// The same button starts and cancels: when a runner exists the click only asks it to stop,
        /// and OnBatchRunDone later resets the button text and links.
        /// </summary>
        void OnRunWorkflowButtonClick(object sender, EventArgs e)
        {
            if (_batchRunner != null)
            {
                _batchRunner.Stop();
                return;
            }

            // Example folder name: the long date string, a space, then the 12-hour time as in
            // "03.15.42"; two starts within the same second reuse the same folder.
            _runWorkflowButton.Text = Properties.Resources.WorkflowCancel;

            //Each batch workflow has it's own output folder
            _currentDirecotry = Path.Combine(_exportPath, DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToString("hh.mm.ss"));
            if (!(Directory.Exists(_currentDirecotry)))
            {
                Directory.CreateDirectory(_currentDirecotry);
            }
            // Only the latest run's folder is watched, so the previous watcher is released first.
            if (_folderWatcher != null)
            {
                _folderWatcher.Dispose();
            }
            _folderWatcher = new FileSystemWatcher(_currentDirecotry);
            _folderWatcher.Changed += OnFolderChanged;
            _folderWatcher.EnableRaisingEvents = true;

            _loggingTabPage.Select();

            // With no recordings assigned, the folder and watcher are set up but no runner is
            // started.
            if (_batchEntries == null)
                return;

            var recordingLocations = _batchEntries.Select(entry => entry.Location).ToList();

            // Clears the old log and results and locks the workflow links so the workflow cannot
            // be changed or edited during the run.
            _loggingTextBox.Text = string.Empty;
            _resultsListView.Items.Clear();
            _openLinkButton.Enabled = false;
            _showInExplorerLinkButton.Enabled = false;
            _newWorkflowLink.Enabled = false;
            _manageWorkflowLink.Enabled = false;
            _editWorkflowLink.Enabled = false; 

            StartBatchRunner(recordingLocations);

            //Notify the sheet we started
            if (BatcherRunning != null)
                BatcherRunning(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds every row from _batchEntries: a one-based number, subject ID, formatted
        /// recording date or blank, path, and "Idle" as the starting status; UpdateStatus later
        /// rewrites that fifth column.
        /// </summary>
        void UpdateListView()
        {
            _recordingsListView.BeginUpdate();
            _recordingsListView.Items.Clear();
            if (_batchEntries != null)
            {
                int i = 0;
                foreach (var entry in _batchEntries)
                {
                    string date = string.Empty;
                    if (entry.Entry.RecordingDate != null)
                        date = Utilities.DateTimeToString(entry.Entry.RecordingDate.Value);

                    var item = new ListViewItem(new string[]
                    {
                        (i + 1).ToString(),
                        entry.Entry.SubjectID,
                        date,
                        entry.Entry.Path,
                        "Idle"
                    });
                    item.Tag = entry;
                    _recordingsListView.Items.Add(item);
                    i++;
                }
            }

            // Running and editing need at least one recording, so both controls follow the entry
            // count.
            if (_batchEntries.Count > 0)
            {
                _runWorkflowButton.Enabled = true;
                _editWorkflowLink.Enabled = true;
            }
            else
            {
                _runWorkflowButton.Enabled = false;
                _editWorkflowLink.Enabled = false;
            }

            _recordingsListView.EndUpdate();
            _recordingsListView.Refresh();

            // The placeholder link and the list view occupy the same docked space, so exactly one
            // of them is shown and brought to the front.
            if (_batchEntries == null || _batchEntries.Count == 0)
            {
                _noRecordingsSelectedLink.BringToFront();
                _noRecordingsSelectedLink.Visible = true;
                _recordingsListView.Visible = false;
            }
            else
            {
                _noRecordingsSelectedLink.SendToBack();
                _noRecordingsSelectedLink.Visible = false;
                _recordingsListView.Visible = true;
                _recordingsListView.BringToFront();
            }
        }

        /// <summary>
        /// Write-only: each assignment replaces the whole queue with fresh Pending entries and
        /// redraws the list; three recordings give rows numbered 1 to 3.
        /// </summary>
        public RecordingEntry[] RecordingEntries
        {
            set
            {
                _batchEntries = new List<BatchEntry>();
                foreach (var entry in value)
                {
                    var e = new BatchEntry();
                    e.Entry = entry;
                    e.Status = BatchEntryStatus.Pending;
                    _batchEntries.Add(e);
                }
                UpdateListView();
            }
        }

        /// <summary>
        /// FileSystemWatcher raises events on a worker thread, so the call is re-posted to the UI
        /// thread before the list is touched.
        /// </summary>
        void OnFolderChanged(object sender, FileSystemEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new FileSystemEventHandler(OnFolderChanged), new object[] { sender, e });
                return;
            }

            _resultsListView.BeginUpdate();
            _resultsListView.Items.Clear();

            // Lists only files directly in the run folder; each item's Tag keeps the full path for
            // the open and show-in-explorer actions.
            string[] dirImgs = Directory.GetFiles(_currentDirecotry);
            foreach (string file in dirImgs)
            {
                var lvi = new ListViewItem();
                lvi.Text = Path.GetFileName(file);
                lvi.ImageIndex = _largeImageList.IconIndex(file, true);
                lvi.Tag = file;

                _resultsListView.Items.Add(lvi);
            }
            _resultsListView.EndUpdate();
        }

        /// <summary>
        /// All three log channels and the line-break callback write into the same log text box.
        /// </summary>
        void StartBatchRunner(List<RecordingLocation> locations)
        {
            var logger = new GenericLogger(
                new GenericLogger.WriteOutDelegate(AppendToLog),
                new GenericLogger.WriteOutDelegate(AppendToLog),
                new GenericLogger.WriteOutDelegate(AppendToLog),
                 () => AppendToLog(Environment.NewLine)
                 );
            // Handlers are attached before StartAsynch so no start, stop or completion event is
            // missed.
            _batchRunner = _sheet.Workspace.Application.WorkflowEngine.CreateBatchRunner(_selectedWorkflow, locations.ToArray(), logger);
            _batchRunner.ExportPath = _currentDirecotry;
            _batchRunner.StartingWorkflow += OnRunnerStartingWorkflow;
            _batchRunner.StoppingWorkflow += OnRunnerStoppingWorkflow;
            _batchRunner.BatchRunDone += OnBatchRunDone;
            _batchRunner.StartAsynch();
        }

        private delegate void AppendToLogDelegate(string message);

        /// <summary>
        /// The runner logs from its own threads, so messages are posted to the UI thread and
        /// appended in the order they were posted.
        /// </summary>
        void AppendToLog(string message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AppendToLogDelegate(AppendToLog), new object[] { message });
                return;
            }

            _loggingTextBox.AppendText(message);
        }

        /// <summary>
        /// Runs on the UI thread; handlers are unwired before _batchRunner is cleared, since
        /// UnwireBatchRunner needs the reference.
        /// </summary>
        void OnBatchRunDone(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(OnBatchRunDone), new object[] { this, e });
                return;
            }

            _workflowPanel.RemoveRunners();
            UnwireBatchRunner();
            if (_batchRunner != null)
            {
                _batchRunner.Stop();
                _batchRunner = null;
            }
            // Restores the idle state: Run label, Output tab shown, and the workflow links enabled
            // again.
            _runWorkflowButton.Text = Properties.Resources.RunWorkflow;
            _tabControl.SelectedTab = _resultsPage;
            _newWorkflowLink.Enabled = true;
            _manageWorkflowLink.Enabled = true;
            _editWorkflowLink.Enabled = true;

            //Need to tell the consumer that we are done
            if (BatcherRunning != null)
                BatcherRunning(this, EventArgs.Empty);
        }

        /// <summary>
        /// True from StartBatchRunner until OnBatchRunDone clears the runner.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _batchRunner != null;
            }
        }

        /// <summary>
        /// Detaches this control's handlers from the current runner; does nothing when no runner
        /// exists.
        /// </summary>
        void UnwireBatchRunner()
        {
            if (_batchRunner != null)
            {
                _batchRunner.StartingWorkflow -= OnRunnerStartingWorkflow;
                _batchRunner.StoppingWorkflow -= OnRunnerStoppingWorkflow;
                _batchRunner.BatchRunDone -= OnBatchRunDone;
            }
        }

     

        /// <summary>
        /// Search throughh the files/folders in paths specified for possible recording paths
        /// </summary>
        List<string> ScanForRecordingPaths(string[] scanPaths)
        {
            var recordingPath = new List<string>();
            recordingPath.AddRange(scanPaths);
            foreach (var scanPath in scanPaths)
            {
                if (Directory.Exists(scanPath) == true)
                {
                    var subFolders = Directory.GetDirectories(scanPath);
                    foreach (var subFolder in subFolders)
                    {
                        recordingPath.Add(subFolder);
                    }
                }
            }
            return recordingPath;
        }

        public delegate void UpdateStatusHandler(BatchEntryStatus status, int index);

        /// <summary>
        /// Treats index as one-based: index 3 updates row 2, whose number column shows 3; an index
        /// past the last row is ignored.
        /// </summary>
        void UpdateStatus(BatchEntryStatus status, int index)
        {
            if ((index - 1) >= _recordingsListView.Items.Count)
                return;

            var item = _recordingsListView.Items[index - 1];
            // SubItems[4] is the Status column, the fifth column set up in UpdateListView.
            switch (status)
            {
                case BatchEntryStatus.Pending:
                    item.SubItems[4].Text = ("Pending");
                    break;
                case BatchEntryStatus.Running:
                    item.SubItems[4].Text = ("Running");
                    break;
                case BatchEntryStatus.Idle:
                    item.SubItems[4].Text = ("Idle");
                    break;
                case BatchEntryStatus.Finished:
                    item.SubItems[4].Text = ("Finished");
                    break;
            }
        }

        /// <summary>
        /// After marshalling, marks the runner's row Running and shows the runner in the workflow
        /// panel; the re-posted call does both on the UI thread.
        /// </summary>
        void OnRunnerStartingWorkflow(object sender, WorkflowRunArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(
                    new Action<object, WorkflowRunArgs>(OnRunnerStartingWorkflow), new object[] { sender, e }
                    );
                return;
            }
            else
            {
                UpdateStatus(BatchEntryStatus.Running, e.Runner.RunnerIdx);
            }
            _workflowPanel.AddRunner(e.Runner);
        }

        /// <summary>
        /// Mirror of the starting handler: marks the row Finished and removes the runner from the
        /// workflow panel.
        /// </summary>
        void OnRunnerStoppingWorkflow(object sender, WorkflowRunArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(
                    new Action<object, WorkflowRunArgs>(OnRunnerStoppingWorkflow), new object[] { sender, e }
                    );
                return;
            }
            else
            {
                UpdateStatus(BatchEntryStatus.Finished, e.Runner.RunnerIdx);
            }
            _workflowPanel.RemoveRunner(e.Runner);
        }



        #endregion
        #region Event Handlers

        /// <summary>
        /// Re-enables run and edit once a workflow is picked, but only when recordings are queued.
        /// </summary>
        private void _workflowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_batchEntries != null && _batchEntries.Count > 0)
            {
                _runWorkflowButton.Enabled = true;
                _editWorkflowLink.Enabled = true;
            }
        }

        private void OnPaintContentPanel(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens the first selected result file, whose full path is stored in the item's Tag.
        /// </summary>
        void OnResultListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var item = _resultsListView.SelectedItems[0];
            if (item != null)
            {
                var fileName = item.Tag.ToString();
                Utilities.OpenFile(fileName);
            }
        }

        /// <summary>
        /// Edits a clone so the engine's instance is not changed in place; the _editSheet check
        /// allows only one editor sheet at a time.
        /// </summary>
        void OnEditWorkflowLinkClick(object sender, EventArgs e)
        {
            if (_selectedWorkflow != null && _editSheet == null)
            {
                var clone = _sheet.Workspace.Application.WorkflowEngine.Clone(_selectedWorkflow);
                if (clone != null)
                {
                    _editSheet = new WorkflowEditorSheet(_sheet.Workspace, string.Empty);
                    _editSheet.SheetSaved += sheet_SheetSaved;
                    _editSheet.SheetClosing += sheet_SheetClosing;
                    _editSheet.Protocol = clone;
                    _sheet.Workspace.Sheets.Add(_editSheet, true);
                }
            }
        }

        /// <summary>
        /// Detaches from the closing editor and clears _editSheet so the edit link can open a new
        /// editor.
        /// </summary>
        void sheet_SheetClosing(object sender, EventArgs e)
        {
            _editSheet.SheetSaved -= sheet_SheetSaved;
            _editSheet.SheetClosing -= sheet_SheetClosing;
            _editSheet = null;
        }

        void sheet_SheetSaved(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a new editor sheet through the plugin registered under that identifier; nothing
        /// happens when it is not found.
        /// </summary>
        private void OnNewWorkflowLinkClick(object sender, EventArgs e)
        {
            var sheetPlugin = _sheet.Workspace.Application.SheetPlugins.FindSheet("BraneRix.WorkflowEditor");
            if (sheetPlugin != null)
            {
                _sheet.Workspace.AddNewSheet(sheetPlugin, true);
            }
        }

        /// <summary>
        /// Shows the dialog modally over the main form, then repopulates the combo box because
        /// workflows may have been added, removed or renamed there.
        /// </summary>
        private void OnManageWorkflowsLinkClick(object sender, EventArgs e)
        {
            var appService = ((IServiceProvider)_sheet.Workspace).GetService(typeof(IAppService)) as IAppService;
            if (appService != null)
            {
                var manageDialog = new ManageWorkflowsDialog();
                manageDialog.Workspace = _sheet.Workspace;
                manageDialog.ShowDialog(appService.MainForm);
                PopulateWorkflowComboBox();
                manageDialog.Dispose();
            }
        }

        public event EventHandler SelectRecordings;

        /// <summary>
        /// Asks the consumer to supply recordings; the consumer is expected to set RecordingEntries
        /// in response.
        /// </summary>
        private void _noRecordingsSelectedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (SelectRecordings != null)
            {
                SelectRecordings(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the first selected result using the full path in its Tag.
        /// </summary>
        private void _openLinkButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var item = _resultsListView.SelectedItems[0];
            if (item != null)
            {
                var fileName = item.Tag.ToString();
                Utilities.OpenFile(fileName);
            }
        }

        /// <summary>
        /// Browses to the sheet's OutputDir, not to the current run's folder.
        /// </summary>
        private void OnShowOutputDiecotry(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.BrowseToFolder(_sheet.OutputDir);
        }

        /// <summary>
        /// Browses to the selected result only when the file still exists on disk.
        /// </summary>
        private void _showInExplorerLinkButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_resultsListView.SelectedItems.Count > 0)
            {
                var item = _resultsListView.SelectedItems[0];
                if (item != null)
                {
                    var fileName = item.Tag.ToString();
                    if (File.Exists(fileName))
                    {
                        Utilities.BrowseToFile(fileName);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Event raised when the batch processing begins or ends
        /// </summary>
        public event EventHandler BatcherRunning;

        private void _recordingsListView_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedRecording();
        }

        /// <summary>
        /// Opens only with exactly one row selected, and uses a new workspace rather than
        /// _sheet.Workspace, on which this control's CanOpenRecording handler refuses openings.
        /// </summary>
        private void OpenSelectedRecording()
        {
            if (_recordingsListView.SelectedItems.Count == 1)
            {
                var batchEntry = _recordingsListView.SelectedItems[0].Tag as BatchEntry;
                if (batchEntry != null) //Possible it could be null if the user is dragging new paths in to the list
                {
                    var workspace = _sheet.Workspace.Application.NewWorkspace(false);
                    workspace.Open(batchEntry.Entry);
                }
            }
        }

        //Show the context menu if at least one item is selected
        private void _recordinglistContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Cancels the menu when nothing is selected; open and show act on a single recording,
            // so they are enabled only for exactly one selected row.
            if (_recordingsListView.SelectedItems.Count > 0)
            {
                openRecordingToolStripMenuItem.Enabled = (_recordingsListView.SelectedItems.Count == 1);
                showInExplorerToolStripMenuItem.Enabled = (_recordingsListView.SelectedItems.Count == 1);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void openRecordingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenSelectedRecording();
        }

        /// <summary>
        /// Shows the recording's folder only when its location is an existing directory.
        /// </summary>
        private void showInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_recordingsListView.SelectedItems.Count == 1)
            {
                var batchEntry = _recordingsListView.SelectedItems[0].Tag as BatchEntry;
                if (batchEntry != null) //Possible it could be null if the user is dragging new paths in to the list
                {
                    var path = batchEntry.Location.FullPath;
                    if (Directory.Exists(path))
                    {
                        Utilities.BrowseToFile(path);
                    }
                }
            }
        }

        /// <summary>
        /// After a Yes/No confirmation showing the selected count, removes each selected row
        /// together with its BatchEntry, keeping the list and the queue in step.
        /// </summary>
        private void removeFromQueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_recordingsListView.SelectedItems.Count > 0)
            {
                var dr = MessageBox.Show(this, String.Format("Remove {0} entries from the queue?", _recordingsListView.SelectedItems.Count), "Remove Entries", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.No)
                    return;

                _recordingsListView.BeginUpdate();
                foreach (ListViewItem item in _recordingsListView.SelectedItems)
                {
                    var batchEntry = item.Tag as BatchEntry;
                    if (batchEntry != null)
                    {
                        item.Remove();
                        _batchEntries.Remove(batchEntry);
                    }
                }
                _recordingsListView.EndUpdate();
            }
        }
    }
}
