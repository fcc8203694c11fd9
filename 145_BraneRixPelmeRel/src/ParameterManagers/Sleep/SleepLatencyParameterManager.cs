/*
 * Shows sleep latency from the application parameter "SleepLatency" for the report period, with
 * "m" appended. The result is an empty string when sleep stages are absent, when the parameter is
 * missing, or when the formatted value is empty or a dash.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;


namespace BraneRix.PelmeRel.ParameterManagers.Sleep
{
    public class SleepLatencyParameterManager : ParameterManagerBase
    {
        private string _toolTip;

        public override string Identifier => "SleepLatencyParameter";
        public override string Label => Strings.SleepLatency;
        protected override string ToolTip => _toolTip;

        protected override ParameterCategory Category => ParameterCategory.Sleep;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            if (!info.ContainsSleepStages())
                return string.Empty;

            IParameter sleepLatencyParameter = info.Workspace.Application.Parameters.Get("SleepLatency");
            if (sleepLatencyParameter == null)
                return string.Empty;

            // The tooltip is set before the value check, so it updates even when the displayed
            // value turns out blank.
            _toolTip = sleepLatencyParameter.Description;

            string sleepLatencyAsString = ApplicationParameterTranslator.GetValueAsString(sleepLatencyParameter,
                info.Workspace, info.ReportPeriod);

            // A dash counts as no value, so "-" never becomes "-m". A result of "25" is shown as
            // "25m".
            if (string.IsNullOrEmpty(sleepLatencyAsString) || sleepLatencyAsString == "-")
                return string.Empty;

            return sleepLatencyAsString + "m";
        }
    }
}
