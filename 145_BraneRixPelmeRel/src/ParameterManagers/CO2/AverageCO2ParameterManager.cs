/*
 * Supplies the CO2 parameter for the average CO2 value. Lookup and formatting go to
 * SignalDisplayUtilities.GetCO2SignalValueAsString, given a selector that picks the Average
 * statistic.
 */
using BraneRix.PelmeRel.Resources;
using BraneRix.PelmeRel.Properties;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.CO2
{
    public class AverageCO2ParameterManager : ParameterManagerBase
    {
        public override string Identifier => "AverageCO2Parameter";

        public override string Label => BraneRix.PelmeRel.Properties.Resources.CO2Average;

        protected override string ToolTip => Lorvitor.CommonStrings.Strings.Average_CO2_value;

        protected override ParameterCategory Category => ParameterCategory.CO2;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            // The lambda is the only thing this manager decides: which statistic of the CO2 signal
            // gets formatted.
            return SignalDisplayUtilities.GetCO2SignalValueAsString(info, s => s.Average);
        }
    }
}
