using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;
using BraneRix.SignalSheets.Drawing;
using Lorvitor.CommonStrings;
using System;
using System.Drawing;

namespace BraneRix.SignalSheets.Core
{

    /// <summary>
    /// Mouse task for stretching the value axes of a signal group
    /// </summary>
    /// <remarks>
    /// <para>This class handles mouse events for scaling the value axes of all
    /// views in a <see cref="ISheetViewGroup"/></para>.
    /// </remarks>
    public class StreetchGroupAxisTask : MouseTask
    {
        /// <summary>
        /// Creates a <c>MouseTask</c> to stretch the value axes of a signal group
        /// </summary>
        /// <param name="canvas">Reference to the canvas (borders), <see cref="Drawing.Canvas">View</see></param>
        /// <param name="group">Reference to the group whose axes are stretched</param>
        public StreetchGroupAxisTask(Drawing.Canvas canvas, ISheetViewGroup group) : base(canvas)
        {
            // The group must contain at least one view, and its first view must be an ISignalView.
            // That view's range becomes the starting range for every view.
            _groupBounds = group.Bounds;
            _signalGroup = group;
            ISignalView signalView = (ISignalView)_signalGroup.GroupedViews[0];
            _savedLow = signalView.ValueAxis.Low;
            _savedHigh = signalView.ValueAxis.High;
        }

        protected override bool BeginTracking()
        {
            // Grabbing the upper half shows the north cursor and grabbing the lower half the south
            // cursor.
            if (_groupBounds.Y + _groupBounds.Height / 2d > CurrentPosition.Y)
            {
                Canvas.Container.Cursor = AxisCursors.AxisGrabN;
            }
            else
            {
                Canvas.Container.Cursor = AxisCursors.AxisGrabS;
            }

            return true;
        }

        /// <summary>
        /// Overridden from MouseTask.
        /// Scales the value axes of the grouped views by the vertical mouse movement
        /// </summary>
        protected override void KeepTracking()
        {
            double deltaY = StartPosition.Y - CurrentPosition.Y;
            // Dragging up widens the scale and narrows the range. With height 200, dragging up 100
            // gives 1.5, so -300..300 becomes -200..200. The 0.0001 floor stops a division by zero
            // or a sign flip when dragging down a full height or more.
            double scale = Math.Max(0.0001, 1.0 + (deltaY) / (_groupBounds.Height));
            _currentLow = _savedLow / scale;
            _currentHigh = _savedHigh / scale;
            // During the drag every view is set straight on its axis, and this is not recorded.
            foreach (var trace in _signalGroup.GroupedViews)
            {
                ((ISignalView)trace).ValueAxis.SetLowHigh(_currentLow, _currentHigh);
            }
        }

        /// <summary>
        /// Overridden from MouseTask
        /// Restores the original axes and applies the new range in one
        /// undoable transaction
        /// </summary>
        protected override void EndTracking()
        {
            // Each axis is first reset silently to the saved range, so the transaction records the
            // single change from the original to the final range as one undo step.
            foreach (var trace in _signalGroup.GroupedViews)
            {
                ISignalView traceView = (ISignalView)trace;
                traceView.ValueAxis.SuspendNotifications = true;
                traceView.ValueAxis.SetLowHigh(_savedLow, _savedHigh);
                traceView.ValueAxis.SuspendNotifications = false;
            }

            // SetAxisLowHigh runs inside the transaction so the change is recorded.
            // ValueAxis.SetLowHigh is what the drag preview uses.
            SignalCanvas.Sheet.Workspace.ActionManager.BeginTransaction(Strings.StretchGroupAxis);
            foreach (var trace in _signalGroup.GroupedViews)
            {
                ((ISignalView)trace).SetAxisLowHigh(_currentLow, _currentHigh);
            }
            SignalCanvas.Sheet.Workspace.ActionManager.EndTransaction();
        }

        private SignalCanvas SignalCanvas
        {
            get
            {
                return (SignalCanvas)Canvas;
            }
        }

        /// <summary>
        /// Overridden from MouseTask
        /// Sets the axes back to their original state
        /// </summary>
        protected override void CancelTracking()
        {
            // Cancelling restores the range without recording anything.
            foreach (var trace in _signalGroup.GroupedViews)
            {
                ((ISignalView)trace).ValueAxis.SetLowHigh(_savedLow, _savedHigh);
            }
        }

        ISheetViewGroup _signalGroup;
        RectangleF _groupBounds;
        double _savedLow, _savedHigh;
        double _currentLow, _currentHigh;
    }
}
