/*
 * Respiratory manager for the application parameter "AI" that also colours its display by value.
 */
using System.Drawing;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AIParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "AIParameter";
        public override string Label => Properties.Resources.ApneaIndex;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "AI";

        /// <summary>
        /// Text and background get the same traffic-light colour. Unparsable or empty values fall
        /// back to the inactive colour.
        /// </summary>
        protected override (Color Text, Color Background) GetColors(string value)
        {
            var color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
    }
}
