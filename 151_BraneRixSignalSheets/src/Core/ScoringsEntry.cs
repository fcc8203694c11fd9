/*
 * Adds a set of scoring, marker, sleep-staging and calibration commands to the drop-down of the
 * menu service's SingleClickScoringButton, and hands their clicks to a ScoringsUIController or to
 * the workspace's active signal sheet. The constructor builds the items and subscribes to
 * workspace events. It initializes the model and controller either at once or when ConnectToUI
 * fires. Each time the drop-down opens, UpdateMenuItems recomputes the enabled and checked states,
 * and one temporary entry per scoring group name is inserted at the top. Closing the drop-down
 * removes those entries again. Unregister ends the object's life: it detaches handlers, removes
 * and disposes the items, and nulls the shared references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.UI.Forms;
using BraneRix.UI.Rendering;
using ToolTip=System.Windows.Forms.ToolTip;
using Mode = Lorvitor.ComponentModel.Mode.CloudMode;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Owns the menu items it creates and a ScoringGroupSelection. It takes the workspace and menu
    /// service from its caller.
    /// </summary>
    class ScoringsEntry
    {
        private ToolStripMenuItem _saveScoringMenuItem;
        private ToolStripMenuItem _saveScoringAsMenuItem;
        private ToolStripMenuItem _newScoringMenuItem;
        private ToolStripMenuItem _clearScoringMenuItem;
        private ToolStripMenuItem _deleteSelectedScoringMenuItem;
        private ToolStripMenuItem _addNoteMarkerMenuItem;
        private ToolStripMenuItem _addPeriodsMenuItem;
        private ToolStripMenuItem _singleClickScoringMenuItem;
        private ToolStripMenuItem _startSleepStagingMenuItem;
        private ToolStripMenuItem _stopSleepStagingMenuItem;
        private ToolStripMenuItem _bioCalibrationMenuItem;
        private ToolStripMenuItem _startSensorCalibrationMenuItem;
        private ToolStripSeparator _calibrationSeparator;
        private ToolStripSeparator _separator;
        /// <summary>
        /// The two view separators are readonly and are never set to null in Unregister, unlike the
        /// other separators.
        /// </summary>
        private readonly ToolStripSeparator _viewOthersSeparator;
        private readonly ToolStripSeparator _viewSleepStagingSeparator;
        /// <summary>
        /// Receives every scoring command (clear, save, save as, delete, activate group, autosave).
        /// It is set to null by Unregister.
        /// </summary>
        private ScoringsUIController _controller;
        private ScoringsModel _model;
        private ScoringsControl _control;
        private IMenuService _menuService;
        /// <summary>
        /// Supplies the scoring group names used for the button text and for the temporary
        /// per-group drop-down entries.
        /// </summary>
        private readonly ScoringGroupSelection _scoringSelection;
        /// <summary>
        /// Non-null only while the bio calibration form is open. It goes back to null when the form
        /// raises FormClosed.
        /// </summary>
        private BioCalibrationForm _bioCalForm;

        /// <summary>
        /// True for every configured mode except LocalMode. New, save, save-as and delete scoring
        /// are disabled in that case.
        /// </summary>
        private static bool InCloudMode =>
            Constants.Settings.CloudMode != Mode.LocalMode;

        public ScoringsEntry(IWorkspace workspace, IMenuService menuService)
        {
            // Created before the load check because InitializeScoringGroupSelection, which may run
            // on the next lines, initializes it.
            _scoringSelection = new ScoringGroupSelection();

            Workspace = workspace;
            // A loaded workspace is handled now. Otherwise initialization waits for
            // LoadingFinished, whose handler unsubscribes itself.
            if (Workspace.IsLoaded)
                InitializeScoringGroupSelection();
            else
                Workspace.LoadingFinished += OnWorkspaceLoadingFinished;
            // Each refresh of the selection recomputes the button's caption from the active
            // group's name.
            _scoringSelection.Refreshed += OnScoringGroupSelectionRefreshed;

            // Closing the workspace triggers the controller's autosave.
            Workspace.Closing += OnWorkspaceClosing;

            _controller = new ScoringsUIController();
            _model = new ScoringsModel();
            // The ConnectToUI hook is only attached when the workspace is not yet loaded; an
            // already loaded workspace initializes the model and controller now.
            if (!Workspace.IsLoaded)
                Workspace.ConnectToUI += OnAutoLoadAndInitializeControl;
            else
                OnAutoLoadAndInitializeControl(this, EventArgs.Empty);
            // The menu service is stored only after the model and controller setup above, which
            // does not use it.
            _menuService = menuService;

            _saveScoringMenuItem = new ToolStripMenuItem();
            _saveScoringAsMenuItem = new ToolStripMenuItem();
            _newScoringMenuItem = new ToolStripMenuItem();
            _clearScoringMenuItem = new ToolStripMenuItem();
            _deleteSelectedScoringMenuItem = new ToolStripMenuItem();
            _separator = new ToolStripSeparator();

            _addNoteMarkerMenuItem = new ToolStripMenuItem();
            _addPeriodsMenuItem = new ToolStripMenuItem();
            // ShortcutKeyDisplayString only sets the key text shown beside the item; no key is
            // bound to it in this class.
            _singleClickScoringMenuItem = new ToolStripMenuItem {ShortcutKeyDisplayString = "F3"};
            _startSleepStagingMenuItem = new ToolStripMenuItem();
            _stopSleepStagingMenuItem = new ToolStripMenuItem();
            _bioCalibrationMenuItem = new ToolStripMenuItem();
            _startSensorCalibrationMenuItem = new ToolStripMenuItem();
            _calibrationSeparator = new ToolStripSeparator();
            _viewOthersSeparator = new ToolStripSeparator();
            _viewSleepStagingSeparator = new ToolStripSeparator();

            // This button's drop-down hosts every item built here. Its opening and closing drive
            // the state refresh and the temporary group entries.
            var secondaryCanvasToolButton = menuService.SingleClickScoringButton;
            secondaryCanvasToolButton.DropDownOpening += OnDataMenuOpening;
            secondaryCanvasToolButton.DropDownClosed += OnDataMenuClosing;

            _saveScoringMenuItem.Image = Images.Save_Blue;
            _saveScoringMenuItem.Text = Strings.SaveScoringMenuHeading;
            _saveScoringAsMenuItem.Text = Strings.SaveAsMenuHeading;

            _newScoringMenuItem.Text = Strings.NewScoringMenuHeading;
            _clearScoringMenuItem.Text = Strings.ClearScoringMenuHeading;

            _deleteSelectedScoringMenuItem.Text = Strings.DeleteActiveScoring;
            _addNoteMarkerMenuItem.Image = Images.Sticky_Note_Pencil;
            _addNoteMarkerMenuItem.Text = Strings.AddTechNote;
            _addNoteMarkerMenuItem.ShortcutKeyDisplayString = "F2";
            _addPeriodsMenuItem.Text = Strings.AddEventPeriod;
            // A placeholder child so the item shows as a submenu. OnAddPeriodsDropDownOpening
            // clears it and fills in the real period entries on each opening.
            _addPeriodsMenuItem.DropDownItems.Add("xx");

            _singleClickScoringMenuItem.Text = Strings.SingleClickScoring; 
            _singleClickScoringMenuItem.Image = Images.UserClick;

            _startSleepStagingMenuItem.Text = Strings.StartSleepStaging;
            _stopSleepStagingMenuItem.Text = Strings.StopSleepStaging;

            _bioCalibrationMenuItem.Text = Strings.BioCalibration;

            _startSensorCalibrationMenuItem.Text = Strings.StartCalibration;

            // These are only the initial states. UpdateMenuItems sets them again every time the
            // drop-down opens.
            _newScoringMenuItem.Enabled = !InCloudMode;
            _saveScoringMenuItem.Enabled = !InCloudMode;
            _saveScoringAsMenuItem.Enabled = !InCloudMode;
            _deleteSelectedScoringMenuItem.Enabled = !InCloudMode;

            _saveScoringMenuItem.Click += OnSaveScoring;
            _saveScoringAsMenuItem.Click += OnSaveScoringAs;
            // New and Clear share one handler, so both end in _controller.Clear().
            _newScoringMenuItem.Click += OnClearScoring;
            _clearScoringMenuItem.Click += OnClearScoring;
            _deleteSelectedScoringMenuItem.Click += OnDeleteActiveScoring;
            _addNoteMarkerMenuItem.Click += OnAddNoteMarkerClick;
            _addPeriodsMenuItem.DropDownOpening += OnAddPeriodsDropDownOpening;
            _singleClickScoringMenuItem.Click += OnSingleClickScoringMenuItemClick;
            _startSleepStagingMenuItem.Click += OnStartSleepStagingMenuItemClick;
            _stopSleepStagingMenuItem.Click += OnStopSleepStagingMenuItemClick;
            _bioCalibrationMenuItem.Click += OnBioCalibrationClick;
            _startSensorCalibrationMenuItem.Click += OnStartSensorCalibrationMenuItemClick;

            // Lets the sensor calibration item lose its check mark when the recording leaves the
            // Online status.
            Workspace.RecordingStatusChanged += OnRecordingStatusChanged;

            // Fixed order of the permanent items. Per-group entries are later inserted at index 0,
            // above all of these.
            secondaryCanvasToolButton.DropDownItems.AddRange(new ToolStripItem[] 
                                                      {
                                                      _newScoringMenuItem, _saveScoringMenuItem , _saveScoringAsMenuItem , _clearScoringMenuItem , 
                                                          _deleteSelectedScoringMenuItem , _viewOthersSeparator ,
                                                          _startSleepStagingMenuItem , _stopSleepStagingMenuItem , _singleClickScoringMenuItem , _viewSleepStagingSeparator, _addPeriodsMenuItem, 
                                                          _addNoteMarkerMenuItem , _separator , _startSensorCalibrationMenuItem , 
                                                      _calibrationSeparator , _bioCalibrationMenuItem
                                                      });
        }

        /// <summary>
        /// Does nothing until the workspace is loaded. AnalysisEnded is subscribed only if an
        /// analysis object exists at this moment; one created later is not hooked here.
        /// </summary>
        private void InitializeScoringGroupSelection()
        {
            if (!Workspace.IsLoaded)
                return;
            _scoringSelection.Initialize(Workspace.Recording, true);
            if (Workspace.Analysis == null)
                return;
            Workspace.Analysis.AnalysisEnded += OnAnalysisEnding;
        }

        /// <summary>
        /// Toggles on the item's Checked flag, which is the only record of whether calibration was
        /// started. The flag flips even when Start/StopSensorCalibration found no single device and
        /// did nothing.
        /// </summary>
        private void OnStartSensorCalibrationMenuItemClick(object sender, EventArgs e)
        {
            if (!_startSensorCalibrationMenuItem.Checked)
            {
                StartSensorCalibration(Workspace);
                _startSensorCalibrationMenuItem.Checked = true;
            }
            else
            {
                StopSensorCalibration(Workspace);
                _startSensorCalibrationMenuItem.Checked = false;
            }
        }

        /// <summary>
        /// Any status other than Online clears the check mark. Event args of another type are
        /// ignored.
        /// </summary>
        private void OnRecordingStatusChanged(object sender, EventArgs e)
        {
            var onlineStatusChangeEventArgs = e as OnlineStatusChangeEventArgs;
            if (onlineStatusChangeEventArgs != null && (onlineStatusChangeEventArgs != null &&
                                                        onlineStatusChangeEventArgs.Status != OnlineStatus.Online))
                _startSensorCalibrationMenuItem.Checked = false;
        }

        /// <summary>
        /// Needs an IDeviceUIHandler service and a current device that is an IRootDevice. It starts
        /// calibration only when exactly one ICalibrationDevice is found; with zero or several it
        /// returns silently.
        /// </summary>
        private void StartSensorCalibration(IWorkspace workspace)
        {
            var service = workspace.GetService(typeof (IDeviceUIHandler)) as IDeviceUIHandler;
            if (service == null)
                return;
            if (!(workspace.CurrentDevice is IRootDevice current))
                return;
            var allDevices = current.GetAllDevices<ICalibrationDevice>();
            if (allDevices.Count == 1)
                service.StartCalibration(workspace, allDevices[0] as IDevice);
        }

        /// <summary>
        /// Mirror of StartSensorCalibration with the same preconditions and the same
        /// exactly-one-device rule.
        /// </summary>
        private void StopSensorCalibration(IWorkspace workspace)
        {
            var service = workspace.GetService(typeof (IDeviceUIHandler)) as IDeviceUIHandler;
            if (service == null)
                return;
            if (!(workspace.CurrentDevice is IRootDevice current))
                return;
            var allDevices = current.GetAllDevices<ICalibrationDevice>();
            if (allDevices.Count == 1)
                service.StopCalibration(workspace, allDevices[0] as IDevice);
        }

        /// <summary>
        /// Keeps at most one modeless bio calibration form. A second click brings the existing one
        /// to the front instead of opening another. The workspace's IWin32Window service is passed
        /// to Show as the owner.
        /// </summary>
        private void OnBioCalibrationClick(object sender, EventArgs e)
        {
            var service = Workspace.GetService(typeof (IWin32Window)) as IWin32Window;
            if (_bioCalForm == null)
            {
                var bioCalibrationForm = new BioCalibrationForm(Workspace) {StartPosition = FormStartPosition.CenterParent};
                _bioCalForm = bioCalibrationForm;
                _bioCalForm.Show(service);
                _bioCalForm.FormClosed += _bioCalForm_FormClosed;
            }
            else
                _bioCalForm.BringToFront();
        }

        /// <summary>
        /// Detaches itself and clears the field so the next click creates a fresh form.
        /// </summary>
        private void _bioCalForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _bioCalForm.FormClosed -= _bioCalForm_FormClosed;
            _bioCalForm = null;
        }

        /// <summary>
        /// Sleep staging is ended by resetting the canvas's scoring caret to ScoringCaret.Empty.
        /// The cast requires the active sheet's canvas to be a SignalCanvas.
        /// </summary>
        private void OnStopSleepStagingMenuItemClick(object sender, EventArgs e)
        {
            if (Workspace.ActiveSignalSheet == null)
                return;
            ((SignalCanvas) Workspace.ActiveSignalSheet.SignalCanvas).ScoringCaret = ScoringCaret.Empty;
        }

        /// <summary>
        /// Starts staging by selecting the epoch under a point at the horizontal middle of the
        /// scoring view, 10 pixels down. For a view 800 wide that is (400, 10).
        /// </summary>
        private void OnStartSleepStagingMenuItemClick(object sender, EventArgs e)
        {
            if (Workspace.ActiveSignalSheet == null)
                return;
            var signalCanvas = (SignalCanvas) Workspace.ActiveSignalSheet.SignalCanvas;
            signalCanvas.ScoringView.SelectEpoch(new System.Drawing.Point(signalCanvas.ScoringView.Width/2, 10), false);
        }
        
        /// <summary>
        /// Rebuilds the submenu on every opening. For each dynamic period group it adds two
        /// entries, first the group's FromInfo label and then its ToInfo label, each tagged with
        /// its PeriodMarkerInfo. When the mode is exactly Cloud, groups whose marker type text
        /// contains "-analysis" are left out.
        /// </summary>
        private void OnAddPeriodsDropDownOpening(object sender, EventArgs e)
        {
            _addPeriodsMenuItem.DropDownItems.Clear();
            foreach (var group in Workspace.Periods.DynamicPeriods.Groups)
            {
                if (Constants.Settings.CloudMode != Mode.Cloud ||
                    !group.FromInfo.MarkerType.ToString().Contains("-analysis"))
                {
                    var toolStripMenuItem = new ToolStripMenuItem(group.FromInfo.Label) {Tag = group.FromInfo};
                    toolStripMenuItem.Click += OnAddMarkerPeriod;
                    _addPeriodsMenuItem.DropDownItems.Add(toolStripMenuItem);
                    var fromMenuItem = new ToolStripMenuItem(group.ToInfo.Label) {Tag = group.ToInfo};
                    fromMenuItem.Click += OnAddMarkerPeriod;
                    _addPeriodsMenuItem.DropDownItems.Add(fromMenuItem);
                }
            }
        }
        
        /// <summary>
        /// Places a marker of the tagged type at the active sheet's TimeAxis.Low plus TimeMarker.
        /// For example, Low 120 and TimeMarker 30 give position 150 in the axis's units. It then
        /// schedules one canvas refresh on the next idle; while one is pending, further clicks add
        /// markers but no extra subscriptions.
        /// </summary>
        private void OnAddMarkerPeriod(object sender, EventArgs e)
        {
            if (Workspace.ActiveSignalSheet == null)
                return;
            var tag = ((ToolStripMenuItem) sender).Tag as PeriodMarkerInfo;
            Workspace.Periods.AddPeriodMarker(tag.MarkerType, Workspace.ActiveSignalSheet.TimeAxis.Low + Workspace.ActiveSignalSheet.TimeAxis.TimeMarker);
            if (_idlePending)
                return;
            _idlePending = true;
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// True from the moment a refresh is scheduled on Application.Idle until that refresh runs.
        /// </summary>
        private bool _idlePending;
        /// <summary>
        /// Clears the flag and unsubscribes before refreshing, so the handler runs once per
        /// scheduled refresh and a later marker can schedule another.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            _idlePending = false;
            Application.Idle -= Application_Idle;
            ((SignalCanvas) Workspace.ActiveSignalSheet.SignalCanvas).Container.Refresh();
        }

        /// <summary>
        /// Flips the active sheet's flag. The menu check mark follows it the next time
        /// UpdateMenuItems runs.
        /// </summary>
        private void OnSingleClickScoringMenuItemClick(object sender, EventArgs e)
        {
            Workspace.ActiveSignalSheet.SingleClickScoring = !Workspace.ActiveSignalSheet.SingleClickScoring;
        }

        /// <summary>
        /// Looks up the technician note event type and, if one exists, asks the active sheet's
        /// canvas to score it.
        /// </summary>
        private void OnAddNoteMarkerClick(object sender, EventArgs e)
        {
            IEventType type = Workspace.Application.Events.Types[FullTypes.Technician.Note];
            if (type != null)
                Workspace.ActiveSignalSheet.SignalCanvas.ScoreType(type);
        }

        /// <summary>
        /// One-shot handler: it unsubscribes first, then performs the initialization that was
        /// deferred in the constructor.
        /// </summary>
        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            Workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            InitializeScoringGroupSelection();
        }

        /// <summary>
        /// Finds the name matching the active group and shows it as the button caption. An empty
        /// name is compared as Strings.Untitled, but the raw name is what gets displayed. Names
        /// longer than 14 characters are shortened with LimitOnWordBoundary to about 18. With no
        /// match, the caption is Strings.UntitledScoring with any leading and trailing '&lt;' and
        /// '&gt;' removed.
        /// </summary>
        private void OnScoringGroupSelectionRefreshed(object sender, EventArgs e)
        {
            foreach (var name in _scoringSelection.Names)
            {
                var shownName = name;
                if (string.IsNullOrEmpty(shownName))
                    shownName = Strings.Untitled;
                if (!(shownName != Workspace.Recording.Scorings.Active.Group.Name))
                {
                    var text = name;
                    if (name.Length > 14)
                        text = LimitOnWordBoundary(text, 18);
                    _menuService.SingleClickScoringButton.Text = text;
                    return;
                }
            }
            _menuService.SingleClickScoringButton.Text = Strings.UntitledScoring.Trim('<', '>');
        }

        /// <summary>
        /// Splits on single spaces and appends " word" while the current length plus the word's
        /// length stays within count; the first word that would exceed it appends "..." and stops.
        /// Example with 18: "Night scoring by technician" becomes " Night scoring by..." (lengths
        /// 6, 14, 17, then 17+10 &gt; 18). The result starts with a space, and the added space and
        /// "..." can carry it past count.
        /// </summary>
        public string LimitOnWordBoundary(string str, int count)
        {
            var words = str.Split(' ');
            var stringBuilder = new StringBuilder();
            foreach (var word in words)
            {
                if (stringBuilder.Length + word.Length > count)
                {
                    stringBuilder.Append("...");
                    break;
                }

                stringBuilder.Append(' ');
                stringBuilder.Append(word);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// One-shot: it detaches from ConnectToUI, then initializes the model before the
        /// controller, and the control only if CreateControl has already made one.
        /// </summary>
        private void OnAutoLoadAndInitializeControl(object sender, EventArgs e)
        {
            Workspace.ConnectToUI -= OnAutoLoadAndInitializeControl;
            _model.Initialize(Workspace.Recording);
            _controller.Initialize(Workspace.Recording, Workspace.ScoringWriter);
            _control?.Initialize(Workspace.Recording, _controller, _model);
        }

        /// <summary>
        /// Set once in the constructor and set to null by Unregister.
        /// </summary>
        public IWorkspace Workspace { get; private set; }

        /// <summary>
        /// Detaches the listed subscriptions, removes the items from the button's drop-down,
        /// disposes them and nulls the references. Afterwards Workspace, the controller, model,
        /// control and menu service are null, so members that dereference them cannot be used after
        /// this call.
        /// </summary>
        public void Unregister()
        {
            _scoringSelection.Refreshed -= OnScoringGroupSelectionRefreshed;
            _scoringSelection.Close();
            // Mirrors the conditional subscription in InitializeScoringGroupSelection.
            if (Workspace.Analysis != null)
                Workspace.Analysis.AnalysisEnded -= OnAnalysisEnding;
            Workspace.Closing -= OnWorkspaceClosing;
            var secondaryCanvasToolButton = _menuService.SingleClickScoringButton;
            secondaryCanvasToolButton.DropDownOpening -= OnDataMenuOpening;
            secondaryCanvasToolButton.DropDownClosed -= OnDataMenuClosing;
            _saveScoringMenuItem.Click -= OnSaveScoring;
            _saveScoringAsMenuItem.Click -= OnSaveScoringAs;
            _newScoringMenuItem.Click -= OnClearScoring;
            _clearScoringMenuItem.Click -= OnClearScoring;
            _deleteSelectedScoringMenuItem.Click -= OnDeleteActiveScoring;
            _startSensorCalibrationMenuItem.Click -= OnStartSensorCalibrationMenuItemClick;
            Workspace.RecordingStatusChanged -= OnRecordingStatusChanged;
            secondaryCanvasToolButton.DropDownItems.Remove(_newScoringMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_saveScoringMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_saveScoringAsMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_clearScoringMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_deleteSelectedScoringMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_viewOthersSeparator);
            secondaryCanvasToolButton.DropDownItems.Remove(_viewSleepStagingSeparator);
            secondaryCanvasToolButton.DropDownItems.Remove(_addNoteMarkerMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_addPeriodsMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_separator);
            secondaryCanvasToolButton.DropDownItems.Remove(_singleClickScoringMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_startSleepStagingMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_stopSleepStagingMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_bioCalibrationMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_startSensorCalibrationMenuItem);
            secondaryCanvasToolButton.DropDownItems.Remove(_calibrationSeparator);
            _newScoringMenuItem.Dispose();
            _saveScoringMenuItem.Dispose();
            _saveScoringAsMenuItem.Dispose();
            _clearScoringMenuItem.Dispose();
            _deleteSelectedScoringMenuItem.Dispose();
            _viewOthersSeparator.Dispose();
            _viewSleepStagingSeparator.Dispose();
            _addNoteMarkerMenuItem.Dispose();
            _addPeriodsMenuItem.Dispose();
            _separator.Dispose();
            _singleClickScoringMenuItem.Dispose();
            _startSleepStagingMenuItem.Dispose();
            _stopSleepStagingMenuItem.Dispose();
            _bioCalibrationMenuItem.Dispose();
            _startSensorCalibrationMenuItem.Dispose();
            _calibrationSeparator.Dispose();
            _newScoringMenuItem = null;
            _saveScoringMenuItem = null;
            _saveScoringAsMenuItem = null;
            _clearScoringMenuItem = null;
            _deleteSelectedScoringMenuItem = null;
            _addNoteMarkerMenuItem = null;
            _addPeriodsMenuItem = null;
            _singleClickScoringMenuItem = null;
            _separator = null;
            _stopSleepStagingMenuItem = null;
            _startSleepStagingMenuItem = null;
            _bioCalibrationMenuItem = null;
            _startSensorCalibrationMenuItem = null;
            _calibrationSeparator = null;
            Workspace = null;
            _controller = null;
            _model = null;
            _control = null;
            _menuService = null;
        }

        /// <summary>
        /// When an analysis ends, refreshes the items' enabled states, which depend on
        /// AnalysisRunning, and the button caption.
        /// </summary>
        private void OnAnalysisEnding(object sender, AnalysisEventArgs e)
        {
            UpdateMenuItems();
            OnScoringGroupSelectionRefreshed(sender, e);
        }

        /// <summary>
        /// Saving happens on workspace closing; AutoSave tolerates a controller already nulled by
        /// Unregister.
        /// </summary>
        private void OnWorkspaceClosing(object sender, WorkspaceArgs e)
        {
            AutoSave();
        }

        private void AutoSave()
        {
            _controller?.AutoSave();
        }

        /// <summary>
        /// Holds the entries inserted for the current opening of the drop-down, so
        /// OnDataMenuClosing can remove exactly those.
        /// </summary>
        private readonly List<ToolStripItem> _tmpItems = new List<ToolStripItem>();

        /// <summary>
        /// Inserts a separator at index 0, then each name at index 0. The final order is therefore
        /// the reverse of Names above the separator: names A, B give B, A, separator, then the
        /// fixed items. The untitled entry and the active group's entry are checked, and the active
        /// one gets a modified suffix when its group is modified. Only non-empty names get a group
        /// Tag and a click handler, so the untitled entry cannot be clicked to switch.
        /// </summary>
        private void UpdateViewOthersScoringMenu()
        {
            if (!Workspace.IsLoaded)
                return;
            var toolStripSeparator = new ToolStripSeparator();
            _menuService.SingleClickScoringButton.DropDownItems.Insert(0, toolStripSeparator);
            _tmpItems.Add(toolStripSeparator);
            foreach (var name in _scoringSelection.Names)
            {
                var scoringName = name;
                var toolStripMenuItem = new ToolStripMenuItem(scoringName);
                if (string.IsNullOrEmpty(scoringName))
                {
                    toolStripMenuItem.Text = Strings.UntitledScoring.Trim('<', '>');
                    toolStripMenuItem.Checked = true;
                }
                if (scoringName == Workspace.Recording.Scorings.Active.Group.Name)
                {
                    if (scoringName == Workspace.Recording.Scorings.Active.Group.Name && Workspace.Recording.Scorings.Active.Group.IsModified)
                        toolStripMenuItem.Text = toolStripMenuItem.Text + " (" + Strings.modified + ")";
                    toolStripMenuItem.Checked = true;
                }
                if (!string.IsNullOrEmpty(name))
                {
                    toolStripMenuItem.Tag = Workspace.Recording.Scorings.Groups[scoringName];
                    toolStripMenuItem.Click += OnCompareScoringsClick;
                }
                _menuService.SingleClickScoringButton.DropDownItems.Insert(0, toolStripMenuItem);
                _tmpItems.Add(toolStripMenuItem);
            }
        }

        /// <summary>
        /// Switches the active scoring group, by name, to the group stored in the clicked entry's
        /// Tag.
        /// </summary>
        private void OnCompareScoringsClick(object sender, EventArgs e)
        {
            var tag = (IScoringGroup) ((ToolStripMenuItem) sender).Tag;
            _controller.ActivateGroup(tag.Name);
        }

        /// <summary>
        /// States are refreshed before the temporary group entries are added.
        /// </summary>
        private void OnDataMenuOpening(object sender, EventArgs e)
        {
            UpdateMenuItems();
            UpdateViewOthersScoringMenu();
        }

        /// <summary>
        /// Removes and forgets every temporary entry, so the next opening starts from the fixed
        /// items only.
        /// </summary>
        private void OnDataMenuClosing(object sender, EventArgs e)
        {
            foreach (var toolStripItem in _tmpItems)
            {
                _menuService.SingleClickScoringButton.DropDownItems.Remove(toolStripItem);
            }
            _tmpItems.Clear();
        }

        /// <summary>
        /// If the workspace's window service is a Form that needs invoking, it re-runs itself
        /// synchronously on that form's thread and returns; otherwise it runs inline. This lets
        /// callers on any thread use it.
        /// </summary>
        private void UpdateMenuItems()
        {
            if (!(Workspace?.GetService(typeof(IWin32Window)) is Form secondaryCanvasToolRibbonMenuShell) ||
                !secondaryCanvasToolRibbonMenuShell.InvokeRequired)
                secondaryCanvasToolRibbonMenuShell = null;
            if (secondaryCanvasToolRibbonMenuShell != null)
            {
                secondaryCanvasToolRibbonMenuShell.Invoke(new Action(UpdateMenuItems));
                return;
            }
            var isLoaded = Workspace != null && Workspace.IsLoaded;
            var isAnalysisRunning = Workspace != null && Workspace.AnalysisRunning;
            // `!InCloudMode & isLoaded` is evaluated first (non-short-circuit) and then joined
            // with &&, which for bools gives the same result as all-&&.
            _newScoringMenuItem.Enabled = !InCloudMode & isLoaded && _model.NewScoringEnabled && !isAnalysisRunning;
            _clearScoringMenuItem.Enabled = isLoaded && _model.ClearScoringEnabled && !isAnalysisRunning;
            _saveScoringMenuItem.Enabled = !InCloudMode & isLoaded && _model.SaveScoringEnabled && !isAnalysisRunning;
            _saveScoringAsMenuItem.Enabled = !InCloudMode & isLoaded && _model.SaveScoringAsEnabled && !isAnalysisRunning;
            _deleteSelectedScoringMenuItem.Enabled = !InCloudMode & isLoaded && _model.DeleteScoringEnabled && !isAnalysisRunning;
            // These commands act on the active signal sheet, so they are enabled only while one
            // exists.
            _addPeriodsMenuItem.Enabled = (Workspace?.ActiveSignalSheet != null);
            _addNoteMarkerMenuItem.Enabled = (Workspace?.ActiveSignalSheet != null);
            _singleClickScoringMenuItem.Enabled = (Workspace?.ActiveSignalSheet != null);
            _startSleepStagingMenuItem.Enabled = (Workspace?.ActiveSignalSheet != null);
            _stopSleepStagingMenuItem.Enabled = (Workspace?.ActiveSignalSheet != null);
            // Bio calibration is always enabled.
            _bioCalibrationMenuItem.Enabled = true;
            // Sensor calibration requires an online recording whose current device reports that it
            // is recording.
            _startSensorCalibrationMenuItem.Enabled = ((Workspace?.Recording != null) && (Workspace.Recording.IsOnlineRecording && Workspace?.CurrentDevice != null && Workspace.CurrentDevice.IsRecording()));
            // Keeps the check mark in line with the active sheet's SingleClickScoring flag.
            _singleClickScoringMenuItem.Checked = Workspace?.ActiveSignalSheet != null && Workspace.ActiveSignalSheet.SingleClickScoring;
        }

        private void OnClearScoring(object sender, EventArgs args)
        {
            _controller.Clear();
        }

        private void OnSaveScoring(object sender, EventArgs args)
        {
            _controller.SaveActiveGroup();
        }

        private void OnSaveScoringAs(object sender, EventArgs args)
        {
            _controller.SaveActiveGroupAs();
        }

        private void OnDeleteActiveScoring(object sender, EventArgs e)
        {
            _controller.DeleteActiveGroup();
        }
        
        /// <summary>
        /// Stores the control so that a later ConnectToUI also initializes it. If the workspace was
        /// already loaded at construction, that initialization ran before any control existed.
        /// </summary>
        public ScoringsControl CreateControl()
        {
            _control = new ScoringsControl(Workspace, _controller, _model);
            return _control;
        }
    }
}
