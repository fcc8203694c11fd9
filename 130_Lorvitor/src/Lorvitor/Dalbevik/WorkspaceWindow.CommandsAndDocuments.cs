/*
 * Registers every toolbar and menu command of the window with the workspace's command manager, and
 * builds a docking tab for each sheet. It keeps those tabs in step with their sheets' names,
 * visibility and closing. It also does load-time UI setup, places the status strip, and exposes
 * the window to the workspace as a set of services. It configures the autosave timer from settings
 * and tells the user why opening a workspace or recording failed. A short one-shot timer raises a
 * sheet canvas's ScaleAllInProgress flag for about a second, using two fields shared by the method
 * that starts it and the tick handler that ends it.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.Dalbevik.Controls;
using Lorvitor.Dalbevik.Docking;
using Lorvitor.SystemUI;
using Lorvitor.Upgrader;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lorvitor.Dalbevik.Dialogs;
using BraneRix.Viewer;

namespace Lorvitor.Dalbevik
{
	public partial class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser, INotifyAsynchWorkDone, IMenuService, IMarkerChangedService, IPlaybackTimerService, ILoadLogger, IRecordingLibraryUIServices, IDispatcher
	{
		/// <summary>
		/// Does nothing when the workspace is null, has no command manager or is closing. Any
		/// exception, including a failed cast to Workspace, stops registration at that point and is
		/// swallowed, so the commands added before it stay registered.
		/// </summary>
		public void ConnectCommands()
		{
			try
			{
				Workspace workspace = (Workspace)_workspace;
				if (workspace?.CommandManager == null || workspace.IsClosing)
				{
					return;
				}
				workspace.CommandManager.Toolstrip = _toolStrip;
				workspace.CommandManager.Add(new AddNewSheetCommand(_dockingContainer.TabManager.TabPanel));
				workspace.CommandManager.Add(new WorkspaceLayoutCommand(_dockingContainer.TabManager.TabPanel));
				workspace.CommandManager.Add(new TimeSpanCommand(_timeStripCombo, _inWindowLabel, toolStripSeparator7));
				workspace.CommandManager.Add(new AddSheetCommand(_addSheetToolbarItem));
				workspace.CommandManager.Add(new UndoCommand(_undoCommand, _undoButton, toolStripSeparator6, _workspace));
				workspace.CommandManager.Add(new RedoCommand(_redoCommand, _redoButton, _workspace));
				workspace.CommandManager.Add(new ScaleSignalsCommand(_scaleSignalsCommand, _scaleAllSignalsButtonCommand));
				workspace.CommandManager.Add(new OpenRecordingCommand(_openRecordingMenuCommand));
				workspace.CommandManager.Add(new ExportSheetCommand(_exportSheetCommand));
				workspace.CommandManager.Add(new ExportRecordingCommand(_exportRecordingCommand));
				workspace.CommandManager.Add(new ImportVideoCommand(_importVideoCommandMenuitem));
				workspace.CommandManager.Add(new ImportScoringsCommand(_importEventsCommandMenuitem));
				workspace.CommandManager.Add(new ImportRecordingCommand(_importRecordingCommandMenuitem));
				workspace.CommandManager.Add(new CreateVirtualRecordingCommand(createVirtualRecordingToolStripMenuItem));
				workspace.CommandManager.Add(new StartImpedanceCheckCommand(_workspace, _startImpedanceCheckButton));
				workspace.CommandManager.Add(new MuteOnlineSoundPlayerCommand(_workspace, _soundPlayerContainer, _muteOnlineSoundPlayerButton));
				workspace.CommandManager.Add(new RecordSignalsCommand(_workspace, _recordSignalsButton));
				workspace.CommandManager.Add(new PlayFastCommand(_workspace, _playFastButton));
				workspace.CommandManager.Add(new PlayRealTimeCommand(_workspace, _playButton));
				workspace.CommandManager.Add(new PlayHalfPageCommand(_workspace, _playHalfPageButton));
				workspace.CommandManager.Add(new PlayWithSwipeCommand(_workspace, _playWithSwipeButton));
				workspace.CommandManager.Add(new StopPlayingCommand(_workspace, stopToolStripMenuItem));
				workspace.CommandManager.Add(new SingleClickScoringCommand(_toggleSingleClickScoring));
				workspace.CommandManager.Add(new PrintSheetCommand(_printCommand));
				workspace.CommandManager.Add(new PageSetupCommand(_pageSetupCommand));
				workspace.CommandManager.Add(new NewSheetCommand(_newSheetMenu));
				workspace.CommandManager.Add(new SettingsSheetCommand(_toolsOptionsMenuItemCommand));
				workspace.CommandManager.Add(new ConnectionStatusCommand(_connectionStatus));
				// Each of the two connection status items gets its own command instance, so both
				// show the status.
				workspace.CommandManager.Add(new ConnectionStatusCommand(_connectionStatus2));
				// Kept in a field so other members of the class can reach it; this one command
				// drives a menu item and two buttons.
				_closeRecordingCommand = new CloseRecordingCommand(_closeRecordingMenuItem, _closeRecordingButton, _exitRecordingButton);
				workspace.CommandManager.Add(_closeRecordingCommand);
				workspace.CommandManager.Add(new ArrangeSignalsCommand(_arrangeSignalsCommand, _arrangeSignalsButton));
				workspace.CommandManager.Add(new RemoveMarkerCommand(_deleteCommand));
				workspace.CommandManager.Add(new CenterSignalsCommand(_centerSignalsCommand));
				workspace.CommandManager.Add(new FitAllSignalsCommand(null, _fitAllButton));
				workspace.CommandManager.Add(new AutoArrangeSignalsCommand(null, _autoArrangeButton));
				workspace.CommandManager.Add(new CloseSheetCommand(_closeMenuCommand));
				workspace.CommandManager.Add(new EditRecordingPropertiesCommand(_recordingPropertiesMenuItem, _editRecordingPropertiesButton));
				workspace.CommandManager.Add(new EdiattachmentsCommand(_workspace, _attachmentsMenuItem, _attachementsButton));
				workspace.CommandManager.Add(new AutoSaveWorkspaceCommand(_saveWorkspaceMenuItem));
				workspace.CommandManager.Add(new EditTagsCommand(_editTagsStatusItem));
				workspace.CommandManager.Add(new FitAllScaleAllCommand(_fitAllScaleAllMenuItem));
				workspace.CommandManager.Add(new CopyCommand(_copyMenuCommand));
				workspace.CommandManager.Add(new NewToolSheetCommand(_toolsMenu));
				workspace.CommandManager.Add(new RunToolCommand(_toolsMenu, _ancorMenuStrip));
				workspace.CommandManager.Add(new NewToolViewCommand(_viewMenu));
				workspace.CommandManager.Add(new ScaleSignalCommand(_scaleSignalCommand));
				workspace.CommandManager.Add(new NewWorkspaceCommand(_newWorkspaceCommand));
				workspace.CommandManager.Add(new ResetLibraryCommand(_resetLibraryCommand));
				workspace.CommandManager.Add(new RevertWorkspaceCommand(_revertWorkspaceCommand));
				workspace.CommandManager.Add(new AddToLibraryCommand(_addToLibraryCommand));
				workspace.CommandManager.Add(new FindInSheetCommand(_findInSheet, _findNextToolstripItem, _findPreviousToolstripItem, _searchBarToolstripItem.SearchControl, _findNextButton, _findPreviousButton));
				workspace.CommandManager.Add(new RemoveSignalsCommand(_removeSignalMenuItem));
				// Help entries routed through ConnectAndShowMenuItem have their menu item shown
				// only if the command can execute when it is registered.
				ConnectAndShowMenuItem(workspace, new ShowUserManualCommand(_workspace, this, _dalbevikManualMenuItem, helpToolStripButton), _dalbevikManualMenuItem);
				workspace.CommandManager.Add(new ShowDeviceManualsCommand(_workspace, this, _openManualLinkMenuItem, null));
				ConnectAndShowMenuItem(workspace, new ViewPrintT3HookupCard(_viewPrintHookupCard), _viewPrintHookupCard);
				workspace.CommandManager.Add(new ShowOnlineTutorialsCommand(_workspace, this, _onlineTutorialsMenuItem, null));
				workspace.CommandManager.Add(new ShowOnlineHelpCommand(_workspace, this, _onlineHelpMenuItem, null));
				workspace.CommandManager.Add(new ShowExternalHelpCommand(_workspace, _externalHelpMenuItem));
				workspace.CommandManager.Add(new CreateTemplateFromSheetMenuCommand(_createTemplateFromSheetMenuCommand));
				// Kept in a field as well; this one command feeds the device, status, signal,
				// period and tags items of the status bar.
				_statusCommand = new UpdateSignalStatusBarCommand(_workspace, _deviceStatusLabel, _statusLabel, _signalStatusItem, _signalStartStatusItem, _signalSpanStatusItem, _recordingPeriodDropdownButton, _editTagsStatusItem);
				workspace.CommandManager.Add(_statusCommand);
				workspace.CommandManager.Add(new IncreaseSignalScalingCommand(_increasePenDeflationToolStripMenuItem));
				workspace.CommandManager.Add(new DecreaseSignalScalingCommand(_decreasePenDeflationToolStripMenuItem));
				workspace.CommandManager.Add(new GotoPreviousSignalMenuItem(_gotoPreviousSignalMenuItem));
				workspace.CommandManager.Add(new GotoNextSignalMenuItem(_gotoNextSignalMenuItem));
				workspace.CommandManager.Add(new ShiftSignalDownCommand(_moveSignalDownMenuItem));
				workspace.CommandManager.Add(new ShiftSignalUpCommand(_moveSignalUpMenuItem));
				workspace.CommandManager.Add(new PublishDataExchangeCommand(publishRecordingToolStripMenuItem));
				workspace.CommandManager.Add(new CheckIncomingDataExchangeCommand(checkIncomingToolStripMenuItem));
				workspace.CommandManager.Add(new ToggleTopViewPaneCommnad(_toggleTopPaneButton));
				workspace.CommandManager.Add(new ToggleBottomViewPane(_toggleBottomPaneButton, toolStripSeparator20));
				workspace.CommandManager.Add(new BorderedSignalLayoutCommand(_panesLayoutButton));
				workspace.CommandManager.Add(new VerticalSplitSheetCommand(_splitSheetRightMenuItem));
				workspace.CommandManager.Add(new HorizontalplitSheetCommand(_splitSheetTopMenuItem));
				workspace.CommandManager.Add(new LayoutDropDownCommand(_layoutDropDownButton, toolStripSeparator10));
				workspace.CommandManager.Add(new ScoringCommand(_singleClickScoringButton, toolStripSeparator13));
				workspace.CommandManager.Add(new TitrationCommand(_workspace, _titrationButton));
				// The menu text is replaced only when it is exactly "Analyses"; any other text is
				// left unchanged.
				if (_reportsMenu.Text == "Analyses")
				{
					_reportsMenu.Text = "Rapports";
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Visibility is read once, right after the command is added; this method does not change
		/// the item again when CanExecute changes later.
		/// </summary>
		private void ConnectAndShowMenuItem(Workspace workspace, MenuCommand command, ToolStripMenuItem item)
		{
			workspace.CommandManager.Add(command);
			item.Visible = command.CanExecute;
		}
		/// <summary>
		/// Starts the flag only when no timer is pending. A second call within the window is
		/// ignored and keeps the first sheet: a call at 0 ms sets the flag, a call for another
		/// sheet at 500 ms does nothing, and the tick at about 1000 ms clears the first sheet's
		/// flag.
		/// </summary>
		public void ScaleAllSignalsInProgress(ISignalSheet sheet)
		{
			try
			{
				if (_scaleTimer == null)
				{
					_scaleSheet = sheet;
					_scaleSheet.SignalCanvas.ScaleAllInProgress = true;
					// A Windows Forms timer, so Tick is raised on the UI thread that owns the
					// canvas.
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
		/// Acts as a one-shot: clears the flag, then stops and disposes the timer and nulls both
		/// fields, so the next ScaleAllSignalsInProgress call can start a new timer.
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
			catch
			{
			}
		}
		/// <summary>
		/// The interface references are compared by reference, so only the sheet that is the same
		/// object as SheetToActivate is activated. If SheetToActivate is null, or is not one of the
		/// sheets, every tab is added inactive.
		/// </summary>
		private void AddDocuments(SheetsArgs args)
		{
			foreach (ISheet sheet in args.Sheets)
			{
				AddDocument(sheet, args.SheetToActivate == sheet);
			}
		}
		/// <summary>
		/// A static-category plugin pins its tab so it can't be moved or split. A plugin that
		/// disallows closing makes the tab unclosable. A sheet without a plugin keeps the
		/// DockingTab defaults.
		/// </summary>
		private void AddDocument(ISheet sheet, bool activate)
		{
			DockingTabColors colors = new DockingTabColors
			{
				BackgroundSouth = sheet.SheetTabColor
			};
			DockingTab dockingTab = new DockingTab
			{
				Title = sheet.DisplayName,
				Colors = colors,
				Sheet = sheet,
			};
			if (sheet.Plugin != null)
			{
				if (sheet.Plugin.Category == SheetCategory.Static)
				{
					dockingTab.CanMove = false;
					dockingTab.CanSplit = false;
				}
				if (!sheet.Plugin.AllowClose)
				{
					dockingTab.CanClose = false;
				}
			}
			// The sheet's UI fills the whole tab area with no margin.
			Control control = sheet.CreateUI();
			control.Margin = new Padding(0);
			control.Dock = DockStyle.Fill;
			dockingTab.ContentControl = control;
			// The title is set again from DisplayName after the template is applied, so a name set
			// by the template shows on the tab.
			if (sheet.CreateTemplate != null)
			{
				sheet.CreateTemplate.Apply(sheet);
				dockingTab.Title = sheet.DisplayName;
			}
			// Handlers are attached before the tab is added, so renames, close requests and
			// visibility changes are tracked from the start.
			sheet.NameChanged += OnSheetNameChanged;
			dockingTab.UserClosingTab += OnUserClosingTab;
			dockingTab.TabChanged += OnTabPropertyChanged;
			dockingTab.Category = sheet.GroupCategory;
			// The tab panel is shown once the manager holds a tab, and the temporary panel is
			// hidden after every add.
			_dockingContainer.TabManager.AddTab(dockingTab, activate);
			if (_dockingContainer.TabManager.TabCount > 0)
			{
				_dockingContainer.ShowTabPanel();
			}
			HideTempPanel();
		}
		/// <summary>
		/// Only "Visible" changes reach the sheet. They are ignored while the workspace is closing,
		/// so tabs hidden during shutdown leave the sheet's IsVisible as it was.
		/// </summary>
		private void OnTabPropertyChanged(DockingTab tab, string property)
		{
			if (property == "Visible" && tab.Sheet != null && Workspace != null && !Workspace.IsClosing)
			{
				tab.Sheet.IsVisible = tab.Visible;
			}
		}
		/// <summary>
		/// The workspace decides: when Sheets.Close returns false the close is cancelled and the
		/// tab stays. On success the handler is detached from that tab. The tab panel is hidden
		/// whenever no tabs remain, whether or not the close was cancelled.
		/// </summary>
		private void OnUserClosingTab(DockingTab tab, DockClosingEventArgs args)
		{
			ISheet sheet = tab.Sheet;
			args.Cancel = !_workspace.Sheets.Close(sheet);
			if (!args.Cancel)
			{
				tab.UserClosingTab -= OnUserClosingTab;
			}
			if (_dockingContainer.TabManager.TabCount == 0)
			{
				_dockingContainer.HideTabPanel();
			}
		}
		/// <summary>
		/// Every tab bound to the renamed sheet gets the new DisplayName, however many there are.
		/// </summary>
		private void OnSheetNameChanged(object sender, SheetNameChangeArgs args)
		{
			foreach (DockingTab tab in _dockingContainer.TabManager.Tabs)
			{
				if (tab.Sheet == args.Sheet)
				{
					tab.Title = args.Sheet.DisplayName;
				}
			}
		}
		/// <summary>
		/// The status strip is kept at half the form's width and pinned to the bottom-right corner
		/// of its parent. For example, a 1200-pixel-wide form gives a 600-pixel strip whose Left is
		/// the parent's width minus 600.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (_statusStrip != null)
			{
				_statusStrip.Width = Width / 2;
				_statusStrip.Top = _statusStrip.Parent.Height - _statusStrip.Height;
				_statusStrip.Left = _statusStrip.Parent.Width - _statusStrip.Width;
			}
		}
		/// <summary>
		/// The temporary toolstrip is added to the top panel hidden and before the main menu.
		/// Captions and images are set up, then the saved window state is loaded, and the autosave
		/// timer is configured before base.OnLoad raises Load.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_deviceStatusLabel.Click += OnDeviceStatusLabel_Click;
			_tmpToolstrip.Visible = false;
			toolStripContainer1.TopToolStripPanel.Controls.Add(_tmpToolstrip);
			toolStripContainer1.TopToolStripPanel.Controls.Add(_mainMenu);
			_panesLayoutButton.Text = Strings.PanesView;
			_panesLayoutButton.Image = Images.PanelLayout;
			_panesLayoutButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			// The panes button text is assigned twice; this second value is the one that stays.
			_panesLayoutButton.Text = Strings.PanesViewLayout;
			_notesEditorButton.ToolTipText = Strings.EditInterpretationNotes;
			_notesEditorButton.Visible = false;
			_editRecordingPropertiesButton.ToolTipText = Strings.RecordingProperties;
			_toggleTopPaneButton.Text = Strings.ToogleTopViewPane;
			_toggleBottomPaneButton.Text = Strings.ToogleBottomViewPane;
			_attachementsButton.Text = Strings.Documents;
			_attachmentsMenuItem.Text = Strings.Documents;
			_attachementsButton.Image = Images.DocumentAttatchment;
			_attachmentsMenuItem.Image = Images.DocumentAttatchment;
			LoadWindowState();
			// Shortcut hints are appended to the existing button text, so every run of OnLoad
			// appends them again.
			_findPreviousButton.Text += " (Shift + Tab)";
			_findNextButton.Text += " (Tab)";
			_findNextToolstripItem.ShortcutKeyDisplayString = Strings.KeyboardTab;
			_findPreviousToolstripItem.ShortcutKeyDisplayString = Strings.KeyboardShiftTab;
			_autoArrangeButton.Image = Images.AutoArrange;
			_arrangeSignalsButton.Image = _autoArrangeButton.Image;
			_autoArrangeButton.Text = Strings.AutoArrangeSignals;
			_arrangeSignalsButton.Text = Strings.Arrange;
			Icon = Dalbevik.Properties.Resources.Dalbevik;
			_statusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
			_statusStrip.Renderer = new ToolStripProfessionalRenderer();
			if (_splashControl != null)
			{
				_splashControl.BringToFront();
			}
			// With exactly one workspace open, window loading is deferred to OnLoadWindow on the
			// timer's tick, 500 ms later on the UI thread. With more than one, LoadWindow runs
			// here, synchronously.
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
		/// Workspace services are looked up by type, so this window is registered under each
		/// interface it implements, except that IDialogs maps to the _dialogs object. That object
		/// is then given the workspace.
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
			_workspace.AddService(typeof(IDispatcher), this);
			_dialogs.Workspace = _workspace;
		}
		/// <summary>
		/// Reads the settings on every call, with defaults of 10 minutes and active. For example,
		/// 10 minutes gives an interval of 600000 ms. A stored value of 0 gives an interval of 0,
		/// which a Windows Forms timer rejects with an ArgumentOutOfRangeException.
		/// </summary>
		private void UpdateAutoSaveTimer()
		{
			TimeSpan timeSpan = TimeSpan.FromMinutes(((ICommonAppSettings)_application.Settings).GetIntValue("AutoSaveInterval", 10));
			_autoSaveTimer.Interval = (int)timeSpan.TotalMilliseconds;
			_autoSaveTimer.Enabled = _application.Settings.GetBoolValue("AutoSaveActive", true);
		}
		private void OnRecordingInfoChanged(object sender, EventArgs e)
		{
			UpdateWindowTitle();
		}
		private void CloseAllNonStaticSheets()
		{
			// Iterates over a ToArray snapshot because Close removes sheets from the collection
			// during the loop. Static-category sheets are left open.
			foreach (ISheet sheet in _workspace.Sheets.ToArray())
			{
				if (sheet.Plugin.Category != SheetCategory.Static)
				{
					_workspace.Sheets.Close(sheet);
				}
			}
		}
		/// <summary>
		/// A LicenseException is handled first, whatever the workspace's OpenStatus is, and the
		/// method returns after its message.
		/// </summary>
		private void ShowLoadingFailureMessageBox(Exception ex = null)
		{
			if (ex is LicenseException)
			{
				CloseAllNonStaticSheets();
				MessageBoxEx.Show(this, Strings.InvalidLicense + ": " + ex.Message, Strings.InvalidLicense, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			OpenStatus openStatus = _workspace.OpenStatus;

			switch (openStatus)
			{
				// OpenRecovered, OpenReadOnly and Finalized keep the sheets open and only
				// inform the user; Corrupt, InUse, Failed and any unlisted status close the
				// non-system sheets first.
				case OpenStatus.OpenRecovered:
					MessageBoxEx.Show(this, Strings.WorkspaceRecoveredContent + "!", Strings.WorkspaceRecoveredTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					break;

				case OpenStatus.Corrupt:
					CloseAllNonStaticSheets();
					MessageBoxEx.Show(this, Strings.WorkspaceAppearsToBeCorrupt, Strings.CorruptWorkspace, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;

				case OpenStatus.InUse:
					CloseAllNonStaticSheets();
					MessageBoxEx.Show(this, Strings.CantOpenRecordingBecauseInUseElseWhere, Strings.CantOpenRecording, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;

				case OpenStatus.Failed:
					CloseAllNonStaticSheets();

					MessageBoxEx.Show(this, Strings.LoadRecordingFailed, Strings.LoadREcordingFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;

				case OpenStatus.OpenReadOnly:
					MessageBoxEx.Show(this, Lorvitor.Dalbevik.Resources.Strings.RecordingOnReadOnlyMedia, Lorvitor.Dalbevik.Resources.Strings.ReadOnlyMedia, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;

				case OpenStatus.Finalized:
					MessageBoxEx.Show(this, Strings.ScoringCompleteMessage, Strings.ScoringComplete, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;
				// A plain successful open shows nothing.
				case OpenStatus.Open:
					break;
				// Any status not listed above passes the exception, which may be null, to the
				// message box for detail, with no owner window.
				default:
					CloseAllNonStaticSheets();
					MessageBoxEx.Show((IWin32Window)null, ex, Lorvitor.Dalbevik.Resources.Strings.CouldNotOpenRecording, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					break;
			}
		}

		/// <summary>
		/// The recording controls are shown before the load is awaited. The callback is handed on
		/// to InternalLoadRecording unchanged.
		/// </summary>
		public async Task LoadRecording(IWorkspace workspace, IScanResult result, Action<IWorkspace> onRecordingLoadedDelegate = null)
		{
			ShowRecordingControls();
			await InternalLoadRecording(workspace as Workspace, result, onRecordingLoadedDelegate);
		}

		/// <summary>
		/// Only makes the right task window container visible.
		/// </summary>
		public void SetTaskWindowControls(IWorkspace workspace)
		{
			_rightTaskWindowContainer.Visible = true;
		}
	}
}
