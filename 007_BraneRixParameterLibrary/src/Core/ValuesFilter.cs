/*
 * Represents a numeric comparison as a method name plus argument text. It is rendered as
 * "ByValues(Method(args))" and turned into a double predicate by Comparison.CreateCondition.
 * Factory methods format their bounds with the invariant culture, and the static parsers read the
 * same text form back into conditions or instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    public class ValuesFilter : IFilterDef
    {
        private static class Schema
        {
            public const string ByValues = "ByValues";
        }

        /// <summary>
        /// MethodPart names the comparison and ValuePart holds its arguments as text, for example
        /// "GreaterThanToLessThan" and "1.5, 3".
        /// </summary>
        internal string MethodPart { get; private set; }
        internal string ValuePart { get; private set; }

        private ValuesFilter(string methodPart, string valuePart)
        {
            MethodPart = methodPart;
            ValuePart = valuePart;
        }

        public static ValuesFilter GreaterThan(double value)
        {
            // The value is formatted with the invariant culture, so the decimal separator is always a point.
            return new ValuesFilter("GreaterThan", value.ToString(CultureInfo.InvariantCulture));
        }

        public static ValuesFilter GreaterOrEqual(double value)
        {
            return new ValuesFilter("GreaterOrEqual", value.ToString(CultureInfo.InvariantCulture));
        }

        public static ValuesFilter LessThan(double value)
        {
            return new ValuesFilter("LessThan", value.ToString(CultureInfo.InvariantCulture));
        }

        public static ValuesFilter LessOrEqual(double value)
        {
            return new ValuesFilter("LessOrEqual", value.ToString(CultureInfo.InvariantCulture));
        }

        public static ValuesFilter GreaterThanToLessThan(double lower, double higher)
        {
            return new ValuesFilter("GreaterThanToLessThan", ValuesToArgs(lower, higher));
        }

        public static ValuesFilter GreaterThanToLessOrEqual(double lower, double higher)
        {
            return new ValuesFilter("GreaterThanToLessOrEqual", ValuesToArgs(lower, higher));
        }

        public static ValuesFilter GreaterOrEqualToLessThan(double lower, double higher)
        {
            return new ValuesFilter("GreaterOrEqualToLessThan", ValuesToArgs(lower, higher));
        }

        public static ValuesFilter GreaterOrEqualToLessOrEqual(double lower, double higher)
        {
            return new ValuesFilter("GreaterOrEqualToLessOrEqual", ValuesToArgs(lower, higher));
        }

        /// <summary>
        /// Joins the invariant-formatted values with ", ", so (1.5, 3) gives "1.5, 3".
        /// </summary>
        private static string ValuesToArgs(params double[] values)
        {
            return String.Join(", ", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        public Func<double,bool> AsFunction()
        {
            return Comparison.CreateCondition(MethodPart, ValuePart);
        }

        /// <summary>
        /// Anchored, with optional leading whitespace; "ByValues(GreaterThan(5))" yields method
        /// "GreaterThan" and arguments "5", and the arguments cannot contain '('.
        /// </summary>
        static readonly string ValuesPattern = String.Format("^\\s*{0}\\((?<method>\\w+)\\((?<arguments>[^\\(]+)\\)\\)", Schema.ByValues);

        /// <summary>
        /// On a match, the matched text is removed from definition and a condition is built;
        /// otherwise null is returned and definition is left as it was.
        /// </summary>
        internal static Func<double, bool> ConditionFromDefinition(ref string definition)
        {
            Func<double,bool> condition = null;

            var valuesFilterMatch = Regex.Match(definition, ValuesPattern);
            if (valuesFilterMatch.Success)
            {
                var methodPart = valuesFilterMatch.Groups["method"].Value;
                var valuePart = valuesFilterMatch.Groups["arguments"].Value;

                definition = definition.Substring(valuesFilterMatch.Length);

                condition = Comparison.CreateCondition(methodPart, valuePart);
            }

            return condition;
        }

        internal static Func<double, bool> Parse(ref string filterDef)
        {
            var conditions = new List<Func<double, bool>>();

            var filterDefinitions = filterDef.Split(',').Select(p => p.Trim());
            var unparsedFilters = new List<string>();
            // The argument text may hold only an optional leading minus, digits, commas and
            // whitespace; any other item goes to the unparsed list.
            var filterDefPattern = String.Format("(?<def>{0}\\(\\w+\\(-?(\\d|,|\\s)+\\)\\))", Schema.ByValues);
            foreach (var definition in filterDefinitions)
            {
                var match = Regex.Match(definition, filterDefPattern);
                if (!match.Success)
                {
                    unparsedFilters.Add(definition);
                    continue;
                }

                var def = match.Groups["def"].Value;
                conditions.Add(ConditionFromDefinition(ref def));
            }

            // When no condition is found, filterDef is not rewritten.
            if (conditions.Count == 0)
            {
                return null;
            }

            // filterDef keeps only the unmatched items, and the combined predicate is true only
            // when every condition holds. "ByValues(GreaterThan(5)), Types(a)" leaves "Types(a)"
            // and applies the GreaterThan(5) condition alone.
            filterDef = String.Join(", ", unparsedFilters);
            return x => conditions.All(condition => condition(x));
        }

        /// <summary>
        /// Returns null when the text does not start with a ByValues(...) term; text produced by
        /// AsFilterDefinition is read back into the same method and value parts.
        /// </summary>
        public static ValuesFilter FromFilterDefinition(string definition)
        {
            var match = Regex.Match(definition, ValuesPattern);
            if (!match.Success)
            {
                return null;
            }

            return new ValuesFilter(match.Groups["method"].Value, match.Groups["arguments"].Value);
        }

        /// <summary>
        /// This explicit implementation is reachable only through an IFilterDef reference.
        /// </summary>
        string IFilterDef.AsFilterDefinition()
        {
            return String.Format("{0}({1}({2}))", Schema.ByValues, MethodPart, ValuePart);
        }
    }
}
