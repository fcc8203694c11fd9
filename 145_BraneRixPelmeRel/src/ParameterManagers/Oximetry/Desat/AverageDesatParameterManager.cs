/*
 * Supplies the oximetry parameter for the average of the desaturation statistics. It passes the
 * plot info and a selector that reads Average to
 * SignalDisplayUtilities.GetDesatSignalValueAsString, which returns the display string.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry.Desat
{
    public class AverageDesatParameterManager : ParameterManagerBase
    {
        public override string Identifier => "AverageDesatParameter";
        public override string Label => Strings.AverageSpO2;
        protected override string ToolTip => Lorvitor.CommonStrings.Strings.TooltipAvergeOxygenSaturationValue;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        /// <summary>
        /// This class differs from the minimum desaturation manager only in its selector. The
        /// helper supplies the statistics object, and the lambda picks the number to format.
        /// </summary>
        protected override string CalculateValue(SleepPlotInfo info) 
            => SignalDisplayUtilities.GetDesatSignalValueAsString(info, stats => stats.Average);
    }
}
