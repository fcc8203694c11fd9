/*
 * Drags every current selection range on a SignalCanvas sideways by the same time offset, keeping
 * each range's length. The constructor records each range's start time in a parallel array, and
 * KeepTracking recomputes every range from those saved starts, the pointer offset and any axis
 * scroll done by the idle-time edge-scroll handlers. On release, EndTracking turns the selections
 * into markers of the type chosen in the marker type view, on the signal that has focus;
 * CancelTracking puts the saved starts back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SignalProcessing;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms;

namespace BraneRix.SignalSheets.Core
{
    public class MoveSelectionTask : MouseTask
    {
        /// <summary>
        /// Taken from the canvas at construction; the index of each entry matches _savedStartTimes.
        /// </summary>
        private SelectionView[] _selections;
        private DateTime[] _savedStartTimes;
        private bool _inIdleScroll = false;
        private DateTime _startAxisTime;

        public MoveSelectionTask(BraneRix.SignalSheets.Drawing.Canvas canvas)
          : base(canvas)
        {
            _selections = SignalCanvas.Selections;
            // Snapshot of the start times, used as the fixed base for every KeepTracking pass and
            // for CancelTracking.
            _savedStartTimes = new DateTime[_selections.Length];
            int i = 0;
            foreach (SelectionView s in _selections)
                _savedStartTimes[i++] = s.From;
        }

        protected override bool BeginTracking()
        {
            _startAxisTime = SignalCanvas.TimeAxis.Low;
            return true;
        }

        protected override void KeepTracking()
        {
            int currentPosX = CurrentPosition.X;
            if (currentPosX < 0)
            {
                // Same 5-pixel overshoot clamp as the other drag tasks, so ranges stop following
                // the pointer past an edge and only the axis scroll moves them further.
                currentPosX = -5;
            }
            if (currentPosX > SignalCanvas.Size.Width)
            {
                currentPosX = SignalCanvas.Size.Width + 5;
            }

            TimeSpan adjustAxis = SignalCanvas.TimeAxis.Low - _startAxisTime;
            int i = 0;
            foreach (SelectionView s in _selections)
            {
                // Example: a saved start of 10:00:00, a 50-pixel drag at 0.1 s per pixel and 2 s
                // of axis scroll give 10:00:07, and the end is that time plus the unchanged
                // Duration.
                DateTime from = _savedStartTimes[i++] + SignalCanvas.TimeAxis.PixelToTimeSpan(currentPosX - StartPosition.X) + adjustAxis;
                DateTime to = from + s.Duration;
                s.SetStartStopTimes(from, to);
            }

            if (!_inIdleScroll)
            {
                // Starts at most one idle scroll handler, using the same window-span test as the
                // marker drag task.
                if (SignalCanvas.TimeAxis.PixelToTimeSpan(currentPosX) > SignalCanvas.TimeAxis.WindowSpan)
                {
                    System.Windows.Forms.Application.Idle += new EventHandler(ScrollRight);
                    _inIdleScroll = true;
                }
                else if (currentPosX < 0)
                {
                    System.Windows.Forms.Application.Idle += new EventHandler(ScrollLeft);
                    _inIdleScroll = true;
                }
            }
        }

        public override void OnMouseWheel(MouseButtons button, int delta)
        {
            // A negative wheel delta selects the next marker type key and a positive one the
            // previous, and the view is then redrawn to show the change.
            if (delta < 0)
                SignalCanvas.MarkerTypeView.SelectNextKey(false);
            else
                SignalCanvas.MarkerTypeView.SelectPreviousKey(false);
            SignalCanvas.MarkerTypeView.Redraw();
        }

        /// <summary>
        /// Self-removing idle handler that shifts the axis 5 pixels and re-runs KeepTracking, which
        /// re-subscribes while the pointer stays past the edge.
        /// </summary>
        private void ScrollRight(Object sender, EventArgs e)
        {
            _inIdleScroll = false;
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            SignalCanvas.TimeAxis.Low += SignalCanvas.TimeAxis.PixelToTimeSpan(5);
            KeepTracking();
        }

        private void ScrollLeft(Object sender, EventArgs e)
        {
            _inIdleScroll = false;
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);
            SignalCanvas.TimeAxis.Low += SignalCanvas.TimeAxis.PixelToTimeSpan(-5);
            KeepTracking();
        }

        protected override void EndTracking()
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);

            try
            {
                SignalCanvas canvas = SignalCanvas;
                if (canvas.MarkerTypeView != null)
                {
                    IEventType element = canvas.MarkerTypeView.SelectedKey;
                    // Markers are created only when the focused view is a signal view; with no key
                    // selected, only the view's default marker type is cleared.
                    ISignalView signalView = SignalCanvas.FocusView as ISignalView;
                    if (signalView != null)
                    {
                        if (element != null)
                        {
                            signalView.DefaultMarkerType = element.Type;
                            SignalCanvas.CreateMarkersFromSelections(element, signalView.Signal.Info.Type);
                        }
                        else
                        {
                            signalView.DefaultMarkerType = null;
                        }
                    }
                }
                foreach (SelectionView s in _selections)
                    s.Redraw();
            }
            catch
            {
            }
        }

        protected override void CancelTracking()
        {
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollRight);
            System.Windows.Forms.Application.Idle -= new EventHandler(ScrollLeft);

            int i = 0;
            foreach (SelectionView s in _selections)
                s.From = _savedStartTimes[i++];
        }

        private SignalCanvas SignalCanvas
        {
            get
            {
                return (SignalCanvas)Canvas;
            }
        }
    }
}
