/*
 * Drags one axis line of a signal view to a new value. The line's index into the caller's list is
 * fixed at construction and its starting value saved. Each mouse move clamps the pointer to the
 * view's vertical extent and snaps it to a major tick when within 3 pixels, then writes the value
 * into the list between two redraws. Cancel puts the saved value back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    public class MoveAxisLineMouseTask : MouseTask
    {
        private readonly ISignalView _view;
        private readonly List<double> _axisLines;
        private readonly int _selectedIdx;
        private readonly double _savedValue;

        public MoveAxisLineMouseTask(Canvas canvas, ISignalView view, List<double> axisLines, int selectedIdx) 
            : base(canvas)
        {
            _view = view;
            // The list is kept by reference, not copied, so every write below changes the caller's
            // list directly.
            _axisLines = axisLines;
            _selectedIdx = selectedIdx;
            _savedValue = _axisLines[selectedIdx];
            ((SignalCanvas)Canvas).ClearToolTasks();
            ((SignalCanvas)Canvas).ClearSelections();
        }

        protected override bool BeginTracking()
        {
            return true;
        }

        protected override void KeepTracking()
        {
            // Redrawing before and after the change repaints both the old and the new line
            // position.
            _view.Redraw();

            var y = CurrentPosition.Y;
            if (CurrentPosition.Y < _view.YPosition)
                y = _view.YPosition;

            if (CurrentPosition.Y > _view.YPosition + _view.Height)
                y = _view.YPosition + _view.Height;

            // Ticks are tried from one major step below the first major at Low up to one step past
            // High. For example, with step 10 and the pointer 2 pixels from the 20 tick, the value
            // becomes exactly 20 instead of the pixel's value.
            var firstVisibleValue = _view.ValueAxis.CalculateFirstMajor(_view.ValueAxis.Low);
            firstVisibleValue -= _view.ValueAxis.MajorStep;

            var newValue = _view.ValueAxis.PixelToValues((float)(y - _view.YPosition));

            while (firstVisibleValue <= _view.ValueAxis.High + _view.ValueAxis.MajorStep)
            {
                var pixel = _view.ValueAxis.ValueToPixel(firstVisibleValue) + _view.YPosition;

                if (Math.Abs(y - pixel) <= 3)
                {
                    newValue = firstVisibleValue;
                    break;
                }

                firstVisibleValue += _view.ValueAxis.MajorStep;
            }

            _axisLines[_selectedIdx] = newValue;
            _view.Redraw();
        }

        protected override void EndTracking()
        {
            // Do nothing
        }

        protected override void CancelTracking()
        {
            _view.Redraw();
            // The saved value is restored only while the index is still inside the list.
            if (_selectedIdx < _axisLines.Count)
                _axisLines[_selectedIdx] = _savedValue;
            
            _view.Redraw();
        }
    }
}
