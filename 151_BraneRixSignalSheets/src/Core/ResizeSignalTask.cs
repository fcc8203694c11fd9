/*
 * Changes a signal view's height by dragging its top or bottom edge, with the view's MinSize as
 * the floor. BeginTracking picks the edge from which half of the view was pressed, KeepTracking
 * rebuilds the bounds from the saved rectangle on every move, and EndTracking applies the result
 * inside a transaction that names the label and the pixel change. CancelTracking restores the
 * bounds from construction.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    public class ResizeSignalTask : MouseTask
    {
        private TimeView _trace;
        /// <summary>
        /// Bounds at construction; each KeepTracking pass starts from them, so offsets do not add
        /// up across moves.
        /// </summary>
        private Rectangle _savedBounds;
        private Rectangle _initialBounds;
        private bool _resizeDown = false;

        public ResizeSignalTask(BraneRix.SignalSheets.Drawing.Canvas canvas, TimeView trace)
          : base(canvas)
        {
            _trace = trace;
            _savedBounds = _trace.Bounds;
            _initialBounds = _trace.Bounds;
        }

        protected override bool BeginTracking()
        {
            // A press in the upper half uses GrowNorth and one in the lower half uses GrowSouth.
            if (StartPosition.Y < _savedBounds.Y + _savedBounds.Height / 2)
                _resizeDown = true;
            else
                _resizeDown = false;
            return true;
        }

        protected override void KeepTracking()
        {
            Point diff = new Point(CurrentPosition.X - StartPosition.X, CurrentPosition.Y - StartPosition.Y);
            Rectangle bounds = _savedBounds;
            if (diff.Y != 0)     // vertical resizing only
            {
                if (_resizeDown)
                    bounds = CoordMath.GrowNorth(bounds, diff.Y);
                else
                    bounds = CoordMath.GrowSouth(bounds, diff.Y);
                // Raises the height to MinSize; for the upper handle Y also moves up by the
                // shortfall so the bottom edge stays put, for example MinSize 20 and height 12
                // give height 20 and Y 8 higher.
                if (bounds.Height < _trace.MinSize)
                {
                    int d = _trace.MinSize - bounds.Height;
                    bounds.Height = _trace.MinSize;
                    if (_resizeDown)
                        bounds.Y = bounds.Y - d;
                }
                bounds.Height = bounds.Height;
                _trace.IsDragging = true;
                _trace.Bounds = bounds;
            }
        }

        protected override void CancelTracking()
        {
            _trace.Bounds = _initialBounds;
        }

        protected override void EndTracking()
        {
            ISheet sheet = (ISheet)_trace.StudyCanvas.Document;
            // The description carries the label and the height change, for example "+25px" prints
            // as "25px" and a shrink as "-25px".
            sheet.Workspace.ActionManager.BeginTransaction(Strings.ResizeSignal, _trace.Label + " , " + (_trace.Bounds.Height - _initialBounds.Height).ToString() + "px");
            Rectangle r = _trace.Bounds;
            // Resetting to the initial bounds before SetPositionHeight means the height change is
            // applied inside the open transaction.
            _trace.Bounds = _initialBounds;
            TimeView v = _trace;
            _trace.IsDragging = false;
            // Signal views also have their scaled polygon invalidated, since their height is
            // changing.
            if (_trace is ISignalView)
                ((ISignalView)_trace).InvalidatePolygonIsScaled();
            v.SetPositionHeight(r.Y, r.Height);
            sheet.Workspace.ActionManager.EndTransaction();
        }
    }
}
