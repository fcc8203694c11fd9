/*
 * Supplies the oximetry parameter for the minimum of the desaturation statistics. The shared
 * helper does the formatting, and this class only chooses which statistic it uses.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Desat
{
    public class MinDesatParameterManager : ParameterManagerBase
    {
        public override string Identifier => "MinDesatParameter";
        public override string Label => Strings.MinSpO2;
        protected override string ToolTip => Lorvitor.CommonStrings.Strings.TooltipMinimumOxygenSaturationValue;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        /// <summary>
        /// When Min is null, the selector yields double.NaN instead of dereferencing it, so the
        /// helper always receives a double.
        /// </summary>
        protected override string CalculateValue(SleepPlotInfo info) 
            => SignalDisplayUtilities.GetDesatSignalValueAsString(info, stats => stats.Min?.Value ?? double.NaN);
    }
}
