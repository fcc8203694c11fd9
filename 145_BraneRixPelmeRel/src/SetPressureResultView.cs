/*
 * Shows the set pressure signal as one signal row in a group view. The row calls
 * GetSetPressureSignal, which looks up the signal in the workspace and fits the row's value axis
 * and ticks to that signal before handing it back, so the axis changes as a side effect of each
 * call.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.UI.Core;
using System.Linq;

namespace BraneRix.PelmeRel
{
    class SetPressureResultView : GroupView
    {
        private const int SetPressureViewHeight = 32;

        private readonly SignalView _signalView;

        public SetPressureResultView(SleepPlotInfo info) : base(info)
        {
            AxisLabel = Strings.Label_Set_Pressure;
            AxisImage = Images.icon_set_pressure_18_24;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            // A 32-pixel row with a 10-pixel vertical margin around the trace.
            _signalView = new SignalView(info, SetPressureViewHeight) { YMargin = 10 };
            AddChild(_signalView);

            _signalView.Initialize(GetSetPressureSignal);
        }

        private ISignal GetSetPressureSignal()
        {
            var signal = SignalUtility.GetSetPressureSignal(Info.Workspace);
            // A missing signal returns null at once, leaving the axis and ticks as they were.
            if(signal == null)
            {
                return null;
            }

            // Only the span from TimeAxis.Min to TimeAxis.Max is searched for min and max.
            signal.GetMinMax(Info.TimeAxis.Min, Info.TimeAxis.Max, out var min, out var max);

            (double low, double high) = ScalingUtilities.AdjustLowHighScale(min, max, 0.05);

            _signalView.ValueAxis.SetLowHigh(low, high);

            // Ticks are built from the raw min and max, not the padded range.
            var ticks = ScalingUtilities.GetAxisTicksForValues(_signalView.ValueAxis, new double[] { min, max });
            _signalView.AxisTicks = ticks;

            return signal;
        }
    }
}
