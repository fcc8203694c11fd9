using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using System;
using System.Windows.Forms;
using AppMenu = BraneRix.Viewer.AppMenu;

namespace Lorvitor.Dalbevik
{
    /// <summary>
    /// User interface to media.  
    /// </summary>
    public partial class WorkspaceWindow : BaseForm, IAppService, IRecordingBrowser,
        Lorvitor.ComponentModel.UI.INotifyAsynchWorkDone, IMenuService, IMarkerChangedService
        , IDispatcher, IPlaybackTimerService, ILoadLogger,
        IRecordingLibraryUIServices
    {
        #region UI Controls

        /// <summary>
        /// Owns the two timers. Disposing it stops them and releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        /// <summary>
        /// Set as the form's MainMenuStrip. ClickThrough is enabled on this menu and on _toolStrip.
        /// </summary>
        private AppMenu _mainMenu;
        private ToolStripMenuItem _fileMenu;
        private ToolStripMenuItem _newWorkspaceCommand;
        private ToolStripMenuItem _toolsOptionsMenuItemCommand;
        private ToolStripMenuItem _helpMenu;
        private ToolStripMenuItem _aboutApplicationMenuItem;
        private ToolStripMenuItem _exitCommand;
        private ToolStripMenuItem _dalbevikManualMenuItem;
        private ToolStripSeparator _helpMenuSeparator1;
        private ToolStripSeparator FileMenuSeparator1;
        private ToolStripMenuItem _saveWorkspaceMenuItem;
        private ToolStripSeparator FileMenuSeparator2;
        private ToolStripMenuItem _closeRecordingMenuItem;
        private ToolStripMenuItem _printCommand;
        private ToolStripMenuItem _pageSetupCommand;
        private ToolStripSeparator FileMenuSeparator3;
        private ToolStripSeparator FileMenuSeparator4;
        private ToolStripMenuItem _addToLibraryCommand;
        private ToolStripMenuItem _resetLibraryCommand;
        private ToolStripMenuItem _revertWorkspaceCommand;
        private ToolStripSeparator FileMenuSeparator5;
        private ToolStripMenuItem _editMenu;
        private ToolStripMenuItem _undoCommand;
        private ToolStripMenuItem _redoCommand;
        private ToolStripMenuItem _copyMenuCommand;
        private ToolStripSeparator EditMenuSeparator1;
        private ToolStripMenuItem _deleteCommand;
        private ToolStripMenuItem _removeSignalMenuItem;
        private ToolStripSeparator EditMenuSeparator2;
        private ToolStripMenuItem _findInSheet;
        private ToolStripMenuItem _viewMenu;
        private ToolStripMenuItem _scaleSignalsCommand;
        private ToolStripMenuItem _scaleSignalCommand;
        private ToolStripMenuItem _centerSignalsCommand;
        private ToolStripMenuItem _arrangeSignalsCommand;
        private ToolStripSeparator ViewMenuSeparator1;
        private ToolStripSeparator ViewMenuSeparator2;
        private ToolStripSeparator ViewMenuSeparator3;
        private ToolStripMenuItem _reportsMenu;
        private ToolStripMenuItem dataExchangeToolStripMenuItem;
        private ToolStripMenuItem checkIncomingToolStripMenuItem;
        private ToolStripMenuItem publishRecordingToolStripMenuItem;
        private ToolStripMenuItem _toolsMenu;
        private ToolStripSeparator ToolsMenuSeparator;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripButton _editRecordingPropertiesButton;
        private ToolStripButton _notesEditorButton;
        private ToolStripButton _attachementsButton;
        /// <summary>
        /// Right-aligned on the main menu rather than placed in a drop-down. It shows text only,
        /// drawn in gray.
        /// </summary>
        private ToolStripButton _exitRecordingButton;
        /// <summary>
        /// Declared as ToolStrip but created as a StatusStrip. Members that exist only on
        /// StatusStrip need a cast. Every item on it is right-aligned.
        /// </summary>
        private ToolStrip _statusStrip;
        /// <summary>
        /// Spring makes this label take the width the other status items leave over. Removing it
        /// changes the layout of the whole strip.
        /// </summary>
        private ToolStripStatusLabel _statusLabel;
        private ToolStripMenuItem _exportSheetCommand;
        private ToolStripMenuItem _importMainMenuitem;
        private ToolStripMenuItem _onlineTutorialsMenuItem;
        private ToolStripMenuItem _recordingPropertiesMenuItem;
        private ToolStripMenuItem createVirtualRecordingToolStripMenuItem;
        private ToolStripMenuItem _attachmentsMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem _increasePenDeflationToolStripMenuItem;
        private ToolStripMenuItem _decreasePenDeflationToolStripMenuItem;
        private ToolStripMenuItem _moveSignalUpMenuItem;
        private ToolStripMenuItem _moveSignalDownMenuItem;
        private ToolStripMenuItem _fitAllScaleAllMenuItem;
        private ToolStripMenuItem _newSheetMenu;
        private ToolStripMenuItem emptyToolStripMenuItem;
        private ToolStripMenuItem _closeMenuCommand;
        private ToolStripMenuItem _panesLayoutButton;
        private ToolStripMenuItem measureXYToolToolStripMenuItem;
        private ToolStripMenuItem valueToolToolStripMenuItem;
        private ToolStripMenuItem _gotoPreviousSignalMenuItem;
        private ToolStripMenuItem _gotoNextSignalMenuItem;
        private ToolStripMenuItem _toolsCloudOptionsMenuItemCommand;
        private BraneRix.UI.Forms.ToolStripEx _toolStrip;
        private ToolStripButton _closeRecordingButton;
        private ToolStripButton _newToolStripButton;
        private ToolStripButton _openToolStripButton;
        private ToolStripMenuItem _openManualLinkMenuItem;
        private ToolStripLabel helpToolStripButton;
        private ToolStripButton _undoButton;
        private ToolStripLabel _inWindowLabel;
        /// <summary>
        /// AutoCompleteSource is CustomSource, so suggestions come only from this combo's
        /// AutoCompleteCustomSource collection. With an empty collection, no suggestions appear.
        /// </summary>
        private ToolStripComboBox _timeStripCombo;
        private ToolStripButton _fitAllButton;
        private ToolStripButton _scaleAllSignalsButtonCommand;
        private ToolStripButton _arrangeSignalsButton;
        private ToolStripDropDownButton _layoutDropDownButton;
        private ToolStripMenuItem _autoArrangeButton;
        private ToolStripMenuItem _splitSheetRightMenuItem;
        private ToolStripMenuItem _splitSheetTopMenuItem;
        private ToolStripButton _toggleTopPaneButton;
        private ToolStripButton _toggleBottomPaneButton;
        private ToolStripButton _recordSignalsButton;
        private ToolStripButton _startImpedanceCheckButton;
        private ToolStripButton _muteOnlineSoundPlayerButton;
        private ToolStripButton _playButton;
        private ToolStripButton _playFastButton;
        private ToolStripButton _playHalfPageButton;
        private ToolStripButton _playWithSwipeButton;
        private ToolStripDropDownButton _singleClickScoringButton;
        private ToolStripDropDownButton _titrationButton;
        private ToolStripButton _toggleSingleClickScoring;
        private ToolStripMenuItem _viewPrintHookupCard;
        /// <summary>
        /// Text is assigned from Resources.Strings after ApplyResources, so it replaces any text
        /// taken from the form resources. The same holds for _findPreviousButton. Only the image is
        /// drawn, so this text appears as the tooltip.
        /// </summary>
        private ToolStripButton _findNextButton;
        private ToolStripButton _findPreviousButton;
        /// <summary>
        /// IsLink styles the label as a link. Clicks go to OnDeviceStatusLabel_Click.
        /// </summary>
        private ToolStripStatusLabel _deviceStatusLabel;
        private ToolStripSeparator deviceStatustoolStripSeparator;
        /// <summary>
        /// Its Name is set to "SearchBox" rather than the field name, so any lookup by item name
        /// must use "SearchBox". Its resources are still read under the "_searchBarToolstripItem"
        /// key.
        /// </summary>
        private Lorvitor.Dalbevik.Controls.ToolStripSearchBox _searchBarToolstripItem;
        private ToolStripMenuItem _importVideoCommandMenuitem;
        private ToolStripMenuItem _importEventsCommandMenuitem;
        private ToolStripMenuItem _importRecordingCommandMenuitem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem _createTemplateFromSheetMenuCommand;
        private ToolStripMenuItem _openRecordingMenuCommand;
        private ToolStripMenuItem _exportRecordingCommand;
        /// <summary>
        /// Built with true, while _connectionStatus2 is built with false. Both are right-aligned on
        /// the main menu, and _connectionStatus2 is added to the menu first.
        /// </summary>
        private Lorvitor.Dalbevik.Controls.ConnectionStatusToolMenu _connectionStatus;
        private Lorvitor.Dalbevik.Controls.ConnectionStatusToolMenu _connectionStatus2;
        private ToolStripDropDownButton _addSheetToolbarItem;
        private ToolStripDropDownButton _workspaceLayoutDropDownButton;
        private ToolStripMenuItem giveFeedbackToolStripMenuItem;
        private ToolStripMenuItem _externalHelpMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton _redoButton;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripStatusLabel _signalSpanStatusItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripStatusLabel _signalStatusItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripStatusLabel _signalStartStatusItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripSeparator toolStripSeparator11;
        /// <summary>
        /// The designer leaves Workspace null. It holds no workspace until one is assigned at run
        /// time.
        /// </summary>
        private Controls.PeriodDropdownButton _recordingPeriodDropdownButton;
        private ToolStripSeparator _wholeStudyStatusSepator;
        private ToolStripSeparator _dateStatusSeperator;
        private ToolStripMenuItem _autoArrangeSignalsCommand;
        private ToolStripSeparator workspaceLayoutSeperator;
        private ToolStripStatusLabel _editTagsStatusItem;
        private ToolStripSeparator _tagsStatusSeperator;
        private ToolStripSeparator _ancorMenuStrip;
        private ToolStripMenuItem _trainingVideosMenuItem;
        /// <summary>
        /// Starts enabled, so it ticks while the window exists. 600000 ms is 10 minutes between
        /// OnAutoSaveWorkpad calls. It is created with the components container, so disposing that
        /// container also disposes the timer.
        /// </summary>
        private System.Windows.Forms.Timer _autoSaveTimer;
        /// <summary>
        /// Not enabled at creation, so _newDeviceTimer_Tick runs only after something starts it.
        /// Once started it ticks every 2000 ms, or 2 seconds.
        /// </summary>
        private System.Windows.Forms.Timer _newDeviceTimer;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceWindow));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._deviceStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.deviceStatustoolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._editTagsStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._tagsStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
            this._recordingPeriodDropdownButton = new Lorvitor.Dalbevik.Controls.PeriodDropdownButton();
            this._wholeStudyStatusSepator = new System.Windows.Forms.ToolStripSeparator();
            this._signalSpanStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._signalStartStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this._dateStatusSeperator = new System.Windows.Forms.ToolStripSeparator();
            this._signalStatusItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._panesLayoutButton = new System.Windows.Forms.ToolStripMenuItem();
            this.workspaceLayoutSeperator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._editRecordingPropertiesButton = new System.Windows.Forms.ToolStripButton();
            this._notesEditorButton = new System.Windows.Forms.ToolStripButton();
            this._attachementsButton = new System.Windows.Forms.ToolStripButton();
            this._mainMenu = new AppMenu();
            this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._newWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._openRecordingMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._closeRecordingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveWorkspaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._newSheetMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._closeMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._exportSheetCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._exportRecordingCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._importMainMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.createVirtualRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._recordingPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._attachmentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._printCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._pageSetupCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._addToLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._resetLibraryCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._revertWorkspaceCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._exitCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._undoCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._redoCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.EditMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._deleteCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._removeSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._findInSheet = new System.Windows.Forms.ToolStripMenuItem();
            this._findNextToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
            this._findPreviousToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
            this._viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._scaleSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._scaleSignalCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._centerSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._arrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._increasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._decreasePenDeflationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveSignalUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._moveSignalDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._gotoPreviousSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._gotoNextSignalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._fitAllScaleAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.measureXYToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valueToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.dataExchangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkIncomingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publishRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._ancorMenuStrip = new System.Windows.Forms.ToolStripSeparator();
            this.ToolsMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._toolsCloudOptionsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._toolsOptionsMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._dalbevikManualMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openManualLinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._viewPrintHookupCard = new System.Windows.Forms.ToolStripMenuItem();
            this._onlineTutorialsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._onlineHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._externalHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._trainingVideosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._helpMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.giveFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aboutApplicationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._exitRecordingButton = new System.Windows.Forms.ToolStripButton();
            this._connectionStatus = new Lorvitor.Dalbevik.Controls.ConnectionStatusToolMenu(true);
            this._connectionStatus2 = new Lorvitor.Dalbevik.Controls.ConnectionStatusToolMenu(false);
            this._importVideoCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this._importEventsCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this._importRecordingCommandMenuitem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._createTemplateFromSheetMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStrip = new BraneRix.UI.Forms.ToolStripEx();
            this._navigateButton = new Lorvitor.Dalbevik.NavigateButton();
            this._closeRecordingButton = new System.Windows.Forms.ToolStripButton();
            this._newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._undoButton = new System.Windows.Forms.ToolStripButton();
            this._inWindowLabel = new System.Windows.Forms.ToolStripLabel();
            this._timeStripCombo = new System.Windows.Forms.ToolStripComboBox();
            this._fitAllButton = new System.Windows.Forms.ToolStripButton();
            this._scaleAllSignalsButtonCommand = new System.Windows.Forms.ToolStripButton();
            this._arrangeSignalsButton = new System.Windows.Forms.ToolStripButton();
            this._layoutDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._autoArrangeButton = new System.Windows.Forms.ToolStripMenuItem();
            this._splitSheetRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._splitSheetTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toggleTopPaneButton = new System.Windows.Forms.ToolStripButton();
            this._toggleBottomPaneButton = new System.Windows.Forms.ToolStripButton();
            this._recordSignalsButton = new System.Windows.Forms.ToolStripButton();
            this._startImpedanceCheckButton = new System.Windows.Forms.ToolStripButton();
            this._muteOnlineSoundPlayerButton = new System.Windows.Forms.ToolStripButton();
            this._playButton = new System.Windows.Forms.ToolStripButton();
            this._playFastButton = new System.Windows.Forms.ToolStripButton();
            this._playHalfPageButton = new System.Windows.Forms.ToolStripButton();
            this._playWithSwipeButton = new System.Windows.Forms.ToolStripButton();
            this._singleClickScoringButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._titrationButton = new System.Windows.Forms.ToolStripDropDownButton();
            this._toggleSingleClickScoring = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripLabel();
            this._findNextButton = new System.Windows.Forms.ToolStripButton();
            this._findPreviousButton = new System.Windows.Forms.ToolStripButton();
            this._searchBarToolstripItem = new Lorvitor.Dalbevik.Controls.ToolStripSearchBox();
            this._addSheetToolbarItem = new System.Windows.Forms.ToolStripDropDownButton();
            this._workspaceLayoutDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this._redoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this._autoArrangeSignalsCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._autoSaveTimer = new System.Windows.Forms.Timer(this.components);
            this._newDeviceTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this._mainMenu.SuspendLayout();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStripContainer1.ContentPanel.Controls.Add(this._statusStrip);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // _statusStrip
            // 
            resources.ApplyResources(this._statusStrip, "_statusStrip");
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._deviceStatusLabel,
            this.deviceStatustoolStripSeparator,
            this._editTagsStatusItem,
            this._tagsStatusSeperator,
            this._recordingPeriodDropdownButton,
            this._wholeStudyStatusSepator,
            this._signalSpanStatusItem,
            this._signalStartStatusItem,
            this._dateStatusSeperator,
            this._signalStatusItem,
            this.toolStripSeparator16,
            this._statusLabel});
            this._statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // _deviceStatusLabel
            // 
            this._deviceStatusLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._deviceStatusLabel.ForeColor = System.Drawing.Color.Black;
            this._deviceStatusLabel.IsLink = true;
            this._deviceStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._deviceStatusLabel.Name = "_deviceStatusLabel";
            this._deviceStatusLabel.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            resources.ApplyResources(this._deviceStatusLabel, "_deviceStatusLabel");
            this._deviceStatusLabel.Click += new System.EventHandler(OnDeviceStatusLabel_Click);
            // 
            // deviceStatustoolStripSeparator
            // 
            this.deviceStatustoolStripSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.deviceStatustoolStripSeparator.Name = "deviceStatustoolStripSeparator";
            resources.ApplyResources(this.deviceStatustoolStripSeparator, "deviceStatustoolStripSeparator");
            // 
            // _editTagsStatusItem
            // 
            this._editTagsStatusItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this._editTagsStatusItem, "_editTagsStatusItem");
            this._editTagsStatusItem.IsLink = true;
            this._editTagsStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._editTagsStatusItem.Name = "_editTagsStatusItem";
            this._editTagsStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _tagsStatusSeperator
            // 
            this._tagsStatusSeperator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._tagsStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._tagsStatusSeperator.Name = "_tagsStatusSeperator";
            resources.ApplyResources(this._tagsStatusSeperator, "_tagsStatusSeperator");
            // 
            // _recordingPeriodDropdownButton
            // 
            this._recordingPeriodDropdownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._recordingPeriodDropdownButton.AutoToolTip = false;
            this._recordingPeriodDropdownButton.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._recordingPeriodDropdownButton, "_recordingPeriodDropdownButton");
            this._recordingPeriodDropdownButton.Margin = new System.Windows.Forms.Padding(0);
            this._recordingPeriodDropdownButton.Name = "_recordingPeriodDropdownButton";
            this._recordingPeriodDropdownButton.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._recordingPeriodDropdownButton.Workspace = null;
            // 
            // _wholeStudyStatusSepator
            // 
            this._wholeStudyStatusSepator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._wholeStudyStatusSepator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._wholeStudyStatusSepator.Name = "_wholeStudyStatusSepator";
            resources.ApplyResources(this._wholeStudyStatusSepator, "_wholeStudyStatusSepator");
            // 
            // _signalSpanStatusItem
            // 
            this._signalSpanStatusItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._signalSpanStatusItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._signalSpanStatusItem, "_signalSpanStatusItem");
            this._signalSpanStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalSpanStatusItem.Name = "_signalSpanStatusItem";
            this._signalSpanStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _signalStartStatusItem
            // 
            this._signalStartStatusItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._signalStartStatusItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._signalStartStatusItem, "_signalStartStatusItem");
            this._signalStartStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalStartStatusItem.Name = "_signalStartStatusItem";
            this._signalStartStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // _dateStatusSeperator
            // 
            this._dateStatusSeperator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._dateStatusSeperator.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._dateStatusSeperator.Name = "_dateStatusSeperator";
            resources.ApplyResources(this._dateStatusSeperator, "_dateStatusSeperator");
            // 
            // _signalStatusItem
            // 
            this._signalStatusItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._signalStatusItem.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._signalStatusItem, "_signalStatusItem");
            this._signalStatusItem.ForeColor = System.Drawing.Color.Black;
            this._signalStatusItem.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._signalStatusItem.Name = "_signalStatusItem";
            this._signalStatusItem.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // _statusLabel
            // 
            this._statusLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._statusLabel.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._statusLabel, "_statusLabel");
            this._statusLabel.Margin = new System.Windows.Forms.Padding(0);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Spring = true;
            // 
            // _panesLayoutButton
            // 
            this._panesLayoutButton.Name = "_panesLayoutButton";
            resources.ApplyResources(this._panesLayoutButton, "_panesLayoutButton");
            // 
            // workspaceLayoutSeperator
            // 
            this.workspaceLayoutSeperator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.workspaceLayoutSeperator.Name = "workspaceLayoutSeperator";
            resources.ApplyResources(this.workspaceLayoutSeperator, "workspaceLayoutSeperator");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // _editRecordingPropertiesButton
            // 
            this._editRecordingPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._editRecordingPropertiesButton.Name = "_editRecordingPropertiesButton";
            resources.ApplyResources(this._editRecordingPropertiesButton, "_editRecordingPropertiesButton");
            // 
            // _notesEditorButton
            // 
            this._notesEditorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._notesEditorButton.Name = "_notesEditorButton";
            resources.ApplyResources(this._notesEditorButton, "_notesEditorButton");
            // 
            // _attachementsButton
            // 
            this._attachementsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._attachementsButton.Name = "_attachementsButton";
            resources.ApplyResources(this._attachementsButton, "_attachementsButton");
            // 
            // _mainMenu
            // 
            this._mainMenu.ClickThrough = true;
            resources.ApplyResources(this._mainMenu, "_mainMenu");
            this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this._editMenu,
            this._viewMenu,
            this._reportsMenu,
            this.dataExchangeToolStripMenuItem,
            this._toolsMenu,
            this._helpMenu,
            this._exitRecordingButton,
            this._connectionStatus2,
            this._connectionStatus,
    });
            this._mainMenu.Name = "_mainMenu";
            // 
            // _fileMenu
            // 
            this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newWorkspaceCommand,
            this._openRecordingMenuCommand,
            this.FileMenuSeparator1,
            this._closeRecordingMenuItem,
            this._saveWorkspaceMenuItem,
            this.FileMenuSeparator2,
            this._newSheetMenu,
            this._closeMenuCommand,
            this._exportSheetCommand,
            this.FileMenuSeparator3,
            this._exportRecordingCommand,
            this._importMainMenuitem,
            this.createVirtualRecordingToolStripMenuItem,
            this._recordingPropertiesMenuItem,
            this._attachmentsMenuItem,
            this._printCommand,
            this._pageSetupCommand,
            this.FileMenuSeparator4,
            this._addToLibraryCommand,
            this._resetLibraryCommand,
            this._revertWorkspaceCommand,
            this.FileMenuSeparator5,
            this._exitCommand});
            this._fileMenu.Name = "_fileMenu";
            resources.ApplyResources(this._fileMenu, "_fileMenu");
            // 
            // _newWorkspaceCommand
            // 
            this._newWorkspaceCommand.Name = "_newWorkspaceCommand";
            resources.ApplyResources(this._newWorkspaceCommand, "_newWorkspaceCommand");
            // 
            // _openRecordingMenuCommand
            // 
            this._openRecordingMenuCommand.Name = "_openRecordingMenuCommand";
            resources.ApplyResources(this._openRecordingMenuCommand, "_openRecordingMenuCommand");
            // 
            // FileMenuSeparator1
            // 
            this.FileMenuSeparator1.Name = "FileMenuSeparator1";
            resources.ApplyResources(this.FileMenuSeparator1, "FileMenuSeparator1");
            // 
            // _closeRecordingMenuItem
            // 
            this._closeRecordingMenuItem.Name = "_closeRecordingMenuItem";
            resources.ApplyResources(this._closeRecordingMenuItem, "_closeRecordingMenuItem");
            // 
            // _saveWorkspaceMenuItem
            // 
            this._saveWorkspaceMenuItem.Name = "_saveWorkspaceMenuItem";
            resources.ApplyResources(this._saveWorkspaceMenuItem, "_saveWorkspaceMenuItem");
            // 
            // FileMenuSeparator2
            // 
            this.FileMenuSeparator2.Name = "FileMenuSeparator2";
            resources.ApplyResources(this.FileMenuSeparator2, "FileMenuSeparator2");
            // 
            // _newSheetMenu
            // 
            this._newSheetMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emptyToolStripMenuItem});
            this._newSheetMenu.Name = "_newSheetMenu";
            resources.ApplyResources(this._newSheetMenu, "_newSheetMenu");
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
            // FileMenuSeparator3
            // 
            this.FileMenuSeparator3.Name = "FileMenuSeparator3";
            resources.ApplyResources(this.FileMenuSeparator3, "FileMenuSeparator3");
            // 
            // _exportRecordingCommand
            // 
            this._exportRecordingCommand.Name = "_exportRecordingCommand";
            resources.ApplyResources(this._exportRecordingCommand, "_exportRecordingCommand");
            // 
            // _importMainMenuitem
            // 
            this._importMainMenuitem.Name = "_importMainMenuitem";
            resources.ApplyResources(this._importMainMenuitem, "_importMainMenuitem");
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
            // _attachmentsMenuItem
            // 
            this._attachmentsMenuItem.Name = "_attachmentsMenuItem";
            resources.ApplyResources(this._attachmentsMenuItem, "_attachmentsMenuItem");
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
            // FileMenuSeparator4
            // 
            this.FileMenuSeparator4.Name = "FileMenuSeparator4";
            resources.ApplyResources(this.FileMenuSeparator4, "FileMenuSeparator4");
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
            // FileMenuSeparator5
            // 
            this.FileMenuSeparator5.Name = "FileMenuSeparator5";
            resources.ApplyResources(this.FileMenuSeparator5, "FileMenuSeparator5");
            // 
            // _exitCommand
            // 
            this._exitCommand.Name = "_exitCommand";
            resources.ApplyResources(this._exitCommand, "_exitCommand");
            this._exitCommand.Click += new System.EventHandler(OnExit);
            // 
            // _editMenu
            // 
            this._editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._undoCommand,
            this._redoCommand,
            this._copyMenuCommand,
            this.EditMenuSeparator1,
            this._deleteCommand,
            this._removeSignalMenuItem,
            this.EditMenuSeparator2,
            this._findInSheet,
            this._findNextToolstripItem,
            this._findPreviousToolstripItem});
            this._editMenu.Name = "_editMenu";
            resources.ApplyResources(this._editMenu, "_editMenu");
            // 
            // _undoCommand
            // 
            this._undoCommand.Name = "_undoCommand";
            resources.ApplyResources(this._undoCommand, "_undoCommand");
            // 
            // _redoCommand
            // 
            this._redoCommand.Name = "_redoCommand";
            resources.ApplyResources(this._redoCommand, "_redoCommand");
            // 
            // _copyMenuCommand
            // 
            resources.ApplyResources(this._copyMenuCommand, "_copyMenuCommand");
            this._copyMenuCommand.Name = "_copyMenuCommand";
            // 
            // EditMenuSeparator1
            // 
            this.EditMenuSeparator1.Name = "EditMenuSeparator1";
            resources.ApplyResources(this.EditMenuSeparator1, "EditMenuSeparator1");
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
            // EditMenuSeparator2
            // 
            this.EditMenuSeparator2.Name = "EditMenuSeparator2";
            resources.ApplyResources(this.EditMenuSeparator2, "EditMenuSeparator2");
            // 
            // _findInSheet
            // 
            this._findInSheet.Name = "_findInSheet";
            resources.ApplyResources(this._findInSheet, "_findInSheet");
            // 
            // _findNextToolstripItem
            // 
            this._findNextToolstripItem.Name = "_findNextToolstripItem";
            resources.ApplyResources(this._findNextToolstripItem, "_findNextToolstripItem");
            // 
            // _findPreviousToolstripItem
            // 
            this._findPreviousToolstripItem.Name = "_findPreviousToolstripItem";
            resources.ApplyResources(this._findPreviousToolstripItem, "_findPreviousToolstripItem");
            // 
            // _viewMenu
            // 
            this._viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._scaleSignalsCommand,
            this._scaleSignalCommand,
            this._centerSignalsCommand,
            this._arrangeSignalsCommand,
            this.ViewMenuSeparator1,
            this._increasePenDeflationToolStripMenuItem,
            this._decreasePenDeflationToolStripMenuItem,
            this._moveSignalUpMenuItem,
            this._moveSignalDownMenuItem,
            this._gotoPreviousSignalMenuItem,
            this._gotoNextSignalMenuItem,
            this._fitAllScaleAllMenuItem,
            this.ViewMenuSeparator2,
            this.measureXYToolToolStripMenuItem,
            this.valueToolToolStripMenuItem,
            this.ViewMenuSeparator3});
            this._viewMenu.Name = "_viewMenu";
            resources.ApplyResources(this._viewMenu, "_viewMenu");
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
            // ViewMenuSeparator1
            // 
            this.ViewMenuSeparator1.Name = "ViewMenuSeparator1";
            resources.ApplyResources(this.ViewMenuSeparator1, "ViewMenuSeparator1");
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
            // _fitAllScaleAllMenuItem
            // 
            this._fitAllScaleAllMenuItem.Name = "_fitAllScaleAllMenuItem";
            resources.ApplyResources(this._fitAllScaleAllMenuItem, "_fitAllScaleAllMenuItem");
            // 
            // ViewMenuSeparator2
            // 
            this.ViewMenuSeparator2.Name = "ViewMenuSeparator2";
            resources.ApplyResources(this.ViewMenuSeparator2, "ViewMenuSeparator2");
            // 
            // measureXYToolToolStripMenuItem
            // 
            this.measureXYToolToolStripMenuItem.Name = "measureXYToolToolStripMenuItem";
            resources.ApplyResources(this.measureXYToolToolStripMenuItem, "measureXYToolToolStripMenuItem");
            // 
            // valueToolToolStripMenuItem
            // 
            this.valueToolToolStripMenuItem.Name = "valueToolToolStripMenuItem";
            resources.ApplyResources(this.valueToolToolStripMenuItem, "valueToolToolStripMenuItem");
            // 
            // ViewMenuSeparator3
            // 
            this.ViewMenuSeparator3.Name = "ViewMenuSeparator3";
            resources.ApplyResources(this.ViewMenuSeparator3, "ViewMenuSeparator3");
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
            // checkIncomingToolStripMenuItem
            // 
            this.checkIncomingToolStripMenuItem.Name = "checkIncomingToolStripMenuItem";
            resources.ApplyResources(this.checkIncomingToolStripMenuItem, "checkIncomingToolStripMenuItem");
            // 
            // publishRecordingToolStripMenuItem
            // 
            this.publishRecordingToolStripMenuItem.Name = "publishRecordingToolStripMenuItem";
            resources.ApplyResources(this.publishRecordingToolStripMenuItem, "publishRecordingToolStripMenuItem");
            // 
            // _toolsMenu
            // 
            this._toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ancorMenuStrip,
            this.ToolsMenuSeparator,
            this._toolsCloudOptionsMenuItemCommand,
            this._toolsOptionsMenuItemCommand});
            this._toolsMenu.Name = "_toolsMenu";
            resources.ApplyResources(this._toolsMenu, "_toolsMenu");
            // 
            // _ancorMenuStrip
            // 
            this._ancorMenuStrip.Name = "_ancorMenuStrip";
            resources.ApplyResources(this._ancorMenuStrip, "_ancorMenuStrip");
            // 
            // ToolsMenuSeparator
            // 
            this.ToolsMenuSeparator.Name = "ToolsMenuSeparator";
            resources.ApplyResources(this.ToolsMenuSeparator, "ToolsMenuSeparator");
            // 
            // _toolsCloudOptionsMenuItemCommand
            // 
            this._toolsCloudOptionsMenuItemCommand.Name = "_toolsCloudOptionsMenuItemCommand";
            resources.ApplyResources(this._toolsCloudOptionsMenuItemCommand, "_toolsCloudOptionsMenuItemCommand");
            // 
            // _toolsOptionsMenuItemCommand
            // 
            this._toolsOptionsMenuItemCommand.Name = "_toolsOptionsMenuItemCommand";
            resources.ApplyResources(this._toolsOptionsMenuItemCommand, "_toolsOptionsMenuItemCommand");
            // 
            // _helpMenu
            // 
            this._helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._dalbevikManualMenuItem,
            this._openManualLinkMenuItem,
            this._viewPrintHookupCard,
            this._onlineTutorialsMenuItem,
            this._onlineHelpMenuItem,
            this._externalHelpMenuItem,
            this._trainingVideosMenuItem,
            this._helpMenuSeparator1,
            this.giveFeedbackToolStripMenuItem,
            this._aboutApplicationMenuItem});
            this._helpMenu.Name = "_helpMenu";
            resources.ApplyResources(this._helpMenu, "_helpMenu");
            // 
            // _dalbevikManualMenuItem
            // 
            this._dalbevikManualMenuItem.Name = "_dalbevikManualMenuItem";
            resources.ApplyResources(this._dalbevikManualMenuItem, "_dalbevikManualMenuItem");
            // 
            // _openManualLinkMenuItem
            // 
            this._openManualLinkMenuItem.Name = "_openManualLinkMenuItem";
            resources.ApplyResources(this._openManualLinkMenuItem, "_openManualLinkMenuItem");
            // 
            // _viewPrintHookupCard
            // 
            this._viewPrintHookupCard.Name = "_viewPrintHookupCard";
            resources.ApplyResources(this._viewPrintHookupCard, "_viewPrintHookupCard");
            // 
            // _onlineTutorialsMenuItem
            // 
            this._onlineTutorialsMenuItem.Name = "_onlineTutorialsMenuItem";
            resources.ApplyResources(this._onlineTutorialsMenuItem, "_onlineTutorialsMenuItem");
            // 
            // _onlineHelpMenuItem
            // 
            this._onlineHelpMenuItem.Name = "_onlineHelpMenuItem";
            resources.ApplyResources(this._onlineHelpMenuItem, "_onlineHelpMenuItem");
            // 
            // _externalHelpMenuItem
            // 
            this._externalHelpMenuItem.Name = "_externalHelpMenuItem";
            resources.ApplyResources(this._externalHelpMenuItem, "_externalHelpMenuItem");
            // 
            // _trainingVideosMenuItem
            // 
            resources.ApplyResources(this._trainingVideosMenuItem, "_trainingVideosMenuItem");
            this._trainingVideosMenuItem.Name = "_trainingVideosMenuItem";
            // 
            // _helpMenuSeparator1
            // 
            this._helpMenuSeparator1.Name = "_helpMenuSeparator1";
            resources.ApplyResources(this._helpMenuSeparator1, "_helpMenuSeparator1");
            // 
            // giveFeedbackToolStripMenuItem
            // 
            this.giveFeedbackToolStripMenuItem.Name = "giveFeedbackToolStripMenuItem";
            resources.ApplyResources(this.giveFeedbackToolStripMenuItem, "giveFeedbackToolStripMenuItem");
            // 
            // _aboutApplicationMenuItem
            // 
            this._aboutApplicationMenuItem.Name = "_aboutApplicationMenuItem";
            resources.ApplyResources(this._aboutApplicationMenuItem, "_aboutApplicationMenuItem");
            this._aboutApplicationMenuItem.Click += new System.EventHandler(_aboutApplicationMenuItem_Click);
            // 
            // _exitRecordingButton
            // 
            this._exitRecordingButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this._exitRecordingButton, "_exitRecordingButton");
            this._exitRecordingButton.BackColor = System.Drawing.SystemColors.Control;
            this._exitRecordingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._exitRecordingButton.ForeColor = System.Drawing.Color.Gray;
            this._exitRecordingButton.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this._exitRecordingButton.Name = "_exitRecordingButton";
            // 
            // _connectionStatus2
            // 
            this._connectionStatus2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this._connectionStatus2, "_connectionStatus2");
            this._connectionStatus2.Name = "_connectionStatus2";
            // 
            // _connectionStatus
            // 
            this._connectionStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this._connectionStatus, "_connectionStatus");
            this._connectionStatus.Name = "_connectionStatus";
            // 
            // _importVideoCommandMenuitem
            // 
            this._importVideoCommandMenuitem.Name = "_importVideoCommandMenuitem";
            resources.ApplyResources(this._importVideoCommandMenuitem, "_importVideoCommandMenuitem");
            // 
            // _importEventsCommandMenuitem
            // 
            this._importEventsCommandMenuitem.Name = "_importEventsCommandMenuitem";
            resources.ApplyResources(this._importEventsCommandMenuitem, "_importEventsCommandMenuitem");
            // 
            // _importRecordingCommandMenuitem
            // 
            this._importRecordingCommandMenuitem.Name = "_importRecordingCommandMenuitem";
            resources.ApplyResources(this._importRecordingCommandMenuitem, "_importRecordingCommandMenuitem");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // _createTemplateFromSheetMenuCommand
            // 
            this._createTemplateFromSheetMenuCommand.Name = "_createTemplateFromSheetMenuCommand";
            resources.ApplyResources(this._createTemplateFromSheetMenuCommand, "_createTemplateFromSheetMenuCommand");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            resources.ApplyResources(this.stopToolStripMenuItem, "stopToolStripMenuItem");
            // 
            // _toolStrip
            // 
            resources.ApplyResources(this._toolStrip, "_toolStrip");
            this._toolStrip.ClickThrough = true;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._navigateButton,
            this._closeRecordingButton,
            this._newToolStripButton,
            this._openToolStripButton,
            this._editRecordingPropertiesButton,
            this._notesEditorButton,
            this._attachementsButton,
            this._undoButton,
            this._inWindowLabel,
            this._timeStripCombo,
            this._fitAllButton,
            this._scaleAllSignalsButtonCommand,
            this._arrangeSignalsButton,
            this._layoutDropDownButton,
            this._toggleTopPaneButton,
            this._toggleBottomPaneButton,
            this._recordSignalsButton,
            this._startImpedanceCheckButton,
            this._muteOnlineSoundPlayerButton,
            this._playButton,
            this._playFastButton,
            this._playHalfPageButton,
            this._playWithSwipeButton,
            this._singleClickScoringButton,
            this._titrationButton,
            this._toggleSingleClickScoring,
            this.helpToolStripButton,
            this._findNextButton,
            this._findPreviousButton,
            this._searchBarToolstripItem});
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.Stretch = true;
            // 
            // _navigateButton
            // 
            resources.ApplyResources(this._navigateButton, "_navigateButton");
            this._navigateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._navigateButton.Name = "_navigateButton";
            // 
            // _closeRecordingButton
            // 
            this._closeRecordingButton.Name = "_closeRecordingButton";
            resources.ApplyResources(this._closeRecordingButton, "_closeRecordingButton");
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
            // _undoButton
            // 
            this._undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._undoButton, "_undoButton");
            this._undoButton.Name = "_undoButton";
            // 
            // _inWindowLabel
            // 
            this._inWindowLabel.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this._inWindowLabel.Name = "_inWindowLabel";
            resources.ApplyResources(this._inWindowLabel, "_inWindowLabel");
            // 
            // _timeStripCombo
            // 
            this._timeStripCombo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._timeStripCombo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._timeStripCombo, "_timeStripCombo");
            this._timeStripCombo.DropDownWidth = 50;
            this._timeStripCombo.Name = "_timeStripCombo";
            // 
            // _fitAllButton
            // 
            resources.ApplyResources(this._fitAllButton, "_fitAllButton");
            this._fitAllButton.Name = "_fitAllButton";
            // 
            // _scaleAllSignalsButtonCommand
            // 
            resources.ApplyResources(this._scaleAllSignalsButtonCommand, "_scaleAllSignalsButtonCommand");
            this._scaleAllSignalsButtonCommand.Name = "_scaleAllSignalsButtonCommand";
            // 
            // _arrangeSignalsButton
            // 
            resources.ApplyResources(this._arrangeSignalsButton, "_arrangeSignalsButton");
            this._arrangeSignalsButton.Name = "_arrangeSignalsButton";
            // 
            // _layoutDropDownButton
            // 
            this._layoutDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._autoArrangeButton,
            this._panesLayoutButton,
            this._splitSheetRightMenuItem,
            this._splitSheetTopMenuItem});
            this._layoutDropDownButton.Name = "_layoutDropDownButton";
            resources.ApplyResources(this._layoutDropDownButton, "_layoutDropDownButton");
            // 
            // _autoArrangeButton
            // 
            resources.ApplyResources(this._autoArrangeButton, "_autoArrangeButton");
            this._autoArrangeButton.Name = "_autoArrangeButton";
            // 
            // _splitSheetRightMenuItem
            // 
            this._splitSheetRightMenuItem.Name = "_splitSheetRightMenuItem";
            resources.ApplyResources(this._splitSheetRightMenuItem, "_splitSheetRightMenuItem");
            // 
            // _splitSheetTopMenuItem
            // 
            this._splitSheetTopMenuItem.Name = "_splitSheetTopMenuItem";
            resources.ApplyResources(this._splitSheetTopMenuItem, "_splitSheetTopMenuItem");
            // 
            // _toggleTopPaneButton
            // 
            this._toggleTopPaneButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toggleTopPaneButton.Name = "_toggleTopPaneButton";
            resources.ApplyResources(this._toggleTopPaneButton, "_toggleTopPaneButton");
            // 
            // _toggleBottomPaneButton
            // 
            this._toggleBottomPaneButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toggleBottomPaneButton.Name = "_toggleBottomPaneButton";
            resources.ApplyResources(this._toggleBottomPaneButton, "_toggleBottomPaneButton");
            // 
            // _recordSignalsButton
            // 
            this._recordSignalsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._recordSignalsButton.Name = "_recordSignalsButton";
            resources.ApplyResources(this._recordSignalsButton, "_recordSignalsButton");
            // 
            // _startImpedanceCheckButton
            // 
            this._startImpedanceCheckButton.Name = "_startImpedanceCheckButton";
            resources.ApplyResources(this._startImpedanceCheckButton, "_startImpedanceCheckButton");
            // 
            // _muteOnlineSoundPlayerButton
            // 
            this._muteOnlineSoundPlayerButton.Name = "_muteOnlineSoundPlayerButton";
            resources.ApplyResources(this._muteOnlineSoundPlayerButton, "_muteOnlineSoundPlayerButton");
            // 
            // _playButton
            // 
            this._playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._playButton, "_playButton");
            this._playButton.Name = "_playButton";
            // 
            // _playFastButton
            // 
            this._playFastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._playFastButton, "_playFastButton");
            this._playFastButton.Name = "_playFastButton";
            // 
            // _playHalfPageButton
            // 
            this._playHalfPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._playHalfPageButton.Name = "_playHalfPageButton";
            resources.ApplyResources(this._playHalfPageButton, "_playHalfPageButton");
            // 
            // _playWithSwipeButton
            // 
            this._playWithSwipeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._playWithSwipeButton.Name = "_playWithSwipeButton";
            resources.ApplyResources(this._playWithSwipeButton, "_playWithSwipeButton");
            // 
            // _singleClickScoringButton
            // 
            this._singleClickScoringButton.Name = "_singleClickScoringButton";
            resources.ApplyResources(this._singleClickScoringButton, "_singleClickScoringButton");
            // 
            // _titrationButton
            // 
            resources.ApplyResources(this._titrationButton, "_titrationButton");
            this._titrationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._titrationButton.Name = "_titrationButton";
            this._titrationButton.ShowDropDownArrow = true;
            // 
            // _toggleSingleClickScoring
            // 
            this._toggleSingleClickScoring.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._toggleSingleClickScoring.Name = "_toggleSingleClickScoring";
            resources.ApplyResources(this._toggleSingleClickScoring, "_toggleSingleClickScoring");
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.helpToolStripButton, "helpToolStripButton");
            this.helpToolStripButton.Name = "helpToolStripButton";
            // 
            // _findNextButton
            // 
            this._findNextButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._findNextButton, "_findNextButton");
            this._findNextButton.Name = "_findNextButton";
            this._findNextButton.Text = Resources.Strings.FindNext;
            // 
            // _findPreviousButton
            // 
            this._findPreviousButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._findPreviousButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this._findPreviousButton, "_findPreviousButton");
            this._findPreviousButton.Name = "_findPreviousButton";
            this._findPreviousButton.Text = Resources.Strings.FindPrevious;
            // 
            // _searchBarToolstripItem
            // 
            this._searchBarToolstripItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._searchBarToolstripItem.BackColor = System.Drawing.Color.Transparent;
            this._searchBarToolstripItem.Name = "SearchBox";
            resources.ApplyResources(this._searchBarToolstripItem, "_searchBarToolstripItem");
            // 
            // _addSheetToolbarItem
            // 
            resources.ApplyResources(this._addSheetToolbarItem, "_addSheetToolbarItem");
            this._addSheetToolbarItem.Name = "_addSheetToolbarItem";
            // 
            // _workspaceLayoutDropDownButton
            // 
            this._workspaceLayoutDropDownButton.Name = "_workspaceLayoutDropDownButton";
            resources.ApplyResources(this._workspaceLayoutDropDownButton, "_workspaceLayoutDropDownButton");
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // _redoButton
            // 
            this._redoButton.Name = "_redoButton";
            resources.ApplyResources(this._redoButton, "_redoButton");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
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
            // _autoSaveTimer
            // 
            this._autoSaveTimer.Enabled = true;
            this._autoSaveTimer.Interval = 600000;
            this._autoSaveTimer.Tick += new System.EventHandler(OnAutoSaveWorkpad);
            // 
            // _newDeviceTimer
            // 
            this._newDeviceTimer.Interval = 2000;
            this._newDeviceTimer.Tick += new System.EventHandler(_newDeviceTimer_Tick);
            // 
            // WorkspaceWindow
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.MainMenuStrip = this._mainMenu;
            this.Name = "WorkspaceWindow";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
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
        #endregion
    }
}
