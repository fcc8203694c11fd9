/*
 * Provides the shared lookup for respiratory index managers. Each subclass names an application
 * parameter. CalculateValue fetches that parameter, records its description for the tooltip and
 * formats its value with the current interpreter.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public abstract class RespiratoryParameterManagerBase : ParameterManagerBase
    {
        /// <summary>
        /// Empty until a calculation finds the parameter. Subclasses return it from ToolTip.
        /// </summary>
        protected string RespiratoryToolTip;
        protected override ParameterCategory Category => ParameterCategory.Respiratory;

        protected abstract string RespiratoryParameterName { get; }

        protected override string CalculateValue(SleepPlotInfo info)
        {
            var parameter = info.Workspace.Application.Parameters.Get(RespiratoryParameterName);
            // When the named parameter is absent, the value is an empty string and any earlier
            // tooltip is kept.
            if (parameter == null)
                return string.Empty;

            RespiratoryToolTip = parameter.Description;
            return ApplicationParameterTranslator.GetValueAsString(parameter, info.Interpreter);
        }
    }
}
