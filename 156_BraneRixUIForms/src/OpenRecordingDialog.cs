/*
 * Lets the user pick a recording either from a library tab or by browsing folders, and exposes the
 * chosen scan result through Result. On the browse tab, each change of folder starts a
 * BackgroundWorker that scans the folder through the workspace application and builds list rows
 * off the UI thread. The rows are then marshalled back and shown only if the folder is still
 * current. Selecting a row, double-clicking it, or loading from the library stores the result in
 * _result, and the last two also close the dialog with OK. Two static fields carry the last folder
 * and the last tab between instances: FormClosing writes them and Load reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

using System.ComponentModel;
using System.IO;
using System.Threading;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Interop;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms
{
    public partial class OpenRecordingDialog : Form
    {
        /// <summary>
        /// Shared by all instances of the dialog. FormClosing sets it only when the dialog closes
        /// with OK, and Load reopens that folder; an empty value makes Load start at the computer
        /// view instead.
        /// </summary>
        static string _lastPath = string.Empty;
        /// <summary>
        /// True when the library tab (index 0) was showing when the dialog last closed; Load uses
        /// it to choose the starting tab.
        /// </summary>
        static bool _libraryVisible = true;

        /// <summary>
        /// Signatures used with Invoke so that ClearListView and InitializeListView can re-call
        /// themselves on the UI thread.
        /// </summary>
        delegate void ClearList(string path);
        delegate void InitializeList(List<ListViewItem> item, string path);

        /// <summary>
        /// The CurrentPathChanged handler is attached before Initialize, so any path change raised
        /// during initialization already starts a scan.
        /// </summary>
        public OpenRecordingDialog(IWorkspace workspace)
        {
            InitializeComponent();

            Workspace = workspace;
            _fileSystemListView.CurrentPathChanged += new EventHandler(OnCurrentPathChanged);
            _fileSystemListView.Initialize();

            // Make the recordings listview nice and wide when presenting it.
            _subjectNameColumn.Width = 140;
            _subjectIDColumn.Width = 100;
            _nameColumn.Width = 140;
            _recordingTypeColumn.Width = 100;
            _recordedOnColumn.Width = 140;

            // Only the last three columns are given explicit positions; the two subject columns
            // keep 0 and 1 from their order in the Columns collection.
            _nameColumn.DisplayIndex = 2;
            _recordingTypeColumn.DisplayIndex = 3;
            _recordedOnColumn.DisplayIndex = 4;

            toolStripSplitButton1.Text = Strings.DataLocations + "...";
            toolStripSplitButton1.Click += new EventHandler(OnManageLocations);
        }

        /// <summary>
        /// Once the management dialog closes, the tile list is rebuilt from settings so that any
        /// edits show at once.
        /// </summary>
        void OnManageLocations(object sender, EventArgs e)
        {
            using (ManageDataLocationsDialog dialog = new ManageDataLocationsDialog(_workspace.Application, false))
            {
                dialog.ShowDialog(this);

                UpdateDataLocations();
            }
        }

        /// <summary>
        /// Each path change clears the old rows, disables Open, shows the marquee and starts a new
        /// scan. The previous worker is asked to cancel and is dropped, and the UI thread pauses
        /// for 100 ms. Its late completion is ignored because OnScanWorkerDone acts only when the
        /// sender is _currentWorker.
        /// </summary>
        void OnCurrentPathChanged(object sender, EventArgs e)
        {
            _gotoTextBox.Text = _fileSystemListView.CurrentPath;
            _recordingsListView.Items.Clear();

            _openButton.Enabled = false;

            _scanningProgressBar.Visible = true;
            _noRecordingsLabel.Visible = false;

            if(_currentWorker != null)
            {
                _currentWorker.CancelAsync();

                Thread.Sleep(100);

                _currentWorker = null;
            }

            // The path is passed as the worker argument, so the background thread never reads it
            // from the control.
            BackgroundWorker worker = new BackgroundWorker();
            _currentWorker = worker;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(OnScanWorkerDoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnScanWorkerDone);
            worker.RunWorkerAsync(_fileSystemListView.CurrentPath);
        }

        /// <summary>
        /// Runs on a pool thread. A superseded worker still runs Scan to the end, and its items are
        /// discarded on completion.
        /// </summary>
        private void OnScanWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Returning here, or skipping the block when there is no workspace, leaves e.Result
            // null without cancelling. OnScanWorkerDone then passes null to InitializeListView,
            // which treats it as an empty scan.
            if(IsDisposed)
            {
                return;
            }

            if(_workspace != null)
            {
                // An empty or missing folder sets Cancel, so completion takes the ClearListView
                // path, which just hides the marquee.
                string folder = e.Argument as string;
                if(!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    IScanResult[] recordings = _workspace.Application.Scan(folder);

                    List<ListViewItem> items = new List<ListViewItem>();

                    // Each result becomes one row in column order: display name, subject ID,
                    // recording name without leading spaces, scan type, and start time or an empty
                    // string. An exception while reading one result drops only that row.
                    foreach (var r in recordings)
                    {
                        try
                        {
                            var item = new ListViewItem(new string[]
                            {
                                r.Info.DisplayName,
                                r.Info.SubjectInfo.ID,
                                r.Info.Storage.RecordingName.TrimStart(' '),
                                r.ScanType,
                                r.Info.RecordingStart.HasValue ? r.Info.RecordingStart.ToString() : string.Empty
                            });
                            item.Tag = r;
                            // Index 0 is the single image keyed in _recordingImageList.
                            item.ImageIndex = 0;
                            items.Add(item);
                        }
                        catch
                        {
                        }
                    }

                    e.Result = items;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The sender check discards completions from workers replaced by a later path change. An
        /// exception thrown in DoWork arrives as e.Error and takes the clear path.
        /// </summary>
        private void OnScanWorkerDone(object sender, RunWorkerCompletedEventArgs e)
        {
            if(sender != _currentWorker)
            {
                return;
            }

            if(!e.Cancelled && e.Error == null)
            {
                List<ListViewItem> items = (List<ListViewItem>) e.Result;
                InitializeListView(items, _fileSystemListView.CurrentPath);
            }
            else
            {
                ClearListView(_fileSystemListView.CurrentPath);
            }
        }
        
        /// <summary>
        /// The private setter also hands the workspace to the file-system list, so both use the
        /// same instance.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            private set
            {
                _workspace = value;
                _fileSystemListView.Workspace = value;
            }
        }
        #region Private Methods

        /// <summary>
        /// Rebuilds the tiles in a fixed order. First come Desktop, My Computer and Network Places,
        /// each with image 5. Then come the saved locations, and last each logical drive whose
        /// Win32API.GetDriveType result equals DRIVE_REMOTE, with image 3. The entries built here
        /// are flagged IsTemporary.
        /// </summary>
        private void UpdateDataLocations()
        {
            _dataLocationsListView.Items.Clear();

            // First, add the special locations...
            DataLocation desktop = new DataLocation();
            desktop.Name = Strings.Desktop;
            desktop.Location = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            desktop.IsTemporary = true;
            AddDataLocationToListView(desktop, 5);

            DataLocation computer = new DataLocation();
            computer.Name = Strings.MyComputer;
            computer.Location = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            computer.IsTemporary = true;
            AddDataLocationToListView(computer, 5);

            DataLocation network = new DataLocation();
            network.Name = Strings.MyNetworkPlaces;
            // A marker string rather than a path; the selection handler compares against this
            // exact text to call GoToMyNetworkPlaces.
            network.Location = "NetworkPlaces";
            network.IsTemporary = true;
            AddDataLocationToListView(network, 5);

            foreach (DataLocation location in _workspace.Application.Settings.DataLocations)
            {
                int imageIndex = GetImageIndex(location);
                AddDataLocationToListView(location, imageIndex);
            }

            string[] logicalDrives = Directory.GetLogicalDrives();
            foreach (String drive in logicalDrives)
            {
                if (Win32API.GetDriveType(drive) == Win32API.DRIVE_REMOTE)
                {
                    DataLocation location = new DataLocation();
                    location.Location  = drive;
                    location.Name = drive + " " + Strings.Network;
                    location.IsTemporary = true;
                    AddDataLocationToListView(location, 3);
                }
            }
        }

        /// <summary>
        /// The location path is shown as the tooltip, and archive locations get an extra line
        /// marking them as archives. The same index is used for both the state image and the normal
        /// image.
        /// </summary>
        private void AddDataLocationToListView(DataLocation location, int index)
        {
            ListViewItem item = _dataLocationsListView.Items.Add(location.Name);
            item.Tag = location;
            item.StateImageIndex = index;
            item.ImageIndex = index;
            item.ToolTipText = location.Location;
            if (location.IsArchive)
            {
                item.ToolTipText += "\r\n(" + Strings.Archive + ")";
            }
        }

        /// <summary>
        /// The UNC test runs first, so an archive on a \\ share still gets the network icon 3. For
        /// example, "\\srv\data" gives 3, an archive at "D:\Arch" gives 6 (down folder), and a
        /// plain "C:\Data" gives 0 (closed folder).
        /// </summary>
        private int GetImageIndex(DataLocation location)
        {
            int imageIndex = 0;
            if (location.Location.StartsWith(@"\\"))
            {
                // This is a UNC path.
                imageIndex = 3;
            }
            else if (location.IsArchive)
            {
                imageIndex = 6;
            }
            return imageIndex;
        }
        #endregion

        /// <summary>
        /// Only Return navigates to the typed path; other keys pass through unchanged.
        /// </summary>
        private void OnGotoFolderTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _fileSystemListView.GoToFolder(_gotoTextBox.Text);
            }
        }

        private void OnClickBack(object sender, EventArgs e)
        {
            _fileSystemListView.GoBack();
        }

        private void OnClickUpFolderButton(object sender, EventArgs e)
        {
            _fileSystemListView.GoUpAFolder();
        }

        /// <summary>
        /// Also called by the Open button with null args, which is fine because e is never read.
        /// Scans the active library entry's path and takes the first result whose subject ID equals
        /// the entry's, with a null SubjectID compared as an empty string. So a result with ID ""
        /// matches an entry with no subject ID, but not one with "S01". When nothing matches, this
        /// method neither sets DialogResult nor closes.
        /// </summary>
        private void OnLoadRecordingFromLibrary(object sender, LoadRecordingArgs e)
        {
            _result = null;
            if (_workspace != null)
            {
                IScanResult[] results = _workspace.Application.Scan(_libraryControl.ActiveEntry.Path);
                foreach (IScanResult r in results)
                {
                    var id = string.IsNullOrEmpty(_libraryControl.ActiveEntry.SubjectID) ? 
                        string.Empty : _libraryControl.ActiveEntry.SubjectID;
                    if (r.Info.SubjectInfo.ID == id)
                    {
                        _result = r;
                        break;
                    }
                }
            }

            // If no scan result matches, _result stays null.
            if (_result != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnSelectedRecordingChanged(object sender, EventArgs e)
        {
            if (_libraryControl.ActiveEntry != null)
            {
                _openButton.Enabled = true;
            }
            else
            {
                _openButton.Enabled = false;
            }
        }

        /// <summary>
        /// Hides the marquee only if the browse view is still on the scanned path, so a completion
        /// for an older folder leaves the new folder's display alone. The empty label appears only
        /// when no rows are present.
        /// </summary>
        private void ClearListView(string path)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ClearList(ClearListView), new object[] { path });
                return;
            }

            if (_fileSystemListView.CurrentPath == path)
            {
                _scanningProgressBar.Visible = false;
                if (_recordingsListView.Items.Count == 0)
                {
                    _noRecordingsLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Adds all rows in one BeginUpdate/EndUpdate batch and selects the first row. That
        /// selection raises SelectedIndexChanged, which stores its scan result in _result. A null
        /// or empty list shows the empty label only if the view has no rows.
        /// </summary>
        private void InitializeListView(List<ListViewItem> items, string path)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new InitializeList(InitializeListView), new object[] { items, path });
                return;
            }

            if (_fileSystemListView.CurrentPath == path)
            {
                _scanningProgressBar.Visible = false;
                if (items != null && items.Count > 0)
                {
                    _noRecordingsLabel.Visible = false;
                    _openButton.Enabled = true;
                    _recordingsListView.BeginUpdate();
                    foreach (ListViewItem i in items)
                    {
                        _recordingsListView.Items.Add(i);
                    }

                    if (_recordingsListView.Items.Count > 0)
                    {
                        _recordingsListView.Items[0].Selected = true;
                    }

                    _recordingsListView.EndUpdate();
                }
                else if (_recordingsListView.Items.Count == 0)
                {
                    _noRecordingsLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Shared with the Open button on the browse tab. A selected row whose tag is not an
        /// IScanResult leaves _result null and the dialog open.
        /// </summary>
        private void OnRecordingListViewDoubleClick(object sender, EventArgs e)
        {
            if (_recordingsListView.SelectedItems.Count > 0)
            {
                _result = _recordingsListView.SelectedItems[0].Tag as IScanResult;
                if (_result != null)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Setting a non-null result also moves the browse view to that recording's storage
        /// directory.
        /// </summary>
        public IScanResult Result
        {
            get { return _result; }
            set
            {
                _result = value;
                if (_result != null)
                {
                    _fileSystemListView.GoToFolder(_result.Info.Storage.Directory);
                }
            }
        }

        /// <summary>
        /// When the selection becomes empty, Open is disabled but _result keeps its last value. A
        /// selected row without an IScanResult tag changes nothing.
        /// </summary>
        private void OnRecordingListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_recordingsListView.SelectedItems.Count > 0)
            {
                if (_recordingsListView.SelectedItems[0].Tag is IScanResult)
                {
                    _result = _recordingsListView.SelectedItems[0].Tag as IScanResult;
                    if (Result != null)
                    {
                        _openButton.Enabled = true;
                    }
                    else
                    {
                        _openButton.Enabled = false;
                    }
                }
            }
            else
            {
                _openButton.Enabled = false;
            }
        }

        private void OnRecordingListViewSizeChanged(object sender, EventArgs e)
        {
            ResizeProgressBar();
        }

        /// <summary>
        /// Centres the bar horizontally over the recordings list and keeps its Y. For example, a
        /// list 400 wide and a bar 100 wide give X = 150.
        /// </summary>
        private void ResizeProgressBar()
        {
            if (_scanningProgressBar == null)
            {
                return;
            }
            _scanningProgressBar.Location = new System.Drawing.Point(_recordingsListView.Width / 2 - _scanningProgressBar.Width / 2, _scanningProgressBar.Location.Y);
        }

        private void _fileSystemListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                _fileSystemListView.GoBack();
            }
        }

        /// <summary>
        /// An async void event handler. The work after the await resumes later on the UI thread, so
        /// data locations appear only once the main library group has been set.
        /// </summary>
        private async void OpenRecordingDialog_Load(object sender, EventArgs e)
        {
            if (_libraryVisible)
            {
                _tabControl.SelectedIndex = 0;
            }
            else
            {
                _tabControl.SelectedIndex = 1;
            }

            string path = _lastPath;
            if (!string.IsNullOrEmpty(_lastPath))
            {
                _fileSystemListView.GoToFolder(path);
                _lastPath = path;
            }
            else
            {
                 _fileSystemListView.GotoComputer();
            }

            ResizeProgressBar();

            _dataLocationsListView.Items.Clear();

            // Without a workspace, the library and data-location tiles stay empty.
            if (_workspace != null)
            {
                _libraryControl.Indexer = _workspace.Application.RecordingIndexer;
                _libraryControl.Initialize(_workspace);
                await _libraryControl.SetActiveLibraryGroup(_workspace.Application.RecordingIndexer.LibraryManager.MainGroup);
                UpdateDataLocations();
            }
        }

        /// <summary>
        /// The folder is saved only on OK, so cancelled browsing does not change where the next
        /// dialog starts; the tab choice is saved on every close.
        /// </summary>
        private void OpenRecordingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                _lastPath = _fileSystemListView.CurrentPath;
            }

            _libraryVisible = _tabControl.SelectedIndex == 0;
        }

        /// <summary>
        /// Sends the click to the library-load path or the double-click path according to the
        /// visible tab.
        /// </summary>
        private void _openButton_Click(object sender, EventArgs e)
        {
            if (_tabControl.SelectedIndex == 0)
            {
                OnLoadRecordingFromLibrary(sender, null);
            }
            else if (_tabControl.SelectedIndex == 1)
            {
                OnRecordingListViewDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Re-checks Open for the newly shown tab: the library needs an active entry, and browsing
        /// needs a selected row.
        /// </summary>
        private void _tabControl_SelectedPageChanged(object sender, EventArgs e)
        {
            if (_tabControl.SelectedIndex == 0)
            {
                _openButton.Enabled = _libraryControl.ActiveEntry != null;
            }
            else if (_tabControl.SelectedIndex == 1)
            {
                _openButton.Enabled = _recordingsListView.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// The network marker is checked before GoToFolder, because it is not a real folder path.
        /// </summary>
        private void _dataLocationsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_dataLocationsListView.SelectedItems.Count > 0)
            {
                DataLocation location = _dataLocationsListView.SelectedItems[0].Tag as DataLocation;
                if (location != null)
                {
                    if (location.Location == "NetworkPlaces")
                    {
                        _fileSystemListView.GoToMyNetworkPlaces();
                        return;
                    }

                    _fileSystemListView.GoToFolder(location.Location);
                }
            }
        }

        /// <summary>
        /// Writes every tile into settings and saves them, including the temporary Desktop,
        /// computer, network and mapped-drive entries.
        /// </summary>
        private void SaveDataLocations()
        {
            if (Workspace != null)
            {
                List<DataLocation> locations = new List<DataLocation>();
                foreach (ListViewItem item in _dataLocationsListView.Items)
                {
                    locations.Add(item.Tag as DataLocation);
                }
                Workspace.Application.Settings.DataLocations = locations.ToArray();
                Workspace.Application.Settings.SaveSettings();
            }
        }

        private void _upOneLevelButton_Click(object sender, EventArgs e)
        {
            _fileSystemListView.GoUpAFolder();
        }

        private void OpenRecordingDialog_Resize(object sender, EventArgs e)
        {
            ResizeProgressBar();
        }
    }
}
