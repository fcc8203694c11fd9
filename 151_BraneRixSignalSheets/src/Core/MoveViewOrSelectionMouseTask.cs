/*
 * Decides which drag a press on a signal view turns into: a horizontal selection or a vertical
 * view move. Selections are cleared unless Ctrl alone is held. After 5 pixels of movement, a
 * mostly horizontal drag on a non-overview sheet becomes a SelectionMouseTask, and any other drag
 * becomes a MoveSignalViewTask. The new task is started from the original press point and
 * installed as the display's current mouse task.
 */
using System;
using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core.Utils;

namespace BraneRix.SignalSheets.Core
{
    public class MoveViewOrSelectionMouseTask : MouseTask
    {
        private TimeView _signalView;

        public MoveViewOrSelectionMouseTask(BraneRix.SignalSheets.Drawing.Canvas canvas, TimeView trace)
          : base(canvas)
        {
            _signalView = trace;
        }

        protected override bool BeginTracking()
        {
            // Exact comparison, so Ctrl combined with another modifier still clears.
            if ((Control.ModifierKeys != Keys.Control))
                ((SignalCanvas)Canvas).ClearSelections();
            return true;
        }

        protected override void KeepTracking()
        {
            float abs_x = Math.Abs(LastPosition.X - StartPosition.X);
            float abs_y = Math.Abs(LastPosition.Y - StartPosition.Y);
            SignalCanvas canvas = (SignalCanvas)Canvas;

            // Example: 8 pixels right and 3 down passes the threshold and, being mostly
            // horizontal, starts a selection unless this is an overview sheet.
            if (abs_x > 5f || abs_y > 5f)
            {
                MouseTask mt;
                if (abs_x > abs_y && !canvas.Document.IsOverviewSheet)
                {
                    if ((Control.ModifierKeys != Keys.Control))
                        canvas.ClearSelections();
                    mt = new SelectionMouseTask(Canvas);
                    // Starting from StartPosition means the new task measures its offset from the
                    // press, not from where the decision was made.
                    mt.InitializeTracking(StartPosition);   // send current mouse down event through
                }
                else
                {
                    if ((Control.ModifierKeys != Keys.Control))
                        ((SignalCanvas)Canvas).ClearSelections();
                    mt = new MoveSignalViewTask(Canvas, _signalView);
                    mt.InitializeTracking(StartPosition);   // send current mouse down event through
                }
                Canvas.Display.CurrentMouseTask = mt;
            }
        }

        protected override void EndTracking()
        {
        }

        protected override void CancelTracking()
        {
            // Tool tasks are cleared only once the mouse has moved.
            if (!FirstMouseMove)
                ((SignalCanvas)Canvas).ClearToolTasks();
            if ((Control.ModifierKeys != Keys.Control))
                ((SignalCanvas)Canvas).ClearSelections();
        }
    }
}
