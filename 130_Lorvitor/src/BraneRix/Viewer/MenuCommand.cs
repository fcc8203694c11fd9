/*
 * Binds application commands to menu items. MenuCommand forwards a menu item's clicks to Invoke.
 * Each time the item's parent drop-down opens, it calls UpdateUI with Manager.Workspace, so
 * derived commands set Enabled, Checked and Visible just before the item is seen. Derived classes
 * supply Execute and UpdateUI, and SignalSheetPropertiesCommand also refreshes when the active
 * signal sheet's status changes. Close detaches the handlers that the constructor attached.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.WMediaEditor;
using BraneRix.Viewer.Resources;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer {
    /// <summary>
    /// Checked, Enabled, Visible and Text read and write the wrapped menu item directly; only the
    /// Enabled setter tolerates a missing item.
    /// </summary>
    public abstract class MenuCommand : Command {
        protected ToolStripMenuItem _menuItem;

        public MenuCommand(ToolStripMenuItem menuItem) {
            if (menuItem != null) {
                _menuItem = menuItem;
                _menuItem.Click += _menuItem_Activate;
                // An item not yet placed in a menu has no owner to hook, so the drop-down
                // subscription waits until an owner is set.
                if (_menuItem.OwnerItem == null) {
                    _menuItem.OwnerChanged += OnMenuItemOwnerChanged;
                }
                else
                {
                    ((ToolStripDropDownItem)_menuItem.OwnerItem).DropDownOpening += DropDownOpening;

                }
            }
        }

        void OnMenuItemOwnerChanged(object sender, EventArgs e) {
            _menuItem.OwnerChanged += OnMenuItemOwnerChanged;
            if (_menuItem.OwnerItem != null) {
                ((ToolStripDropDownItem)_menuItem.OwnerItem).DropDownOpening += DropDownOpening;
            }
        }

        /// <summary>
        /// Refreshing on opening makes the menu show the workspace state of the moment it appears,
        /// without polling.
        /// </summary>
        void DropDownOpening(object sender, EventArgs e) {
            UpdateUI(Manager.Workspace);
        }


        /// <summary>
        /// Mirrors the constructor: removes the click handler, plus the drop-down or owner-changed
        /// handler depending on whether the item currently has an owner.
        /// </summary>
        public override void Close() {
            if (_menuItem != null) {
                _menuItem.Click -= _menuItem_Activate;
                if (_menuItem.OwnerItem != null) {
                    ((ToolStripDropDownItem)_menuItem.OwnerItem).DropDownOpening -= DropDownOpening;
                }
                else {
                    _menuItem.OwnerChanged -= OnMenuItemOwnerChanged;
                }
            }
        }

        void _menuItem_Activate(object sender, EventArgs e) {
            Invoke();
        }

        public override bool Checked {
            get {
                return _menuItem.Checked;
            }
            set {
                _menuItem.Checked = value;
            }
        }

        public override bool Enabled {
            get {
                return _menuItem.Enabled;
            }
            set {
                if (_menuItem != null) {
                    _menuItem.Enabled = value;
                }
            }
        }

        public override bool Visible {
            get {
                return _menuItem.Visible;
            }
            set {
                _menuItem.Visible = value;
            }
        }

        public override string Text {
            get {
                return _menuItem.Text;
            }
            set {
                _menuItem.Text = value;
            }
        }
    }

    public class AddToLibraryCommand : MenuCommand {
        string _recordingPath;
        public AddToLibraryCommand(ToolStripMenuItem item) : base(item) {}

        /// <summary>
        /// Without a menu item, the command is run through Run with a fixed folder and skips the
        /// folder dialog.
        /// </summary>
        public AddToLibraryCommand(string recordingPath) : base(null) {
            _recordingPath = recordingPath;
        }

        /// <summary>
        /// The item is always enabled, but shown only while no workspace is loaded.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace) {
            Enabled = true;
            Visible = !workspace.IsLoaded;
        }

        /// <summary>
        /// Calls Execute directly instead of going through Invoke.
        /// </summary>
        public void Run(IWorkspace workspace) {
            Execute(workspace);
        }

        protected override void Execute(IWorkspace workspace) {
            RecordingIndexer ri = workspace.Application.RecordingIndexer;
            IWin32Window win = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            // The chosen folder is used for this run only, so later runs ask again.
            string recordingPath = _recordingPath;
            if (recordingPath == null) {
                FolderSelectDialog dlg = new FolderSelectDialog();
                dlg.Title = BraneRix.CommonStrings.Strings.RecordingLocation;
                dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The folder dialog is parented to the workspace window when one is available;
                // cancelling adds nothing.
                if (dlg.ShowDialog((win == null) ? IntPtr.Zero : win.Handle)) {
                    recordingPath = dlg.FileName;
                }
                else {
                    return;
                }
            }

            // add recordings to library
            workspace.Application.RecordingIndexer.AddReferenceToRecordingsFromLocations(new string[] { recordingPath }, workspace.Application.RecordingIndexer.MainGroup, true);
        }
    }

    public abstract class SignalSheetPropertiesCommand : MenuCommand {
        public SignalSheetPropertiesCommand(ToolStripMenuItem menuItem) : base(menuItem) {}

        /// <summary>
        /// Moves the StatusChanged subscription from the previous sheet to the new one. Only the
        /// active sheet's status changes then refresh this command, and a replaced sheet no longer
        /// triggers it.
        /// </summary>
        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument) {
            ISignalSheet newSheet = newDocument as ISignalSheet;
            ISignalSheet oldSheet = oldDocument as ISignalSheet;

            // detach
            if (oldSheet != null) {
                oldSheet.StatusChanged -= OnSheetStatusChanged;
            }
            // attach
            if (newSheet != null) {
                newSheet.StatusChanged += OnSheetStatusChanged;
            }

            // Runs even when neither sheet is a signal sheet, so switching to another kind of
            // sheet also refreshes the command.
            UpdateUI();
        }


        void OnSheetStatusChanged(object sender, SignalSheetArgs args) {
            UpdateUI();
        }

    }

    public class BorderedSignalLayoutCommand : SignalSheetPropertiesCommand {
        public BorderedSignalLayoutCommand(ToolStripMenuItem menuItem) : base(menuItem) {}

        void _toolbarButton_Click(object sender, EventArgs e) {
            Invoke();
        }

        public override void Close() {
            base.Close();
        }

        /// <summary>
        /// Toggles the border on the active signal sheet. Signals are re-arranged when the sheet is
        /// now bordered or arranges signals automatically, so removing the border from a sheet
        /// without auto-arrange keeps its current layout.
        /// </summary>
        protected override void Execute(IWorkspace workspace) {
            ISignalSheet ua = Manager.Workspace.ActiveSignalSheet;
            if (ua != null) {
                ua.IsBordered = !ua.IsBordered;
                if (ua.IsBordered || ua.AutoArrangeSignals)
                    ua.SignalCanvas.ArrangeSignals();
                ua.Control.Refresh();
                ua.Workspace.UpdateStatus();
            }
        }

        /// <summary>
        /// Disabled without a loaded workspace or an active signal sheet; otherwise the check mark
        /// mirrors the sheet's border state.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace) {
            ISignalSheet ua = Manager.Workspace.ActiveSignalSheet;
            if (!workspace.IsLoaded || ua == null) {
                Enabled = false;
                return;
            }

            Enabled = true;
            Checked = ua.IsBordered;
        }
    }

    public class ClearCoverageCommand : MenuCommand {

        public ClearCoverageCommand(ToolStripMenuItem menuItem) : base(menuItem) {}


        protected override void UpdateUI(IWorkspace workspace) {
            Enabled = (workspace.IsLoaded && workspace.ActiveSignalSheet != null);
        }

        /// <summary>
        /// Clears the covered intervals and repaints the active sheet so the cleared coverage
        /// disappears at once.
        /// </summary>
        protected override void Execute(IWorkspace workspace) {
            workspace.CoveredIntervals.Reset();
            workspace.ActiveSheet.Control.Refresh();
        }
    }

    public class AboutCommand : MenuCommand {
        public AboutCommand(ToolStripMenuItem item) : base(item) {}

        protected override void Execute(IWorkspace workspace) {
        }
    }

    public class CloseRecordingCommand : MenuCommand {
        ToolStripButton _closeButton;
        LinkLabel _closeLink;

        /// <summary>
        /// closeLink and button must not be null; both start hidden and call Execute directly when
        /// clicked.
        /// </summary>
        public CloseRecordingCommand(ToolStripMenuItem menuItem, ToolStripButton button, LinkLabel closeLink) 
            : base(menuItem) {

            _closeLink = closeLink;
            _closeButton = button;

            _closeLink.Click += OnCloseLinkClick;
            _closeLink.Visible = false;

            _closeButton.Click += OnCloseButtonClick;
            _closeButton.Visible = false;
        }


        void OnCloseLinkClick(object sender, EventArgs e) {
            Execute(Manager.Workspace);
        }

        void OnCloseButtonClick(object sender, EventArgs e) {
            Execute(Manager.Workspace);
        }

        public override void Close() {
            base.Close();

            _closeLink.Click -= OnCloseLinkClick;
            _closeButton.Click -= OnCloseButtonClick;
        }

        /// <summary>
        /// Runs only when an IAppService exists and the workspace may ask the user. With an online
        /// device that is recording, preview mode is simply switched off. A real recording is
        /// stopped instead: if the device stops, every playback sheet switches to Playback,
        /// otherwise closing is abandoned. If the recording's signals are still online, the user
        /// must confirm. Then the recording is closed and a new one is created.
        /// </summary>
        protected override void Execute(IWorkspace workspace) {
            IAppService appService = workspace.GetService(typeof(IAppService)) as IAppService;
            if (appService != null && !workspace.NeverAskUser) {

                if (workspace.DeviceStatus == DeviceStatus.Online) {
                    IDeviceUIHandler uiHandler = workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                    if (uiHandler != null) {
                        if (workspace.CurrentDevice.IsRecording() && workspace.Recording != null) {
                            if (workspace.Recording.PreviewMode) {
                                workspace.Recording.PreviewMode = false;
                            }
                            else {
                                // stop recording
                                uiHandler.StopRecording(workspace, workspace.CurrentDevice, false);

                                // don't close if device is still recording
                                if (workspace.CurrentDevice.IsRecording())
                                    return;


                                IPlaybackSheet playbackSheet;
                                foreach (ISheet document in workspace.Sheets) {
                                    playbackSheet = document as IPlaybackSheet;
                                    if (playbackSheet != null) {
                                        playbackSheet.PlayBackMode = PlayBackMode.Playback;
                                    }
                                }
                            }
                        }
                    }
                }

                // close online recording
                if (workspace.Recording != null && workspace.Recording.Signals.IsOnline(true)) {
                    bool shouldClose = appService.AskUserIfHeWantsToCloseOnlineRecording();
                    if (shouldClose == false)
                        return;
                }

                // close workspace
                appService.CloseRecordingAndCreateNew();
            }
        }

        public override bool Enabled {
            get {
                return base.Enabled;
            }
            // Enabling also shows the close link and enables the toolbar button; disabling hides
            // the link and disables the button.
            set {
                base.Enabled = value;
                _closeLink.Visible = value;
                _closeButton.Enabled = value;
            }
        }

        /// <summary>
        /// Enabled follows whether a workspace is loaded.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace) {
            if (workspace.IsLoaded) {
                Enabled = true;

            }
            else {
                Enabled = false;
            }
        }
    }

    public class CheckIncomingDataExchangeCommand : MenuCommand {
        /// <summary>
        /// Replaces the item's text with the localized string, so item must not be null.
        /// </summary>
        public CheckIncomingDataExchangeCommand(ToolStripMenuItem item) : base(item) {
            item.Text = BraneRix.CommonStrings.Strings.CheckIncomingData;
        }

        protected override void UpdateUI(IWorkspace app) {
            Enabled = true;
        }

        protected override void Execute(IWorkspace workspace) {
            if (workspace == null) {
                return;
            }

            // Does nothing without a workspace or a data-exchange component; the check runs
            // against the application and passes no workspace.
            if (workspace.Application.DataExchange == null) {
                return;
            }

            workspace.Application.DataExchange.CheckIncoming(workspace.Application, (IWorkspace)null);
        }
    }

    public class CheckForUpdatesCommand : MenuCommand {
        public CheckForUpdatesCommand(ToolStripMenuItem item) : base(item) {}

        protected override void Execute(IWorkspace workspace) {
        }
    }

    public class CloseWithoutSavingCommand : MenuCommand {
        public CloseWithoutSavingCommand(ToolStripMenuItem menuItem) : base(menuItem) {}

        protected override void Execute(IWorkspace workspace) {
            IAppService appService = workspace.GetService(typeof(IAppService)) as IAppService;
            bool shouldClose = appService.AskUserIfHeWantsToCloseAndSaveWorkspace();
            if (shouldClose) {
                appService.CloseRecordingAndCreateNew();
                // A full collection, a wait for finalizers and a second collection also reclaim
                // objects that became unreachable only after their finalizers ran.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Enabled only while a workspace is loaded.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace) {
            if (workspace.IsLoaded) {
                Enabled = true;
            }
            else {
                Enabled = false;
            }
        }
    }
}
