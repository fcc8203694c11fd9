/*
 * Supplies the oximetry parameter for maximum pulse. GetSp02SignalValueAsString hands the
 * statistics to a selector that reads Max.Value, then formats the result.
 */
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Pulse
{
    public class MaxPulseParameterManager : ParameterManagerBase
    {
        public override string Identifier => "MaxPulseParameter";
        public override string Label => Strings.MaxPulse;
        protected override string ToolTip => Strings.MaxPulseValueTooltip;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        protected override string CalculateValue(SleepPlotInfo info)
            => SignalDisplayUtilities.GetSp02SignalValueAsString(info, stats => stats.Max.Value);
    }
}
