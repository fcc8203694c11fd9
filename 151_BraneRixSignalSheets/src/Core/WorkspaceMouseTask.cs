/*
 * Serves as the base for mouse tasks on a signal canvas and exposes that canvas's sheet document
 * through a cast to SignalCanvas.
 */
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    public abstract class WorkspaceMouseTask : MouseTask
    {
        public WorkspaceMouseTask(Canvas canvas)
            : base(canvas)
        {
        }

        public Lorvitor.ApplicationModel.ISignalSheet Document => ((SignalCanvas)Canvas).Document;
    }
}
