/*
 * Supplies the oximetry parameter for minimum pulse. GetSp02SignalValueAsString hands the
 * statistics to a selector that reads Min.Value, then formats the result.
 */
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Pulse
{
    public class MinPulseParameterManager : ParameterManagerBase
    {
        public override string Identifier => "MinPulseParameter";
        public override string Label => Strings.MinPulse;
        protected override string ToolTip => Strings.MinPulseValueTooltip;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        protected override string CalculateValue(SleepPlotInfo info)
            => SignalDisplayUtilities.GetSp02SignalValueAsString(info, stats => stats.Min.Value);
    }
}
