/*
 * Builds and reads the Histogram(min, max, increment) extension of the parameter language.
 * HistogramSignalBased holds a HistogramSignalBasedFilter, which writes that text after the signal
 * filter's own definition. The static Matches and InvokeMethod recognise the text and call
 * ISignalStatistics.Histogram with the parsed bounds.
 */
using BraneRix.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BraneRix.ParameterLibrary.Core
{
    /// <summary>
    /// Represents Histogram extension in PowerHawk's parameter language.
    /// </summary>
    public class HistogramSignalBased
    {
        private static class Patterns
        {
            /// <summary>
            /// The pattern is anchored at the start, so the text must begin with "Histogram("; the
            /// params group takes everything up to the first closing parenthesis.
            /// </summary>
            public static readonly string Histogram = string.Format(@"^{0}\((?<params>[^\)]+)\)", "Histogram");
        }

        internal HistogramSignalBased(SignalBasedFilter filter, double min, double max, double increment)
        {
            Filter = new HistogramSignalBasedFilter(filter, min, max, increment);
        }

        /// <summary>
        /// Gets the instance of HistogramSignalBasedFilter instance representing the Histogram extension.
        /// </summary>
        public HistogramSignalBasedFilter Filter { get; private set; }

        /// <summary>
        /// Returns the definition that represents Histogram extension.
        /// </summary>
        /// <returns>A string that represents the Histogram extension.</returns>
        public override string ToString()
        {
            return Filter.ToDefinition();
        }

        internal static bool Matches(string definition)
        {
            return Regex.IsMatch(definition, Patterns.Histogram);
        }

        internal static object InvokeMethod(string definition, ISignalStatistics stats)
        {
            var match = Regex.Match(definition, Patterns.Histogram);
            if (match.Groups["params"].Success)
            {
                var args = match.Groups["params"].Value.Split(',');
                // Exactly three comma-separated numbers are needed; for example "Histogram(0, 10,
                // 0.5)" gives min 0, max 10 and increment 0.5. Any other count returns null.
                if (args.Length == 3)
                {
                    var min = double.Parse(args[0].Trim(), CultureInfo.InvariantCulture);
                    var max = double.Parse(args[1].Trim(), CultureInfo.InvariantCulture);
                    var increment = double.Parse(args[2].Trim(), CultureInfo.InvariantCulture);

                    // The histogram is computed before the remainder check, so it is computed even
                    // when trailing text leads to a null result.
                    var histogram = stats.Histogram(min, max, increment);
                    
                    definition = definition.Substring(match.Index + match.Length);
                    // Only a definition consumed completely is accepted, so "Histogram(0, 10,
                    // 0.5).Max" returns null.
                    if (definition.Length == 0) return histogram;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Represents the filter definition for Histogram extension.
    /// </summary>
    public class HistogramSignalBasedFilter
    {
        private double _min;
        private double _max;
        private double _increment;
        private SignalBasedFilter _signalFilter;

        internal HistogramSignalBasedFilter(SignalBasedFilter signalFilter, double min, double max, double increment)
        {
            _min = min;
            _max = max;
            _increment = increment;
            _signalFilter = signalFilter;
        }

        internal string ToDefinition()
        {
            // Formatting uses the invariant culture, so the bounds are written with a dot decimal,
            // which matches the invariant parsing in InvokeMethod. For example, signal definition
            // S gives "S.Histogram(0, 10, 0.5)".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}({2}, {3}, {4})", _signalFilter.ToDefinition(), "Histogram", _min, _max, _increment);
        }
    }
}
