/*
 * Moves one sheet view, or every view in its signal group, up or down by dragging, and records the
 * move as one undoable sheet snapshot. The constructor records each view's starting Y, sorts the
 * views by vertical centre, and creates the snapshot action before anything moves. KeepTracking
 * changes view bounds live with action recording suspended. EndTracking puts the views back at
 * their recorded Y and then applies the final position through SetPositionHeight, adding the
 * snapshot only if some view actually moved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core.Actions;
using BraneRix.UI.Core.Utils;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Pairs a view with its Y position at the start of the drag; later passes offset from that Y,
    /// and cancel restores it.
    /// </summary>
    public class MoveEntry
    {
        public ISheetView View;
        public int YPosition;

        public MoveEntry(ISheetView view, int yPosition)
        {
            this.View = view;
            this.YPosition = yPosition;
        }
    }

    public class MoveSignalViewTask : MouseTask
    {
        ISheetViewGroup _sheetViewGroup;
        HistoryAction _savedState;
        List<MoveEntry> _viewsToMove = new List<MoveEntry>();
        /// <summary>
        /// Orders views by vertical centre, for example Y 100 with height 40 gives a sort key of
        /// 120.
        /// </summary>
        private static int CompareViewsByLocation(MoveEntry x, MoveEntry y)
        {
            return (x.YPosition + (x.View.Height / 2)).CompareTo(y.YPosition + (y.View.Height / 2));
        }

        public MoveSignalViewTask(BraneRix.SignalSheets.Drawing.Canvas canvas, ISheetView trace)
          : base(canvas)
        {
            _sheetViewGroup = trace.SignalGroup;
            if (_sheetViewGroup != null)
            {
                foreach (ISheetView v in _sheetViewGroup.GroupedViews)
                    _viewsToMove.Add(new MoveEntry(v, v.YPosition));
            }
            // A group with no views falls back to moving the given view alone.
            if (_viewsToMove.Count == 0)
                _viewsToMove.Add(new MoveEntry(trace, trace.YPosition));
            _viewsToMove.Sort(CompareViewsByLocation);
            string actionText = string.Empty;
            if (_sheetViewGroup == null)
                actionText =  Lorvitor.CommonStrings.Strings.MoveSignal;
            else
                actionText = Lorvitor.CommonStrings.Strings.MoveWholeSignalGroup;
            // Created before any bounds change, and added to the action manager only in
            // EndTracking when a view has moved.
            _savedState = new SheetSnapshotAction(actionText, (ISheet)trace.SignalSheet);
        }

        protected override bool BeginTracking()
        {
            return true;
        }

        protected override void KeepTracking()
        {
            SignalCanvas canvas = (SignalCanvas)Canvas;

            // Live drag updates are kept out of the undo history; only the snapshot added in
            // EndTracking is recorded.
            canvas.Document.Workspace.ActionManager.SuspendRecording();
            Point diff = new Point(CurrentPosition.X - StartPosition.X, CurrentPosition.Y - StartPosition.Y);
            int min = Canvas.ViewStartPosY;
            foreach (var me in _viewsToMove)
            {
                // Raises the shared offset so that no view goes above ViewStartPosY, for example
                // min 20, view Y 30, drag -50 gives -20, so the offset becomes -10 and that view
                // stops at 20.
                if (me.YPosition + diff.Y < min)
                    diff.Y += (min - (me.YPosition + diff.Y));
            }
            foreach (var me in _viewsToMove)
            {
                // Every view must be a TimeView, and IsDragging is set before Bounds changes.
                var tv = (TimeView)me.View;
                tv.IsDragging = true;
                Rectangle r = tv.Bounds;
                r.Y = me.YPosition + diff.Y;    // realtime update so folk see the moving signal
                r.Height = me.View.Height;
                tv.Bounds = r;
            }
            canvas.Document.Workspace.ActionManager.ResumeRecording();
        }

        protected override void EndTracking()
        {
            ISignalSheet sheet = ((SignalCanvas)Canvas).Document;
            bool movedSignal = false;

            try
            {
                sheet.Workspace.ActionManager.SuspendRecording();
                foreach (MoveEntry me in _viewsToMove)
                {
                    TimeView tv = (TimeView)me.View;
                    tv.IsDragging = false;
                    // Holds the view's dragged Y position, read before Bounds is reset to the
                    // starting Y.
                    int newHeight = me.View.YPosition;          // avoid drawing jitter 
                    Rectangle r = tv.Bounds;
                    r.Y = me.YPosition;    // restore view spot
                    tv.Bounds = r;                              // denote location - for action capture
                    me.View.SetPositionHeight(newHeight, me.View.Height);
                    if (!movedSignal)
                        movedSignal = me.View.YPosition != me.YPosition;
                }
            }
            finally
            {
                // Resumed in finally so that an exception in the loop cannot leave recording
                // suspended.
                sheet.Workspace.ActionManager.ResumeRecording();
            }
            if (movedSignal)
                sheet.Workspace.ActionManager.Add(_savedState);
        }

        /// <summary>
        /// Restores each view's starting Y and current height with recording suspended, so the
        /// cancelled drag leaves no history entry.
        /// </summary>
        protected override void CancelTracking()
        {
            SignalCanvas canvas = (SignalCanvas)Canvas;
            canvas.Document.Workspace.ActionManager.SuspendRecording();
            foreach (MoveEntry me in _viewsToMove)
            {
                TimeView tv = (TimeView)me.View;
                Rectangle r = tv.Bounds;
                r.Y = me.YPosition;    // restore view spot
                r.Height = me.View.Height;
                tv.Bounds = r;
            }
            canvas.Document.Workspace.ActionManager.ResumeRecording();
        }
    }
}
