/*
 * Connects histogram definitions to signal statistics. An instance wraps a
 * HistogramSignalBasedFilter and renders it through ToString. The static IsMatching and FilterBy
 * read definition text with the same pattern. FilterBy takes start, bin and area from the
 * pattern's argument group and asks the statistics for the histogram. It returns that histogram
 * only when the matched definition runs to the end of the string.
 */
using System;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    public class HistogramSignalBased
    {
        private HistogramSignalBasedFilter _filter;

        internal HistogramSignalBased(SignalBasedFilter filter, double start, double bin, double area)
        {
            Filter = new HistogramSignalBasedFilter(filter, start, bin, area);
        }

        public HistogramSignalBasedFilter Filter
        {
            get { return _filter; }
            private set { _filter = value; }
        }

        public override string ToString()
        {
            return Filter.AsFilterDefinition();
        }

        internal static bool IsMatching(string conditions)
        {
            return Regex.IsMatch(conditions, HistogramPatterns.HistogramSignalBasedDefinitionPattern);
        }

        /// <summary>
        /// Example: arguments "0, 5, 100" give start 0, bin 5 and area 100. double.Parse uses the
        /// current culture and throws on text that is not a number.
        /// </summary>
        internal static object FilterBy(string conditions, ISignalStatistics statistics)
        {
            Match match = Regex.Match(conditions, HistogramPatterns.HistogramSignalBasedDefinitionPattern);
            // When the pattern does not match, the group is unsuccessful and null is returned.
            if (match.Groups[CommonStrings.FilterArgumentsGroupName].Success)
            {
                string[] histogramArgs = match.Groups[CommonStrings.FilterArgumentsGroupName].Value.Split(new[] { ',' });
                // Any argument count other than three returns null without asking the statistics.
                if (histogramArgs.Length == 3)
                {
                    double start = double.Parse(histogramArgs[0].Trim());
                    double bin = double.Parse(histogramArgs[1].Trim());
                    double area = double.Parse(histogramArgs[2].Trim());
                    var histogram = statistics.Histogram(start, bin, area);
                    // Trailing text after the match returns null, even though the histogram has
                    // already been computed.
                    conditions = conditions.Substring(match.Index + match.Length);
                    if (conditions.Length == 0)
                    {
                        return histogram;
                    }
                }
            }
            return null;
        }

        private static class HistogramPatterns
        {
            /// <summary>
            /// Built once from the template when the type is first used.
            /// </summary>
            public static readonly string HistogramSignalBasedDefinitionPattern = string.Format(CommonStrings.HistogramSignalBasedPattern, CommonStrings.ParameterRegexPattern);
        }
    }    
}
