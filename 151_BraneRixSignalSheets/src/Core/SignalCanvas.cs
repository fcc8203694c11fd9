/*
 * Hosts the drawing surface of a signal sheet. It builds four layers in this order: a background
 * layer with the time axis and scoring view, a layer of trace and sheet views, a marker layer, and
 * a foreground layer for selections and the marker-type bar. It creates or removes one view for
 * each signal, marker group or marker key the sheet reports through its events, and keeps the
 * focused trace, selections, scoring caret and focus marker in step with the sheet. Mouse and key
 * handlers lead to mouse tasks, scoring, marker deletion and zoom, and marker edits go through
 * ScoreActionWrapper inside ActionManager transactions. The same drawing code also paints the axis
 * pane and renders thumbnails and print or export images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Events.Custom;
using Lorvitor.CommonImages.Log;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.Impedance;
using Lorvitor.ComponentModel.Properties;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Extensions;
using BraneRix.UI.Core.Polygons;
using BraneRix.UI.Forms.Controls;
using ISheetView = Lorvitor.ApplicationModel.ISheetView;
using View = BraneRix.SignalSheets.Drawing.View;

namespace BraneRix.SignalSheets.Core {
	/// <summary>
	/// ISelectedAreas is served by the foreground SelectionViews: its Add, Clear and Items map onto
	/// AddSelection, ClearSelections and Selections. Initialize must attach a sheet before most
	/// members are used, because they read _signalSheet directly.
	/// </summary>
	public class SignalCanvas : Canvas, ISignalCanvas, ISelectedAreas {
		#region Private Fields

		/// <summary>
		/// Pixel tolerance on each side of a view edge. Within this distance, FindView reports a
		/// resize zone (SizeN or SizeS) instead of the view body.
		/// </summary>
		private const int HitLocationMargin = 6;

		/// <summary>
		/// Set only through Initialize. BackColor, Draw, the focus setter and most handlers read it
		/// without a null check.
		/// </summary>
		private ISignalSheet _signalSheet;

		private readonly TimeAxisView _timeAxisView;
		private ScoringView _scoringView;
		private BackgroundLayer _backgroundLayer;
		private ForegroundLayer _foregroundLayer;
		private SignalLayer _signalLayer;
		private MarkerLayer _markerLayer;
		/// <summary>
		/// Focus is kept as the existence of this SelectionView: FocusView returns its
		/// SelectedView, and null here means no trace has focus.
		/// </summary>
		private SignalSelection _traceSelectionView;
		private MarkerTypeView _markerTypeView;
		/// <summary>
		/// Set by the XLocation setter and cleared by UpdatePixelBounds, so trace pixel bounds are
		/// recomputed once after a horizontal scroll rather than on every change.
		/// </summary>
		private bool _invalidatePixelBounds;
		private readonly PolygonFetcher _polygonFetcher;
		private readonly BitmapFetcher _bitmapFetcher;
		/// <summary>
		/// ZoomToArea pushes the current axis window before it zooms in. ZoomBack pops one level,
		/// and ZoomOut jumps to the oldest entry without popping it.
		/// </summary>
		private readonly Stack<Period> _zoomStack;
		private readonly List<CompareScoringView> _compareViews;
		/// <summary>
		/// Kept between Tab presses so FindNextMarker and FindPreviousMarker can step on from the
		/// last hit instead of searching again from the axis edge.
		/// </summary>
		private IMarkerIterator _markerIterator;
		private bool _drawAxisPaneBorders = true;
		private int _splitSize = 300;
		/// <summary>
		/// Written only through the FocusMarker setter, which also pushes the value into the
		/// sheet's SelectedMarker.
		/// </summary>
		private Marker _focusMarker;
		private bool _topDockOpen, _bottomDockOpen;
	    private bool _scaleAllInProgress;
		/// <summary>
		/// Read from the workspace in Initialize each time the sheet changes. GetFindFilter
		/// subtracts it, so matching markers are skipped by Tab navigation.
		/// </summary>
		private Expression _subMarkersExpression;

		#endregion

	    private static ILog _logger = LogManager.GetLogger(typeof(SignalCanvas));

	    /// <summary>
	    /// Loaded once for the type from embedded resources. LoadCursor returns null when the
	    /// resource is missing, so these fields may hold null.
	    /// </summary>
	    public static Cursor EventSelectionCursor = LoadCursor("EventSelect");
		public static Cursor SignalMoveCursor = LoadCursor("SignalMove");
		public static Cursor ArrowAxisLocked = LoadCursor("ArrowAxisLocked");

		/// <summary>
		/// The layers exist from construction on, but no sheet is attached until Initialize runs.
		/// _timeAxisView is created before AddLayers because the background layer takes it as an
		/// argument.
		/// </summary>
		public SignalCanvas() {
			_zoomStack = new Stack<Period>();
			_compareViews = new List<CompareScoringView>();
			_polygonFetcher = new PolygonFetcher();
			_bitmapFetcher = new BitmapFetcher();
			_invalidatePixelBounds = false;
			_timeAxisView = new TimeAxisView();
			AddLayers();
		}

		#region Public Methods

		/// <summary>
		/// Event wiring changes only when a different sheet is passed. Calling it again with the
		/// same sheet only reapplies the whole-recording text style below, and passing null
		/// detaches the old sheet and clears the layers' Document.
		/// </summary>
		public virtual void Initialize(ISignalSheet signalSheet) {
			if (_signalSheet != signalSheet) {
				if (_signalSheet != null) {
					_signalSheet.SignalsAdded -= OnSignalsAddedToDocument;
					_signalSheet.SignalsRemoved -= OnSignalRemovedFromDocument;
					_signalSheet.ActiveSignalChanged -= OnDocumentActiveSignalChanged;
					_signalSheet.TimeAxis.AxisSpanChanged -= TimeAxis_AxisSpanChanged;
					_signalSheet.TimeAxis.TimeMarkerChanged -= OnTimeAxisTimeMarkerChanged;
					_signalSheet.SwipeModeChanged -= OnSignalSheetSweepModeChanged;
					_signalSheet.SingleClickScoringChanged -= OnSingleClickScoringChanged;
					_signalSheet.Workspace.DeviceStatusChanged -= OnWorkspaceDeviceStatusChanged;
					// The time axis view is unhooked from the old sheet's axis here and rebound
					// further down, once the new sheet is known to be non-null.
					_timeAxisView.TimeAxis = null; 
				}

				_signalSheet = signalSheet;
				// Both layers get the new value even when it is null, so they stop drawing the old
				// sheet's content.
				_signalLayer.Document = signalSheet;
				_markerLayer.Document = signalSheet;

				if (_signalSheet != null) {
					_scoringView.Visible = signalSheet.CanShowSleepScoring;
					// Sheets locked to the whole recording draw the time axis without its fill and
					// pass the lock on to the axis view.
					_timeAxisView.RenderFill = !signalSheet.LockToWholeRecording;
					_signalSheet.SignalsAdded += OnSignalsAddedToDocument;
					_signalSheet.SignalsRemoved += OnSignalRemovedFromDocument;
					_signalSheet.ActiveSignalChanged += OnDocumentActiveSignalChanged;
					_signalSheet.TimeAxis.TimeMarkerChanged += OnTimeAxisTimeMarkerChanged;
					_signalSheet.SwipeModeChanged += OnSignalSheetSweepModeChanged;
					_signalSheet.SingleClickScoringChanged += OnSingleClickScoringChanged;
					_signalSheet.SelectedMarkerChanged += _signalSheet_SelectedMarkerChanged;
					_signalSheet.TimeAxis.AxisSpanChanged += TimeAxis_AxisSpanChanged;
					_signalSheet.Workspace.DeviceStatusChanged += OnWorkspaceDeviceStatusChanged;
					_timeAxisView.TimeAxis = _signalSheet.TimeAxis;
					_timeAxisView.LockToWholeRecording = signalSheet.LockToWholeRecording;
					_subMarkersExpression = AppUtilities.GetSubMarkerExpression(_signalSheet.Workspace);
				}
			}

			// This style is applied to the shared TextStyle object. Nothing in this method sets it
			// back when a later sheet is not locked.
			if (_signalSheet != null && _signalSheet.LockToWholeRecording) {
				_timeAxisView.TextStyle.TextColor = Color.DarkBlue;
				_timeAxisView.TextStyle.Bold = true;
			}
		}

		private void OnWorkspaceDeviceStatusChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// Turning single-click scoring off removes the marker-type bar. Turning it on clears
		/// selections only when no mouse task is running, and adds the bar only when the active
		/// signal has a view. The active view is then redrawn to show the change.
		/// </summary>
		private void OnSingleClickScoringChanged(object sender, EventArgs e) {
			var view = ((ISignalCanvas)this).GetView(_signalSheet.ActiveSignal);
			if (!_signalSheet.SingleClickScoring) {
				if (_markerTypeView != null)
					RemoveMarkerTypeView();
			}
			else {
				if (Display.CurrentMouseTask == null) {
					ClearSelections();
				}
				if (view != null) {
					AddMarkerTypeView();
				}
			}
			if (view != null) {
				view.Redraw();
			}
		}

		private void OnTimeAxisTimeMarkerChanged(object sender, EventArgs e) {
			// During sweep playback the time axis is redrawn on every marker move so the sweep
			// position is painted.
			if (_signalSheet.PlayBackMode == PlayBackMode.SweepForward || _signalSheet.PlayBackMode == PlayBackMode.SweepReverse) {
				_timeAxisView.Redraw();
			}
			// TimeMarker is an offset from the axis Low, so adding them gives the absolute time.
			// Each SignalView passes it to its impedance periods, and DrawTraceGroup reads the
			// resulting sensor state to decide the wavy underline under a label.
			var time = _timeAxisView.TimeAxis.Low + _timeAxisView.TimeAxis.TimeMarker;

			foreach (View view in _signalLayer.Views) {
				var signalView = view as SignalView;
				if (signalView != null) {
					signalView.ImpedancePeriods.TimeMarkerChanged(time);
				}
			}
		}

		/// <summary>
		/// Only SweepForward starts swiping. Any other mode, SweepReverse included, sends
		/// OnStopSwiping to the views and turns off axis swipe mode.
		/// </summary>
		private void OnSignalSheetSweepModeChanged(object sender, EventArgs e) {
			if (_signalSheet.PlayBackMode == PlayBackMode.SweepForward) {
				_timeAxisView.SwipeMode = true;
				foreach (View view in _signalLayer.Views) {
					var signalView = view as ISignalView;
					if (signalView != null) {
						signalView.OnStartSwiping();
					}
				}
			}
			else {
				_timeAxisView.SwipeMode = false;
				foreach (View view in _signalLayer.Views) {
					var signalView = view as ISignalView;
					if (signalView != null) {
						signalView.OnStopSwiping();
					}
				}
			}
		}

		/// <summary>
		/// When the sheet selects a marker that is not the focus marker, the marker-type bar is
		/// removed. RemoveMarkerTypeView leaves the bar in place while single-click scoring is on.
		/// </summary>
		private void _signalSheet_SelectedMarkerChanged(object sender, MarkerSelectionArgs e) {
			if (_focusMarker == null || _focusMarker.CompareTo(_signalSheet.SelectedMarker) != 0) {
				RemoveMarkerTypeView();
			}
		}

		/// <summary>
		/// Lets every signal view react to a new axis span before the whole canvas is redrawn.
		/// </summary>
		public void OnAxisSpanChanged() {
			foreach (View view in _signalLayer.Views) {
				var signalView = view as ISignalView;
				if (signalView != null) {
					signalView.OnTimeAxisSpanChanged();
				}
			}
			Redraw();
		}

		/// <summary>
		/// Each change to the compare list republishes it as a new array on the background layer,
		/// raises CompareScoringsViewChanged and redraws. DrawAxisPane also reads _compareViews to
		/// paint one label row per group.
		/// </summary>
		public void AddScoringCompareGroup(IScoringGroup group) {
			var compareView = new CompareScoringView(this, group);
			_compareViews.Add(compareView);
			_backgroundLayer.CompareScoringViews = _compareViews.ToArray();
			if (CompareScoringsViewChanged != null) {
			    CompareScoringsViewChanged(this, EventArgs.Empty);
			}
			Redraw();
		}

		/// <summary>
		/// Removes the first view whose group name matches and stops, because the list may not be
		/// enumerated after it is modified. An unknown name leaves the list unchanged, but
		/// listeners are still notified and the canvas redraws.
		/// </summary>
		public void RemoveCompareScoringGroup(string name) {
			foreach (var compareView in _compareViews) {
				if (compareView.ScoringGroup.Name == name) {
					_compareViews.Remove(compareView);
					break;
				}
			}
			_backgroundLayer.CompareScoringViews = _compareViews.ToArray();
			if (CompareScoringsViewChanged != null) {
			    CompareScoringsViewChanged(this, EventArgs.Empty);
			}
			Redraw();
		}

		public void ClearCompareScoringGroups() {
			_compareViews.Clear();
			_backgroundLayer.CompareScoringViews = _compareViews.ToArray();
			if (CompareScoringsViewChanged != null) {
			    CompareScoringsViewChanged(this, EventArgs.Empty);
			}
			Redraw();
		}

		/// <summary>
		/// Builds a fresh array on each call, in the order the groups were added.
		/// </summary>
		public IScoringGroup[] CompareScoringGroups {
			get {
				var groups = new List<IScoringGroup>();
				foreach (var compareView in _compareViews) {
					groups.Add(compareView.ScoringGroup);
				}
				return groups.ToArray();
			}
		}

		#endregion

		#region Private Event Handlers

		/// <summary>
		/// Runs only for a visible sheet. After redrawing, it records a TimeSpanAction holding the
		/// old span, the new span and the current axis center in the workspace ActionManager, so a
		/// hidden sheet's span changes are not recorded.
		/// </summary>
		private void TimeAxis_AxisSpanChanged(object sender, AxisSpanArgs args) {
			if (_signalSheet != null && _signalSheet.IsVisible) {
				Redraw();
				var action = new TimeSpanAction(args.OldSpan, args.NewSpan, _signalSheet.TimeAxis.Center);
				_signalSheet.Workspace.ActionManager.Add(action);
			}
		}

		/// <summary>
		/// The match test keeps the current focus when it already shows the new signal. If the
		/// FocusView setter's own assignment of ActiveSignal raises this event again, the same test
		/// stops there.
		/// </summary>
		private void OnDocumentActiveSignalChanged(object sender, SignalSelectionArgs args) {
			if (FocusView == null || !FocusView.Signal.IsMatch(args.NewSignal)) {
				FocusView = _signalLayer.FindTraceViewFromSignal(args.NewSignal);
			}
		}

	    #endregion

		#region Overrides of Canvas

		/// <summary>
		/// The signal layer recomputes its bounds before TraceBoundsChanged is raised, so listeners
		/// see the new layout. The event fires only when the changed child is a TimeView.
		/// </summary>
		public override void ChildBoundsChanged(View view, Rectangle viewArea, Rectangle eraseBounds) {
			_signalLayer.UpdateBounds();
			if (view is TimeView && TraceBoundsChanged != null) {
				TraceBoundsChanged(this, EventArgs.Empty);
			}
			base.ChildBoundsChanged(view, viewArea, eraseBounds);
		}

		#endregion

		#region Public Signal Adding

		/// <summary>
		/// Adds a sheet view that is not a trace (hypnogram, marker-group or marker-key view)
		/// inside a SheetViewWrapper with a fixed height. The view is placed with its location set.
		/// The cast to the concrete SignalSheet is needed to raise its empty-state and collection
		/// events, so the attached sheet must be of that type.
		/// </summary>
		public void AddView(SheetView view, int height) {
			view.SignalSheet = _signalSheet;
			view.TimeAxis = TimeAxis;
			var wrapper = new SheetViewWrapper(TimeAxis, view, height);
			view.ViewContainer = wrapper;
			_signalLayer.Views.Add(wrapper);
			PlaceNewView(wrapper, true);
			((SignalSheet) _signalSheet).RaiseEmptyStateChanged();
			((SignalSheet) _signalSheet).RaiseSignalCollectionChanged();
		}

		/// <summary>
		/// Same as the overload above, except that the wrapper picks its own height.
		/// </summary>
		public void AddView(SheetView view) {
			view.SignalSheet = _signalSheet;
			view.TimeAxis = TimeAxis;
			var wrapper = new SheetViewWrapper(TimeAxis, view);
			view.ViewContainer = wrapper;
			_signalLayer.Views.Add(wrapper);
			PlaceNewView(wrapper, true);
			((SignalSheet) _signalSheet).RaiseEmptyStateChanged();
			((SignalSheet) _signalSheet).RaiseSignalCollectionChanged();
		}

		/// <summary>
		/// The order of AddLayer calls is the order Draw paints the layers, background first and
		/// foreground on top. The scoring view and signal layer are created first because the
		/// background and marker layers take them in their constructors.
		/// </summary>
		protected virtual void AddLayers() {
			// create the layers
			_scoringView = new ScoringView(this);
			_signalLayer = new SignalLayer();
			_backgroundLayer = new BackgroundLayer(_timeAxisView, _scoringView);
			_foregroundLayer = new ForegroundLayer();
			_markerLayer = new MarkerLayer(_scoringView, _signalLayer);
			// add them to the layer window
			Layers.AddLayer(_backgroundLayer);
			Layers.AddLayer(_signalLayer);
			Layers.AddLayer(_markerLayer);
			Layers.AddLayer(_foregroundLayer);
		}

		/// <summary>
		/// Hit testing tries the foreground, then the background, then the signal layer. The marker
		/// layer is not searched here; ButtonInDisplay asks it for a mouse task before calling
		/// this.
		/// </summary>
		public override View FindEnclosingView(Point location) {
			View foundView = _foregroundLayer.FindEnclosingView(location);
			if (foundView == null) {
				foundView = _backgroundLayer.FindEnclosingView(location);
			}
			if (foundView == null) {
				foundView = _signalLayer.FindEnclosingView(location);
			}
			return foundView;
		}

		/// <summary>
		/// Pair with ResumeLayout around bulk changes. SuspendNotifycation makes AddSignalView skip
		/// placement and focus, and makes RemoveView callers skip the value-axis notification.
		/// </summary>
		public void SuspendLayout() {
			if (Display != null) {
				Display.StopUpdateTimer();
			}
			_signalLayer.SuspendNotifycation = true;
		}

		/// <summary>
		/// Restarts the update timer, then arranges the traces once if the sheet auto-arranges or
		/// is bordered, and raises TraceBoundsChanged only in that case. Views added while layout
		/// was suspended were not placed by AddSignalView, so this arrangement is what positions
		/// them.
		/// </summary>
		public void ResumeLayout() {
			if (Display != null) {
				Display.StartUpdateTimer();
			}
			_signalLayer.SuspendNotifycation = false;
			if (Document.AutoArrangeSignals || Document.IsBordered) {
				_signalLayer.ArrangeTraces();
                if (TraceBoundsChanged != null)
                {
                    TraceBoundsChanged(this, EventArgs.Empty);
                }
            }
		}

		#endregion

		#region Protected Signal Managemnet

		/// <summary>
		/// The loop casts every entry of the signal layer to TimeView. It returns right after the
		/// first match because RemoveView changes the collection being enumerated.
		/// </summary>
		protected virtual void RemoveSignalView(ISignal signal) {
            foreach (TimeView view in SignalLayer.Views)
            {
                if (view != null && view.Signal.IsMatch(signal))
                {
                    RemoveView(view);
                    return;
                }
            }
        }

        /// <summary>
        /// Matches marker-group views by group name, and removes the first one found for the same
        /// reason as above.
        /// </summary>
        protected virtual void RemoveMarkerGroupFromView(IEventGroup group) {
            foreach (TimeView view in SignalLayer.Views)
            {
                if (view != null && view.MarkerGroup != null && view.MarkerGroup.Name == group.Name)
                {
                    RemoveView(view);
                    return;
                }
            }
        }

        /// <summary>
        /// Goes through the explicit ISignalCanvas.RemoveView, so the value-axis notification and
        /// the sheet's empty-state and collection events are raised. The two removals above call
        /// the protected RemoveView directly and raise none of these.
        /// </summary>
        protected virtual void RemoveMarkerKeyFromView(MarkerKey key) {
			var view = FindMarkerViewWithKey(key);
			if (view != null) {
				((ISignalCanvas)this).RemoveView(view);
			}
		}

		/// <summary>
		/// Looks for another view whose signal group claims inView, adds inView to that group and
		/// rearranges the group through inView.SignalGroup. Returns false for a null view or when
		/// no group claims it, and AddSignalView then places the view on its own.
		/// </summary>
		protected virtual bool AddViewToGroup(TimeView inView) {
			if (inView != null) {
				foreach (TimeView view in _signalLayer.Views) {
					if (view != inView && view.SignalGroup != null && view.SignalGroup.IsPartOfGroup(inView)) {
						view.SignalGroup.AddToGroup(inView);
						inView.SignalGroup.ArrangeGroup();
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Removal runs in the order signals, marker groups, marker keys, and each item is removed
		/// through its own lookup.
		/// </summary>
		private void OnSignalRemovedFromDocument(object sender, SignalItemsArgs args) {
			foreach (ISignal signal in args.Signals) {
				RemoveSignalView(signal);
			}
			foreach (IEventGroup group in args.MarkerGroups) {
				RemoveMarkerGroupFromView(group);
			}
			foreach (MarkerKey key in args.MarkerKeys) {
				RemoveMarkerKeyFromView(key);
			}
		}

		/// <summary>
		/// Additions run in the order signals, marker groups, marker keys. Each helper skips items
		/// that already have a view.
		/// </summary>
		private void OnSignalsAddedToDocument(object sender, SignalItemsArgs args) {
			foreach (ISignal signal in args.Signals) {
				AddSignalView(signal);
			}
			foreach (IEventGroup group in args.MarkerGroups) {
				AddMarkerGroupView(group);
			}
			foreach (MarkerKey key in args.MarkerKeys) {
				AddMarkerKeyView(key);
			}
		}

		/// <summary>
		/// Duplicate signals are ignored. InternalAddSignal already puts the view into the layer,
		/// but it is placed and focused only once the sheet is loaded and layout is not suspended.
		/// A view that joined a group is placed without setting its location, because arranging the
		/// group positions it.
		/// </summary>
		protected virtual void AddSignalView(ISignal signal) {
			if (!ContainsView(signal)) {
				TimeView view = InternalAddSignal(signal, TimeAxis);
				if (_signalSheet.IsLoaded && !_signalLayer.SuspendNotifycation) {
					if (!AddViewToGroup(view)) {
						PlaceNewView(view, true);
					} else {
						PlaceNewView(view, false);
					}
					FocusView = view;
				}
			}
		}

		/// <summary>
		/// Groups with scoring events get a hypnogram 12 px tall per event type, with a minimum of
		/// 40 px. For example, 5 types give 60 px, while 2 types give 24 px, which is raised to 40.
		/// Other groups get a MarkerGroupView of default height.
		/// </summary>
		protected virtual void AddMarkerGroupView(IEventGroup group) {
			if (!ContainsView(group)) {
				if (group.HasScoringEvents) {
					var view = new HypnogramView();
					// AddView assigns SignalSheet and TimeAxis before the group is handed to the
					// new view.
					AddView(view, Math.Max(group.Types.Length * 12, 40));
					view.SetScoringGroup(group);
				}
				else {
					var view = new MarkerGroupView();
					AddView(view);
					view.SetMarkerGroup(group);
				}
			}
		}

		/// <summary>
		/// Marker keys that already have a view are skipped. The key is set after AddView has
		/// attached the sheet and axis.
		/// </summary>
		protected virtual void AddMarkerKeyView(MarkerKey key) {
			if (!ContainsView(key)) {
				var view = new MarkerView();
				AddView(view);
				view.SetMarkerKey(key);
			}
		}

		#endregion

		#region Overrideable Layout Properties

		/// <summary>
		/// Performs the recomputation that an XLocation change requested, then clears the flag so
		/// later calls do nothing until the next scroll.
		/// </summary>
		public override void UpdatePixelBounds() {
			if (_invalidatePixelBounds) {
				_signalLayer.UpdateTracesPixelBounds();
				_invalidatePixelBounds = false;
			}
		}

		/// <summary>
		/// Reads the sheet's colors, so it needs a sheet attached through Initialize.
		/// </summary>
		public override Color BackColor {
			get { return _signalSheet.Colors.BackgroundColor; }
		}

		/// <summary>
		/// Hook for derived canvases. setLocation false leaves an existing position alone, as
		/// AddSignalView uses for grouped views.
		/// </summary>
		protected virtual void PlaceNewView(TimeView view, bool setLocation) {
			_signalLayer.PlaceNewView(view, setLocation);
		}

		/// <summary>
		/// Type tests run in order. A position angle signal gets a PositionSignalView, and either
		/// flattening type measured on the nasal cannula gets a FlatteningSignalView. Everything
		/// else becomes a plain SignalView, the only one of these three that also receives the
		/// sheet.
		/// </summary>
		private SignalView CreateViewFromSignal(ISignal signal, ITimeAxis timeAxis) {
			if (signal.Info.Type.IsMatch(SignalType.Parse("Pos.Angle-Gravity"))) {
				return new PositionSignalView(signal, timeAxis, _polygonFetcher);
			}

			if (signal.Info.Type.IsMatch(SignalType.Parse("Resp.Flattening", "Cannula.Nasal"))) {
				return new FlatteningSignalView(signal, timeAxis, _polygonFetcher);
			}

			if (signal.Info.Type.IsMatch(SignalType.Parse("Resp.FlatteningBB", "Cannula.Nasal"))) {
				return new FlatteningSignalView(signal, timeAxis, _polygonFetcher);
			}

			return new SignalView(signal, _signalSheet, timeAxis, _polygonFetcher);
		}

		/// <summary>
		/// Vector sources become a Signal3DView on the bitmap fetcher and skip the color and axis
		/// setup below. The view is added to the signal layer here, so callers must not add it
		/// again.
		/// </summary>
		protected virtual TimeView InternalAddSignal(ISignal signal, ITimeAxis timeAxis) {

			TimeView view;
			if (signal.Info.SourceType == SourceType.Vector) {
				view = new Signal3DView(signal, timeAxis, _bitmapFetcher);

			}
			else {
				var signalView = CreateViewFromSignal(signal, timeAxis);
				signalView.SettingsTabRequested += SettingsTabRequestedBySignalView;
				// A view created during a forward sweep joins the sweep at once.
				if (_signalSheet.PlayBackMode == PlayBackMode.SweepForward) {
					signalView.OnStartSwiping();
				}
				if (Document.Workspace != null) {
					// The color index is the view count before this view is added, so the nth
					// trace added takes the nth color of the default palette.
					signalView.SignalColor = ((BraneRix.UI.Core.Workspace)Document.Workspace).ColorPalettes.GetColor(ColorPalette.DefaultSignalColors, _signalLayer.Views.Count);
					// Whole-recording sheets clip the trace, may calculate in the background, and
					// call SetAxisMinMax with false. Other sheets pass true.
					if (_signalSheet.LockToWholeRecording) {
						signalView.ClipTrace = true;
						signalView.CalculateInBackground = _signalSheet.CanCalculateInBackground;
						signalView.SetAxisMinMax(false, Document.Workspace);
					}
					else {
						signalView.SetAxisMinMax(true, Document.Workspace);
					}
				}
				view = signalView;
			}
			// New views span the signal layer's width minus its right margin.
			view.Width = _signalLayer.Width - _signalLayer.RightMargin;

			_signalLayer.Views.Add(view);
			return view;
		}

		/// <summary>
		/// Relays a signal view's request through the canvas event, keeping the signal view as the
		/// sender.
		/// </summary>
		private void SettingsTabRequestedBySignalView(object sender, SettingsTabRequestedEventArgs e) {
			if (SettingsTabRequested != null) {
				SettingsTabRequested(sender, e);
			}
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Height of the top band not used by traces: the full layer start (time axis plus scoring
		/// view) when scoring is shown, otherwise the time axis height, otherwise 0.
		/// </summary>
		public float ExcludeHeight {
			get {
				if (_scoringView.Visible) {
					return LayersStartPos;
				}
				if (_timeAxisView.Visible) {
					return _timeAxisView.Height;
				}
				return 0.0f;
			}
		}

		public ScoringView ScoringView {
			get { return _backgroundLayer.ScoringView; }
		}

		public SignalSelection TraceSelectionView {
			get { return _traceSelectionView; }
		}

		#endregion

		#region Signal selection History Buffer

		/// <summary>
		/// Steps focus to the next view in sorted order and stays on the last one. If the focused
		/// view is not in the sorted list, IndexOf gives -1 and the increment lands on the first
		/// view. Nothing happens when no trace has focus.
		/// </summary>
		public void GotoNextSignal() {
			if (_traceSelectionView != null) {
				var sorted = _signalLayer.GetSortedViews();
				int idx = sorted.IndexOf(_traceSelectionView.SelectedView);
				if (idx < _signalLayer.Views.Count - 1) {
					idx++;
				}
				TimeView next = sorted[idx];
				FocusView = next;
			}
		}

		/// <summary>
		/// Steps focus to the previous view and stays on the first one. With no focus, the index
		/// starts at 0, so the first sorted view gets focus.
		/// </summary>
		public void GotoPreviousSignal() {
			var sorted = _signalLayer.GetSortedViews();
			int idx = 0;
			if (_traceSelectionView != null) {
				idx = sorted.IndexOf(_traceSelectionView.SelectedView);
			}
			if (idx > 0) {
				idx--;
			}
			TimeView previous = sorted[idx];
			FocusView = previous;
		}

		#endregion

		/// <summary>
		/// Shows or hides the scoring view of the background layer. ExcludeHeight and the sheet's
		/// layout read this visibility.
		/// </summary>
		public bool ShowSleepScoring {
			get { return _backgroundLayer.ScoringView.Visible; }
			set { _backgroundLayer.ScoringView.Visible = value; }
		}

		#region Overrides of Canvas

		/// <summary>
		/// The bordered flag is copied into the draw arguments for the layers. Hidden sheets draw
		/// nothing unless printing, and visible markers are loaded before the layers paint so the
		/// marker layer has current events.
		/// </summary>
		public override void Draw(DrawEventArgs args) {
			args.IsBordered = Document.IsBordered;
			if (_signalSheet.IsVisible || args.Printing) {
				LoadVisibleMarkers(args);
				foreach (View layer in Layers) {
					layer.Draw(args);
				}
			}
		}

		/// <summary>
		/// Whole-recording sheets skip loading visible events.
		/// </summary>
		protected virtual void LoadVisibleMarkers(DrawEventArgs args) {
			if (!_signalSheet.LockToWholeRecording) {
				_markerLayer.LoadVisibleEvents();
			}
		}

		#endregion

		#region ISignalCanvas Members

		ISheetView ISignalCanvas.FocusView {
			get { return FocusView; }
		}

		/// <summary>
		/// Focus has no field of its own: it is the SelectedView of the current SignalSelection, or
		/// null when there is none.
		/// </summary>
		public TimeView FocusView {
			get {
				if (_traceSelectionView != null) {
					return _traceSelectionView.SelectedView;
				}
				return null;
			}

			// Assigning the current value does nothing. Otherwise the old selection is torn down
			// and a new SignalSelection is inserted at the front of the background layer, the view
			// is scrolled into sight once the sheet is loaded, the sheet's ActiveSignal is set to
			// match (null when unfocused) and a visible marker-type bar is refreshed.
			set {
				if(FocusView != value)
				{
					if (_traceSelectionView != null) {
						var selectionView = _traceSelectionView;
						// The field is cleared before the redraws, so the old area repaints with
						// FocusView already reading null; the selection is disposed afterwards.
						_traceSelectionView = null;
						selectionView.SelectedView.Redraw();
						selectionView.Redraw();
						selectionView.Dispose();
					}

					if (!(_traceSelectionView != null && _traceSelectionView.SelectedView == value)) {
						if (value != null) {
							var selectionView = new SignalSelection(value);
							// Index 0 puts the selection ahead of the other background views.
							_backgroundLayer.Views.Insert(0, selectionView);
							_traceSelectionView = selectionView;
							if (_signalSheet.IsLoaded) {
								EnsureTraceIsInView(_traceSelectionView.SelectedView);
							}
							_traceSelectionView.SelectedView.Redraw();
							_traceSelectionView.Redraw();
						}
					}
					if (_traceSelectionView != null) {
						_signalSheet.ActiveSignal = _traceSelectionView.SelectedView.Signal;
					} else {
						_signalSheet.ActiveSignal = null;
					}
					if (_markerTypeView != null) {
						UpdateMarkerTypeView();
					}
				}
			}
		}

		/// <summary>
		/// Scrolls vertically only when the canvas has a height. A view whose top is hidden under
		/// the scoring band is brought to 20 px below the axis and scoring bands: view Y 500,
		/// scoring 60 and axis 30 give YLocation 390. A view whose bottom lies below the visible
		/// area is brought up with a 20 px gap: Bounds.Bottom 400 and view bottom 900 give 520.
		/// </summary>
		private void EnsureTraceIsInView(TimeView view) {
			if (Bounds.Height > 0) {
				if (view.Bounds.Top < YLocation + _backgroundLayer.ScoringViewHeight) {
					int newY = view.Bounds.Y - _backgroundLayer.ScoringViewHeight - _backgroundLayer.TimeAxisHeight - 20;
					if (newY != YLocation) {
						YLocation = newY;
					}
				} else if (view.Bounds.Bottom > Bounds.Height + YLocation) {
					int newY = view.Bounds.Bottom - Bounds.Bottom + 20;
					if (newY != YLocation) {
						YLocation = newY;
					}
				}
			}
		}

		/// <summary>
		/// Casts the interface view to TimeView and removes it, refreshes listeners of
		/// TraceBoundsChanged unless layout is suspended, then raises the sheet's empty-state and
		/// collection events through the concrete SignalSheet.
		/// </summary>
		void ISignalCanvas.RemoveView(ISheetView view) {
			RemoveView((TimeView)view);
			if (!_signalLayer.SuspendNotifycation) {
				NotifyValueAxisChanged();
			}
			((SignalSheet)_signalSheet).RaiseEmptyStateChanged();
			((SignalSheet)_signalSheet).RaiseSignalCollectionChanged();
		}

		/// <summary>
		/// Raises TraceBoundsChanged so listeners can refresh their value axes.
		/// </summary>
		public void NotifyValueAxisChanged()
        {
		    if (TraceBoundsChanged != null) {
                TraceBoundsChanged(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// The sheet is emptied first. The views are then removed from a snapshot array because
		/// RemoveView changes the live collection.
		/// </summary>
		void ISignalCanvas.RemoveViews() {
			_signalSheet.RemoveAll();
			foreach (View view in SignalLayer.Views.ToArray()) {
				RemoveView((TimeView)view);
			}
			if (!_signalLayer.SuspendNotifycation) {
				NotifyValueAxisChanged();
			}
		}

		/// <summary>
		/// If a trace has focus, focus first moves forward; when it still sits on the removed view
		/// (the last in order), it moves back. It is cleared if it still points at the view. The
		/// view then leaves its group, and a group left with one member is dissolved by clearing
		/// that member's group too. Finally the view is taken out of the layout, disposed, and the
		/// traces are rearranged when the sheet auto-arranges or is bordered.
		/// </summary>
		protected virtual void RemoveView(TimeView view) {
			if (view != null) {
				if (_traceSelectionView != null) {
					GotoNextSignal();
					if (FocusView == view) {
						GotoPreviousSignal();
					}
				}
				if (FocusView == view) {
					FocusView = null;
				}
				if (view.SignalGroup != null) {
					view.SignalGroup.RemoveFromGroup(view);
					if (view.SignalGroup.GroupedViews.Length == 1) {
						view.SignalGroup.GroupedViews[0].SignalGroup = null;
						view.SignalGroup = null;
					}
					view.SignalGroup = null;
				}
				RemoveViewFromLayout(view);
				view.Dispose();
				if (_signalSheet.AutoArrangeSignals || _signalSheet.IsBordered) {
					_signalLayer.ArrangeTraces();
				}
			}
		}

		/// <summary>
		/// Closes the gap a removed view leaves. size is the removed view's bottom minus the
		/// previous view's bottom, and every later view moves up by that amount: previous bottom
		/// 200 and removed bottom 300 move later views up 100 px. A first view has no predecessor,
		/// so size stays 0 and nothing shifts.
		/// </summary>
		public void RemoveViewFromLayout(TimeView view) {
			if (view.Location.Y != -1000) {
				List<TimeView> views = SignalLayer.GetSortedViews();
				int size = 0;
				TimeView prevView = null;
				foreach (TimeView foundView in views) {
					if (foundView == view && prevView != null) {
						size = view.Bounds.Bottom - prevView.Bounds.Bottom;
					} else {
						if (size != 0) {
							foundView.Location = new Point(foundView.Location.X,
														   foundView.Location.Y - size);
						}
						prevView = foundView;
					}
				}
				// Parking the view at Y -1000 makes the guard at the top skip the reshuffle if the
				// same view is passed here again.
				view.Location = new Point(view.Location.X, -1000);
			}
			SignalLayer.Views.Remove(view);
		}

		public ISignalSheet Document {
			get { return _signalSheet; }
		}

		/// <summary>
		/// A horizontal scroll marks pixel bounds stale before the base class applies the new
		/// offset.
		/// </summary>
		public override long XLocation {
			get { return base.XLocation; }
			set {
				_invalidatePixelBounds = true;
				base.XLocation = value;
			}
		}

		public BackgroundLayer BackgroundLayer {
			get { return _backgroundLayer; }
		}

		public ForegroundLayer ForegroundLayer {
			get { return _foregroundLayer; }
		}

		public SignalLayer SignalLayer {
			get { return _signalLayer; }
		}

		public MarkerLayer MarkerLayer {
			get { return _markerLayer; }
		}

		/// <summary>
		/// Collects the SelectionViews of the foreground layer in layer order. AddSelection inserts
		/// at the front, so the newest selection comes first.
		/// </summary>
		public SelectionView[] Selections {
			get {
				var list = new List<SelectionView>();
				foreach (View view in _foregroundLayer.Views) {
					var selView = view as SelectionView;
					if (selView != null) {
						list.Add(selView);
					}
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// Removes foreground tool views other than selections. The marker-type bar is kept, and so
		/// is any MarkerTypeView while single-click scoring is on.
		/// </summary>
		public void ClearToolTasks() {
			for (int i = 0; i < _foregroundLayer.Views.Count; i++) {
				var view = _foregroundLayer.Views[i];
				if (!(view is SelectionView)) {
					if (view is MarkerTypeView && _signalSheet.SingleClickScoring) {
						continue;
					}
					if (view != _markerTypeView) {
						view.Parent.RemoveView(view);
					}
				}
			}
		}

		/// <summary>
		/// Runs as one ActionManager transaction. Each selection is searched in the active scoring
		/// twice, once for overlapping sleep markers and once for overlapping non-sleep markers,
		/// and the user picks what to delete. The finally block clears selections and ends the
		/// transaction even if the dialog or a removal throws.
		/// </summary>
		public void DeleteSelectedMarkers()
        {
            Document.Workspace.ActionManager.BeginTransaction(Strings.UndDeleteSelectedMarkers, string.Empty);
            try
            {
                var selections = Selections;
                var sleepMarkersFound = new List<IFindResult>();
                var normalMarkersFound = new List<IFindResult>();

                if (selections.Length > 0)
                {
                    foreach (var selectionView in selections)
                    {
                        // Sleep markers are searched in the selection period, like the other
                        // markers.
                        var sleepResult = Document.Workspace.Recording.Scorings.Active.FindAny(new Period(selectionView.From, selectionView.To), Period.Relation.Overlaps, Types.Sleep);
                        if (sleepResult.Count > 0)
                        {
                            sleepMarkersFound.Add(sleepResult);
                        }

                        var normalResult = Document.Workspace.Recording.Scorings.Active.FindAny(new Period(selectionView.From, selectionView.To), Period.Relation.Overlaps, !(Expression)Types.Sleep);
                        if (normalResult.Count > 0)
                        {
                            normalMarkersFound.Add(normalResult);
                        }
                    }
                }

                // The dialog appears only when something was found. SelectedMarker is cleared
                // after any answer, including cancel.
                if (normalMarkersFound.Count > 0 || sleepMarkersFound.Count > 0)
                {
                    DeleteMarkerKind deleteMarkerKind = AskUserIfHeWantsToDeleteMarkers(sleepMarkersFound.Count > 0, normalMarkersFound.Count > 0);
                    switch (deleteMarkerKind)
                    {
                        case DeleteMarkerKind.All:
                            foreach(var result in normalMarkersFound)
                                foreach(var marker in result.ToMarkers())
                                    ScoreActionWrapper.Remove(Document.Workspace, marker);
                            foreach (var result in sleepMarkersFound)
                                foreach (var marker in result.ToMarkers())
                                    ScoreActionWrapper.Remove(Document.Workspace, marker);
                            break;
                        case DeleteMarkerKind.Sleep:
                            foreach (var result in sleepMarkersFound)
                                foreach (var marker in result.ToMarkers())
                                    ScoreActionWrapper.Remove(Document.Workspace, marker);
                            break;
                        case DeleteMarkerKind.Normal:
                            foreach (var result in normalMarkersFound)
                                foreach (var marker in result.ToMarkers())
                                    ScoreActionWrapper.Remove(Document.Workspace, marker);
                            break;
                        // Signal deletes only non-sleep markers whose location matches the active
                        // signal's type; sleep markers are left alone.
                        case DeleteMarkerKind.Signal:
                            if (_signalSheet.ActiveSignal != null)
                            {
                                foreach (var result in normalMarkersFound)
                                {
                                    foreach (var marker in result.ToMarkers())
                                    {
                                        if (_signalSheet.ActiveSignal.Info.Type.IsMatch(marker.Key.Location))
                                        {
                                            ScoreActionWrapper.Remove(Document.Workspace, marker);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    _signalSheet.SelectedMarker = null;
                }
            }
            finally
            {
                ClearSelections();
                Document.Workspace.ActionManager.EndTransaction();
            }
        }

        private enum DeleteMarkerKind
        {
            None,
            Sleep,
            Normal,
            All,
            Signal,
        }
        /// <summary>
        /// Returns None without a dialog when nothing was found. Buttons are dropped to fit the
        /// findings: with only non-sleep markers found, the dialog offers the signal, all and
        /// cancel buttons; with only sleep markers found, it offers sleep and cancel. The signal
        /// button also disappears when no signal is active.
        /// </summary>
        private DeleteMarkerKind AskUserIfHeWantsToDeleteMarkers(bool sleepMarkersFound, bool normalMarkersFound)
        {
            
            if (!sleepMarkersFound && !normalMarkersFound)
            {
                return DeleteMarkerKind.None;
            }
            var all = new TaskButton(Images.Trashcan_Full, Strings.AllIntersectingMarkersCaption, Strings.AllIntersectingMarkersDescription);
            var sleep = new TaskButton(Images.Trashcan_Full, Strings.SleepMarkersCaption, Strings.DeletaAllIntersectingSleepMarkersDescription);                                                   
            var normal = new TaskButton(Images.Trashcan_Full, Strings.NoneSleepMarkersCaption, Strings.DeleteNoneSleepMarkersDescription);
            var signalType = new TaskButton(Images.Trashcan_Full, Strings.MarkersOnCurrentSignalCaption, Strings.DeleteIntersectingMarkersOnSignalDescription);
            var cancel = TaskButton.Cancel;

            var buttons = new List<TaskButton>() {signalType, all, sleep, normal, cancel};
            if (!sleepMarkersFound)
            {
                buttons.Remove(sleep);
                buttons.Remove(normal);
            }
            if (!normalMarkersFound)
            {
                buttons.Remove(all);
                buttons.Remove(normal);
                buttons.Remove(signalType);
            }
            if (_signalSheet.ActiveSignal == null)
            {
                buttons.Remove(signalType);
            }
            // The dialog result is compared by reference to the buttons created above. Cancel, or
            // any button not matched below, maps to None.
            var result = TaskDialog.Show(null, null, Strings.DeleteMarkersCaption, null, Strings.WhatIntersectingMarkersShouldBeDeletedCaption, buttons.ToArray(), signalType, cancel);
            if (result == signalType)
            {
                return DeleteMarkerKind.Signal;
            }
            if (result == all)
            {
                return DeleteMarkerKind.All;
            }
            if (result == sleep)
            {
                return DeleteMarkerKind.Sleep;
            }
            if (result == normal)
            {
                return DeleteMarkerKind.Normal;

            }
            return DeleteMarkerKind.None;
        }

        /// <summary>
        /// Returns true only when there were selections, and Escape uses this to decide what to
        /// clear next. The scoring caret shrinks to one epoch at its current start, the marker-type
        /// bar is removed unless single-click scoring is on, a running selection drag is cancelled
        /// and SelectionsChanged is raised.
        /// </summary>
        public bool ClearSelections() {
            var selections = Selections;
            if (selections.Length > 0) {
                ScoringCaret = new ScoringCaret(ScoringCaret.From, Document.Workspace.EpochSize);
                foreach (SelectionView view in selections) {
                    if(view.Parent != null)
                        view.Parent.RemoveView(view);
                }
                RemoveMarkerTypeView();
                if (Display.CurrentMouseTask != null && Display.CurrentMouseTask.GetType() == typeof(SelectionMouseTask)) {
                    Display.CancelMouseTracking();
                }
                if (SelectionsChanged != null) {
                    SelectionsChanged(this, EventArgs.Empty);
                }
                return true;
            }
            return false;
        }

		/// <summary>
		/// New selections go to the front of the foreground layer. The marker-type bar is shown
		/// only when the active signal has a view on this canvas.
		/// </summary>
		public void AddSelection(SelectionView selection) {
			ForegroundLayer.Views.Insert(0, selection);
			if (((ISignalCanvas)this).GetView(_signalSheet.ActiveSignal) != null) {
				AddMarkerTypeView();
			}
			if (SelectionsChanged != null) {
				SelectionsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Removes the view and the marker-type bar; unlike AddSelection, no SelectionsChanged is
		/// raised here.
		/// </summary>
		public void RemoveSelection(SelectionView selection) {
			ForegroundLayer.Views.Remove(selection);
			RemoveMarkerTypeView();
		}

		/// <summary>
		/// The canvas and its time axis view share this axis object, which Initialize sets from the
		/// sheet.
		/// </summary>
		public ITimeAxis TimeAxis {
			get { return _timeAxisView.TimeAxis; }
		}

		/// <summary>
		/// Only a change in height triggers a redraw here.
		/// </summary>
		public override Rectangle Bounds {
			get {
				return base.Bounds;
			}
			set {
				bool heightChanged = base.Bounds.Height != value.Height;
				base.Bounds = value;
				if (heightChanged) {
					Redraw();
				}
			}
		}

		/// <summary>
		/// Stops the update timer and disposes the shared fetchers and the layers. Views created
		/// through InternalAddSignal use these fetchers, so nothing should draw after this call.
		/// </summary>
		public void Closing() {
			if (Display != null) {
				Display.StopUpdateTimer();
			}
			_polygonFetcher.Dispose();
			_bitmapFetcher.Dispose();
			foreach (View view in Layers) {
				view.Dispose();
			}
			SettingsTabRequested -= SettingsTabRequestedBySignalView;
		}

		#region Event handling

		/// <summary>
		/// Order of handling: a double left-click on a focused auxiliary marker raises
		/// DoubleClickOnNoteMarker and stops. A single click the marker layer wants starts its
		/// mouse task. Otherwise the view under the point gets ButtonDown and may start a task on
		/// single click. A double left-click on empty canvas opens sheet properties, and any other
		/// empty-canvas click clears the selected marker and starts a canvas task from
		/// CreateMouseTask.
		/// </summary>
		private void ButtonInDisplay(Point location, MouseButtons whichButton, int clickCount) {
			var tempMarker = FocusMarker;
			if (clickCount == 2 && whichButton == MouseButtons.Left && FocusMarker != null) {
				IEventType type = Document.Workspace.Application.Events.Types[FocusMarker.Key.Type];
				if (type != null && type.Properties.DisplayType == EventDisplayType.Auxiliary) {
					DoubleClickOnGlobalMarker();
					return;
				}
			}
			MouseTask mouseTask = _markerLayer.CreateMouseTask(location, whichButton);
			if (mouseTask != null && clickCount == 1) {
				Display.CurrentMouseTask = mouseTask;
				mouseTask.OnPrepareTracking(location);
				return;
			} else {
				View view = FindEnclosingView(location);
				if (view != null) {
					view.ButtonDown(location, whichButton, clickCount);
					mouseTask = null;
					if (clickCount == 1) {
						mouseTask = view.CreateMouseTask(location, whichButton);
					}
					if (mouseTask != null) {
						Display.CurrentMouseTask = mouseTask;
						mouseTask.OnPrepareTracking(location);
					}
				} else if (clickCount == 2 && whichButton == MouseButtons.Left) {
					ShowProperties();
				} else {
					_signalSheet.SelectedMarker = null;
					mouseTask = CreateMouseTask(location);
					if (mouseTask != null) {
						Display.CurrentMouseTask = mouseTask;
						mouseTask.OnPrepareTracking(location);
					}
				}
			}
			// Reached only by the paths that did not return early. When the focus marker changed
			// during this click and Alt alone is held, that newly focused marker is selected,
			// removed through ScoreActionWrapper and the focus cleared.
			if (tempMarker != FocusMarker) {
				if (Control.ModifierKeys == Keys.Alt) { //Replace marker. previous marker will be deleted!
					_signalSheet.SelectedMarker = FocusMarker;
					ScoreActionWrapper.Remove(Document.Workspace, FocusMarker);
					FocusMarker = null;
				}
			}
		}

        private void DoubleClickOnGlobalMarker()
        {
            if (DoubleClickOnNoteMarker != null)
            {
                DoubleClickOnNoteMarker(this, EventArgs.Empty);
            }
        }

	    /// <summary>
	    /// A click first makes this sheet the workspace's active sheet. Only single and double
	    /// clicks are forwarded, and tool views are cleared when no mouse task started.
	    /// </summary>
	    protected override void ButtonDownInDisplay(Point location, MouseButtons whichButton, int clickCount) {
			_signalSheet.Workspace.ActiveSheet = _signalSheet;
			if (clickCount == 1) {
				ButtonInDisplay(location, whichButton, clickCount);
			}
			if (clickCount == 2) {
				ButtonInDisplay(location, whichButton, clickCount);
			}
			if (Display.CurrentMouseTask == null) {
				ClearToolTasks();
			}
		}

		/// <summary>
		/// Orphan markers are cleared before the base class finishes the button release.
		/// </summary>
		protected override void ButtonUpInDisplay(Point location, MouseButtons whichButton, int clickCount) {
			MarkerLayer.ClearOrphanMarkers();
			base.ButtonUpInDisplay(location, whichButton, clickCount);
		}

		/// <summary>
		/// Shows the poperties when the user selects the signal sheet and double click.
		/// </summary>
		protected override void ShowProperties() {
			// The snapshot action is built before the dialog opens, and recording is suspended
			// while the dialog runs. Recording is resumed on both paths, and the snapshot is added
			// to the ActionManager only when the dialog returns OK.
			var action = new BraneRix.UI.Core.Actions.SheetSnapshotAction(Strings.SheertProperties, Document);
			Document.Workspace.ActionManager.SuspendRecording();
			if (Document.Workspace.Dialogs.Show(DialogID.SignalSheetPropertiesDialog, _signalSheet) == DialogResult.OK) {
				Document.Workspace.ActionManager.ResumeRecording();
				Document.Workspace.ActionManager.Add(action);
			} else {
				Document.Workspace.ActionManager.ResumeRecording();
			}
		}

		/// <summary>
		/// The sheet adds its own items first, and a header with the sheet name is appended after
		/// them before the menu opens at the click point.
		/// </summary>
		protected override void ShowCanvasContextMenu(Point location) {
			var dd = new ContextMenuStrip();
			_signalSheet.AddContextMenuItems(dd.Items);
			dd.Items.Add(new ToolStripMenuHeaderItem(Strings.SignalSheetName));
			if (dd.Items.Count > 0) {
				dd.Show(Container, location);
			}
		}

		/// <summary>
		/// The cursor is reset to an arrow on each move. Over a visible, movable marker it changes
		/// by hit zone: horizontal edges give SizeWE, vertical edges SizeNS, the corner SizeNWSE
		/// and the body the event-selection cursor. Immovable types and target scoring markers are
		/// forced back to the arrow, and the hovered marker is published to the sheet.
		/// Whole-recording sheets skip the marker search.
		/// </summary>
		protected override void MouseMoveInDisplay(Point location, MouseButtons whichButton) {
			Display.Cursor = Cursors.Arrow;
			base.MouseMoveInDisplay(location, whichButton);

			Marker marker = null;
			if (!_signalSheet.LockToWholeRecording) {
				marker = _markerLayer.FindEnclosingEvent(location);
			}
			if (marker != null) {
				IEventType type = Document.Workspace.Application.Events.Types[marker.Key.Type];
				EventHitPos hitPos = _markerLayer.HitTestEvent(marker, type, location);
				if (type.Properties.Visible) {
					if (type.Properties.CanMove) {
						switch (hitPos) {
							case EventHitPos.ResizeLeft:
							case EventHitPos.ResizeRight:
								Display.Cursor = Cursors.SizeWE;
								break;
							case EventHitPos.ResizeTop:
							case EventHitPos.ResizeBottom:
								Display.Cursor = Cursors.SizeNS;
								break;
							case EventHitPos.ResizeSE:
								Display.Cursor = Cursors.SizeNWSE;
								break;
							case EventHitPos.Content:
								Display.Cursor = EventSelectionCursor;
								break;
						}
					}
					if (!type.Properties.CanMove || (marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type == ScoringType.Target)) {
						Display.Cursor = Cursors.Arrow;
					}

					_signalSheet.HoverMarker = marker;
				} else {
					_signalSheet.HoverMarker = null;
				}
			} else {
				_signalSheet.HoverMarker = null;
				base.MouseMoveInDisplay(location, whichButton);
				// Away from markers and outside any view, the focused trace's drag mark follows
				// the pointer at axis Low plus the time span for the pointer's x pixel. It is
				// cleared when the pointer is over some other view.
				if (MouseOverView == null && TraceSelectionView != null) {
					TraceSelectionView.DragMark = TimeAxis.Low + TimeAxis.PixelToTimeSpan(location.X);
				} else if (MouseOverView != null && TraceSelectionView != null && MouseOverView != TraceSelectionView) {
					TraceSelectionView.DragMark = null;
				}
			}
		}

		/// <summary>
		/// Leaving the canvas clears the drag mark and lets the focused view react to the pointer
		/// leaving.
		/// </summary>
		public override void MouseLeave() {
			base.MouseLeave();
			if (TraceSelectionView != null) {
				TraceSelectionView.DragMark = null;
			}
			if (FocusView != null) {
				FocusView.MouseLeave();
			}
		}
		#endregion

		/// <summary>
		/// Modifiers are compared exactly: Shift alone starts a measurement, Alt alone an
		/// absolute-value readout, and any other state starts a selection, except on overview
		/// sheets, which get no task.
		/// </summary>
		public override MouseTask CreateMouseTask(Point location) {
			if (Control.ModifierKeys == Keys.Shift) {
				return new MeasureXYMouseTask(this);
			}
			if (Control.ModifierKeys == Keys.Alt) {
				return new AbsouluteValueMouseTask(this);
			}
			if (!_signalSheet.IsOverviewSheet) {
				return new SelectionMouseTask(this);
			}
			return null;
		}

		/// <summary>
		/// The resource name is the assembly namespace prefix plus the cursor name and ".cur". The
		/// stream is closed in finally, and null is returned when no such resource exists.
		/// </summary>
		private static Cursor LoadCursor(string name) {
			var fileName = "BraneRix.SignalSheets.Core." + name + ".cur";
			Stream strm = null;
			Cursor result = null;
			try {
				strm = typeof(SignalCanvas).Assembly.GetManifestResourceStream(fileName);
				if (strm != null)
					result = new Cursor(strm);
			} finally {
				if (strm != null)
					strm.Close();
			}
			return result;
		}

		#endregion

		public int TimeAxisHeight {
			get { return _backgroundLayer.TimeAxisHeight; }
		}

		/// <summary>
		/// Casts every view of the signal layer to ISheetView into a new array.
		/// </summary>
		ISheetView[] ISignalCanvas.Views {
			get {
				var list = new List<ISheetView>();
				foreach (View view in _signalLayer.Views) {
					list.Add((ISheetView)view);
				}
				return list.ToArray();
			}
		}

		/// <summary>
		/// Traces start below the time axis and the scoring band combined.
		/// </summary>
		public override int LayersStartPos {
			get { return _backgroundLayer.TimeAxisHeight + _backgroundLayer.ScoringViewHeight; }
		}

		public override int LayersViewPadding {
			get { return _signalLayer.ViewPadding; }
		}

		/// <summary>
		/// Bordered sheets start their views right below the axis and scoring bands; others keep
		/// the base position.
		/// </summary>
		public override int ViewStartPosY {
			get {
				if (_signalLayer.Document.IsBordered) {
					return LayersStartPos;
				}
				return base.ViewStartPosY;
			}
		}

		void ISignalCanvas.FitAllSignals() {
			_signalLayer.FitAllSignals();
		}

		/// <summary>
		/// Rearranges traces and tells listeners the trace bounds changed.
		/// </summary>
		void ISignalCanvas.ArrangeSignals() {
		    _signalLayer.ArrangeTraces();
            if (TraceBoundsChanged != null)
            {
                TraceBoundsChanged(this, EventArgs.Empty);
            }
        }

        void ISignalCanvas.ArrangeOverlappingSignals()
        {
            _signalLayer.ArrangeOverlappingSignals();
        }

        /// <summary>
        /// Centering is wrapped in one transaction so it is recorded as a single action.
        /// </summary>
        void ISignalCanvas.CenterSignals() {
			_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.CenterSignals);
			_signalLayer.CenterSignals();
			_signalSheet.Workspace.ActionManager.EndTransaction();
		}

		void ISignalCanvas.ScaleSignals() {
			_signalLayer.ScaleSignals();
		}

		/// <summary>
		/// Returns the first signal view whose signal matches. A null signal never matches, because
		/// IsSameSignal rejects null on either side.
		/// </summary>
		ISignalView ISignalCanvas.GetView(ISignal signal) {
			foreach (View view in _signalLayer.Views) {
				var stiView = view as ISignalView;
				if (stiView != null && IsSameSignal(stiView.Signal, signal)) {
					return stiView;
				}
			}
			return null;
		}

		/// <summary>
		/// Marker-group views are matched by group name.
		/// </summary>
		ISheetView ISignalCanvas.GetView(IEventGroup group)
        {
            foreach (View view in _signalLayer.Views)
            {
                var sheetView = view as ISheetView;
                if (sheetView != null && sheetView.MarkerGroup != null && sheetView.MarkerGroup.Name == group.Name)
                {
                    return sheetView;
                }
            }
		    return null;
		}

	    /// <summary>
	    /// Marker-key views are matched with MarkerKey.IsMatch.
	    /// </summary>
	    ISheetView ISignalCanvas.GetView(MarkerKey key)
        {
            foreach (View view in _signalLayer.Views)
            {
                var sheetView = view as ISheetView;
                if (sheetView != null && sheetView.MarkerKey != null && sheetView.MarkerKey.IsMatch(key))
                {
                    return sheetView;
                }
            }
			return null;
		}

		/// <summary>
		/// Used by AddSignalView to skip signals that already have a view.
		/// </summary>
		private bool ContainsView(ISignal signal) {
			foreach (View view in _signalLayer.Views) {
				var stiView = view as ISignalView;
				if (stiView != null && IsSameSignal(stiView.Signal, signal)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts a view only when it has both a signal group and a marker group with the requested
		/// name.
		/// </summary>
		private bool ContainsView(IEventGroup group) {
			foreach (View view in _signalLayer.Views) {
				var sheetView = view as ISheetView;
				if (sheetView != null && sheetView.SignalGroup != null && sheetView.MarkerGroup != null && sheetView.MarkerGroup.Name == group.Name) {
					return true;
				}
			}
			return false;
		}

		private bool ContainsView(MarkerKey key) {
			foreach (View view in _signalLayer.Views) {
				var sheetView = view as ISheetView;
				if (sheetView != null && sheetView.MarkerKey != null && sheetView.MarkerKey.IsMatch(key)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Null on either side counts as no match, so lookups tolerate a null active signal.
		/// </summary>
		private static bool IsSameSignal(ISignal a, ISignal b) {
			if (a == null || b == null) {
				return false;
			}
			return a.IsMatch(b);
		}

		/// <summary>
		/// Gets the thumbnail.
		/// </summary>
		/// <param name="thumbnailSize">Size of the thumbnail.</param>
		public Image GetThumbnail(Size thumbnailSize, int axisWidth) {
			// The bitmap is as wide as the canvas plus the axis pane, and as tall as the larger of
			// the container height and the layers' height. The axis pane is painted at the left
			// without UI decoration; the transform then shifts right by axisWidth, and the layers
			// draw signals only.
			var bitmapSize = new Size(Size.Width + axisWidth, Math.Max(Container.Size.Height, LayersHeight));
			var bounds = new Rectangle(Point.Empty, bitmapSize);
			Image image = new Bitmap(bitmapSize.Width, bitmapSize.Height);
			Graphics canvas = Graphics.FromImage(image);
			canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;
			canvas.CompositingQuality = CompositingQuality.GammaCorrected;
			canvas.Clear(Color.White);
			DrawAxisPane(canvas, new Rectangle(0, 0, axisWidth, bounds.Height), false, TraceTrackingState.None, null);
			canvas.TranslateTransform(axisWidth, 0);
			canvas.FillRectangle(Brushes.White, bounds);
			var clipping = new Region(bounds);
			#region Optimize Redraw

			var eventArgs = new DrawEventArgs(canvas, 0, clipping, bounds, false, Document.IsBordered);
			eventArgs.DrawOnlySignals = true;
			Draw(eventArgs);
			clipping.Dispose();
			#endregion

			canvas.TranslateTransform(axisWidth, 0);
			// The full-size image is reduced to the requested size and sharpened. The source
			// bitmap and Graphics are disposed here, and the caller owns the returned image.
			Image result = image.GetThumbnailImage(thumbnailSize.Width, thumbnailSize.Height, null, IntPtr.Zero);
			// Sharpen the image
			BitmapFilter.Sharpen((Bitmap)result, 11);
			canvas.Dispose();
			image.Dispose();

			return result;
		}

		/// <summary>
		/// Draws with bounds at the origin, the canvas width, and the larger of canvas and layers
		/// height; the whole bounds area is the clip region.
		/// </summary>
		public void DrawTo(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals) {
			var bounds = new Rectangle(Point.Empty, new Size(Size.Width, Math.Max(Size.Height, LayersHeight)));
			var clipping = new Region(bounds);
			DrawTo(canvas, axisWidth, printing, drawOnlySignals, bounds, clipping);
		}

		/// <summary>
		/// Uses the same bounds and clip as DrawTo.
		/// </summary>
		public void DrawBookmark(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals) {
			var bounds = new Rectangle(Point.Empty, new Size(Size.Width, Math.Max(Size.Height, LayersHeight)));
			var clipping = new Region(bounds);
			DrawTo(canvas, axisWidth, printing, drawOnlySignals, bounds, clipping);
		}


		/// <summary>
		/// Bounds start axisWidth to the left and include the pane, and the clip starts half an
		/// axis width in. With axisWidth 100 and width 800, the bounds run from -100 with width 900
		/// and the clip from 50 with width 850.
		/// </summary>
		public void DrawSignalSheet(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals) {
			var bounds = new Rectangle(new Point(-axisWidth, 0), new Size(Size.Width + axisWidth, Math.Max(Size.Height, LayersHeight)));
			var clipping = new Region(new Rectangle(axisWidth / 2, 0, bounds.Width - (axisWidth / 2), bounds.Height));
			DrawTo(canvas, axisWidth, printing, drawOnlySignals, bounds, clipping);
		}

		/// <summary>
		/// Same bounds as DrawSignalSheet, but the clip starts at 0 and is widened by another
		/// axisWidth. The same example gives a clip 1000 px wide.
		/// </summary>
		public void DrawOverviewSheet(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals) {
			var bounds = new Rectangle(new Point(-axisWidth, 0), new Size(Size.Width + axisWidth, Math.Max(Size.Height, LayersHeight)));
			var clipping = new Region(new Rectangle(0, 0, bounds.Width + axisWidth, bounds.Height));

			DrawTo(canvas, axisWidth, printing, drawOnlySignals, bounds, clipping);
		}

		/// <summary>
		/// The clip region passed in is disposed here, so callers hand over ownership. The surface
		/// is cleared to white unless printing, then the layers are drawn in a clip to the right of
		/// the axis pane, shifted by axisWidth.
		/// </summary>
		private void DrawTo(Graphics canvas, int axisWidth, bool printing, bool drawOnlySignals, Rectangle bounds, Region clipping) {
			var drawRect = Rectangle.Truncate(Bounds);
			drawRect.Height = LayersHeight;
			canvas.InterpolationMode = InterpolationMode.HighQualityBicubic;
			canvas.CompositingQuality = CompositingQuality.GammaCorrected;
			var eventArgs = new DrawEventArgs(canvas, 0, clipping, bounds, printing, Document.IsBordered);
			eventArgs.DrawOnlySignals = drawOnlySignals;
			if (!printing) {
				canvas.Clear(Color.White);
			}
			canvas.SetClip(new Rectangle(axisWidth, 0, bounds.Width, bounds.Height));
			canvas.TranslateTransform(axisWidth, 0);
			Draw(eventArgs);
			clipping.Dispose();
			canvas.ResetClip();
			// Bounds shrink by one pixel so the light-gray frame falls inside the area, and are
			// restored before the axis pane is drawn.
			bounds.Height -= 1;
			bounds.Width -= 1;
			using (var pen = new Pen(Color.LightGray, 0)) {
				canvas.DrawRectangle(pen, bounds);
			}
			canvas.TranslateTransform(-axisWidth, 0);
			bounds.Height += 1;
			bounds.Width += 1;
			// Printing renders the axis pane without UI decoration and without the outer frame.
			DrawAxisPane(canvas, new Rectangle(0, 0, axisWidth, bounds.Height), !printing, TraceTrackingState.None, null);
			if (!printing) {
				using (var pen = new Pen(Color.LightGray, 0)) {
					canvas.DrawRectangle(pen, new Rectangle(0, 0, axisWidth, bounds.Height));
				}
			}
		}

		#region ISelectedAreas Members

		void ISelectedAreas.Clear() {
			ClearSelections();
		}

		/// <summary>
		/// Routed through AddSelection so selections added from outside show the marker-type bar
		/// and raise SelectionsChanged like a drag would.
		/// </summary>
		void ISelectedAreas.Add(System.DateTime from, System.DateTime to) {
			var selection = new SelectionView(_timeAxisView.TimeAxis){
				From = @from,
				To = to
			};
			AddSelection(selection);
		}

		ISelectedArea[] ISelectedAreas.Items {
			get {
				return Selections;
			}
		}
		#endregion

		#region Explecit Properties
		public ISignalSheet Sheet {
			get { return _signalSheet; }
		}

		/// <summary>
		/// Setting a caret whose period matches the current one is ignored, with no repaint and no
		/// event. Otherwise only the scoring view's column is invalidated, at the full canvas
		/// height and one pixel wider, before ScoringCaretChanged is raised.
		/// </summary>
		public ScoringCaret ScoringCaret {
			get {
				return _scoringView.Caret;
			}
			set {
				if (value.Period.CompareTo(_scoringView.Caret.Period) != 0) {
					_scoringView.Caret = value;
					Rectangle bounds = _scoringView.PixelBounds;
					bounds.Height = Bounds.Height;
					bounds.Width = bounds.Width + 1;
					Display.InvalidateArea(bounds);
					if (ScoringCaretChanged != null) {
						ScoringCaretChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Centers the time axis on the caret; an empty caret leaves the axis alone.
		/// </summary>
		public void UpdateCaretDesiredPos() {
			if (!_scoringView.Caret.IsEmpty) {
				_timeAxisView.TimeAxis.Center = _scoringView.Caret.Center;
			}
		}

        /// <summary>
        /// Converts an epoch index to its start time and stages exactly one epoch. With 30 s
        /// epochs, index 10 covers EpochToDate(10) up to 30 s later.
        /// </summary>
        public void SleepStageEpoch(int epochIdx, MarkerType type)
        {
            DateTime epoch = _signalSheet.Workspace.EpochToDate(epochIdx);
            SleepStageArea(epoch, epoch + _signalSheet.Workspace.EpochSize, type);
        }

		public void SleepStageArea(DateTime from, DateTime to, MarkerType type) {
			SleepStageArea(from, to, type, false);
		}

		/// <summary>
		/// Looks for a marker with exactly the same start and duration in the active scoring. With
		/// none, a new marker is added. With one, a marker with the same ID and properties but the
		/// new type replaces it; outside cloud mode the old marker is removed first, while in cloud
		/// mode only the add is issued. Exceptions are logged and swallowed.
		/// </summary>
		private void SleepStageArea(DateTime from, DateTime to, MarkerType type, bool forceUpdate) {
			try {
				var period = new Period(from, to);
				var existingEvent = _signalSheet.Workspace.Recording.Scorings.Active.Find(period).ToMarkers().FirstOrDefault(marker => period.From == marker.Period.From && period.Duration == marker.Period.Duration);
				if (existingEvent == null) {
					var newEvent = new Marker(period, type);
					ScoreActionWrapper.Add(_signalSheet.Workspace, newEvent);
				}
				else {
					var newEvent = new Marker(existingEvent.ID, period, new MarkerKey(type), existingEvent.Properties);
				    if (Constants.Settings.CloudMode != Lorvitor.ComponentModel.Mode.CloudMode.Cloud) {
						ScoreActionWrapper.Remove(_signalSheet.Workspace, existingEvent);
					}
				    ScoreActionWrapper.Add(_signalSheet.Workspace, newEvent);
				}
				// Only the private path can force this. It advances the caret to the next period
				// of the same length and scrolls that period into view.
				if (forceUpdate) {
					ForceScreenUpdate();
					Period next = period.ShiftedBy(period.Duration);
					ScoringCaret = new ScoringCaret(next.From, next.Duration);
					_markerLayer.FocusMarkerInScreen(next);
				}
				_scoringView.Redraw();
			} catch(Exception ex) {
				_logger.Error("Caught exception while sleep staging area", ex);
			}
		}

		/// <summary>
		/// Everything runs in one ScoreMarker transaction ended in finally, including the early
		/// returns below. The default position centers the marker: a 30 s window and a 10 s default
		/// duration give toPosition 10 s, so the marker spans 10 to 20 s after Low.
		/// </summary>
		public void ScoreType(IEventType type) {
			try {
				_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.ScoreMarker);
				double toPosition = (TimeAxis.WindowSpan.TotalSeconds / 2) - (type.Properties.DefaultDuration.TotalSeconds / 2);
				DateTime at = TimeAxis.Low.AddSeconds(toPosition);
				var signalType = SignalType.Empty;
				if (FocusView != null && FocusView.Signal != null) {
					signalType = FocusView.Signal.Info.Type;
				}
				var epochSize = _signalSheet.Workspace.EpochSize;
				// For scoring types, a caret that is empty or off-screen is replaced by selecting
				// the epoch under the middle of the scoring view. Every epoch from the caret's
				// start up to, but not including, its end epoch is then staged: a caret from epoch
				// 4 to epoch 6 stages 4 and 5. The caret then moves one epoch past the old end and
				// the axis recenters.
				if (type.IsScoring) {
					var axisPeriod = new Period(TimeAxis.Low, TimeAxis.High);
					var visible = _signalSheet.SignalCanvas.ScoringCaret.Period.Overlaps(axisPeriod);
					if (_signalSheet.SignalCanvas.ScoringCaret.IsEmpty || !visible) {
						_signalSheet.Selections.Clear();
						ScoringView.SelectEpoch(new Point(ScoringView.Width / 2, 10), false);
					}
					if (!_signalSheet.SignalCanvas.ScoringCaret.IsEmpty) {
						var from = _signalSheet.Workspace.DateToEpoch(ScoringCaret.From);
						var to = _signalSheet.Workspace.DateToEpoch(ScoringCaret.To);
						for (int i = from; i < to; i++) {
							SleepStageEpoch(i, type.Type);
						}
						ClearSelections();
						ForceScreenUpdate();
						ScoringCaret = new ScoringCaret(ScoringCaret.To, epochSize);
						_signalSheet.SignalCanvas.UpdateCaretDesiredPos();
					}
				}
				else {
					// Non-scoring types need a focused signal type, or an auxiliary display type,
					// which needs no signal. With selections present and a non-auxiliary type,
					// markers are made from the selections and the caret is cleared. Otherwise one
					// marker is built 10 ms after the centered position, reusing the selected
					// marker's ID when there is one.
					bool selectNewlyCreatedMarker = false;
					var isGlobalMarker = type.Properties.DisplayType == EventDisplayType.Auxiliary;
					if (!signalType.IsEmpty || isGlobalMarker) {
						if (Selections.Length > 0 && !isGlobalMarker) {
							CreateMarkersFromSelections(type, signalType);
							Document.SignalCanvas.ScoringCaret = ScoringCaret.Empty;
						} else {
							ClearSelections();
                            var at_marker = new Marker(_signalSheet.SelectedMarker?.ID, new Period(at + TimeSpan.FromMilliseconds(10), type.Properties.DefaultDuration), type.Type, signalType, null);
                            
                            MarkerProperty[] properties;
							if (!GetMarkerProperties(type, out properties)) {
								return;
							}
							at_marker.Properties.AddRange(properties);
							// When a non-scoring marker is selected, a different type takes over
							// its period and replaces it through Modify further down. The same
							// type cancels the transaction and returns. A selected scoring marker
							// leaves the new marker at its centered position.
							if (_signalSheet.SelectedMarker != null) {
								selectNewlyCreatedMarker = true;
								if (!_signalSheet.Workspace.Application.Events.Types[_signalSheet.SelectedMarker.Key.Type].IsScoring) {
									if (!_signalSheet.SelectedMarker.Key.Type.IsTheSameTypeAs(type.Type)) {
										at_marker.Period = _signalSheet.SelectedMarker.Period;
									} else {
										_signalSheet.Workspace.ActionManager.CancelTranscation();
										return; // cancel placing the same type on the same event
									}
								}
							}
							// Pushes the new marker past clashing markers of the same type on the
							// same signal location. Any such marker ending after the new start
							// moves the new marker to 10 ms after that marker's end, keeping its
							// duration: new 100-110 s against an existing 95-105 s becomes
							// 105.01-115.01 s. The search then repeats until no marker forces a
							// shift.
							bool fixPeriod = true;
							while (fixPeriod) {
								var res = _signalSheet.Workspace.Recording.Scorings.Active.Find(at_marker.Period);
								if (res.Count == 0) {
									break;
								}
								fixPeriod = false;
								foreach (Marker marker in res.ToMarkers()) {
									if (signalType.Equals(marker.Key.Location) && marker.Key.Type.IsTheSameTypeAs(type.Type) && marker.Period.To > at_marker.Period.From) {
										at_marker.Period = new Period(marker.Period.To + TimeSpan.FromMilliseconds(10), at_marker.Period.Duration);
										fixPeriod = true;
										break;
									}
								}
							}
							// Markers that would start after the recording stops are not placed.
							// Auxiliary types remove the selected marker, become the selected and
							// hovered marker, and raise the note double-click event instead of
							// being added. Other types are added, or modify the selected marker.
							if (at_marker.Period.From < _signalSheet.Workspace.Recording.StopTime) {
								if (type.Properties.DisplayType == EventDisplayType.Auxiliary) {
									if (_signalSheet.SelectedMarker != null){
										ScoreActionWrapper.Remove(_signalSheet.Workspace, _signalSheet.SelectedMarker);
									}
									_signalSheet.SelectedMarker = at_marker;
									_signalSheet.HoverMarker = at_marker;
                                    DoubleClickOnGlobalMarker();
								} else if (_signalSheet.SelectedMarker == null) {
                                    ScoreActionWrapper.Add(_signalSheet.Workspace, at_marker);
								} else {
                                    ScoreActionWrapper.Modify(_signalSheet.Workspace, _signalSheet.SelectedMarker, at_marker);
                                }
								// A marker that ends up outside the axis window is refreshed and
								// scrolled into view.
								if (at_marker.Period.To > TimeAxis.High || at_marker.Period.From < TimeAxis.Low) {
									MarkerLayer.RefreshMarker(at_marker);
									MarkerLayer.FocusMarkerInScreen(at_marker.Period);
									MarkerLayer.RefreshMarker(at_marker);
								}
								if (selectNewlyCreatedMarker) {
									Document.SelectedMarker = at_marker;
								}
							}
						}
					}
					if (MarkerTypeView != null) {
						UpdateMarkerTypeView();
					}
				}
			} finally {
				_signalSheet.Workspace.ActionManager.EndTransaction();
			}
		}

		/// <summary>
		/// Uses the first event type whose shortcut equals the key data, modifiers included, and
		/// returns after it. In single-click mode a non-scoring type is scored only if a focus
		/// marker or selection exists. It also becomes the default key of the focused trace's
		/// selection, with the first selection's duration or zero. All other cases score directly.
		/// </summary>
		public void ScoreKey(Keys keys) {
			foreach (IEventType type in _signalSheet.Workspace.Application.Events.Types) {
				if ((int)type.Properties.ShortcutKey == (int)keys) {
					if (_signalSheet.SingleClickScoring && !type.IsScoring) {
						if (FocusMarker != null || Selections.Length > 0) {
							TraceSelectionView.CancelNextSingleClickEvent = true;
							ScoreType(type);
						}
						TraceSelectionView.UpdateDefaultKey(type.Type, (Selections.Length > 0) ? Selections[0].Duration : TimeSpan.Zero);
						if (_markerTypeView != null)
							_markerTypeView.SetSelectedType(type.Type);
						TraceSelectionView.Redraw();
					} else {
						ScoreType(type);
					}
					return;
				}
			}
		}

		/// <summary>
		/// '+' zooms to the current selection, caret or marker; '-' steps back one zoom level.
		/// </summary>
		protected override void KeyPressInDisplay(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == '+') {
				ZoomToSelection();
				e.Handled = true;
			}
			if (e.KeyChar == '-') {
				ZoomBack();
				e.Handled = true;
			}
		}

		/// <summary>
		/// The marker-type bar and then the focused view get the first chance to consume the key.
		/// Keys handled by the switch still reach the shortcut lookup at the end, unless Ctrl+F4
		/// returns after closing the sheet. Overview sheets skip that lookup, and any exception
		/// thrown in here is caught and discarded.
		/// </summary>
		protected override void KeyDownInDisplay(object sender, KeyEventArgs args) {
			try {
				if (_markerTypeView != null && _markerTypeView.KeyDown(args)) {
					return;
				}
				if (FocusView != null && FocusView.KeyDown(args)) {
					return;
				}
				Keys keys = args.KeyCode;
				switch (keys) {
					case Keys.F3:
						Document.SingleClickScoring = !Document.SingleClickScoring;
						break;
					case Keys.F4:
						if (args.Control) {
							_signalSheet.Workspace.Sheets.Close(_signalSheet);
							return;
						}
						break;
					case Keys.Return:
						_signalSheet.SelectedMarker = null;
						break;
					// With selections, intersecting markers are deleted through the dialog.
					// Otherwise the selected marker is removed, and note-class markers trigger a
					// full canvas redraw.
					case Keys.Delete:
						ClearToolTasks();
						if (Selections.Length > 0) {
							DeleteSelectedMarkers();
						} else {
							Marker eventToDelete = _signalSheet.SelectedMarker;
							if (eventToDelete != null) {
                                ScoreActionWrapper.Remove(_signalSheet.Workspace, eventToDelete);
                                _signalSheet.SelectedMarker = null;
                                if (eventToDelete.Key.Type.Classification.ToString().ToLower() == "note") {
                                    Redraw();
                                }
							}
						}
						break;
					// Escape first cancels a running mouse task. Otherwise it zooms out to the
					// oldest window, stops playback (for the whole workspace when the sheet is
					// time-synched), clears tool views, then clears selections. With no selections
					// it clears the caret if set, else the active signal, so repeated presses
					// remove state step by step.
					case Keys.Escape:
						if (Display.CurrentMouseTask != null) {
							Display.CancelMouseTracking();
						} else {
							ZoomOut();
							if (Document.IsTimeSynched) {
								Document.Workspace.SynchedPlaybackMode = PlayBackMode.Stop;
							} else {
								Document.PlayBackMode = PlayBackMode.Stop;
							}
							ClearToolTasks();
							if (!ClearSelections()) {
								if (ScoringCaret.IsEmpty) {
									_signalSheet.ActiveSignal = null;
								} else {
									ScoringCaret = ScoringCaret.Empty;
								}
							}
						}
						break;
					// When a search has a found item, Tab and Shift+Tab step through search
					// results. Otherwise they step through markers of the focused signal.
					case Keys.Tab:
						var searchable = Document as ISearchable;
						if (searchable != null && searchable.SearchController != null && searchable.SearchModel.FoundItem != null) {
							if (args.Shift) {
								if (searchable.SearchModel.PreviousEnabled) {
									searchable.SearchController.Previous();
								}
							} else {
								if (searchable.SearchModel.NextEnabled) {
									searchable.SearchController.Next();
								}
							}
						} else if (FocusView != null) {
							if (args.Shift) {
								FindPreviousMarker();
							} else {
								FindNextMarker();
							}
						}
						break;
					// Down reads modifiers from the key event, while Up compares
					// Control.ModifierKeys exactly. In both, Ctrl moves the active signal, Shift
					// changes its pen deflation, and no modifier moves focus between traces.
					case Keys.Down:
						if (args.Control) {
							var view = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
							if (view != null) {
								view.ShiftSignalDown();
							}
						} else if (args.Shift) {
							var view = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
							if (view != null) {
								view.DecreasePenDeflation();
							}
						} else {
							GotoNextSignal();
						}
						break;
					case Keys.Up:
						if (Control.ModifierKeys == Keys.Control) {
							var view = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
							if (view != null) {
								view.ShiftSignalUp();
							}
						} else if (Control.ModifierKeys == Keys.Shift) {
							var view = _signalSheet.SignalCanvas.GetView(_signalSheet.ActiveSignal);
							if (view != null) {
								view.IncresePenDeflation();
							}
						} else {
							GotoPreviousSignal();
						}
						break;
				}

				if (_markerTypeView != null && _markerTypeView.KeyDown(args)) {
					return;
				}
				if(_signalSheet.IsOverviewSheet) {
					return;	
				}
				ScoreKey(args.KeyData);
			} catch { }
		}

		/// <summary>
		/// Builds a marker with the selected marker's period and the new type and signal type, then
		/// swaps it in with Modify inside one transaction and focuses it.
		/// </summary>
		public void ReplaceSelectedMarkerWith(IEventType type, SignalType signalType) {
			Marker selectedMarker = _signalSheet.SelectedMarker;
			if (selectedMarker != null) {
				_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.ScoreMarker);
				Marker newEvent = new Marker(new Period(selectedMarker.Period.From, selectedMarker.Period.Duration), type.Type, signalType, null);
                ScoreActionWrapper.Modify(_signalSheet.Workspace, selectedMarker, newEvent);
				FocusMarker = newEvent;
				Document.Workspace.ActionManager.EndTransaction();
			}
		}

		/// <summary>
		/// Asks EventProperties subscribers for values only when a handler exists and the type has
		/// custom properties. Returns false when they cancel; otherwise properties stays null if no
		/// one was asked.
		/// </summary>
		private bool GetMarkerProperties(IEventType type, out MarkerProperty[] properties) {
			properties = null;
			if (EventProperties != null && type.Properties.CustomProperties.Length > 0) {
				var args = new EventPropertiesEventArgs(type);
				EventProperties(this, args);
				if (args.Cancel) {
					return false;
				}
				properties = args.Properties;
			}
			return true;
		}
        
		/// <summary>
		/// Scoring types are delegated to ScoreType, which opens its own transaction inside this
		/// one. For other types the selection periods are captured before ClearSelections removes
		/// the views. One marker is made per period and skipped when an equal marker of that type
		/// is already found there.
		/// </summary>
		public void CreateMarkersFromSelections(IEventType type, SignalType signalType) {
			_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.ScoreMarker);
			if (type != null) {
				if (type.IsScoring) {
					ScoreType(type);
				} else {
					SelectionView[] selections = Selections;
					var periods = new List<Period>();
					foreach (SelectionView selection in selections) {
						periods.Add(new Period(selection.From, selection.To));
					}
					if (periods.Count > 0) {
						MarkerProperty[] properties = null;
						if (!GetMarkerProperties(type, out properties)) {
							_signalSheet.Workspace.ActionManager.EndTransaction();
							return;
						}
						ClearSelections();
						foreach (Period period in periods) {
							var newEvent = new Marker(period, type.Type, signalType, null);
							newEvent.Properties.AddRange(properties);
							if (Array.IndexOf( _signalSheet.Workspace.Recording.Scorings.Active.Find(newEvent.Period,newEvent.Key.Type).ToMarkers(), newEvent) < 0) {
                                ScoreActionWrapper.Add(_signalSheet.Workspace, newEvent);
							}
						}
					}
				}
			}
			_signalSheet.Workspace.ActionManager.EndTransaction();
		}

		#endregion

        public MarkerTypeView MarkerTypeView {
			get { return _markerTypeView; }
		}

		public PolygonFetcher PolygonFetcher {
			get { return _polygonFetcher; }
		}

		public BitmapFetcher BitmapFetcher {
			get { return _bitmapFetcher; }
		}

		/// <summary>
		/// Zones FindView reports: the top edge, the body, the bottom edge, or nothing hit.
		/// </summary>
		public enum HitLocation {
			SizeN,
			Bounds,
			SizeS,
			None,
		}

		/// <summary>
		/// Every view is tested and a later hit overwrites an earlier one, so the last matching
		/// view wins. Bounds are shifted by YLocation into screen space. Bordered sheets offer only
		/// a bottom-edge zone of ±6 px. Unbordered sheets add a top zone: with ViewPadding 10, pad
		/// is 5, and a view at Y 100 height 50 reports SizeN for y 96-105 and SizeS for y 145-154.
		/// </summary>
		public TimeView FindView(Point location, out HitLocation hitPos) {
			hitPos = HitLocation.None;
			TimeView view = null;
			int pad = _signalLayer.ViewPadding / 2;
			foreach (View tView in SignalLayer.Views) {
				Rectangle bounds = tView.Bounds;
				bounds.Y -= YLocation;
				if (Document.IsBordered) {
					if (location.Y > bounds.Bottom - HitLocationMargin && location.Y < bounds.Bottom + HitLocationMargin) {
						hitPos = HitLocation.SizeS;
						view = (TimeView)tView;
					} else if (bounds.Contains(location)) {
						hitPos = HitLocation.Bounds;
						view = (TimeView)tView;
					}
				} else {
					if (location.Y > bounds.Y - pad && location.Y < bounds.Y + HitLocationMargin) {
						hitPos = HitLocation.SizeN;
						view = (TimeView)tView; 
					} else if (location.Y > bounds.Bottom - HitLocationMargin && location.Y < bounds.Bottom + pad) {
						hitPos = HitLocation.SizeS;
						view = (TimeView)tView;
					} else if (bounds.Contains(location)) {
						hitPos = HitLocation.Bounds;
						view = (TimeView)tView;
					}
				}

			}
			// Inside a group, edges between members cannot be resized: the first member loses its
			// bottom zone, the last its top zone, and middle members both, and those hits fall
			// back to Bounds.
			if (view != null) {
				var group = view.SignalGroup;
				if (group != null) {
					int idx = group.GetGroupIdx(view);
					if (idx == 0) {
						if (hitPos == HitLocation.SizeS) {
							hitPos = HitLocation.Bounds;
						}
					} else if (idx == group.GroupedViews.Length - 1) {
						if (hitPos == HitLocation.SizeN) {
							hitPos = HitLocation.Bounds;
						}
					} else if (hitPos == HitLocation.SizeN || hitPos == HitLocation.SizeS) {
						hitPos = HitLocation.Bounds;
					}
				}
			}
			return view;
		}

		#region DrawAxis

		/// <summary>
		/// Paints the pane left of the traces. Views are walked in sorted order, and a view whose
		/// top lies above the current group's bottom joins that group. Each group goes to
		/// DrawTraceGroup. Then come the bordered separators, the time-axis header, the scoring and
		/// compare rows, and the active-period slider. A group counts as selected only while this
		/// sheet is the workspace's active sheet.
		/// </summary>
		public virtual void DrawAxisPane(Graphics canvas, Rectangle bounds, bool uiRendering, TraceTrackingState trackingState, TimeView mouseOverView) {
			bool isSheetSelected = ((ISignalSheet)this.Document == this.Document.Workspace.ActiveSheet);
			Color color = Document.Colors.AxisBackColor;

			using (Font font = new Font("Tahoma", 8.0f, FontStyle.Regular)) {
				var format = new StringFormat() {
					Alignment = StringAlignment.Center,
					LineAlignment = StringAlignment.Center
				};
				if (uiRendering) {
					using (Brush brush = new SolidBrush(color)) {
						canvas.FillRectangle(brush, bounds);
					}
				}
	            int timeAxisHeight = TimeAxisHeight;
				TimeView selectedView = FocusView;
				var sortedView = SignalLayer.GetSortedViews();

				Rectangle activeTraceGroupBounds = Rectangle.Empty;
				var traceGroup = new List<TimeView>();

                if (uiRendering && _drawAxisPaneBorders)
                {
                    using (Pen pen = new Pen(Color.FromArgb(40, Color.White))) {
                        canvas.DrawLine(pen, bounds.Right - 2, 0, bounds.Right - 2, bounds.Bottom);
                    }
                }

				var groupsBounds = new List<Rectangle>();
				using (Pen dividerPen = new Pen(Color.FromArgb(90, Color.SteelBlue))) {
					bool isSelectedGroup = false;
					foreach (TimeView view in sortedView) {
						Rectangle viewBounds = view.Bounds;
						viewBounds.Inflate(0, 1); // added because some signals might have been misaligned by one pixel 
						viewBounds.Y -= YLocation;
						viewBounds.X = 0; // ignore horizontal scroll changes
						viewBounds.Width = bounds.Width; // ignore horizontal scroll changes
						// Example: views at 0-50, 40-90 and 100-150 give one group for the first
						// two, because 40 is above the first group's bottom of 51 after inflating.
						// The third view starts a new group.
						if (activeTraceGroupBounds == Rectangle.Empty) {
							activeTraceGroupBounds = viewBounds;
							if (!isSelectedGroup && view == selectedView && isSheetSelected) {
								isSelectedGroup = true;
							}
							traceGroup.Add(view);
						} else if (viewBounds.Top < activeTraceGroupBounds.Bottom) {
							activeTraceGroupBounds = Rectangle.Union(viewBounds, activeTraceGroupBounds);
							if (view == selectedView) {
								isSelectedGroup = true;
							}
							traceGroup.Add(view);
						} else {
							if (traceGroup.Count > 0) {
								groupsBounds.Add(activeTraceGroupBounds);
								DrawTraceGroup(canvas, dividerPen, traceGroup, activeTraceGroupBounds, isSelectedGroup, isSheetSelected, uiRendering, trackingState, mouseOverView);
							}
							isSelectedGroup = false;
							traceGroup.Clear();
							if (view == selectedView && isSheetSelected) {
								isSelectedGroup = true;
							}
							traceGroup.Add(view);
							activeTraceGroupBounds = viewBounds;
						}
					}
					// The last group is flushed after the loop, since only a following view
					// triggers drawing inside it.
					if (traceGroup.Count > 0) {
						groupsBounds.Add(activeTraceGroupBounds);
						DrawTraceGroup(canvas, dividerPen, traceGroup, activeTraceGroupBounds, isSelectedGroup, isSheetSelected, uiRendering, trackingState, mouseOverView);
					}
				}
				// Bordered sheets get three stacked lines in the sheet's border colors under each
				// group, at its bottom and the two pixels below.
				if (Document.IsBordered) {
					using (var pen1 = new Pen(Document.Colors.ViewBorderColor1)) {
						using (var pen2 = new Pen(Document.Colors.ViewBorderColor2)) {
							using (var pen3 = new Pen(Document.Colors.ViewBorderColor3)) {
								foreach (Rectangle rect in groupsBounds) {
									canvas.SmoothingMode = SmoothingMode.Default;
									canvas.DrawLine(pen3, rect.X, rect.Bottom, rect.Right, rect.Bottom);
									canvas.DrawLine(pen2, rect.X, rect.Bottom + 1, rect.Right, rect.Bottom + 1);
									canvas.DrawLine(pen1, rect.X, rect.Bottom + 2, rect.Right, rect.Bottom + 2);
									canvas.SmoothingMode = SmoothingMode.Default;
								}
							}
						}
					}
				}
				#region Paint Scoring panel
				// The header band is the time axis height at the top. fillBackBounds starts right
				// below it and holds the hypnogram icon row when scoring can be shown.
				var scoringBounds = bounds;
				scoringBounds.Y = 0;
				scoringBounds.Height = timeAxisHeight;
				var fillBackBounds = scoringBounds;
				fillBackBounds.Y = fillBackBounds.Bottom;
				if (uiRendering) {
					var backFill = new LinearGradientFill(Color.White, Color.LightGray, 90, false);
					backFill.GradientType = GradientType.TwoColorBell;
					backFill.Angle = 90f;
					backFill.FocusScale = 0.7f;

					using (Brush timeAxisBack = backFill.ToBrush(scoringBounds, 1f)) {
						canvas.FillRectangle(timeAxisBack, scoringBounds);
					}

					RectangleF scoringBoundsF = scoringBounds;
					scoringBoundsF.Height -= 1;
					using (var timeAxisBackInner = new LinearGradientBrush(scoringBoundsF, Color.FromArgb(90, Color.White), Color.Transparent, 90f)) {
						timeAxisBackInner.SetSigmaBellShape(0.4f, 0.2f);
						RectangleF upperHalfTimeAxixl = scoringBoundsF;
						upperHalfTimeAxixl.Height *= 0.5f;
						canvas.FillRectangle(timeAxisBackInner, upperHalfTimeAxixl);
					}

					using (var pen = new Pen(Color.FromArgb(232, 232, 232))) {
						canvas.DrawLine(pen, 0, scoringBounds.Bottom - 2, scoringBounds.Right - 2, scoringBounds.Bottom - 2);
					}

					canvas.DrawLine(Pens.DarkGray, 0, scoringBoundsF.Bottom, scoringBoundsF.Right, scoringBoundsF.Bottom);
					canvas.DrawLine(Pens.WhiteSmoke, 0, 0, scoringBoundsF.Right, 0);

					canvas.DrawLine(Pens.WhiteSmoke, scoringBoundsF.Right - 2, 0, scoringBoundsF.Right - 2, scoringBoundsF.Bottom);

					if (Document.CanShowSleepScoring) {
						fillBackBounds.Width -= 2;
						fillBackBounds.Height -= 1;
						canvas.FillRectangle(Brushes.White, fillBackBounds);
						fillBackBounds.X += 2;
						fillBackBounds.X -= 2;
						canvas.DrawLine(Pens.Gray, 0, fillBackBounds.Bottom, fillBackBounds.Right, fillBackBounds.Bottom);
						Image img = Images.Hypnogram_22x11;
						canvas.DrawImageUnscaled(img, new Rectangle(fillBackBounds.Right - 2 - img.Width, fillBackBounds.Y + (fillBackBounds.Height / 2) - (img.Height / 2), img.Width, img.Height));

						// draw the comparing scoring groups
						foreach (var compareView in _compareViews) {
							// Each compare group gets its own row, offset by that view's height,
							// with a close image on the left and the group name centered.
							fillBackBounds.Y += compareView.Height;
							canvas.FillRectangle(Brushes.White, fillBackBounds);
							Image close = Images.CloseButton_10;
							var imageArea = new Rectangle(fillBackBounds.X + 2, fillBackBounds.Y + (fillBackBounds.Height / 2) - (close.Height / 2), close.Width, close.Height);
							canvas.DrawImage(close, imageArea);
							canvas.DrawString(compareView.ScoringGroup.Name, font, Brushes.Gray, fillBackBounds, format);
							canvas.DrawLine(Pens.LightGray, 0, fillBackBounds.Bottom - 1, fillBackBounds.Right, fillBackBounds.Bottom - 1);
						}
					}
				}
				#endregion

				#region Paint Slider

				var workspace = Document.Workspace;
			    var periods = workspace.Periods;
			    var activePeriod = periods.Active;
			    // The slider appears only when the active period is not the whole recording. Width
			    // and offset are proportional to the recording length: a 200 px slider, an 8 h
			    // recording and a 2 h period starting 4 h in give width 50 and X 100 px past the
			    // slider start. A zero width is raised to 1.
			    if (!activePeriod.IsWholeRecordingPeriod) {
					DateTime recordingStart = workspace.Recording.StartTime;
					DateTime recordingStop = workspace.Recording.StopTime;
					Rectangle sliderRect = scoringBounds;
					sliderRect.Inflate(-12, -6);
					sliderRect.Y -= 1;
					sliderRect.X -= 2;
					var activeRect = sliderRect;
					TimeSpan recordingFrame = recordingStop - recordingStart;
					activeRect.Width = (int)Math.Round(sliderRect.Width * (periods.Active.Duration.TotalSeconds / recordingFrame.TotalSeconds));
					activeRect.X = (int)Math.Round(sliderRect.X + sliderRect.Width * ((periods.Active.From - recordingStart).TotalSeconds / recordingFrame.TotalSeconds));
					if (activeRect.Width == 0) {
						activeRect.Width = 1;
					}
					using (var brush = new LinearGradientBrush(activeRect, Color.YellowGreen, Color.LightGray, 90f)) {
						canvas.FillRectangle(brush, activeRect);
					}
					using (var brush = new LinearGradientBrush(sliderRect, Color.FromArgb(140, Color.White), Color.Transparent, 90f)) {
						brush.SetSigmaBellShape(0.4f, 0.2f);
						Rectangle upperHalf = sliderRect;
						float ballHeight = upperHalf.Height * 0.4f;
						upperHalf.Height = (int)ballHeight;
						canvas.FillRectangle(brush, upperHalf);
					}
					canvas.DrawRectangle(Pens.Gray, Rectangle.Truncate(sliderRect));
				}

				#endregion
				format.Dispose();
				if (uiRendering && _drawAxisPaneBorders) {
					using (var pen = new Pen(Color.FromArgb(60, Color.SteelBlue))) {
						canvas.DrawLine(pen, bounds.Right - 1, 0, bounds.Right - 1, bounds.Bottom);
					}
				}
			}
		}

		/// <summary>
		/// Horizontal scrolling is turned off during a forward sweep.
		/// </summary>
		public virtual bool HScrollEnabled
		{
			get
			{
				if(_signalSheet.PlayBackMode == PlayBackMode.SweepForward)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Draws one visual group of the axis pane: its background, a filter icon, borders, each
		/// member's value axis and label, sensor-state underlines, the focus arrow, the
		/// selected-group outline and drag or stretch hints.
		/// </summary>
		protected virtual void DrawTraceGroup(Graphics canvas, Pen dividerPen, List<TimeView> traceGroup,
											  Rectangle groupBounds, bool selectedGroup, bool isSheetSelected, bool uiRendering,
											  TraceTrackingState trackingState, TimeView mouseOverView) {
			int border = 2;
			Rectangle boundsF = groupBounds;
			Rectangle bounds = Rectangle.Truncate(groupBounds);
			bounds.X += border;
			bounds.Width -= (border + 1);
			bounds.Y += 1;
			bounds.Height -= 2;

			if (uiRendering && _drawAxisPaneBorders) {
				if (selectedGroup) {
					canvas.FillRectangle(Brushes.White, bounds);
				} else {
					Color color = Color.FromArgb(238, 240, 244);
				    color = color.ModifyBrightness(1.2);
				    Color color2 = color.ModifyBrightness(0.95);
					using (var brush = new LinearGradientBrush(bounds, color, color2, 90f)) {
						canvas.FillRectangle(brush, bounds);
					}
				}
			}

			// The group height is split evenly among members: a 120 px group of 3 views gives 40
			// px each.
			int measureHeight = groupBounds.Height / traceGroup.Count;
			Rectangle nameMesureFrame = groupBounds;
			nameMesureFrame.Width -= 25;
			nameMesureFrame.X = groupBounds.X + 8;
			var clip = groupBounds;
			// Drawing is clipped to the group plus 2 px; single-view groups clip tighter to the
			// view's content area while its value axis draws.
			clip.Inflate(2, 2);
			canvas.SetClip(clip);

			bool filtered = false;
			bool hasPowerLineFilter = false;
			bool groupInverted = false;
			foreach (TimeView view in traceGroup) {
				var signalView = view as ISignalView;
				if (signalView != null) {
					if (!filtered) {

						// The filter icon appears when any member has a high or low filter, a
						// frontal display or ECG artifact filter, a filter on its signal, or a
						// power-line filter.
						filtered |= (signalView.HFF > 0) || (signalView.LFF > 0) ||
							signalView.FrontalSignalDisplayFilter ||
							signalView.EcgArtifactFilter ||
							view.Signal.HasFilter();
					}
					if (!groupInverted) {
						groupInverted |= signalView.Inverted;
					}
					if (!hasPowerLineFilter) {
						hasPowerLineFilter |= signalView.PowerlineFilter;
					}
				}
			}
			if (filtered | hasPowerLineFilter) {
				canvas.DrawImage(Images.Filter_Yellow_10, new Point(5, nameMesureFrame.Top + 3));
			}
			if (_drawAxisPaneBorders & uiRendering) {
				if (!selectedGroup && !this.Document.IsBordered) {
					canvas.DrawLine(dividerPen, border, groupBounds.Top, border, groupBounds.Bottom + 1);
					canvas.DrawLine(dividerPen, border, groupBounds.Top, groupBounds.Right, groupBounds.Top);
					canvas.DrawLine(dividerPen, border, groupBounds.Bottom, groupBounds.Right, groupBounds.Bottom);
					canvas.DrawLine(dividerPen, groupBounds.Right - 1, groupBounds.Top, groupBounds.Right - 1, groupBounds.Bottom);
				}
				canvas.DrawLine(Pens.White, border - 1, groupBounds.Top - 1, border - 1, groupBounds.Bottom + 1);
				using (var pen = new Pen(Color.FromArgb(150, Color.White))) {
					canvas.DrawLine(pen, border, groupBounds.Top - 1, groupBounds.Right - 2, groupBounds.Top - 1);
					canvas.DrawLine(pen, border, groupBounds.Bottom + 1, groupBounds.Right - 2, groupBounds.Bottom + 1);
				}
			}
			using (var font = new Font("Tahoma", 7f)) {
				for (int i = 0; i < traceGroup.Count; i++) {
					var view = traceGroup[i];
					var signalView = view as SignalView;
					var textColor = Color.Black;
					bool selected = FocusView == view && isSheetSelected;
					if (selected) {
						textColor = Color.Blue;
					}
					nameMesureFrame.Height = measureHeight;

					Rectangle viewBounds = groupBounds;
					viewBounds.Y = view.Bounds.Y - YLocation;
					viewBounds.Height = view.Height;
					viewBounds.Y = viewBounds.Y + view.ContentPadding.Top;
					viewBounds.Height = viewBounds.Height - (view.ContentPadding.Top + view.ContentPadding.Bottom);
					if (traceGroup.Count == 1) {
						canvas.SetClip(viewBounds);
					}
					int valueAxisWidth;
					// The focused view, or the last member of an unselected group, draws its value
					// axis at full strength; the others use 0.15.
					if (selected || (!selectedGroup && i == traceGroup.Count - 1)) {
						valueAxisWidth = view.DrawValueAxis(canvas, viewBounds, 1, Color.Transparent, uiRendering);
					} else {
						valueAxisWidth = view.DrawValueAxis(canvas, viewBounds, 0.15, Color.Transparent, uiRendering);
					}
					canvas.ResetClip();
					Rectangle labelRect = Rectangle.Truncate(viewBounds);
					labelRect.Width -= valueAxisWidth;
					labelRect.X += 8;
					labelRect.Width -= 8;

					if (uiRendering) {
						string description = view.DisplayLabel;
						// Labels keep the text before the first line break or "[". A single-view
						// group appends the last part on a new line, and a line break is inserted
						// before the first "(": "Flow (nasal)" becomes "Flow " and "(nasal)" on
						// two lines.
						string[] labelParts = description.Split(new[] { Environment.NewLine, "[" }, StringSplitOptions.None);
						description = labelParts[0];
						if (traceGroup.Count == 1 && labelParts.Length > 1) {
							description = description + Environment.NewLine + labelParts[labelParts.Length - 1];
						}
						int paranthesisIndex = description.IndexOf('(');
						if (paranthesisIndex != -1) {
							description = description.Insert(paranthesisIndex, Environment.NewLine);
						}

						const TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis | TextFormatFlags.PreserveGraphicsTranslateTransform;
						TextRenderer.DrawText(canvas, description, font, Rectangle.Truncate(labelRect), textColor, Color.Transparent, flags);
						if (signalView != null) {
							// A wavy underline marks the sensor state at the time marker: black
							// when disconnected, red when off, orange for a poor connection, and
							// none otherwise. It sits half a text height below the label center,
							// one font height higher when the text wraps.
							SensorState sensorState = signalView.ImpedancePeriods.TimeMarkerSensorState;
							Color? lineColor = null;
							if (sensorState == SensorState.Disconnected) {
								lineColor = Color.Black;
							}
							if (sensorState == SensorState.Off) {
								lineColor = Color.Red;
							} else if (sensorState == SensorState.PoorConnection) {
								lineColor = Color.Orange;
							}

							if (lineColor != null) {
								Size textSize = TextRenderer.MeasureText(description, font);
								canvas.PixelOffsetMode = PixelOffsetMode.HighQuality;
								canvas.SmoothingMode = SmoothingMode.AntiAlias;
								int height = (textSize.Height / 2) + labelRect.Top + (labelRect.Height / 2);
								if (description.Contains("\r\n")) {
									height -= font.Height;
								}
								DrawWave(canvas, lineColor.Value, new Point(labelRect.X, height), new Point(Math.Min(labelRect.Right, labelRect.X + textSize.Width), height));
							}
						}
					} else {
						// Without UI rendering the plain Label is drawn with typographic
						// formatting instead of the processed DisplayLabel.
						using (Brush brush = new SolidBrush(textColor)) {
							using (StringFormat label = new StringFormat(StringFormat.GenericTypographic) { LineAlignment = StringAlignment.Center }) {
								canvas.DrawString(view.Label, font, brush, labelRect, label);
							}
						}
					}
					if (selected) {
						var area = viewBounds;
						canvas.DrawImage(Images.LeftArrow_3x6, new Point(groupBounds.X, area.Y + (area.Height / 2) - 2));
					}
					nameMesureFrame.Y += measureHeight;
				}
			}
			canvas.ResetClip();

			// Unbordered sheets outline the selected group with a dashed blue frame, and with a
			// wide translucent navy frame when pane borders are on. Bordered sheets get no
			// outline.
			if (selectedGroup && uiRendering) {
				var area = Rectangle.Truncate(boundsF);
				area.X = border;
                area.Width = groupBounds.Width;
			    if (!Document.IsBordered)
			    {
			        if (_drawAxisPaneBorders)
			        {
			            using (var pen = new Pen(Color.FromArgb(45, Color.Navy), 3))
			            {
			                canvas.SmoothingMode = SmoothingMode.AntiAlias;
			                area.Width -= 5;
			                canvas.DrawRectangle(pen, area);
			                canvas.SmoothingMode = SmoothingMode.Default;
			            }
			        }
			        using (var pen = new Pen(Color.FromArgb(90, Color.CornflowerBlue)))
			        {
			            pen.DashStyle = DashStyle.Dash;
			            pen.DashPattern = new float[] { 4, 4 };
			            canvas.DrawRectangle(pen, area);
			        }
			    }
			 
			}

			if (uiRendering) {
				// While a member of this group is being dragged or stretched, a faint gradient
				// hint is drawn. Drags shade from the left, and stretches shift the hint right by
				// its width and reverse the gradient.
				if (trackingState == TraceTrackingState.Drag ||
					trackingState == TraceTrackingState.DragGroup ||
					trackingState == TraceTrackingState.StretchGroupNorth ||
					trackingState == TraceTrackingState.StretchNorth ||
					trackingState == TraceTrackingState.StretchSouth) {
					if (traceGroup.Contains(mouseOverView)) {
						var hintArea = bounds;
						hintArea.Width = bounds.Width - 40; // avoid border
						Color left;
						Color right;

						if (trackingState == TraceTrackingState.Drag || trackingState == TraceTrackingState.DragGroup) {
							left = Color.FromArgb(9, Color.CornflowerBlue);
							right = Color.FromArgb(21, Color.CornflowerBlue);
						} else {
							hintArea.X += hintArea.Width;
							left = Color.FromArgb(21, Color.CornflowerBlue);
							right = Color.FromArgb(9, Color.CornflowerBlue);
						}
						using (var brush = new LinearGradientBrush(hintArea, left, right, 180f)) {
							canvas.FillRectangle(brush, hintArea);
						}
						using (var pen = new Pen(Color.FromArgb(40, Color.CornflowerBlue))) {
							pen.DashStyle = DashStyle.Dash;
							canvas.DrawLine(pen, hintArea.Left, hintArea.Top, hintArea.Left, hintArea.Bottom);
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws a zigzag with 3 px steps. From x 10 to 25 the points are 10, 13, 16, 19, 22 and
		/// 25, alternating between the baseline and 3 px below it. Spans of 4 px or less get a
		/// straight line.
		/// </summary>
		private void DrawWave(Graphics canvas, Color waveColor, Point start, Point end) {
			using (var pen = new Pen(waveColor, 2.5f)) {
				if (end.X - start.X > 4) {
					var arr = new List<Point>();
					for (int i = start.X; i <= end.X - 3; i += 6) {
						arr.Add(new Point(i, start.Y));
						arr.Add(new Point(i + 3, start.Y + 3));
					}
					canvas.DrawLines(pen, arr.ToArray());
				} else {
					canvas.DrawLine(pen, start, end);
				}
			}
		}

        /// <summary>
        /// Playback stops first. The zoom target is the first selection, else the scoring caret,
        /// else the selected marker.
        /// </summary>
        private void ZoomToSelection()
        {
            _signalSheet.PlayBackMode = PlayBackMode.Stop;
            if (Selections.Length > 0)
            {
                ZoomToArea(Selections[0].From, Selections[0].To);
            } else if (!Document.SignalCanvas.ScoringCaret.IsEmpty)
            {
                ZoomToArea(Document.SignalCanvas.ScoringCaret.From, Document.SignalCanvas.ScoringCaret.To);
            } else if (Document.SelectedMarker != null)
            {
                ZoomToArea(Document.SelectedMarker.Period.From, Document.SelectedMarker.Period.To);
            }
        }

		/// <summary>
		/// Spans shorter than the axis minimum are ignored. The current window is pushed for
		/// ZoomBack, and the span is set before Low so the new window starts exactly at from; a 30
		/// s range gives a 30 s window.
		/// </summary>
		public void ZoomToArea(DateTime from, DateTime to) {
			TimeSpan timeSpan = to - from;
			if (timeSpan.TotalSeconds < _timeAxisView.TimeAxis.MinimumSpanSeconds) {
				return;
			}
			_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.ZoomIn);
			_zoomStack.Push(new Period(_timeAxisView.TimeAxis.Low, _timeAxisView.TimeAxis.High));
			_timeAxisView.TimeAxis.WindowSpan = timeSpan;
			_timeAxisView.TimeAxis.Low = from;
			ClearSelections();
			_signalSheet.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Selections are cleared even when there is no level left to return to.
		/// </summary>
		private void ZoomBack() {
			_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.ZoomOut);
			ClearSelections();
			if (_zoomStack.Count > 0) {
				Period period = _zoomStack.Pop();
				_timeAxisView.TimeAxis.Low = period.From;
				_timeAxisView.TimeAxis.WindowSpan = period.Duration;
			}
			_signalSheet.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Returns to the oldest pushed window without popping the stack, so '-' can still step
		/// back through the levels afterwards.
		/// </summary>
		public void ZoomOut() {

			_signalSheet.Workspace.ActionManager.BeginTransaction(Strings.CancelZoom);
			if (_zoomStack.Count > 0) {
				ClearSelections();
				Period period = _zoomStack.ToArray()[_zoomStack.Count - 1];
				_timeAxisView.TimeAxis.Low = period.From;
				_timeAxisView.TimeAxis.WindowSpan = period.Duration;
			}
			_signalSheet.Workspace.ActionManager.EndTransaction();
		}

		/// <summary>
		/// Casts each view of the signal layer to ISheetView and matches on ID.
		/// </summary>
		public ISheetView FindSheetView(Guid id) {
			foreach (ISheetView view in _signalLayer.Views) {
				if (view.ID == id) {
					return view;
				}
			}
			return null;
		}

		/// <summary>
		/// Used by RemoveMarkerKeyFromView to find the view showing a removed key.
		/// </summary>
		private ISheetView FindMarkerViewWithKey(MarkerKey key) {
			foreach (ISheetView view in ((ISignalCanvas)this).Views) {
				if (view.MarkerKey != null && key.IsMatch(view.MarkerKey)) {
					return view;
				}
			}
			return null;
		}

		#endregion

		#region Sleep Staging Helpers
		/// <summary>
		/// Setting null over null does nothing. A value that differs by CompareTo updates both the
		/// field and the sheet's SelectedMarker. An equal value re-pushes the field into
		/// SelectedMarker when the sheet's selection has drifted.
		/// </summary>
		public Marker FocusMarker {
			get {
				return _focusMarker;
			}
			set {
				if (_focusMarker == null && value == null) {
					return;
				}
				if (_focusMarker == null || (_focusMarker.CompareTo(value) != 0)) {
					_focusMarker = value;
					_signalSheet.SelectedMarker = value;
				} else {
					if (_focusMarker != null && _focusMarker.CompareTo(_signalSheet.SelectedMarker) != 0) {
						_signalSheet.SelectedMarker = _focusMarker;
					}
				}
			}
		}

		public bool DrawAxisPaneBorders {
			get { return _drawAxisPaneBorders; }
			set { _drawAxisPaneBorders = value; }
		}

        /// <summary>
        /// Needs a focused view. The filter keeps markers of the focused signal's type and removes
        /// those matching the sub-marker expression when one is set.
        /// </summary>
        private Expression GetFindFilter()
        {
            Expression findFilter = FocusView.Signal.Info.Type;
            if (_subMarkersExpression != null)
            {
                findFilter &= !_subMarkersExpression;
            }
            return findFilter;
        }

		/// <summary>
		/// If SetMarkerIterator made no fresh iterator, the existing one is stepped forward. The
		/// search is bounded by the active period, and a hit equal to the selected marker recurses
		/// to step past it.
		/// </summary>
		private void FindNextMarker() {
			bool withinPeriod = SetMarkerIterator(TimeAxis.Low, (time => _signalSheet.Workspace.Recording.Scorings.Active.NextIteratorAt(GetFindFilter(), time)));
			if (_markerIterator != null) {
				_markerIterator.SearchPeriod = new Period(_signalSheet.Workspace.Periods.Active.From,
				                                          _signalSheet.Workspace.Periods.Active.To);
			}
			if (!withinPeriod && _markerIterator != null) {
				withinPeriod = _markerIterator.MoveNext();
			}
			if (withinPeriod) {
				Marker found = _markerIterator == null ? null : _markerIterator.Value;

				if (found != null) {
					if (found.CompareTo(_signalSheet.SelectedMarker) == 0) {
						FindNextMarker();
					} else {
						_signalSheet.Selections.Clear();
						FocusMarker = found;
					}
				}
			}
		}

		/// <summary>
		/// Mirror of FindNextMarker: it starts from the axis High and steps backwards.
		/// </summary>
		private void FindPreviousMarker() {
			bool withinPeriod = SetMarkerIterator(TimeAxis.High, (time => _signalSheet.Workspace.Recording.Scorings.Active.PreviousIteratorAt(GetFindFilter(), time)));
			if (_markerIterator != null) {
				_markerIterator.SearchPeriod = new Period(_signalSheet.Workspace.Periods.Active.From,
				                                          _signalSheet.Workspace.Periods.Active.To);
			}
			if (!withinPeriod && _markerIterator != null) {
				withinPeriod = _markerIterator.MovePrevious();
			}
			if (withinPeriod) {
				Marker found = _markerIterator == null ? null : _markerIterator.Value;
				if (found != null) {
					if (found.CompareTo(_signalSheet.SelectedMarker) == 0) {
						FindPreviousMarker();
					} else {
						_signalSheet.Selections.Clear();
						FocusMarker = found;
					}
				}
			}
		}

		/// <summary>
		/// With no selected marker, or one off-screen, a new iterator starts at the axis edge.
		/// Otherwise one starts at the selected marker's start unless the current iterator already
		/// sits on it. Returns true only when a new iterator's first marker overlaps the active
		/// period; false tells the caller to step the iterator it already has.
		/// </summary>
		private bool SetMarkerIterator(DateTime sheetTime, FindNextOrPreviousIterator findNextOrPrevious) {
			if (_signalSheet.SelectedMarker == null || !TimeAxis.AxisPeriod.Overlaps(_signalSheet.SelectedMarker.Period)) {
				IMarkerIterator iterator = findNextOrPrevious(sheetTime);
				if (iterator != null && iterator.Value.Period.Overlaps(_signalSheet.Workspace.Periods.Active)) {
					_markerIterator = iterator;
					return true;
				}
				return false;
			}
			if (_markerIterator == null || _markerIterator.Value == null || _signalSheet.SelectedMarker.CompareTo(_markerIterator.Value) != 0) {
				IMarkerIterator iterator = findNextOrPrevious(_signalSheet.SelectedMarker.Period.From);
				if (iterator != null && iterator.Value.Period.Overlaps(_signalSheet.Workspace.Periods.Active)) {
					_markerIterator = iterator;
					return true;
				}
				return false;
			}
			return false;
		}

		private delegate IMarkerIterator FindNextOrPreviousIterator(DateTime time);

		/// <summary>
		/// The bar stays up while single-click scoring is on, so these removals only take effect
		/// outside that mode.
		/// </summary>
		private void RemoveMarkerTypeView() {
			if (!_signalSheet.SingleClickScoring) {
				if (_markerTypeView != null) {
					_markerTypeView.Parent.RemoveView(_markerTypeView);
					_markerTypeView = null;
				}
			}
		}

		/// <summary>
		/// Shows or refreshes the bar only when the active signal has a view here and either
		/// single-click scoring is on or selections exist.
		/// </summary>
		public void UpdateMarkerTypeView() {
			if (((ISignalCanvas)this).GetView(_signalSheet.ActiveSignal) != null) {
				if (_signalSheet.SingleClickScoring || Selections.Length > 0) {
				AddMarkerTypeView();
			}
		}
		}

		/// <summary>
		/// The bar is a 20 px strip at the bottom of the visible area, 10 px from the left, placed
		/// in content coordinates through YLocation. An existing bar is updated and repositioned
		/// instead of recreated, which OnCanvasSizeChanged relies on after a resize.
		/// </summary>
		private void AddMarkerTypeView() {
			if (_markerTypeView == null) {
				_markerTypeView = new MarkerTypeView(_signalSheet, displayRecent: true, displayAll: true);
				_markerTypeView.Bounds = new Rectangle(10, Bounds.Bottom - 20 + YLocation, Bounds.Width, 20);
				ForegroundLayer.Views.Insert(0, _markerTypeView);
				_markerTypeView.Redraw();
			} else {
				_markerTypeView.Redraw();
				_markerTypeView.Update(_signalSheet, true, false);
				_markerTypeView.Bounds = new Rectangle(10, Bounds.Bottom - 20 + YLocation, Bounds.Width, 20);
				_markerTypeView.Redraw();
			}
		}

		/// <summary>
		/// ToolDockStatusChanged is raised only when the value actually changes.
		/// </summary>
		public bool TopDockOpen {
			get { return _topDockOpen; }
			set {
				if (_topDockOpen != value) {
					_topDockOpen = value;
					if (ToolDockStatusChanged != null) {
						ToolDockStatusChanged.Invoke(this, new DockStatusChangedEventArgs(DockStyle.Top, value));
					}
				}
			}
		}

		public bool BottomDockOpen {
			get { return _bottomDockOpen; }
			set {
				if (_bottomDockOpen != value) {
					_bottomDockOpen = value;
					if (ToolDockStatusChanged != null) {
						ToolDockStatusChanged.Invoke(this, new DockStatusChangedEventArgs(DockStyle.Bottom, value));
					}
				}
			}
		}

	    /// <summary>
	    /// Raises TraceBoundsChanged on every assignment, even when the value is unchanged.
	    /// </summary>
	    public bool ScaleAllInProgress {
	        get { return _scaleAllInProgress; }
	        set { 
                _scaleAllInProgress = value;
                if (TraceBoundsChanged != null) {
                    TraceBoundsChanged(this, EventArgs.Empty);
                }
	        }
	    }

		/// <summary>
		/// Stored and returned only; nothing in this class reads it.
		/// </summary>
		public int SplitSize {
			get { return _splitSize; }
			set { _splitSize = value; }
		}

		#endregion
		
		#region ToolBand Events

		public event EventHandler<SettingsTabRequestedEventArgs> SettingsTabRequested;
        public event EventHandler SelectionsChanged;
		public event EventHandler TraceBoundsChanged;
		public event EventHandler ScoringCaretChanged;
		public event EventHandler CompareScoringsViewChanged;
		public event EventHandler<DockStatusChangedEventArgs> ToolDockStatusChanged;
        public event EventHandler DoubleClickOnNoteMarker;
		public event EventHandler<EventPropertiesEventArgs> EventProperties;

		#endregion
	    /// <summary>
	    /// Clears the pending single-click marker on the focused trace's selection, if a trace has
	    /// focus.
	    /// </summary>
	    public void ClearSingleClickMarker() {
            if (_traceSelectionView != null) {
                _traceSelectionView.ClearSingleClickMarker();
            }
        }
        
		/// <summary>
		/// Keeps an existing marker-type bar pinned to the bottom edge after the canvas resizes.
		/// </summary>
		protected override void OnCanvasSizeChanged() {
			if (_markerTypeView != null) {
				AddMarkerTypeView();
			}
		}

		/// <summary>
		/// Falls back to a fixed name before a sheet is attached.
		/// </summary>
		public override string ToString() {
			if (Document == null) {
				return "SignalCanvas";
			}
			return Document.ToString();
		}
	}
}
