/*
 * Shows the arousal index from the application parameter "ArousalIndex", formatted with the
 * interpreter. A value appears only when the recording contains sleep stages.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Sleep
{
    public class ArousalIndexParameterManager : ParameterManagerBase
    {
        /// <summary>
        /// Null until a calculation finds the parameter. It then holds that parameter's
        /// description.
        /// </summary>
        private string _toolTip;

        public override string Identifier => "ArousalIndexParameter";
        public override string Label => Strings.Parameter_ArousalIndex;
        protected override string ToolTip => _toolTip;

        protected override ParameterCategory Category => ParameterCategory.Sleep;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            // Without sleep stages the value is blank, no lookup happens, and the tooltip keeps
            // whatever it held before.
            if (!info.ContainsSleepStages())
                return string.Empty;


            IParameter arousalIndexParameter = info.Workspace.Application.Parameters.Get("ArousalIndex");
            if (arousalIndexParameter == null)
                return string.Empty;

            // The description is cached as the tooltip only after the parameter has been found.
            _toolTip = arousalIndexParameter.Description;
            return ApplicationParameterTranslator.GetValueAsString(arousalIndexParameter, info.Interpreter);
        }
    }
}
