/*
 * Shows the leak pressure signal as one signal row inside a group view. The row gets
 * GetLeakPressureSignal as a callback, and each call fetches the signal from the workspace and
 * rescales the row's value axis to it before returning it.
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
    class LeakPressureResultView : GroupView
    {
        private const int LeakPressureViewHeight = 32;

        private readonly SignalView _signalView;

        public LeakPressureResultView(SleepPlotInfo info) : base(info)
        {
            AxisLabel = Strings.Label_Leak;
            AxisImage = Images.icon_leak_pressure_24;
            Visibility = GroupViewVisibility.ActiveAndAnySignalViewVisible;

            // YMargin 10 keeps the plotted trace off the edges of the 32-pixel row.
            _signalView = new SignalView(info, LeakPressureViewHeight) { YMargin = 10 };
            AddChild(_signalView);

            _signalView.Initialize(GetLeakPressureSignal);
        }

        private ISignal GetLeakPressureSignal()
        {
            var signal = SignalUtility.GetLeakPressureSignal(Info.Workspace);
            // With no leak signal, the axis keeps its previous range and the row gets null.
            if(signal == null)
            {
                return null;
            }

            // Min and max cover only the time axis's current Min to Max span, not the whole
            // recording.
            signal.GetMinMax(Info.TimeAxis.Min, Info.TimeAxis.Max, out var min, out var max);

            (double low, double high) = ScalingUtilities.AdjustLowHighScale(min, max, 0.05);

            _signalView.ValueAxis.SetLowHigh(low, high);

            // Ticks come from the raw min and max, so they sit inside the padded low/high range.
            var ticks = ScalingUtilities.GetAxisTicksForValues(_signalView.ValueAxis, new double[] { min, max });
            _signalView.AxisTicks = ticks;

            return signal;
        }
    }
}
