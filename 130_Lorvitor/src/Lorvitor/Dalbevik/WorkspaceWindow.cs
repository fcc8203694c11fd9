/*
 * Main application window: the constructor builds the form and covers it with a white loading
 * panel, plus a splash control on top when exactly one workspace exists, and InitializeImages
 * assigns the menu, toolbar and status-bar icons. Initialize is separate from construction and
 * hooks application settings, data exchange, system clock and, when present, cloud connection
 * events. Handlers raised off the UI thread re-post themselves with BeginInvoke, or Invoke for the
 * settings and data exchange handlers, before touching controls. They update connection indicators
 * and menus, restart playback after clock changes, release removed devices and push the epoch size
 * to every workspace.
 */
using System;
using Constants = Lorvitor.ComponentModel.Constants;
using Settings = Lorvitor.ApplicationModel.Settings;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.Dalbevik.Controls;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.SystemUI;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;
using SplashControl = BraneRix.Viewer.SplashControl;

namespace Lorvitor.Dalbevik
{
	public partial class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser, INotifyAsynchWorkDone, IMenuService, IMarkerChangedService, IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices, IDispatcher
	{
		private const double MaximumAudioSyncDeviationInSeconds = 4.0;

		private int _scrollTimerInterval = 30;
		private readonly IApplication _application;
		private IWorkspace _workspace;
		public event EventHandler<MarkerEventArgs> MarkerAdded;
		public event EventHandler<MarkerEventArgs> MarkerRemoved;
		public event EventHandler<MarkerModifiedEventArgs> MarkerModified;
		public event EventHandler<MarkerQuerySourceChangeEventArgs> ActiveQueryChanged;
		private Timer _sessionCreatedTimer;
		private Timer _utilityTimer;
		private Timer _scrollTimer;
		private Timer _updateNewDataTimer;
		private Timer _updateDataInfoTimer;
		private readonly SoundPlayerContainer _soundPlayerContainer = new SoundPlayerContainer();
		private readonly List<ISignal> _newSignals = new List<ISignal>();
		private SplashControl _splashControl;
		private Panel _loadingDrapesPanel;
		private Label _tmpPanel;
		private IMarkers _markers;

		/// <summary>
		/// Created at field initialization, so the token source is never null from construction
		/// onward.
		/// </summary>
		private CancellationTokenSource _loadRecordingCancellationTokenSource = new CancellationTokenSource();
		private double _lastOverallProgress = -1d;
		private DownloadEventArgs _currentProgress = null;

		private readonly BraneRix.UI.Forms.Controls.Dialogs _dialogs;
		private readonly ToolStripEx _tmpToolstrip = new ToolStripEx();
		private bool _onlineStatusUpdatePending;
		private UpdateSignalStatusBarCommand _statusCommand;
		private Timer _newSignalsTimer;
		private bool _isClosing;
		private DeviceConnectionStatusDialog _deviceConnectionStatusDialog;
		private CloudInformationManager _cloudConnectionInformationManager;
		private CloseRecordingCommand _closeRecordingCommand;
		private ToolStripSeparator toolStripSeparator20 = new ToolStripSeparator();
		private Timer _scaleTimer;
		private ISignalSheet _scaleSheet;
		private TimeSpan _lastScrollTime = TimeSpan.Zero;
		private bool _isLoadingRecording;
		private Stopwatch _scrollingDiffStopwatch;

		private DockingContainer _dockingContainer;
		private TaskWindowContainer _bottomTaskWindowContainer;
		private TaskWindowContainer _rightTaskWindowContainer;
		private ToolStripMenuItem _findNextToolstripItem;
		private ToolStripMenuItem _findPreviousToolstripItem;
		private ToolStripSeparator toolStripMenuItem9;
		private ToolStripMenuItem _onlineHelpMenuItem;
		private NavigateButton _navigateButton;
		private ToolStripSeparator toolStripSeparator16;

		public WorkspaceWindow(IApplication application)
		{
			// InitializeImages writes to controls that InitializeComponent creates, so this order
			// must hold or those assignments hit null fields.
			InitializeComponent();
			InitializeImages();
			Settings.LocalAppSettings.Load();
			AutoScaleMode = AutoScaleMode.Font;
			ForceActiveTitleBar = true;
			BraneRix.UI.Forms.UI.InitScaling(this);
			// Setting Parent adds the panel to this form's controls, and DockStyle.Fill makes it
			// cover the whole client area while loading.
			_loadingDrapesPanel = new Panel
			{
				Dock = DockStyle.Fill,
				BackColor = Color.White,
				Parent = this
			};
			_application = application;
			AppContext.AddTopLevelForm(this);

			// Prevent Invalidation
			SetStyle(ControlStyles.CacheText, false);

			// The splash control is created only when the application holds exactly one workspace;
			// with any other count the plain white panel is all that covers the form.
			if (application.Workspaces.Length == 1)
			{
				_splashControl = new SplashControl(_application)
				{
					BackColor = Color.White,
					Dock = DockStyle.Fill,
					Parent = this
				};

				// A control added after the loading panel sits below it in z-order, so without
				// BringToFront the splash would stay hidden behind the panel.
				_splashControl.BringToFront();
			}

			TabDragHandler.WorkspaceWindow = this;
			_dialogs = new BraneRix.UI.Forms.Controls.Dialogs();
			SetCloudConnectionInformationManager();
		}

