/*
 * Maps a parameter's display string to a colour for traffic-light styling.
 */
using System;
using System.Drawing;
using Lorvitor.CommonStyles;

namespace BraneRix.PelmeRel.ParameterManagers
{
    public static class ParameterUtilities
    {
        public static Color TrafficLightColor(string value)
        {
            // Percent signs become spaces and are trimmed away, so "12.5%" parses as 12.5 and goes
            // to Colors.IndexColor. Parsing uses the current culture. Null, empty or unparsable
            // text falls back to Colors.InactiveParameter.
            var formattedValue = value?.Replace('%', ' ').Trim();

            if (!string.IsNullOrEmpty(formattedValue)
                && double.TryParse(formattedValue, out double parameterValue))
            {
                return Colors.IndexColor(parameterValue);
            }
            return Colors.InactiveParameter;
        }

    }
}
