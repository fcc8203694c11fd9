/*
 * Compile turns a method signature string into a combined Expression, and the nested Epoch, Period
 * and Signal classes build ReferenceMethod objects from fixed method text. Compile normalises the
 * spacing around the "%or%" and "%and%" joiners, splits the string on '%', hands each element to
 * Parse, and folds the results left to right. Parse first tries the two FromFilterDef readers.
 * When both return null, it falls back to a "$," or "$;" pattern. The builder methods share no
 * state: each call returns a new ReferenceMethod tagged with the method type of its class.
 */
using System;
using Lorvitor.ComponentModel;
using System.Text.RegularExpressions;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Helper class to build method definition objects.
    /// </summary>
    public static class MethodDefBuilder
    {
        /// <summary>
        /// An empty definition yields Expression.All; otherwise elements are combined strictly left
        /// to right with no precedence, so "A % or % B %and% C" splits into ["A ", "or", " B ",
        /// "and", " C"] and becomes (A | B) &amp; C.
        /// </summary>
        internal static Expression Compile(string definition)
        {
            Expression result = Expression.All;
            if(definition.Length > 0)
            {
                // Rewrites "% or %" as "%or%" and "% and %" as "%and%" before splitting on '%'.
                definition = Regex.Replace(definition, @"%\s*or\s*%", "%or%");
                definition = Regex.Replace(definition, @"%\s*and\s*%", "%and%");

                // Elements sit at even indexes and joiners at odd indexes, so the split must run
                // only after the joiners have been normalised to exactly "or" and "and".
                string[] parts = definition.Split('%');
                if (parts.Length > 0)
                {
                    result = Parse(parts[0]);
                    // The loop steps two at a time, reading the joiner at i - 1 and the element at
                    // i; a trailing joiner with no element after it, as in "A %or", gives a
                    // two-item array and is not reached by the loop.
                    for(int i = 2; i < parts.Length; i += 2)
                    {
                        if (parts[i - 1] == "or")
                        {
                            result |= Parse(parts[i]);
                        }
                        else if (parts[i - 1] == "and")
                        {
                            result &= Parse(parts[i]);
                        }
                        else
                        {
                            // Any odd-index text other than "or" or "and" is rejected, e.g. "A
                            // %xor% B".
                            throw new Exception("invalid conjunction of elements in method signature");
                        }
                    }
                }
            }
            return result;
        }

        private static Expression Parse(string item)
        {
            item = item.Trim();
            // The first non-null result of the two FromFilterDef readers wins, and the regular
            // expression below is consulted only when both return null.
            Expression filterDef = (Expression)MarkerType.FromFilterDef(item) ?? TypeName.FromFilterDef(item); if (filterDef != null) return filterDef;
            // The pattern accepts an optional leading ":" followed by "$", then ',' or ';' as the
            // kind marker, then a name that contains neither character, optionally followed by
            // ",digits" or ";digits".
            Match parts = Regex.Match(item, @"^(:\s*)?\$(?<type>[,;])\s*(?<name>[^,;]+)\s*((,\s*(?<argc>\d+))|(;\s*(?<argm>\d+)))?$");
            bool negative = parts.Groups["neg"].Success;
            string separator = parts.Groups["type"].Value;
            string name = parts.Groups["name"].Value;
            Expression result;
            // With ",", as in "$,X", the name goes to MarkerType.Parse; any other separator,
            // including the empty one left by a failed match, builds a TypeName from the name.
            if (separator == ",")
            {
                result = MarkerType.Parse(name);
            }
            else
            {
                result = new TypeName(name);
            }
            if (!negative)
            {
                return result;
            }
            return !result;
        }

        /// <summary>
        /// Helper class to build epoch based method definitions
        /// </summary>
        public static class Epoch
        {
            /// <summary>
            /// Each epoch builder wraps the text produced by the matching EpochBased helper for the
            /// given method and tags it with MethodType.Epoch.
            /// </summary>
            public static ReferenceMethod Average(EpochBased.Method method)
            {
                return new ReferenceMethod(EpochBased.AverageOf(method), ReferenceMethod.MethodType.Epoch);
            }

            public static ReferenceMethod Max(EpochBased.Method method)
            {
                return new ReferenceMethod(EpochBased.MaximumOf(method), ReferenceMethod.MethodType.Epoch);
            }

            public static ReferenceMethod Min(EpochBased.Method method)
            {
                return new ReferenceMethod(EpochBased.MinimumOf(method), ReferenceMethod.MethodType.Epoch);
            }
        }

        /// <summary>
        /// Helper class to build period based method definitions.
        /// </summary>
        public static class Period
        {
            /// <summary>
            /// Period builders pass fixed call text tagged with MethodType.Period, so the returned
            /// object carries that text as its method name.
            /// </summary>
            public static ReferenceMethod To()
            {
                return new ReferenceMethod("ToIsoString()", ReferenceMethod.MethodType.Period);
            }
            
            public static ReferenceMethod From()
            {
                return new ReferenceMethod("StartAsIsoString()", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod FromDuration()
            {
                return new ReferenceMethod("StartForDuration()", ReferenceMethod.MethodType.Period);
                    
            }
            
            public static ReferenceMethod TotalDuration()
            {
                // The duration builders chain ToMinuteDouble() onto the duration call, so their
                // text ends in that conversion rather than in the raw duration.
                return new ReferenceMethod("TotalDuration().ToMinuteDouble()", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod ShortestDuration()
            {
                return new ReferenceMethod("ShortestDuration().ToMinuteDouble()", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod LongestDuration()
            {
                return new ReferenceMethod("LongestDuration().ToMinuteDouble()", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod AverageDuration()
            {
                return new ReferenceMethod("AverageDuration().ToMinuteDouble()", ReferenceMethod.MethodType.Period);
            }
            
            public static ReferenceMethod Count()
            {
                return new ReferenceMethod("CountEpochs()", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod CountPerHour()
            {
                return new ReferenceMethod("CountEpochsPerHour()", ReferenceMethod.MethodType.Period);
            }
            
            public static ReferenceMethod CountPercentage()
            {
                return new ReferenceMethod("CountEpochsPercentage()", ReferenceMethod.MethodType.Period);
            }
            
            public static ReferenceMethod DurationPercentage()
            {
                return new ReferenceMethod("DurationPercentage()", ReferenceMethod.MethodType.Period);
            }
        }

        /// <summary>
        /// Helper class to build signal based method definitions
        /// </summary>
        public static class Signal
        {
            /// <summary>
            /// Signal builders pass either a bare statistic name such as "Average" or an expression
            /// text over x.Value, tagged with MethodType.Signal.
            /// </summary>
            public static ReferenceMethod Average()
            {
                return new ReferenceMethod("Average", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod Median()
            {
                return new ReferenceMethod("Median", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod Centile()
            {
                return new ReferenceMethod("Centile", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod StandardDeviation()
            {
                return new ReferenceMethod("StdDev", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod MinValue()
            {
                return new ReferenceMethod("MinOf(x => x.Value)", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod MaxValue()
            {
                return new ReferenceMethod("MaxOf(x => x.Value)", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod PeakToPeak()
            {
                // The peak-to-peak text is the MaxOf expression minus the MinOf expression over
                // x.Value, written as one string.
                return new ReferenceMethod("MaxOf(x => x.Value) - MinOf(x => x.Value)", ReferenceMethod.MethodType.Signal);
            }
        }
    }
}
