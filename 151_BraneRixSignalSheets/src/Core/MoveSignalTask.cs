using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.SignalSheets.Actions;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    ///     Specialization of <see cref="MouseTask">mouse task</see> that represents
    ///     the user moving a <see cref="SignalView"/>.
    /// </summary>
    public class MoveSignalTask : MouseTask
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="MoveSignalTask"/> class.
        /// </summary>
        /// <param name="canvas">
        ///     The <see cref="Canvas"/> that contains the <see cref="SignalView"/> that is being moved. 
        /// </param>
        /// <param name="signalView">The <see cref="SignalView"/> that is being moved.</param>
        public MoveSignalTask(Canvas canvas, SignalView signalView)
            : base(canvas)
        {
            // Constructing the task focuses the signal view and snapshots its value axis for
            // offsets and cancelling.
            _signalView = signalView;
            ((SignalCanvas)Canvas).FocusView = _signalView;
            _valueAxis = _signalView.ValueAxis.Clone();
            _stretchAction = new ScaleSignalAction(_signalView);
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
            return true;
        }

        /// <summary>
        ///     Called to track the mouse movement.
        /// </summary>
        protected override void KeepTracking()
        {
            Point difference = new Point(CurrentPosition.X - StartPosition.X, CurrentPosition.Y - StartPosition.Y);
            // The vertical drag in pixels becomes a value offset applied to the snapshot, so
            // repeated moves never accumulate.
            double val = _signalView.ValueAxis.PixelToNumValues(difference.Y);
            _signalView.Redraw();
            _signalView.InvalidatePixelBounds();
            _signalView.ValueAxis.SetLowHigh(_valueAxis.Low + val, _valueAxis.High + val);
        }

        /// <summary>
        ///     Called after the mouse has been released by the user.
        /// </summary>
        protected override void EndTracking()
        {
            // The action created at construction is recorded as one undoable shift.
            _signalView.SignalSheet.Workspace.ActionManager.BeginTransaction(Strings.ShiftSignal);
            _signalView.SignalSheet.Workspace.ActionManager.Add(_stretchAction);
            _signalView.SignalSheet.Workspace.ActionManager.EndTransaction();
        }

        /// <summary>
        ///     Called after the mouse track has been cancelled (by user pessing Escape).
        /// </summary>
        protected override void CancelTracking()
        {
            // Cancelling restores the value range snapshotted at construction.
            _signalView.ValueAxis.SetLowHigh(_valueAxis.Low, _valueAxis.High);
        }

        #endregion

        #region Private Fields

        private SignalView _signalView;
        private IValueAxis _valueAxis;
        private HistoryAction _stretchAction;

        #endregion
    }
}
