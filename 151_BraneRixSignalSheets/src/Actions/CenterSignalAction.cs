/*
 * Saves one signal view's value-axis low and high under its view ID; Undo looks the view up on the
 * active sheet's canvas and restores that range, and does nothing if the ID no longer finds a
 * signal view.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using System;

namespace BraneRix.SignalSheets.Actions
{
    public class CenterSignalAction : HistoryAction
    {
        public Guid _viewID;
        public double _low;
        public double _high;
        public CenterSignalAction(ISignalView view)
        {
            _viewID = view.ID;
            _low = view.ValueAxis.Low;
            _high = view.ValueAxis.High;
        }
        public override void Undo(IWorkspace workspace)
        {

            var view = (workspace.ActiveSignalSheet.SignalCanvas.FindSheetView(_viewID)) as ISignalView;
            if (view != null)
            {
                view.SetAxisLowHigh(_low, _high);
            }
        }
        public override string Name => Strings.ScaleSignal;
    }
}
