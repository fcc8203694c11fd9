/*
 * Joins filter definitions into comma-separated text, and parses a bracketed filter block back
 * into a type expression and a value condition.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    internal class FilterParameters
    {
        public static string ToDefinition(params IFilterDef[] filters)
        {
            return ToDefinition(filters.Where(filter => filter != null).Select(filter => filter.AsFilterDefinition()));
        }

        public static string ToDefinition(System.Collections.Generic.IEnumerable<string> definitions)
        {
            // Empty and null definitions are dropped before joining, so no empty entries or
            // doubled separators appear.
            return string.Join(", ", definitions.Where(definition => !string.IsNullOrEmpty(definition)).ToArray());
        }

        public Expression FilterExpression { get; private set; }
        public Func<double, bool> Condition { get; private set; }

        public static FilterParameters ParseFrom(ref string definition)
        {
            FilterParameters result = null;

            // Only the first bracketed block is used. On success the definition is cut to the text
            // after the block and an optional dot, so "X[a].Mean" leaves "Mean". With no block,
            // the definition stays unchanged and null is returned.
            var matches = Regex.Match(definition, "\\[(?<content>[^\\]]+)\\]\\.?");
            if (matches.Success)
            {
                var content = matches.Groups["content"].Value;
                result = new FilterParameters { FilterExpression = TypeBasedFilter.ParseFilter(ref content), Condition = ValuesFilter.Parse(ref content) };
                definition = definition.Substring(matches.Index + matches.Length);
            }

            return result;
        }
    }
}
