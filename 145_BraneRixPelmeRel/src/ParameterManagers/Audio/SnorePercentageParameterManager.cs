/*
 * Supplies the audio snore percentage from the application parameter "SnoringIndex", formatted
 * with no decimals and a percent sign. Text and background share one traffic-light color, derived
 * from that formatted string.
 */
using System.Drawing;
using BraneRix.PelmeRel.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Audio
{
    public class SnorePercentageParameterManager : ParameterManagerBase
    {
        /// <summary>
        /// Holds the description of the last SnoringIndex parameter found. It stays null, giving an
        /// empty tooltip, until CalculateValue finds the parameter.
        /// </summary>
        private string _toolTip;
        
        public override string Identifier => "SnorePercentageParameter";

        public override string Label => Strings.SnorePercent;

        protected override string ToolTip => _toolTip ?? string.Empty;

        protected override ParameterCategory Category => ParameterCategory.Audio;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            IParameter snoringIndex = info.Workspace.Application.Parameters.Get("SnoringIndex");
            if (snoringIndex == null)
            {
                return string.Empty;
            }

            // The tooltip is refreshed on every calculation that finds the parameter, so it
            // follows the parameter's current description.
            _toolTip = snoringIndex.Description;

            double value = (double?) ApplicationParameterTranslator.GetValue(snoringIndex, info.Interpreter) ?? double.NaN;
            // F0 rounds, so 12.6 shows as "13%". A null or NaN value shows as "0%" rather than
            // empty, unlike a missing parameter.
            return !double.IsNaN(value) ? $"{value:F0}%" : "0%";
        }
        
        protected override (Color Text, Color Background) GetColors(string value)
        {
            Color color = ParameterUtilities.TrafficLightColor(value);
            return (color, color);
        }
    }
}
