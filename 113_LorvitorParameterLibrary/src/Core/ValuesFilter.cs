using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Signal values filter
    /// </summary>
    public class ValuesFilter : IFilterDef
    {
        private string comparison;
        private string values;

        /// <summary>
        /// Built once from the same format string that AsFilterDefinition writes with, so parsed
        /// and written definitions share one shape.
        /// </summary>
        private static readonly string comparisonRegex = string.Format(Patterns.MarkerValuesComparison, Tokens.Value);

        /// <summary>
        /// Private: instances come only from the factory methods and FromFilterDefinition.
        /// </summary>
        private ValuesFilter(string comparison, string values)
        {
            this.SetOperator(comparison);
            this.SetOperand(values);
        }

        internal string GetOperator()
        {
            return comparison;
        }

        private void SetOperator(string value)
        {
            comparison = value;
        }

        internal string GetOperand()
        {
            return values;
        }

        private void SetOperand(string value)
        {
            values = value;
        }

        /// <summary>
        /// Returns filter rule as value greater than <paramref name="value"/>
        /// </summary>
        public static ValuesFilter GreaterThan(double value)
        {
            // Written in the invariant culture, so 1.5 is stored as "1.5" whatever the user's culture.
            return new ValuesFilter(Comparison.GreaterThan, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns filter rule as value greater or equal to <paramref name="value"/>
        /// </summary>
        public static ValuesFilter GreaterOrEqual(double value)
        {
            return new ValuesFilter(Comparison.GreaterOrEqual, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns filter rule as value less than <paramref name="value"/>
        /// </summary>
        public static ValuesFilter LessThan(double value)
        {
            return new ValuesFilter(Comparison.LessThan, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns filter rule as value less or equal to <paramref name="value"/>
        /// </summary>
        public static ValuesFilter LessOrEqual(double value)
        {
            return new ValuesFilter(Comparison.LessOrEqual, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns filter rule as value higher than <paramref name="lower"/> and less than <paramref name="higher"/>
        /// </summary>
        public static ValuesFilter GreaterThanToLessThan(double lower, double higher)
        {
            // Both bounds are stored as one operand, lower first; (1, 5) becomes "1",
            // FilterSeparator, "5".
            return new ValuesFilter(Comparison.GreaterThanToLessThan, ConcateValuesIntoString(lower, higher));
        }

        /// <summary>
        /// Returns filter rule as value higher than <paramref name="lower"/> and less or equal than <paramref name="higher"/>
        /// </summary>
        public static ValuesFilter GreaterThanToLessOrEqual(double lower, double higher)
        {
            return new ValuesFilter(Comparison.GreaterThanToLessOrEqual, ConcateValuesIntoString(lower, higher));
        }

        /// <summary>
        /// Returns filter rule as value higher or equal than <paramref name="lower"/> and less than <paramref name="higher"/>
        /// </summary>
        public static ValuesFilter GreaterOrEqualToLessThan(double lower, double higher)
        {
            return new ValuesFilter(Comparison.GreaterOrEqualToLessThan, ConcateValuesIntoString(lower, higher));
        }

        /// <summary>
        /// Returns filter rule as value higher or equal than <paramref name="lower"/> and less or equal than<paramref name="higher"/>
        /// </summary>
        public static ValuesFilter GreaterOrEqualToLessOrEqual(double lower, double higher)
        {
            return new ValuesFilter(Comparison.GreaterOrEqualToLessOrEqual, ConcateValuesIntoString(lower, higher));
        }

        private static string ConcateValuesIntoString(params double[] values)
        {
            return String.Join(Constants.FilterSeparator, values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        public Func<double, bool> AsFunction()
        {
            // The predicate is rebuilt from the stored operator and operand text on every call.
            return Comparison.CreateCondition(this.GetOperator(), this.GetOperand());
        }

        internal static Func<double, bool> ParseConditions(ref string definition)
        {
            List<Func<double, bool>> conditions = new List<Func<double, bool>>();

            // Splits on ',' whatever FilterSeparator is; pieces are trimmed before matching.
            IEnumerable<string> subconditions = definition.Split(',').Select(sub => sub.Trim());

            List<string> invalidValues = new List<string>();

            // A piece is used only if it ends in the Value token as a whole word.
            const string pattern = @"\b(" + Tokens.Value + @")$";
            foreach (string subcondition in subconditions)
            {
                Match singleValue = Regex.Match(subcondition, pattern);

                if (!singleValue.Success)
                {
                    invalidValues.Add(subcondition);
                    continue;
                }

                string first = subcondition;
                conditions.Add(ParseFirstCondition(ref first));
            }

            // When nothing matched, null is returned and definition is left unchanged.
            if (conditions.Count == 0)
                return null;

            // On success definition keeps only the pieces that did not match, rejoined with
            // FilterSeparator.
            definition = String.Join(Constants.FilterSeparator, invalidValues);

            // True only when every parsed condition holds for the value.
            return (value) => conditions.All(c => c(value));
        }

        /// <summary>
        /// On a match, cuts the matched length off the front of definition and returns its
        /// predicate; otherwise returns null and leaves definition as is.
        /// </summary>
        internal static Func<double, bool> ParseFirstCondition(ref string definition)
        {
            Func<double, bool> condition = null;
            Match match = Regex.Match(definition, comparisonRegex);

            if (match.Success)
            {
                string comparison = match.Groups[Names.ValueComparison].Value;
                string values = match.Groups[Names.Value].Value;
                definition = definition.Substring(match.Length);
                condition = Comparison.CreateCondition(comparison, values);
            }
            return condition;
        }

        /// <summary>
        /// Parses definition to create new instance of <see cref="ValuesFilter"/>
        /// </summary>
        public static ValuesFilter FromFilterDefinition(string definition)
        {
            Match comaprisonMatch = Regex.Match(definition, comparisonRegex);

            if (!comaprisonMatch.Success)
                return null;

            return new ValuesFilter(comaprisonMatch.Groups[Names.ValueComparison].Value, comaprisonMatch.Groups[Names.Value].Value);
        }

		#region IFilterDef

		string IFilterDef.AsFilterDefinition()
		{
            // Writes the Value token, operator and operand into the same pattern comparisonRegex
            // is built from.
            return string.Format(Patterns.MarkerValuesComparison, Tokens.Value, GetOperator(), GetOperand());
		}

        #endregion
    }
}