		/// <summary>
		/// Assigns a fixed resource image to each designer-created item, and is called from the
		/// constructor. Menu entries and their toolbar counterparts share the same image, for
		/// example Images.OpenFolder for both open commands.
		/// </summary>
		public void InitializeImages()
		{
			_deviceStatusLabel.Image = Images.Ok;
			_editTagsStatusItem.Image = Images.Tags;
			_recordingPeriodDropdownButton.Image = Images.Periods;
			_signalSpanStatusItem.Image = Images.Clock_10;
			_signalStartStatusItem.Image = Images.Calendar;
			_signalStatusItem.Image = Images.SmallSignal;
			_editRecordingPropertiesButton.Image = Images.User;
			_notesEditorButton.Image = Images.Sticky_Note_Pencil;
			_newWorkspaceCommand.Image = Images.NewDocument;
			_openRecordingMenuCommand.Image = Images.OpenFolder;
			_saveWorkspaceMenuItem.Image = Images.Save_Blue_2;
			_newSheetMenu.Image = Images.New_Sheet;
			_printCommand.Image = Images.Printer2;
			_pageSetupCommand.Image = Images.PageSetup;
			_undoCommand.Image = Images.Undo_Grey;
			_redoCommand.Image = Images.Redo_Grey;
			_copyMenuCommand.Image = Images.Copy_2;
			_findNextToolstripItem.Image = Images.Search_Next_2;
			_findPreviousToolstripItem.Image = Images.Search_Previous_2;
			measureXYToolToolStripMenuItem.Image = Images.Rulers;
			valueToolToolStripMenuItem.Image = Images.Measure;
			_toolsOptionsMenuItemCommand.Image = Images.Options_3;
			_dalbevikManualMenuItem.Image = Images.HelpToolStripButton_Image;
			giveFeedbackToolStripMenuItem.Image = Images.Send_Mail;
			_createTemplateFromSheetMenuCommand.Image = Images.Save_Blue_2;
			stopToolStripMenuItem.Image = Images.Stop_Play;
			_navigateButton.Image = Images.Navigate;
			_newToolStripButton.Image = Images.NewDocument;
			_openToolStripButton.Image = Images.OpenFolder;
			_undoButton.Image = Images.Undo_Grey;
			_fitAllButton.Image = Images.T2;
			_scaleAllSignalsButtonCommand.Image = Images.ScaleToFit;
			_layoutDropDownButton.Image = Images.Sheet_Layout;
			_toggleTopPaneButton.Image = Images.DockTop;
			_toggleBottomPaneButton.Image = Images.DockBottom;
			_recordSignalsButton.Image = Images.Control_Record;
			_playButton.Image = Images.Play_Realtime;
			_playFastButton.Image = Images.Play_Fast;
			_playHalfPageButton.Image = Images.Play_HalfPage;
			_playWithSwipeButton.Image = Images.Play_withSwipe;
			_toggleSingleClickScoring.Image = Images.User_Click;
			helpToolStripButton.Image = Images.HelpToolStripButton_Image;
			_findNextButton.Image = Images.Search_Next_2;
			_findPreviousButton.Image = Images.Search_Previous_2;
			_addSheetToolbarItem.Image = Images.Add_Document;
			_workspaceLayoutDropDownButton.Image = Images.Workspace_Layout;
			_titrationButton.Image = Images.Gauge_Solid_24;
		}

		/// <summary>
		/// Scaling is set up here again as well as in the constructor. The ObservableConnection
		/// handlers are attached only when that connection exists. The method returns true
		/// unconditionally, and the status strip starts hidden.
		/// </summary>
		public bool Initialize()
		{
			BraneRix.UI.Forms.UI.InitScaling(this);
			_application.Settings.SettingsChanged += OnAppSettingsChanged;
			_application.DataExchangeChanged += OnDataExchangeChanged;
			// SystemEvents.TimeChanged is a static system-wide event raised when the system clock
			// is changed; OnSystemTimeChanged restarts playback in response.
			Microsoft.Win32.SystemEvents.TimeChanged += OnSystemTimeChanged;
			if (_application.ObservableConnection != null)
			{
				_application.ObservableConnection.ConnectionStatusChanged += ObservableConnectionOnConnectionStatusChanged;
				_application.ObservableConnection.ScoringIsOutOfSync += ObservableConnectionOnScoringOutOfSync;
				_application.ObservableConnection.CloudInformationUpdate += ObservableConnectionOnCloudInformationUpdate;
				// When cloud authentication completes, the window is brought to the front.
				_application.ObservableConnection.AuthenticationComplete += InvokeBringFormToFront;
			}

			UpdateWindowTitle();
			_statusStrip.Visible = false;

			return true;
		}

