using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Specialization of <see cref="MouseTask">mouse task</see> that represents
    /// the user moving a <see cref="SignalView"/> or creating a <see cref="SelectionView"/>.
    /// </summary>
    public class MoveSignalOrSelectionMouseTask : MouseTask
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveSignalOrSelectionMouseTask"/> class.
        /// </summary>
        /// <param name="canvas">
        /// The <see cref="Canvas"/> that contains the <see cref="SignalView"/>. 
        /// </param>
        /// <param name="signalView">The <see cref="SignalView"/>.</param>
        public MoveSignalOrSelectionMouseTask(Canvas canvas, SignalView signalView) : base(canvas)
        {
            _signalView = signalView;
        }

        #endregion

        #region MouseTask Abstract Methods

        /// <summary>
        ///     Called after the tasks starts tracking the user.
        /// </summary>
        /// <returns>
        ///     True, if there is a reason for the tracking. 
        /// </returns>
        protected override bool BeginTracking() {
            // Ctrl keeps existing selections so new ones are added to them.
            if (Control.ModifierKeys != Keys.Control) {
                ((SignalCanvas) Canvas).ClearSelections();
            }

            return true;
        }

        /// <summary>
        /// Called to track the mouse movement.
        /// </summary>
        protected override void KeepTracking()
        {
            float xDistance = System.Math.Abs(LastPosition.X - StartPosition.X);
            float yDistance = System.Math.Abs(LastPosition.Y - StartPosition.Y);
            SignalCanvas tCanvas = (SignalCanvas) Canvas;

            // A drag must exceed five pixels on one axis before being classified; smaller moves do
            // nothing.
            if (xDistance > 5 || yDistance > 5)
            {
                // decide if a selection or a an overlay doc signal is being moved
                if (xDistance > yDistance && !tCanvas.Document.IsOverviewSheet)
                {
                    // selection.
                    if (Control.ModifierKeys != Keys.Control) {
                        tCanvas.ClearSelections();
                    }

                    MouseTask tTask = new SelectionMouseTask(Canvas);
                    tTask.InitializeTracking(StartPosition);
                    // The drag hands over to the new task, which starts from the original press
                    // point.
                    Canvas.Display.CurrentMouseTask = tTask;
                    return;
                }
                {
                    // moving
                    if (Control.ModifierKeys != Keys.Control) {
                        ((SignalCanvas) Canvas).ClearSelections();
                    }

                    MouseTask tTask = new MoveSignalTask(Canvas, _signalView);
                    tTask.InitializeTracking(StartPosition);
                    Canvas.Display.CurrentMouseTask = tTask;
                }
            }
        }

        /// <summary>
        ///     Called after the mouse has been released by the user.
        /// </summary>
        protected override void EndTracking()
        {
        }

        /// <summary>
        ///     Called after the mouse track has been cancelled (by user pessing Escape).
        /// </summary>
        protected override void CancelTracking()
        {
            ((SignalCanvas)Canvas).ClearToolTasks();
            // Cancelling clears tool tasks and, without Ctrl, the selections.
            if (Control.ModifierKeys != Keys.Control) {
                ((SignalCanvas) Canvas).ClearSelections();
            }
        }

        #endregion

        #region Private Fields

        private readonly SignalView _signalView;

        #endregion
    }
}
