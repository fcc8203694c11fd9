/*
 * Respiratory manager for the application parameter "HI". Besides the shared lookup, it overrides
 * GetColors so its display is tinted by value.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class HIParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "HIParameter";
        public override string Label => Properties.Resources.HypopneaIndex;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "HI";

        /// <summary>
        /// Text and background get the same traffic-light colour, which ParameterUtilities derives
        /// from the formatted value.
        /// </summary>
        protected override (Color Text, Color Background) GetColors(string value)
        {
            var color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
    }
}