		/// <summary>
		/// async void, because event handlers must return void. Off the UI thread, it re-posts
		/// itself with BeginInvoke and returns at once. On the UI thread, the modal message box
		/// blocks until the user presses OK, and only then is the application exit awaited.
		/// </summary>
		private async void ObservableConnectionOnScoringOutOfSync(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => ObservableConnectionOnScoringOutOfSync(sender, e)));
				return;
			}

			MessageBoxEx.Show(this, Lorvitor.CommonStrings.Strings.ScoringIsOutOfSyncMessage, Lorvitor.CommonStrings.Strings.ScoringIsOutOfSync, MessageBoxButtons.OK);

			// The flag is cleared before the exit starts, and only when the active workspace is a
			// CloudWorkspace; other workspace types go straight to the exit.
			if (_workspace is CloudWorkspace cloudWorkspace)
				cloudWorkspace.ShouldAskUserToFinalizeScoring = false;

			await ExitApplication();
		}

		/// <summary>
		/// Unlike the neighbouring handlers, the BeginInvoke path calls UpdateConnectionStatus
		/// directly instead of re-posting this handler, and it passes only the event args.
		/// </summary>
		private void ObservableConnectionOnConnectionStatusChanged(object sender, ConnectionChangedEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => UpdateConnectionStatus(e)));
				return;
			}

			UpdateConnectionStatus(e);
		}

		/// <summary>
		/// Both connection status controls receive the same status value. The information manager
		/// is optional here, and the null-conditional call skips it when unset.
		/// </summary>
		private void UpdateConnectionStatus(ConnectionChangedEventArgs args)
		{
			_connectionStatus.Update(args.Status);
			_connectionStatus2.Update(args.Status);
			_cloudConnectionInformationManager?.Notify(args);
		}

		private void ObservableConnectionOnCloudInformationUpdate(object sender, ICloudInformationEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => ObservableConnectionOnCloudInformationUpdate(sender, e)));
				return;
			}

			_cloudConnectionInformationManager.Notify(e);
		}

		private void OnSystemTimeChanged(object sender, EventArgs e)
		{
			if (_workspace.ActiveSheet is IPlaybackSheet playBackSheet)
			{
				// Switching playback off and back to the saved mode makes the sheet restart
				// playback under the new clock. If the mode was already Stopped, both assignments
				// leave it at Stopped.
				var mode = playBackSheet.PlayBackMode;
				playBackSheet.PlayBackMode = PlayBackMode.Stopped;
				playBackSheet.PlayBackMode = mode;
			}
		}

		/// <summary>
		/// Runs on the UI thread and checks every workspace, not only the active one. A download
		/// selection is cleared when it is the removed device itself. A current device is matched
		/// by type id and serial instead; it is disposed if it implements IDisposable and then
		/// cleared.
		/// </summary>
		private void OnDeviceRemoved(object sender, DeviceInformationEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => OnDeviceRemoved(sender, e)));
				return;
			}

			foreach (var workspace in _application.Workspaces)
			{
				if (workspace.SelectedDownloadDeviceInfo == e.Device)
				{
					workspace.SelectedDownloadDeviceInfo = null;
				}

				if (workspace.CurrentDevice != null &&
					workspace.CurrentDevice.TypeID == e.Device.Id &&
					workspace.CurrentDevice.Serial == e.Device.Serial)
				{
					(workspace.CurrentDevice as IDisposable)?.Dispose();
					workspace.CurrentDevice = null;
				}
			}
		}

		private void OnDataExchangeChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				// Invoke is synchronous, so the raising thread waits until the menu visibility has
				// been updated.
				Invoke(new EventHandler(OnDataExchangeChanged), sender, e);
				return;
			}

			UpdateDataexchangeMenu();
		}

		private void UpdateDataexchangeMenu()
		{
			// The data exchange menu shows only while the application has a DataExchange object
			// and hides again when it becomes null.
			dataExchangeToolStripMenuItem.Visible = _application.DataExchange != null;
		}

		private void OnAppSettingsChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				// Synchronous Invoke, as for data exchange: the thread that raised the settings
				// change blocks until the timer and epoch sizes are updated.
				Invoke(new EventHandler(OnAppSettingsChanged), sender, e);
				return;
			}

			// update the autoSaveTimer.
			UpdateAutoSaveTimer();
			// The setting is read as whole seconds, with the shared default used when it is
			// absent. For example, a stored 30 becomes TimeSpan 00:00:30 and is assigned to every
			// open workspace, not just the active one.
			var epochSize = ((ICommonAppSettings) _application.Settings).GetIntValue("DefaultEpochSize",
				ComponentModel.Constants.Settings.DefaultEpochDuration);
			foreach (var workspace in _application.Workspaces)
			{
				workspace.EpochSize = TimeSpan.FromSeconds(epochSize);
			}
		}

		/// <summary>
		/// With no workspace loaded the null-conditional call does nothing; otherwise it asks that
		/// workspace's application device manager to rescan for volume devices.
		/// </summary>
		protected override void CheckForPortableMediaChanges()
		{
			_workspace?.Application.DeviceManager.Devices.ScanForVolumeDevices();
		}
	}
}
