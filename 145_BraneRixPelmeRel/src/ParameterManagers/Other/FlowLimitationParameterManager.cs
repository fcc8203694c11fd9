/*
 * Supplies the flow limitation percentage. This is the share of limited breaths among limited plus
 * normal breath marker periods in the in-bed statistics. It is empty when the flattening overview
 * setting is off (default false) or when no breaths are counted.
 */
using BraneRix.PelmeRel.Resources;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Other
{
    public class FlowLimitationParameterManager : ParameterManagerBase
    {
        public override string Identifier => "FlowLimitationParameter";

        public override string Label => Lorvitor.CommonStrings.Strings.FlowLimitation;

        protected override string ToolTip => Lorvitor.CommonStrings.Strings.FlatteningIndexExplained;

        protected override ParameterCategory Category => ParameterCategory.Other;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            // A missing setting reads as false, so flow limitation is hidden unless explicitly
            // enabled.
            if (!info.Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowFlatteningInOverview, false))
            {
                return string.Empty;
            }
            
            IStatistics inBed = info.ReportPeriod.InBed;
            
            double limited = inBed.Markers[FullTypes.Breath.Limitation].Periods.Count;
            double normal = inBed.Markers[FullTypes.Breath.Normal].Periods.Count;
            
            // Doubles avoid integer division: 30 limited and 70 normal give 30 / 100 = 0.3. When
            // both counts are zero, 0/0 yields NaN, which the next line turns into an empty
            // string.
            double value = limited / (limited + normal);
            
            return double.IsNaN(value) ? string.Empty : ReportFormat.Percentage(value, false);
        }
    }
}
