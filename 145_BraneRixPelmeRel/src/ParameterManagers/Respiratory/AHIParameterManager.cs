/*
 * Respiratory manager for the application parameter "AHI". Unlike the plain respiratory managers,
 * it colours its display by value.
 */
using System.Drawing;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AHIParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "AHIParameter";
        public override string Label => Properties.Resources.ApneaHypopneaIndex;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "AHI";

        /// <summary>
        /// Text and background receive the same traffic-light colour, which ParameterUtilities
        /// derives from the formatted value.
        /// </summary>
        protected override (Color Text, Color Background) GetColors(string value)
        {
            var color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
    }
}
