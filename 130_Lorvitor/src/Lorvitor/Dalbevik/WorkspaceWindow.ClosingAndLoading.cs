/*
 * Manages how the workspace window shuts down, loads and swaps recordings, and reacts to devices
 * appearing at runtime. Closing goes from OnFormClosing through StopRecording and CloseRecording,
 * which lead to InternalCloseRecording. That method saves or discards the workspace, detaches its
 * handlers and tabs, and may call CreateNewWorkspace to put a fresh workspace in place. Loading is
 * deferred: a one-shot utility timer calls OnLoadWindow, which runs LoadWindow, queues
 * DataExhangeLoaded for the first idle moment and subscribes to device arrivals. _workspace, the
 * timers, _tmpPanel and _soundPlayerContainer are shared across these paths and are set to null
 * once released.
 */
using System;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using Settings = Lorvitor.ApplicationModel.Settings;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Dalbevik.Docking;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using Application = BraneRix.UI.Core.Application;
using DeviceInformation = Lorvitor.ComponentModel.DeviceInformation;
using Images = Lorvitor.CommonImages.Images;
using Orientation = Lorvitor.Dalbevik.Docking.Orientation;
using Strings = Lorvitor.CommonStrings.Strings;

namespace Lorvitor.Dalbevik
{
    public partial class WorkspaceWindow :
        BaseForm,
        IAppService,
        IRecordingBrowser,
        INotifyAsynchWorkDone,
        IMenuService,
        IMarkerChangedService,
        IPlaybackTimerService,
        ILoadLogger,
        IRecordingLibraryUIServices,
        IDispatcher
    {
        /// <summary>
        /// The close is cancelled at once and finished asynchronously; when the work succeeds, the
        /// finally block calls Close() again while _isClosing is still true. That re-entrant call
        /// returns at the guard below without touching e.Cancel, so the second close goes through.
        /// </summary>
        protected override async void OnFormClosing(FormClosingEventArgs e)
        {
            if (this._isClosing)
            {
                return;
            }

            // Set whenever the user or a recording step refuses to close; the finally block reads
            // it to decide whether to keep the window open.
            bool cancelClosingRequested = false;

            // The framework reads e.Cancel as soon as this handler reaches its first await, so the
            // cancel has to be set before Task.Yield.
            e.Cancel = true;
            await Task.Yield();

            this._isClosing = true;

            try
            {
                // Each of the three timers is stopped, disposed and nulled so that no tick runs
                // against a workspace that is being torn down; a null timer is skipped.
                if (this._utilityTimer != null)
                {
                    this._utilityTimer.Stop();
                    this._utilityTimer.Dispose();
                    this._utilityTimer = null;
                }

                if (this._sessionCreatedTimer != null)
                {
                    this._sessionCreatedTimer.Stop();
                    this._sessionCreatedTimer.Dispose();
                    this._sessionCreatedTimer = null;
                }

                if (this._newSignalsTimer != null)
                {
                    this._newSignalsTimer.Stop();
                    this._newSignalsTimer.Dispose();
                    this._newSignalsTimer = null;
                }

                if (this._workspace != null)
                {
                    // A false result keeps the window open, and the finally block then leaves
                    // e.Cancel set to true.
                    if (!this.StopRecording(false, true))
                    {
                        cancelClosingRequested = true;
                        return;
                    }

                    if (this._workspace.IsLoaded)
                    {
                        // Unsaved changes or prompts are handled inside CloseRecording; a false
                        // result aborts the whole window close.
                        bool isClosed = await this.CloseRecording(createNew: false);

                        if (!isClosed)
                        {
                            cancelClosingRequested = true;
                            return;
                        }
                    }
                    else
                    {
                        // The handler is detached first so that OnWorkspaceClosing does not run
                        // for this close of an unloaded workspace.
                        this._workspace.Closing -= this.OnWorkspaceClosing;
                        await this._workspace.Close();
                    }
                }

                // The window is hidden before handlers are detached and settings are saved, so the
                // remaining teardown is not visible to the user.
                this.Hide();

                try
                {
                    // Every subscription made during loading is removed here, so these application
                    // objects no longer call into the closed form.
                    this._application.DeviceManager.Devices.DeviceAdded -= OnDeviceManagerNewDeviceAdded;

                    this._application.DataExchangeChanged -= this.OnDataExchangeChanged;

                    if (this._application.Settings != null)
                        this._application.Settings.SettingsChanged -= this.OnAppSettingsChanged;

                    // The cloud-related handlers are only detached when an observable connection
                    // exists, matching the null check on Settings above.
                    if (this._application.ObservableConnection != null)
                    {
                        this._application.ObservableConnection.ConnectionStatusChanged -= this.ObservableConnectionOnConnectionStatusChanged;
                        this._application.ObservableConnection.ScoringIsOutOfSync -= this.ObservableConnectionOnScoringOutOfSync;
                        this._application.ObservableConnection.CloudInformationUpdate -= this.ObservableConnectionOnCloudInformationUpdate;
                        this._application.ObservableConnection.AuthenticationComplete -= this.InvokeBringFormToFront;
                        this._cloudConnectionInformationManager.OnAddControl -= AddCloudInformationControl;
                    }

                    SystemEvents.TimeChanged -= OnSystemTimeChanged;

                    // Window geometry is saved and the application closed only when no workspace
                    // is left registered; otherwise the application keeps running.
                    if (this._application.Workspaces.Length == 0)
                    {
                        // In admin mode the stored window bounds and state are left unchanged.
                        if (!Constants.Settings.AdminMode)
                        {
                            Settings.LocalAppSettings.MainWindow.Width = this.Width;
                            Settings.LocalAppSettings.MainWindow.Height = this.Height;
                            Settings.LocalAppSettings.MainWindow.Top = this.Top;
                            Settings.LocalAppSettings.MainWindow.Left = this.Left;
                            Settings.LocalAppSettings.MainWindow.WindowState = this.WindowState;
                        }

                        await this._application.Close();
                        // Saving runs after the application has closed, so changes written during
                        // application shutdown are included.
                        Settings.LocalAppSettings.Save();
                    }
                }
                catch (Exception exception)
                {
                    // Failures during detach or settings save are logged and absorbed, so the
                    // finally block still closes the window.
                    this._logger.Error("Error closing WorkspaceWindow", exception);
                }
            }
            catch (Exception exception)
            {
                this._logger.Error("Error closing WorkspaceWindow", exception);
                // The outer catch logs and rethrows; the finally block still runs first and
                // applies the cancel decision.
                throw;
            }
            finally
            {
                e.Cancel = cancelClosingRequested;

                if(!cancelClosingRequested)
                {
                    this.Close();
                }

                this._isClosing = false;
            }
        }

        /// <summary>
        /// Returns true once every dirty, saveable sheet has been closed, and false as soon as one
        /// close is refused. In that case later sheets stay open.
        /// </summary>
        private bool CloseStatisSheets(bool forceClose)
        {
            // Dirty sheets are collected first because closing a sheet changes _workspace.Sheets,
            // and that collection cannot change while it is being enumerated.
            List<ISavableSheet> dirtySheets = new List<ISavableSheet>();
            foreach (ISheet sheet in this._workspace.Sheets)
            {
                if (sheet is ISavableSheet savableSheet && savableSheet.IsDirty)
                {
                    dirtySheets.Add(savableSheet);
                }
            }

            foreach (ISavableSheet savableSheet in dirtySheets)
            {
                // Dirty sheets that are not saveable are skipped and left open.
                if (savableSheet.IsSaveable)
                {
                    // With forceClose the sheet is saved before closing; without it, Sheets.Close
                    // decides what happens to the unsaved changes.
                    if (forceClose)
                        savableSheet.Save();
                    if (!this._workspace.Sheets.Close((ISheet)savableSheet))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Keeps the sound player in step with the workspace sync time. It restarts the player when
        /// it drifts more than 4 seconds away and pauses it outside real-time playback.
        /// </summary>
        private void CorrectSoundPlayTime()
        {

            if (this._soundPlayerContainer?.SoundPlayer == null)
            {
                return;
            }

            DateTime currentTime = this._workspace.SyncTime;

            if (this._workspace.SynchedPlaybackMode == PlayBackMode.PlayRealTime && this._soundPlayerContainer.SoundPlayer.IsValidTime(currentTime))
            {

                // Example: player at 10:00:03 and sync time 10:00:06 is a 3 s gap, so playback
                // continues; sync time 10:00:08 is 5 s, so it restarts at 10:00:08. A player with
                // no current time always restarts.
                if (!this._soundPlayerContainer.SoundPlayer.CurrentTime.HasValue || Math.Abs((this._soundPlayerContainer.SoundPlayer.CurrentTime.Value - currentTime).TotalSeconds) > 4.0)
                {
                    this._soundPlayerContainer.SoundPlayer.PlayFromTime(currentTime);
                }
            }
            else
            {
                // Reached when playback is not real-time or the sync time lies outside what the
                // player can play.
                this._soundPlayerContainer.SoundPlayer.Pause();
            }
        }

        /// <summary>
        /// Tears down the current recording in a fixed order: timers and the sound player first,
        /// then save or discard, then handlers, task windows and tabs. createNew then installs a
        /// fresh workspace that keeps the previously selected download device.
        /// </summary>
        private async Task InternalCloseRecording(bool createNew, bool saveWorkspace)
        {
            try
            {

                // The idle handler and both timers are stopped first so that no idle or tick
                // callback touches the workspace while it is being saved or closed.
                this._onlineStatusUpdatePending = false;
                System.Windows.Forms.Application.Idle -= OnAppIdle;
                this.StopPlaybackTimer();
                this.StopUpdateDataTimer();

                if (this._soundPlayerContainer?.SoundPlayer != null)
                {
                    this._soundPlayerContainer.SoundPlayer.Dispose();
                    this._soundPlayerContainer.SoundPlayer = null;
                }

                this._currentProgress = null;
                this._workspace.CurrentDevice = null;
                // Captured before the close so that CreateNewWorkspace can hand the same device to
                // the replacement workspace.
                DownloadDeviceInformation selectedDownloadDevice = this._workspace.SelectedDownloadDeviceInfo;

                if (this._workspace.IsLoaded)
                {
                    try
                    {
                        // Recording properties are saved only when flagged as needing it and the
                        // workspace is writable; an exception here does not stop the close.
                        if (this._workspace.Recording.Info.NeedsSaving && !this._workspace.IsReadOnly)
                        {
                            this._workspace.SaveAllRecordingProperties();
                        }
                    }
                    catch { }

                    // Example: saveWorkspace true while reverting shows RevertingWorkspace; true
                    // and writable shows ClosingAndSavingWorkspace; true but read-only, or false,
                    // keeps ClosingWorkspace.
                    string panelText = Resources.Strings.ClosingWorkspace;

                    if (saveWorkspace)
                    {
                        if (this._workspace.IsReverting)
                        {
                            panelText = Resources.Strings.RevertingWorkspace;
                        }
                        else if (!this._workspace.IsReadOnly)
                        {
                            panelText = Resources.Strings.ClosingAndSavingWorkspace;
                        }
                    }

                    this.ShowTempPanel(panelText);
                    // Pumps pending messages so the panel is painted before the awaited save,
                    // which can take a while.
                    System.Windows.Forms.Application.DoEvents();

                    if (this._workspace != null && !this._workspace.IsReadOnly)
                    {
                        // A full save happens only when saving was requested and no revert is in
                        // progress; every other writable case clears the auto-save data instead.
                        if (saveWorkspace && !this._workspace.IsReverting)
                        {
                            await this._workspace.Save();
                        }
                        else
                        {
                            await this._workspace.ClearAutoSaveAsync();
                        }
                    }
                }


                // Cancels any recording load still in progress before the workspace itself is
                // closed.
                this._loadRecordingCancellationTokenSource.Cancel();

                if (this._workspace == null)
                {
                    return;
                }

                // Detached before Close so this window's handler does not react to the close it
                // started; it is reattached below if the close is refused.
                this._workspace.Closing -= this.OnWorkspaceClosing;

                if (this._workspace.Recording?.Signals != null)
                {
                    this._workspace.Recording.Signals.SignalAdded -= this.OnSignalAddedToRecording;
                    this._workspace.Recording.Signals.SessionCreated -= this.OnSessionCreated;
                }

                // A false result means the workspace stayed open, so none of the UI teardown below
                // is done.
                if (await this._workspace.Close())
                {
                    // The marker handlers are removed and the reference dropped so the closed
                    // recording's markers no longer raise events into this window.
                    if (this._markers != null)
                    {
                        ((IMarkerQuery)this._markers).MarkerAdded -= this.OnMarkerAdded;
                        ((IMarkerQuery)this._markers).MarkerDeleted -= this.OnMarkerDeleted;
                        ((IMarkerQuery)this._markers).MarkerModified -= this.OnMarkerModified;
                        this._markers.QuerySourceChanged -= this.OnPerspectiveChanged;
                        this._markers = null;
                    }

                    foreach (TaskWindowEntry entry in this._rightTaskWindowContainer.Entries)
                    {

                        this._rightTaskWindowContainer.Close(entry);
                    }

                    foreach (TaskWindowEntry entry in this._bottomTaskWindowContainer.Entries)
                    {

                        this._bottomTaskWindowContainer.Close(entry);
                    }

                    // Each tab's sheet is cleared before the tab closes, so the closing tab does
                    // not act on a sheet from the closed workspace.
                    foreach (DockingTab tab in this._dockingContainer.TabManager.Tabs)
                    {
                        tab.Sheet = null;
                        tab.Close();
                    }

                    // With createNew, the window gets an empty workspace right away, bound to the
                    // device captured earlier.
                    if (createNew)
                    {
                        this.CreateNewWorkspace(selectedDownloadDevice);
                    }

                    this.UpdateWindowTitle();

                    this.StopPlaybackTimer();
                    this.StopUpdateDataTimer();
                }
                else
                {
                    // The workspace is still open, so its closing handler is put back so later
                    // closes are noticed.
                    this._workspace.Closing += this.OnWorkspaceClosing;
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so callers see the task complete normally.
                this._logger.Error("Error when closing recording", exception);
            }
        }

        /// <summary>
        /// Shows a full-window text overlay; an existing visible overlay is reused with new text
        /// instead of adding a second label.
        /// </summary>
        private void ShowTempPanel(string tmpPanelText)
        {
            if (this._tmpPanel != null && this._tmpPanel.Visible)
            {
                this._tmpPanel.Text = tmpPanelText;
            }
            else
            {
                // Setting Parent adds the label to the form's controls, and DockStyle.Fill
                // stretches it over the whole client area.
                this._tmpPanel = new Label
                {
                    ForeColor = SystemColors.GrayText,
                    Text = tmpPanelText,
                    Font = new Font("Verdana", 16, FontStyle.Bold),
                    AutoSize = false,
                    UseCompatibleTextRendering = false,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BackColor = Color.White,
                    Size = this.Size,
                    Dock = DockStyle.Fill,
                    Parent = this
                };

                // BringToFront places the overlay above the docking containers, which were added
                // earlier.
                this._tmpPanel.BringToFront();
            }
        }

        private void HideTempPanel()
        {
            // Disposing and nulling the label means the next ShowTempPanel call builds a new one.
            if (this._tmpPanel != null)
            {
                this._tmpPanel.Hide();
                this._tmpPanel.Dispose();
                this._tmpPanel = null;
            }
        }

        /// <summary>
        /// Replaces _workspace with an empty workspace of the type that matches the cloud mode. It
        /// wires sheets, services, commands, dialogs, task windows and add-ins to the new
        /// workspace, in the same order LoadWindow uses.
        /// </summary>
        private void CreateNewWorkspace(DownloadDeviceInformation selectedDownloadDevice)
        {
            IWorkspace temp;
            if (Constants.Settings.CloudMode != Mode.CloudMode.None)
            {

                temp = new CloudWorkspace(false, this._application);
            }
            else
            {
                temp = new BraneRix.UI.Core.Workspace(false, this._application);
            }
            // the workspace add-ins leave the replaced workspace (and join the new one below, as in LoadWindow)
            foreach (var addin in this._application.Plugins.Items.OfType<IWorkspaceAddin>()) addin.Unregister(this._workspace);
            // The Workspace property is assigned first and the field is then read back from it, so
            // both refer to the same new instance.
            this.Workspace = temp;
            this._workspace = this.Workspace;

            this.Workspace.AddStaticSheets();

            this._workspace.Sheets.SheetAdded += this.OnSheetAddedToWorkspace;
            this._workspace.Sheets.SheetRemoved += this.OnSheetRemovedFromWorkspace;
            ((Application)this._application).AddSilentyWorkspace(this._workspace);

            // Services and commands are re-bound because the ones created in LoadWindow point at
            // the replaced workspace.
            this.AddServices();
            this.ConnectCommands();

            this.UpdateDataexchangeMenu();

            this._dialogs.Workspace = this._workspace;

            this.AddTaskWindows(this._workspace.Application.TaskWindowPlugins.Plugins, true);
            foreach (var addin in this._workspace.Application.Plugins.Items.OfType<IWorkspaceAddin>()) addin.Register(this._workspace, this);
            // Clearing the action manager means the setup steps above cannot be undone by the
            // user.
            this._workspace.ActionManager.Clear();

            // Set last, after all wiring, so the new workspace starts bound to the device that was
            // selected before the close.
            this._workspace.SelectedDownloadDeviceInfo = selectedDownloadDevice;
        }

        /// <summary>
        /// May run off the UI thread, so every UI update goes through BeginInvoke. The window title
        /// is only refreshed when progress actually moves, or once after the download has ended.
        /// </summary>
        private void OnWorkspaceDeviceDownloadStatusChanged(object sender, DownloadEventArgs e)
        {
            if (e.DownloadMessage == DownloadMessages.EndingDownload)
            {
                this.BeginInvoke(new Action(this.SetDownloadStatusDone));
            }

            // The bitwise test treats DownloadMessage as a flag set: if the stored progress
            // already carried EndingDownload, it is dropped and the title is refreshed once.
            if (this._currentProgress != null && (this._currentProgress.DownloadMessage & DownloadMessages.EndingDownload) == DownloadMessages.EndingDownload)
            {

                this._currentProgress = null;
                this.BeginInvoke( new Action(this.UpdateWindowTitle));
            }
            else if (this._currentProgress == null || Math.Abs(this._lastOverallProgress - e.OverallProgress) > 0.001)
            {
                this._lastOverallProgress = e.OverallProgress;

                this._currentProgress = e;
                this.BeginInvoke(new Action(this.UpdateWindowTitle));
            }
        }

        private void OnWorkspaceSynchTimeChanged(object sender, EventArgs e)
        {
            this.CorrectSoundPlayTime();
        }

        private void OnUpdateNewDataTimerTick(object sender, EventArgs args)
        {
            // With no workspace or no device status there is no live data to push, so the tick
            // does nothing.
            if (this._workspace == null || this._workspace.DeviceStatus == DeviceStatus.None)
                return;

            foreach (ISheet sheet in this._workspace.Sheets)
            {
                // Only sheets that are visible, loaded and able to play back receive new data;
                // hidden sheets are skipped on each tick.
                if (sheet.IsVisible && sheet.IsLoaded && sheet is IPlaybackSheet playbackSheet)
                {
                    playbackSheet.UpdateWithNewData();
                }
            }
        }

        private void OnUpdateDataInfoTimerTick(object sender, EventArgs args)
        {
            if (this._workspace != null)
            {
                // Refreshes the recording time shown by the status command from whichever signal
                // sheet is active.
                this._statusCommand.UpdateRecordingTime(this._workspace.ActiveSignalSheet);
            }
        }

        /// <summary>
        /// Builds the docking area. The right task strip starts hidden, and each task strip is 23
        /// pixels thick until entries are added.
        /// </summary>
        private void CreateDockingContainers()
        {
            this._dockingContainer = new DockingContainer();
            this._dockingContainer.HideTabPanel();
            this._rightTaskWindowContainer = new TaskWindowContainer();
            this._bottomTaskWindowContainer = new TaskWindowContainer();


            this._rightTaskWindowContainer.Visible = false;
            this._rightTaskWindowContainer.Dock = DockStyle.Right;
            this._rightTaskWindowContainer.Orientation = Orientation.Vertical;
            this._rightTaskWindowContainer.Width = 23;
            this._rightTaskWindowContainer.DockingContainer = this._dockingContainer;

            this._bottomTaskWindowContainer.Dock = DockStyle.Bottom;
            this._bottomTaskWindowContainer.DockingContainer = this._dockingContainer;
            this._bottomTaskWindowContainer.Orientation = Orientation.Horizontal;
            this._bottomTaskWindowContainer.Height = 23;

            this._dockingContainer.Dock = DockStyle.Fill;

            this.HookUpTabManagerEvents(this._dockingContainer.TabManager);

            // Docked layout in Windows Forms processes controls in reverse order of addition. The
            // bottom strip therefore spans the full width, the right strip sits above it, and the
            // fill container takes the rest.
            this.toolStripContainer1.ContentPanel.Controls.Add(this._dockingContainer);
            this.toolStripContainer1.ContentPanel.Controls.Add(this._rightTaskWindowContainer);
            this.toolStripContainer1.ContentPanel.Controls.Add(this._bottomTaskWindowContainer);
        }

        /// <summary>
        /// Public so that a tab manager created elsewhere can be wired to the same handlers as the
        /// main docking container.
        /// </summary>
        public void HookUpTabManagerEvents(TabManager tabManager)
        {
            tabManager.ActiveTabChanged += this.OnWorkspaceActiveTabChanged;
            tabManager.TabClosed += this.OnWorkspaceTabClosed;
            tabManager.ShowContextMenu += this.OnTabManagerShowContextMenu;
            tabManager.TabLinkAdded += this.OnTabManagerTabLinkAdded;
            tabManager.TabLinkRemoved += this.OnTabManagerTabLinkRemoved;
        }

        private void OnTabManagerTabLinkRemoved(object sender, EventArgs e)
        {
            // Unlinking a tab clears the signal sheet's link; other sheet types keep nothing to
            // clear.
            if (((DockingTab)sender).Sheet is ISignalSheet signalSheet)
            {
                signalSheet.SheetLink = null;
            }
        }

        private void OnTabManagerTabLinkAdded(object sender, EventArgs e)
        {
            DockingTab activeTab = (DockingTab)sender;

            if (activeTab.Sheet is ISignalSheet signalSheet)
            {
                // The link records the split direction, the linked sheet's GUID as a string and a
                // split of 0.5, so the two sheets start at equal halves.
                signalSheet.SheetLink = new SheetLink
                {
                    Right = activeTab.VerticalSplit,
                    SheetId = activeTab.LinkedTab.Sheet.SheetGuid.ToString(),
                    SplitSizeInPercents = 0.5f
                };
            }
        }

        /// <summary>
        /// Runs once, deferred by the utility timer. It initializes the application, builds the
        /// docking area and configures the menus and toolbar. It then shows the existing sheets,
        /// registers task windows and add-ins, removes the splash and starts the first device scan.
        /// </summary>
        private void LoadWindow()
        {


            // The application is initialized before any workspace sheets, task windows or plugins
            // are read below.
            this._application.Initialize(true, this);

            this.CreateDockingContainers();
            this.helpToolStripButton.Visible = false;

            this._importMainMenuitem.Text = Strings.Import;
            this._importVideoCommandMenuitem.Text = Strings.ImportVideo;
            this._importVideoCommandMenuitem.Enabled = false;

            this._importEventsCommandMenuitem.Text = Strings.ImportScorings;
            this._importEventsCommandMenuitem.Enabled = false;

            this._importRecordingCommandMenuitem.Text = Strings.ImportRecording;
            this._importRecordingCommandMenuitem.Enabled = false;

            // Only the video and scorings items are placed under Import; the recording import item
            // is only given text and disabled here.
            this._importMainMenuitem.DropDownItems.AddRange(new ToolStripItem[]
            {
                this._importVideoCommandMenuitem,
                this._importEventsCommandMenuitem
            });

            this._closeRecordingButton.Image = Images.Go_Home;

            this._singleClickScoringButton.Visible = true;
            this._singleClickScoringButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this._singleClickScoringButton.Image = Images.Markers1;

            this._titrationButton.Text = Strings.ManualTitration;

            this._startImpedanceCheckButton.Visible = false;
            this._startImpedanceCheckButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._startImpedanceCheckButton.Image = Images.Omega;

            this._muteOnlineSoundPlayerButton.Visible = false;
            this._muteOnlineSoundPlayerButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._muteOnlineSoundPlayerButton.Image = Images.sound_on;

            this.ConnectCommands();
            this.AddServices();

            this._fitAllScaleAllMenuItem.Text = Strings.FitAndScaleAllSignals;

            this._panesLayoutButton.ToolTipText = _panesLayoutButton.Text;

            this._openManualLinkMenuItem.Text = Strings.DeviceManuals;
            this._dalbevikManualMenuItem.Text = Strings.DalbevikManual;
            this._dalbevikManualMenuItem.ShortcutKeys = Keys.F1;
            this._dalbevikManualMenuItem.ShowShortcutKeys = true;
            this._onlineTutorialsMenuItem.Text = Strings.OnlineTutorials;
            this._onlineHelpMenuItem.Text = Strings.OnlineHelp;
            this._externalHelpMenuItem.Text = Strings.OtherDocuments;


            this._dalbevikManualMenuItem.Image = Images.Pdf_Small;
            this._openManualLinkMenuItem.Image = Images.WebBrowser;
            this._onlineHelpMenuItem.Image = Images.WebBrowser;
            this._onlineTutorialsMenuItem.Image = Images.WebBrowser;
            this._viewPrintHookupCard.Image = Images.Pdf_Small;

            this._workspace.AddStaticSheets();
            this._workspace.ActionManager.Clear();
            this._pageSetupCommand.Visible = false;
            this._navigateButton.Visible = false;

            this._fitAllScaleAllMenuItem.ShortcutKeys = Keys.ShiftKey | Keys.Space | Keys.Control;

            string currentLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            this.giveFeedbackToolStripMenuItem.Visible = false;

            this._splitSheetRightMenuItem.Image = Images.V_Split;
            this._splitSheetTopMenuItem.Image = Images.H_Split;
            this._revertWorkspaceCommand.Text = Resources.Strings.RevertWorkspace;
            this._revertWorkspaceCommand.Image = Images.SaveExclamation;
            this._closeRecordingMenuItem.Image = Images.Go_Home;

            this._mainMenu.Visible = true;
            this._toolStrip.Visible = true;
            this._toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this._toolStrip.Padding = new Padding(10, 0, 0, 0);
            this._splitSheetRightMenuItem.Visible = false;
            this._splitSheetTopMenuItem.Visible = false;

            // Existing sheets are shown before the SheetAdded subscription below, so they are not
            // added a second time through the event.
            if (this._workspace.Sheets.Count > 0)
            {
                foreach (ISheet sheet in this._workspace.Sheets)
                {
                    this.AddDocument(sheet, true);
                }
            }
            
            this._workspace.Sheets.SheetAdded += this.OnSheetAddedToWorkspace;
            this._workspace.Sheets.SheetRemoved += this.OnSheetRemovedFromWorkspace;

            this.AddTaskWindows(this._workspace.Application.TaskWindowPlugins.Plugins, true);
            // the workspace add-ins (e.g. the report viewer's Reports menu) add their items now that the menus exist
            foreach (var addin in this._workspace.Application.Plugins.Items.OfType<IWorkspaceAddin>()) addin.Register(this._workspace, this);

            // Pending open requests are handled only after the sheets, task windows and add-ins
            // are in place.
            this._application.OpenPending();

            if (this._loadingDrapesPanel != null)
            {
                this._loadingDrapesPanel.Dispose();
                this._loadingDrapesPanel = null;
            }

            if (this._splashControl != null)
            {
                this._splashControl.Dispose();
                this._splashControl = null;
            }

            this._statusStrip.Visible = true;

            // The first device scan is started only once; DeviceRemoved is subscribed at the same
            // point so removals from that scan are seen.
            if (!_workspace.Application.DeviceManager.Devices.InitialScanStarted)
            {
                this._application.DeviceManager.Devices.DeviceRemoved += OnDeviceRemoved;
                this._workspace.Application.DeviceManager.Devices.ScanAsync();
            }

            // In any cloud mode, creating, opening and importing are disabled; Review mode also
            // locks saving, exporting and printing, and hides the edit, view, reports and tools
            // menus.
            if (Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                this._newToolStripButton.Enabled = false;
                this._openToolStripButton.Enabled = false;
                this._importMainMenuitem.Enabled = false;
                this._externalHelpMenuItem.Visible = false;

                if (Constants.Settings.CloudMode == Mode.CloudMode.Review)
                {
                    this._closeRecordingMenuItem.Enabled = false;
                    this._saveWorkspaceMenuItem.Enabled = false;
                    this._newSheetMenu.Enabled = false;
                    this._addSheetToolbarItem.Enabled = false;
                    this._exportSheetCommand.Enabled = false;
                    this._exportRecordingCommand.Enabled = false;
                    this._recordingPropertiesMenuItem.Enabled = false;
                    this._printCommand.Enabled = false;
                    this._addToLibraryCommand.Enabled = false;
                    this._editMenu.Visible = false;
                    this._viewMenu.Visible = false;
                    this._reportsMenu.Visible = false;
                    this._toolsMenu.Visible = false;
                }
            }
        }

        /// <summary>
        /// The utility timer is one-shot: the handler is unhooked and the timer disposed before
        /// loading, which is why OnFormClosing finds it null afterwards.
        /// </summary>
        private void OnLoadWindow(object sender, EventArgs e)
        {
            this._utilityTimer.Tick -= this.OnLoadWindow;
            this._utilityTimer.Dispose();
            this._utilityTimer = null;

            this.LoadWindow();

            // DataExhangeLoaded is run on the next idle moment, after the load finishes and the
            // message queue is empty.
            System.Windows.Forms.Application.Idle += this.DataExhangeLoaded;

            // Device arrivals are only handled after the window is loaded; OnFormClosing removes
            // this subscription.
            this._application.DeviceManager.Devices.DeviceAdded += OnDeviceManagerNewDeviceAdded;
        }

        private void OnDeviceManagerNewDeviceAdded(object sender, DeviceInformationEventArgs e)
        {
            // Device events can be raised off the UI thread, so the call is re-posted to the UI
            // thread with the same arguments and the current call returns.
            if (this.InvokeRequired)
            {
                // Avoids "cross-thread event handler already set accessing ui control" exceptions
                this.BeginInvoke(new Action(() => this.OnDeviceManagerNewDeviceAdded(sender, e)));
                return;
            }

            DownloadDeviceInformation downloadDeviceInformation = e.Device as DownloadDeviceInformation;

            if (downloadDeviceInformation == null)
            {
                return;
            }

            // Workspaces are checked in order, and the first match decides. Example: device Y
            // arrives while A holds device X and B is unloaded with no device, so B gets Y and is
            // activated. If X arrives again, A keeps it and nothing new opens.
            foreach (IWorkspace workspace in this._application.Workspaces)
            {
                if (workspace.SelectedDownloadDeviceInfo == null && !workspace.IsLoaded)
                {
                    workspace.SelectedDownloadDeviceInfo = downloadDeviceInformation;
                    this._application.Activate(workspace);
                    return;
                }

                if (workspace.RecordingOpenedFromFileSystem)
                {
                    // For a recording opened from disk, a device seen at startup is matched by
                    // serial. It becomes the download device if none is set, and its entry is
                    // removed so a later re-add is not matched again.
                    if (workspace.ConnectedRecordingDevicesAtStartup.Any(d => d.Serial == downloadDeviceInformation.Serial))
                    {
                        if (workspace.SelectedDownloadDeviceInfo == null)
                        {
                            workspace.SelectedDownloadDeviceInfo = downloadDeviceInformation;
                        }

                        DeviceInformation tmp = workspace.ConnectedRecordingDevicesAtStartup.FirstOrDefault
                            (d => d.Serial == downloadDeviceInformation.Serial);

                        workspace.ConnectedRecordingDevicesAtStartup.Remove(tmp);
                        return;
                    }
                }

                if (workspace.SelectedDownloadDeviceInfo != null &&
                    workspace.SelectedDownloadDeviceInfo.Serial == e.Device.Serial)
                {
                    return;
                }
            }

            // In cloud mode an unclaimed device does not open a new workspace.
            if (Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                return;
            }

            IWorkspace newWorkspace = this._application.NewWorkspace(false);
            newWorkspace.SelectedDownloadDeviceInfo = (DownloadDeviceInformation)e.Device;
            this._application.Activate(newWorkspace);
        }

        /// <summary>
        /// Runs once: the handler is removed first, so later idle events do not repeat the data
        /// exchange's load step.
        /// </summary>
        private async void DataExhangeLoaded(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Idle -= this.DataExhangeLoaded;

            if (this._application.DataExchange != null)
            {
                // Perform what is expected of the data exchange when the application is loaded
                await this._application.DataExchange.ApplicationLoaded(this._application);
            }
        }

        /// <summary>
        /// Adds task-window plugins to the bottom and right strips. With addOnlyDefaults only
        /// default plugins are taken, and a plugin whose ID is already in _workspace.TaskWindows is
        /// skipped, so repeated calls add nothing twice.
        /// </summary>
        private void AddTaskWindows(ITaskWindowPlugin[] plugins, bool addOnlyDefaults)
        {
            try
            {
                BraneRix.UI.Core.UserControlExtensions.SuspendDrawing(this);

                List<ITaskWindowPlugin> allBottom = new List<ITaskWindowPlugin>();
                List<ITaskWindowPlugin> allRight = new List<ITaskWindowPlugin>();

                foreach (ITaskWindowPlugin plugin in plugins)
                {
                    if (((plugin.Default || !addOnlyDefaults)) && (!this._workspace.TaskWindows.Contains(plugin.ID)))
                    {
                        if (plugin.Position == TaskWindowPosition.Right)
                            allRight.Add(plugin);
                        if (plugin.Position == TaskWindowPosition.Bottom)
                            allBottom.Add(plugin);
                        // The ID is recorded even for a plugin that is neither Right nor Bottom,
                        // so later calls skip it too.
                        _workspace.TaskWindows.Add(plugin.ID);
                    }
                }

                // Bottom entries are created before right entries, each group sorted by
                // TaskWindowOrder; each control is built for the current _workspace.
                foreach (ITaskWindowPlugin plugin in allBottom.OrderBy(p => p.TaskWindowOrder))
                {
                    this._bottomTaskWindowContainer.AddEntry(plugin.Name, plugin.Image, plugin.CreateControl(this._workspace));
                }

                foreach (ITaskWindowPlugin plugin in allRight.OrderBy(p => p.TaskWindowOrder))
                {
                    this._rightTaskWindowContainer.AddEntry(plugin.Name, plugin.Image, plugin.CreateControl(this._workspace));
                }

            }
            finally
            {
                // Drawing resumes in finally, so the form repaints even when a plugin's
                // CreateControl throws.
                BraneRix.UI.Core.UserControlExtensions.ResumeDrawing(this);
            };
        }
    }
}
