/*
 * Supplies the oximetry parameter for average pulse. It hands a selector for the Average statistic
 * to SignalDisplayUtilities.GetSp02SignalValueAsString, which returns the formatted string.
 */
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Pulse
{
    public class AveragePulseParameterManager : ParameterManagerBase
    {
        public override string Identifier => "AveragePulseParameter";
        public override string Label => Strings.AveragePulse;
        protected override string ToolTip => Strings.AveragePulseValueTooltip;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        /// <summary>
        /// Only this selector separates the average, minimum and maximum pulse managers.
        /// </summary>
        protected override string CalculateValue(SleepPlotInfo info)
            => SignalDisplayUtilities.GetSp02SignalValueAsString(info, stats => stats.Average);
    }
}
