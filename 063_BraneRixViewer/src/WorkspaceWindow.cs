/*
 * Hosts one workspace of the application as a top-level form: it builds the menus and toolbar,
 * shows each sheet of the workspace as a docked tab and each task-window plugin as a docked panel,
 * and registers itself as the workspace's app, menu, marker, playback-timer and library UI
 * services. Start-up runs in stages: OnLoad builds the controls, LoadWindow wires commands and
 * sheets, and LoadRecording loads a scan result on a BackgroundWorker before EndLoad runs on the
 * UI thread. Closing goes through CloseRecording and InternalCloseRecording, which save, dispose
 * the dock controls and then either close the form or put a fresh workspace in it.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls.Help;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Commands;
using System.Collections.Generic;
using System.Linq;
using TD.SandDock;
using BraneRix.UI.Forms.Printing;
using BraneRix.WebClients.S1.LorvitorStudy;
using BraneRix.Viewer.GUI.Controls;
using BraneRix.Viewer.Resources;
using BraneRix.Licensing.Plugins;
using BraneRix.UI.Forms.Controls.FileSystemServices;
using log4net;
using BraneRix.UI.Forms.UserAccount;
using Application = System.Windows.Forms.Application;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements several service interfaces itself, and AddServices registers this instance under
	/// each of them in the workspace, so commands and sheets reach the window only through those
	/// services.
	/// </summary>
	public class WorkspaceWindow : BaseForm, IAppService,
		IRecordingBrowser, INotifyAsynchWorkDone, IMenuService,
		IMarkerChangedService, IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices
	{
		/// <summary>
		/// Static, so every WorkspaceWindow shares one application context; the constructor
		/// registers each new window with it through AddTopLevelForm.
		/// </summary>
		public static MultiSdiApplicationContext AppContext = new MultiSdiApplicationContext();
		/// <summary>
		/// One log4net logger for the class, used when a background recording load throws.
		/// </summary>
		private static ILog _logger = LogManager.GetLogger(typeof(WorkspaceWindow));

        /// <summary>
        /// Renderer for the status strip whose border override draws nothing, so the strip is
        /// painted without its usual border line.
        /// </summary>
        public class ToolstripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }

		private enum CloseAction
		{
			DontClose,
			CloseAndSave,
			CloseWithoutSaving
		}

		/// <summary>
		/// Delegates used to re-post LogAction, NotifyWorkDone and parameterless methods onto the
		/// form's UI thread through Invoke or BeginInvoke.
		/// </summary>
		private delegate void RaiseLogActionDelegate(string action);
		private delegate void RaiseWorkDoneDelgate(IWorkDone workDone, object workItem);
		private delegate void VoidDelegate();

		/// <summary>
		/// The workspace this window shows; it is replaced through the Workspace property and set
		/// to null when the recording closes without a new workspace, and most handlers read it
		/// without checking it again.
		/// </summary>
		private IApplication _application;
		private IWorkspace _workspace;
		/// <summary>
		/// Non-null only while a recording load is running; LoadRecordingObject uses that to refuse
		/// a second load.
		/// </summary>
		private BackgroundWorker _loadRecordingWorker;
		/// <summary>
		/// Reused for two one-shot jobs: the deferred first load from OnLoad and the 200 ms
		/// visibility refresh after docking; each tick handler disposes it and sets it back to
		/// null.
		/// </summary>
		private Timer _utilityTimer;
		/// <summary>
		/// _scrollTimer drives playback scrolling and _updateNewDataTimer refreshes sheets while a
		/// recording is still recording; both are created when started and disposed when stopped.
		/// </summary>
		private Timer _scrollTimer;
		private Timer _updateNewDataTimer;
		/// <summary>
		/// Full-window label shown while a workspace closes; AddDocument disposes it once the next
		/// sheet tab exists.
		/// </summary>
		private Label _tmpPanel;
		/// <summary>
		/// The active scoring's marker set, whose add, delete and perspective events are re-raised
		/// through this window's IMarkerChangedService events.
		/// </summary>
		private IMarkers _markers;
		/// <summary>
		/// Last download progress that changed the title; null when no download is running.
		/// </summary>
		private RecordingDownloadEventArgs _currentProgress;
		/// <summary>
		/// True only during RevertRecording, so InternalCloseRecording clears the autosave instead
		/// of saving and shows the reverting text.
		/// </summary>
		private bool _isReverting;
		/// <summary>
		/// Maps a task-window plugin ID to the dock window created for it, so
		/// TaskWindows_UpdateVisibility can open or close it by ID; cleared when the recording
		/// closes.
		/// </summary>
		private Dictionary<string, DockableWindow> _idToDockableWindows = new Dictionary<string, DockableWindow>();
		/// <summary>
		/// Playback tick in milliseconds; PlaybackInterval may raise it on single-core machines.
		/// </summary>
		private int _scrollTimerInterval = 30;

		#region Constructors and destructors

		/// <summary>
		/// Builds only what can exist before InitializeComponent, which runs later in OnLoad: a
		/// white loading panel and, for the first workspace of the application, a splash control
		/// brought to the front.
		/// </summary>
		public WorkspaceWindow(IApplication application)
		{
			this.ForceActiveTitleBar = true;
			BraneRix.UI.Forms.UI.InitScaling(this);
			_loadingDrapesPanel = null;
			_loadingDrapesPanel = new Panel();
			_loadingDrapesPanel.Dock = DockStyle.Fill;
			_loadingDrapesPanel.BackColor = Color.White;
			// Parenting the panel to the form makes it fill the client area until LoadWindow
			// disposes it.
			_loadingDrapesPanel.Parent = this;
			_application = application;

			// The splash appears only for the first window; a later window skips it, and the
			// Workspace setter hides the logo when more than one workspace exists.
			if (application.Workspaces.Length == 1)
			{
				_splashControl = new SplashControl(_application);
				_splashControl.BackColor = Color.White;
				_splashControl.Dock = DockStyle.Fill;
				_splashControl.Parent = this;
				_splashControl.BringToFront();
			}

			// Both subscriptions are removed again in OnClosing; the handlers marshal to the UI
			// thread themselves when raised from another thread.
			_application.Settings.SettingsChanged += OnAppSettingsChanged;
			_application.DataExchangeChanged += OnDataExchangeChanged;
			// Registers the form with the shared application context so that context tracks it
			// among the other top-level forms.
			AppContext.AddTopLevelForm(this);
			// Turns off ControlStyles.CacheText, so the form keeps no cached copy of its Text and
			// title changes from UpdateWindowTitle are read from the window itself.
			SetStyle(ControlStyles.CacheText, false);
			// No workspace is set yet, so the title shows only the application name at this point.
			UpdateWindowTitle();
			_dialogs = new BraneRix.UI.Forms.Controls.Dialogs();
		}

		private BraneRix.UI.Forms.Controls.Dialogs _dialogs;

		/// <summary>
		/// Invoke blocks the raising thread until the same handler has run again on the UI thread,
		/// where InvokeRequired is false and the menu is updated.
		/// </summary>
		void OnDataExchangeChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				Invoke(new EventHandler(OnDataExchangeChanged), new Object[] { sender, e });
				return;
			}
			UpdateDataexchangeMenu();
		}

		private void UpdateDataexchangeMenu()
		{
			// The data exchange menu is shown exactly when the application has a data exchange
			// object.
			dataExchangeToolStripMenuItem.Visible = _application.DataExchange != null;
		}

		/// <summary>
		/// Applies changed settings to every workspace of the application, not just this window's,
		/// after marshalling to the UI thread.
		/// </summary>
		void OnAppSettingsChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				Invoke(new EventHandler(OnAppSettingsChanged), new Object[] { sender, e });
				return;
			}

			UpdateAutoSaveTimer();
			// The epoch setting is read in seconds: a stored value of 30 sets each workspace's
			// EpochSize to 30 s; the default comes from the shared settings constants.
			var size = _application.Settings.GetIntValue("DefaultEpochSize", BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration);
			foreach (var workspace in _application.Workspaces)
			{
				workspace.EpochSize = TimeSpan.FromSeconds(size);
			}

			var close = _application.Settings.GetBoolValue("IntegralClose", false);
			// Only a changed IntegralClose value touches the dock manager, and Invalidate followed
			// by Update repaints the form at once instead of at the next paint.
			if (close != _dockManager.IntegralClose)
			{
				_dockManager.IntegralClose = _application.Settings.GetBoolValue("IntegralClose", false);
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Defers the visibility refresh by 200 ms after docking ends; while a timer is pending,
		/// further DockingFinished events create nothing, so a burst of docking changes leads to
		/// one refresh.
		/// </summary>
		private void OnDockingFinished(object sender, EventArgs e)
		{
			if (_utilityTimer == null)
			{
				_utilityTimer = new Timer();
				_utilityTimer.Interval = 200;
				_utilityTimer.Tick += OnUpdateDocumentsVisbility;
				_utilityTimer.Enabled = true;
			}
		}

		/// <summary>
		/// One-shot tick: the timer is detached and disposed first, so a later DockingFinished can
		/// create a new one.
		/// </summary>
		private void OnUpdateDocumentsVisbility(object sender, EventArgs e)
		{
			if (_utilityTimer != null)
			{
				_utilityTimer.Tick -= OnUpdateDocumentsVisbility;
				_utilityTimer.Dispose();
				_utilityTimer = null;
			}
			UpdateVisibleDocumentsList();
		}

		/// <summary>
		/// Keeps each sheet's IsVisible in step with whether its tab is open, writing it only when
		/// it differs so a sheet sees a change only on a real transition.
		/// </summary>
		private void UpdateVisibleDocumentsList()
		{
			foreach (DockControl dockControl in _dockManager.Documents)
			{
				var window = dockControl as TabbedDocument;
				var sheet = window.Tag as ISheet;

				if (sheet != null)
				{
					if (window.IsOpen)
					{
						if (!sheet.IsVisible)
							sheet.IsVisible = true;
					}
					else
					{
						if (sheet.IsVisible)
							sheet.IsVisible = false;
					}
				}
			}
		}

		/// <summary>
		/// When a recording is loaded, closing goes through CloseRecording, which may prompt and
		/// can refuse; a refusal cancels the form close. CloseRecording(false) sets _workspace to
		/// null before it calls Close, so a nested OnClosing skips this block.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (_workspace != null)
			{
				if (_workspace.IsLoaded)
				{
					bool callLocbase = CloseRecording(false);
					if (callLocbase == false)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// An unloaded workspace is closed directly; its Closing handler is removed
					// first so OnWorkspaceClosing does not call Close on this form again.
					_workspace.Closing -= OnWorkspaceClosing;
					_workspace.Close();
				}
			}

			// The form is hidden before teardown, so the settings save and disposal below happen
			// out of view.
			Hide();

			try
			{
				_application.DataExchangeChanged -= OnDataExchangeChanged;
				_application.Settings.SettingsChanged -= OnAppSettingsChanged;

				if (_loadRecordingWorker != null)
				{
					_loadRecordingWorker.DoWork -= OnLoadRecordingAsync;
					_loadRecordingWorker.RunWorkerCompleted -= OnLoadRecordingCompleted;
					_loadRecordingWorker.Dispose();
					_loadRecordingWorker = null;
				}

				// Only the last window, when the application has no workspaces left, writes its
				// size, position and state to settings and shuts the application down; other
				// windows just dispose.
				bool usedSettingsToClose = false;
				if (_application.Workspaces.Length == 0)
					usedSettingsToClose = true;

				if (usedSettingsToClose)
				{
					_application.Settings.SetIntValue("Width", Width);
					_application.Settings.SetIntValue("Height", Height);
					_application.Settings.SetIntValue("Top", Top);
					_application.Settings.SetIntValue("Left", Left);
					_application.Settings.SetStringValue("WindowState", WindowState.ToString());

					// The settings save is wrapped in BeginTransaction and CommitTransaction on
					// the application data, after the application itself has been closed.
					_application.Close();
					_application.Data.BeginTransaction();
					_application.Settings.SaveSettings();
					_application.Data.CommitTransaction();
				}

				// Dispose runs inside OnClosing, so the controls and the designer components,
				// including the autosave and device timers, go away here.
				Dispose();

				// With no workspace left, two collections around WaitForPendingFinalizers also
				// reclaim objects that finalizers released in between.
				if (_application.Workspaces.Length == 0)
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
				}
			}
			catch (Exception e1)
			{
			}
		}

		/// <summary>
		/// Only calls the base; the status strip is placed in OnLayout.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		#endregion Constructors and destructors

		/// <summary>
		/// Closes every dirty savable sheet. Dirty sheets are gathered first so Close never runs
		/// while _workspace.Sheets is being enumerated. Each is saved only when forceClose is true;
		/// the first sheet the workspace refuses to close stops the loop and returns false, leaving
		/// the rest open. Clean sheets are left alone, and with none dirty the result is true.
		/// </summary>
		private bool CloseStatisSheets(bool forceClose)
		{
			// Save all dirty sheets
			List<ISavableSheet> savableSheets = new List<ISavableSheet>();
			foreach (var sheet in _workspace.Sheets.Cast<ISheet>())
			{
				ISavableSheet savableSheet = sheet as ISavableSheet;
				if (savableSheet != null && savableSheet.IsDirty)
				{
					savableSheets.Add(savableSheet);
				}
			}

			// Save and close the sheets
			foreach (var sheet in savableSheets)
			{
				// Cast back to ISheet because Sheets.Close takes an ISheet.
				ISheet surrogateSheet = (ISheet)sheet;
				if (forceClose)
					sheet.Save();
				bool ok = _workspace.Sheets.Close(surrogateSheet);
				if (!ok)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Tears down the current recording: stops both timers, saves pending recording info, shows
		/// a closing label, saves or discards the workspace, closes it and disposes every dock
		/// control. With createNew a fresh empty workspace is built and wired into this window. If
		/// the workspace refuses to close, its Closing handler is put back and nothing else
		/// changes. Exceptions are swallowed, so callers cannot tell that a close failed.
		/// </summary>
		private void InternalCloseRecording(bool createNew, bool saveWorkspace)
		{
			try
			{
				StopPlaybackTimer();
				StopUpdateDataTimer();
				_currentProgress = null;
				// The current device is read before the workspace closes so a new workspace can
				// take it over at the end.
				IDevice device = _workspace.CurrentDevice;
				if (_workspace != null && _workspace.IsLoaded)
				{
					try
					{
						// Recording info is saved only when marked as needing it and the workspace
						// is writable; a failure here does not stop the close.
						if (_workspace.Recording.Info.NeedsSaving && !_workspace.IsReadOnly)
							_workspace.Recording.Info.Save(_workspace.Data);
					}
					catch
					{
					}

					_tmpPanel = new Label();
					_tmpPanel.ForeColor = SystemColors.GrayText;
					// Label text: with saveWorkspace and _isReverting the reverting text; with
					// saveWorkspace on a read-only workspace the common closing text; with
					// saveWorkspace otherwise closing-and-saving; without saveWorkspace the
					// viewer's own closing text.
					if (saveWorkspace)
					{
						if (_isReverting)
							_tmpPanel.Text = Viewer.Resources.Strings.RevertingWorkspace;
						else
						{
							if (_workspace.IsReadOnly)
							{
								_tmpPanel.Text = CommonStrings.Strings.ClosingWorkspace;
							}
							else
							{
								_tmpPanel.Text = Viewer.Resources.Strings.ClosingAndSavingWorkspace;
							}
						}
					}
					else
						_tmpPanel.Text = Viewer.Resources.Strings.ClosingWorkspace;

					_tmpPanel.Font = new Font("Verdana", 16, FontStyle.Bold);
					_tmpPanel.AutoSize = false;
					_tmpPanel.UseCompatibleTextRendering = false;
					_tmpPanel.TextAlign = ContentAlignment.MiddleCenter;
					_tmpPanel.BackColor = Color.White;
					_tmpPanel.Dock = DockStyle.Fill;
					_tmpPanel.Parent = this;
					_tmpPanel.BringToFront();
					// DoEvents pumps pending messages so the label is painted before the save
					// below, which runs on the UI thread and may take a while.
					Application.DoEvents();
					if (_workspace != null && !_workspace.IsReadOnly)
					{
						// A writable workspace is saved unless reverting; when reverting or not
						// saving, ClearAutoSave runs instead. A read-only workspace gets neither.
						if (saveWorkspace && !_isReverting)
							_workspace.Save();
						else
							_workspace.ClearAutoSave();
					}
				}

				// A load still running is only asked to stop; CancelAsync does not wait for the
				// worker.
				if (_loadRecordingWorker != null)
					_loadRecordingWorker.CancelAsync();

				if (_workspace == null)
					return;

				// The Closing handler is removed before Close so the workspace closing does not
				// close this form through OnWorkspaceClosing.
				_workspace.Closing -= OnWorkspaceClosing;

				if (_workspace.Close())
				{
					if (_markers != null)
					{
						_markers.MarkerAdded -= OnMarkerAdded;
						_markers.MarkerDeleted -= OnMarkerDeleted;
						_markers.PerspectiveChanged -= OnPerspectiveChanged;
						_markers = null;
					}

					// Tags are cleared and CloseAction set to Dispose before each Close, so the
					// controls are disposed and OnUserClosingDocument finds no sheet to close
					// again; a failure on one control does not stop the rest.
					foreach (DockControl dockControl in _dockManager.GetDockControls())
					{
						try
						{
							dockControl.Tag = (null);
							dockControl.CloseAction =(DockControlCloseAction.Dispose);
							dockControl.Close();
						}
						catch { }
					}

					foreach (DockControl dockControl in _dockManager.Documents)
					{
						TabbedDocument document = (TabbedDocument)dockControl;
						try
						{
							document.Tag = (null);
							document.CloseAction =(DockControlCloseAction.Dispose);
							document.Close();
						}
						catch { }
					}

					// The map still points at windows just disposed, so it is emptied before any
					// new task windows are added.
					_idToDockableWindows.Clear();

					if (createNew)
					{
						// The new workspace goes through the Workspace setter, which attaches this
						// window's handlers, and then gets static sheets, sheet handlers,
						// registration with the application, services, commands and default task
						// windows, in that order.
						Workspace = new BraneRix.UI.Core.Workspace(false, _application);

						_workspace = Workspace;
						Workspace.AddStaticSheets();
						_workspace.Sheets.SheetAdded += OnSheetAddedToWorkspace;
						_workspace.Sheets.SheetRemoved += OnSheetRemovedFromWorkspace;
						((BraneRix.UI.Core.Application)_application).AddSilentyWorkspace(_workspace);
						AddServices();
						ConnectCommands();
						UpdateDataexchangeMenu();
						_dialogs.Workspace = _workspace;
						AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, true);
						// Clears the action manager so setting up the new workspace leaves no
						// recorded actions behind.
						_workspace.ActionManager.Clear();
						_workspace.CurrentDevice = device;
					}

					// Both timers are stopped a second time after teardown, leaving none running
					// for the new workspace.
					UpdateWindowTitle();
					StopPlaybackTimer();
					StopUpdateDataTimer();
				}
				else
				{
					// The workspace stayed open, so its Closing handler is put back.
					_workspace.Closing += OnWorkspaceClosing;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs every 100 ms while the recording is live; only visible playback sheets are
		/// refreshed here, hidden ones wait for the all-sheets update in OnlineStatusChanged.
		/// </summary>
		private void OnUpdateNewDataTimerTick(object sender, EventArgs args)
		{
			if (_workspace != null)
			{
				foreach (ISheet sheet in _workspace.Sheets)
				{
					IPlaybackSheet playbackSheet = sheet as IPlaybackSheet;
					if (sheet.IsVisible && playbackSheet != null)
						playbackSheet.UpdateWithNewData();
				}
			}
		}

		/// <summary>
		/// Detaches from the downloader so this runs once per download, clears the stored progress,
		/// then queues the completion notice and title refresh on the UI thread with BeginInvoke.
		/// </summary>
		private void OnWorkspaceDownloadComplete(object sender, DownloadingArgs e)
		{
			e.Downloader.DownloadComplete -= OnWorkspaceDownloadComplete;
			e.Downloader.ProgressUpdate -= OnWorkspaceDownloadProgressChanged;
			_currentProgress = null;

			BeginInvoke(new VoidDelegate(NotifyWorkspaceDownloadComplete));
		}

		private void NotifyWorkspaceDownloadComplete()
		{
			_workspace.NotifyDownloadComplete();
			UpdateWindowTitle();
		}

		/// <summary>
		/// Limits title updates: progress is copied and posted only when TotalProgress moved by
		/// more than 0.001. For example 0.5000 then 0.5004 posts nothing, while 0.5000 then 0.5020
		/// posts one update. The clone keeps a stable copy for UpdateWindowTitle to read later on
		/// the UI thread.
		/// </summary>
		private void OnWorkspaceDownloadProgressChanged(object sender, RecordingDownloadEventArgs e)
		{
			if (_currentProgress == null || Math.Abs(_currentProgress.TotalProgress - e.TotalProgress) > 0.001)
			{
				_currentProgress = e.Clone();
				BeginInvoke(new VoidDelegate(UpdateWindowTitle));
			}
		}

		private void OnUpdateProgressWindowTitle(object sender, EventArgs e)
		{
			UpdateWindowTitle();
		}

		/// <summary>
		/// Second stage of start-up, after InitializeComponent: initializes the application, wires
		/// commands and services to the workspace, sets help texts and icons, hides several menu
		/// items, opens a tab for each existing sheet and adds the default task windows. The
		/// loading panel and splash are disposed only after that, and pending opens run last.
		/// _workspace must already be a UI.Core.Workspace, since ConnectCommands casts it.
		/// </summary>
		private void LoadWindow()
		{
			_application.Initialize();
			ConnectCommands();
			AddServices();


            _fitAllScaleAllMenuItem.Text = CommonStrings.Strings.FitAndScaleAllSignals;
            _panesLayoutButton.ToolTipText = _panesLayoutButton.Text;
            // For a UI culture whose name does not start with en, such as de-DE, the button label
            // is cleared and its text stays only in the tooltip set just above.
            if(System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().StartsWith("en")==false)
            	_panesLayoutButton.Text = "";
            	
            _t3deviceHelpMenuItem.Text = CommonStrings.Strings.T3DeviceManual;
            _keyboardShorcutHelpMenuItem.Text = CommonStrings.Strings.KeyboardShortcuts;
            _dalbevikManualMenuItem.Text = CommonStrings.Strings.DalbevikManual;
            _dalbevikManualMenuItem.ShortcutKeys = Keys.F1;
            _dalbevikManualMenuItem.ShowShortcutKeys = true;
            _onlineTutorialsMenuItem.Text = CommonStrings.Strings.OnlineTutorials;
            _onlineHelpMenuItem.Text = CommonStrings.Strings.OnlineHelp;

            _dalbevikManualMenuItem.Image = Viewer.Properties.Resources.Help_Blue_16_n_p as Image;
            _dalbevikManualMenuItem.Text = "User Manual";
            _t3deviceHelpMenuItem.Image = Viewer.Properties.Resources.pdfsmall as Image;
            _keyboardShorcutHelpMenuItem.Image = Viewer.Properties.Resources.pdfsmall as Image;
            _onlineHelpMenuItem.Image = Viewer.Properties.Resources.webbrowser as Image;
            _onlineTutorialsMenuItem.Image = Viewer.Properties.Resources.webbrowser as Image;
            _viewPrintHookupCard.Image = Viewer.Properties.Resources.pdfsmall as Image;

			// Static sheets are added before the handlers below are attached, so they get their
			// tabs from the loop that follows and not from OnSheetAddedToWorkspace.
			_workspace.AddStaticSheets();
            _workspace.ActionManager.Clear();
			
			_checkForUpdatesMenuItem.Visible = true;

			_pageSetupCommand.Visible = false;
            _navigateButton.Visible = false;
            _fitAllScaleAllMenuItem.ShortcutKeys = Keys.ShiftKey | Keys.Space | Keys.Control;

			_viewPrintHookupCard.Visible = false;
			_onlineTutorialsMenuItem.Visible = false;
			_t3deviceHelpMenuItem.Visible = false;
            _onlineTutorialsMenuItem.Visible = false;
            _onlineHelpMenuItem.Visible = false;
            _checkForUpdatesMenuItem.Visible = false;
            _revertWorkspaceCommand.Text = Viewer.Resources.Strings.RevertWorkspace;
            _revertWorkspaceCommand.Image=Viewer.Properties.Resources.SaveExclamation ;
            _closeRecordingMenuItem.Image = Viewer.Properties.Resources.goHome as Image;
			_mainMenu.Visible = true;
            _toolStrip.Visible = true;

            // Each existing sheet is opened with activate set to true.
            if(_workspace.Sheets.Count>0)
            {
				foreach (ISheet sheet in _workspace.Sheets)
				{
					AddDocument(sheet, true);
				}
            }

			// From here on each added or removed sheet opens or closes its tab through these
			// handlers.
			_workspace.Sheets.SheetAdded += OnSheetAddedToWorkspace;
			_workspace.Sheets.SheetRemoved += OnSheetRemovedFromWorkspace;
			// addOnlyDefaults is true, so only plugins marked Default get a window now; the others
			// are added when a recording finishes loading.
			AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, true);

			// The covers come down only now, after sheets and task windows exist, so the
			// half-built layout stays hidden.
			if (_loadingDrapesPanel != null)
			{
				_loadingDrapesPanel.Dispose();
				_loadingDrapesPanel = null;
			}
			if (_splashControl != null)
			{
				_splashControl.Dispose();
				_splashControl = null;
			}

			// Pending opens run once the window is ready, and the dock manager then takes the
			// IntegralClose setting.
			_application.OpenPending();
			_dockManager.IntegralClose = _application.Settings.GetBoolValue("IntegralClose", false);
		}

		/// <summary>
		/// Tick of the 500 ms timer set up in OnLoad for the first workspace: disposes the timer,
		/// restores window bounds and runs LoadWindow. Docking and idle handlers are attached only
		/// after that, so they do not fire during setup.
		/// </summary>
		private void OnLoadWindow(object sender, EventArgs e)
		{
			_utilityTimer.Tick -= OnLoadWindow;
			_utilityTimer.Dispose();
			_utilityTimer = null;

			LoadWindowState();
			LoadWindow();

			_dockManager.DockingFinished += OnDockingFinished;
			Application.Idle += DataExhangeLoaded;
		}

		/// <summary>
		/// Runs on the first idle after loading and unsubscribes itself, so the data exchange hears
		/// ApplicationLoaded once, after the message queue has emptied.
		/// </summary>
		private void DataExhangeLoaded(object sender, EventArgs e)
		{
			Application.Idle -= DataExhangeLoaded;
			if (_application.DataExchange != null)
				_application.DataExchange.ApplicationLoaded(_application);
		}

		/// <summary>
		/// Creates a dock window for each task-window plugin the workspace has not handled yet.
		/// With addOnlyDefaults, plugins whose Default is false are skipped and left for a later
		/// call with false. The plugin ID is recorded in _workspace.TaskWindows before
		/// CreateControl runs, so each plugin is tried at most once per workspace. Windows cannot
		/// be closed or redocked, start collapsed and are recorded by ID. Drawing is suspended for
		/// the whole pass and resumed in finally.
		/// </summary>
		private void AddTaskWindows(ITaskWindowPlugin[] plugins, bool addOnlyDefaults)
		{
			try
			{
				this.SuspendDrawing();
				List<ITaskWindowPlugin> leftWindows = new List<ITaskWindowPlugin>();
				List<ITaskWindowPlugin> rightWindows = new List<ITaskWindowPlugin>();

				foreach (ITaskWindowPlugin plugin in plugins)
				{
					bool visible = plugin.Default;
					if (!visible && addOnlyDefaults)
						continue;

					// TaskWindows acts as the set of plugin IDs already handled in this workspace,
					// which makes repeated calls add each window once.
					if (!_workspace.TaskWindows.Contains(plugin.ID))
					{
						// A plugin with any Position other than Right or Left is recorded in
						// TaskWindows but gets no window.
						if (plugin.Position == TaskWindowPosition.Right)
							rightWindows.Add(plugin);
						if (plugin.Position == TaskWindowPosition.Left)
							leftWindows.Add(plugin);
						_workspace.TaskWindows.Add(plugin.ID);
					}
				}

				foreach (ITaskWindowPlugin plugin in leftWindows)
				{
					Control taskControl = plugin.CreateControl(_workspace);
					if (taskControl != null)
					{
						DockableWindow dockableWindow = new DockableWindow(_dockManager, taskControl, plugin.Name);
						dockableWindow.CloseAction = DockControlCloseAction.Dispose;
						dockableWindow.AllowClose = false;
						dockableWindow.AllowDockBottom = false;
						dockableWindow.AllowDockLeft = false;
						dockableWindow.AllowDockRight = false;
						dockableWindow.AllowDockTop = false;
						dockableWindow.AllowFloat = plugin.AllowFloat;
						dockableWindow.ShowOptions = false;
						dockableWindow.BackColor = Color.WhiteSmoke;
						dockableWindow.TabImage = plugin.Image;
						dockableWindow.Manager = _dockManager;
				        // Each window is opened docked and only then collapsed, so it starts as a
				        // tab at the edge and not as an open panel.
				        dockableWindow.OpenDocked(ContainerDockLocation.Right);
                        _idToDockableWindows[plugin.ID] = dockableWindow;
					    dockableWindow.Collapsed = true;
					}
				}

				foreach (ITaskWindowPlugin plugin in rightWindows)
				{
					Control taskControl = plugin.CreateControl(_workspace);
					if (taskControl != null)
					{
                        DockableWindow dockableWindow = new DockableWindow(_dockManager, taskControl, plugin.Name);
						dockableWindow.CloseAction = DockControlCloseAction.Dispose;
						dockableWindow.AllowClose = false;
						dockableWindow.Width = 300;
						dockableWindow.AllowDockBottom = false;
						dockableWindow.AllowDockLeft = false;
						dockableWindow.AllowDockRight = false;
						dockableWindow.AllowDockTop = false;
						dockableWindow.AllowFloat = plugin.AllowFloat;
						dockableWindow.ShowOptions = false;
						dockableWindow.TabImage = plugin.Image;
						dockableWindow.OpenDocked(ContainerDockLocation.Left);
						dockableWindow.Collapsed = true;
						_idToDockableWindows[plugin.ID] = dockableWindow;
					}
				}
			}
			finally
			{
				this.ResumeDrawing();
			}
		}

		/// <summary>
		/// The setter swaps event subscriptions: handlers are removed from the old workspace before
		/// the field changes and attached to the new one after, so a replaced workspace no longer
		/// reaches this window. Assigning the same workspace again does nothing.
		/// </summary>
		public IWorkspace Workspace
		{
			get
			{
				return _workspace;
			}
			set
			{
				if (_workspace != value)
				{
					if (_workspace != null)
					{
						_workspace.TaskWindows.UpdateVisibility -= TaskWindows_UpdateVisibility;
						_workspace.ActiveSheetChanged -= OnWorkspaceActiveSheetChanged;
						_workspace.Closing -= OnWorkspaceClosing;

						_workspace.Sheets.SheetAdded -= OnSheetAddedToWorkspace;
						_workspace.Sheets.SheetRemoved -= OnSheetRemovedFromWorkspace;
						_workspace.DownloadStarting -= OnWorkspaceDownloadStarting;
						_workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
						_workspace.OnlineSatusChanged -= OnWorkspaceOnlineStatusChanged;
					}

					_workspace = value;

					if (_workspace == null)
					{
						// With no workspace the dialogs lose theirs too; for a new workspace
						// AddServices sets it again.
						_dialogs.Workspace = null;				
					}

					if (_workspace != null)
					{
						((BraneRix.UI.Core.Workspace)_workspace).LoadLogger = this;
						if (_application.Workspaces.Length > 1 && _splashControl != null)
							_splashControl.HideLogo();
						
						_workspace.TaskWindows.UpdateVisibility += TaskWindows_UpdateVisibility;
						_workspace.ActiveSheetChanged += OnWorkspaceActiveSheetChanged;
						_workspace.Closing += OnWorkspaceClosing;
						_workspace.OnlineSatusChanged += OnWorkspaceOnlineStatusChanged;

						_workspace.LoadingFinished += OnWorkspaceLoadingFinished;

						// If a download is already running its downloader is hooked at once;
						// otherwise DownloadStarting delivers it later.
						if (_workspace.RecordingDownloader == null)
							_workspace.DownloadStarting += OnWorkspaceDownloadStarting;
						else
							OnWorkspaceDownloadStarting(this, new DownloadingArgs(_workspace.RecordingDownloader));
					}
				}
			}
		}

		/// <summary>
		/// Posts the work with BeginInvoke, so the status change is handled on the UI thread after
		/// the raising code returns.
		/// </summary>
		private void OnWorkspaceOnlineStatusChanged(object sender, EventArgs e)
		{
			BeginInvoke(new VoidDelegate(OnlineStatusChanged));
		}

		/// <summary>
		/// While the recording is still recording, the 100 ms timer refreshes visible sheets; once
		/// it stops, every playback sheet, hidden ones included, gets one last update and the timer
		/// is stopped.
		/// </summary>
		private void OnlineStatusChanged()
		{
			if (_workspace.Recording != null && _workspace.Recording.Signals.IsRecording)
			{
				StartUpdateDataTimer();
			}
			else
			{
				UpdateSheetsWithNewData(true);
				StopUpdateDataTimer();
			}
		}

		private SplashControl _splashControl;
		private Panel _loadingDrapesPanel;

		/// <summary>
		/// Unsubscribes itself so only the first downloader is attached; progress and completion
		/// then flow to the handlers above.
		/// </summary>
		private void OnWorkspaceDownloadStarting(object sender, DownloadingArgs e)
		{
			_workspace.DownloadStarting -= OnWorkspaceDownloadStarting;
			e.Downloader.DownloadComplete += OnWorkspaceDownloadComplete;
			e.Downloader.ProgressUpdate += OnWorkspaceDownloadProgressChanged;
		}

		/// <summary>
		/// Runs after a recording finishes loading: takes the active scoring's markers for the
		/// marker service, follows recording info changes for the title, clears the action manager,
		/// focuses a child control of the active signal sheet, warns when the workspace is
		/// read-only and adds the task windows that are not defaults.
		/// </summary>
		private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
		{
			IRecording recording = _workspace.Recording;
			_markers = recording.Scorings.Active;
			recording.Info.InfoChanged += OnRecordingInfoChanged;
			_markers.MarkerAdded += OnMarkerAdded;
			_markers.MarkerDeleted += OnMarkerDeleted;
			_markers.PerspectiveChanged += OnPerspectiveChanged;
			bool ReadOnlyDrive = _workspace.IsReadOnly;
			_workspace.ActionManager.Clear();
			if (_workspace.ActiveSignalSheet != null)
				_workspace.ActiveSignalSheet.Control.Controls[2].Focus();
			UpdateWindowTitle();
			if (ReadOnlyDrive)
            System.Windows.Forms.MessageBox.Show(Viewer.Resources.Strings.RecordingOnReadOnlyMedia, Viewer.Resources.Strings.ReadOnlyMedia, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// false adds every plugin not yet handled, including non-default ones.
			AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, false);
		}

		/// <summary>
		/// Time of the first idle seen by OnPosAddTaskWindows; MinValue means none yet.
		/// </summary>
		private DateTime firstIdleTime = DateTime.MinValue;

		/// <summary>
		/// Idle handler that waits: the first call only records the time, and the first call more
		/// than one second later unsubscribes and adds all task windows. For example idles at 0 s,
		/// 0.6 s and 1.2 s add them at 1.2 s.
		/// </summary>
		private void OnPosAddTaskWindows(object sender, EventArgs e)
		{
			if (firstIdleTime == DateTime.MinValue)
			{
				firstIdleTime = DateTime.Now;
				return;
			}
			if (DateTime.Now - firstIdleTime > TimeSpan.FromSeconds(1))
			{
				Application.Idle -= OnPosAddTaskWindows;
				AddTaskWindows(_workspace.Application.TaskWindowPlugins.Plugins, false);
			}
		}

		/// <summary>
		/// Each added sheet gets a tab through AddDocuments.
		/// </summary>
		private void OnSheetAddedToWorkspace(object sender, SheetsArgs args)
		{
			AddDocuments(args);
		}

		/// <summary>
		/// For each removed sheet the name handler is detached and each tab showing it is closed
		/// and disposed; the tag is cleared first so OnUserClosingDocument does not ask the
		/// workspace to close the sheet a second time.
		/// </summary>
		private void OnSheetRemovedFromWorkspace(object sender, SheetsArgs args)
		{
			foreach (ISheet sheet in args.Sheets)
			{
				sheet.NameChanged -= OnSheetNameChanged;
				foreach (DockControl dockControl in _dockManager.Documents)
				{
					TabbedDocument document = (TabbedDocument)dockControl;
					if (document.Tag == sheet)
					{
						document.Tag = null;
						document.CloseAction = DockControlCloseAction.Dispose;
						document.Close();
					}
				}
			}
		}

		/// <summary>
		/// Brings the new active sheet's tab to the front unless it is already active. Because
		/// OnActiveDocumentChanged sets ActiveSheet from the active tab, these equality checks keep
		/// the two handlers from driving each other in a loop. Visibility is refreshed in every
		/// case.
		/// </summary>
		private void OnWorkspaceActiveSheetChanged(object sender, SheetChangedArgs e)
		{
			if (_dockManager.ActiveTabbedDocument != null)
			{
				ISheet sheet = _dockManager.ActiveTabbedDocument.Tag as ISheet;
				if (sheet != e.NewSheet)
				{
					foreach (DockControl dockControl in _dockManager.Documents)
					{
						if (dockControl.Tag == e.NewSheet)
						{
							if (_dockManager.ActiveTabbedDocument != dockControl)
								dockControl.Activate();
							break;
						}
					}
				}
			}
			UpdateVisibleDocumentsList();
		}

		/// <summary>
		/// A workspace that closes itself closes its window.
		/// </summary>
		private void OnWorkspaceClosing(object sender, WorkspaceArgs args)
		{
			Close();
		}

		/// <summary>
		/// Registers every command with the workspace's CommandManager, each bound to the menu
		/// items and buttons that trigger and show it; the toolbar click handlers below find
		/// commands here by type. _workspace must be a UI.Core.Workspace. It runs for each new
		/// workspace, from LoadWindow and from InternalCloseRecording.
		/// </summary>
		public void ConnectCommands()
		{
			UI.Core.Workspace workspace = (UI.Core.Workspace)_workspace;

			// epoch size
			workspace.CommandManager.Add(new TimeSpanCommand(_timeStripCombo));

			// sheets
			workspace.CommandManager.Add(new AddSheetCommand(_application, this._addSheetToolbarItem));

			// edit commands
			workspace.CommandManager.Add(new UndoCommand(_undoCommand, _undoButton,_workspace));
			workspace.CommandManager.Add(new RedoCommand(_redoCommand,_workspace));

			//scaling signals
			ScaleSignalsCommand command = new ScaleSignalsCommand(_scaleSignalsCommand, _scaleAllSignalsButtonCommand );
			// The scale command reports each run so OnScaleSignals can mark the sheet busy for one
			// second.
			command.OnCommandRun += OnScaleSignals;
			workspace.CommandManager.Add(command);


			//recording
			workspace.CommandManager.Add(new OpenRecordingCommand(_openRecordingMenuCommand));
			workspace.CommandManager.Add(new BraneRix.UI.Forms.Commands.ExportSheetCommand(this._exportSheetCommand));
			workspace.CommandManager.Add(new BraneRix.UI.Forms.Commands.ExportRecordingCommand(_exportRecordingCommand));
            workspace.CommandManager.Add(new CreateVirtualRecordingCommand(createVirtualRecordingToolStripMenuItem));

			//play
			workspace.CommandManager.Add(new PlayFastCommand(this._workspace, this.playFastToolStripMenuItem, this._playFastButton));
			workspace.CommandManager.Add(new PlayRealTimeCommand(this._workspace, this.playRealtimeToolStripMenuItem, this._playButton));
            
			workspace.CommandManager.Add(new StopPlayingCommand(_workspace, this.stopToolStripMenuItem));

			//printing
			workspace.CommandManager.Add(new PrintSheetCommand(_printCommand));
			workspace.CommandManager.Add(new PageSetupCommand(_pageSetupCommand));

			//sheets
			workspace.CommandManager.Add(new NewSheetCommand(_newSheetMenu));

			//tools
			workspace.CommandManager.Add(new ToolsOptionsCommand(_toolsOptionsMenuItemCommand));
			workspace.CommandManager.Add(new ToolsPluginsCommand(_toolsPluginsMenuItemCommand));
			// Commands given null for one control are bound only to the other control passed.
			workspace.CommandManager.Add(new LockSheetLayoutCommand(null, _lockLayoutButton));
            workspace.CommandManager.Add(new CloseRecordingCommand(_closeRecordingMenuItem));
            workspace.CommandManager.Add(new ArrangeSignalsCommand(_arrangeSignalsCommand,_arrangeSignalsButton));
			workspace.CommandManager.Add(new RemoveMarkerCommand(_deleteCommand));
			workspace.CommandManager.Add(new CenterSignalsCommand(_centerSignalsCommand));
            workspace.CommandManager.Add(new FitAllSignalsCommand(null, _fitAllButton));
            workspace.CommandManager.Add(new AutoArrangeSignalsCommand(null, _autoArrangeButton));
            workspace.CommandManager.Add(new CloseSheetCommand(_closeMenuCommand));
            workspace.CommandManager.Add(new EditRecordingPropertiesCommand(_recordingPropertiesMenuItem,_editRecordingPropertiesButton));
            workspace.CommandManager.Add(new EditNotesCommand(_workspace,_editNotesMenuItem, _notesEditorButton));

			workspace.CommandManager.Add(new SaveSheetCommand(_saveCommand, _saveToolStripButton));
			workspace.CommandManager.Add(new SaveSheetAsCommand(_saveAsCommand));
            workspace.CommandManager.Add(new AutoSaveWorkspaceCommand(_saveWorkspaceMenuItem, _saveToolStripButton));
            workspace.CommandManager.Add(new BraneRix.UI.Forms.Commands.EditTagsCommand(_editTagsStatusItem));

			workspace.CommandManager.Add(new ManageTemplatesCommand(_manageSheetsCommand));
            workspace.CommandManager.Add(new BraneRix.UI.Forms.Commands.FitAllScaleAllCommand(_fitAllScaleAllMenuItem));
            
			workspace.CommandManager.Add(new CopyCommand(_copyMenuCommand));

			workspace.CommandManager.Add(new NewToolSheetCommand(this._toolsMenu));
            workspace.CommandManager.Add(new RunToolCommand(this._toolsMenu,_ancorMenuStrip));
            workspace.CommandManager.Add(new NewToolViewCommand(this._viewMenu));

            workspace.CommandManager.Add(new ScaleSignalCommand(_scaleSignalCommand));
            workspace.CommandManager.Add(new ViewPrintT3HookupCard(_viewPrintHookupCard));
            workspace.CommandManager.Add(new NewWorkspaceCommand(_newWorkspaceCommand));
            workspace.CommandManager.Add(new ResetLibraryCommand(_resetLibraryCommand));
			workspace.CommandManager.Add(new RevertWorkspaceCommand(_revertWorkspaceCommand));
			workspace.CommandManager.Add(new AddToLibraryCommand(_addToLibraryCommand));
            // The search command gets the menu items, the toolbar search box control and the
            // toolbar buttons, so any of them can drive a find.
            workspace.CommandManager.Add(new BraneRix.UI.Forms.Commands.FindInSheetCommand(_findInSheet,_findNextToolstripItem,_findPreviousToolstripItem,this._searchBarToolstripItem.SearchControl, this._findNextButton,this._findPreviousButton));
            workspace.CommandManager.Add(new ToggleCollapseNavigationBar(_showNavigationbarCommand));
            workspace.CommandManager.Add(new ClearCoverageCommand(this._clearCoverageInfoMenuCommand));
			workspace.CommandManager.Add(new ToggleCoverageTrackingCommand(this._toggleCoverageTracking));
            workspace.CommandManager.Add(new RemoveSignalsCommand(this._removeSignalMenuItem));
            workspace.CommandManager.Add(new GiveFeedbackCommand(this.giveFeedbackToolStripMenuItem, this));
            workspace.CommandManager.Add(new ShowUserManualCommand(_workspace,this, _dalbevikManualMenuItem, this.helpToolStripButton));
            workspace.CommandManager.Add(new ShowT3UserManualCommand(_workspace, this, _t3deviceHelpMenuItem, null));
            workspace.CommandManager.Add(new ShowKeyboardShortcutCommand(_workspace, this, _keyboardShorcutHelpMenuItem, null));
            workspace.CommandManager.Add(new ShowOnlineTutorialsCommand(_workspace, this, _onlineTutorialsMenuItem, null));
            workspace.CommandManager.Add(new ShowOnlineHelpCommand(_workspace, this, _onlineHelpMenuItem, null));
            workspace.CommandManager.Add(new ShowKeyboardmapperCommand(_keyboardmapperMenuCommand, this));
            workspace.CommandManager.Add(new ShowSheetPropertiesMenuCommand(_showSheetPropertiesMenuCommand));
            workspace.CommandManager.Add(new CreateTemplateFromSheetMenuCommand(_createTemplateFromSheetMenuCommand));
            workspace.CommandManager.Add(new EditMarkerTypesGroupsCommand(_editMarkerTypesAndGroupsMenuCommand));
            workspace.CommandManager.Add(new EditSignalTypesCommand(_editSignaltypesAndGroupsMenuItem));
			workspace.CommandManager.Add(new EditSignalMarkerMapping(_editSignalMarkerMappingMenuCommand));
            workspace.CommandManager.Add(new EditPowerbandsCommand(_editPowerbandsMenuCommand));

            // The status bar command is handed the status labels and the period dropdown so it can
            // update them.
            workspace.CommandManager.Add(new UpdateSignalStatusBarCommand(_workspace, _statusLabel, _signalStatusItem, _signalStartStatusItem, _signalSpanStatusItem, _recordingPeriodDropdownButton));
            workspace.CommandManager.Add(new IncreaseSignalScalingCommand(_increasePenDeflationToolStripMenuItem));
            workspace.CommandManager.Add(new DecreaseSignalScalingCommand(_decreasePenDeflationToolStripMenuItem));
            workspace.CommandManager.Add(new GotoPreviousSignalMenuItem(_gotoPreviousSignalMenuItem));
            workspace.CommandManager.Add(new GotoNextSignalMenuItem(_gotoNextSignalMenuItem));
            workspace.CommandManager.Add(new ShiftSignalDownCommand(_moveSignalDownMenuItem));
            workspace.CommandManager.Add(new ShiftSignalUpCommand(_moveSignalUpMenuItem));

            workspace.CommandManager.Add(new PublishDataExchangeCommand(publishRecordingToolStripMenuItem));
            workspace.CommandManager.Add(new CheckIncomingDataExchangeCommand(checkIncomingToolStripMenuItem));
			workspace.CommandManager.Add(new ToggleTopViewPane(this._workspace,this._toggleTopPaneButton));
			workspace.CommandManager.Add(new ToggleBottomViewPane(this._workspace, this._toggleBottomPaneButton));

			// panes layout
			workspace.CommandManager.Add(new BorderedSignalLayoutCommand(this._panesLayoutMenuCommand, this._panesLayoutButton));

            if (_reportsMenu.Text == "Analyses")
                _reportsMenu.Text= "Rapports";
        }

		/// <summary>
		/// Non-null only during the one-second period after a scale-all run.
		/// </summary>
		private ISignalSheet _scaleSheet;
		private Timer _scaleTimer;

		/// <summary>
		/// sender must be the ISignalSheet that ran the command. The first run sets
		/// ScaleAllInProgress and starts a 1000 ms timer; runs during that second are ignored
		/// because the timer still exists. Exceptions, such as a sender of another type, are
		/// swallowed.
		/// </summary>
		private void OnScaleSignals(object sender, EventArgs e)
		{
			try
			{
				if (_scaleTimer == null)
				{
					_scaleSheet = (ISignalSheet)sender;
					_scaleSheet.SignalCanvas.ScaleAllInProgress = true;
					_scaleTimer = new Timer();
					_scaleTimer.Interval = 1000;
					_scaleTimer.Enabled = true;
					_scaleTimer.Tick += OnScaleTimerTick;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Ends the busy period: clears the flag, disposes the timer and resets both fields so the
		/// next run starts a new one.
		/// </summary>
		private void OnScaleTimerTick(object sender, EventArgs e)
		{
			try
			{
				_scaleSheet.SignalCanvas.ScaleAllInProgress = false;
				_scaleTimer.Enabled = false;
				_scaleTimer.Dispose();
				_scaleTimer = null;
				_scaleSheet = null;
			}
			catch { }
		}

		/// <summary>
		/// Opens a tab for each sheet in the event, activating only the sheet named in
		/// SheetToActivate.
		/// </summary>
		private void AddDocuments(SheetsArgs args)
		{
			foreach (ISheet sheetChangedArgs in args.Sheets)
			{
				AddDocument(sheetChangedArgs, args.SheetToActivate == sheetChangedArgs);
			}
		}

		/// <summary>
		/// Wraps one sheet in a tab that disposes on close, takes the sheet's tab colour and copies
		/// the size of the first existing tab. Tabs for sheets from a Starting plugin cannot be
		/// closed, collapsed, floated or docked in the centre. With activate the tab opens and
		/// takes focus, and a null UI means no tab is opened; otherwise it opens in the background.
		/// A sheet template is applied after the UI exists and the title is read again.
		/// </summary>
		private void AddDocument(ISheet sheet, bool activate)
		{
			TabbedDocument document = new TabbedDocument();
			document.Manager = _dockManager;
			document.CloseAction = DockControlCloseAction.Dispose;
            document.AllowFloat = true;
			document.BackColor = sheet.SheetTabColor;
			document.Padding = new Padding(0);


			if (sheet.Plugin != null && sheet.Plugin.Category == SheetCategory.Starting)
			{
				document.AllowClose = false;
				document.AllowCollapse = false;
				document.AllowDockCenter = false;
				document.AllowFloat = false;
			}

			if (activate)
			{
				// make add documents that are the same size as the first one
				if (_dockManager.Documents.Length > 0)
					document.Size = _dockManager.Documents[0].Size;

				Control control = sheet.CreateUI();
				if (control != null)
				{
					control.Dock = DockStyle.Fill;
					control.Margin = new Padding(0);
					control.Parent = document;
					control.BringToFront();
					document.PrimaryControl = control;
					document.Text = sheet.DisplayName;
					document.Tag = sheet;
					// Painting stays suspended through template apply and open; it is resumed,
					// refreshed and focused only when sheet.InWorkspace is true.
					document.SuspendControlPainting();
					if (sheet.CreateTemplate != null)
					{
						sheet.CreateTemplate.Apply(sheet);
						document.Text = sheet.DisplayName;
					}
					document.Open(WindowOpenMethod.OnScreenActivate);
                    if (sheet.InWorkspace)
                    {
                        document.ResumeControlPainting();
                        document.Refresh();
                        control.Focus();
                    }
				}
			}
            else
            {
                Control control = sheet.CreateUI();
                control.Dock = DockStyle.Fill;
                control.Parent = document;
                control.BringToFront();
                if (_dockManager.Documents.Length > 0)
                    document.Size = _dockManager.Documents[0].Size;

                document.Text = sheet.DisplayName;
                document.Tag = sheet;
                if (sheet.CreateTemplate != null)
                {
                    sheet.CreateTemplate.Apply(sheet);
                    document.Text = sheet.DisplayName;
                }

                document.Open(WindowOpenMethod.OnScreen);
            }

			// Keeps the tab title in step with the sheet name; OnSheetRemovedFromWorkspace removes
			// this handler again.
			sheet.NameChanged += OnSheetNameChanged;
			document.Closing += OnUserClosingDocument;

			// The first tab added after a close removes the closing label left by
			// InternalCloseRecording.
			if (_tmpPanel != null)
			{
				_tmpPanel.Dispose();
				_tmpPanel = null;
			}
		}

		/// <summary>
		/// Retitles each tab whose tag is the renamed sheet; the event sender must be the sheet
		/// itself for the match.
		/// </summary>
		private void OnSheetNameChanged(object sender, SheetNameChangeArgs args)
		{
			foreach (DockControl dockControl in _dockManager.Documents)
			{
				TabbedDocument document = (TabbedDocument)dockControl;
				if (document.Tag == sender)
				{
					document.Text = args.Name;
				}
			}
		}

		/// <summary>
		/// The workspace decides: if Sheets.Close refuses, the tab close is cancelled. On success
		/// the handler is removed and the tag cleared so the tab no longer refers to the sheet.
		/// Tabs without a sheet tag close without asking.
		/// </summary>
		private void OnUserClosingDocument(object sender, DockControlClosingEventArgs e)
		{
			if (e.DockControl.Tag is ISheet)
			{
				ISheet sheet = (ISheet)e.DockControl.Tag;
				e.Cancel = !_workspace.Sheets.Close(sheet);
				if (!e.Cancel)
				{
					e.DockControl.Closing -= OnUserClosingDocument;
					e.DockControl.Tag = null;
				}
			}
			UpdateVisibleDocumentsList();
		}

		// Layout

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			// Pins the status strip to the bottom right at half the form width: for a 1266 px wide
			// form it is 633 px wide and its left edge is the parent width minus 633.
			if (_statusStrip != null)
			{
				_statusStrip.Width = this.Width / 2;
				_statusStrip.Top = _statusStrip.Parent.Height - _statusStrip.Height;
				_statusStrip.Left = _statusStrip.Parent.Width - _statusStrip.Width;
			}
		}

		/// <summary>
		/// Builds the designer controls here and not in the constructor, then moves the toolbars,
		/// localizes texts, restores window bounds and sets renderers. For the first workspace
		/// LoadWindow is deferred 500 ms through _utilityTimer while the splash shows; later
		/// windows load at once. The autosave timer is configured from settings before base.OnLoad
		/// raises Load.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			InitializeComponent();

			// Add menu and toolbar to top panel. Looks better.
			// Toolstrip locations persist so we have to take them out of the
			// main toolstrip container controls and re-add them to the 
			// top tool toolstrip container panel.
            toolStripContainer1.TopToolStripPanel.Controls.Add(this._toolStrip);
            toolStripContainer1.TopToolStripPanel.Controls.Add(this._mainMenu);
			_panesLayoutButton.Text = CommonStrings.Strings.PanesView;
			_panesLayoutButton.Image = Properties.Resources.panelLayout;
			_panesLayoutButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; 
			// The panes layout button goes right before the arrange-signals button, with a new
			// separator right after it.
			_toolStrip.Items.Insert(_toolStrip.Items.IndexOf(_arrangeSignalsButton), _panesLayoutButton);         
			_toolStrip.Items.Insert(_toolStrip.Items.IndexOf(_panesLayoutButton)+1, new ToolStripSeparator());

			_panesLayoutMenuCommand.Text = CommonStrings.Strings.PanesViewLayout;
			// Index 7 of the View menu built by InitializeComponent holds _arrangeSignalsCommand,
			// so the panes layout item lands just before it, after the centre-signals item.
			_viewMenu.DropDownItems.Insert(7, _panesLayoutMenuCommand);
			
			_editNotesMenuItem.Text = CommonStrings.Strings.EditInterpretationNotes;
			_notesEditorButton.ToolTipText = CommonStrings.Strings.EditInterpretationNotes;
			_editRecordingPropertiesButton.ToolTipText = CommonStrings.Strings.EditRecordingProperties;
			_toggleTopPaneButton.ToolTipText = CommonStrings.Strings.ToogleTopViewPane;
			_toggleBottomPaneButton.ToolTipText = CommonStrings.Strings.ToogleBottomViewPane;
			// Restores size, position and window state from settings before the form is shown.
			LoadWindowState();

			// The labels show the search navigation keys. Next is labelled with Tab and previous
			// with Shift+Tab.
			_findPreviousButton.Text += " (Shift + Tab)";
			_findNextButton.Text += " (Tab)";
			_findNextToolstripItem.ShortcutKeyDisplayString = "Tab";
			_findPreviousToolstripItem.ShortcutKeyDisplayString = "Shift + Tab";

			Icon = Viewer.Properties.Resources.NeuroScore1;
			// Custom renderers for the dock tabs and the status strip; ToolstripRenderer leaves
			// the status strip without a border.
			_dockManager.Renderer = new CustomTabRenderer();
			_statusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
			_statusStrip.Renderer = new ToolstripRenderer();

			// The splash is raised above the controls just created so it still covers them.
			if (_splashControl != null)
				_splashControl.BringToFront();

			// Only the first workspace takes the deferred path that matches the splash made in the
			// constructor.
			if (_application.Workspaces.Length == 1)
			{
				_utilityTimer = new Timer();
				_utilityTimer.Interval = 500;
				_utilityTimer.Enabled = false;
				_utilityTimer.Tick += OnLoadWindow;
				_utilityTimer.Enabled = true;
			}
			else
			{
				LoadWindow();
			}
			UpdateAutoSaveTimer();
			base.OnLoad(e);
		}

		/// <summary>
		/// Publishes this window under each service interface it implements, the shared dialogs
		/// under IDialogs and the form as IWin32Window; it runs for each workspace this window
		/// gets.
		/// </summary>
		private void AddServices()
		{
			_workspace.AddService(typeof(IMenuService), this);
			_workspace.AddService(typeof(IRecordingBrowser), this);
			_workspace.AddService(typeof(IAppService), this);
			_workspace.AddService(typeof(INotifyAsynchWorkDone), this);
			_workspace.AddService(typeof(IDialogs), _dialogs);
			_workspace.AddService(typeof(IMarkerChangedService), this);
			_workspace.AddService(typeof(IWin32Window), this);
			_workspace.AddService(typeof(IPlaybackTimerService), this);
            _workspace.AddService(typeof(IRecordingLibraryUIServices), this);
			_dialogs.Workspace = _workspace;
		}

		/// <summary>
		/// The interval is stored in minutes: the default of 10 gives 10 × 60 × 1000 = 600000 ms,
		/// the same value InitializeComponent sets. AutoSaveActive turns the timer on or off and
		/// defaults to on.
		/// </summary>
		private void UpdateAutoSaveTimer()
		{
			TimeSpan interval = TimeSpan.FromMinutes(_application.Settings.GetIntValue("AutoSaveInterval", 10));
			_autoSaveTimer.Interval = (int)interval.TotalMilliseconds;
			_autoSaveTimer.Enabled = _application.Settings.GetBoolValue("AutoSaveActive", true);
		}

		/// <summary>
		/// Runs on the worker thread. The UI culture is set from the application language so
		/// resources read on this thread match the UI. The argument must be a Pair of workspace and
		/// scan result; anything else, or any exception, ends with Cancel set, which
		/// OnLoadRecordingCompleted treats as a failed load. Errors go to the class logger and the
		/// workspace logger.
		/// </summary>
		private void OnLoadRecordingAsync(object sender, DoWorkEventArgs e)
		{
			try
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(AppUtilities.GetLanguageID());

				if (e.Argument is Pair<IWorkspace, IScanResult>)
				{
					Pair<IWorkspace, IScanResult> workspaceAndScan = (Pair<IWorkspace, IScanResult>)e.Argument;
					LoadAsync(workspaceAndScan, e);
				}
				else
					e.Cancel = true;
			}
			catch (Exception ex)
			{
				_logger.Error("Filed to open recording", ex);
				Workspace.Logger.Error(ex.Message, "workspace", ex.StackTrace);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Loads and validates the recording through LoadManager against the window's current
		/// workspace and returns it in e.Result; the two log calls reach the sheets through
		/// LogAction, which posts them to the UI thread.
		/// </summary>
		private void LoadAsync(Pair<IWorkspace, IScanResult> data, DoWorkEventArgs e)
		{
			LoadManager manager = new LoadManager(data.Second, _workspace);
            manager.RecordingPeriodIsDefinedBySignalsOnly = _application.Settings.RecordingPeriodIsDefinedBySignalsOnly;
			manager.Load();
			manager.Validate();
			e.Result = manager.Recording;

			_workspace.LoadLogger.LogAction(Viewer.Resources.Strings.IndexingRecording);
			_workspace.LoadLogger.LogAction(Viewer.Resources.Strings.InitalizingUI);
		}

		/// <summary>
		/// Runs when the worker ends. The worker is torn down first so a new load can start. With
		/// no error or cancel, a non-null recording goes to EndLoad and a null one only shows the
		/// failure message; a cancelled or failed load replaces the workspace with a fresh one and
		/// then shows the message.
		/// </summary>
		private void OnLoadRecordingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_loadRecordingWorker.DoWork -= OnLoadRecordingAsync;
			_loadRecordingWorker.RunWorkerCompleted -= OnLoadRecordingCompleted;
			_loadRecordingWorker.Dispose();
			_loadRecordingWorker = null;
			_markers = null;

			if (e.Cancelled == false && e.Error == null)
			{
				IRecording recording = (IRecording)e.Result;

                UI.Core.Workspace uiWorkspace = (UI.Core.Workspace)_workspace;

                if (recording != null)
                {
                    uiWorkspace.EndLoad(recording);
                }
				else
				{
					ShowLoadingFailureMessageBox();
				}
			}
			else
			{
				CloseRecordingAndCreateNew();
				ShowLoadingFailureMessageBox();
			}
		}

		private void OnRecordingInfoChanged(object sender, EventArgs e)
		{
			UpdateWindowTitle();
		}

		/// <summary>
		/// Closes every sheet tab except Starting ones, then reports that the recording could not
		/// be opened.
		/// </summary>
		private void ShowLoadingFailureMessageBox()
		{
			foreach (DockControl dockControl in _dockManager.Documents)
			{
				TabbedDocument document = (TabbedDocument)dockControl;
				if (document.Tag is ISheet)
				{
					ISheet sheet = (ISheet)document.Tag;
					if (sheet.Plugin.Category != SheetCategory.Starting)
					{
						document.Close();
						document.Tag = null;
					}
				}
			}
            System.Windows.Forms.MessageBox.Show(Viewer.Resources.Strings.CouldNotOpenRecording);
		}

		/// <summary>
		/// Entry point for loading a scan result into this window; ignored while another load runs.
		/// </summary>
		public void LoadRecording(IWorkspace workspace, IScanResult result)
		{
			LoadRecordingObject(new Pair<IWorkspace, IScanResult>(workspace, result));
		}

		/// <summary>
		/// One load at a time: a call while _loadRecordingWorker exists does nothing. The scan
		/// result reports progress to this window, and the worker supports cancellation so
		/// InternalCloseRecording can ask it to stop.
		/// </summary>
		private void LoadRecordingObject(Pair<IWorkspace, IScanResult> data)
		{
			if (_loadRecordingWorker == null)
			{
				data.Second.LoadLogger = this;
				_loadRecordingWorker = new BackgroundWorker();
				_loadRecordingWorker.WorkerSupportsCancellation = true;
				_loadRecordingWorker.DoWork += OnLoadRecordingAsync;
				_loadRecordingWorker.RunWorkerCompleted += OnLoadRecordingCompleted;
				_loadRecordingWorker.RunWorkerAsync(data);
			}
		}
		/// <summary>
		/// Shows the open dialog modally over this window; null means the user did not confirm.
		/// </summary>
		public IScanResult BrowseForRecording()
		{
				using (OpenRecordingDialog dialog = new OpenRecordingDialog())
				{
					dialog.Workspace = _workspace;
					IScanResult result = null;
					if (dialog.ShowDialog(this) == DialogResult.OK)
						result = dialog.Result;

					return result;
				}
		}

		/// <summary>
		/// Makes the active tab's sheet the workspace's active sheet; no active tab, or a tab
		/// without a sheet, sets it to null.
		/// </summary>
		private void OnActiveDocumentChanged(object sender, EventArgs e)
		{
			ISheet sheet = null;
			if (_dockManager.ActiveTabbedDocument != null)
				sheet = _dockManager.ActiveTabbedDocument.Tag as ISheet;

			_workspace.ActiveSheet = sheet;
		}

		/// <summary>
		/// Builds a new context menu on each request: Close, Close Others, Help when the sheet's
		/// HelpID is positive, Rename, then any items the sheet adds itself. It acts on the
		/// workspace's active sheet, not on the clicked tab.
		/// </summary>
		private void OnShowSheetContextMenu(object sender, ShowControlContextMenuEventArgs e)
		{
			ISheet sheet = _workspace.ActiveSheet;

			if (sheet != null)
			{
                ContextMenuStrip menu = new ContextMenuStrip();
				menu.Items.Add(new ToolStripMenuItem(Viewer.Resources.Strings.Close, null, new EventHandler(OnCloseActiveSheet)));
                menu.Items.Add(new ToolStripMenuItem(Viewer.Resources.Strings.CloseOthers, null, new EventHandler(OnCloseOtherSheets)));
				if (sheet.HelpID > 0)
				{
					menu.Items.Add(new ToolStripMenuItem(Viewer.Resources.Strings.Help, Properties.Resources.Help_Blue_16_n_p as Image, new EventHandler(OnHelp)));
				}
				menu.Items.Add(new ToolStripSeparator());
				menu.Items.Add(new ToolStripMenuItem(Viewer.Resources.Strings.RenameSheet, null, new EventHandler(OnRenameSheet)));
                menu.Items.Add(new ToolStripSeparator());
                _workspace.ActiveSheet.AddContextMenuItems(menu);

				if (menu.Items.Count > 0)
					menu.Show(e.DockControl, e.Position);
			}
		}

		/// <summary>
		/// Help opens at the active sheet's own HelpID.
		/// </summary>
		private void OnHelp(object sender, EventArgs args)
		{
			if (_workspace != null && _workspace.ActiveSheet != null)
			{
				//This is now being handled by the sheet plugins.Getting the HelpId from the sheet.
				//We do not need to have different files for different perspectives as both section time sheets and X hour has
				//It's own helpId.
				AppUtilities.ShowHelp(_workspace.ActiveSheet.HelpID, this);
			}
		}

		/// <summary>
		/// Renames the active sheet when the dialog is confirmed; the new name reaches the tab
		/// through OnSheetNameChanged.
		/// </summary>
		private void OnRenameSheet(object sender, EventArgs args)
		{
			using (Viewer.Dialogs.RenameSheetDialog dialog = new Viewer.Dialogs.RenameSheetDialog())
			{
				dialog.SheetName = _workspace.ActiveSheet.Name;
                if (dialog.ShowDialog() == DialogResult.OK)
				{
					_workspace.ActiveSheet.Name = dialog.SheetName;
				}
			}
		}

		/// <summary>
		/// Sheets from a Starting plugin are never closed from this menu.
		/// </summary>
		private void OnCloseActiveSheet(object sender, EventArgs args)
		{
			ISheet sheet = _dockManager.ActiveTabbedDocument.Tag as ISheet;
			if (sheet != null && sheet.Plugin.Category != SheetCategory.Starting)
			{
				_dockManager.ActiveTabbedDocument.Close();
			}
		}

        /// <summary>
        /// Gathers the tabs first and closes them afterwards so Documents does not change while it
        /// is enumerated; the active tab and Starting sheets stay open.
        /// </summary>
        private void OnCloseOtherSheets(object sender, EventArgs args)
        {
            List<TabbedDocument> documents = new List<TabbedDocument>();

			foreach (DockControl dockControl in _dockManager.Documents)
			{
				TabbedDocument document = (TabbedDocument)dockControl;
				ISheet sheet = document.Tag as ISheet;
                if (sheet != null && sheet.Plugin.Category != SheetCategory.Starting && document != _dockManager.ActiveTabbedDocument)
                {
                    documents.Add(document);
                }
            }

            foreach (TabbedDocument document in documents)
                document.Close();
        }

		/// <summary>
		/// Exits only when every workspace agrees: this window's recording first, then each other
		/// workspace after it is activated, through its IAppService. Any refusal stops the exit
		/// with the remaining windows still open. The application is closed only when no workspace
		/// remains.
		/// </summary>
		private void OnExit(object sender, EventArgs e)
		{
			IWorkspace main = _workspace;
        	
			if (!CloseRecording())
				return;

			foreach (IWorkspace workspace in _application.Workspaces)
			{
				if (workspace != main)
				{
					_application.Activate(workspace);
					IAppService service = (IAppService)workspace.GetService(typeof(IAppService));
					if (!service.CloseRecording())
						return;
				}
			}


            if (_application.Workspaces.Length == 0)
                _application.Close();

            Application.Exit();
        }



		/// <summary>
		/// Toolbar handlers look up the command that ConnectCommands registered for their type and
		/// invoke it.
		/// </summary>
		private void OnToolbarNewClick(object sender, EventArgs e)
		{
			UI.Core.Workspace workspace = (UI.Core.Workspace)_workspace;
			NewWorkspaceCommand command = (NewWorkspaceCommand)workspace.CommandManager.FindCommand(typeof(NewWorkspaceCommand));
			command.Invoke();
		}

		private void OnOpenRecordingCommand(object sender, EventArgs e)
		{
			UI.Core.Workspace workspace = (UI.Core.Workspace)_workspace;
			OpenRecordingCommand command = (OpenRecordingCommand)workspace.CommandManager.FindCommand(typeof(OpenRecordingCommand));
			command.Invoke();
		}

		private void OnSaveSheetCommand(object sender, EventArgs e)
		{
			UI.Core.Workspace workspace = (UI.Core.Workspace)_workspace;
			SaveSheetCommand command = (SaveSheetCommand)workspace.CommandManager.FindCommand(typeof(SaveSheetCommand));
			command.Invoke();
		}

		/// <summary>
		/// Opens the general settings dialog through the workspace's dialogs.
		/// </summary>
		private void OnSetttingsClick(object sender, EventArgs e)
		{
			_workspace.Dialogs.Show(DialogID.GeneralSettings);
		}

		private void _openToolStripButton_Click(object sender, EventArgs e)
		{
			UI.Core.Workspace workspace = (UI.Core.Workspace)_workspace;
			Command command = workspace.CommandManager.FindCommand(typeof(OpenRecordingCommand));
			command.Invoke();
		}

		/// <summary>
		/// Runs the callback on the UI thread; from another thread Invoke blocks until
		/// workDone.WorkDone has run there. A disposed window ignores the call, and exceptions from
		/// the callback are swallowed.
		/// </summary>
		public void NotifyWorkDone(IWorkDone workDone, object workItem)
		{
			if (IsDisposed)
				return;

			try
			{
				if (this.InvokeRequired)
				{
					if (this.IsDisposed)
						return;

					Invoke(new RaiseWorkDoneDelgate(NotifyWorkDone), new object[] { workDone, workItem });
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
		/// Opens or closes the task window registered under e.ID; an unknown ID is ignored. From
		/// another thread the call is posted without waiting.
		/// </summary>
		private void TaskWindows_UpdateVisibility(object sender, TaskWindowVisibilityArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new UpdateTaskWindowVisibilityEventHandler(TaskWindows_UpdateVisibility), new Object[] { sender, e });
				return;
			}

			DockableWindow window;
			_idToDockableWindows.TryGetValue(e.ID, out window);
			if (window != null)
			{
				if (e.VisibilityOption == TaskWindowVisibilityOption.Visible)
				{
					window.Open(WindowOpenMethod.OnScreenActivate);
				}
				else
				{
					window.Close();
				}
			}
		}

		/// <summary>
		/// Restores window bounds from settings. An empty state means Normal; a minimized or
		/// maximized state is applied at 20,20 without stored bounds. For Normal, bounds default to
		/// 1266 by 828 at 20,20, and if no screen fully contains them the same size moves to 10,10,
		/// so a window saved at left 3000 on a single 1920 px screen comes back at 10,10. Errors
		/// are logged and the form keeps its current bounds.
		/// </summary>
		private void LoadWindowState()
		{
			try
			{
				String sValue = _application.Settings.GetStringValue("WindowState", "Normal");
				if (sValue == String.Empty)
					sValue = "Normal";
				FormWindowState state = (FormWindowState)Enum.Parse(typeof(FormWindowState), sValue);
				if (state != FormWindowState.Minimized && state != FormWindowState.Maximized)
				{
					WindowState = FormWindowState.Normal;

					Rectangle bounds = Rectangle.Empty;
					bounds.Width = _application.Settings.GetIntValue("Width", 1266);
					bounds.Height = _application.Settings.GetIntValue("Height", 828);
					Int32 top = _application.Settings.GetIntValue("Top", 20);
					Int32 left = _application.Settings.GetIntValue("Left", 20);
					bounds.Location = new Point(left, top);
					bool found = false;
					foreach (var screen in Screen.AllScreens)
					{
						if (screen.Bounds.Contains(bounds))
						{
							found = true;
							break;
						}
					}
					if (found == false)
					{
						bounds.Location = new Point(10, 10);
						bounds.Width = _application.Settings.GetIntValue("Width", 1266);
						bounds.Height = _application.Settings.GetIntValue("Height", 828);
					}
					Bounds = bounds;
                    this.MinimumSize = new System.Drawing.Size(600, 600);  //CASE 7254: NeuroScore workspaces cannot appear in ultra small or ultra short sizes
				}
				else
				{
					Location = new Point(20, 20);
					WindowState = state;
				}
			}
			catch (Exception e)
			{
				_application.Logger.Error(e.Message, "application", e.StackTrace);
			}
		}

		/// <summary>
		/// The menu service hands out the top-level menus so other code can add items to them.
		/// </summary>
		public MenuStrip MainMenu { get { return _mainMenu; } }
		public ToolStripMenuItem FileMenu { get { return _fileMenu; } }

		public ToolStripMenuItem EditMenu { get { return _editMenu; } }
		public ToolStripMenuItem DataMenu { get { return dataToolStripMenuItem; } }
		public ToolStripMenuItem ViewMenu { get { return _viewMenu; } }
		public ToolStripMenuItem ReportsMenu { get { return _reportsMenu; } }

		public ToolStripMenuItem ToolsMenu { get { return _toolsMenu; } }

		public ToolStripMenuItem HelpMenu { get { return _helpMenu; } }

		/// <summary>
		/// Reports whether any menu item, at any depth under the main menu, already uses this exact
		/// key combination.
		/// </summary>
		public bool IsShortcutUsed(Keys key)
		{
			foreach (ToolStripMenuItem item in _mainMenu.Items)
			{
				if (IsShortcutUsed(key, item))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Depth-first search: checks the item, then recurses into drop-down children that are menu
		/// items; separators and other item types are skipped.
		/// </summary>
		private bool IsShortcutUsed(Keys key, ToolStripMenuItem item)
		{
			if (item.ShortcutKeys == key)
				return true;

			if (item != null)
			{
				foreach (ToolStripItem windowsMenuItem in item.DropDownItems)
				{
					ToolStripMenuItem menuItem = windowsMenuItem as ToolStripMenuItem;
					if (menuItem != null)
					{
						if (IsShortcutUsed(key, menuItem))
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the about dialog; if it raises RestartRequired the application restarts.
		/// </summary>
		private void _aboutApplicationMenuItem_Click(object sender, EventArgs e)
		{
			EventHandler restart = (s, ex) => { Application.Restart(); };

			using (var aboutDialog = new EVRALIXAboutDialog())
			{
				aboutDialog.RestartRequired += restart;
				aboutDialog.ShowDialog();
				aboutDialog.Dispose();
			}


		}

		#region IMarkerChangedService Members

		/// <summary>
		/// Events re-raised from the active marker set, with this window as sender and on the UI
		/// thread.
		/// </summary>
		public event EventHandler<MarkerEventArgs> MarkerAdded;
		public event EventHandler<MarkerEventArgs> MarkerRemoved;
		public event EventHandler<PerspectiveChangedEventArgs> PerspectiveChanged;

		/// <summary>
		/// Calls from other threads are posted with BeginInvoke, so subscribers run on the UI
		/// thread and the raising thread does not wait.
		/// </summary>
		private void OnMarkerAdded(object sender, MarkerEventArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerAdded), new Object[] { this, e });
				return;
			}

			if (MarkerAdded != null)
				MarkerAdded(this, e);
		}

		private void OnMarkerDeleted(object sender, MarkerEventArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new EventHandler<MarkerEventArgs>(OnMarkerDeleted), new Object[] { this, e });
				return;
			}

			if (MarkerRemoved != null)
				MarkerRemoved(this, e);
		}

		private void OnPerspectiveChanged(object sender, PerspectiveChangedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new EventHandler<PerspectiveChangedEventArgs>(OnPerspectiveChanged), new Object[] { this, e });
				return;
			}

			if (PerspectiveChanged != null)
				PerspectiveChanged(this, e);
		}

		#endregion IMarkerChangedService Members

		#region UI Utilities

		/// <summary>
		/// Autosave tick; nothing is saved while no recording is loaded. Interval and on or off
		/// state come from UpdateAutoSaveTimer.
		/// </summary>
		private void OnAutoSaveWorkpad(object sender, EventArgs e)
		{
			if (_workspace.IsLoaded)
			{
				_workspace.AutoSave();
			}
		}

		/// <summary>
		/// Adds a folder to the library by running AddToLibraryCommand against this window's
		/// workspace.
		/// </summary>
		public void AddDirectoryToLibrary(string dir)
		{
			AddToLibraryCommand cmd = new AddToLibraryCommand(dir);
			cmd.Run(_workspace);
		}


		/// <summary>
		/// Load logger for the workspace, called from the loading worker: it posts itself to the UI
		/// thread first, then passes the message to every sheet control that is itself an
		/// ILoadLogger. Exceptions are swallowed so logging cannot break a load.
		/// </summary>
		public void LogAction(string action)
		{
			try
			{
				if (this.InvokeRequired)
				{
					BeginInvoke(new RaiseLogActionDelegate(LogAction), new Object[] { action });
					return;
				}

				foreach (DockControl dockControl in _dockManager.Documents)
				{
					TabbedDocument document = (TabbedDocument)dockControl;
					ISheet sheet = document.Tag as ISheet;
					if (sheet != null)
					{
						if (sheet.Control is ILoadLogger)
						{
							((ILoadLogger)sheet.Control).LogAction(action);
						}
					}
				}
			}
			catch
			{
			}
		}

		#endregion UI Utilities

		#region IAppService Members

		/// <summary>
		/// Explicit interface member: the form itself is the main form for its workspace.
		/// </summary>
		Form IAppService.MainForm
		{
			get { return this; }
		}

		/// <summary>
		/// Asks before closing while a download runs, unless the workspace is set never to ask;
		/// Cancel or a dismissed dialog returns false.
		/// </summary>
		public bool AskUserIfHeWantsToCloseOnlineRecording()
		{
			if (_workspace.NeverAskUser == false)
			{
				BraneRix.UI.Forms.Controls.TaskButton yesCloseButton = new BraneRix.UI.Forms.Controls.TaskButton(Viewer.Properties.Resources.MenuFileCloseIcon, Viewer.Resources.Strings.CloseTheRecording, Viewer.Resources.Strings.ClosingTheRecordingWhileDownloadingActionText);
				BraneRix.UI.Forms.Controls.TaskButton cancelButton = BraneRix.UI.Forms.Controls.TaskButton.Cancel;
				BraneRix.UI.Forms.Controls.TaskButton result = (BraneRix.UI.Forms.Controls.TaskButton)BraneRix.UI.Forms.Controls.TaskDialog.Show(this, Utility.ImageToIcon(Viewer.Properties.Resources.WarningIcon), Viewer.Resources.Strings.CloseTheRecording, null, Viewer.Resources.Strings.CloseRecordingWhileDownloadingDialogActionText, new BraneRix.UI.Forms.Controls.TaskButton[] { yesCloseButton, cancelButton }, cancelButton, cancelButton);
				if (result == cancelButton || result == null)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Three-way close prompt. Close-and-save returns true. Close-without-saving asks again; on
		/// Yes it reverts the recording and returns true, on No false. Cancel or dismissal returns
		/// false.
		/// </summary>
		public bool AskUserIfHeWantsToCloseAndSaveWorkspace()
		{
			BraneRix.UI.Forms.Controls.TaskButton yesSave = new BraneRix.UI.Forms.Controls.TaskButton(Viewer.Properties.Resources.saveImage, Viewer.Resources.Strings.CloseAndSaveTitle, Viewer.Resources.Strings.CloseAndSavingActionText);
			BraneRix.UI.Forms.Controls.TaskButton noSave = new BraneRix.UI.Forms.Controls.TaskButton(Viewer.Properties.Resources.SaveExclamation, Viewer.Resources.Strings.CloseWithoutSavingTitle, Viewer.Resources.Strings.CloseWitthoutSavingActionText);
			BraneRix.UI.Forms.Controls.TaskButton cancelButton = BraneRix.UI.Forms.Controls.TaskButton.Cancel;
			BraneRix.UI.Forms.Controls.TaskButton result = (BraneRix.UI.Forms.Controls.TaskButton)BraneRix.UI.Forms.Controls.TaskDialog.Show(this, Utility.ImageToIcon(Viewer.Properties.Resources.WarningIcon), Viewer.Resources.Strings.ClosingTheWorkspaceDialogTitle, null, Viewer.Resources.Strings.ClosingWorkspaceDialogActionText, new BraneRix.UI.Forms.Controls.TaskButton[] { yesSave, noSave, cancelButton }, cancelButton, cancelButton);
			if (result == yesSave)
				return true;

			if (result == noSave)
			{
				if (MessageBox.Show(this, CommonStrings.Strings.ExitWithoutSavingAndLoseAllChanges, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					return false;

				RevertRecording();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Closes the recording and then the window.
		/// </summary>
		public bool CloseRecording()
		{
			return CloseRecording(false);
		}
		/// <summary>
		/// Closes the recording but keeps the window with a new empty workspace.
		/// </summary>
		public bool CloseRecordingAndCreateNew()
		{
			return CloseRecording(true);
		}
		/// <summary>
		/// Asks the workspace first when it is loaded and not already closing. Dirty sheets are
		/// closed without saving; if one refuses, false is returned and nothing else happens.
		/// Otherwise InternalCloseRecording saves and tears down. Without createNew the field is
		/// cleared and the form closes; with createNew each sheet of the new workspace gets an
		/// activated tab. The result is true once the close has run.
		/// </summary>
		private bool CloseRecording(bool createNew)
		{
			if (_workspace != null && _workspace.IsLoaded && !_workspace.IsClosing)
			{
				if (_workspace.CanClose() == false)
					return false;
			}

			if (CloseStatisSheets(false) == false)
			{
				return false;
			}
			bool close = true;
			bool saveWorkspace = true;

			if (close)
			{
				if (_workspace != null && _workspace.IsLoaded)
				{
					// The info handler is removed while the old recording is still reachable
					// through _workspace.
					_workspace.Recording.Info.InfoChanged -= OnRecordingInfoChanged;
				}

				InternalCloseRecording(createNew, saveWorkspace);
				if (!createNew)
				{
					_workspace = null;
					Close();
				}

				if (_workspace != null && _workspace.Sheets.Count > 0)
				{
					foreach (ISheet sheet in _workspace.Sheets)
					{
						AddDocument(sheet, true);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Closes with the revert flag set on both the window and the workspace, so the workspace
		/// is not saved and its autosave is cleared, and leaves the window with a new workspace;
		/// the flags are reset afterwards.
		/// </summary>
		public void RevertRecording()
		{
			_isReverting = true;
			((UI.Core.Workspace)_workspace).IsReverting = true;
			string input = _workspace.Recording.Info.Location;
			CloseRecordingAndCreateNew();
			((UI.Core.Workspace)_workspace).IsReverting = false;
			_isReverting = false;

		}

		#endregion IAppService Members

		#region Volume changes

		/// <summary>
		/// Implementation of a device volume being added or removed from the
		/// system.
		/// </summary>
		/// <param name="volume"></param>
		/// <param name="added"></param>
		public override bool OnDeviceVolumeChanged(string volume, bool added)
		{
			// Only a window with a workspace reacts. The event is stored on the 2000 ms timer's
			// Tag and raised on the tick; a newer event before that tick replaces the stored one.
			// Returns false in all cases.
			if (_workspace != null)
			{
				DeviceVolumeEventArgs args = new DeviceVolumeEventArgs(added ? DeviceAction.Added : DeviceAction.Removed, volume);
				_newDeviceTimer.Tag = args;
				_newDeviceTimer.Start();
			}
            return false;
		}

		/// <summary>
		/// One-shot: stops the timer, raises the stored event through the application and clears
		/// the Tag.
		/// </summary>
		private void _newDeviceTimer_Tick(object sender, EventArgs e)
		{
			_newDeviceTimer.Stop();
			DeviceVolumeEventArgs args = _newDeviceTimer.Tag as DeviceVolumeEventArgs;
			if (args != null)
				((BraneRix.UI.Core.Application)_workspace.Application).RaiseDeviceVolumeEvent(args);
			_newDeviceTimer.Tag = null;
		}

		#endregion Volume changes

		#region State update

		/// <summary>
		/// Update the window title for download progress
		/// </summary>
		private void UpdateWindowTitle()
		{
			try
			{
				// Title parts: the subject ID, plus " - " and the experiment when one is set, or
				// the Untitled text when that is empty; the start date in brackets unless the
				// workspace is closing; then " - ". After that comes download progress, or the
				// application name marked read-only, or the plain application name. For example ID
				// R7 with experiment E2 gives "R7 - E2 (long date) - " before the suffix. Errors
				// leave the title unchanged.
				bool readOnly = false;
				String text = String.Empty;
				if (_workspace != null && _workspace.IsLoaded)
				{
					readOnly = _workspace.IsReadOnly;
					text = _workspace.Recording.Info.SubjectInfo.FullName;
					if (text.Length == 0)
						text = _workspace.Recording.Info.SubjectInfo.ID;
					text = _workspace.Recording.Info.SubjectInfo.ID + (string.IsNullOrEmpty(_workspace.Recording.Info.SubjectInfo.Experiment) ? string.Empty : " - " + _workspace.Recording.Info.SubjectInfo.Experiment);

					if (text.Length == 0)
						text = Viewer.Resources.Strings.Untitled;
					if (_workspace.IsClosing == false)
						text = text + " (" + _workspace.Recording.StartTime.ToLongDateString() + ") ";

				}
				if (text.Length > 0)
					text = text + " - ";
				if (_currentProgress != null && _workspace.IsLoaded)
				{
					String state = String.Empty;
					// Progress shows as a rounded percentage of the part being copied:
					// AudioProgress 0.426 shows 43 with the percent unit; any other status shows
					// no number.
					if (_currentProgress.Status == RecordingDownloadEventArgs.CopyStatus.CopyingAudio)
						state = Viewer.Resources.Strings.DownloadingAudio + " " + Math.Round(_currentProgress.AudioProgress * 100, 0) + CommonStrings.Strings.Unit_Percent;
					else if (_currentProgress.Status == RecordingDownloadEventArgs.CopyStatus.CopyingData)
						state = Viewer.Resources.Strings.DownloadingData + " " + Math.Round(_currentProgress.DataProgress * 100, 0) + CommonStrings.Strings.Unit_Percent;

					this.Text = text + state;
				}
				else if (readOnly)
				{
					this.Text = text + "NeuroScore (" + Viewer.Resources.Strings.ReadOnly + ")";
				}
				else
				{
		    		this.Text = text + "NeuroScore";
				}
			}
			catch
			{
			}
		}

		#endregion State update
		#region Search Shortcut
		/// <summary>
		/// Ctrl+T creates a sheet from each sheet template whose shortcut is Ctrl+T, named after
		/// the template and added active. The key still goes to the base class afterwards, and its
		/// result is returned.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.T))
			{
				if (_workspace != null && _workspace.IsLoaded)
				{
					foreach (ISheetTemplate template in _application.Templates.SheetTemplates)
					{
						if (template.ShortcutKeys == keyData)
						{
							ISheet newSheet = template.CreateSheet(_workspace);
							if (newSheet != null)
							{
								newSheet.Name = template.Name;
								newSheet.CreateTemplate = template;

								_workspace.Sheets.Add(newSheet, true);
							}
						}
					}
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

		#region Key Control
		/// <summary>
		/// Acts only when a loaded workspace's active sheet is a visible playback sheet: Escape
		/// stops playback, and Space toggles real-time playback when focus is inside that sheet's
		/// control, consuming the key. All other keys, and Space elsewhere, go to the base.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (_workspace.IsLoaded == true && _workspace.ActiveSheet != null && _workspace.ActiveSheet.IsVisible == true && _workspace.ActiveSheet is IPlaybackSheet)
			{
				if (keyData == Keys.Escape)
				{
					if (_workspace.PlayBackMode != PlayBackMode.None)
						_workspace.PlayBackMode = PlayBackMode.None;
				}
				if (keyData == Keys.Space)
				{
					if (_workspace.ActiveSheet != null)
					{
						if (_workspace.ActiveSheet.Control != null && _workspace.ActiveSheet.Control.ContainsFocus)
						{
							if (_workspace.PlayBackMode == PlayBackMode.None)
								_workspace.PlayBackMode = PlayBackMode.PlayRealtime;
							else
								_workspace.PlayBackMode = PlayBackMode.None;
							return true;
						}
					}
				}
			}
			return base.ProcessDialogKey(keyData);
		}
		#endregion
		#region IPlaybackTimerService Members

		/// <summary>
		/// The setter keeps the value on multi-core machines; on a single core it doubles it and
		/// adds 10 ms, so 30 becomes 70. The getter returns the adjusted value, which
		/// StartPlaybackTimer uses.
		/// </summary>
		public int PlaybackInterval
		{
			get
			{
				return _scrollTimerInterval;
			}
			set
			{
				if (Environment.ProcessorCount > 1)
					_scrollTimerInterval = value;
				else
					_scrollTimerInterval = (value * 2) + 10;
			}
		}

		/// <summary>
		/// From another thread the stop is posted to the UI thread; with no timer it does nothing.
		/// </summary>
		public void StopPlaybackTimer()
		{
			if (_scrollTimer != null)
			{
				if (this.InvokeRequired)
				{
					BeginInvoke(new VoidDelegate(StopPlaybackTimer));
					return;
				}

				_scrollTimer.Tick -= OnScrollTimerTick;
				_scrollTimer.Stop();
				_scrollTimer.Dispose();
				_scrollTimer = null;
			}
		}

		/// <summary>
		/// Each tick advances playback scrolling in the workspace.
		/// </summary>
		private void OnScrollTimerTick(object sender, EventArgs args)
		{
			_workspace.UpdatePlaybackScrolling();
		}

        /// <summary>
        /// Puts the recording indexer into update mode and shows a modal move dialog for the given
        /// recordings and location; returns true only when the dialog ends with OK.
        /// </summary>
        public bool MoveRecordings(List<RecordingEntry> recordings, DataLocation location)
        {
            _application.RecordingIndexer.BeginUpdate();
            Form form = new ArchiveMoveProgressDialog(this.Workspace.Application, recordings.ToArray(), location, false, true, false, "[folder]", "");

            if (form.ShowDialog() == DialogResult.OK)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Confirmation for moving recordings; Cancel or dismissal returns false.
        /// </summary>
        public bool AskUserWeatherToMoveRecordingsToLocation(StudyLibrarySet location)
        {
            BraneRix.UI.Forms.Controls.TaskButton AgreeButton = new BraneRix.UI.Forms.Controls.TaskButton(Viewer.Properties.Resources.folder_import, CommonStrings.Strings.YesMoveRecordingsToThisLocation, CommonStrings.Strings.MoveTheRecordingsBeweenLocations);
            BraneRix.UI.Forms.Controls.TaskButton cancelButton = BraneRix.UI.Forms.Controls.TaskButton.Cancel;
            cancelButton.ExplanationText =CommonStrings.Strings.NoDontMoveTheRecordingsBetweenLocations;
            BraneRix.UI.Forms.Controls.TaskButton result = (BraneRix.UI.Forms.Controls.TaskButton)BraneRix.UI.Forms.Controls.TaskDialog.Show(this, null, CommonStrings.Strings.MoveTheRecordingsQuestion, null, CommonStrings.Strings.AreYouSureYouWantToMoveToThisnLocations, new BraneRix.UI.Forms.Controls.TaskButton[] { AgreeButton, cancelButton }, cancelButton, cancelButton);
            if (result == cancelButton || result == null)
                return false;

            return true;
        }

		/// <summary>
		/// Posts itself to the UI thread when needed, disposes any running scroll timer, then
		/// starts a new one at the current PlaybackInterval, so a second call still leaves one
		/// timer.
		/// </summary>
		public void StartPlaybackTimer()
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new VoidDelegate(StartPlaybackTimer));
				return;
			}

			if (_scrollTimer != null)
			{
				_scrollTimer.Tick -= OnScrollTimerTick;
				_scrollTimer.Stop();
				_scrollTimer.Dispose();
				_scrollTimer = null;
			}

			_scrollTimer = new Timer();
			_scrollTimer.Interval = _scrollTimerInterval;
			_scrollTimer.Start();
			_scrollTimer.Tick += OnScrollTimerTick;
		}

		/// <summary>
		/// Starts the 100 ms timer that refreshes visible playback sheets with new data.
		/// </summary>
		public void StartUpdateDataTimer()
		{
			_updateNewDataTimer = new Timer();
			_updateNewDataTimer.Interval = 100;
			_updateNewDataTimer.Tick += OnUpdateNewDataTimerTick;
			_updateNewDataTimer.Enabled = true;
		}

		/// <summary>
		/// Detaches, stops and disposes the update timer; without one it does nothing.
		/// </summary>
		public void StopUpdateDataTimer()
		{
			if (_updateNewDataTimer != null)
			{
				_updateNewDataTimer.Tick -= OnUpdateNewDataTimerTick;
				_updateNewDataTimer.Enabled = false;
				_updateNewDataTimer.Dispose();
				_updateNewDataTimer = null;
			}
		}

		#endregion IPlaybackTimerService Members

		#region IRecordingLibraryUIServices Members

        /// <summary>
        /// Yes-or-no warning before deleting recordings; true only for Yes.
        /// </summary>
        public bool AskUserIfWantsToDeleteRecordingsFromDisk()
        {
            return MessageBox.Show(this, CommonStrings.Strings.AreYouSureYouWantToDeleteRecordings, CommonStrings.Strings.DeleteRecordingsQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

		/// <summary>
		/// Exposes the application's recording indexer to library UI code.
		/// </summary>
		public IRecordingIndexer Indexer { get { return _application.RecordingIndexer; } }

		#endregion IRecordingLibraryUIServices Members

		/// <summary>
		/// allSheets true updates every playback sheet, hidden ones included; false updates only
		/// visible ones.
		/// </summary>
		private void UpdateSheetsWithNewData(bool allSheets)
		{
			if (_workspace != null)
			{
				foreach (ISheet sheet in _workspace.Sheets)
				{
					IPlaybackSheet playbackSheet = sheet as IPlaybackSheet;
					if (allSheets || sheet.IsVisible)
					{
						if (playbackSheet != null)
							playbackSheet.UpdateWithNewData();
					}
				}
			}
		}



		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container, which owns the autosave and device timers created
			// with it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceWindow));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this._statusStrip = new System.Windows.Forms.StatusStrip();
			this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this._signalStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
			this._dateStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
			this._signalStartStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
			this._signalSpanStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
			this._wholeStudyStatusSepator = new System.Windows.Forms.ToolStripSeparator();
			this._recordingPeriodDropdownButton = new BraneRix.Viewer.Controls.PeriodDropdownButton();
			this._editRecordingPropertiesButton = new System.Windows.Forms.ToolStripButton();
			this._notesEditorButton = new System.Windows.Forms.ToolStripButton();
			this._tagsStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
			this._editTagsStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
			this._mainMenu = new AppMenu();
			this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._newWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._openRecordingMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			this._closeRecordingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._saveWorkspaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._newSheetMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.emptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._closeMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._exportSheetCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
			this._saveCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._saveAsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._exportRecordingCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.createVirtualRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._recordingPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editNotesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._addToLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._resetLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._revertWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
			this._printCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._pageSetupCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._exitCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._editMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._undoCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._redoCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this._cutCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._copyMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._pastCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this._deleteCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._removeSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this._keyboardmapperMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._commandKeyboardMapperDividerItem = new System.Windows.Forms.ToolStripSeparator();
			this._manageSheetsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._createTemplateFromSheetMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._showSheetPropertiesMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
			this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editMarkerTypesAndGroupsMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._editSignaltypesAndGroupsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._editSignalMarkerMappingMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._editPowerbandsMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this._findInSheet = new System.Windows.Forms.ToolStripMenuItem();
			this._findNextToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
			this._findPreviousToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._viewMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._showNavigationbarCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
			this.coverageTrackingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._toggleCoverageTracking = new System.Windows.Forms.ToolStripMenuItem();
			this._clearCoverageInfoMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this._scaleSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._scaleSignalCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._centerSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._arrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this._increasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._decreasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._moveSignalUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._moveSignalDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._fitAllScaleAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._gotoPreviousSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._gotoNextSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playRealtimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playFastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.measureXYToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.valueToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this._showDeletedMarkersCommand = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this._reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.dataExchangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.publishRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkIncomingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._toolsPluginsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._ancorMenuStrip = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
			this._toolsOptionsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._helpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._dalbevikManualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._onlineHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._onlineTutorialsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._t3deviceHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._keyboardShorcutHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._trainingVideosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.giveFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._checkForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this._aboutApplicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._toolStrip = new BraneRix.UI.Forms.ToolStripEx();
			this._navigateButton = new NavigateButton();
			this._addSheetToolbarItem = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this._newToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._openToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this._undoButton = new System.Windows.Forms.ToolStripButton();
			this._toggleTopPaneButton = new System.Windows.Forms.ToolStripButton();
			this._toggleBottomPaneButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this._inWindowLabel = new System.Windows.Forms.ToolStripLabel();
			this._timeStripCombo = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this._lockLayoutButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this._arrangeSignalsButton = new System.Windows.Forms.ToolStripButton();
			this._autoArrangeButton = new System.Windows.Forms.ToolStripButton();
			this._fitAllButton = new System.Windows.Forms.ToolStripButton();
			this._scaleAllSignalsButtonCommand = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this._findNextButton = new System.Windows.Forms.ToolStripButton();
			this._findPreviousButton = new System.Windows.Forms.ToolStripButton();
			this._searchBarToolstripItem = new BraneRix.UI.Forms.Controls.ToolStripSearchBox();
			this._playButton = new System.Windows.Forms.ToolStripButton();
			this._playFastButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this._dockManager = new TD.SandDock.SandDockManager();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this._autoArrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
			this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this._autoSaveTimer = new System.Windows.Forms.Timer(this.components);
			this._newDeviceTimer = new System.Windows.Forms.Timer(this.components);
			this._viewPrintHookupCard = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this._statusStrip.SuspendLayout();
			this._mainMenu.SuspendLayout();
			this._toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(153)))), ((int)(((byte)(174)))));
			this.toolStripContainer1.ContentPanel.Controls.Add(this._statusStrip);
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// _statusStrip
			// 
			resources.ApplyResources(this._statusStrip, "_statusStrip");
			this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel,
            this.toolStripStatusLabel1,
            this.toolStripSeparator16,
            this._signalStatusItem,
            this._dateStatusSeperator,
            this._signalStartStatusItem,
            this._signalSpanStatusItem,
            this._wholeStudyStatusSepator,
            this._recordingPeriodDropdownButton,
            this._tagsStatusSeperator,
            this._editTagsStatusItem});
			this._statusStrip.Name = "_statusStrip";
			this._statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// _statusLabel
			// 
			this._statusLabel.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this._statusLabel, "_statusLabel");
			this._statusLabel.Margin = new System.Windows.Forms.Padding(0);
			this._statusLabel.Name = "_statusLabel";
			this._statusLabel.Spring = true;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			this.toolStripStatusLabel1.Spring = true;
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
			// 
			// _signalStatusItem
			// 
			this._signalStatusItem.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this._signalStatusItem, "_signalStatusItem");
			this._signalStatusItem.ForeColor = System.Drawing.Color.Black;
			this._signalStatusItem.Image = global::BraneRix.Viewer.Properties.Resources.smallSignal;
			this._signalStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this._signalStatusItem.Name = "_signalStatusItem";
			this._signalStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			// 
			// _dateStatusSeperator
			// 
			this._dateStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._dateStatusSeperator.Name = "_dateStatusSeperator";
			resources.ApplyResources(this._dateStatusSeperator, "_dateStatusSeperator");
			// 
			// _signalStartStatusItem
			// 
			this._signalStartStatusItem.ForeColor = System.Drawing.Color.Black;
			this._signalStartStatusItem.Image = global::BraneRix.Viewer.Properties.Resources.calendar;
			resources.ApplyResources(this._signalStartStatusItem, "_signalStartStatusItem");
			this._signalStartStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this._signalStartStatusItem.Name = "_signalStartStatusItem";
			this._signalStartStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			// 
			// _signalSpanStatusItem
			// 
			this._signalSpanStatusItem.ForeColor = System.Drawing.Color.Black;
			this._signalSpanStatusItem.Image = global::BraneRix.Viewer.Properties.Resources.clock;
			resources.ApplyResources(this._signalSpanStatusItem, "_signalSpanStatusItem");
			this._signalSpanStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this._signalSpanStatusItem.Name = "_signalSpanStatusItem";
			this._signalSpanStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			// 
			// _wholeStudyStatusSepator
			// 
			this._wholeStudyStatusSepator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._wholeStudyStatusSepator.Name = "_wholeStudyStatusSepator";
			resources.ApplyResources(this._wholeStudyStatusSepator, "_wholeStudyStatusSepator");
			// 
			// _recordingPeriodDropdownButton
			// 
			this._recordingPeriodDropdownButton.AutoToolTip = false;
			this._recordingPeriodDropdownButton.ForeColor = System.Drawing.Color.Black;
			this._recordingPeriodDropdownButton.Image = global::BraneRix.Viewer.Properties.Resources.periods;
			resources.ApplyResources(this._recordingPeriodDropdownButton, "_recordingPeriodDropdownButton");
			this._recordingPeriodDropdownButton.Margin = new System.Windows.Forms.Padding(0);
			this._recordingPeriodDropdownButton.Name = "_recordingPeriodDropdownButton";
			this._recordingPeriodDropdownButton.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._recordingPeriodDropdownButton.Workspace = null;
			// 
			// _tagsStatusSeperator
			// 
			this._tagsStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._tagsStatusSeperator.Name = "_tagsStatusSeperator";
			resources.ApplyResources(this._tagsStatusSeperator, "_tagsStatusSeperator");
			// 
			// _editTagsStatusItem
			// 
			this._editTagsStatusItem.Image = global::BraneRix.Viewer.Properties.Resources.tags;
			resources.ApplyResources(this._editTagsStatusItem, "_editTagsStatusItem");
			this._editTagsStatusItem.IsLink = true;
			this._editTagsStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this._editTagsStatusItem.Name = "_editTagsStatusItem";
			this._editTagsStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			// 
			// _mainMenu
			// 
			this._mainMenu.ClickThrough = true;
			resources.ApplyResources(this._mainMenu, "_mainMenu");
			this._mainMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this._editMenu,
            this.dataToolStripMenuItem,
            this._viewMenu,
            this._reportsMenu,
            this.dataExchangeToolStripMenuItem,
            this._toolsMenu,
            this._helpMenu});
			this._mainMenu.Name = "_mainMenu";
			// 
			// _fileMenu
			// 
			this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newWorkspaceCommand,
            this._openRecordingMenuCommand,
            this.toolStripMenuItem10,
            this._closeRecordingMenuItem,
            this._saveWorkspaceMenuItem,
            this.toolStripSeparator,
            this._newSheetMenu,
            this._closeMenuCommand,
            this._exportSheetCommand,
            this.toolStripMenuItem11,
            this._saveCommand,
            this._saveAsCommand,
            this._exportRecordingCommand,
            this.createVirtualRecordingToolStripMenuItem,
            this._recordingPropertiesMenuItem,
            this._editNotesMenuItem,
            this._printCommand,
            this._pageSetupCommand,
            this.toolStripSeparator1,
            this._addToLibraryCommand,
            this._resetLibraryCommand,
            this._revertWorkspaceCommand,
            this.toolStripMenuItem12,
            this._exitCommand});
			this._fileMenu.Name = "_fileMenu";
			resources.ApplyResources(this._fileMenu, "_fileMenu");
			// 
			// _newWorkspaceCommand
			// 
			this._newWorkspaceCommand.Image = global::BraneRix.Viewer.Properties.Resources.BraneRixWorkspace_16x16;
			this._newWorkspaceCommand.Name = "_newWorkspaceCommand";
			resources.ApplyResources(this._newWorkspaceCommand, "_newWorkspaceCommand");
			// 
			// _openRecordingMenuCommand
			// 
			this._openRecordingMenuCommand.Image = global::BraneRix.Viewer.Properties.Resources.BraneRixFolder_16x16;
			this._openRecordingMenuCommand.Name = "_openRecordingMenuCommand";
			resources.ApplyResources(this._openRecordingMenuCommand, "_openRecordingMenuCommand");
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
			// 
			// _closeRecordingMenuItem
			// 
			this._closeRecordingMenuItem.Name = "_closeRecordingMenuItem";
			resources.ApplyResources(this._closeRecordingMenuItem, "_closeRecordingMenuItem");
			// 
			// _saveWorkspaceMenuItem
			// 
			resources.ApplyResources(this._saveWorkspaceMenuItem, "_saveWorkspaceMenuItem");
			this._saveWorkspaceMenuItem.Name = "_saveWorkspaceMenuItem";
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
			// 
			// _newSheetMenu
			// 
			this._newSheetMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emptyToolStripMenuItem});
			resources.ApplyResources(this._newSheetMenu, "_newSheetMenu");
			this._newSheetMenu.Name = "_newSheetMenu";
			// 
			// emptyToolStripMenuItem
			// 
			this.emptyToolStripMenuItem.Name = "emptyToolStripMenuItem";
			resources.ApplyResources(this.emptyToolStripMenuItem, "emptyToolStripMenuItem");
			// 
			// _closeMenuCommand
			// 
			this._closeMenuCommand.Name = "_closeMenuCommand";
			resources.ApplyResources(this._closeMenuCommand, "_closeMenuCommand");
			// 
			// _exportSheetCommand
			// 
			this._exportSheetCommand.Name = "_exportSheetCommand";
			resources.ApplyResources(this._exportSheetCommand, "_exportSheetCommand");
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
			// 
			// _saveCommand
			// 
			resources.ApplyResources(this._saveCommand, "_saveCommand");
			this._saveCommand.Name = "_saveCommand";
			// 
			// _saveAsCommand
			// 
			this._saveAsCommand.Name = "_saveAsCommand";
			resources.ApplyResources(this._saveAsCommand, "_saveAsCommand");
			// 
			// _exportRecordingCommand
			// 
			this._exportRecordingCommand.Name = "_exportRecordingCommand";
			resources.ApplyResources(this._exportRecordingCommand, "_exportRecordingCommand");
			// 
			// createVirtualRecordingToolStripMenuItem
			// 
			this.createVirtualRecordingToolStripMenuItem.Name = "createVirtualRecordingToolStripMenuItem";
			resources.ApplyResources(this.createVirtualRecordingToolStripMenuItem, "createVirtualRecordingToolStripMenuItem");
			// 
			// _recordingPropertiesMenuItem
			// 
			this._recordingPropertiesMenuItem.Name = "_recordingPropertiesMenuItem";
			resources.ApplyResources(this._recordingPropertiesMenuItem, "_recordingPropertiesMenuItem");
			// 
			// _editNotesMenuItem
			// 
			this._editNotesMenuItem.Name = "_editNotesMenuItem";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// _addToLibraryCommand
			// 
			this._addToLibraryCommand.Name = "_addToLibraryCommand";
			resources.ApplyResources(this._addToLibraryCommand, "_addToLibraryCommand");
			// 
			// _resetLibraryCommand
			// 
			this._resetLibraryCommand.Name = "_resetLibraryCommand";
			resources.ApplyResources(this._resetLibraryCommand, "_resetLibraryCommand");
			// 
			// _revertWorkspaceCommand
			// 
			this._revertWorkspaceCommand.Name = "_revertWorkspaceCommand";
			resources.ApplyResources(this._revertWorkspaceCommand, "_revertWorkspaceCommand");
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
			// 
			// _printCommand
			// 
			resources.ApplyResources(this._printCommand, "_printCommand");
			this._printCommand.Name = "_printCommand";
			// 
			// _pageSetupCommand
			// 
			resources.ApplyResources(this._pageSetupCommand, "_pageSetupCommand");
			this._pageSetupCommand.Name = "_pageSetupCommand";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// _exitCommand
			// 
			this._exitCommand.Name = "_exitCommand";
			resources.ApplyResources(this._exitCommand, "_exitCommand");
			this._exitCommand.Click += new System.EventHandler(this.OnExit);
			// 
			// _editMenu
			// 
			this._editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._undoCommand,
            this._redoCommand,
            this.toolStripSeparator3,
            this._cutCommand,
            this._copyMenuCommand,
            this._pastCommand,
            this.toolStripSeparator4,
            this._deleteCommand,
            this._removeSignalMenuItem,
            this.toolStripMenuItem6,
            this._keyboardmapperMenuCommand,
            this._commandKeyboardMapperDividerItem,
            this._manageSheetsCommand,
            this._createTemplateFromSheetMenuCommand,
            this._showSheetPropertiesMenuCommand,
            this.toolStripMenuItem15,
            this.configurationToolStripMenuItem,
            this.toolStripMenuItem7,
            this._findInSheet,
            this._findNextToolstripItem,
            this._findPreviousToolstripItem});
			this._editMenu.Name = "_editMenu";
			resources.ApplyResources(this._editMenu, "_editMenu");
			// 
			// _undoCommand
			// 
			this._undoCommand.Image = global::BraneRix.Viewer.Properties.Resources.Undo;
			this._undoCommand.Name = "_undoCommand";
			resources.ApplyResources(this._undoCommand, "_undoCommand");
			// 
			// _redoCommand
			// 
			this._redoCommand.Image = global::BraneRix.Viewer.Properties.Resources.redo;
			this._redoCommand.Name = "_redoCommand";
			resources.ApplyResources(this._redoCommand, "_redoCommand");
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// _cutCommand
			// 
			resources.ApplyResources(this._cutCommand, "_cutCommand");
			this._cutCommand.Name = "_cutCommand";
			// 
			// _copyMenuCommand
			// 
			resources.ApplyResources(this._copyMenuCommand, "_copyMenuCommand");
			this._copyMenuCommand.Name = "_copyMenuCommand";
			// 
			// _pastCommand
			// 
			resources.ApplyResources(this._pastCommand, "_pastCommand");
			this._pastCommand.Name = "_pastCommand";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// _deleteCommand
			// 
			this._deleteCommand.Name = "_deleteCommand";
			resources.ApplyResources(this._deleteCommand, "_deleteCommand");
			// 
			// _removeSignalMenuItem
			// 
			this._removeSignalMenuItem.Name = "_removeSignalMenuItem";
			resources.ApplyResources(this._removeSignalMenuItem, "_removeSignalMenuItem");
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// _keyboardmapperMenuCommand
			// 
			this._keyboardmapperMenuCommand.Name = "_keyboardmapperMenuCommand";
			resources.ApplyResources(this._keyboardmapperMenuCommand, "_keyboardmapperMenuCommand");
			// 
			// _commandKeyboardMapperDividerItem
			// 
			this._commandKeyboardMapperDividerItem.Name = "_commandKeyboardMapperDividerItem";
			resources.ApplyResources(this._commandKeyboardMapperDividerItem, "_commandKeyboardMapperDividerItem");
			// 
			// _manageSheetsCommand
			// 
			this._manageSheetsCommand.Name = "_manageSheetsCommand";
			resources.ApplyResources(this._manageSheetsCommand, "_manageSheetsCommand");
			// 
			// _createTemplateFromSheetMenuCommand
			// 
			resources.ApplyResources(this._createTemplateFromSheetMenuCommand, "_createTemplateFromSheetMenuCommand");
			this._createTemplateFromSheetMenuCommand.Name = "_createTemplateFromSheetMenuCommand";
			// 
			// _showSheetPropertiesMenuCommand
			// 
			this._showSheetPropertiesMenuCommand.Name = "_showSheetPropertiesMenuCommand";
			resources.ApplyResources(this._showSheetPropertiesMenuCommand, "_showSheetPropertiesMenuCommand");
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
			// 
			// configurationToolStripMenuItem
			// 
			this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._editMarkerTypesAndGroupsMenuCommand,
            this._editSignaltypesAndGroupsMenuItem,
            this._editSignalMarkerMappingMenuCommand,
            this._editPowerbandsMenuCommand});
			this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
			resources.ApplyResources(this.configurationToolStripMenuItem, "configurationToolStripMenuItem");
			// 
			// _editMarkerTypesAndGroupsMenuCommand
			// 
			this._editMarkerTypesAndGroupsMenuCommand.Name = "_editMarkerTypesAndGroupsMenuCommand";
			resources.ApplyResources(this._editMarkerTypesAndGroupsMenuCommand, "_editMarkerTypesAndGroupsMenuCommand");
			// 
			// _editSignaltypesAndGroupsMenuItem
			// 
			this._editSignaltypesAndGroupsMenuItem.Name = "_editSignaltypesAndGroupsMenuItem";
			resources.ApplyResources(this._editSignaltypesAndGroupsMenuItem, "_editSignaltypesAndGroupsMenuItem");
			// 
			// _editSignalMarkerMappingMenuCommand
			// 
			this._editSignalMarkerMappingMenuCommand.Name = "_editSignalMarkerMappingMenuCommand";
			resources.ApplyResources(this._editSignalMarkerMappingMenuCommand, "_editSignalMarkerMappingMenuCommand");
			// 
			// _editPowerbandsMenuCommand
			// 
			this._editPowerbandsMenuCommand.Name = "_editPowerbandsMenuCommand";
			resources.ApplyResources(this._editPowerbandsMenuCommand, "_editPowerbandsMenuCommand");
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			// 
			// _findInSheet
			// 
			this._findInSheet.Name = "_findInSheet";
			resources.ApplyResources(this._findInSheet, "_findInSheet");
			// 
			// _findNextToolstripItem
			// 
			this._findNextToolstripItem.Image = global::BraneRix.Viewer.Properties.Resources.Search_Next_2_16_n_p;
			this._findNextToolstripItem.Name = "_findNextToolstripItem";
			resources.ApplyResources(this._findNextToolstripItem, "_findNextToolstripItem");
			// 
			// _findPreviousToolstripItem
			// 
			this._findPreviousToolstripItem.Image = global::BraneRix.Viewer.Properties.Resources.Search_Previous_2_16_n_p;
			this._findPreviousToolstripItem.Name = "_findPreviousToolstripItem";
			resources.ApplyResources(this._findPreviousToolstripItem, "_findPreviousToolstripItem");
			// 
			// dataToolStripMenuItem
			// 
			this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
			resources.ApplyResources(this.dataToolStripMenuItem, "dataToolStripMenuItem");
			// 
			// _viewMenu
			// 
			this._viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._showNavigationbarCommand,
            this.toolStripMenuItem14,
            this.coverageTrackingToolStripMenuItem,
            this.toolStripMenuItem9,
            this._scaleSignalsCommand,
            this._scaleSignalCommand,
            this._centerSignalsCommand,
            this._arrangeSignalsCommand,
            this.toolStripMenuItem2,
            this._increasePenDeflationToolStripMenuItem,
            this._decreasePenDeflationToolStripMenuItem,
            this._moveSignalUpMenuItem,
            this._moveSignalDownMenuItem,
            this._gotoPreviousSignalMenuItem,
            this._gotoNextSignalMenuItem,
            this._fitAllScaleAllMenuItem,
            this.toolStripMenuItem1,
            this.playToolStripMenuItem,
            this.toolStripMenuItem4,
            this.measureXYToolToolStripMenuItem,
            this.valueToolToolStripMenuItem,
            this.toolStripMenuItem8,
            this._showDeletedMarkersCommand,
            this.toolStripMenuItem3});
			this._viewMenu.Name = "_viewMenu";
			resources.ApplyResources(this._viewMenu, "_viewMenu");
			// 
			// _showNavigationbarCommand
			// 
			this._showNavigationbarCommand.Checked = true;
			this._showNavigationbarCommand.CheckState = System.Windows.Forms.CheckState.Checked;
			this._showNavigationbarCommand.Name = "_showNavigationbarCommand";
			resources.ApplyResources(this._showNavigationbarCommand, "_showNavigationbarCommand");
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
			// 
			// coverageTrackingToolStripMenuItem
			// 
			this.coverageTrackingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toggleCoverageTracking,
            this._clearCoverageInfoMenuCommand});
			this.coverageTrackingToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.Stopwatch_16_n_p;
			this.coverageTrackingToolStripMenuItem.Name = "coverageTrackingToolStripMenuItem";
			resources.ApplyResources(this.coverageTrackingToolStripMenuItem, "coverageTrackingToolStripMenuItem");
			// 
			// _toggleCoverageTracking
			// 
			this._toggleCoverageTracking.Image = global::BraneRix.Viewer.Properties.Resources.Stopwatch_16_n_p;
			this._toggleCoverageTracking.Name = "_toggleCoverageTracking";
			resources.ApplyResources(this._toggleCoverageTracking, "_toggleCoverageTracking");
			// 
			// _clearCoverageInfoMenuCommand
			// 
			this._clearCoverageInfoMenuCommand.Name = "_clearCoverageInfoMenuCommand";
			resources.ApplyResources(this._clearCoverageInfoMenuCommand, "_clearCoverageInfoMenuCommand");
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
			// 
			// _scaleSignalsCommand
			// 
			this._scaleSignalsCommand.Name = "_scaleSignalsCommand";
			resources.ApplyResources(this._scaleSignalsCommand, "_scaleSignalsCommand");
			// 
			// _scaleSignalCommand
			// 
			this._scaleSignalCommand.Name = "_scaleSignalCommand";
			resources.ApplyResources(this._scaleSignalCommand, "_scaleSignalCommand");
			// 
			// _centerSignalsCommand
			// 
			this._centerSignalsCommand.Name = "_centerSignalsCommand";
			resources.ApplyResources(this._centerSignalsCommand, "_centerSignalsCommand");
			// 
			// _arrangeSignalsCommand
			// 
			this._arrangeSignalsCommand.Name = "_arrangeSignalsCommand";
			resources.ApplyResources(this._arrangeSignalsCommand, "_arrangeSignalsCommand");
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// _increasePenDeflationToolStripMenuItem
			// 
			resources.ApplyResources(this._increasePenDeflationToolStripMenuItem, "_increasePenDeflationToolStripMenuItem");
			this._increasePenDeflationToolStripMenuItem.Name = "_increasePenDeflationToolStripMenuItem";
			// 
			// _decreasePenDeflationToolStripMenuItem
			// 
			resources.ApplyResources(this._decreasePenDeflationToolStripMenuItem, "_decreasePenDeflationToolStripMenuItem");
			this._decreasePenDeflationToolStripMenuItem.Name = "_decreasePenDeflationToolStripMenuItem";
			// 
			// _moveSignalUpMenuItem
			// 
			resources.ApplyResources(this._moveSignalUpMenuItem, "_moveSignalUpMenuItem");
			this._moveSignalUpMenuItem.Name = "_moveSignalUpMenuItem";
			// 
			// _moveSignalDownMenuItem
			// 
			resources.ApplyResources(this._moveSignalDownMenuItem, "_moveSignalDownMenuItem");
			this._moveSignalDownMenuItem.Name = "_moveSignalDownMenuItem";
			// 
			// _gotoPreviousSignalMenuItem
			// 
			resources.ApplyResources(this._gotoPreviousSignalMenuItem, "_gotoPreviousSignalMenuItem");
			this._gotoPreviousSignalMenuItem.Name = "_gotoPreviousSignalMenuItem";
			// 
			// _gotoNextSignalMenuItem
			// 
			resources.ApplyResources(this._gotoNextSignalMenuItem, "_gotoNextSignalMenuItem");
			this._gotoNextSignalMenuItem.Name = "_gotoNextSignalMenuItem";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// playToolStripMenuItem
			// 
			this.playToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playRealtimeToolStripMenuItem,
            this.playFastToolStripMenuItem,
            this.stopToolStripMenuItem});
			this.playToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.play;
			this.playToolStripMenuItem.Name = "playToolStripMenuItem";
			resources.ApplyResources(this.playToolStripMenuItem, "playToolStripMenuItem");
			// 
			// playRealtimeToolStripMenuItem
			// 
			this.playRealtimeToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.play;
			this.playRealtimeToolStripMenuItem.Name = "playRealtimeToolStripMenuItem";
			resources.ApplyResources(this.playRealtimeToolStripMenuItem, "playRealtimeToolStripMenuItem");
			// 
			// playFastToolStripMenuItem
			// 
			this.playFastToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.Fast_Forward_16_n_p;
			this.playFastToolStripMenuItem.Name = "playFastToolStripMenuItem";
			resources.ApplyResources(this.playFastToolStripMenuItem, "playFastToolStripMenuItem");
			// 
			// stopToolStripMenuItem
			// 
			this.stopToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.stopPlay;
			this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
			resources.ApplyResources(this.stopToolStripMenuItem, "stopToolStripMenuItem");
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// measureXYToolToolStripMenuItem
			// 
			this.measureXYToolToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.Rulers_16_n_p;
			this.measureXYToolToolStripMenuItem.Name = "measureXYToolToolStripMenuItem";
			resources.ApplyResources(this.measureXYToolToolStripMenuItem, "measureXYToolToolStripMenuItem");
			// 
			// valueToolToolStripMenuItem
			// 
			this.valueToolToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.Measure_16_n_p;
			this.valueToolToolStripMenuItem.Name = "valueToolToolStripMenuItem";
			resources.ApplyResources(this.valueToolToolStripMenuItem, "valueToolToolStripMenuItem");
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
			// 
			// _showDeletedMarkersCommand
			// 
			this._showDeletedMarkersCommand.Name = "_showDeletedMarkersCommand";
			resources.ApplyResources(this._showDeletedMarkersCommand, "_showDeletedMarkersCommand");
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// _reportsMenu
			// 
			this._reportsMenu.Name = "_reportsMenu";
			resources.ApplyResources(this._reportsMenu, "_reportsMenu");
			// 
			// dataExchangeToolStripMenuItem
			// 
			this.dataExchangeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkIncomingToolStripMenuItem,
            this.publishRecordingToolStripMenuItem});
			this.dataExchangeToolStripMenuItem.Name = "dataExchangeToolStripMenuItem";
			resources.ApplyResources(this.dataExchangeToolStripMenuItem, "dataExchangeToolStripMenuItem");
			// 
			// publishRecordingToolStripMenuItem
			// 
			this.publishRecordingToolStripMenuItem.Name = "publishRecordingToolStripMenuItem";
			resources.ApplyResources(this.publishRecordingToolStripMenuItem, "publishRecordingToolStripMenuItem");
			// 
			// checkIncomingToolStripMenuItem
			// 
			this.checkIncomingToolStripMenuItem.Name = "checkIncomingToolStripMenuItem";
			resources.ApplyResources(this.checkIncomingToolStripMenuItem, "checkIncomingToolStripMenuItem");
			// 
			// _toolsMenu
			// 
			this._toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolsPluginsMenuItemCommand,
            this._ancorMenuStrip,
            this.toolStripMenuItem13,
            this._toolsOptionsMenuItemCommand});
			this._toolsMenu.Name = "_toolsMenu";
			resources.ApplyResources(this._toolsMenu, "_toolsMenu");
			// 
			// _toolsPluginsMenuItemCommand
			// 
			this._toolsPluginsMenuItemCommand.Name = "_toolsPluginsMenuItemCommand";
			resources.ApplyResources(this._toolsPluginsMenuItemCommand, "_toolsPluginsMenuItemCommand");
			// 
			// _ancorMenuStrip
			// 
			this._ancorMenuStrip.Name = "_ancorMenuStrip";
			resources.ApplyResources(this._ancorMenuStrip, "_ancorMenuStrip");
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
			// 
			// _toolsOptionsMenuItemCommand
			// 
			this._toolsOptionsMenuItemCommand.Image = global::BraneRix.Viewer.Properties.Resources.Options;
			this._toolsOptionsMenuItemCommand.Name = "_toolsOptionsMenuItemCommand";
			resources.ApplyResources(this._toolsOptionsMenuItemCommand, "_toolsOptionsMenuItemCommand");
			// 
			// _helpMenu
			// 
			this._helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._dalbevikManualMenuItem,
            this._t3deviceHelpMenuItem,
            this._keyboardShorcutHelpMenuItem,
            this._viewPrintHookupCard,
            this._onlineTutorialsMenuItem,
            this._onlineHelpMenuItem,
            this._trainingVideosMenuItem,
            this._checkForUpdatesMenuItem,
            this.giveFeedbackToolStripMenuItem,
            this.toolStripSeparator5,
            this._aboutApplicationMenuItem});
			this._helpMenu.Name = "_helpMenu";
			resources.ApplyResources(this._helpMenu, "_helpMenu");
			// 
			// _dalbevikManualMenuItem
			// 
			resources.ApplyResources(this._dalbevikManualMenuItem, "_helpMenuItem");
			this._dalbevikManualMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.helpToolStripButton_Image;
			this._dalbevikManualMenuItem.Name = "_helpMenuItem";
			// 
			// _trainingVideosMenuItem
			// 
			resources.ApplyResources(this._trainingVideosMenuItem, "_trainingVideosMenuItem");
			this._trainingVideosMenuItem.Name = "_trainingVideosMenuItem";
			// 
			// giveFeedbackToolStripMenuItem
			// 
			this.giveFeedbackToolStripMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.sendMail;
			this.giveFeedbackToolStripMenuItem.Name = "giveFeedbackToolStripMenuItem";
			resources.ApplyResources(this.giveFeedbackToolStripMenuItem, "giveFeedbackToolStripMenuItem");
			// 
			// _checkForUpdatesMenuItem
			// 
			this._checkForUpdatesMenuItem.Image = global::BraneRix.Viewer.Properties.Resources.Download_from_Web_16_n_p;
			this._checkForUpdatesMenuItem.Name = "_checkForUpdatesMenuItem";
			resources.ApplyResources(this._checkForUpdatesMenuItem, "_checkForUpdatesMenuItem");
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// _aboutApplicationMenuItem
			// 
			this._aboutApplicationMenuItem.Name = "_aboutApplicationMenuItem";
			resources.ApplyResources(this._aboutApplicationMenuItem, "_aboutApplicationMenuItem");
			this._aboutApplicationMenuItem.Click += new System.EventHandler(this._aboutApplicationMenuItem_Click);
			// 
			// _toolStrip
			// 
			this._toolStrip.ClickThrough = true;
			resources.ApplyResources(this._toolStrip, "_toolStrip");
			this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._navigateButton,
            this._addSheetToolbarItem,
            this.toolStripSeparator8,
            this._newToolStripButton,
            this._openToolStripButton,
            this._saveToolStripButton,
            this.toolStripSeparator15,
            this._undoButton,
            this.toolStripSeparator6,
            this._editRecordingPropertiesButton,
            this._notesEditorButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this._inWindowLabel,
            this._timeStripCombo,
            this.toolStripSeparator7,
            this._lockLayoutButton,
            this.toolStripSeparator10,
            this._arrangeSignalsButton,
            this._autoArrangeButton,
            this._fitAllButton,
            this._scaleAllSignalsButtonCommand,
            this.toolStripSeparator9,
            this._findNextButton,
            this._findPreviousButton,
            this._searchBarToolstripItem,
            this._playButton,
            this._playFastButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this._toggleTopPaneButton,
            this._toggleBottomPaneButton,
            this.toolStripSeparator13,
            this.helpToolStripButton,
            this.toolStripSeparator12});
			this._toolStrip.ManagedFocus = false;
			this._toolStrip.Name = "_toolStrip";
			this._toolStrip.Stretch = true;
			// 
			// _navigateButton
			// 
			resources.ApplyResources(this._navigateButton, "_navigateButton");
			this._navigateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._navigateButton.Name = "_navigateButton";
			// 
			// _addSheetToolbarItem
			// 
			this._addSheetToolbarItem.Image = global::BraneRix.Viewer.Properties.Resources.AddDocument;
			resources.ApplyResources(this._addSheetToolbarItem, "_addSheetToolbarItem");
			this._addSheetToolbarItem.Name = "_addSheetToolbarItem";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			// 
			// _newToolStripButton
			// 
			resources.ApplyResources(this._newToolStripButton, "_newToolStripButton");
			this._newToolStripButton.Name = "_newToolStripButton";
			this._newToolStripButton.Click += new System.EventHandler(this.OnToolbarNewClick);
			// 
			// _openToolStripButton
			// 
			this._openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this._openToolStripButton, "_openToolStripButton");
			this._openToolStripButton.Name = "_openToolStripButton";
			this._openToolStripButton.Click += new System.EventHandler(this._openToolStripButton_Click);
			// 
			// _saveToolStripButton
			// 
			this._saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this._saveToolStripButton, "_saveToolStripButton");
			this._saveToolStripButton.Name = "_saveToolStripButton";
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
			// 
			// _editRecordingPropertiesButton
			// 
			this._editRecordingPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._editRecordingPropertiesButton.Image = global::BraneRix.Viewer.Properties.Resources.user;
			// 
			// _notesEditorButton
			// 
			this._notesEditorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._notesEditorButton.Image = global::BraneRix.Viewer.Properties.Resources.sticky_note__pencil;
			// 
			// _undoButton
			// 
			this._undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._undoButton.Image = global::BraneRix.Viewer.Properties.Resources.Undo;
			resources.ApplyResources(this._undoButton, "_undoButton");
			this._undoButton.Name = "_undoButton";
			// 
			// _toggleTopPaneButton
			// 
			this._toggleTopPaneButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._toggleTopPaneButton.Image = global::BraneRix.Viewer.Properties.Resources.dockTop;
			// 
			// _toggleBottomPaneButton
			// 
			this._toggleBottomPaneButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._toggleBottomPaneButton.Image = global::BraneRix.Viewer.Properties.Resources.DockBottom;
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// _inWindowLabel
			// 
			this._inWindowLabel.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
			this._inWindowLabel.Name = "_inWindowLabel";
			resources.ApplyResources(this._inWindowLabel, "_inWindowLabel");
			// 
			// _timeStripCombo
			// 
			this._timeStripCombo.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource1"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource2"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource3"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource4"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource5"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource6"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource7"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource8"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource9"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource10"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource11"),
            resources.GetString("_timeStripCombo.AutoCompleteCustomSource12")});
			this._timeStripCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this._timeStripCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			resources.ApplyResources(this._timeStripCombo, "_timeStripCombo");
			this._timeStripCombo.DropDownWidth = 50;
			this._timeStripCombo.Items.AddRange(new object[] {
            resources.GetString("_timeStripCombo.Items"),
            resources.GetString("_timeStripCombo.Items1"),
            resources.GetString("_timeStripCombo.Items2"),
            resources.GetString("_timeStripCombo.Items3"),
            resources.GetString("_timeStripCombo.Items4"),
            resources.GetString("_timeStripCombo.Items5"),
            resources.GetString("_timeStripCombo.Items6"),
            resources.GetString("_timeStripCombo.Items7"),
            resources.GetString("_timeStripCombo.Items8"),
            resources.GetString("_timeStripCombo.Items9"),
            resources.GetString("_timeStripCombo.Items10"),
            resources.GetString("_timeStripCombo.Items11"),
            resources.GetString("_timeStripCombo.Items12")});
			this._timeStripCombo.Name = "_timeStripCombo";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// _lockLayoutButton
			// 
			this._lockLayoutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._lockLayoutButton.Image = global::BraneRix.Viewer.Properties.Resources.LockedLayout;
			resources.ApplyResources(this._lockLayoutButton, "_lockLayoutButton");
			this._lockLayoutButton.Name = "_lockLayoutButton";
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
			// 
			// _arrangeSignalsButton
			// 
			resources.ApplyResources(this._arrangeSignalsButton, "_arrangeSignalsButton");
			this._arrangeSignalsButton.Name = "_arrangeSignalsButton";
			// 
			// _autoArrangeButton
			// 
			resources.ApplyResources(this._autoArrangeButton, "_autoArrangeButton");
			this._autoArrangeButton.Name = "_autoArrangeButton";
			// 
			// _fitAllButton
			// 
			this._fitAllButton.Image = global::BraneRix.Viewer.Properties.Resources.t2;
			resources.ApplyResources(this._fitAllButton, "_fitAllButton");
			this._fitAllButton.Name = "_fitAllButton";
			// 
			// _scaleAllSignalsButtonCommand
			// 
			resources.ApplyResources(this._scaleAllSignalsButtonCommand, "_scaleAllSignalsButtonCommand");
			this._scaleAllSignalsButtonCommand.Image = global::BraneRix.Viewer.Properties.Resources.ScaleToFit;
			this._scaleAllSignalsButtonCommand.Name = "_scaleAllSignalsButtonCommand";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// _findNextButton
			// 
			this._findNextButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._findNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this._findNextButton, "_findNextButton");
			this._findNextButton.Image = global::BraneRix.Viewer.Properties.Resources.Search_Next_2_16_n_p;
			this._findNextButton.Name = "_findNextButton";
			this._findNextButton.Text = global::BraneRix.Viewer.Resources.Strings.FindNext;
			// 
			// _findPreviousButton
			// 
			this._findPreviousButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._findPreviousButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this._findPreviousButton, "_findPreviousButton");
			this._findPreviousButton.Image = global::BraneRix.Viewer.Properties.Resources.Search_Previous_2_16_n_p;
			this._findPreviousButton.Name = "_findPreviousButton";
			this._findPreviousButton.Text = global::BraneRix.Viewer.Resources.Strings.FindPrevious;
			// 
			// _searchBarToolstripItem
			// 
			this._searchBarToolstripItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._searchBarToolstripItem.BackColor = System.Drawing.Color.Transparent;
			this._searchBarToolstripItem.Name = "SearchBox";
			resources.ApplyResources(this._searchBarToolstripItem, "_searchBarToolstripItem");
			// 
			// _playButton
			// 
			this._playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._playButton.Image = global::BraneRix.Viewer.Properties.Resources.play;
			resources.ApplyResources(this._playButton, "_playButton");
			this._playButton.Name = "_playButton";
			// 
			// _playFastButton
			// 
			this._playFastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._playFastButton.Image = global::BraneRix.Viewer.Properties.Resources.Fast_Forward_16_n_p;
			resources.ApplyResources(this._playFastButton, "_playFastButton");
			this._playFastButton.Name = "_playFastButton";
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
			// 
			// helpToolStripButton
			// 
			this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.helpToolStripButton.Image = global::BraneRix.Viewer.Properties.Resources.helpToolStripButton_Image;
			resources.ApplyResources(this.helpToolStripButton, "helpToolStripButton");
			this.helpToolStripButton.Name = "helpToolStripButton";
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
			// 
			// _dockManager
			// 
			this._dockManager.BorderStyle = TD.SandDock.Rendering.BorderStyle.None;
			this._dockManager.DockSystemContainer = this.toolStripContainer1.ContentPanel;
			this._dockManager.IntegralClose = global::BraneRix.Viewer.Properties.Settings.Default.IntegralClose;
			this._dockManager.OwnerForm = this;
			this._dockManager.ShowControlContextMenu += new TD.SandDock.ShowControlContextMenuEventHandler(this.OnShowSheetContextMenu);
			this._dockManager.ActiveTabbedDocumentChanged += new System.EventHandler(this.OnActiveDocumentChanged);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
			// 
			// _autoArrangeSignalsCommand
			// 
			this._autoArrangeSignalsCommand.Name = "_autoArrangeSignalsCommand";
			resources.ApplyResources(this._autoArrangeSignalsCommand, "_autoArrangeSignalsCommand");
			// 
			// _folderBrowserDialog
			// 
			resources.ApplyResources(this._folderBrowserDialog, "_folderBrowserDialog");
			// 
			// _autoSaveTimer
			// 
			this._autoSaveTimer.Enabled = true;
			this._autoSaveTimer.Interval = 600000;
			this._autoSaveTimer.Tick += new System.EventHandler(this.OnAutoSaveWorkpad);
			// 
			// _newDeviceTimer
			// 
			this._newDeviceTimer.Interval = 2000;
			this._newDeviceTimer.Tick += new System.EventHandler(this._newDeviceTimer_Tick);
			// 
			// _viewPrintHookupCard
			// 
			this._viewPrintHookupCard.Name = "_viewPrintHookupCard";
			resources.ApplyResources(this._viewPrintHookupCard, "_viewPrintHookupCard");
			// 
			// WorkspaceWindow
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.MainMenuStrip = this._mainMenu;
			this.Name = "WorkspaceWindow";
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this._statusStrip.ResumeLayout(false);
			this._statusStrip.PerformLayout();
			this._mainMenu.ResumeLayout(false);
			this._mainMenu.PerformLayout();
			this._toolStrip.ResumeLayout(false);
			this._toolStrip.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its top panel holds the menu and toolbar moved there in OnLoad; its content panel hosts
        /// the docking system and the status strip.
        /// </summary>
        private ToolStripContainer toolStripContainer1;
		/// <summary>
		/// Hosts every sheet tab and task window; its active-tab and context-menu events are wired
		/// to OnActiveDocumentChanged and OnShowSheetContextMenu.
		/// </summary>
		private SandDockManager _dockManager;
		private ToolStripMenuItem _fileMenu;
		private ToolStripSeparator toolStripSeparator;
		private ToolStripMenuItem _saveCommand;
		private ToolStripMenuItem _saveAsCommand;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem _printCommand;
		private ToolStripMenuItem _pageSetupCommand;
		private ToolStripSeparator toolStripSeparator2;
		/// <summary>
		/// Wired to OnExit, which closes every workspace before exiting.
		/// </summary>
		private ToolStripMenuItem _exitCommand;
		private ToolStripMenuItem _editMenu;
		private ToolStripMenuItem _undoCommand;
		private ToolStripMenuItem _redoCommand;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem _cutCommand;
		private ToolStripMenuItem _copyMenuCommand;
		private ToolStripMenuItem _pastCommand;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem _helpMenu;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem _aboutApplicationMenuItem;
        private ToolStripMenuItem _viewMenu;
		/// <summary>
		/// Main toolbar; OnLoad inserts the panes layout button and a separator into it.
		/// </summary>
		private ToolStripEx _toolStrip;
		/// <summary>
		/// Bound to TimeSpanCommand; its list and autocomplete entries come from resources.
		/// </summary>
		private ToolStripComboBox _timeStripCombo;
		private ToolStripDropDownButton _addSheetToolbarItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem _deleteCommand;
		private ToolStripMenuItem _manageSheetsCommand;
        private ToolStripMenuItem _showNavigationbarCommand;
		private ToolStripSeparator toolStripMenuItem5;
		private ToolStripMenuItem _addToLibraryCommand;
		private ToolStripMenuItem _resetLibraryCommand;
		private ToolStripMenuItem _revertWorkspaceCommand;
		private ToolStripMenuItem _closeMenuCommand;
		private ToolStripSeparator toolStripMenuItem6;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripButton _newToolStripButton;
		private ToolStripButton _openToolStripButton;
		/// <summary>
		/// Bound to both SaveSheetCommand and AutoSaveWorkspaceCommand.
		/// </summary>
		private ToolStripButton _saveToolStripButton;
		private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
		private ToolStripButton helpToolStripButton;
        private ToolStripButton _findNextButton;
        private ToolStripButton _findPreviousButton;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem _findInSheet;
		private ToolStripMenuItem _findNextToolstripItem;
        private ToolStripMenuItem _findPreviousToolstripItem;
        private ToolStripButton _lockLayoutButton;
		private ToolStripButton _scaleAllSignalsButtonCommand;
		private ToolStripLabel _inWindowLabel;
        private ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
		private ToolStripButton _arrangeSignalsButton;
        private ToolStripMenuItem _toolsMenu;
		private ToolStripSeparator toolStripMenuItem9;
		private ToolStripMenuItem _scaleSignalsCommand;
        private ToolStripMenuItem _centerSignalsCommand;
		private ToolStripMenuItem _arrangeSignalsCommand;
        private ToolStripMenuItem _autoArrangeSignalsCommand;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem _increasePenDeflationToolStripMenuItem;
		private ToolStripMenuItem _decreasePenDeflationToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem _showDeletedMarkersCommand;
        private ToolStripButton _fitAllButton;
        /// <summary>
        /// Exposed as ReportsMenu through the menu service.
        /// </summary>
        private ToolStripMenuItem _reportsMenu;
        private ToolStripMenuItem _toolsOptionsMenuItemCommand;
		/// <summary>
		/// Separator in the tools menu that is handed to RunToolCommand together with the menu.
		/// </summary>
		private ToolStripSeparator _ancorMenuStrip;
        private ToolStripSeparator toolStripMenuItem12;
        private ToolStripMenuItem _recordingPropertiesMenuItem;
        private ToolStripMenuItem _editNotesMenuItem;
        private ToolStripMenuItem coverageTrackingToolStripMenuItem;
        private ToolStripMenuItem _toggleCoverageTracking;
        private ToolStripMenuItem _clearCoverageInfoMenuCommand;
        private ToolStripMenuItem _newWorkspaceCommand;
		private ToolStripMenuItem _openRecordingMenuCommand;
		/// <summary>
		/// Named _helpMenuItem in InitializeComponent and given F1 as its shortcut in LoadWindow.
		/// </summary>
		private ToolStripMenuItem _dalbevikManualMenuItem;
        private ToolStripMenuItem _onlineTutorialsMenuItem;
        private ToolStripMenuItem _onlineHelpMenuItem;
        private ToolStripMenuItem _t3deviceHelpMenuItem;
        private ToolStripMenuItem _keyboardShorcutHelpMenuItem;
        private ToolStripMenuItem _trainingVideosMenuItem;
		private ToolStripMenuItem _exportSheetCommand;
		private ToolStripMenuItem _exportRecordingCommand;
        /// <summary>
        /// Exposed as DataMenu through the menu service.
        /// </summary>
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem _removeSignalMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem measureXYToolToolStripMenuItem;
        private ToolStripMenuItem valueToolToolStripMenuItem;
        private ToolStripMenuItem playToolStripMenuItem;
        private ToolStripMenuItem playRealtimeToolStripMenuItem;
        private ToolStripMenuItem playFastToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem _newSheetMenu;
        private ToolStripMenuItem emptyToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripSeparator toolStripMenuItem11;
        /// <summary>
        /// Search box whose SearchControl is handed to FindInSheetCommand.
        /// </summary>
        private BraneRix.UI.Forms.Controls.ToolStripSearchBox _searchBarToolstripItem;
        private ToolStripButton _autoArrangeButton;
        private ToolStripMenuItem _toolsPluginsMenuItemCommand;
        private ToolStripMenuItem _saveWorkspaceMenuItem;
        /// <summary>
        /// Starts enabled at 600000 ms and is reconfigured from settings by UpdateAutoSaveTimer.
        /// </summary>
        private Timer _autoSaveTimer;
        private ToolStripSeparator toolStripMenuItem13;
        private ToolStripMenuItem _checkForUpdatesMenuItem;
        private ToolStripMenuItem _keyboardmapperMenuCommand;
        private ToolStripSeparator _commandKeyboardMapperDividerItem;
        private ToolStripMenuItem _createTemplateFromSheetMenuCommand;
        private ToolStripMenuItem _showSheetPropertiesMenuCommand;
        private ToolStripSeparator toolStripMenuItem15;
        private ToolStripMenuItem configurationToolStripMenuItem;
        private ToolStripMenuItem _editMarkerTypesAndGroupsMenuCommand;
        private ToolStripMenuItem _editSignaltypesAndGroupsMenuItem;
        private ToolStripMenuItem _editSignalMarkerMappingMenuCommand;
        private ToolStripMenuItem _editPowerbandsMenuCommand;
        /// <summary>
        /// Placed by OnLayout and drawn with ToolstripRenderer.
        /// </summary>
        private StatusStrip _statusStrip;
        private ToolStripStatusLabel _signalStartStatusItem;
        private ToolStripStatusLabel _signalSpanStatusItem;
        private ToolStripStatusLabel _signalStatusItem;
        private ToolStripStatusLabel _editTagsStatusItem;
        private ToolStripMenuItem _closeRecordingMenuItem;
        private ToolStripMenuItem giveFeedbackToolStripMenuItem;
        private ToolStripStatusLabel _statusLabel;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton _playFastButton;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator12;
        /// <summary>
        /// Handed to UpdateSignalStatusBarCommand; its Workspace starts null.
        /// </summary>
        private BraneRix.Viewer.Controls.PeriodDropdownButton _recordingPeriodDropdownButton;
        /// <summary>
        /// 2000 ms timer that delays device volume events until its tick; see
        /// OnDeviceVolumeChanged.
        /// </summary>
        private Timer _newDeviceTimer;
        private ToolStripSeparator toolStripMenuItem14;
        private ToolStripSeparator _dateStatusSeperator;
		private ToolStripSeparator _tagsStatusSeperator;
		private ToolStripSeparator _wholeStudyStatusSepator;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem _moveSignalUpMenuItem;
        private ToolStripMenuItem _moveSignalDownMenuItem;
        private ToolStripMenuItem _fitAllScaleAllMenuItem;
        private ToolStripMenuItem _gotoPreviousSignalMenuItem;
        private ToolStripMenuItem _gotoNextSignalMenuItem;
        private ToolStripMenuItem _scaleSignalCommand;
        private ToolStripSeparator toolStripSeparator15;
		/// <summary>
		/// Bound to UndoCommand together with the Edit menu item.
		/// </summary>
		private ToolStripButton _undoButton;
		private ToolStripButton _toggleTopPaneButton;
		private ToolStripButton _toggleBottomPaneButton;
		private ToolStripButton _editRecordingPropertiesButton;        
		private ToolStripButton _notesEditorButton;
		private NavigateButton _navigateButton;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripButton _playButton;
		private ToolStripMenuItem createVirtualRecordingToolStripMenuItem;
		/// <summary>
		/// Exposed through MainMenu and searched by IsShortcutUsed.
		/// </summary>
		private AppMenu _mainMenu;
        /// <summary>
        /// Shown only while the application has a data exchange, see UpdateDataexchangeMenu.
        /// </summary>
        private ToolStripMenuItem dataExchangeToolStripMenuItem;
        private ToolStripMenuItem checkIncomingToolStripMenuItem;
        private ToolStripMenuItem publishRecordingToolStripMenuItem;
        /// <summary>
        /// Created at field initialisation because InitializeComponent does not create it; OnLoad
        /// inserts it into the toolbar and ConnectCommands binds it to the panes layout command.
        /// </summary>
        private ToolStripButton _panesLayoutButton = new ToolStripButton();
        /// <summary>
        /// Also created here, inserted into the View menu in OnLoad and bound with the button
        /// above.
        /// </summary>
        private ToolStripMenuItem _panesLayoutMenuCommand = new ToolStripMenuItem();
        private ToolStripMenuItem _viewPrintHookupCard;
        #endregion Windows Form Designer generated code
    }
}
