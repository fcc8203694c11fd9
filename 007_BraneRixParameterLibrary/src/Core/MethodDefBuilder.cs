/*
 * Parses textual type expressions into Expression objects and provides factories for
 * ReferenceMethod instances. ConvertToExpression splits the text at | and & operators and folds
 * the operands from left to right into one Expression, using ExpressionFrom to parse each
 * optionally negated name:value operand. The nested Epoch, Period and Signal classes each build a
 * ReferenceMethod of the matching MethodType. The Epoch factories wrap a name derived from an
 * EpochBased method, while the Period and Signal factories use a fixed method name.
 */
using BraneRix.ComponentModel;
using System;
using System.Text.RegularExpressions;

namespace BraneRix.ParameterLibrary.Core
{
    public static class MethodDefBuilder
    {
        static internal Expression ConvertToExpression(string value)
        {
            // An empty string produces Expression.All.
            Expression e = Expression.All;

            if (value.Length > 0)
            {
                // Surrounds each operator with '%' so that Split yields operands and operators in
                // turn; "A:x|B:y&!C:z" becomes ["A:x", "|", "B:y", "&", "!C:z"].
                value = Regex.Replace(value, @"\|", "%|%");
                value = Regex.Replace(value, @"\&", "%&%");
                string[] parts = value.Split('%');

                if (parts.Length > 0)
                {
                    e = ExpressionFrom(parts[0]);

                    // Operators sit at odd indexes and operands at even ones. They are combined
                    // strictly left to right with no precedence, so the example above gives (A:x |
                    // B:y) & !C:z.
                    for (int i = 2; i < parts.Length; i += 2)
                    {
                        // Any separator part other than | or & throws.
                        if (parts[i - 1] == "|")
                            e |= ExpressionFrom(parts[i]);
                        else if (parts[i - 1] == "&")
                            e &= ExpressionFrom(parts[i]);
                        else
                            throw new Exception("Invalid Expression");
                    }
                }
            }

            return e;
        }

        /// <summary>
        /// Parses one operand of the form [!]name:value after trimming surrounding whitespace.
        /// </summary>
        private static Expression ExpressionFrom(string value)
        {
            value = value.Trim();
            // Both name and value use a greedy .+, so the name extends to the last colon:
            // "MarkerType:a:b" gives name "MarkerType:a" and value "b".
            Match m = Regex.Match(value, @"(?<not>\!)?(?<type_name>.+)\:(?<type_value>.+)");
            bool isNot = m.Groups["not"].Success;

            var typeName = m.Groups["type_name"].Value;
            var typeValue = m.Groups["type_value"].Value;

            Expression retVal;

            // Only the exact name MarkerType is parsed as a marker type; for any other name, only
            // the value is used to build a TypeName and the name itself is discarded.
            if (typeName == "MarkerType")
            {
                retVal = MarkerType.Parse(typeValue);
            }
            else
            {
                retVal = new TypeName(typeValue);
            }

            // A leading '!' negates the finished expression through the ! operator.
            if (!isNot)
                return retVal;

            return !retVal;
        }

        #region Nested type: Epoch

        /// <summary>
        /// Each factory wraps the EpochBased aggregate of the given method in a ReferenceMethod of
        /// type Epoch.
        /// </summary>
        public static class Epoch
        {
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

        #endregion

        #region Nested type: Period

        /// <summary>
        /// These factories take no arguments; values such as a centile can be attached later
        /// through SetArguments on the returned object.
        /// </summary>
        public static class Period
        {
            public static ReferenceMethod To()
            {
                return new ReferenceMethod("To", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod From()
            {
                return new ReferenceMethod("From", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod FromDuration()
            {
                return new ReferenceMethod("FromDuration", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod TotalDuration()
            {
                return new ReferenceMethod("TotalDuration", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod ShortestDuration()
            {
                return new ReferenceMethod("ShortestDuration", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod LongestDuration()
            {
                return new ReferenceMethod("LongestDuration", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod AverageDuration()
            {
                return new ReferenceMethod("AverageDuration", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod Count()
            {
                return new ReferenceMethod("Count", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod CountPerHour()
            {
                return new ReferenceMethod("CountPerHour", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod CountPercentage()
            {
                return new ReferenceMethod("CountPercentage", ReferenceMethod.MethodType.Period);
            }

            public static ReferenceMethod DurationPercentage()
            {
                return new ReferenceMethod("DurationPercentage", ReferenceMethod.MethodType.Period);
            }
        }

        #endregion

        #region Nested type: Signal

        public static class Signal
        {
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
                return new ReferenceMethod("StandardDeviation", ReferenceMethod.MethodType.Signal);
            }

            /// <summary>
            /// The names include a dot, and any argument list is appended after "Value".
            /// </summary>
            public static ReferenceMethod MinValue()
            {
                return new ReferenceMethod("Min.Value", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod MaxValue()
            {
                return new ReferenceMethod("Max.Value", ReferenceMethod.MethodType.Signal);
            }

            public static ReferenceMethod PeakToPeak()
            {
                return new ReferenceMethod("PeakToPeak", ReferenceMethod.MethodType.Signal);
            }
        }

        #endregion
    }
}
