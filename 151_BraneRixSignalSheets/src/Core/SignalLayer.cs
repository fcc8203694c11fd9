/*
 * Maintains the vertical stack of time views on a signal canvas. It hit-tests views by point or
 * rectangle, draws them, and adds a shaded border under each one. It also re-lays out the stack
 * after the user resizes, moves, adds or fits views. Layout works on copies ordered by
 * GetSortedViews, by vertical center or by time-axis start, with group members pulled together by
 * SortViewByGroup. ArrangeTraces then stacks those copies from the canvas start, with ViewPadding
 * between blocks, and most layout paths finish with UpdateBounds to publish the stack height. The
 * SuspendNotifycation flag set by ArrangeTraces makes the other layout entry points and
 * ChildBoundsChanged do nothing while views are being moved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DataManagement;
using Lorvitor.Events;
using Lorvitor.ParameterCatalog;
using Lorvitor.Scoring.Sequences;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.ApplicationModel;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Actions;
using Lorvitor.SignalProcessing;
using Lorvitor.SignalProcessing.Scaling;
using BraneRix.UI.Core.Properties;
using Lorvitor.EventEditor.Filtering;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Pairs a time view with the vertical gap above it. For the first view in sorted order,
    /// YPadding is its absolute top; for each later view it is the distance from the previous
    /// view's bottom, and it is negative when the two overlap.
    /// </summary>
    public class ViewLocation
    {
        public TimeView View;
        public float YPadding;

        public ViewLocation(TimeView view, float yPadding)
        {
            View = view;
            YPadding = yPadding;
        }
    }
    /// <summary>
    /// L2 is the main layer of a signal canvas
    /// </summary>
    public class SignalLayer : Layer
    {
        /// <summary>
        /// Base gap in pixels between stacked blocks; ViewPadding adds 2 to it when the sheet is
        /// bordered.
        /// </summary>
        private readonly int _padding = 4;
        /// <summary>
        /// Pixels kept free at the right edge; time views are sized to the canvas width minus this
        /// value in ArrangeTraces and CanvasSizeChanged.
        /// </summary>
        private int _rightMargin;
        /// <summary>
        /// Selects the comparer used by GetSortedViews, and so the order used by every layout
        /// method.
        /// </summary>
        private bool _sortByTime;
        private ISignalSheet _signalSheet;
        /// <summary>
        /// Scans every view without stopping early, so when several visible time views contain the
        /// point, the last one in Views order is returned; returns null when none does.
        /// </summary>
        public TimeView FindEnclosingSlot(Point location)
        {
            TimeView result = null;
            foreach (View view in Views)
            {
                var timeView = view as TimeView;
                if (timeView != null && timeView.Visible && timeView.HitTest(location))
                {
                    result = timeView;
                }
            }
            return result;
        }

        /// <summary>
        /// Draw child items LAYER
        /// </summary>
        /// <param name="args"></param>
        public override void Draw(DrawEventArgs args)
        {
            // The base layer draws first. Each child is then redrawn only if it touches the dirty
            // area.
            base.Draw(args);

            foreach (View view in Views)
            {
                if (args.IsInDirtyArea(view))
                {
                    view.Draw(args);
                }
            }

            // Borders are painted in a second pass after all views, so no view's content can cover
            // another view's border lines; this pass ignores the dirty area.
            foreach (View view in Views)
            {
                var timeView = view as TimeView;
                if (timeView != null)
                {
                    if (timeView.DrawBorder || Document.IsBordered)
                    {
                        using (Pen viewBorderPen1 = new Pen(Document.Colors.ViewBorderColor1))
                        using (Pen viewBorderPen2 = new Pen(Document.Colors.ViewBorderColor2))
                        using (Pen viewBorderPen3 = new Pen(Document.Colors.ViewBorderColor3))
                        {
                            var viewBorderBounds = timeView.Bounds;
                            // A grouped view takes its border from the whole group's bounds, so
                            // every member of the group draws the same lines under the group.
                            if (timeView.SignalGroup != null)
                            {
                                viewBorderBounds = timeView.SignalGroup.Bounds;
                            }
                            // Inflating by one pixel vertically moves Bottom down one pixel, and
                            // the three pens then draw at Bottom, Bottom+1 and Bottom+2. For
                            // example, Y 100 and height 50 give Bottom 151, so lines are drawn at
                            // 151, 152 and 153.
                            viewBorderBounds.Inflate(0, 1);
                            args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                            args.Canvas.DrawLine(viewBorderPen3, viewBorderBounds.X, viewBorderBounds.Bottom, viewBorderBounds.Right, viewBorderBounds.Bottom);
                            args.Canvas.DrawLine(viewBorderPen2, viewBorderBounds.X, viewBorderBounds.Bottom + 1, viewBorderBounds.Right, viewBorderBounds.Bottom + 1);
                            args.Canvas.DrawLine(viewBorderPen1, viewBorderBounds.X, viewBorderBounds.Bottom + 2, viewBorderBounds.Right, viewBorderBounds.Bottom + 2);
                            // While the view is being dragged, the same three-line edge is
                            // mirrored above the top, going upward from Top.
                            if (timeView.IsDragging)
                            {
                                args.Canvas.DrawLine(viewBorderPen3, viewBorderBounds.X, viewBorderBounds.Top, viewBorderBounds.Right, viewBorderBounds.Top);
                                args.Canvas.DrawLine(viewBorderPen2, viewBorderBounds.X, viewBorderBounds.Top - 1, viewBorderBounds.Right, viewBorderBounds.Top - 1);
                                args.Canvas.DrawLine(viewBorderPen1, viewBorderBounds.X, viewBorderBounds.Top - 2, viewBorderBounds.Right, viewBorderBounds.Top - 2);
                            }
                            // Antialiasing is switched back off so drawing done after this layer
                            // is not smoothed.
                            args.Canvas.SmoothingMode = SmoothingMode.Default;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects, in Views order, every visible time view whose HitTest accepts the rectangle;
        /// the list is empty when none match.
        /// </summary>
        public List<TimeView> FindEnclosingSlots(Rectangle bounds)
        {

            List<TimeView> result = new List<TimeView>();
            foreach (View view in Views)
            {
                var timeView = view as TimeView;
                if (timeView != null && timeView.Visible && timeView.HitTest(bounds))
                {
                    result.Add(timeView);
                }
            }
            return result;
        }

        /// <summary>
        /// Handles two cases. If the bottom edge stayed put (a resize from the top), views shift
        /// only when some view starts above this one and another view contains the new bounds.
        /// Otherwise, views starting below this one shift by the height change, e.g. 80 to 100
        /// moves them down 20. UpdateBounds runs even when the sheet is not loaded or notifications
        /// are suspended.
        /// </summary>
        public void OnUserChangedHeight(ISheetView view, Rectangle newBounds, Rectangle oldBounds)
        {
            if (Document.IsLoaded && !SuspendNotifycation)
            {
                if (newBounds.Bottom == oldBounds.Bottom)
                {
                    bool isAnyViewAboveView = false;
                    bool isAnyViewAbove = false;
                    // This local list shadows the layer's Views property; it is a sorted copy, so
                    // moving views here does not reorder the layer.
                    List<TimeView> Views = GetSortedViews();

                    foreach (TimeView nextView in Views)
                    {
                        if (nextView != view)
                        {
                            if (nextView.Bounds.Contains(newBounds))
                            {
                                isAnyViewAbove = true;
                            }
                        }
                        if (nextView.Location.Y < view.YPosition)
                        {
                            isAnyViewAboveView = true;
                        }
                    }
                    if (isAnyViewAboveView && isAnyViewAbove)
                    {
                        foreach (TimeView nextView in Views)
                        {
                            // Uses >= where the other branch uses >, so a view whose top equals
                            // YPosition is shifted too.
                            if (nextView.Bounds.Top >= view.YPosition)
                            {
                                nextView.Location = new Point(nextView.Location.X, nextView.Location.Y + newBounds.Height - oldBounds.Height);
                            }
                        }
                    }
                }
                else
                {
                    List<TimeView> Views = GetSortedViews();
                    foreach (TimeView nextView in Views)
                    {
                        if (nextView.Bounds.Top > view.YPosition)
                        {
                            nextView.Location = new Point(nextView.Location.X, nextView.Location.Y + newBounds.Height - oldBounds.Height);
                        }
                    }
                }

                if (Document.AutoArrangeSignals || Document.IsBordered)
                {
                    ArrangeTraces();
                }
            }
            UpdateBounds();
        }

        /// <summary>
        /// Reorders the Views list rather than coordinates. The moved view takes the list index of
        /// the first other visible view it overlaps, and Views order drives draw order and
        /// FindEnclosingSlot. positionDiff is not read.
        /// </summary>
        public void OnUserChangedPosition(ISheetView view, float positionDiff)
        {
            if (Document.IsLoaded)
            {                
                var timeView = (TimeView) view;
                List<TimeView> enclosingSlotsVertical = FindEnclosingSlots(timeView.Bounds);
                enclosingSlotsVertical.Remove(timeView);
                if (enclosingSlotsVertical.Count > 0)
                {
                    TimeView before = enclosingSlotsVertical[0];
                    // The index is taken before the removal. With [A, T, B] and B overlapped,
                    // removing T leaves B at index 1, so inserting at 2 gives [A, B, T]. With [B,
                    // T], T is inserted at 0 and lands before B.
                    var toPosition = Views.IndexOf(before);
                    Views.Remove(timeView);
                    Views.Insert(toPosition, timeView);
                }   
                if (Document.AutoArrangeSignals || Document.IsBordered)
                {
                    ArrangeTraces();
                }
            }
            UpdateBounds();
        }

        public void CenterSignals()
        {
            foreach (View view in Views)
            {
                var signalView = view as ISignalView;
                if (signalView != null)
                {
                    signalView.AutoCenter();
                }
            }
        }

        /// <summary>
        /// Axis-locked signal views keep their scale.
        /// </summary>
        public void ScaleSignals()
        {
            foreach (View view in Views)
            {
                var signalView = view as ISignalView;
                if (signalView != null && !signalView.LockAxis)
                {
                    signalView.AutoScale();
                }
            }
        }

        /// <summary>
        /// Walks views from top to bottom. When a view's top is not strictly below the previous
        /// bottom, that view and every later view move down by the overlap plus 10 px. For example,
        /// a previous bottom at 200 and a top at 190 shift everything from that view on by 20, and
        /// a top exactly at 200 still counts as overlap and shifts by 10.
        /// </summary>
        public void ArrangeOverlappingSignals()
        {
            if (!SuspendNotifycation)
            {
                List<TimeView> views = GetSortedViews();
                int lastViewYPos = 0;
                for (int i = 0; i < views.Count; i++)
                {
                    TimeView view = views[i];
                    if (i == 0)
                    {
                        lastViewYPos = view.Bounds.Bottom;
                    }
                    else
                    {
                        if (view.Bounds.Y > lastViewYPos)
                        {
                            lastViewYPos = view.Bounds.Bottom;
                        }
                        else
                        {
                            var diff = lastViewYPos - view.Bounds.Y;
                            for (int j = i; j < views.Count; j++)
                            {
                                TimeView affectedView = views[j];
                                affectedView.Location = new Point(affectedView.Location.X, affectedView.Location.Y + diff + 10);
                            }
                            // The bottom is read again after the move, so the next comparison uses
                            // the shifted position.
                            lastViewYPos = view.Bounds.Bottom;
                        }
                    }
                }
                UpdateBounds();
            }
        }

        /// <summary>
        /// Restacks all views from Canvas.ViewStartPosY. Members of one group are stacked with no
        /// gap between them, and ViewPadding is added after each ungrouped view and when leaving a
        /// group. With padding 4, ungrouped A (height 50) sits at 0. Grouped B and C (height 30
        /// each) then sit at 54 and 84, and a following ungrouped D sits at 118.
        /// </summary>
        public void ArrangeTraces()
        {          
            if (!SuspendNotifycation)
            {
                // Raising the flag for the whole pass makes ChildBoundsChanged and re-entrant
                // layout calls return at once while views are moved.
                this.SuspendNotifycation = true;
                List<TimeView> views = GetSortedViews();
                SortViewByGroup(views);
                int viewsPadding = ViewPadding;
                float nextViewYPos = Canvas.ViewStartPosY;
                float nextPadding = viewsPadding;
                ISheetViewGroup lastViewGroup = null;
                foreach (ISheetView view in views)
                {
                    // Extra padding is added only when leaving a real group; after an ungrouped
                    // view, the padding is already included in nextViewYPos.
                    if (view.SignalGroup != lastViewGroup && lastViewGroup != null)
                    { 
                        nextViewYPos += nextPadding;
                    }
                    view.Redraw();
                    view.SetPositionHeight((int)nextViewYPos, view.Height);
                    if (view is TimeView)
                    {
                        ((TimeView)view).Width = Canvas.Bounds.Width - _rightMargin;
                    }
                    view.Redraw(); 
                    if (view.SignalGroup != null)
                    {
                        nextViewYPos += view.Height;
                    }
                    else
                    {
                        // An ungrouped view sets the next position from its actual bottom, while
                        // grouped members advance by Height.
                        nextViewYPos = view.Bounds.Bottom + nextPadding;
                    }
                    lastViewGroup = view.SignalGroup;
                }
                UpdateBounds(); 
                this.SuspendNotifycation = false;
            }
        }

        /// <summary>
        /// Records one undo snapshot and then pauses recording, so the many height changes below
        /// become a single undoable step. Heights are scaled by the ratio of free height to total
        /// height, each floored at MinSize, and the stack is rearranged. For example, free height
        /// 578 and total 289 give a factor of 2, so every view doubles.
        /// </summary>
        public void FitAllSignals()
        {            
            if (!SuspendNotifycation)
            {
                Document.Workspace.ActionManager.Add(new SheetSnapshotAction(Strings.FitAllSignals, Document));
                Document.Workspace.ActionManager.SuspendRecording();
                float startPoint = Canvas.LayersStartPos + ViewPadding;
                var canvasHeight = Canvas.Bounds.Height;
                // Reserves one padding per stacking block, as counted by NumberOfPaddingsForViews,
                // plus the padding already included in startPoint.
                var availableHeight = canvasHeight - startPoint - NumberOfPaddingsForViews() * ViewPadding;
                float totalSize = Views.Sum(view => view.Height);
                var availableFactor = availableHeight / totalSize;
                foreach (View view in Views)
                {
                    var newHeight = (int)(view.Height * availableFactor);
                    // The MinSize floor can push the summed heights past the available height when
                    // small views are scaled down.
                    view.Height = Math.Max(view.MinSize, newHeight);
                }

                UpdateBounds();
                ArrangeTraces();
                Document.Workspace.ActionManager.ResumeRecording();
            }
        }

        /// <summary>
        /// Counts stacking blocks: one per distinct group plus one per ungrouped view. Two grouped
        /// views and three ungrouped ones give 4. Every view is cast to TimeView.
        /// </summary>
        private int NumberOfPaddingsForViews()
        {
            var timeViews = Views.Cast<TimeView>().ToList();
            return timeViews.Where(timeView => timeView.SignalGroup != null).GroupBy(timeView => timeView.SignalGroup).Count() + 
                   timeViews.Count(timeView => timeView.SignalGroup == null);
        }

        /// <summary>
        /// Suppressing this while ArrangeTraces runs keeps the base class from reacting to each
        /// intermediate move.
        /// </summary>
        public override void ChildBoundsChanged(View view, Rectangle viewArea, Rectangle eraseBounds)
        {
            if (!SuspendNotifycation)
            {
                base.ChildBoundsChanged(view, viewArea, eraseBounds);                
            }
        }

        /// <summary>
        /// Publishes the lowest view bottom as the canvas layers height; it is 0 when there are no
        /// views.
        /// </summary>
        public void UpdateBounds()
        {
            int maxSize = 0;
            foreach (View view in Views)
            {
                maxSize = Math.Max(maxSize, view.Bounds.Bottom);
            }
            Canvas.LayersHeight = maxSize;
        }

        /// <summary>
        /// Returns the first SignalView holding this same signal instance, in Views order, or null.
        /// </summary>
        public SignalView FindTraceViewFromSignal(ISignal signal)
        {
            foreach (View view in Views)
            {
                var traceView = view as SignalView;
                if (traceView != null && traceView.Signal == signal)
                {
                    return traceView;
                }
            }
            return null;
        }

        /// <summary>
        /// Only width changes matter here; a height-only change leaves view widths untouched.
        /// </summary>
        public override void CanvasSizeChanged(Size diff)
        {
            base.CanvasSizeChanged(diff);
            if (diff.Width != 0)
            {
                foreach (View view in Views)
                {
                    var timeView = view as TimeView;
                    if (timeView != null)
                    {
                        timeView.Width = Canvas.Bounds.Width - _rightMargin;
                    }
                }
            }
        }

        internal void UpdateTracesPixelBounds()
        {
            foreach (View view in Views)
            {
                var signalView = view as SignalView;
                if (signalView != null)
                {
                    signalView.InvalidatePixelBounds();
                }
            }
        }

        /// <summary>
        /// Builds a new array of the SignalView children in Views order on every read.
        /// </summary>
        public SignalView[] Traces
        {
            get
            {
                List<SignalView> list = new List<SignalView>();
                foreach (View item in Views)
                {
                    if (item is SignalView)
                        list.Add((SignalView)item);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Orders views by vertical center using integer halving; Y 100 with height 51 gives a
        /// center of 125.
        /// </summary>
        private static int CompareViewsByLocation(View x, View y)
        {
            return (x.Bounds.Y + (x.Bounds.Height / 2)).CompareTo(y.Bounds.Y + (y.Bounds.Height / 2));
        }

        /// <summary>
        /// Orders by time-axis start; returns -1 when either item is not a TimeView.
        /// </summary>
        private static int CompareViewsByTime(View x, View y)
        {
            var vx = x as TimeView;
            var vy = y as TimeView;
            if (vx != null && vy != null)
            {
                return vx.TimeAxis.Low.CompareTo(vy.TimeAxis.Low);
            }
            return -1;
        }

        public List<ViewLocation> GetViewPaddingOrder()
        {
            List<ViewLocation> viewLocationss = new List<ViewLocation>();
            List<TimeView> views = GetSortedViews();
            TimeView lastView = null;
            foreach (TimeView view in views)
            {
                float viewTopY;
                if (lastView != null)
                {
                    viewTopY = view.Bounds.Y - lastView.Bounds.Bottom;
                }
                else
                {
                    viewTopY = view.Bounds.Y;
                }
                viewLocationss.Add(new ViewLocation(view, viewTopY));
                lastView = view;
            }
            return viewLocationss;
        }

        /// <summary>
        /// Copies Views into a new list, so sorting never reorders the layer's own list. Every item
        /// is cast to TimeView, which throws InvalidCastException for any other view type.
        /// List.Sort is not stable, so views with equal keys can come back in either order.
        /// </summary>
        public List<TimeView> GetSortedViews()
        {
            List<TimeView> sortedViews = new List<TimeView>();
            foreach (View view in Views.ToArray())
            {
                sortedViews.Add((TimeView)view);
            }
            if (_sortByTime)
                sortedViews.Sort(CompareViewsByTime);
            else
                sortedViews.Sort(CompareViewsByLocation);
            return sortedViews;
        }

        /// <summary>
        /// Takes each group in order of first appearance and keeps its first listed member in
        /// place. Each later member of GroupedViews is moved to just after the previously placed
        /// member. For example, [A, G1, B, G2] becomes [A, G1, G2, B].
        /// </summary>
        private void SortViewByGroup(IList<TimeView> views)
        {
            //Bubble Group's signals together
            List<ISheetViewGroup> groupsList = new List<ISheetViewGroup>();
            foreach (TimeView view in views)
            {
                if (view.SignalGroup != null && !groupsList.Contains(view.SignalGroup))
                {
                    groupsList.Add(view.SignalGroup);
                }
            }

            foreach (ISheetViewGroup grp in groupsList)
            {
                int lastGroupIndex = -1;
                foreach (TimeView timeView in grp.GroupedViews)
                {
                    if (lastGroupIndex == -1)
                    {
                        lastGroupIndex = views.IndexOf(timeView);
                    }
                    else
                    {
                        // A member that is not in the list gives index -1; Remove then does
                        // nothing and Insert adds that member to the list.
                        int removedIndex = views.IndexOf(timeView);
                        views.Remove(timeView);
                        // Removing an item in front of the anchor shifts the anchor one place
                        // left.
                        if (removedIndex >= 0 && removedIndex < lastGroupIndex)
                        {
                            lastGroupIndex--;
                        }
                        // Keeps the insert position within Count after the removal.
                        if (lastGroupIndex >= views.Count)
                        {
                            lastGroupIndex--;
                        }
                        views.Insert(lastGroupIndex + 1, timeView);
                        lastGroupIndex = views.IndexOf(timeView);
                    }
                }
            }

        }

        public bool SortByTime
        {
            get { return _sortByTime; }
            set { _sortByTime = value; }
        }

        public int RightMargin
        {
            get { return _rightMargin; }
            set { _rightMargin = value; }
        }

        /// <summary>
        /// Yields 4 px, or 6 px when the sheet is bordered.
        /// </summary>
        public int ViewPadding
        {
            get
            {
                int padding = _padding;
                if (Document.IsBordered)
                {
                    padding += 2;
                }
                return padding;
            }
        }

        /// <summary>
        /// Sizes the new view to the layer width minus the margin and, if asked, puts it at the top
        /// of the layers. If it then overlaps the topmost other view, every other view moves down
        /// by the same amount, so that view starts one padding below the new one. For example, a
        /// new view at 14 with height 100 and the topmost at 14 shift all others by 104.
        /// </summary>
        public virtual void PlaceNewView(TimeView view, bool setLocation)
        {
            view.Width = Bounds.Width - RightMargin;
            var padding = ViewPadding;
            if (setLocation)
            {
                view.Location = new Point(0, Canvas.LayersStartPos + padding);
            }
            var views = GetSortedViews();
            views.Remove(view);
            if (views.Count > 0)
            {
                var intersectArea = Rectangle.Intersect(view.Bounds, views[0].Bounds);
                var diff = view.Bounds.Bottom - views[0].Bounds.Location.Y + padding;
                if (intersectArea.Height > 0)
                {
                    foreach (TimeView affectedView in views)
                    {
                        if (affectedView != view)
                        {
                            affectedView.Location = new Point(affectedView.Location.X, affectedView.Location.Y + diff);
                        }
                    }
                }
            }
            UpdateBounds();
        }

        /// <summary>
        /// Sheet whose flags and colors drive all drawing and layout; nearly every method
        /// dereferences it, so it must be set before use.
        /// </summary>
        public ISignalSheet Document
        {
            get { return _signalSheet; }
            set { _signalSheet = value; }
        }
    }
}
