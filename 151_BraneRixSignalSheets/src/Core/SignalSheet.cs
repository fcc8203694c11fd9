/*
 * Keeps the signals, event groups and marker keys that one sheet shows on its canvas. It owns a
 * time axis and forwards that axis's changes to the workspace as a shared sync time. It steers
 * playback scrolling through the workspace's playback timer service, builds the sheet's
 * right-click menu, and handles templates, image export, printing, bookmarks, undo snapshots and
 * delayed pending tasks. A caller creates the sheet with a workspace and marks loading with
 * BeginLoad and EndLoad. CreateUI builds the container, and assigning SignalCanvas attaches a
 * canvas. Many members read the canvas, the workspace or the container without a null check, so
 * these must be in place before those members are used.
 */
using System;
using System.IO;
using BraneRix.SignalSheets.Actions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Actions;
using Application = BraneRix.UI.Core.Application;
using Control = System.Windows.Forms.Control;
using MenuDividerItem = BraneRix.UI.Forms.MenuDividerItem;
using BraneRix.SignalSheets.Model;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.SystemUI;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Sheet object behind one signal tab. Most members read _workspace directly, and only the
    /// public constructors set it. A sheet built through the protected constructor alone therefore
    /// has no workspace.
    /// </summary>
    public class SignalSheet : ISignalSheet, ISheet, ITemplateSheet, INavigationSheet, IPlaybackSheet, ITimeSyncSheet, ISearchable, IPrintableSheet, IBookmarkable, IUndoRedoSheet
    {
        /// <summary>
        /// Used only by Print, to log a failure before the message box is shown.
        /// </summary>
        static readonly ILog _logger = LogManager.GetLogger(typeof(SignalSheet));

        /// <summary>
        /// Set through the SignalCanvas property or CreateSignalCanvas. Several members cast it to
        /// the concrete SignalCanvas type to reach its Display.
        /// </summary>
        private ISignalCanvas _signalCanvas;
        /// <summary>
        /// Sheet contents. If any of these three lists is non-empty, GetModel returns a model; if
        /// all are empty, it returns null.
        /// </summary>
        private readonly List<ISignal> _signals;
        private readonly List<IEventGroup> _markerGroups;
        private readonly List<MarkerKey> _markerKeys;
        /// <summary>
        /// The ActiveSignal setter only accepts signals the sheet contains. SubstitueSignal sets
        /// this field directly and skips that check.
        /// </summary>
        private ISignal _activeSignal;
        private string _name;
        private SignalSheetContainer _container;
        /// <summary>
        /// False from construction or BeginLoad until EndLoad runs. EndLoad uses it to run its
        /// setup once per load.
        /// </summary>
        private bool _isLoaded;
        private readonly IWorkspace _workspace;
        /// <summary>
        /// Guid.Empty means the sheet is not linked to a template. RevertToTemplate, UpdateTemplate
        /// and ApplyTemplate then return at once, and the revert and update menu items depend on
        /// it.
        /// </summary>
        private Guid _basedOnSheetID;
        private readonly ITimeAxis _timeAxis;
        private Marker _selectedMarker;
        private Marker _hoverMarker;
        private bool _canCalculateInBackground;
        private bool _autoArrangeSignals;
        private bool _isVisible;
        private bool _lockLayout;
        /// <summary>
        /// True by default. While true, axis movements push this sheet's time to the workspace, and
        /// activating the sheet pulls the workspace time back in.
        /// </summary>
        private bool _isTimeSynced;
        /// <summary>
        /// Gates three things: pushing the sync time, the subscription to active-period changes,
        /// and whether a rename is recorded as an undo action.
        /// </summary>
        private bool _inWorkspace;
        private bool _swipeMode;
        private bool _isBordered;
        private SheetPrintDocument _printDocument;
        private PrinterSettings _printerSettings;
        private readonly SignalSheetColors _sheetColors;
        private bool _drawMajors;
        private bool _drawMinors;
        private bool _showDeletedMarkers;
        private bool _showScoringWatermark;
        private bool _showEpochWatermark;
        private bool _smoothTraceDrawing;
        private bool _navigationBarCollapsed;
        private bool _autoCenterTracesAfterScroll;
        private ISheetTemplate _createTemplate;
        /// <summary>
        /// Null means no override, so SheetTabColor falls back to the colour scheme's tab colour.
        /// </summary>
        private Color? _sheetTabColor;
        private ISearchBoxModel _searchModel;
        private ISearchBoxController _searchController;
        private PlayBackMode _playBackMode;
        /// <summary>
        /// Saved sheet model that NewSignalsInRecording uses to rebuild views for signals that
        /// appear later in the recording.
        /// </summary>
        private BraneRix.SignalSheets.Model.SignalSheet _model;
        private bool _singleClickScoring;
        /// <summary>
        /// Set when the active period changes while the sheet is hidden. Becoming visible clears it
        /// and raises one axis-changed notification.
        /// </summary>
        private bool _activePeriodChangePending;
        /// <summary>
        /// Armed by the first IsResizable call made while the sheet is visible.
        /// </summary>
        private bool _resizable;

        public event EventHandler<SheetNameChangeArgs> NameChanged;
        public event EventHandler<SignalItemsArgs> SignalsAdded;
        public event EventHandler<SignalItemsArgs> SignalsRemoved;
        public event EventHandler SignalCollectionChanged;
        public event EventHandler<SignalSelectionArgs> ActiveSignalChanged;
        public event EventHandler<SignalSheetArgs> StatusChanged;
        public event EventHandler<SignalSheetArgs> LoadComplete;
        public event EventHandler<NavigationArgs> NavigationBarCollapsedChanged;
        public event EventHandler<SignalSheetArgs> ShowDeletedMarkersChanged;
        public event EventHandler<MarkerSelectionArgs> SelectedMarkerChanged;
        public event EventHandler<MarkerSelectionArgs> MouseHoverMarkerChanged;
        public event EventHandler SheetClosing;
        public event EventHandler EmptyStateChanged;
        public event EventHandler<SheetExportArgs> SheetExported;
        public event EventHandler SheetPrinted;
        public event EventHandler SingleClickScoringChanged;
        public event EventHandler SheetTabPropertiesChanged;
        public event EventHandler SwipeModeChanged;
        public event EventHandler PlayBackModeChanged;
        public event EventHandler PendingTaskAdded;
        public event EventHandler NoMorePendingTasks;

        /// <summary>
        /// Switching the sheet in or out of view. The setter does the activation and deactivation
        /// work below.
        /// </summary>
        public virtual bool IsVisible
        {
            get => _isVisible;
            set
            {
                // Returns on an unchanged value, so the work below runs once per real change and
                // not on repeated assignments.
                if (_isVisible == value) return;
                _isVisible = value;
                // On activation, the workspace sync time is adopted only when it lies strictly
                // between the axis Min and Max. For example, Min 22:00 and Max 06:00 next day with
                // a sync time of 23:00 moves Low so that 23:00 sits under the time marker. A time
                // outside the range leaves the axis as it was.
                if (_isVisible)
                {
                    //sheet is activated
                    if (_workspace.SyncTime > _timeAxis.Min && _workspace.SyncTime < _timeAxis.Max && _isTimeSynced)
                        this.SetSyncTime(_workspace.SyncTime);

                    // Resumes the layout that deactivation suspended.
                    _signalCanvas?.ResumeLayout();

                    IsVisibleChanged?.Invoke(this, EventArgs.Empty);
                    // Raises a period change that was deferred while hidden, once, after listeners
                    // have been told the sheet is visible.
                    if (_activePeriodChangePending)
                    {
                        _activePeriodChangePending = false;
                        _timeAxis.RaiseTimeAxisChanged();
                    }
                }
                else
                {
                    //sheet is deactivated
                    if (IsLoaded)
                        _signalCanvas.SuspendLayout();

                    // On deactivation the canvas is suspended only if the sheet is loaded, because
                    // that call has no null check. A synced sheet then publishes Low + TimeMarker
                    // as the workspace time, so other sheets can pick up the position it showed.
                    if (_isTimeSynced && _inWorkspace)
                        _workspace.SetSyncTime(this, _timeAxis.Low + _timeAxis.TimeMarker);
                }
            }
        }

        public event EventHandler IsVisibleChanged;

        /// <summary>
        /// The last non-None mode the PlayBackMode setter saw. TogglePlaybackPause resumes into it.
        /// It starts as RealTime.
        /// </summary>
        public PlayBackMode ResumePlayBackMode { get; set; } = PlayBackMode.RealTime;

        /// <summary>
        /// Sets all defaults and hooks the colour and time axis events. Time sync and background
        /// calculation start on, majors are drawn and minors are not. The print document is bound
        /// to this sheet straight away.
        /// </summary>
        protected SignalSheet()
        {
            this.SheetGuid = Guid.NewGuid();
            _inWorkspace = false;
            _sheetColors = new SignalSheetColors();
            _sheetColors.ColorChanged += this.OnSheetColorsChanged;
            _isTimeSynced = true;
            _canCalculateInBackground = true;
            _autoArrangeSignals = false;
            _lockLayout = false;
            _drawMajors = true;
            _drawMinors = false;
            _timeAxis = new TimeAxis();
            _timeAxis.AxisTimeChanged += this.OnAxisTimeChanged;
            _timeAxis.AxisSpanChanged += this.OnAxisSpanChanged;
            _timeAxis.TimeMarkerChanged += this.OnTimeMarkerChanged;
            _isLoaded = false;
            _signals = new List<ISignal>();
            _markerGroups = new List<IEventGroup>();
            _markerKeys = new List<MarkerKey>();
            _smoothTraceDrawing = false;
            _autoCenterTracesAfterScroll = false;
            _name = Lorvitor.CommonStrings.Strings.Untitled;
            _basedOnSheetID = Guid.Empty;
            _printDocument = new SheetPrintDocument();
            _printDocument.Initialize(this);
            ShowTab = true;
            _resizable = false;
        }

        /// <summary>
        /// Main constructor. It runs the protected defaults first, then stores the workspace and
        /// the name, which replaces the default untitled name.
        /// </summary>
        public SignalSheet(IWorkspace workspace, string name)
            : this()
        {
            _workspace = workspace;
            _name = name;
        }

        /// <summary>
        /// Same as the main constructor with an empty name.
        /// </summary>
        public SignalSheet(IWorkspace workspace)
            : this(workspace, String.Empty)
        {
        }

        /// <summary>
        /// Marker moves are only propagated while the sheet is visible. Axis time and span changes
        /// are always propagated.
        /// </summary>
        private void OnTimeMarkerChanged(object sender, EventArgs e)
        {
            if (IsVisible)
                this.AxisTimeChanged();
        }

        /// <summary>
        /// A span change can move the visible window off the selected marker, so the selection
        /// check runs before the canvas is told.
        /// </summary>
        private void OnAxisSpanChanged(object sender, AxisSpanArgs e)
        {
            this.SyncToSelectedMarker();
            _signalCanvas?.OnAxisSpanChanged();
        }

        private void OnAxisTimeChanged(object sender, AxisTimeArgs e)
        {
            this.AxisTimeChanged();
        }

        /// <summary>
        /// First clears a selection that has scrolled out of view. Then, only for a synced sheet in
        /// a workspace, it publishes the time under the marker. For example, Low 10:00:00 with
        /// TimeMarker 15 s publishes 10:00:15.
        /// </summary>
        protected virtual void AxisTimeChanged()
        {
            this.SyncToSelectedMarker();

            if (!_isTimeSynced || !_inWorkspace)
                return;

            var syncTime = _timeAxis.Low + _timeAxis.TimeMarker;
            _workspace.SetSyncTime(this, syncTime);
        }

        /// <summary>
        /// Inverse of AxisTimeChanged: Low becomes time minus TimeMarker, so the given time lands
        /// under the marker. With TimeMarker 15 s and time 10:00:15, Low becomes 10:00:00. Overview
        /// sheets ignore sync time, and any exception raised while setting Low is discarded.
        /// </summary>
        public virtual void SetSyncTime(DateTime time)
        {
            try
            {
                if (!this.IsOverviewSheet)
                    _timeAxis.Low = time - _timeAxis.TimeMarker;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the selected marker once its period no longer overlaps Low..High. This is skipped
        /// while a mouse task is running. It needs a concrete SignalCanvas to be attached.
        /// </summary>
        private void SyncToSelectedMarker()
        {
            //remove selection if markers is not visible
            if (_selectedMarker != null && ((SignalCanvas)this.SignalCanvas).Display.CurrentMouseTask == null && !_selectedMarker.Period.Overlaps(new Period(_timeAxis.Low, _timeAxis.High)))
            {
                this.SelectedMarker = null;
            }
        }

        /// <summary>
        /// Resets the flag, which lets EndLoad run its setup again.
        /// </summary>
        public void BeginLoad()
        {
            _isLoaded = false;
        }

        /// <summary>
        /// Runs once per load. It builds the marker search model and controller against the
        /// workspace's recording. It takes as EcgSignal the first recording signal whose main type
        /// is "ECG" or "EKG", or null if there is none. It then raises LoadComplete.
        /// </summary>
        public void EndLoad()
        {
            if (_isLoaded) return;
            this._isLoaded = true;
            MarkerSearchModel searchModel = new BraneRix.UI.Core.MarkerSearchModel(_workspace.Application, _workspace.Recording, this);
            this.EcgSignal = _workspace?.Recording?.Signals?.FirstOrDefault(s => s.Info.Type.MainType == "ECG" || s.Info.Type.MainType == "EKG");
            _searchModel = searchModel;
            _searchController = new MarkerSearchController(searchModel);
            LoadComplete?.Invoke(this, new SignalSheetArgs(this));
        }
        
        /// <summary>
        /// A hidden sheet is never resizable. The first call while visible arms _resizable and
        /// still returns false, and every later call returns true. Nothing in this class clears the
        /// flag again.
        /// </summary>
        public virtual bool IsResizable()
        {
            if (!IsVisible)
                return false;

            if (!_resizable)
            {
                _resizable = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Current marker selection. Setting it also updates the scoring caret or the focus marker
        /// on the canvas.
        /// </summary>
        public Marker SelectedMarker
        {
            get { return _selectedMarker; }
            set
            {
                // Assigning null while nothing is selected changes nothing and raises no event.
                if (_selectedMarker == null && value == null)
                    return;
                // Uses CompareTo, not reference equality, so assigning an equivalent marker
                // instance does not raise SelectedMarkerChanged.
                if (_selectedMarker == null || _selectedMarker.CompareTo(value) != 0)
                {
                    Marker oldSelected = _selectedMarker;
                    _selectedMarker = value;

                    if (_selectedMarker != null)
                    {
                        // For a scoring event type the caret covers one epoch starting at the
                        // marker's start. Any other type clears the caret. Clearing the selection
                        // resets the focus marker but leaves the caret alone.
                        IEventType type = _workspace.Application.Events.Types[_selectedMarker.Key.Type];

                        if (type != null && type.IsScoring)
                        {
                            _signalCanvas.ScoringCaret = new ScoringCaret(_selectedMarker.Period.From, _workspace.EpochSize);
                        }
                        else
                        {
                            _signalCanvas.ScoringCaret = ScoringCaret.Empty;
                        }
                    }
                    else
                    {
                        _signalCanvas.FocusMarker = null;
                    }
                    if (SelectedMarkerChanged != null)
                        SelectedMarkerChanged(this, new MarkerSelectionArgs(_selectedMarker, oldSelected));
                }

            }
        }

        /// <summary>
        /// Raises MouseHoverMarkerChanged only when the reference changes and the new marker also
        /// compares unequal. A different instance that compares equal is stored silently.
        /// </summary>
        public Marker HoverMarker
        {
            get { return _hoverMarker; }
            set
            {
                if (_hoverMarker != value)
                {
                    if (_hoverMarker == null || _hoverMarker.CompareTo(value) != 0)
                    {
                        Marker oldHover = _hoverMarker;
                        _hoverMarker = value;

                        if (MouseHoverMarkerChanged != null)
                            MouseHoverMarkerChanged(this, new MarkerSelectionArgs(_hoverMarker, oldHover));
                    }
                }
            }
        }

        /// <summary>
        /// Looks the template up by ID first and falls back to the sheet name. It does nothing when
        /// the sheet has no template ID or neither lookup finds a template.
        /// </summary>
        public void RevertToTemplate()
        {
            if (_basedOnSheetID == Guid.Empty)
                return;
            ISheetTemplate template = this.Workspace.Application.Templates.FindTemplate(_basedOnSheetID);
            if (template == null)
                template = this.Workspace.Application.Templates.FindTemplate(_name);
            template?.Apply(this);
        }

        /// <summary>
        /// Writes the sheet's current model back into its linked template and saves it through the
        /// template store. The cast assumes the linked template is a SignalSheetTemplate.
        /// </summary>
        public void UpdateTemplate()
        {
            if (_basedOnSheetID == Guid.Empty)
                return;

            ISheetTemplate template = this.Workspace.Application.Templates.FindTemplate(_basedOnSheetID);

            if (template != null)
            {
                SignalSheetTemplate sheetTemplate = (SignalSheetTemplate)template;
                sheetTemplate.SheetModel = this.GetModel();
                this._workspace.Application.Templates.Update(sheetTemplate);
            }
        }

        /// <summary>
        /// Applies the linked template, if found. It then completes loading when EndLoad has not
        /// yet run, so a sheet built from a template ends up loaded either way.
        /// </summary>
        public void ApplyTemplate()
        {
            if (_basedOnSheetID == Guid.Empty)
                return;

            ISheetTemplate template = this.Workspace.Application.Templates.FindTemplate(_basedOnSheetID);

            template?.Apply(this);

            if (_isLoaded == false)
                EndLoad();
        }

        /// <summary>
        /// Tear-down order: suspend the canvas, remove this sheet's tool views, close the canvas,
        /// then raise SheetClosing. After that the search model is closed, the axis handlers are
        /// detached before the axis is disposed, the print document is released, and the
        /// active-period handler is removed.
        /// </summary>
        public virtual void Closing()
        {
            this.SignalCanvas?.SuspendLayout();
            _workspace.ToolViews.RemoveViews(this);
            _signalCanvas?.Closing();
            SheetClosing?.Invoke(this, EventArgs.Empty);

            _searchModel?.Close();
            _timeAxis.AxisTimeChanged -= this.OnAxisTimeChanged;
            _timeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
            _timeAxis.TimeMarkerChanged -= this.OnTimeMarkerChanged;
            _timeAxis.Dispose();
            if (_printDocument != null)
            {
                _printDocument.Dispose();
                _printDocument = null;
            }
            if (this._workspace != null)
                this._workspace.Periods.ActivePeriodChanged -= this.OnActivePeriodChanged;
        }

        /// <summary>
        /// Null and already-matching signals are ignored because Contains treats null as present. A
        /// snapshot of the current layout is added first, so undo returns to the state before the
        /// add. Recording is then suspended, so changes made by event listeners during the add do
        /// not create further history entries.
        /// </summary>
        public virtual void Add(ISignal signal)
        {
            if (Contains(signal)) return;
            this._workspace.ActionManager.Add(new SheetSnapshotAction(Lorvitor.CommonStrings.Strings.AddSignal, this));
            _workspace.ActionManager.SuspendRecording();
            
            _signals.Add(signal);
            RaiseSignalAdded(new[] { signal });
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
            _workspace.ActionManager.ResumeRecording();
        }

        /// <summary>
        /// FindSignal returns the stored instance that matches, because the caller's instance may
        /// differ from it. A snapshot is recorded only while the sheet is visible, and history
        /// recording is suspended around the removal and its events.
        /// </summary>
        public void Remove(ISignal signal)
        {
            if (!Contains(signal)) return;

            ISignal targetSignal = FindSignal(signal);
            if (targetSignal == null)
                return;

            if (IsVisible)
            {
                this._workspace.ActionManager.Add(new SheetSnapshotAction(Lorvitor.CommonStrings.Strings.RemoveSignal, this));
            }
            
            _workspace.ActionManager.SuspendRecording();
            
            _signals.Remove(targetSignal);

            RaiseSignalsRemoved(new[] { targetSignal });
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
            _workspace.ActionManager.ResumeRecording();
        }

        /// <summary>
        /// Groups are matched by Name. Unlike adding a signal, adding a group records no undo
        /// snapshot.
        /// </summary>
        public virtual void Add(IEventGroup markerGroup)
        {
            if (Contains(markerGroup)) return;
            _markerGroups.Add(markerGroup);
            RaiseMarkerGroupAdded(new[] { markerGroup });
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
        }

        /// <summary>
        /// Null or absent groups are ignored. A group that is only present as a canvas view passes
        /// the Contains check even though List.Remove then finds nothing to remove.
        /// </summary>
        public virtual void Remove(IEventGroup markerGroup)
        {
            if (markerGroup == null || !Contains(markerGroup)) return;
            _markerGroups.Remove(markerGroup);
            RaiseMarkerGroupRemoved(new[] { markerGroup });

            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
        }

        /// <summary>
        /// Keys are matched with IsMatch. No undo snapshot is recorded.
        /// </summary>
        public virtual void Add(MarkerKey key)
        {
            if (key == null || Contains(key))
                return; 
            _markerKeys.Add(key);
            RaiseMarkerKeyAdded(new[] { key });
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
        }

        public virtual void Remove(MarkerKey key)
        {
            if (key == null || !Contains(key))
                return;
            _markerKeys.Remove(key);
            RaiseMarkerKeyRemoved(new[] { key });
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
        }

        /// <summary>
        /// Looks newSignal up in the recording. If the recording's instance is the source itself,
        /// nothing happens. Otherwise the view showing source switches to the recording's instance,
        /// or to newSignal when the recording has none, and that signal becomes the active signal.
        /// The _signals list is not touched. The cast assumes the canvas has a SignalView for
        /// source.
        /// </summary>
        public void SubstitueSignal(ISignal source, ISignal newSignal)
        {
            ISignal signal = this._workspace.Recording.Signals.HasSignal(newSignal);
            if (source == signal)
                return;

            if (signal == null)
                signal = newSignal;
            SignalView view = (SignalView)_signalCanvas.GetView(source);
            view.SubstituteSignal(signal);
            ISignal oldSignal = _activeSignal;
            _activeSignal = signal;

            ActiveSignalChanged?.Invoke(this, new SignalSelectionArgs(_activeSignal, oldSignal, true));
            RaiseEmptyStateChanged();
        }

        /// <summary>
        /// Does nothing on an empty list and records no undo snapshot. The canvas is resumed only
        /// when both the sheet and the workspace are loaded; otherwise it stays suspended until
        /// something else, such as activation, resumes it.
        /// </summary>
        public void RemoveAll()
        {
            if (_signals.Count <= 0)
                return;

            _signalCanvas.SuspendLayout();

            ISignal[] removed = _signals.ToArray();
            _signals.Clear();
            
            RaiseSignalsRemoved(removed);
            RaiseSignalCollectionChanged();
            this.RaiseEmptyStateChanged();
            
            if (IsLoaded && _workspace != null && _workspace.IsLoaded)
                _signalCanvas.ResumeLayout();
        }

        /// <summary>
        /// Returns a new plugin instance on every read.
        /// </summary>
        public virtual ISheetPlugin Plugin
        {
            get
            {
                return new SignalSheetPlugin();
            }
        }

        /// <summary>
        /// Raises NavigationBarCollapsedChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool NavigationBarCollapsed
        {
            get { return _navigationBarCollapsed; }
            set
            {
                _navigationBarCollapsed = value;
                if (NavigationBarCollapsedChanged != null)
                    NavigationBarCollapsedChanged(this, new NavigationArgs(this));
            }
        }

        /// <summary>
        /// Null when the canvas does not implement ISelectedAreas, or when no canvas is attached.
        /// </summary>
        public ISelectedAreas Selections
        {
            get { return _signalCanvas as ISelectedAreas; }
        }

        /// <summary>
        /// Adds every recording signal not already present, except auto-scored and
        /// derived-parameter signals. No undo snapshot is recorded. SignalsAdded carries the whole
        /// sheet list, including signals that were already there.
        /// </summary>
        public void AddAllSignals()
        {
            foreach (ISignal signal in _workspace.Recording.Signals)
            {
                if (Contains(signal))
                    continue;
                if (signal.Info.SourceType == SourceType.AutoScored ||
                    signal.Info.SourceType == SourceType.DerivedParameter)
                    continue;
                _signals.Add(signal);
            }

            RaiseSignalsAdded(this.Signals);
            RaiseSignalCollectionChanged();
            RaiseEmptyStateChanged();
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        public IRecording Recording
        {
            get { return _workspace.Recording; }
        }
        
        public ITimeAxis TimeAxis
        {
            get { return _timeAxis; }
        }

        /// <summary>
        /// Set by EndLoad.
        /// </summary>
        public ISignal EcgSignal { get; private set; }

        /// <summary>
        /// Byte when every listed EEG and EOG type is in the recording, or when there is no signal
        /// list; Lorvitor otherwise.
        /// </summary>
        public RecordingVariant RecordingVariant
        {
            get
            {
                var byteSignalTypes = new[]
                {
                    SignalTypes.EEG_AF3, SignalTypes.EEG_AF4, SignalTypes.EEG_AF7,
                    SignalTypes.EEG_AF8, SignalTypes.EEG_AFz,
                    SignalTypes.EOG_E1, SignalTypes.EOG_E2, SignalTypes.EOG_E3,
                    SignalTypes.EOG_E4
                };
                if (_workspace?.Recording?.Signals == null)
                    return RecordingVariant.Byte;

                // All nine listed types must be present. If any one is missing, the result is the
                // other variant.
                return byteSignalTypes.All(t => _workspace.Recording.Signals.Contains(t))
                    ? RecordingVariant.Byte
                    : RecordingVariant.Lorvitor;
            }
        }

        /// <summary>
        /// Returns a copy, so changing the array does not change the sheet.
        /// </summary>
        public ISignal[] Signals
        {
            get
            {
                return _signals.ToArray();
            }
        }

        /// <summary>
        /// The active signal must be null or one the sheet contains. Other values are ignored
        /// without an event.
        /// </summary>
        public ISignal ActiveSignal
        {
            get
            {
                return _activeSignal;
            }
            set
            {
                if (_activeSignal == value)
                    return;
                if (value != null && !this.Contains(value))
                    return;
                ISignal oldSignal = _activeSignal;
                _activeSignal = value;

                ActiveSignalChanged?.Invoke(this, new SignalSelectionArgs(_activeSignal, oldSignal));
            }
        }

        /// <summary>
        /// Null counts as contained, which makes Add(null) return at once. Matching uses IsMatch,
        /// so an equivalent signal from another source counts as present.
        /// </summary>
        public bool Contains(ISignal signal)
        {
            if (signal == null)
                return true;
            foreach (ISignal sig in _signals)
            {
                if (signal.IsMatch(sig))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A group counts as present if a listed group has the same Name or the canvas already has
        /// a view for it. The canvas must be attached.
        /// </summary>
        public bool Contains(IEventGroup markerGroup)
        {
            if (markerGroup == null)
                return true;

            foreach (IEventGroup group in _markerGroups)
            {
                if (markerGroup.Name == group.Name)
                    return true;
            }

            return _signalCanvas.GetView(markerGroup) != null;
        }

        /// <summary>
        /// Same rule as for groups, but list entries are compared with IsMatch. A canvas view for
        /// the key also counts.
        /// </summary>
        public bool Contains(MarkerKey markerKey)
        {
            if (markerKey == null)
                return true;

            foreach (MarkerKey group in _markerKeys)
            {
                if (markerKey.IsMatch(group))
                    return true;
            }

            return _signalCanvas.GetView(markerKey) != null;
        }

        /// <summary>
        /// Judged by the canvas views, not by the three content lists, so it needs an attached
        /// canvas.
        /// </summary>
        public bool IsEmpty
        {
	        get
	        {
		        return _signalCanvas.Views.Length == 0;
	        }
        }


        /// <summary>
        /// Returns the stored instance that IsMatch pairs with the given signal, or null. The
        /// argument must not be null when the list has entries.
        /// </summary>
        public ISignal FindSignal(ISignal signal)
        {
            foreach (ISignal sig in _signals)
            {
                if (signal.IsMatch(sig))
                    return sig;
            }
            return null;
        }

        public Application Application
        {
            get
            {
                return (Application)_workspace.Application;
            }
        }

        public string DisplayName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// On a real change, an undo action holding the old name is recorded, but only when the
        /// sheet is in a workspace. NameChanged is raised on every assignment, changed or not.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    RenameSheetAction action = new RenameSheetAction(_name);
                    _name = value;
                    if (InWorkspace)
                        _workspace.ActionManager.Add(action);
                }
                if (NameChanged != null)
                    NameChanged(this, new SheetNameChangeArgs(this));
            }
        }

        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
        }

        /// <summary>
        /// Returns null for a sheet with no signals, groups or marker keys. Callers such as the
        /// template and clone paths then carry a null model.
        /// </summary>
        public virtual SheetModel GetModel()
        {
            if (_signals.Count > 0 ||
                _markerGroups.Count > 0 ||
                _markerKeys.Count>0)
                return new BraneRix.SignalSheets.Model.SignalSheet(this);
            return null;
        }

        /// <summary>
        /// The setters below raise their change event only when the value actually changes.
        /// </summary>
        public bool SmoothTraceDrawing
        {
            get
            {
                return _smoothTraceDrawing;
            }
            set
            {
                if (_smoothTraceDrawing != value)
                {
                    _smoothTraceDrawing = value;
                    if (StatusChanged != null)
                        StatusChanged(this, new SignalSheetArgs(this));
                }
            }
        }
        public bool ShowDeletedMarkers
        {
            get
            {
                return _showDeletedMarkers;
            }
            set
            {
                if (_showDeletedMarkers != value)
                {
                    _showDeletedMarkers = value;
                    if (ShowDeletedMarkersChanged != null)
                        ShowDeletedMarkersChanged(this, new SignalSheetArgs(this));
                }
            }
        }

        public bool AutoCenterAfterScroll
        {
            get
            {
                return _autoCenterTracesAfterScroll;
            }
            set
            {
                if (_autoCenterTracesAfterScroll != value)
                {
                    _autoCenterTracesAfterScroll = value;
                    if (StatusChanged != null)
                        StatusChanged(this, new SignalSheetArgs(this));
                }
            }
        }
        
        /// <summary>
        /// Null until CreateUI has run.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                return _container;
            }
        }

        /// <summary>
        /// Builds a new container on each call and keeps only the latest one.
        /// </summary>
        public System.Windows.Forms.Control CreateUI()
        {
            _container = new SignalSheetContainer(this);
            return _container;
        }

        /// <summary>
        /// Assigning a canvas initializes it with this sheet and subscribes to its display's
        /// mouse-task changes. The cast requires the concrete SignalCanvas type.
        /// </summary>
        public ISignalCanvas SignalCanvas
        {
            get
            {
                return _signalCanvas;
            }
            set
            {
                _signalCanvas = value;
                if (_signalCanvas != null)
                {
                    _signalCanvas.Initialize(this);
                    ((SignalCanvas)this._signalCanvas).Display.MouseTaskChanged += this.OnMouseTaskChanged;
                }
            }
        }

        /// <summary>
        /// Any mouse task other than the two move-or-select tasks clears the single-click marker.
        /// Playback is paused while a mouse task runs and restarted when it ends. This is skipped
        /// when the mode is None or no playback timer service exists.
        /// </summary>
        private void OnMouseTaskChanged(object sender, EventArgs e)
        {
            var canvas = (SignalCanvas) this.SignalCanvas;
            if (!(canvas.Display.CurrentMouseTask is MoveSignalOrSelectionMouseTask) &&
                !(canvas.Display.CurrentMouseTask is MoveViewOrSelectionMouseTask) &&
                canvas.Display.CurrentMouseTask != null)
                canvas.ClearSingleClickMarker();

            IPlaybackTimerService service = (IPlaybackTimerService)this.Workspace.GetService(typeof(IPlaybackTimerService));
            if (service == null)
                return;
            if (canvas.Display.CurrentMouseTask == null)
            {
                if (this.PlayBackMode == PlayBackMode.None)
                    return;
                service.StartPlaybackTimer(this);

            }
            else
            {
                if (this.PlayBackMode == PlayBackMode.None)
                    return;
                service.StopPlaybackTimer();
            }
        }
        
        /// <summary>
        /// The ID of the template in the application template database this sheet is based on
        /// </summary>
        public Guid BasedOnSheet
        {
            get
            {
                return _basedOnSheetID;
            }
            set
            {
                _basedOnSheetID = value;
            }
        }
        

        /// <summary>
        /// Overview sheets never play back, and a sheet can only play back after EndLoad.
        /// </summary>
        public bool PlaybackEnabled
        {
            get { return !this.IsOverviewSheet && this.IsLoaded; }
        }

        public IndicatorLineMetadata IndicatorLineMetadata { get; } = new IndicatorLineMetadata();

        
        /// <summary>
        /// Scrolls the axis for the current playback mode. It does nothing when playback is off, no
        /// display exists, or a mouse task is running, so user interaction is not overridden.
        /// </summary>
        public void UpdatePlaybackScrolling(DateTime time)
        {
            if (_playBackMode == PlayBackMode.None || ((SignalCanvas)this._signalCanvas).Display == null ||
                ((SignalCanvas)this._signalCanvas).Display.CurrentMouseTask != null)
                return;

            switch (_playBackMode)
            {
                // Synched mode just places the given time under the marker, as SetSyncTime does.
                case PlayBackMode.SynchedOnline:
                    this.SetSyncTime(time);
                    break;
                // While the device records, the passed time is replaced by the device clock, and
                // the window is placed so that now sits under the marker. Otherwise this behaves
                // like synched mode.
                case PlayBackMode.RealTime:
                    if (_workspace.CurrentDevice.IsRecording())
                    {
                        time = DeviceClock.Now;
                        // Example: now 12:00:00, WindowSpan 30 s and TimeMarker 20 s give Low
                        // 11:59:40 and High 12:00:10. highPoint exceeds time whenever the span is
                        // larger than the marker offset.
                        DateTime lowPoint = time - _timeAxis.TimeMarker;
                        DateTime highPoint = time + (_timeAxis.WindowSpan - _timeAxis.TimeMarker);
                        // First update placement of time marker if needed...
                        if (highPoint > time)
                            _timeAxis.RaiseTimeMarkerUpdate();

                        // ...then set min and max dates to reduce the number of AxisTimeChanged events raised...
                        _timeAxis.SetCurrentAndMaxTime(highPoint, lowPoint);// Axis times instead of only moving Low time.
                    }
                    else
                    {
                        this.SetSyncTime(time);
                    }
                    break;
                // Follow mode recentres the window on the local clock once now passes High. For
                // example, span 30 s, now 12:00:31 and High 12:00:30 give Low 12:00:16 and High
                // 12:00:46. The marker is then moved to now on every tick, in this example 15 s.
                case PlayBackMode.RealTimeFollow:
                    time = DateTime.Now;
                    if (time > this.TimeAxis.High)
                    {
                        DateTime lowPoint = time - TimeSpan.FromSeconds(this._timeAxis.WindowSpan.TotalSeconds/2);
                        DateTime highPoint = time + TimeSpan.FromSeconds(this._timeAxis.WindowSpan.TotalSeconds / 2);
                        this._timeAxis.SetCurrentAndMaxTime(highPoint, lowPoint);// Axis times instead of only moving Low time.
                    }

                    TimeSpan tmLine = time - _timeAxis.Low;
                    _timeAxis.TimeMarker = tmLine;
                    break;
                // Swipe mode only acts while the device records. When time reaches High, each
                // signal view is told a new page begins, the marker returns to zero and the window
                // restarts at time. An earlier time is clamped to Low, so the marker offset is
                // never negative.
                case PlayBackMode.Swipe:
                    if (_workspace.CurrentDevice.IsRecording())
                    {
                        if (time >= this.TimeAxis.High)
                        {
                            foreach (var ov in _signalCanvas.Views)
                            {
                                var signalView = ov as ISignalView;
                                if (signalView != null)
                                {
                                    signalView.OnNewSwipePageBegin();
                                }
                            }
                            _timeAxis.TimeMarker = new TimeSpan();
                            this._timeAxis.SetCurrentAndMaxTime(time + this.TimeAxis.WindowSpan, time);
                            this._container.Update();
                            
                        }
                        else
                        {
                            if (time < this._timeAxis.Low)
                                time = this._timeAxis.Low;
                        }
                        // Example: Low 12:00:00 and time 12:00:12 put the marker at 12 s.
                        TimeSpan swipeLine = time - _timeAxis.Low;
                        _timeAxis.TimeMarker = swipeLine;
                    }
                    break;
            }
        }

        public SignalSheetColors Colors
        {
            get { return this._sheetColors; }
        }

        /// <summary>
        /// Returns the override when one is set, otherwise the scheme colour. Every assignment
        /// raises SheetTabPropertiesChanged, and once a colour has been assigned it keeps
        /// overriding the scheme.
        /// </summary>
        public Color SheetTabColor
        {
            get
            {
                return _sheetTabColor == null ? this._sheetColors.SheetTabColor : _sheetTabColor.Value;
            }
            set
            {
                _sheetTabColor = value; 
                SheetTabPropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Grid changes repaint only when a container exists and the workspace is loaded. Otherwise
        /// the value is just stored for the next paint.
        /// </summary>
        public bool DrawMajorGrid
        {
            get { return _drawMajors; }
            set
            {
                _drawMajors = value;
                if (_container == null || !_workspace.IsLoaded)
                    return;
                _container.Refresh();
            }
        }

        public bool DrawMinorGrid
        {
            get { return _drawMinors; }
            set
            {
                _drawMinors = value;
                if (_container == null || !_workspace.IsLoaded)
                    return;
                _container.Refresh();
            }
        }

        /// <summary>
        /// False here. Through AddUsedMarkerTypes it limits the "add" menu to event groups, and
        /// CanShowSleepScoring follows it.
        /// </summary>
        public virtual bool LockToWholeRecording
        {
            get { return false; }
        }

        /// <summary>
        /// Negative epochs are ignored. The start is Min plus epoch times EpochSize, rounded down
        /// to a multiple of EpochSize in absolute ticks, and the centre goes half an epoch later.
        /// Example: Min 22:00:10 with 30 s epochs and epoch 2 gives 22:01:10, rounded to 22:01:00,
        /// centred at 22:01:15. A centre at or past Max is ignored.
        /// </summary>
        public void JumpToEpoch(int epoch)
        {
            if (epoch < 0) return;

            long epochTicks = _timeAxis.Min.Ticks + epoch*_workspace.EpochSize.Ticks;
            epochTicks -= epochTicks%_workspace.EpochSize.Ticks;

            DateTime newAxisCenter = new DateTime(epochTicks);

            newAxisCenter += TimeSpan.FromSeconds(_workspace.EpochSize.TotalSeconds / 2);

            if (newAxisCenter < _timeAxis.Max)
                _timeAxis.Center = newAxisCenter;
        }

        /// <summary>
        /// False here. Overview sheets skip sync time, disable playback and get wrapped derived
        /// signals in the menu.
        /// </summary>
        public virtual bool IsOverviewSheet
        {
            get { return false; }
        }


        public virtual bool CanShowNavigationBar { get { return true; } }

        /// <summary>
        /// A snapshot is recorded before the change, and recording is suspended while the canvas
        /// rearranges. Signals are arranged only when the option is switched on and a canvas
        /// exists.
        /// </summary>
        public virtual bool AutoArrangeSignals
        {
            get { return _autoArrangeSignals; }
            set
            {
                if (_autoArrangeSignals != value)
                {
                    _workspace.ActionManager.Add(new SheetSnapshotAction(Lorvitor.CommonStrings.Strings.AutoArrange, this));
                    _workspace.ActionManager.SuspendRecording();
                    _autoArrangeSignals = value;
                    if (_autoArrangeSignals&& _signalCanvas!=null)
                        _signalCanvas.ArrangeSignals();
                    
                    _workspace.ActionManager.ResumeRecording();

                    if (StatusChanged != null)
                        StatusChanged(this, new SignalSheetArgs(this));
                }
            }
        }

        /// <summary>
        /// The repaint runs only once the container has a handle and the workspace is loaded. Any
        /// exception from it is discarded.
        /// </summary>
        public bool ShowScoringWatermark
        {
            get { return _showScoringWatermark; }
            set
            {
                _showScoringWatermark = value;
                try
                {
                    if (_container != null && _container.IsHandleCreated && _workspace.IsLoaded)
                        _container.Refresh();
                }
                catch
                { }
            }
        }

        public bool ShowEpochWatermark
        {
            get { return _showEpochWatermark; }
            set
            {
                _showEpochWatermark = value;
                try
                {
                    if (_container != null && _container.IsHandleCreated && _workspace.IsLoaded)
                        _container.Refresh();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// True when either watermark is on.
        /// </summary>
        public bool ShowWatermark
        {
            get { return ShowScoringWatermark || ShowEpochWatermark; }
        }

        /// <summary>
        /// StatusChanged fires only on a real change.
        /// </summary>
        public virtual bool LockLayout
        {
            get
            {
                return _lockLayout;
            }
            set
            {
                if (_lockLayout != value)
                {
                    _lockLayout = value;
                    if (StatusChanged != null)
                        StatusChanged(this, new SignalSheetArgs(this));
                }
            }
        }

        /// <summary>
        /// Empty hooks that derived sheets can override.
        /// </summary>
        public virtual void Activated()
        {
        }
        public virtual void Deactivated()
        {
        }

        /// <summary>
        /// Adds nothing until the workspace is loaded. Revert is enabled when the template is found
        /// by ID, or by the sheet name when the ID is missing or unknown. Update needs a linked
        /// template that is found and is not a system template. Clone is disabled for an empty
        /// sheet. Items are then added in fixed groups separated by separators.
        /// </summary>
        public void AddContextMenuItems(ToolStripItemCollection items)
        {
            if (!this._workspace.IsLoaded)
                return;
            var sheetTemplate = Workspace.Application.Templates.FindTemplate(this._basedOnSheetID);
            ToolStripMenuItem toolStripMenuItem1 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.RevertToTemplate, null, this.OnRevertToSheetTemplate);
            ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.UpdateTemplate, null, this.OnUpdateTemplate);
            ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.SyncTimeSheet, null, this.OnSynchTimeSheet);
            ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.CopySheetAsImage, null, this.OnCopySheetAsImage);
            ToolStripMenuItem toolStripMenuItem5 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.CloneSheet, null, this.OnCloneSheet);
            ToolStripMenuItem toolStripMenuItem6 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.Properties, null, this.OnSheetProperties);
            ToolStripMenuItem toolStripMenuItem7 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.CreateTemplate, null, this.OnCreateTemplateFromSheet);
            ToolStripMenuItem toolStripMenuItem8 = new ToolStripMenuItem(Lorvitor.CommonStrings.Strings.AddSignal);
            
            this.AddSignalsToMenu(toolStripMenuItem8);
            
            toolStripMenuItem3.Checked = this._isTimeSynced;
            if (this._basedOnSheetID == Guid.Empty || sheetTemplate == null)
            {
                if (Workspace.Application.Templates.FindTemplate(this._name) == null)
                    toolStripMenuItem1.Enabled = false;
                toolStripMenuItem2.Enabled = false;
            }
            if (sheetTemplate?.IsSystem == true)
                toolStripMenuItem2.Enabled = false;
            if (this.IsEmpty)
                toolStripMenuItem5.Enabled = false;

            items.Add(toolStripMenuItem5);
            items.Add(toolStripMenuItem7);
            items.Add(toolStripMenuItem2);
            items.Add(toolStripMenuItem1);

            items.Add(new ToolStripSeparator());
            items.Add(toolStripMenuItem4);

            items.Add(new ToolStripSeparator());
            items.Add(toolStripMenuItem3);

            items.Add(new ToolStripSeparator());
            items.Add(toolStripMenuItem8);

            items.Add(new ToolStripSeparator());
            items.Add(toolStripMenuItem6);
        }

        /// <summary>
        /// Fills the "add" submenu. Recording signals are sorted into acquired or scored,
        /// parameter, and derived groups, each under a divider. Event groups and, when allowed,
        /// marker types follow, and the two create-signal commands come last.
        /// </summary>
        void AddSignalsToMenu(ToolStripMenuItem addSignalItem)
        {
            var createDerivedSignalItem = new ToolStripMenuItem(
                Lorvitor.CommonStrings.Strings.AddDerivedSignal, Lorvitor.CommonImages.Images.Line_Graph_with_Markers,
                OnCreateDerivedSignal);

            var createReferencedSignalItem = new ToolStripMenuItem(
                Lorvitor.CommonStrings.Strings.AddReferenceSignal, null, OnCreateReferencedSignal);

            List<ISignal> signals = new List<ISignal>();
            List<ISignal> paramSignals = new List<ISignal>();
            List<ISignal> derivedSignals = new List<ISignal>();

            // Sort signals in their right menu subgroups.
            foreach (ISignal origin in Workspace.Recording.Signals)
            {
                // On overview sheets, a non-derived signal whose first session samples faster than
                // 20 is offered as a derived signal with a 30 s epoch: RMS for EMG types and mean
                // for the rest. If the wrapped signal matches one already in the recording, the
                // original is offered instead.
                ISignal signal = origin;
                if(IsOverviewSheet && signal.Info.SourceType != SourceType.Derived)
                {
                    PropertyBag properties = new PropertyBag();
                    properties["EpochSize"] = TimeSpan.FromSeconds(30);

                    if (signal.Sessions.Count > 0 && signal.Sessions[0].SamplingRate > 20)
                    {
                        if (signal.Info.Type.FullType.Contains("EMG"))
                        {
                            signal = Workspace.CustomDerivedSignals.CreateSignal("BraneRix.RMSSignal", properties, signal);
                        }
                        else
                        {
                            signal = Workspace.CustomDerivedSignals.CreateSignal("BraneRix.MeanSignal", properties, signal);
                        }
                    }
                    foreach (ISignal sig in Recording.Signals)
                    {
                        if (signal.IsMatch(sig))
                        {
                            signal = origin;
                            break;
                        }
                    }
                }

                // A source type that is not in these cases gets no menu entry.
                switch (signal.Info.SourceType)
                {
                    case SourceType.Parameter:
                        paramSignals.Add(signal);
                        break;
                    case SourceType.Acquired:
                    case SourceType.ManualScored:
                    case SourceType.ScorerOutput:
                        signals.Add(signal);
                        break;
                    case SourceType.Filtered:
                    case SourceType.Derived:
                    case SourceType.Imported:
                        derivedSignals.Add(signal);
                        break;
                }
            }

            // Add signals to the "Add Signal" menu and sort them into subgroups.
            if (signals.Count > 0)
            {
                addSignalItem.DropDownItems.Add(
                    new MenuDividerItem(Lorvitor.CommonStrings.Strings.Signals));
                foreach (ISignal signal in signals)
                {
                    AddSignalToMenu(addSignalItem, signal);
                }
            }
            if (paramSignals.Count > 0)
            {
                addSignalItem.DropDownItems.Add(
                    new MenuDividerItem(Lorvitor.CommonStrings.Strings.ParameterSignals));
                foreach (ISignal signal in paramSignals)
                {
                    AddSignalToMenu(addSignalItem, signal);
                }
            }
            if (derivedSignals.Count > 0)
            {
                addSignalItem.DropDownItems.Add(
                    new MenuDividerItem(Lorvitor.CommonStrings.Strings.DerivedSignals));
                foreach (ISignal signal in derivedSignals)
                {
                    AddSignalToMenu(addSignalItem, signal);
                }
            }

            // Add event groups and markers to context menu
            AddUsedMarkerTypes(addSignalItem, !LockToWholeRecording);

            addSignalItem.DropDownItems.Add(new ToolStripSeparator());
            addSignalItem.DropDownItems.Add(createDerivedSignalItem);
            addSignalItem.DropDownItems.Add(createReferencedSignalItem);

        }

        /// <summary>
        /// Lists every application event group, labelled by Label or by Name when Label is empty,
        /// and ticked when the sheet contains it. When onlyGroups is false, it also lists the
        /// active scoring's marker keys whose type is not scoring and is shown in the overview
        /// list. Each divider is added only before its first entry.
        /// </summary>
        private void AddUsedMarkerTypes(ToolStripMenuItem parentItem, bool onlyGroups)
        {
            bool eventGroupsAdded = false;
            foreach (IEventGroup markerGroup in Workspace.Application.Events.Groups)
            {
                var label = markerGroup.Label;
                if (string.IsNullOrEmpty(label))
                    label = markerGroup.Name;

                ToolStripMenuItem item = new ToolStripMenuItem(label);
                item.Tag = markerGroup;
                item.Click += OnAddMarkerGroupOrTypeFromMenu;
                if (Contains(markerGroup))
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
                if (!eventGroupsAdded)
                {
                    parentItem.DropDownItems.Add(new MenuDividerItem(Lorvitor.CommonStrings.Strings.EventGroups));
                    eventGroupsAdded = true;
                }
                parentItem.DropDownItems.Add(item);
            }

            bool eventTypesAdded = false;

            if (!onlyGroups)
            {
                foreach (MarkerKey markerKey in this.Workspace.Recording.Scorings.Active.MarkerKeys)
                {
                    IEventType type = Workspace.Application.Events.Types[markerKey.Type];

                    if (type.IsScoring || !type.Properties.ShowInOverviewList)
                        continue;

                    // The location text starts as the key's full type. It is replaced by the label
                    // of a recording signal whose type matches, and the last match wins.
                    string location = markerKey.Location.FullType;

                    foreach (ISignal signal in Workspace.Recording.Signals)
                        if (signal.Info.Type.IsMatch(markerKey.Location))
                            location = signal.Info.Label;

                    ToolStripMenuItem item = new ToolStripMenuItem(type.Properties.Label.TrimStart(' ') + " (" + location + ")");
                    item.Tag = markerKey;
                    item.Checked = Contains(markerKey);
                    if (!eventTypesAdded)
                    {
                        parentItem.DropDownItems.Add(new MenuDividerItem(Lorvitor.CommonStrings.Strings.Events));
                        eventTypesAdded = true;
                    }

                    item.Click += OnAddMarkerGroupOrTypeFromMenu;
                    parentItem.DropDownItems.Add(item);
                }
            }
        }


        /// <summary>
        /// The tick reflects membership at the time the menu was built, so a click on a ticked item
        /// removes and a click on an unticked item adds.
        /// </summary>
        private void OnAddMarkerGroupOrTypeFromMenu(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                IEventGroup eventGroup = item.Tag as IEventGroup;
                if (eventGroup != null)
                {
                    //check if signal is already in sheet.
                    if (!item.Checked)
                        this.Add(eventGroup);
                    else
                        this.Remove(eventGroup);
                }
                else
                {
                    MarkerKey markerKey = item.Tag as MarkerKey;
                    if (markerKey != null)
                    {
                        //check if signal is already in sheet.
                        if (!item.Checked)
                            this.Add(markerKey);
                        else
                            this.Remove(markerKey);
                    }
                }
            }
        }

        /// <summary>
        /// Ticked when any signal already on the sheet matches. The signal travels in Tag to the
        /// click handler.
        /// </summary>
        void AddSignalToMenu(ToolStripDropDownItem parentItem, ISignal signal)
        {
            ToolStripMenuItem newItem = new ToolStripMenuItem(signal.Info.Label, null);
            foreach (ISignal sigInfo in Signals)
            {
                if (sigInfo.IsMatch(signal))
                    newItem.Checked = true;
            }
            
            newItem.Tag = signal;
            newItem.Click += OnAddNewSignalToSheetFromMenu;
            parentItem.DropDownItems.Add(newItem);
        }
        
        void OnAddNewSignalToSheetFromMenu(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            if (item != null)
            {
                var signalInfo = item.Tag as ISignal;
                if (signalInfo != null)
                {
                    //check if signal is already in sheet.
                    if (!item.Checked)
                        this.Add(signalInfo);
                    else
                        this.Remove(signalInfo);
                }
            }
        }

        /// <summary>
        /// Copies this sheet through a temporary template holding the current model and name. The
        /// new sheet is added to the workspace before the template is applied to it, and it keeps
        /// the template as its CreateTemplate.
        /// </summary>
        void OnCloneSheet(object sender, EventArgs e)
        {
            var template = new SignalSheetTemplate();
            template.SheetModel = GetModel();
            template.IsOverviewSheet = IsOverviewSheet;
            template.Name = Name;
            ISheet newSheet = template.CreateSheet(Workspace);
            if (newSheet != null)
            {
                newSheet.Name = template.Name;
                newSheet.CreateTemplate = template;
                Workspace.Sheets.Add(newSheet, true);
                template.Apply(newSheet);
            }
        }
        
        /// <summary>
        /// The snapshot is taken before reverting, so one undo restores the old layout. Low is
        /// saved and restored, so the revert does not move the visible time. Exceptions are
        /// discarded, and recording resumes in every case because the resume call sits after the
        /// try.
        /// </summary>
        void OnRevertToSheetTemplate(object sender, EventArgs args)
        {
            this._workspace.ActionManager.Add(
                new SheetSnapshotAction(Lorvitor.CommonStrings.Strings.RevertSheetLayout, this));
            _workspace.ActionManager.SuspendRecording();
            try
            {
                DateTime currentTime = this.TimeAxis.Low;
                this.RevertToTemplate();
                this.TimeAxis.Low = currentTime;
            }
            catch
            { }
            
            _workspace.ActionManager.ResumeRecording();
        }

        void OnUpdateTemplate(object sender, EventArgs args)
        {
            try
            {
                UpdateTemplate();
            }
            catch
            { }
        }

        /// <summary>
        /// Toggles sync and repaints the parent of the sheet's control, which must exist.
        /// </summary>
        void OnSynchTimeSheet(object sender, EventArgs args)
        {
            this.IsTimeSynched = !IsTimeSynched;
            this.Control.Parent.Refresh();
        }

        void OnCopySheetAsImage(object sender, EventArgs args)
        {
            this.Copy();
        }
        
        /// <summary>
        /// The bitmap is the canvas width plus a 115-pixel label column, and the layer height plus
        /// 10. It is drawn on white with a light grey border. The caller owns and must dispose the
        /// returned image.
        /// </summary>
        public Image GetAsImage()
        {
            SizeF size = new SizeF(this.SignalCanvas.Size.Width + 115,
                                   this.SignalCanvas.LayersHeight + 10);
            Image image = new Bitmap((int)size.Width, (int)size.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                this.SignalCanvas.DrawTo(g, 115, true, false);
                g.ResetTransform();
                g.DrawRectangle(Pens.LightGray, 0f, 0f, size.Width - 1, size.Height - 1);
            }

            return image;
        }

        /// <summary>
        /// The image is disposed right after it is placed on the clipboard.
        /// </summary>
        public void Copy()
        {
            var image = GetAsImage();
            System.Windows.Forms.Clipboard.SetImage(image);
            image.Dispose();
        }

        /// <summary>
        /// The snapshot is created before the dialog, and recording is suspended while the dialog
        /// is open. The snapshot enters the history only on OK, and only after recording has
        /// resumed, so a cancelled dialog leaves no undo entry.
        /// </summary>
        void OnSheetProperties(object sender, EventArgs args)
        {
            HistoryAction action =
                new SheetSnapshotAction(Lorvitor.CommonStrings.Strings.SheetProperties, this);
            _workspace.ActionManager.SuspendRecording();
            bool success = _workspace.Dialogs.Show(DialogID.SheetProperties,this) == DialogResult.OK;
            if (success)
            {
                _workspace.ActionManager.ResumeRecording();
                this._workspace.ActionManager.Add(action);
            }
            else
            {
                _workspace.ActionManager.ResumeRecording();
            }
        }

        void OnCreateTemplateFromSheet(object sender, EventArgs args)
        {
            this.AddTemplateFromSheet();
        }
        
        /// <summary>
        /// Builds a template from the sheet and shows it in the new-template dialog. On OK the
        /// template is stored, remembered as CreateTemplate, and the sheet takes its name. That
        /// rename records an undo action when the sheet is in a workspace.
        /// </summary>
        public void AddTemplateFromSheet()
        {
            using (var dialog = new NewSignalTemplateDialog(_workspace.Application))
            {
                ISheetTemplate template = CreateTemplateFromSheet();
                dialog.Template = template;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _workspace.Application.Templates.AddTemplate(template);
                    this._createTemplate = template;
                    Name = template.Name;
                }
            }
        }
        
        /// <summary>
        /// When the sheet has content, the model and this sheet are both linked to the new
        /// template's ID. The thumbnail is 96 by 120 with the same 115-pixel label column.
        /// </summary>
        public ISheetTemplate CreateTemplateFromSheet()
        {
            SignalSheetTemplate template = new SignalSheetTemplate();
            template.SheetModel = GetModel();
            if (template.SheetModel != null)
            {
                template.SheetModel.SetBaseTemplateID(template.ID);
                _basedOnSheetID = template.ID;
            }
            template.IsOverviewSheet = this.IsOverviewSheet;
            template.Thumbnail = this.SignalCanvas.GetThumbnail(new Size(96, 120), 115);
            return template;
        }

        /// <summary>
        /// Additions and removals of all three kinds share SignalsAdded and SignalsRemoved. The
        /// args carry three arrays, and only one of them holds items. Each helper also raises
        /// StatusChanged.
        /// </summary>
        private void RaiseSignalAdded(ISignal[] signals)
        {
            SignalsAdded?.Invoke(this, new SignalItemsArgs(signals, new IEventGroup[0], new MarkerKey[0]));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseSignalsRemoved(ISignal[] signals)
        {
            SignalsRemoved?.Invoke(this, new SignalItemsArgs(signals, new IEventGroup[0], new MarkerKey[0]));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseSignalsAdded(ISignal[] signals)
        {
            SignalsAdded?.Invoke(this, new SignalItemsArgs(signals, new IEventGroup[0], new MarkerKey[0]));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseMarkerKeyAdded(MarkerKey[] keys)
        {
            SignalsAdded?.Invoke(this, new SignalItemsArgs(new ISignal[0], new IEventGroup[0], keys));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseMarkerKeyRemoved(MarkerKey[] keys)
        {
            SignalsRemoved?.Invoke(this, new SignalItemsArgs(new ISignal[0], new IEventGroup[0], keys));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseMarkerGroupAdded(IEventGroup[] groups)
        {
            SignalsAdded?.Invoke(this, new SignalItemsArgs(new ISignal[0], groups, new MarkerKey[0]));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        private void RaiseMarkerGroupRemoved(IEventGroup[] groups)
        {
            SignalsRemoved?.Invoke(this, new SignalItemsArgs(new ISignal[0], groups, new MarkerKey[0]));
            StatusChanged?.Invoke(this, new SignalSheetArgs(this));
        }

        public void RaiseSignalCollectionChanged()
        {
            this.SignalCollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public ISearchBoxModel SearchModel
        {
            get { return this._searchModel; }
        }
        
        /// <summary>
        /// Turning sync off stops playback. Turning it on adopts the workspace's synced playback
        /// mode and publishes this sheet's time at once.
        /// </summary>
        public bool IsTimeSynched
        {
            get { return _isTimeSynced; }
            set
            {
                if (_isTimeSynced != value)
                {
                    _isTimeSynced = value;
                    if (!_isTimeSynced)
                        PlayBackMode = PlayBackMode.None;
                    else
                    {
                        PlayBackMode = _workspace.SynchedPlaybackMode;
                        AxisTimeChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes to or unsubscribes from active-period changes on entering or leaving the
        /// workspace. A synced sheet adopts the workspace playback mode on either change.
        /// </summary>
        public bool InWorkspace
        {
            get { return _inWorkspace; }
            set
            {
                if (_inWorkspace != value)
                {
                    _inWorkspace = value;
                    if (IsTimeSynched)
                        PlayBackMode = _workspace.SynchedPlaybackMode;
                    if (_inWorkspace)
                    {
                        this._workspace.Periods.ActivePeriodChanged += this.OnActivePeriodChanged;
                    }
                    else
                    {
                        this._workspace.Periods.ActivePeriodChanged -= this.OnActivePeriodChanged;
                    }
                }
            }
        }

        public ISearchBoxController SearchController
        {
            get
            {
                return _searchController;
            }
        }
        internal void RaiseEmptyStateChanged()
        {
            EmptyStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanCalculateInBackground
        {
            get
            {
                return _canCalculateInBackground;
            }
            set
            {
                if (_canCalculateInBackground != value)
                {
                    _canCalculateInBackground = value;
                }
            }
        }

        /// <summary>
        /// Builds a canvas for off-screen use, such as bookmark rendering. Unlike the SignalCanvas
        /// setter, it does not subscribe to mouse-task changes.
        /// </summary>
        public void CreateSignalCanvas(Size size)
        {
            _signalCanvas = new SignalCanvas();
            _signalCanvas.Size = size;
            _signalCanvas.Initialize(this);
        }


        /// <summary>
        /// Moves an existing scoring caret back to the start of its epoch under the new size and
        /// makes it one new epoch long. Example: a caret at 22:00:45 with a 30 s epoch moves to
        /// 22:00:30. It then repaints if possible.
        /// </summary>
        public void EpochSizeChanged()
        {
            if (this._signalCanvas != null)
            {
                if (!_signalCanvas.ScoringCaret.IsEmpty)
                {
                    TimeSpan offset = TimeSpan.FromTicks(_signalCanvas.ScoringCaret.From.Ticks % _workspace.EpochSize.Ticks);
                    DateTime peroid = _signalCanvas.ScoringCaret.From;
                    peroid = peroid - offset;
                    _signalCanvas.ScoringCaret = new ScoringCaret(peroid, _workspace.EpochSize);
                }
            }
            if (_container == null || !_workspace.IsLoaded)
                return;
            _container.Refresh();
        }

        void OnActivePeriodChanged(object sender, EventArgs e)
        {
            this.ActivePeriodChanged();
        }

        /// <summary>
        /// When visible, the axis takes the new period, with its start aligned by
        /// ConstraintToEpochSize, and the change is raised. When hidden, the axis handlers are
        /// detached while the range is set, so no sync time is pushed and no selection is cleared.
        /// The change is then marked pending for the next activation. Exceptions are discarded.
        /// </summary>
        protected virtual void ActivePeriodChanged()
        {
            try
            {
                RecordingPeriod period = _workspace.Periods.Active;
                if (IsVisible)
                {
                    _timeAxis.SetMinMax(_workspace.ConstraintToEpochSize(period.From), period.To);
                    _timeAxis.RaiseTimeAxisChanged();
                }
                else
                {
                    _activePeriodChangePending = true;
                    _timeAxis.AxisTimeChanged -= this.OnAxisTimeChanged;
                    _timeAxis.AxisSpanChanged -= this.OnAxisSpanChanged;
                    _timeAxis.TimeMarkerChanged -= this.OnTimeMarkerChanged;
                    _timeAxis.SetMinMax(_workspace.ConstraintToEpochSize(period.From), period.To);

                    _timeAxis.AxisTimeChanged += this.OnAxisTimeChanged;
                    _timeAxis.AxisSpanChanged += this.OnAxisSpanChanged;
                    _timeAxis.TimeMarkerChanged += this.OnTimeMarkerChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Printer settings are created on first use and kept for Print. Page settings chosen with
        /// OK go to the sheet's print document.
        /// </summary>
        public virtual void PageSetup()
        {
            PageSetupDialog dlg = new PageSetupDialog();
            if (_printerSettings == null)
            {
                _printerSettings = new PrinterSettings();
            }
            dlg.PrinterSettings = _printerSettings;
            dlg.PageSettings = _printDocument.DefaultPageSettings;
            if (dlg.ShowDialog() == DialogResult.OK)
                _printDocument.DefaultPageSettings = dlg.PageSettings;
            dlg.Dispose();
        }

        /// <summary>
        /// Suggests a file named after the sheet in the recording's storage directory. The dialog
        /// is owned by the active sheet's control.
        /// </summary>
        public virtual void ShowExportDialog()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.AddExtension = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "*.emf";
                dlg.Filter = Lorvitor.CommonStrings.Strings.ImageFilter2;
                dlg.AddExtension = true;
                dlg.FileName = this.Workspace.Recording.Storage.Directory + "\\" + this.Name;
                dlg.Title = Lorvitor.CommonStrings.Strings.ExportOverviewSheet;
                if (dlg.ShowDialog(this.Workspace.ActiveSheet.Control) == DialogResult.OK)
                    this.Export(dlg.FileName);
            }
        }

        /// <summary>
        /// No extension or ".emf" writes a metafile. ".png" writes a bitmap the canvas width plus
        /// 115 wide and the layer height tall. Any other extension writes nothing and raises no
        /// SheetExported.
        /// </summary>
        public virtual void Export(string path)
        {
            using (Graphics g = this.Control.CreateGraphics())
            {
                string extension = Path.GetExtension(path);
                //meta file
                if (string.IsNullOrEmpty(extension) || extension == ".emf")
                {
                    using (Metafile file = new Metafile(path, g.GetHdc()))
                    {
                        using (Graphics fg = Graphics.FromImage(file))
                        {
                            //+115 because this is standard overview left row width
                            this.SignalCanvas.DrawSignalSheet(fg, 115, false, false);
                        }
                    }
                    g.Dispose();
                    this.RaiseSheetExported(path);
                    return;
                }
                else if (extension == ".png")
                {
                    Image image = new Bitmap((this.SignalCanvas.Size.Width + 115), this.SignalCanvas.LayersHeight);
                    using (Graphics fg = Graphics.FromImage(image))
                    {
                        this.SignalCanvas.DrawSignalSheet(fg, 115, false, false);
                        image.Save(path, ImageFormat.Png);
                        this.RaiseSheetExported(path);
                    }
                }
            }
        }

        /// <summary>
        /// Empty here and available for override.
        /// </summary>
        public virtual void GenerateAndExportSilent(string path)
        {
        }

        public virtual bool CanExport
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanPrint
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The content is ignored, and the normal interactive print runs.
        /// </summary>
        public virtual void Print(byte[] content)
        {
            Print();
        }

        /// <summary>
        /// Forces landscape and uses new settings if none are stored. The settings are kept only
        /// after a confirmed print. A failure is logged and shown in a message box when a control
        /// exists. SheetPrinted is raised after the dialog closes, whether it was confirmed,
        /// cancelled or failed.
        /// </summary>
        public virtual void Print()
        {
            PrintDialog dlg = new PrintDialog();

            PrinterSettings settings = _printerSettings;
            if (_printerSettings == null)
            {
                settings = new PrinterSettings();
            }
            settings.DefaultPageSettings.Landscape = true;
            dlg.PrinterSettings = settings;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    SheetPrintDocument print = new SheetPrintDocument();
                    print.Initialize(this);
                    print.PrinterSettings = dlg.PrinterSettings;
                    _printerSettings = print.PrinterSettings;
                    print.Print();
                }
                catch (Exception e)
                {
                    _logger.Error("Error when printing signal sheet", e);

                    if (Control != null)
                    {
                        Lorvitor.SystemUI.MessageBoxEx.Show(Control,
                            string.Format("{0}\r\n{1}", Lorvitor.CommonStrings.Strings.PrintingFailed, e.Message),
                            Lorvitor.CommonStrings.Strings.PrintingFailedCaption, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
            }
            dlg.Dispose();
            RaiseSheetPrinted();
        }

        protected void RaiseSheetPrinted()
        {
            SheetPrinted?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseSheetExported(string path)
        {
            SheetExported?.Invoke(this, new SheetExportArgs(path));
        }

        /// <summary>
        /// Colour changes repaint only a built container in a loaded workspace.
        /// </summary>
        void OnSheetColorsChanged(object sender, EventArgs e)
        {
            if (_container == null || !_workspace.IsLoaded)
                return;
            _container.Refresh();
        }

        private void OnCreateDerivedSignal(object sender, EventArgs args)
        {
            _workspace.Dialogs.Show(DialogID.DerivedSignal);
        }

        private void OnCreateReferencedSignal(object sender, EventArgs args)
        {
            _workspace.Dialogs.Show(DialogID.ReferencedSignal);
        }


        public object Tag { get; set; }

        public ISheetTemplate CreateTemplate
        {
            get { return _createTemplate; }
            set { _createTemplate = value; }
        }

        public virtual ISheetViewGroup CreateDefaultSheetGroup(ISheetView[] views)
        {
            return new SheetViewGroup(views);
        }

        public bool CanShowSleepScoring
        {
            get { return !LockToWholeRecording; }
        }

        public string SearchText { get; set; }

        /// <summary>
        /// Turning swipe on puts the axis low end at the device clock's now and the high end at the
        /// recording stop time plus one window. The marker starts at zero.
        /// </summary>
        public bool SwipeMode
        {
            get { return _swipeMode; }
            set
            {
                if (_swipeMode != value)
                {
                    _swipeMode = value;
                    if (_swipeMode)
                    {
                        this._timeAxis.SetCurrentAndMaxTime(Workspace.Recording.StopTime + this._timeAxis.WindowSpan, DeviceClock.Now);
                        _timeAxis.TimeMarker = new TimeSpan(0);
                    }
                    SwipeModeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// First each online signal view refreshes its data. Then, only with playback off, Max
        /// grows to the recording stop time but not below the current Max, and is capped at the end
        /// of a partial active period. Example: Max 23:00, stop 23:05 and active period end 23:03
        /// give 23:03.
        /// </summary>
        public void UpdateWithNewData()
        {
            if (this._signalCanvas?.Views == null)
                return;
            foreach (var sheetView in this._signalCanvas.Views)
            {
                var newDataSignalView = sheetView as ISignalView;
                if (newDataSignalView == null)
                    continue;
                if (newDataSignalView.Signal == null)
                    continue;
                if (newDataSignalView.Signal.IsOnline)
                    newDataSignalView.UpdateWithNewData();
            }

            if (this.PlayBackMode != PlayBackMode.None || this._timeAxis == null || this._workspace?.Recording?.Signals == null)
                return;

            DateTime stopTime = _workspace.Recording.Signals.StopTime;
            if (_timeAxis.Max > stopTime)
                stopTime = _timeAxis.Max;

            if (this._workspace.Periods?.Active != null &&
                !this._workspace.Periods.Active.IsWholeRecordingPeriod &&
                stopTime > this._workspace.Periods.Active.To)
                stopTime = this._workspace.Periods.Active.To;
            this._timeAxis.SetMinMax(this._timeAxis.Min, stopTime);
        }

        /// <summary>
        /// Editing is only offered once the workspace is loaded.
        /// </summary>
        public bool CanEditSubject
        {
            get
            {
                if (!_workspace.IsLoaded)
                    return false;

                return true;
            }
        }

        public bool IsBordered
        {
            get
            {
                return _isBordered;
            }
            set
            {
                if (this.IsBordered != value)
                {
                    _isBordered = value;
                }
            }
        }

        /// <summary>
        /// Recording status changes may start follow playback.
        /// </summary>
        public void NotifyRecordingStatusChanged()
        {
            StartPlaybackIfReady();
        }

        /// <summary>
        /// Acts only when the device records, this is the workspace's active sheet, and playback is
        /// off. A synced sheet switches the workspace-wide synced mode to follow, and an unsynced
        /// sheet switches only its own mode.
        /// </summary>
        void StartPlaybackIfReady()
        {
            // If we can start...
            if (_workspace.CurrentDevice.IsRecording() && ReferenceEquals(Workspace.ActiveSheet, this) && PlayBackMode == PlayBackMode.None)
            {
                if (this.IsTimeSynched)
                    _workspace.SynchedPlaybackMode = PlayBackMode.RealTimeFollow;
                else
                {
                    PlayBackMode = PlayBackMode.RealTimeFollow;
                }
            }
        }

        /// <summary>
        /// Locks the marker to the end only in real-time mode while the recording is live. Any mode
        /// other than None becomes the resume mode.
        /// </summary>
        public PlayBackMode PlayBackMode
        {
            get { return _playBackMode; }
            set
            {
                if (_playBackMode == value)
                    return;

                _playBackMode = value;
                _timeAxis.LockTimeMarkerToEnd = _playBackMode == PlayBackMode.RealTime && _workspace.Recording.Signals.IsRecording;

                if (_playBackMode != PlayBackMode.None)
                    this.ResumePlayBackMode = _playBackMode;
                else if (_workspace.CurrentDevice.IsRecording())
                {
                    // Stopping while recording centres the marker, for example at 15 s in a 30 s
                    // window.
                    TimeAxis.TimeMarker = TimeSpan.FromSeconds(TimeAxis.WindowSpan.TotalSeconds / 2);
                }
                IPlaybackTimerService service =
                    (IPlaybackTimerService)_workspace.GetService(typeof(IPlaybackTimerService));
                // None stops the timer. The four moving modes start it with an interval of 15.
                // Without a timer service, only the event is raised.
                if (_playBackMode == PlayBackMode.None)
                {
                    if (service != null)
                        service.StopPlaybackTimer();
                }
                else if (_playBackMode == PlayBackMode.SynchedOnline ||
                    _playBackMode == PlayBackMode.RealTime ||
                    _playBackMode == PlayBackMode.RealTimeFollow ||
                    _playBackMode == PlayBackMode.Swipe)
                {
                    if (service != null)
                    {
                        service.PlaybackInterval = 15;
                        service.StartPlaybackTimer(this);
                    }
                }
                this.PlayBackModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Synced sheets pause and resume through the workspace's synced mode, so every synced
        /// sheet follows. Unsynced sheets change only their own mode. Resuming uses
        /// ResumePlayBackMode.
        /// </summary>
        public void TogglePlaybackPause()
        {
            if (_playBackMode == PlayBackMode.None)
            {
                // Resume playback.
                if (this.IsTimeSynched)
                    _workspace.SynchedPlaybackMode = this.ResumePlayBackMode;
                else
                    PlayBackMode = this.ResumePlayBackMode;
            }
            else
            {
                // Pause playback.
                if (this.IsTimeSynched)
                    _workspace.SynchedPlaybackMode = PlayBackMode.None;
                else
                    this.PlayBackMode = PlayBackMode.None;
            }
        }

        public Guid SheetGuid { get; set; }

        /// <summary>
        /// Only runs against a saved model on a loaded sheet. For each incoming signal the sheet
        /// does not yet contain, every saved view model is offered to RestoreModel, and any success
        /// sets addModel. Signal views are then notified. During a live recording the whole sheet
        /// is restored and repainted. Layout stays suspended throughout.
        /// </summary>
        public void NewSignalsInRecording(IEnumerable<ISignal> signals)
        {
            bool addModel = false;

            _signalCanvas?.SuspendLayout();

            if (this._model != null && IsLoaded)
            {
                foreach (var signal in signals)
                {
                    if (this.Contains(signal))
                        continue;
                    foreach (SheetViewModel signalViewModel in this._model.Views)
                        addModel |= _model.RestoreModel(signalViewModel, this, true);
                }
            }

            if (addModel && this._signalCanvas != null)
            {
                foreach (var view in _signalCanvas.Views)
                {
                    var signalView = view as ISignalView;
                    if (signalView != null)
                    {
                        signalView.NotifyNewSignalAdded();
                    }
                }
            }

            if (addModel && this.Recording.Signals.IsRecording && this._model != null)
            {
                this._model.RestoreSheet(this, true, true, false);
                this._container?.Refresh();
            }

            _signalCanvas?.ResumeLayout();
        }

        public BraneRix.SignalSheets.Model.SignalSheet SheetModel
        {
            get { return this._model; }
            set { this._model = value; }
        }

        /// <summary>
        /// Builds a temporary sheet from the current model with an off-screen canvas of 11.75 by
        /// 8.25 inches at the screen DPI and background calculation off. It copies the visible
        /// range and renders it with a 115-pixel label column as the screenshot. The bookmark is
        /// stamped with the axis centre.
        /// </summary>
        public Task AddBookmark(string description)
        {
            var template = new SignalSheetTemplate();
            template.SheetModel = GetModel();
            template.IsOverviewSheet = IsOverviewSheet;
            ISignalSheet bookmarkSheet = (ISignalSheet)template.CreateSheet(_workspace);

            Graphics g = _container.CreateGraphics();
            SizeF size = new SizeF(g.DpiY * 11.75f, g.DpiX * 8.25f);
            g.Dispose();

            bookmarkSheet.CreateSignalCanvas(Size.Truncate(size));
            bookmarkSheet.CanCalculateInBackground = false;
            template.Apply(bookmarkSheet);
            bookmarkSheet.TimeAxis.SetMinMax(this.TimeAxis.Low, this.TimeAxis.High);
            bookmarkSheet.TimeAxis.Low = this.TimeAxis.Low;
            bookmarkSheet.TimeAxis.WindowSpan = this.TimeAxis.WindowSpan;
            bookmarkSheet.TimeAxis.SetAxisWidth(bookmarkSheet.SignalCanvas.Size.Width,false);

            SizeF outSize = new SizeF(bookmarkSheet.SignalCanvas.Size.Width + 115, size.Height);
            Image image = new Bitmap((int)outSize.Width, (int)outSize.Height, PixelFormat.Format32bppPArgb);
            using (Graphics fg = Graphics.FromImage(image))
            {
                fg.Clear(Color.White);
                bookmarkSheet.SignalCanvas.DrawBookmark(fg, 115, true, false);
                fg.ResetTransform();
            }

            var time = TimeAxis.Center;
            // CreateTemplateFromSheet also relinks this sheet to the new template's ID whenever
            // the sheet has content.
            var currentSheetTemplate = CreateTemplateFromSheet();
            var commonTemplate = new CommonTemplateDescription(currentSheetTemplate);
            var bookmark = new Bookmark(
                time,
                description,
                true,
                currentSheetTemplate.ID.ToString(),
                System.Guid.NewGuid().ToString()
            );
            var bookmarkImage = new BookmarkImage(image, bookmark.Guid);
            bookmark.Screenshot = bookmarkImage;
            bookmark.TemplateDescription = commonTemplate;
            bookmark.Metadata = new List<IBookmarkSignalMetaData>();
            
            // Stores one metadata entry per canvas view, with its signal type and axis range. The
            // cast assumes every view's model is a SheetViewModel.
            foreach (var view in this.SignalCanvas.Views)
            {
                var signalViewModel = (SheetViewModel)view.GetModel();
                var axis = signalViewModel.GetAxis();
                bookmark.Metadata.Add(new BookmarkSignalMetaData()
                {
                    SignalType = signalViewModel.GetSignalType().ToString(),
                    AxisMin = axis.Item1,
                    AxisMax = axis.Item2
                });
            }
            _workspace.Bookmarks.AddBookmark(bookmark);

            // All work runs synchronously, so the returned task is already complete.
            return Task.CompletedTask;
        }

        public Image TabImage
        {
            get { return null; }
        }

        public int ViewIndex { get; set; }
        public SheetLink SheetLink { get; set; }

        public bool SingleClickScoring
        {
            get { return _singleClickScoring; }
            set
            {
                if (_singleClickScoring != value)
                {
                    _singleClickScoring = value;
                    this.SingleClickScoringChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool UndoAvailable => _workspace.ActionManager.UndoAvailable;

        public bool RedoAvailable => _workspace.ActionManager.RedoAvailable;

        public bool MainSheet => false;

        public int NewDataTimerInterval => 100;

        public int GroupCategory => 200;

        public void UndoAction() => _workspace.ActionManager.Undo();

        public void RedoAction() => _workspace.ActionManager.Redo();

        /// <summary>
        /// A deferred action, run by UpdatePendingTasks once more than RunAfter has passed since
        /// DateAdded.
        /// </summary>
        private class PendingTask
        {
            public Guid ID;
            public Action Action;
            public DateTime DateAdded;
            public TimeSpan RunAfter;
        }

        private readonly List<PendingTask> _pendingTasks = new List<PendingTask>();

        /// <summary>
        /// An ID that is already queued is ignored and the first action is kept. PendingTaskAdded
        /// is raised only when a task is actually queued.
        /// </summary>
        public void AddPendingTask(Guid id, Action action, TimeSpan span)
        {
            foreach (var task in _pendingTasks.ToList())
                if (task.ID == id)
                    return;
            _pendingTasks.Add(new PendingTask()
            {
                ID = id,
                Action = action,
                DateAdded = DateTime.Now,
                RunAfter = span
            });
            PendingTaskAdded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs and removes each task whose age strictly exceeds its RunAfter. A task added at
        /// 10:00:00 with 2 s runs on a call after 10:00:02, not at exactly 10:00:02. The loop walks
        /// a copy, so removal is allowed. NoMorePendingTasks fires on every call that finds the
        /// list empty.
        /// </summary>
        public void UpdatePendingTasks()
        {
            var time = DateTime.Now;
            foreach (var task in _pendingTasks.ToList())
            {
                if (time - task.DateAdded > task.RunAfter)
                {
                    task.Action();
                    _pendingTasks.Remove(task);
                }
            }
            if (_pendingTasks.Count == 0)
                NoMorePendingTasks?.Invoke(this, EventArgs.Empty);
        }

        public bool ShowTab { get; set; }

        /// <inheritdoc />
        public bool CanRename => true;
        /// <summary>
        /// Shows the sheet name.
        /// </summary>
        public override string ToString() => Name;
    }
}
