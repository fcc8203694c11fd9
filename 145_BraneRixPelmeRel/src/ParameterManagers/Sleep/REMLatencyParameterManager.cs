/*
 * Shows REM latency from the application parameter "StageRLatency" for the report period, with "m"
 * appended. The result is an empty string when sleep stages are absent, when the parameter is
 * missing, or when the formatted value is empty or a dash.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Sleep
{
    public class REMLatencyParameterManager : ParameterManagerBase
    {
        private string _toolTip;

        public override string Identifier => "REMLatencyParameter";
        public override string Label => Strings.StageRLatency;
        protected override string ToolTip => _toolTip;

        protected override ParameterCategory Category => ParameterCategory.Sleep;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            if (!info.ContainsSleepStages())
                return string.Empty;


            IParameter remLatencyParameter = info.Workspace.Application.Parameters.Get("StageRLatency");
            if (remLatencyParameter == null)
                return string.Empty;

            // The tooltip is set before the value check, so it updates even when the displayed
            // value turns out blank.
            _toolTip = remLatencyParameter.Description;

            string remLatencyAsString = ApplicationParameterTranslator.GetValueAsString(remLatencyParameter,
                info.Workspace, info.ReportPeriod);

            // A dash counts as no value, so "-" never becomes "-m". A result of "12" is shown as
            // "12m".
            if (string.IsNullOrEmpty(remLatencyAsString) || remLatencyAsString.Equals("-", StringComparison.InvariantCulture))
                return string.Empty;

            return remLatencyAsString + "m";
        }
    }
}
