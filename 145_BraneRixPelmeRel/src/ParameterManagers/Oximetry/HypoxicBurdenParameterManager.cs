/*
 * Reads the hypoxic burden from the application's parameter set, looked up by a localised
 * definition key. It formats the value for the report period. A missing parameter or a
 * not-available result yields an empty string rather than placeholder text.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Oximetry
{
    internal class HypoxicBurdenParameterManager : ParameterManagerBase
    {
        public override string Identifier => "HypoxicBurden";
        public override string Label => Strings.HypoxicBurden;
        protected override string ToolTip => Strings.HypoxicBurdenExplained;
        protected override ParameterCategory Category => ParameterCategory.Oximetry;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            IParameter parameter = info.Workspace.Application.Parameters.Get(Strings.HypoxicBurdenDefinition);
            if (parameter == null)
                return string.Empty;

            var value = ApplicationParameterTranslator.GetValueAsString(parameter, info.Workspace, info.ReportPeriod);
            // The localised not-available text and the literal "NA" both count as no value. Either
            // spelling from the translator therefore ends up as an empty display string.
            if (value == Strings.NA || value == "NA")
                return string.Empty;

            return value;
        }
    }

}
