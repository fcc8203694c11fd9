/*
 * Stretches the time axis by dragging on a time axis view. Which half of the view the pointer is
 * in picks the west or east end to stretch, and the time under the press point is kept as the
 * start. Each move passes that start and the time under the pointer to StretchAxis, so the axis
 * changes while dragging and cancel has nothing to undo. On overview sheets tracking is refused.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Models;
using BraneRix.SignalSheets.Studies;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel.Actions;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalSheets.Core
{
    public class StretchTimeAxisTask : MouseTask
    {
        private EAxisPosition _axisStrechPosition;
        private TimeAxisView _timeAxisView;
        private DateTime _startDragTime;

        public StretchTimeAxisTask(Canvas canvas, TimeAxisView view) : base(canvas)
        {
            _timeAxisView = view;
        }

        protected override bool BeginTracking()
        {
            if (SignalCanvas.Document.IsOverviewSheet)
            {
                return false;
            }

            // The side chosen in InitializeTracking is picked again here from the current
            // position.
            UpdateCursor(CurrentPosition);

            // The drag start time is fixed once here, and every move stretches relative to it
            // rather than to the previous move.
            _startDragTime = _timeAxisView.TimeAxis.Low + _timeAxisView.TimeAxis.PixelToTimeSpan(StartPosition.X);
            return true;
        }

        public override void InitializeTracking(Point location)
        {
            base.InitializeTracking(location);
            UpdateCursor(location);
        }

        private void UpdateCursor(Point location)
        {
            // A pointer left of the view's middle, for example x 150 in a 400-wide view, grabs the
            // west end; the middle itself and anything right of it grab the east end.
            if ((_timeAxisView.Width / 2) > location.X)
            {
                _axisStrechPosition = EAxisPosition.West;
                Canvas.Cursor = AxisCursors.AxisGrabW;
            }
            else
            {
                _axisStrechPosition = EAxisPosition.East;
                Canvas.Cursor = AxisCursors.AxisGrabE;
            }
        }

        protected override void KeepTracking()
        {
            // Any exception from converting or stretching is swallowed, so that move is skipped
            // and tracking continues.
            try
            {
                if (CurrentPosition.X != StartPosition.X)
                {
                    TimeSpan timeSpan = _timeAxisView.TimeAxis.PixelToTimeSpan(CurrentPosition.X);
                    DateTime endDragTime = _timeAxisView.TimeAxis.Low + timeSpan;
                    // When the west end is grabbed and the axis already starts at Min, a rightward
                    // drag, where the end time is later than the start time, is ignored; leftward
                    // drags still stretch.
                    if (_axisStrechPosition == EAxisPosition.West &&
                        _timeAxisView.TimeAxis.Low == _timeAxisView.TimeAxis.Min)
                    {
                        if (_startDragTime < endDragTime)
                        {
                            return;
                        }
                    }
                    _timeAxisView.TimeAxis.StretchAxis(_startDragTime, endDragTime, _axisStrechPosition);
                }
            }
            catch
            {
            }
        }

        protected override void EndTracking()
        {
        }

        protected override void CancelTracking()
        {
            // Do nothing since we actually update TimeAxis, even when dragging the mouse
        }

        private SignalCanvas SignalCanvas
        {
            get { return Canvas as SignalCanvas; }
        }
    }
}
