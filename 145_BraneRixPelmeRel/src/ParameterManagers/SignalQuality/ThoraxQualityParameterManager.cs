/*
 * Shows the thorax signal quality as a percentage string through QualityUtilities, with no
 * tooltip. It shares the combobox id "SignalIndicators", so it is enabled, disabled and listed
 * together with the other signal indicator managers.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.PelmeRel.ParameterManagers.SignalQuality
{
    public class ThoraxQualityParameterManager : ParameterManagerBase
    {
        public override string Identifier => "ThoraxQualityParameter";
        public override string Label => Strings.Label_Thorax;
        protected override string ToolTip => string.Empty;
        protected override ParameterCategory Category => ParameterCategory.Indicator;
        public override (string id, string text) ComboboxIdentifier => ("SignalIndicators", Strings.SignalIndicators);

        protected override string CalculateValue(SleepPlotInfo info)
        {
            return QualityUtilities.CalculateValue(info, SignalUtility.GetThoraxSignal);
        }
    }
}
