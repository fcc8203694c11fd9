using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     Specialization of <see cref="MouseTask">mouse task</see> that represents
    ///     the user resizing a <see cref="SelectionView"/>.
    /// </summary>
    public class ResizeSelectionTask : MouseTask
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ResizeSelectionTask"/> class.
        /// </summary>
        /// <param name="canvas">
        ///     The <see cref="Canvas"/> that contains the <see cref="SelectionView"/> that is being moved. 
        /// </param>
        /// <param name="leftSide">true if the left part of the selection is resized. </param>
        /// <param name="selectionView">The <see cref="SelectionView"/> that is being resizesd.</param>
        public ResizeSelectionTask(Canvas canvas, bool leftSide, SelectionView selectionView)
            : base(canvas)
        {
            _selectionView = selectionView;
            _leftSide = leftSide;
            // The original range is saved so that cancelling can restore it and each move is
            // computed from it instead of accumulating.
            _savedTime = new Period(selectionView.From, selectionView.To);
        }

        #endregion

        #region MouseTask Abstract Methods

        /// <summary>
        ///     Called after the tasks starts tracking the user.
        /// </summary>
        /// <returns>
        ///     True, if there is a reason for the tracking. 
        /// </returns>
        protected override bool BeginTracking()
        {
            // The axis start is recorded so that scrolling during the drag is added to the mouse
            // offset.
            _startAxisTime = SignalCanvas.TimeAxis.Low;
            return true;
        }

        /// <summary>
        ///     Called to track the mouse movement.
        /// </summary>
        protected override void KeepTracking()
        {
            var pos = CurrentPosition.X;
            // The position is clamped five pixels beyond either edge, which keeps the edge-scroll
            // checks below firing while the mouse is outside.
            if (pos < 0) pos = -5;
            if (pos > SignalCanvas.Size.Width) pos = SignalCanvas.Size.Width + 5;
            // Time scrolled since the drag began; adding it keeps the selection edge under the
            // mouse after the axis moves.
            TimeSpan ts = SignalCanvas.TimeAxis.Low - _startAxisTime;

            Period p = _savedTime;
            if (_leftSide)
            {
                // Only the dragged side moves; nothing stops it crossing the other side.
                p = new Period(p.From + SignalCanvas.TimeAxis.PixelToTimeSpan(pos - StartPosition.X) + ts, p.To);
            }
            else
            {
                p = new Period(p.From, p.To + SignalCanvas.TimeAxis.PixelToTimeSpan(pos - StartPosition.X) + ts);
            }

            _selectionView.SetStartStopTimes(p.From, p.To);

            // Scroll time if outside of the window
            if (!_inIdleScroll)
            {
                // While outside the window, one scroll step of five pixels is queued for the next
                // idle; that step calls KeepTracking again, which queues the next, giving
                // continuous scrolling.
                if (SignalCanvas.TimeAxis.PixelToTimeSpan(pos) > SignalCanvas.TimeAxis.WindowSpan)
                {
                    Application.Idle += ScrollRight;
                    _inIdleScroll = true;
                }
                else if (pos < 0)
                {
                    Application.Idle += ScrollLeft;
                    _inIdleScroll = true;
                }
            }
        }

        /// <summary>
        /// Called to by the <see cref="MouseTask"/> object to allow the tool to handle the
        /// mouse wheel event. This method is only called while the tool is active, and can be set by
        /// calling <see cref="MouseTask.IsActive"/> property on the tool.
        /// </summary>
        /// <param name="button">The buttons that went down</param>
        /// <param name="delta">Amount the wheel was rotated</param>
        public override void OnMouseWheel(MouseButtons button, int delta)
        {
            // select marker while resizing
            if (delta < 0)
            {
                // Wheel down selects the next marker type and wheel up the previous, which sets
                // the type created on release.
                SignalCanvas.MarkerTypeView.SelectNextKey(false);
            }
            else
            {
                SignalCanvas.MarkerTypeView.SelectPreviousKey(false);
            }
            SignalCanvas.MarkerTypeView.Redraw();
        }

        private void ScrollRight(object sender, EventArgs e)
        {
            // The handler detaches itself first so each idle runs one step.
            _inIdleScroll = false;
            Application.Idle -= ScrollRight;
            SignalCanvas.TimeAxis.Low += SignalCanvas.TimeAxis.PixelToTimeSpan(5);
            KeepTracking();
        }

        private void ScrollLeft(object sender, EventArgs e)
        {
            _inIdleScroll = false;
            Application.Idle -= ScrollLeft;
            SignalCanvas.TimeAxis.Low += SignalCanvas.TimeAxis.PixelToTimeSpan(-5);
            KeepTracking();
        }

        /// <summary>
        ///     Called after the mouse has been released by the user.
        /// </summary>
        protected override void EndTracking()
        {
            // Pending idle scrolls are detached so no scroll runs after release.
            Application.Idle -= ScrollRight;
            Application.Idle -= ScrollLeft;

            try {
                var tCanvas = SignalCanvas;
                if (tCanvas.MarkerTypeView != null) {
                    var key = tCanvas.MarkerTypeView.SelectedKey;
                    var fView = SignalCanvas.FocusView as ISignalView;
                    if (fView != null) {
                        // Releasing with a marker type selected turns the selections into markers
                        // of that type for the focused signal; without one, the default type is
                        // cleared.
                        if (key != null) {
                            fView.DefaultMarkerType = key.Type;
                            SignalCanvas.CreateMarkersFromSelections(key, fView.Signal.Info.Type);
                        }
                        else {
                            fView.DefaultMarkerType = null;
                        }
                    }
                }

                _selectionView.Redraw();
            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }

        /// <summary>
        ///     Called after the mouse track has been cancelled (by user pessing Escape).
        /// </summary>
        protected override void CancelTracking()
        {
            Application.Idle -= ScrollRight;
            Application.Idle -= ScrollLeft;
            // Restores the range saved at construction, undoing edge scrolling's effect on the
            // selection but not on the axis.
            Period p = _savedTime;
            _selectionView.From = p.From;
            _selectionView.To = p.To;
        }

        #endregion

        #region Private Properties

        private SignalCanvas SignalCanvas
        {
            get { return (SignalCanvas)Canvas; }
        }

        #endregion

        #region Private Fields

        private SelectionView _selectionView;
        private Period _savedTime;

        private bool _inIdleScroll;
        private DateTime _startAxisTime;

        private bool _leftSide;

        #endregion
    }
}
