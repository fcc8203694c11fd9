/*
 * Turns an epoch condition string into a selection over epoch statistics. The static MaximumOf,
 * MinimumOf and AverageOf helpers build the method-based attribute text that such conditions
 * contain. IsMatching tests whether a string has the epoch form. FilterBy then either returns the
 * whole statistics object or reads a method name and an attribute from the string and builds a
 * MethodBased context. That context carries one selector for the named epoch value and is passed
 * to the statistics' own FilterBy.
 */
using System;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    public class EpochBased
    {
        public enum Method
        {
            Average,
            Max,
            Min,
            PeakToPeak
        }

        private SignalBasedFilter _filter;

        public EpochBased(SignalBasedFilter filter)
        {
            _filter = filter;
        }

        /// <summary>
        /// The enum is formatted by its member name, so Method.Max fills the template with "Max".
        /// </summary>
        public static string MaximumOf(Method attribute)
        {
            return string.Format(CommonStrings.MaximumOfMethodBasedAttribute, attribute);
        }

        public static string MinimumOf(Method attribute)
        {
            return string.Format(CommonStrings.MinimumOfMethodBasedAttribute, attribute);
        }

        public static string AverageOf(Method attribute)
        {
            return string.Format(CommonStrings.AverageOfMethodBasedAttribute, attribute);
        }

        internal static bool IsMatching(string conditions)
        {
            // The pattern is rebuilt from the template on every call.
            return Regex.IsMatch(conditions, string.Format(CommonStrings.EpochBaseFilterPattern, CommonStrings.DotCharactersRegexPattern));
        }

        internal static object FilterBy(string conditions, IEpochStatistics statistics)
        {
            // A plain string comparison with the pattern text itself, not a regex match; only that
            // exact text returns the statistics unchanged.
            if (conditions == CommonStrings.DotCharactersRegexPattern)
            {
                return statistics;
            }
            string epochBasedFilterPattern = string.Format(CommonStrings.EpochBasedFilterWithMethodAttributePattern, CommonStrings.DotCharactersRegexPattern);
            Match match = Regex.Match(conditions, epochBasedFilterPattern);
            if (match.Success)
            {
                var context = new MethodBased(match.Groups[CommonStrings.MethodBasedAttributeGroup].Value);
                Func<IEpoch, double> method = null;
                // Enum.Parse is case-sensitive here, so a method-name group that is not exactly a
                // member name throws ArgumentException.
                switch ((Method)Enum.Parse(typeof(Method), match.Groups[CommonStrings.MethodNameGroup].Value))
                {
                    case Method.Average:
                        method = epoch => epoch.Average;
                        break;
                    case Method.Max:
                        method = epoch => epoch.Max;
                        break;
                    case Method.Min:
                        method = epoch => epoch.Min;
                        break;
                    case Method.PeakToPeak:
                        method = epoch => epoch.PeakToPeak;
                        break;
                }
                // Exactly one selector, chosen by the method name, is added to the context before
                // the statistics are filtered.
                context.Including().Add(method);
                return statistics.FilterBy(context);
            }
            // Null when the conditions neither equal the pattern text nor match the
            // method-attribute pattern.
            return null;
        }
    }    
}
