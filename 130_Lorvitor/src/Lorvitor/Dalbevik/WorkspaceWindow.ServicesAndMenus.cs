namespace Lorvitor.Dalbevik
{
    using Lorvitor.ApplicationModel;
    using Lorvitor.ApplicationModel.Settings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;
    using Lorvitor.ComponentModel.UI;
    using Lorvitor.DataManagement;
    using Lorvitor.Dalbevik.Commands;
    using Lorvitor.Dalbevik.Dialogs;
    using Lorvitor.Dalbevik.Docking;
    using Lorvitor.Dalbevik.Resources;
    using Lorvitor.SystemUI;
    using Lorvitor.SystemUI.Dialogs;
    using BraneRix.UI.Core;
    using BraneRix.UI.Forms;
    using BraneRix.UI.Forms.Controls;
    using BraneRix.UI.Forms.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Lorvitor.CommonImages;
    using LorvitorConstants = Lorvitor.ComponentModel.Constants;
    using Thread = System.Threading.Thread;
    using LorvitorAboutDialog = BraneRix.Viewer.AboutDialog;

    /// <summary>
    /// LORVITOR thin client user interface.
    /// </summary>
    public partial class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser, INotifyAsynchWorkDone, IMenuService, IMarkerChangedService, IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices, IDispatcher
    {
        #region Public methods

        private async Task InternalLoadRecording(BraneRix.UI.Core.Workspace workspace, IScanResult scanResult, Action<IWorkspace> onRecordingLoadedDelegate = null)
        {
            // A fresh token source is created on every call, even one rejected by the guard below,
            // so a cancel issued during a load is lost if another load is attempted meanwhile; the
            // cancellation check after loading reads this same field.
            _loadRecordingCancellationTokenSource = new CancellationTokenSource();

            // Don't attempt to re-load a recording while in the process or if nothing is
            // there to load.
            if (_isLoadingRecording || workspace == null)
            {
                return;
            }

            // Prepare to load the recording.
            _isLoadingRecording = true;

            LoadManager loadManager;
            IRecording recording;

            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID());

                // Allow the load manager to read in all the relevant files and create
                // all the objects needed by the recording and its recorded signals.
                loadManager =
                    new LoadManager(scanResult,
                                    _workspace.Properties,
                                    _workspace.Application.DefaultWritableFileFormat,
                                    _workspace.Application.Plugins,
                                    true)
                    {
                        RecordingPeriodIsDefinedBySignalsOnly = _application.Settings.RecordingPeriodIsDefinedBySignalsOnly
                    };

                //makes no difference for cloud recordings
                await Task.Run(async () =>
                {
                    // Loading runs on a thread-pool thread so the window keeps pumping messages;
                    // everything after the await resumes on the UI thread, which the workspace and
                    // sheet calls below rely on.
                    await loadManager.Load(_loadRecordingCancellationTokenSource.Token);
                });

                // Validation runs after loading and inside the same try, so a recording that loads
                // but fails validation takes the same close-and-report path as a read failure.
                loadManager.Validate();

                // Extract the loaded recording from the manager when it all goes well.
                recording = loadManager.Recording;

                // Update the user interface.
                workspace.LoadLogger.LogAction(Strings.IndexingRecording);
                workspace.LoadLogger.LogAction(Strings.InitalizingUI);
            }
            catch (System.Exception ex) when (!(ex is System.ComponentModel.LicenseException))
            {
                // License exceptions are excluded by the filter and propagate to the caller
                // without resetting the loading flag or closing the workspace.
                _logger.Error("Failed loading recording", ex);
                // Close all loaded data and abandon recording.
                if (LorvitorConstants.Settings.CloudMode == Lorvitor.ComponentModel.Mode.CloudMode.Cloud)
                {
                    // In cloud mode only a cloud workspace is closed with its own error message;
                    // any other workspace type gets no message and no close here.
                    if (this._workspace is CloudWorkspace c)
                    {
                        c.ShowErrorMessageAndClose();
                    }
                }
                else
                {
                    await CloseRecordingAndCreateNew();
                    // Show an error about a failure loading the recording.
                    ShowLoadingFailureMessageBox();
                }

                // Clearing the flag on failure allows the next load attempt; without it every
                // later call would return at the guard.
                _isLoadingRecording = false;
                return;
            }
            _markers = null;

            // A cancelled load returns without clearing the loading flag, so later loads stay
            // blocked until something else resets it.
            if (_loadRecordingCancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            try
            {
                if (recording != null)
                {
                    await workspace.EndLoad(recording);
                    _isLoadingRecording = false;

                    if (onRecordingLoadedDelegate != null)
                    {
                        onRecordingLoadedDelegate(workspace);
                    }

                    //restore timeline to same window spans in case these are changed
                    // while rebuilding the links
                    var signalSheets = _workspace.Sheets.OfType<ISignalSheet>();
                    // Window spans are captured before the links are rebuilt and written back
                    // afterwards, because rebuilding can change them. A sheet showing 30 seconds
                    // keeps 30 seconds after the rebuild.
                    var signalSheetsWindowSpans = new Dictionary<ISignalSheet, TimeSpan>();
                    foreach (var signalSheet in signalSheets)
                    {
                        signalSheetsWindowSpans.Add(signalSheet, signalSheet.TimeAxis.WindowSpan);
                    }

                    //need to rebuild T1 and T2 after recording has been loaded
                    _dockingContainer.TabManager.TabPanel.UpdateLinks(_workspace);

                    //restore window spans
                    foreach (var keyValue in signalSheetsWindowSpans)
                    {
                        keyValue.Key.TimeAxis.WindowSpan = keyValue.Value;
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Caught exception while loading a recording", ex);
                // Falls through to the shared failure message below, so both a null recording and
                // an exception end in the same dialog.
                await CloseRecordingAndCreateNew();
                // Continue through to displaying an error.
            }

            // Let the user know the load process has failed.
            ShowLoadingFailureMessageBox();

            _isLoadingRecording = false;
        }

        /// <summary>
        ///     Shows the recording browser and returns the result of the dialog box.
        /// </summary>
        /// <returns>
        ///     An instance of the <see cref="IScanResult"/> interface if the <see cref="DialogResult"/> returned from the
        ///     dialog box is <see cref="DialogResult.OK"/>; otherwise null.
        /// </returns>
        public IScanResult BrowseForRecording()
        {
            using (var recordingBrowser = new BraneRix.UI.Forms.OpenRecordingDialog(this._workspace))
            {
                IScanResult scanResult = null;
                if (recordingBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    scanResult = recordingBrowser.Result;
                }
                return scanResult;
            }
        }
        #endregion

        #region Event Handlers

        void OnWorkspaceTabClosed(object sender, EventArgs e)
        {
            // The direct cast throws for a sender that is not a docking tab; the null check only
            // covers a null sender.
            DockingTab tab = (DockingTab)sender;
            if (tab != null)
            {
                _workspace.Sheets.Close(tab.Sheet);
            }
        }

        void OnWorkspaceActiveTabChanged(object sender, EventArgs e)
        {
            // Any missing link in the chain clears the active sheet, so the workspace never keeps
            // a sheet whose tab is gone.
            if (_dockingContainer != null && _dockingContainer.TabManager != null && _dockingContainer.TabManager.ActiveTab != null)
            {
                var sheet = _dockingContainer.TabManager.ActiveTab.Sheet;
                _workspace.ActiveSheet = sheet;
                if (sheet.ShowTab)
                {
                    _logger.DebugFormat("Showing tool strip for sheet : {0}, Type : {1}", sheet.Name, sheet.GetType().FullName);
                    this.ShowToolStrip(true);
                }
                else
                {
                    _logger.DebugFormat("Hiding tool strip for sheet : {0}, Type : {1}", sheet.Name, sheet.GetType().FullName);
                    this.ShowToolStrip(false);
                }
            }
            else
            {
                _workspace.ActiveSheet = null;
            }

        }

        void OnTabManagerShowContextMenu(TabPanel control, Point position)
        {
            var sheet = _workspace.ActiveSheet;
            if (sheet != null)
            {
                ContextMenuStrip contextMenu = new ContextMenuStrip();

                if (sheet.Plugin.AllowClose)
                {
                    contextMenu.Items.Add(new ToolStripMenuItem(Strings.Close, null, new EventHandler(OnCloseActiveSheet)));
                }
                contextMenu.Items.Add(new ToolStripMenuItem(Strings.CloseOthers, null, new EventHandler(OnCloseOtherSheets)));
                if (sheet.CanRename)
                {
                    contextMenu.Items.Add(new ToolStripSeparator());
                    contextMenu.Items.Add(new ToolStripMenuItem(Strings.RenameSheet, null, new EventHandler(OnRenameSheet)));
                }

                // Sheets may add their own items, so the menu is shown only if at least one item
                // exists after that.
                _workspace.ActiveSheet.AddContextMenuItems(contextMenu.Items);

                if (contextMenu.Items.Count > 0)
                {
                    contextMenu.Show(control, position);
                }
            }
        }

        void OnRenameSheet(object sender, EventArgs args)
        {
            using (Dialogs.RenameSheetDialog dialog = new Dialogs.RenameSheetDialog())
            {
                dialog.SheetName = _workspace.ActiveSheet.Name;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _workspace.ActiveSheet.Name = dialog.SheetName;
                }
            }
        }

        void OnCloseActiveSheet(object sender, EventArgs args)
        {
            var activeSheetTab = _dockingContainer.TabManager.ActiveTab;
            // Tabs whose plugin category is None are never closed from this menu.
            if (activeSheetTab.Sheet.Plugin.Category != SheetCategory.Static)
            {
                activeSheetTab.Close();
            }


        }

        void OnCloseOtherSheets(object sender, EventArgs args)
        {
            List<DockingTab> tabsToRemove = new List<DockingTab>();
            //get tabs
            foreach (var tab in _dockingContainer.TabManager.Tabs)
            {
                // Tabs are collected first and closed afterwards, because closing a tab while
                // enumerating the tab collection would modify it.
                if (tab.Sheet.Plugin.Category != SheetCategory.Static && tab != _dockingContainer.TabManager.ActiveTab)
                {
                    tabsToRemove.Add(tab);
                }
            }

            foreach (var tabToRemove in tabsToRemove)
            {
                tabToRemove.Close();
            }
        }

        async void OnExit(object sender, EventArgs e)
        {
            await ExitApplication();
        }

        /// <summary>
        /// Each step can be refused by the user; a refusal returns early and leaves the application
        /// running.
        /// </summary>
        async Task ExitApplication()
        {
            // Stop any recording if the user doesn't want to save it.
            if (!StopRecording(false, true))
            {
                return;
            }
            // Close the current recording.
            var currentWorkspace = _workspace;
            // The current workspace is saved before closing because closing sets the field to
            // null; it is then skipped in the loop below.
            if (!await CloseRecording())
            {
                return;
            }

            foreach (IWorkspace workspace in _application.Workspaces)
            {
                if (workspace != currentWorkspace)
                {
                    // Each other workspace is activated before closing so its prompts show in
                    // context; its own window service does the close.
                    _application.Activate(workspace);
                    if (!await (((IAppService)workspace.GetService(typeof(IAppService))).CloseRecording()))
                    {
                        return;
                    }
                }
            }

            // The application object is closed only once no workspaces remain; the message loop is
            // exited in either case.
            if (_application.Workspaces.Length == 0)
            {
                await _application.Close();
            }
            System.Windows.Forms.Application.Exit();
        }

        public bool ExitOnRecordingClose
        {
            get
            {
                return _application.ExitOnRecordingClose;
            }
        }

        bool StopRecording(bool silent, bool closing)
        {

            // Set when the user agreed to upload a cloud recording; it forces the stop path below
            // even if the device is not recording.
            var unsavedDeletedDueToMissedPingButUserWantsToSave = false;
            if (this._workspace is CloudWorkspace c)
            {
                if (c.ShouldAskUserToUploadRecording && _workspace.Recording != null)
                {
                    if (!c.AskUserToUploadRecording())
                    {
                        //if error cancel closing
                        return false;
                    }
                    else
                    {
                        //continue closing
                        silent = true;
                        // The upload prompt has answered for the user, so the stop that follows
                        // runs silently.
                        unsavedDeletedDueToMissedPingButUserWantsToSave = c.ShouldAskUserToUploadRecording;
                    }
                }
            }


            // If we're not loaded or if nothing is even happening, then there's nothing to do
            // here.
            if (!_workspace.IsLoaded || (_workspace.DeviceStatus != DeviceStatus.Recording && !unsavedDeletedDueToMissedPingButUserWantsToSave))
            {
                return true;
            }

            // If there is a UI component, ask it to stop and save a recording that's going on.
            IDeviceUIHandler deviceUIService = _workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (deviceUIService != null)
            {
                // Any stop-and-save prompt is delegated to the device UI service; without one
                // nothing is stopped here.
                deviceUIService.StopRecording(silent, closing, false);
            }

            // We're done, but if we're still running then something bad happened.
            return !(_workspace.CurrentDevice.IsRecording());
        }
        async void OnToolbarNewClick(object sender, EventArgs e)
        {

            // The as-cast yields null if the found command is of another type, and Invoke would
            // then throw.
            var cmd = ((BraneRix.UI.Core.Workspace)_workspace).CommandManager.FindCommand(typeof(NewWorkspaceCommand)) as NewWorkspaceCommand;

            await cmd.Invoke();

        }

        /// <summary>
        ///     Handles the click event generated by the open toolbar button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The arguments specifying the click event.</param>
        private async void _openToolStripButton_Click(object sender, EventArgs e)
        {
            var osc = ((BraneRix.UI.Core.Workspace)_workspace).CommandManager.FindCommand(typeof(OpenRecordingCommand));
            await osc.Invoke();
        }
        #endregion

        #region INotifyAsynchWorkDone members

        /// <summary>
        ///     Handles the <see cref="IWorkDone.WorkDone"/> notification passed along from
        ///     an object attempting asynchronous work on another thread.
        /// </summary>
        /// <param name="workDone">The work that was accomplished.</param>
        /// <param name="workItem">The object associated with the work that was done.</param>
        public void NotifyWorkDone(IWorkDone workDone, object workItem)
        {
            // Late notifications from worker threads may arrive after the form is disposed and are
            // dropped.
            if (IsDisposed)
            {
                return;
            }

            // This method will likely be invoked by an object that is communicating over another
            // thread. Controls must be accessed from the same thread that is created for them when
            // the UI is created.
            try
            {
                // Marshals to the UI thread by re-entering this method through BeginInvoke, so the
                // work runs on the next pass with InvokeRequired false. Exceptions from the work
                // are swallowed.
                if (InvokeRequired)
                {
                    if (IsDisposed)
                    {
                        return;
                    }

                    // Switch to the user interface control's thread.
                    BeginInvoke(new Action<IWorkDone, object>(this.NotifyWorkDone), new object[] { workDone, workItem });
                }
                else
                {
                    workDone.WorkDone(workItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Handles the <see cref="ITaskWindowVisibility.UpdateVisibility"/> notification
        ///     passed along from an object implementing asynchronous actions.
        /// </summary>
        /// <param name="sender">The object implementing the work being done.</param>
        /// <param name="e">The arguments associated with the update visibility event.</param>
        private void TaskWindows_UpdateVisibility(object sender, TaskWindowVisibilityArgs e)
        {
            // Only marshals the call; on the UI thread this handler does nothing.
            if (InvokeRequired)
            {
                // Fire the same event over the right thread.
                BeginInvoke(new EventHandler<TaskWindowVisibilityArgs>(TaskWindows_UpdateVisibility),
                            new object[] { sender, e });
            }
        }
        #endregion


        #region Private methods

        private void LoadWindowState()
        {
            try
            {
                var windowsState = LocalAppSettings.MainWindow.WindowState;

                // Normal state restores saved bounds and a 600 by 600 minimum size; minimized or
                // maximized windows get a fixed location of 20, 20 that becomes the restore
                // position.
                if (windowsState != FormWindowState.Minimized && windowsState != FormWindowState.Maximized)
                {
                    WindowState = FormWindowState.Normal;
                    Bounds = LocalAppSettings.MainWindow.StartingBounds;

                    MinimumSize = new Size(600, 600);
                }
                else
                {
                    Location = new Point(20, 20);
                    WindowState = windowsState;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error when loading windows state.", ex);
            }

        }

        #endregion

        #region IMenuService Members

        /// <summary>
        ///     Gets the main menu of the user interface.
        /// </summary>
        public MenuStrip MainMenu
        {
            get
            {
                return _mainMenu;
            }
        }

        /// <summary>
        ///     Gets the file menu associated with the user interface.
        /// </summary>
        public ToolStripMenuItem FileMenu
        {
            get
            {
                return _fileMenu;
            }
        }

        /// <summary>
        ///     Gets the edit menu associated with the user interface.
        /// </summary>
        public ToolStripMenuItem EditMenu
        {
            get
            {
                return _editMenu;
            }
        }

        /// <summary>
        ///     Gets the view menu associated with the user interface.
        /// </summary>
        public ToolStripMenuItem ViewMenu
        {
            get
            {
                return _viewMenu;
            }
        }

        public ToolStripMenuItem ReportsMenu
        {
            get
            {
                return _reportsMenu;
            }
        }

        public ToolStripMenuItem ToolsMenu
        {
            get
            {
                return _toolsMenu;
            }
        }

        /// <summary>
        ///     Gets the help menu associated with the user interface.
        /// </summary>
        public ToolStripMenuItem HelpMenu
        {
            get
            {
                return _helpMenu;
            }
        }

        /// <summary>
        /// Checks to see if the provided key is being used as the shortcut
        /// key for any menu item currently loaded into the user interface.
        /// </summary>
        /// <param name="key">The key being requested by an add-in.</param>
        /// <returns>True if the key is already in use; otherwise false.</returns>
        public bool IsShortcutUsed(Keys key)
        {
            foreach (ToolStripItem menuEntry in _mainMenu.Items)
            {
                ToolStripMenuItem item = menuEntry as ToolStripMenuItem;
                if (item != null && IsShortcutUsed(key, item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///     Checks to see if the provided key is being used as the shortcut key for the
        ///     menu item provided as well as all the menu items under it.
        /// </summary>
        /// <param name="key">The key being requested by an add-in.</param>
        /// <param name="item">The menu item being compared against.</param>
        /// <returns>True if this or a submenu item is using the given key; otherwise false.</returns>
        private bool IsShortcutUsed(Keys key, ToolStripMenuItem item)
        {
            // Searches the item and all nested drop-down items depth first, returning on the first
            // match.
            if (item.ShortcutKeys == key)
            {
                return true;
            }
            foreach (ToolStripItem subEntry in item.DropDownItems)
            {
                ToolStripMenuItem submenu = subEntry as ToolStripMenuItem;
                if (submenu != null && IsShortcutUsed(key, submenu))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Event Handlers

        private void _aboutApplicationMenuItem_Click(object sender, EventArgs e)
        {
            using (var userAgentDialog = new LorvitorAboutDialog())
            {
                userAgentDialog.ShowDialog();
            }
        }

        #endregion

        #region IMarkerChangedService Members

        void OnMarkerModified(object sender, MarkerModifiedEventArgs e)
        {
            // Marker events may come from other threads; subscribers are always raised on the UI
            // thread with this window as sender.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerModifiedEventArgs>(OnMarkerModified), this, e);
            }
            else
            {
                if (MarkerModified != null)
                {
                    MarkerModified(this, e);
                }
            }
        }

        void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerAdded), this, e);
            }
            else
            {
                if (MarkerAdded != null)
                {
                    MarkerAdded(this, e);
                }
            }
        }

        void OnMarkerDeleted(object sender, MarkerEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerDeleted), this, e);
            }
            else
            {
                if (MarkerRemoved != null)
                {
                    MarkerRemoved(this, e);
                }
            }
        }

        void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<MarkerQuerySourceChangeEventArgs>(OnPerspectiveChanged), this, e);
            }
            else
            {
                if (ActiveQueryChanged != null)
                {
                    ActiveQueryChanged(this, e);
                }
            }
        }

        #endregion

        #region AutoSave

        /// <summary>
        /// Autosave only runs for a loaded workspace in local mode; cloud recordings are never
        /// autosaved here.
        /// </summary>
        async void OnAutoSaveWorkpad(object sender, EventArgs e)
        {
            if (_workspace != null
                && _workspace.IsLoaded
                && LorvitorConstants.Settings.CloudMode == Lorvitor.ComponentModel.Mode.CloudMode.None)
            {
                await _workspace.AutoSave();
            }
        }

        #endregion

        public void AddDirectoryToLibrary(string dir)
        {
            var cmd = new AddToLibraryCommand(dir);
            cmd.Run(_workspace);
        }

        /// <summary>
        ///     Makes provided text appear on progressbar.
        /// </summary>
        /// <param name="action">Text description of action.</param>
        public void LogAction(string action)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<string>(LogAction), action);
                }
                else
                {
                    // Forwards the message to every sheet control that can log load progress;
                    // failures are swallowed so progress text never stops a load.
                    foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
                    {
                        ISheet sheet = tab.Sheet as ISheet;
                        if (sheet != null)
                        {
                            var logger = sheet.Control as ILoadLogger;
                            if (logger != null)
                            {
                                logger.LogAction(action);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #region IAppService Interface Implementation

        Form IAppService.MainForm
        {
            get { return this; }
        }


        public void ConnectionLost()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ConnectionLost()));
            }
            else
            {
                _statusCommand.UpdateDeviceStatus();
            }
        }

        /// <summary>
        /// The console configuration is consumed once: it is cleared after the prompt whatever the
        /// user chose.
        /// </summary>
        public void AskUserForStudyType()
        {
            if (LorvitorConstants.Settings.ConsoleRecordingConfiguration == null)
            {
                return;
            }

            using (var dlg = new SelectStudyTypeDialog())
            {
                dlg.Initialize(LorvitorConstants.Settings.ConsoleRecordingConfiguration.StudyTypes);
                dlg.StartPosition = FormStartPosition.CenterParent;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrWhiteSpace(dlg.SelectedStudyType))
                    {
                        //for now we only allow the user to select a predefined the study type in the console before device startup
                        //it could be that the user shoud also be able to select (or enter) a free text description.
                        _workspace.Recording.Info.StudyType = dlg.SelectedStudyType;
                    }
                }
            }

            LorvitorConstants.Settings.ConsoleRecordingConfiguration = null;
        }

        Task IAppService.ExitApplication()
        {
            return this.ExitApplication();
        }

        public bool AskUserIfHeWantsToCloseOnlineRecording()
        {
            //shows a generic message
            if (!_workspace.NeverAskUser)
            {
                // When the workspace never asks, the recording is not stopped here and true is
                // returned directly.
                var close = new TaskButton(Images.MenuFileCloseIcon, Strings.CloseTheRecording, Strings.ClosingTheRecordingWhileDownloadingActionText);
                var cancel = TaskButton.Cancel;
                var button = TaskDialog.Show(this, AppUtilities.ImageToIcon(Images.WarningIcon), Strings.CloseTheRecording, null, Strings.CloseRecordingWhileDownloadingDialogActionText, new TaskButton[] { close, cancel }, cancel, cancel);
                // Closing the dialog without a button returns null, which counts as cancel.
                if (button == cancel || button == null)
                {
                    return false;
                }

                this.StopRecording(true, true);
            }

            return true;
        }

        public async Task<bool> AskUserIfHeWantsToCloseAndSaveWorkspace()
        {
            var save = new TaskButton(Images.SaveImage, Strings.CloseAndSaveTitle, Strings.CloseAndSavingActionText);
            var ignoreSave = new TaskButton(Images.SaveExclamation, Strings.CloseWithoutSavingTitle, Strings.CloseWitthoutSavingActionText);
            var cancel = TaskButton.Cancel;
            var button = TaskDialog.Show(this,
                                         AppUtilities.ImageToIcon(Images.WarningIcon),
                                         Strings.ClosingTheWorkspaceDialogTitle,
                                         null,
                                         Strings.ClosingWorkspaceDialogActionText,
                                         new[] { save, ignoreSave, cancel },
                                         cancel,
                                         cancel);
            // Save returns true and leaves saving to the caller; only discard reverts, after a
            // second confirmation.
            if (button == save)
            {
                return true;
            }
            if (button != ignoreSave)
            {
                return false;
            }
            if (MessageBoxEx.Show(this, Strings.ExitWithoutSavingAndLoseAllChanges, CommonStrings.Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return false;
            }

            await RevertRecording();
            return true;
        }

        public async Task<bool> CloseRecording()
        {
            return await CloseRecording(false);
        }

        public async Task<bool> CloseRecordingAndCreateNew()
        {
            try
            {
                // Layout is suspended around the close so the window does not redraw for each
                // removed sheet; the finally block resumes it even if closing throws.
                this.EventSuspendLayout();
                if (!await CloseRecording(true))
                {
                    return false;
                }
                HideRecordingControls();

                //may help in LOD scenarios
                //idea : force to run garbage collection to prevent RAM exceptions
                //however we have no results that this really helps
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                return true;
            }
            finally
            {
                EventResumeLayout();
            }
        }

        private void HideRecordingControls()
        {
            ShowToolStrip(false);
            this._rightTaskWindowContainer.Visible = false;
        }

        private void ShowRecordingControls()
        {
            ShowToolStrip(true);
            this._rightTaskWindowContainer.Visible = true;
        }

        private void ShowToolStrip(bool show)
        {
            // Both container and panel are suspended and resumed in reverse order so adding or
            // removing the strip lays out once.
            toolStripContainer1.SuspendLayout();
            toolStripContainer1.TopToolStripPanel.SuspendLayout();

            _toolStrip.Visible = show;
            if (show)
            {
                if (!toolStripContainer1.TopToolStripPanel.Controls.Contains(_toolStrip))
                {
                    _dockingContainer.ShowTabPanel();
                    toolStripContainer1.TopToolStripPanel.Controls.Add(_toolStrip);
                }
            }
            else
            {
                //hiding tool strip fixes offset error there was visualized. see http://msdn.microsoft.com/en-us/library/87fs50se(v=vs.80).aspx
                if (!show)
                {
                    _dockingContainer.HideTabPanel();
                    toolStripContainer1.TopToolStripPanel.Controls.Remove(_toolStrip);
                }
            }

            toolStripContainer1.TopToolStripPanel.ResumeLayout();
            toolStripContainer1.ResumeLayout();
            // Mono: the top panel sizes itself for one row of strips; it is kept as tall as the rows it lays out (the menu, the tool strip)
            var rows = toolStripContainer1.TopToolStripPanel.Rows;
            toolStripContainer1.TopToolStripPanel.MinimumSize = new System.Drawing.Size(0, rows.Length == 0 ? 0 : rows[rows.Length - 1].Bounds.Bottom);
        }

        async Task<bool> CloseRecording(bool createNew)
        {
            if (_workspace != null && _workspace.IsLoaded && !_workspace.IsClosing)
            {
                // If analysis is still running, ask the user if they really want to close
                if (_workspace.AnalysisRunning)
                {
                    // Button3 does not exist in a YesNo box, and the control box is hidden so the
                    // user must answer Yes or No.
                    Form messageDialog = new MessageBoxExForm(this,
                                                              Lorvitor.CommonStrings.Strings.ClosingRecordingWhileAnalysisRunning
                                                              + Environment.NewLine + Environment.NewLine
                                                              + Lorvitor.CommonStrings.Strings.DoYouStillWantToCloseTheRecording, null,
                                                              Lorvitor.CommonStrings.Strings.AnalysisRunning,
                                                              MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                                              MessageBoxDefaultButton.Button3);

                    messageDialog.ControlBox = false;
                    if (messageDialog.ShowDialog(this) == DialogResult.No)
                    {
                        return false;
                    }
                }

                // The workspace may refuse the close, for example for unsaved work, and the close
                // is abandoned.
                if (!_workspace.CanClose())
                {
                    return false;
                }
            }

            if (!CloseStatisSheets(false))
            {
                return false;
            }

            if (_workspace != null && _workspace.IsLoaded)
            {
                // Unsubscribing before the close stops info-change events reaching this window for
                // a recording being torn down.
                _workspace.Recording.Info.InfoChanged -= OnRecordingInfoChanged;
            }

            await InternalCloseRecording(createNew, true);

            // A plain close drops the workspace and closes the form unless a form close is already
            // in progress, which avoids re-entering Close.
            if (!createNew)
            {
                _workspace = null;

                if (!_isClosing)
                {
                    Close();
                }
            }

            // After creating a new workspace its sheets are added as documents so the tabs match
            // the new workspace.
            if (_workspace != null && _workspace.Sheets.Count > 0)
            {

                foreach (var e in _workspace.Sheets)
                {
                    AddDocument(e, true);
                }

            }

            return true;
        }

        /// <summary>
        ///     Discards the changes of the current recording by closing it and creating a new workspace.
        /// </summary>
        public async Task RevertRecording()
        {
            // The flag is reset in finally so the workspace does not stay marked as reverting if
            // closing throws.
            _workspace.IsReverting = true;
            try
            {
                await CloseRecordingAndCreateNew();
            }
            finally
            {
                _workspace.IsReverting = false;
            }
        }

        #endregion

        #region Device Event Handling

        public override bool OnDeviceVolumeChanged(string volume, bool added)
        {
            if (_workspace != null)
            {
                var args = new DeviceVolumeEventArgs(added ? DeviceAction.Added : DeviceAction.Removed, volume);

                // The volume event is deferred through a 1 ms timer so it is raised from the
                // message loop, not inside the device notification; returning false leaves the
                // message to default handling.
                _newDeviceTimer.Tag = args;
                _newDeviceTimer.Interval = 1;
                _newDeviceTimer.Start();
            }
            return false;
        }

        void _newDeviceTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it fires only once per device change; a second change
            // before the tick replaces the tag and only the last is raised.
            _newDeviceTimer.Stop();

            var args = _newDeviceTimer.Tag as DeviceVolumeEventArgs;
            if (args != null)
            {
                ((BraneRix.UI.Core.Application)_workspace.Application).RaiseDeviceVolumeEvent(args);
            }
            _newDeviceTimer.Tag = null;
        }

        #endregion

        #region Private Methods for IWorkspaceContainer

        void SetDownloadStatusDone()
        {
            _workspace.DeviceStatus = DeviceStatus.None;
        }

        void UpdateWindowTitle()
        {
            this.InvokeIfRequired(() =>
            {
                try
                {
                    bool readOnly = false;
                    string name = string.Empty;
                    if (_workspace != null && _workspace.IsLoaded)
                    {
                        readOnly = _workspace.IsReadOnly;
                        name = _workspace.Recording.Info.SubjectInfo.FullName;
                        // The title name falls back from full name to subject ID to the untitled
                        // text.
                        if (name.Length == 0)
                        {
                            name = _workspace.Recording.Info.SubjectInfo.ID;
                        }
                        if (name.Length == 0)
                        {
                            name = Strings.Untitled;
                        }
                        if (!_workspace.IsClosing)
                        {
                            name = name + " (" + _workspace.Recording.StartTime.ToLongDateString() + ") ";
                        }
                    }
                    if (name.Length > 0)
                    {
                        name += " - ";
                    }

                    string title = string.Empty;
                    if (_workspace != null && _currentProgress != null && _workspace.IsLoaded)
                    {
                        // Adjust the title for download progress.
                        string progressLocation = string.Empty;
                        if ((_currentProgress.DownloadMessage & DownloadMessages.MediaDownload) == DownloadMessages.MediaDownload)
                        {
                            // Progress is a fraction; 0.4567 shows as 45.7 percent. Audio wins
                            // when both audio and data flags are set.
                            progressLocation = " - " + Strings.DownloadingAudio + " " + Math.Round(_currentProgress.Progress * 100.0, 1) + Lorvitor.CommonStrings.Strings.Unit_Percent;
                        }
                        else if ((_currentProgress.DownloadMessage & DownloadMessages.DataDownload) == DownloadMessages.DataDownload)
                        {
                            progressLocation = " - " + Strings.DownloadingData + " " + Math.Round(_currentProgress.Progress * 100.0, 1) + Lorvitor.CommonStrings.Strings.Unit_Percent;
                        }
                        title = name + GetDisplayNameWithExtension() + progressLocation;
                    }
                    else if (readOnly)
                    {
                        title = name + GetDisplayNameWithExtension() + " (" + Strings.ReadOnly + ")";
                    }
                    else
                    {
                        title = name + GetDisplayNameWithExtension();
                    }

                    // Adjust the title bar for admin mode.
                    if (LorvitorConstants.Settings.AdminMode)
                    {
                        title = title + " (" + Lorvitor.CommonStrings.Strings.AdminMode + ")";
                    }

                    // Set actual title.
                    Text = title;
                }
                catch
                {
                }
            });
        }

        private string GetDisplayNameWithExtension()
        {
            // Adds a not-for-clinical-use note to the application display name.
            string displayName = ApplicationConstants.ApplicationInfo.DisplayNameWithExtension;

            // Only a display name ending in a parenthesis gets the note, and every closing
            // parenthesis in it is replaced.
            if (displayName.EndsWith(")"))
            {
                displayName = displayName.Replace(")", " - " + CommonStrings.Strings.NotForClinicalUse.ToUpper() + ")");
            }

            return displayName;
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+T creates a sheet from each template bound to that key; the key still goes on
            // to the base handler.
            if (keyData == (Keys.Control | Keys.T) && _workspace != null && _workspace.IsLoaded)
            {
                foreach (var scheme in _application.Templates.SheetTemplates)
                {
                    if (scheme.ShortcutKeys == keyData)
                    {
                        var sheet = scheme.CreateSheet(_workspace);
                        if (sheet != null)
                        {
                            sheet.Name = scheme.Name;
                            sheet.CreateTemplate = scheme;
                            _workspace.Sheets.Add(sheet, true);
                        }
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
