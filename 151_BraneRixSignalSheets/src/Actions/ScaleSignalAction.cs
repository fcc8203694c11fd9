/*
 * Saves a signal view's value-axis low and high under its view ID; Undo finds the view on the
 * active sheet's canvas, redraws it, restores the range and redraws it again, and does nothing
 * when the view is missing.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalSheets.Actions
{
    public class ScaleSignalAction : HistoryAction
    {
        public System.Guid _viewID;
        public double _low;
        public double _high;
        public ScaleSignalAction(ISignalView view)
        {
            _low = view.ValueAxis.Low;
            _high = view.ValueAxis.High;
            _viewID = view.ID;
        }
        public override void Undo(IWorkspace workspace)
        {

            ISignalView view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.Redraw();
                view.SetAxisLowHigh(_low, _high);
                view.Redraw();
            }
        }
        public override string Name => Strings.ScaleSignal;
    }
}
