using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core.Actions;
using Lorvitor.CommonStrings;
using System.Collections.Generic;
using System.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// A view's bounds at drag start. Every drag step is computed from these, not accumulated.
    /// </summary>
    public class ResizeEntry
    {
        public TimeView View;
        public Rectangle InitialBounds;

        public ResizeEntry(TimeView view, Rectangle initialBounds)
        {
            View = view;
            InitialBounds = initialBounds;
        }

    }

    public class ResizeSignalGroupTask : MouseTask
    {
        /// <summary>
        /// Creates a <c>MouseTracker</c> that will grow and resize a <see cref="SignalView">trace</see>
        /// </summary>
        /// <param name="canvas">Reference to the canvas (borders), <see cref="Drawing.Canvas">View</see></param>
        /// <param name="trace">Reference to the <see cref="Signal"/> to move</param>
        public ResizeSignalGroupTask(Drawing.Canvas canvas, TimeView trace) : base(canvas)
        {
            // The trace must be an ISignalView in a group; every view in that group is resized.
            foreach (var view in ((ISignalView)(trace as ISignalView)).SignalGroup.GroupedViews)
            {
                _viewsToMove.Add(new ResizeEntry((TimeView)view, view.Bounds));
            }

            _trackingView = trace;
            _signalSheet = trace.SignalSheet;
            // Snapshot taken before anything moves. It is added to history in EndTracking as the
            // single undo step.
            _savedState = new SheetSnapshotAction(Strings.ResizeSignalGroup, _signalSheet);
        }


        /// <summary>
        /// Overridden from <see cref="MouseTracker">MouseTracker</see>.
        /// </summary>
        /// <value>
        /// true  - if tracking will commence
        /// false - tracking will not commence
        /// </value>
        protected override bool BeginTracking()
        {
            Rectangle bounds = _trackingView.Bounds;
            int middle = bounds.Y + bounds.Height / 2;
            // Starting in the top half resizes the top edge; starting in the bottom half resizes
            // the bottom edge.
            if (StartPosition.Y < middle)
		    {
                _resizeDown = false;
            }
            else
            {
                _resizeDown = true;
            }
            
            return true;
        }

        /// <summary>
        /// Overridden from <see cref="MouseTracker">MouseTracker</see>. 
        /// Resizes the <c>Trace</c> <c>Signal</c> and its model. Re-draws
        /// invalid rectangles of the <c>Trace</c>, its <c>Signal</c>, and the
        /// surrounding layers.
        /// </summary>
        /// <remarks>Overridden from <see cref="MouseTracker">MouseTracker</see>.</remarks>
        protected override void KeepTracking()
        {
            // Recording is suspended so the intermediate bounds of the drag stay out of the undo
            // history.
            _signalSheet.Workspace.ActionManager.SuspendRecording();

            Point distance = new Point(CurrentPosition.X - StartPosition.X, CurrentPosition.Y - StartPosition.Y);

            if (distance.Y != 0)
            {
                // The drag is shared evenly among views and floored. With 3 views, 10 gives 3 each
                // and -10 gives -4.
                double deltaHeight = System.Math.Floor((double)distance.Y / _viewsToMove.Count);

                foreach (ResizeEntry entry in _viewsToMove)
                {
                    Rectangle rect = entry.InitialBounds;
                    if (!_resizeDown)
                    {
                        rect = CoordMath.GrowNorth(rect, (int)deltaHeight);
                        rect.Y += distance.Y;
                    }
                    else
                    {
                        rect = CoordMath.GrowSouth(rect, (int)deltaHeight);
                    }

                    // Heights are clamped to MinSize. For a top-edge resize Y moves up by the
                    // shortfall; for example, height 20 with MinSize 30 moves Y up 10 so the
                    // bottom edge stays.
                    if (rect.Height < entry.View.MinSize)
                    {
                        int diff = entry.View.MinSize - rect.Height;
                        rect.Height = entry.View.MinSize;
                        if (!_resizeDown)
                        {
                            rect.Y -= diff;
                        }
                    }

                    entry.View.Bounds = rect;
                }

                ((SheetViewGroup)_trackingView.SignalGroup).SortGroup();
                ((SheetViewGroup)_trackingView.SignalGroup).ArrangeGroup();
            }

            // Every suspend in this task is paired with a resume on all paths.
            _signalSheet.Workspace.ActionManager.ResumeRecording();
        }

        /// <summary>
        /// Overridden from <see cref="MouseTracker">MouseTracker</see>
        /// Sets the <c>Trace</c> <c>Signal</c> back to its original state 
        /// and notifies the <c>View</c> of invalid rectangles
        /// </summary>
        /// <remarks>Overridden from <see cref="MouseTracker">MouseTracker</see></remarks>
        protected override void CancelTracking()
        {
            _signalSheet.Workspace.ActionManager.SuspendRecording();
            foreach (ResizeEntry entry in _viewsToMove)
            {
                // Bounds are restored from the drag-start snapshot with recording off.
                entry.View.Bounds = entry.InitialBounds;
            }
            _signalSheet.Workspace.ActionManager.ResumeRecording();
        }

        protected override void EndTracking()
        {
            _signalSheet.Workspace.ActionManager.SuspendRecording();
            ISignalSheet signalSheet = _signalSheet as ISignalSheet;
            if (signalSheet != null)
            {
                // The sheet is re-laid out only under auto-arrange or bordered mode.
                if (signalSheet.AutoArrangeSignals || signalSheet.IsBordered)
                    signalSheet.SignalCanvas.ArrangeSignals();
            }
            _signalSheet.Workspace.ActionManager.ResumeRecording();
            // Added after resuming, so this snapshot is the one history entry for the whole drag.
            _signalSheet.Workspace.ActionManager.Add( _savedState );
        }

        bool _resizeDown;

        private List<ResizeEntry> _viewsToMove = new List<ResizeEntry>();
        ISheet _signalSheet;
        private TimeView _trackingView;
        HistoryAction _savedState;
    }
}
