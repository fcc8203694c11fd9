/*
 * Draws and hit-tests the event markers of a signal sheet on a layer above the signal views, and
 * turns mouse presses on them into move or resize tasks. LoadVisibleEvents fills a cache of
 * markers for the visible time range (plus a left margin), and Draw, FindEnclosingEvent and
 * IntervalMarkers read from that cache. Each marker is routed by its event type: ellipse notes,
 * scoring markers drawn in the scoring strip, period events drawn as vertical lines, and
 * signal-bound markers drawn on the matching signal views. Draw rebuilds the list of note bounds
 * that CreateMouseTask later hit-tests, so a mouse task relies on the last paint. Views per signal
 * type are cached until the signal layer reports a change in its views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Properties;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.Services;
using Lorvitor.TimeOperations;
using BraneRix.SignalSheets.Drawing;
using BraneRix.SignalSheets.Interaction;
using BraneRix.SignalSheets.Actions;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Core;

// ReSharper disable once CheckNamespace
namespace BraneRix.SignalSheets.Core
{

    /// <summary>
    /// Keeps per-sheet marker state: the cached interval query, orphan markers added from outside,
    /// one hidden marker that is skipped when painting, and the note rectangles from the last
    /// paint.
    /// </summary>
    public class MarkerLayer : Layer
    {
        /// <summary>
        /// Rebuilt on every Draw: ellipse markers are added with empty bounds, and DrawNoteMarker
        /// stores the painted rectangle back so CreateMouseTask can hit-test notes.
        /// </summary>
        private readonly List<MarkerExView> _drawnNoteMarkes = new List<MarkerExView>();
        private ISignalSheet _signalSheet;
        /// <summary>
        /// Maps a signal type to the views showing it; cleared by
        /// OnSignalLayerViewsCollectionChanged so stale views are not reused after views are added
        /// or removed.
        /// </summary>
        private readonly Dictionary<SignalType, SignalView[]> _viewCache = new Dictionary<SignalType, SignalView[]>();
        /// <summary>
        /// Markers drawn in addition to the interval query results; they are added through
        /// AddOrphanMarker and dropped by ClearOrphanMarkers.
        /// </summary>
        private readonly List<Marker> _orphanMarkers;
        /// <summary>
        /// Query range and workspace change ID of the last load; LoadVisibleEvents skips the query
        /// when both still match.
        /// </summary>
        private Period _currentIntervalEventPeriod;
        private long _lastMarkerChangeID;
        /// <summary>
        /// Marker skipped by Draw, for both interval markers and period markers, matched by start
        /// time and type.
        /// </summary>
        private Marker _hiddenMarker;
        private IFindResult _intervalEvents;
        private IFindResult _intervalDeletedMarkers;
        private readonly ScoringView _scoringView;
        private readonly SignalLayer _signalLayer;

        public MarkerLayer(ScoringView scoringView, SignalLayer signalLayer)
        {
            // Both results start as empty containers, so IntervalMarkers and IntervalDeletedEvents
            // work before the first load.
            this._intervalEvents = new EventContainer();
            this._intervalDeletedMarkers = new EventContainer();
            this._signalLayer = signalLayer;
            this._scoringView = scoringView;
            this._orphanMarkers = new List<Marker>();
            // An Empty period makes the first LoadVisibleEvents call see a changed range and run
            // the query.
            _currentIntervalEventPeriod = Period.Empty;
            // Any change in the signal layer's views invalidates the per-type view cache.
            _signalLayer.ViewsCollectionChanged += OnSignalLayerViewsCollectionChanged;
        }

        /// <summary>
        /// Loads the visible markers from the Data API
        /// </summary>
        public void LoadVisibleEvents()
        {
            // Without a sheet or workspace nothing is loaded and the previous cache stays as it
            // is.
            if (_signalSheet == null)
            {
                return;
            }

            ITimeAxis timeAxis = Surface.TimeAxis;
            IWorkspace workspace = _signalSheet.Workspace;
            if (workspace == null)
            {
                return;
            }

            // The query starts 350 pixels' worth of time before the left edge, so markers that
            // start just off-screen are still found; the right edge is not extended.
            TimeSpan buffer = timeAxis.PixelToTimeSpan(350);
            var low = timeAxis.Low;
            var high = timeAxis.High;
            low -= buffer;
            var period = new Period(low, high);

            // The workspace bumps this ID when markers change; comparing it with the stored one
            // detects edits even when the visible range is the same.
            var changeID = workspace.MarkerChangeID;

            // A null result (after ClearIntervalMarkers) always forces a reload, whatever the ID
            // and period are.
            if (_intervalEvents != null)
            {
                // no change
                if (_lastMarkerChangeID == changeID)
                {
                    if (period.CompareTo(_currentIntervalEventPeriod) == 0)
                        return;
                }
            }

            _currentIntervalEventPeriod = period;
            _lastMarkerChangeID = changeID;
            // Queries the active scoring for the period; any deleted-marker list from the previous
            // range is discarded.
            _intervalEvents = ((IFinder)workspace.Recording.Scorings.Active).Find(period);
            _intervalDeletedMarkers = new EventContainer();
        }


        public ISignalSheet Document
        {
            get { return _signalSheet; }
            // Handlers are detached from the previous sheet before the swap so it no longer
            // repaints this layer; setting null just detaches.
            set
            {
                if (_signalSheet != null)
                {
                    _signalSheet.SelectedMarkerChanged -= SelectedMarkerChanged;
                    _signalSheet.MouseHoverMarkerChanged -= MouseHoverMarkerChanged;
                }

                _signalSheet = value;

                if (_signalSheet != null)
                {
                    _signalSheet.SelectedMarkerChanged += SelectedMarkerChanged;
                    _signalSheet.MouseHoverMarkerChanged += MouseHoverMarkerChanged;
                }
            }
        }

        /// <summary>
        /// Hover only changes how period events look, so other marker types are not repainted when
        /// the pointer moves over them.
        /// </summary>
        private void MouseHoverMarkerChanged(object sender, MarkerSelectionArgs e)
        {
            var events = Document.Workspace.Application.Events;
            if (e.OldSelection != null && events.Types[e.OldSelection.Key.Type].IsPeriodEvent)
            {
                RefreshMarker(e.OldSelection);
            }

            if (e.NewSelection != null && events.Types[e.NewSelection.Key.Type].IsPeriodEvent)
            {
                RefreshMarker(e.NewSelection);
            }
        }

        /// <summary>
        /// Both the old and the new marker are repainted so the selection highlight moves from one
        /// to the other.
        /// </summary>
        private void SelectedMarkerChanged(object sender, MarkerSelectionArgs e)
        {
            // refresh both old and new marker
            if (e.OldSelection != null)
                RefreshMarker(e.OldSelection);

            if (e.NewSelection != null)
            {
                RefreshMarker(e.NewSelection);
                // If the new selection lies wholly outside the visible range, pending
                // invalidations are flushed first and then the time axis is moved to show the
                // marker.
                if (!Document.TimeAxis.AxisPeriod.Overlaps(e.NewSelection.Period))
                {
                    Canvas.Display.Update();
                    FocusMarkerInScreen(e.NewSelection.Period);
                }
            }
        }

        /// <summary>
        /// Centres on the middle of a marker that fits in the window and on its start otherwise;
        /// with a 30 s window, a 10 s marker from t=100 s to t=110 s gives centre 105 s, and a 60 s
        /// marker gives centre 100 s.
        /// </summary>
        internal void FocusMarkerInScreen(Period period)
        {
            var ta = Surface.TimeAxis;
            if (period.Duration <= ta.WindowSpan)
                ta.Center = period.Center;
            else
                ta.Center = period.From;
        }

        /// <summary>
        /// Returns a new list on each call: the cached query results followed by the
        /// analysis-period markers for the same range, so callers may change it freely.
        /// </summary>
        public IEnumerable<Marker> IntervalMarkers
        {
            get
            {
                var markers = _intervalEvents == null ? new List<Marker>() : _intervalEvents.ToMarkers().ToList();
                markers.AddRange(_signalSheet.Workspace.Periods.AnalysisPeriodMarkers(_currentIntervalEventPeriod).Select(pm => pm.ToMarker()));
                return markers;
            }
        }

        public IFindResult IntervalDeletedEvents { get { return _intervalDeletedMarkers; } }
        public List<Marker> OrphanMarkers { get { return this._orphanMarkers; } }

        /// <summary>
        /// Makes the next LoadVisibleEvents query again; until then IntervalMarkers returns only
        /// analysis-period markers.
        /// </summary>
        public void ClearIntervalMarkers()
        {
            _intervalEvents = null;
        }

        /// <summary>
        /// Returns which part of the marker lies under a canvas-relative point, or None. Note
        /// markers use the sticky-note zones, scoring markers their strip rectangle, and other
        /// markers their rectangle on each matching signal view. Period events also match within 5
        /// px of their start line.
        /// </summary>
        public EventHitPos HitTestEvent(Marker marker, IEventType markerType, Point location)
        {
            if (markerType.Properties.DisplayType == EventDisplayType.Ellipse)
            {
                // Converts the marker start to a pixel and subtracts the canvas scroll position so
                // it matches the coordinates of location.
                var x = (int)(Surface.TimeAxis.DateToPixel(marker.Period.From) - Canvas.XLocation);
                var b = MarkerDrawing.GetNoteBounds(marker, markerType.Properties, x);
                // A 2 px tolerance is used for the first containment test; the rectangle is shrunk
                // back before building the note model so its zones match the painted note.
                b.Inflate(2, 2);
                if (b.Contains(location))
                {
                    b.Inflate(-2, -2);
                    var vm = new StickyNoteVm(b, false);
                    var hit = vm.HitTest(location);
                    switch (hit)
                    {
                        case DragHitTest.Move:
                        case DragHitTest.ScaleN:
                        case DragHitTest.ScaleS:
                            return EventHitPos.Content;
                        case DragHitTest.ScaleSE:
                            return EventHitPos.ResizeSE;

                        case DragHitTest.Title:
                            return EventHitPos.ResizeBottom;
                        case DragHitTest.Content:
                            return EventHitPos.ResizeTop;
                        case DragHitTest.ScaleE:
                            return EventHitPos.ResizeLeft;
                        case DragHitTest.ScaleW:
                            return EventHitPos.ResizeRight;
                        // Hit zones not listed fall through to the period-event test below and,
                        // failing that, to None.
                        default:
                            break;
                    }
                }
            }
            else if (markerType.IsScoring)
            {
                var bounds = Surface.ScoringView.GetMarkerBounds(marker);
                bounds.Inflate(2, 2);
                if (bounds.Contains(location))
                    return EventHitPos.Content;
            }
            else
            {
                SignalView[] tmpViews;
                if (markerType.Properties.ShowOnAllSignals)
                {
                    tmpViews = _signalLayer.Views.OfType<SignalView>().ToArray();
                }
                else
                    tmpViews = GetViewsFromSignalType(marker.Key.Location);

                // The first view whose rectangle (grown by 2 px) contains the point decides; a
                // marker with no location matches the first view found.
                if (tmpViews.Length > 0)
                    foreach (var tmpView in tmpViews)
                    {
                        var tmprct = Rectangle.Truncate(tmpView.GetMarkerBounds(marker, null));

                        var rct = tmprct;
                        rct.Inflate(2, 2);
                        if (rct.Contains(location) || marker.Key.Location.IsEmpty)
                        {
                            // Within 2 px of an edge counts as a resize grip; with tmprct X=100
                            // and Width=50, X=101 gives ResizeLeft, X=149 ResizeRight and X=120
                            // Content.
                            if (location.X < (tmprct.X + 2))
                                return EventHitPos.ResizeLeft;

                            if (location.X > tmprct.Right - 2)
                                return EventHitPos.ResizeRight;

                            return EventHitPos.Content;
                        }
                    }
            }

            if ( markerType.IsPeriodEvent)
            {
                var xl = (int)(Surface.TimeAxis.DateToPixel(marker.Period.From) - Canvas.XLocation);
                // Both bounds are strict, so with the start line at xl=200 only X from 196 to 204
                // hits.
                if (xl > (location.X - 5) && xl < (location.X + 5))
                    return EventHitPos.Content;
            }

            return EventHitPos.None;
        }

        /// <summary>
        /// Throws InvalidCastException if the layer is hosted on a canvas that is not a
        /// SignalCanvas.
        /// </summary>
        public SignalCanvas Surface { get { return (SignalCanvas)Canvas; } }

        public bool ShowDeletedMarkers
        {
            get { return Document.ShowDeletedMarkers; }
            set
            {
                // Stores the flag on the sheet and repaints at once so the change shows
                // immediately.
                Document.ShowDeletedMarkers = value;
                Redraw();
            }
        }

        public override void Draw(DrawEventArgs args)
        {
            base.Draw(args);

            // Note rectangles from the previous paint are dropped here and rebuilt below as
            // markers are visited.
            _drawnNoteMarkes.Clear();

            var timeAxis = Document.TimeAxis;
            var workspace = _signalSheet.Workspace;
            IEventManager em = workspace.Application.Events;

            var drawScoringView = false;
            // The scoring strip is 21 px high and sits just under the time axis view, shifted by
            // the vertical scroll offset; each comparison strip is stacked below it at the same
            // height.
            if (_scoringView.Visible)
            {
                var backLayer = Surface.BackgroundLayer;
                var bts = backLayer.TimeAxisView.Bounds;
                var scoringViewRect = new Rectangle(bts.X, bts.Bottom + args.ScrollOffsetY, bts.Width, 21);
                _scoringView.SetBounds(scoringViewRect);
                drawScoringView = true;
                _scoringView.Draw(args);
                scoringViewRect.Y = scoringViewRect.Bottom;

                foreach (var compareView in backLayer.CompareScoringsView)
                {
                    compareView.Bounds = scoringViewRect;
                    // Comparison strips are only painted when they intersect the dirty area, but
                    // their bounds are updated every time.
                    if (args.IsInDirtyArea(Rectangle.Truncate(scoringViewRect)))
                    {
                        compareView.Draw(args);
                    }

                    scoringViewRect.Y += scoringViewRect.Height;
                }
            }

            if (!args.DrawOnlySignals)
            {
                // here refers to screen area
                var gr = args.Canvas;
                var markers = IntervalMarkers.ToArray();
                if (markers.Any())
                {
                    Periods availablePeriods = workspace.Periods.ValidPeriods;
                    Marker selected = Document.SelectedMarker;

                    foreach (var marker in markers)
                    {
                        // The hidden marker is skipped here and also among period markers below.
                        if (marker.CompareTo(HiddenMarker) == 0)
                            continue;

                        var markerType = (IEventType)em.Types[marker.Key.Type];
                        if (!markerType.Properties.Visible)
                            continue;

                        // Ellipse notes are only collected here, with no overlap test, and painted
                        // last so they sit above the other marker drawings.
                        if (markerType.Properties.DisplayType == EventDisplayType.Ellipse)
                            _drawnNoteMarkes.Add(new MarkerExView { Bounds = Rectangle.Empty, Marker = marker });
                        else
                        {
                            var overlap = timeAxis.AxisPeriod.Overlaps(marker.Period);
                            if (overlap)
                            {
                                // Scoring markers go into the scoring strip, which is only drawn
                                // when that strip is visible.
                                if (markerType.IsScoring)
                                {
                                    if (drawScoringView)
                                        _scoringView.DrawSleepMarker(args, timeAxis, marker, markerType);
                                }
                                else if ( !markerType.IsPeriodEvent)
                                {
                                    SignalView[] tmpViews;
                                    if (markerType.Properties.ShowOnAllSignals)
                                    {
                                        // getting all signals, regardless of if visible
                                        tmpViews = _signalLayer.Views.OfType<SignalView>().ToArray();
                                    }
                                    else
                                        tmpViews = GetViewsFromSignalType(marker.Key.Location);

                                    foreach (var tmpView in tmpViews)
                                    {
                                        tmpView.InternalDrawMarker(args, gr, availablePeriods, selected, marker, !marker.IsHidden, markerType);
                                    }
                                }
                            }
                        }
                    }

                    // draw orphans
                    foreach (var marker in OrphanMarkers)
                    {
                        var eventType = (IEventType) em.Types[marker.Key.Type];
                        if (!eventType.Properties.Visible)
                            continue;

                        if (eventType.Properties.DisplayType == EventDisplayType.Ellipse)
                            _drawnNoteMarkes.Add(new MarkerExView { Bounds = Rectangle.Empty, Marker = marker });
                        else
                        {
                            var overlap = timeAxis.AxisPeriod.Overlaps(marker.Period);
                            if (overlap)
                            {
                                if (drawScoringView && eventType.IsScoring)
                                {
                                    _scoringView.DrawSleepMarker(args, timeAxis, marker, eventType);
                                }
                                else if (eventType.IsPeriodEvent)
                                {
                                    DrawPeriodMarker(gr, marker.Period.From, "", true, true);
                                }
                                else
                                    foreach (var tmpView in GetViewsFromSignalType(marker.Key.Location))
                                    {
                                        tmpView.InternalDrawMarker(args, gr, availablePeriods, selected, marker, !marker.IsHidden, eventType);
                                    }
                            }
                        }
                    }

                    // Deleted events are drawn only on the views of their own signal type, always
                    // with the visible flag false, and without checking the type's Visible
                    // setting.
                    foreach (var marker in IntervalDeletedEvents.ToMarkers())
                    {
                        var eventType = (IEventType)em.Types[marker.Key.Type];
                        foreach (var tmpView in GetViewsFromSignalType(marker.Key.Location))
                        {
                            tmpView.InternalDrawMarker(args, gr, availablePeriods, selected, marker, false, eventType);
                        }
                    }


                    // draw marker labels
                    if (workspace.Application.Settings.DrawNoteMarkers)
                    {
                        foreach (var md in _drawnNoteMarkes)
                        {
                            var eventType = (IEventType)em.Types[md.Marker.Key.Type];
                            DrawNoteMarker(args, timeAxis, md, eventType);
                        }
                    }
                }
            }

            // show period markers
            IEnumerable<PeriodMarker> periodMarkers = workspace.Periods.PeriodMarkersIn(timeAxis.AxisPeriod, Document.Workspace.DeviceStatus == DeviceStatus.InUse);
            // Period markers are matched against the hidden, selected and hover markers by start
            // time and type, since a PeriodMarker is not itself a Marker.
            foreach (PeriodMarker pm in periodMarkers)
            {
                if (_hiddenMarker != null && _hiddenMarker.Period.From == pm.Time && _hiddenMarker.Key.Type.CompareTo(pm.MarkerType) == 0)
                    continue;

                bool selected = Document.SelectedMarker != null && Document.SelectedMarker.Period.From == pm.Time && Document.SelectedMarker.Key.Type.CompareTo(pm.MarkerType) == 0;
                bool hover = Document.HoverMarker != null && Document.HoverMarker.Period.From == pm.Time && Document.HoverMarker.Key.Type.CompareTo(pm.MarkerType) == 0;
                DrawPeriodMarker(args.Canvas, pm.Time, pm.Label, selected, hover);
            }

            // The scoring caret is painted last, on top of every marker.
            DrawSheetCaret(args, timeAxis);

        }
        #region Scoring markers 

        private void DrawSheetCaret(DrawEventArgs args, ITimeAxis timeAxis)
        {
            ScoringCaret caret = Surface.ScoringCaret;
            Rectangle bounds = Surface.Bounds;
            // The caret is only drawn when its period lies within the visible range; it is two
            // dashed lines at the left and right edges of its scoring-strip rectangle, running the
            // full surface height.
            if (caret.Period.IsRelatedTo(timeAxis.AxisPeriod, Period.Relation.LiesWithin))
            {
                Rectangle marker = Surface.ScoringView.CaretBounds;
                using (var borderBrush = new SolidBrush(Color.FromArgb(5, Color.LightGray)))
                {
                    using (var caretPen = new Pen(Color.FromArgb(255, Color.PeachPuff)))
                    {
                        caretPen.DashStyle = DashStyle.Dash;
                        marker.Height = bounds.Height ;

                        caretPen.DashStyle = DashStyle.Dash;
                        args.Canvas.DrawLine(caretPen, marker.X, -1, marker.X, marker.Height);
                        args.Canvas.DrawLine(caretPen, marker.Right, -1, marker.Right, marker.Height);
                    }
                }
            }
        }
        
        private void DrawNoteMarker(DrawEventArgs args, ITimeAxis timeAxis, MarkerExView marker, IEventType type)
        {
            Rectangle bounds = marker.Bounds;
            // Empty bounds mean the note has not been painted in this frame; it is placed at the
            // marker start, 100 px from the top.
            if (bounds.IsEmpty)
            {
                bounds.X = (int)(timeAxis.DateToPixel(marker.Marker.Period.From) - Canvas.XLocation);
                bounds.Y = 100;
            }

            // DrawMarker returns the rectangle it really painted; storing it on the view keeps hit
            // tests in step with what is shown.
            bounds = MarkerDrawing.DrawMarker(marker.Marker, MarkerDrawing.DefaultOpacity, 0.0, "", type.Properties, bounds, false, args.Canvas);
            marker.Bounds = bounds;

            var selected = Document.SelectedMarker;

            // mark the selected marker
            if (selected != null && marker.Marker.Equals(selected))
            {
                var selectionPen = new Pen(Color.FromArgb(170, Color.Orange), 2);
                // if searched this is another color
                if (Document is ISearchable doc && doc.SearchModel.MatchesItem(selected))
                    selectionPen.Color = Color.FromArgb(130, Color.ForestGreen);

                args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                var h = (float)Math.Min(bounds.Bottom + 3, Bounds.Bottom);
                args.Canvas.DrawLine(selectionPen, bounds.X - 2, h, bounds.Right + 2, h);

                //draw two little dashes for the start and end points
                selectionPen.Color = Color.OrangeRed;
                args.Canvas.DrawLine(selectionPen, bounds.X - 2, h - 1, bounds.X - 2, h + 1);
                args.Canvas.DrawLine(selectionPen, bounds.Right + 2, h - 1, bounds.Right + 2, h + 1);

                args.Canvas.SmoothingMode = SmoothingMode.Default;
                selectionPen.Dispose();
            }
        }

        /// <summary>
        /// Among all cached markers hit at the point, the first one found wins unless a later one
        /// is shorter and its type's text does not contain "Period", so nested short events beat
        /// the long ones around them.
        /// </summary>
        public Marker FindEnclosingEvent(Point location)
        {
            Marker result = null;
            IEventTypes etmgr = _signalSheet.Workspace.Application.Events.Types;
            var markers = IntervalMarkers.ToArray();
            if (!markers.Any())
                return null;


            // these markers are ordered ascendent by time and duration
            foreach (Marker marker in markers)
            {
                IEventType markerType = etmgr[marker.Key.Type];
                var pos = HitTestEvent(marker, markerType, location);
                if (pos != EventHitPos.None)
                {
                    if (result == null || (marker.Period.Duration < result.Period.Duration && !markerType.ToString().Contains("Period")))
                        result = marker;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when the sheet is locked to the whole recording or nothing draggable is
        /// under the cursor. Only note rectangles from the last paint are tested first, with 2 px
        /// tolerance, and the first match in draw order is taken.
        /// </summary>
        public override MouseTask CreateMouseTask(Point location, MouseButtons whichButton)
        {
            if (!Document.LockToWholeRecording)
            {
                Marker marker = null;
                foreach (MarkerExView md in _drawnNoteMarkes)
                {
                    Rectangle rectangle = md.Bounds;
                    rectangle.Inflate(2, 2);
                    if (rectangle.Contains(location))
                    {
                        marker = md.Marker;
                        break;
                    }
                }

                // mouseover
                var em = Document.Workspace.Application.Events;
                // Without a note under the cursor, a hovered period event is selected and a move
                // starts at once, with no hit test.
                if (marker == null && Document.HoverMarker != null && em.Types[Document.HoverMarker.Key.Type].IsPeriodEvent)
                {
                    marker = Document.HoverMarker;
                    Document.SelectedMarker = marker;
                    return new MoveEventTask(Canvas, marker);
                }

                if (marker != null)
                {
                    Surface.FocusMarker = marker;
                    IEventType markerType = em.Types[marker.Key.Type];
                    if (markerType != null)
                    {
                        if (markerType.Properties.Visible)
                        {
                            EventHitPos eventHitPos = HitTestEvent(marker, markerType, location);
                            // A hit on the note body clears selections and moves it only if the
                            // type can move and the marker has a scoring key of a type other than
                            // ProcessingLog; otherwise the result is null, since Content is not in
                            // the resize list below.
                            if (eventHitPos == EventHitPos.Content)
                            {
                                Document.Selections.Clear();
                                if (markerType.Properties.CanMove && marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type != ScoringType.ProcessingLog)
                                {
                                    return new MoveEventTask(Canvas, marker);
                                }
                            }
                            // None and the resize grips both lead to a resize when the type can
                            // move, so a press on a note outside its zones still resizes it.
                            if (eventHitPos == EventHitPos.None ||
                                eventHitPos == EventHitPos.ResizeLeft ||
                                eventHitPos == EventHitPos.ResizeRight || eventHitPos == EventHitPos.ResizeTop ||
                                eventHitPos == EventHitPos.ResizeBottom || eventHitPos == EventHitPos.ResizeSE)
                            {
                                if (markerType.Properties.CanMove)
                                {
                                    return new ResizeEventTask(Canvas, marker, eventHitPos);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        public SignalView[] GetViewsFromSignalType(SignalType signalType)
        {
            // An empty signal type gets a fresh empty array and is never cached.
            if (signalType.IsEmpty)
                return new SignalView[] { };

            // Views are matched with BaseEquals and the array is kept until the signal layer's
            // views change; the same cached array is returned to every caller.
            if (!_viewCache.ContainsKey(signalType))
            {
                var tmpViews = new List<SignalView>();
                foreach (var view in _signalLayer.Views)
                {
                    if (view is SignalView signalView)
                        if (signalView.Signal.Info.Type.BaseEquals(signalType) || signalType.IsEmpty)
                        {
                            tmpViews.Add(signalView);
                        }
                }
                _viewCache[signalType] = tmpViews.ToArray();
            }
            return _viewCache[signalType];
        }

        /// <summary>
        /// Invalidates just the screen area a marker occupies so the next paint redraws it. Notes
        /// are grown by 10 px and handled alone; other markers are grown by 30 px up and down on
        /// each view showing them.
        /// </summary>
        public void RefreshMarker(Marker marker)
        {
            var eventType = Document.Workspace.Application.Events.Types[marker.Key.Type];
            if (eventType.Properties.DisplayType == EventDisplayType.Ellipse)
            {
                var x = (int)(Surface.TimeAxis.DateToPixel(marker.Period.From) - Surface.XLocation);
                var bounds = MarkerDrawing.GetNoteBounds(marker, eventType.Properties, x);
                bounds.Inflate(10, 10);
                Canvas.Display.InvalidateArea(bounds);
                return;
            }
            else
            {
                SignalView[] tmpViews;
                if (eventType.Properties.ShowOnAllSignals)
                    tmpViews = _signalLayer.Views.OfType<SignalView>().ToArray();
                else
                    tmpViews = GetViewsFromSignalType(marker.Key.Location);

                if (tmpViews.Length > 0)
                    foreach (var tmpView in tmpViews)
                    {
                        var tmprct = Rectangle.Truncate(tmpView.GetMarkerPixelBounds(marker));

                        tmprct.Inflate(0, 30);
                        Canvas.RefreshChildBounds( tmprct );
                    }
            }

            // Scoring, period and period-event markers also invalidate a full-height strip over
            // their time span, widened 20 px on each side so labels are not clipped; a marker
            // starting at 300 px and 50 px long gives X=280 and Width=90.
            if (eventType.Class != null)
            {
                // if (scoring marker) then update scoring zone or refresh chart
                if (eventType.Class.IsScoring || eventType.IsPeriod || eventType.IsPeriodEvent)
                {
                    RectangleF invalidRect = Bounds;
                    invalidRect.Height = Canvas.Size.Height;
                    var timeAxis = Surface.TimeAxis;
                    invalidRect.X = (float)(timeAxis.DateToPixel(marker.Period.From) - Canvas.XLocation);
                    invalidRect.Width = (float)timeAxis.TimeSpanToPixels(marker.Period.Duration);
                    // extend markers to avoid clipping text
                    invalidRect.X -= 20;
                    invalidRect.Width += 40;
                    Canvas.Display.InvalidateArea(Rectangle.Truncate(invalidRect));
                }
            }

        }

        #endregion Scoring

        #region period markers

        /// <summary>
        /// Draws a dashed 2 px vertical line over the whole parent canvas at the given time, grey
        /// by default, black when selected and blue when hovered, with hover applied last.
        /// </summary>
        private void DrawPeriodMarker(Graphics canvas, DateTime fromTime, string label, bool selected, bool hover)
        {
            var parentCanvas = (SignalCanvas)Parent.Canvas;
            var bounds = parentCanvas.Bounds;
            var regularFont = new Font("Tahoma", 8);
            var fontBrush = new SolidBrush(Color.Black);
            var sf = new StringFormat(StringFormatFlags.DirectionVertical);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            //draw the marker
            float markerLocation = parentCanvas.TimeAxis.DateToPixel(fromTime) - Canvas.XLocation;
            using (var pen = new Pen(Color.FromArgb(100, Color.Gray)))

            {
                pen.Width = 2;
                if (selected)
                    pen.Color = Color.Black;

                if (hover)
                    pen.Color = Color.Blue;

                pen.DashStyle = DashStyle.Dash;
                canvas.DrawLine(pen, markerLocation, bounds.Top, markerLocation, bounds.Bottom);

                //draw the label
                SizeF textSize = canvas.MeasureString(label, regularFont);
                if (textSize != SizeF.Empty)
                {
                    RectangleF textRect = new RectangleF(markerLocation - (textSize.Height / 2), (bounds.Height / 2) - 20, textSize.Height, textSize.Width);
                    textRect.Inflate(3, 3);
                    canvas.FillRectangle(SystemBrushes.Info, textRect);
                    canvas.DrawRectangle(Pens.Gray, Rectangle.Truncate(textRect));

                    canvas.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                    canvas.DrawString(label, regularFont, fontBrush, textRect, sf);
                }
            }
            regularFont.Dispose();
            fontBrush.Dispose();
            sf.Dispose();

        }

        #endregion period markers

        public Marker HiddenMarker { get { return _hiddenMarker; } set { _hiddenMarker = value; } }

        public void AddOrphanMarker(Marker marker)
        {
            _orphanMarkers.Add(marker);
        }

        /// <summary>
        /// Each orphan is repainted before the list is emptied, so its old image is erased on the
        /// next paint.
        /// </summary>
        public void ClearOrphanMarkers()
        {
            foreach (var marker in _orphanMarkers)
            {
                RefreshMarker(marker);
            }

            _orphanMarkers.Clear();
        }

        /// <summary>
        /// Sets the left edge so the midpoint of the range lands in the centre; with a 60 s window
        /// and a range from 100 s to 120 s, Low = 100 - 30 + 10 = 80 s, showing 80 s to 140 s.
        /// </summary>
        public void CenterTimeInScreen(DateTime @from, DateTime to)
        {
            var timeAxis = Surface.TimeAxis;
            TimeSpan halfWindow = TimeSpan.FromSeconds(timeAxis.WindowSpan.TotalSeconds / 2.0);
            TimeSpan half = TimeSpan.FromSeconds((to - from).TotalSeconds / 2.0);
            timeAxis.Low = from - halfWindow + half;
        }

        /// <summary>
        /// Raised by the signal layer when its views change; the cache is rebuilt lazily by
        /// GetViewsFromSignalType.
        /// </summary>
        private void OnSignalLayerViewsCollectionChanged(object sender, EventArgs e)
        {
            _viewCache.Clear();
        }
    }
}
