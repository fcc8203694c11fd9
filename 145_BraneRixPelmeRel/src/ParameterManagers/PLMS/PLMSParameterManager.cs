/*
 * Shows the periodic leg movement index from the application parameter "LMinPLMIndex", placed in
 * the Other category. Text and background are both coloured with a traffic-light colour derived
 * from the formatted value.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel.ParameterManagers.PLMS
{
    public class PLMSParameterManager : ParameterManagerBase
    {
        /// <summary>
        /// Holds the description captured by the last CalculateValue call that found the parameter.
        /// It stays null until such a call happens.
        /// </summary>
        private string _toolTip;

        public override string Identifier => "PLMSParameter";
        public override string Label => Strings.LegMovementPeriodicLegMovementIndex;
        protected override string ToolTip => _toolTip;

        protected override ParameterCategory Category => ParameterCategory.Other;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            var plmsValueParameter = info.Workspace.Application.Parameters.Get("LMinPLMIndex");
            if (plmsValueParameter == null)
                return string.Empty;

            // The tooltip is refreshed on each successful lookup, so ToolTip only shows a
            // description after a calculation has run.
            _toolTip = plmsValueParameter.Description;

            return ApplicationParameterTranslator.GetValueAsString(plmsValueParameter, info.Interpreter);
        }

        protected override (Color Text, Color Background) GetColors(string value)
        {
            // Text and background get the same colour, so a value of "7" and a value of "7%"
            // colour identically.
            var color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
    }
}
