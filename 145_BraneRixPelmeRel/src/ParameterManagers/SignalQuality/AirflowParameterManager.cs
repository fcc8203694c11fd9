/*
 * Shows the cannula flow signal quality as a percentage string through QualityUtilities, with no
 * tooltip. It shares the combobox id "SignalIndicators", so it is enabled, disabled and listed
 * together with the other signal indicator managers.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.SignalQuality
{
    public class AirflowParameterManager : ParameterManagerBase
    {
        public override string Identifier => "AirflowQualityParameter";
        public override string Label => Strings.Airflow;
        protected override string ToolTip => string.Empty;

        protected override ParameterCategory Category => ParameterCategory.Indicator;
        public override (string id, string text) ComboboxIdentifier => ("SignalIndicators", Strings.SignalIndicators);

        protected override string CalculateValue(SleepPlotInfo info)
        {
            return QualityUtilities.CalculateValue(info, SignalUtility.GetCannulaFlowSignal); 
        }
    }
}
