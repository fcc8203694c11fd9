/*
 * Stretches a signal view's value axis by dragging. A press above the view's vertical middle grabs
 * the north end, and anything else grabs the south end. The value under the press point stays
 * fixed as the start, and each move passes it and the value under the pointer to StretchAxis, then
 * redraws. A ScaleSignalAction is made when tracking begins and handed to the workspace's action
 * manager only when tracking ends.
 */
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
    public class StretchValueAxisTask : MouseTask
    {
        private EAxisPosition _axisStrechPosition;
        private ISignalView _signalView;
        private double _startDragValue;

        HistoryAction _stretchAction;


        public StretchValueAxisTask(Canvas canvas, ISignalView view) : base(canvas)
        {
            _signalView = view;
        }

        protected override bool BeginTracking()
        {
            _stretchAction = new ScaleSignalAction(_signalView);

            // For example, with YPosition 100 and Height 200, a press at y 150 is above 200 and
            // grabs north.
            if ((_signalView.YPosition + _signalView.Height / 2.0) > CurrentPosition.Y)
            {
                _axisStrechPosition = EAxisPosition.North;
                Canvas.Container.Cursor = AxisCursors.AxisGrabN;
            }
            else
            {
                _axisStrechPosition = EAxisPosition.South;
                Canvas.Container.Cursor = AxisCursors.AxisGrabS;
            }

            // Pixel positions are made relative to the view's top, YPosition, before conversion,
            // here and on every move.
            _startDragValue = _signalView.ValueAxis.PixelToValues((float)(StartPosition.Y - _signalView.YPosition));
            return true;
        }

        protected override void KeepTracking()
        {
            double endDragValue = _signalView.ValueAxis.PixelToValues((float)(CurrentPosition.Y - _signalView.YPosition));
            _signalView.ValueAxis.StretchAxis(_startDragValue, endDragValue, _axisStrechPosition);
            _signalView.Redraw();
        }

        protected override void EndTracking()
        {
            // A cancelled drag adds no action, even though the axis has already been stretched
            // during it.
            _signalView.SignalSheet.Workspace.ActionManager.Add(_stretchAction);
        }

        protected override void CancelTracking()
        {
            // Do nothing since we actually refresh value scales, even when dragging the mouse
        }

        private SignalCanvas SignalCanvas
        {
            get { return Canvas as SignalCanvas; }
        }
    }
}
