/*
 * Builds and reads type filter terms of the form "Types(a | b)". An instance gathers sets of
 * definitions and renders each set as one term, with OutsideOf prefixing every member with '!'.
 * The static side finds such terms at the start of a definition and converts their inner text into
 * an Expression with MethodDefBuilder. It then narrows statistics by indexing them with that
 * expression.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace BraneRix.ParameterLibrary.Core
{
    public class TypeBasedFilter : IFilterDef
    {
        private static class Schema
        {
            public const string Types = "Types";
        }

        public TypeBasedFilter()
        {
            FilterList = new List<string[]>();
        }

        /// <summary>
        /// Each array is one term, and its members are alternatives joined with " | " when
        /// rendered.
        /// </summary>
        public List<string[]> FilterList { get; private set; }

        public void Clear()
        {
            FilterList.Clear();
        }

        public void By(IFilterDef[] types)
        {
            By(types.Select(type => type.AsFilterDefinition()).ToArray());
        }

        public void By(string[] filterDefs)
        {
            FilterList.Add(filterDefs);
        }

        public void OutsideOf(IFilterDef[] types)
        {
            OutsideOf(types.Select(type => type.AsFilterDefinition()).ToArray());
        }

        public void OutsideOf(string[] filterDefs)
        {
            FilterList.Add(filterDefs.Select(Invert).ToArray());
        }

        private static string Invert(string def)
        {
            return String.Format("!{0}", def);
        }

        internal static Expression ToExpression(string filterDef)
        {
            return ToExpression(Schema.Types, ref filterDef);
        }

        internal static Expression ToExpression(string type, ref string filterDef)
        {
            // Leading whitespace is allowed and a trailing comma is swallowed, so consecutive
            // terms can be read in turn. " Types(a|b), Types(c)" yields the expression for "a|b"
            // and leaves "Types(c)". The inner text stops at the first ')'.
            var typeFilterPattern = String.Format("^\\s*{0}\\((?<types>[^\\)]+)\\)(\\s*,\\s*)?", type);
            var match = Regex.Match(filterDef, typeFilterPattern);
            if (match.Success)
            {
                filterDef = filterDef.Substring(match.Length);

                return MethodDefBuilder.ConvertToExpression(match.Groups["types"].Value);
            }

            return null;
        }

        internal static IStatistics ApplyDefinition(IStatistics stats, ref string definition)
        {
            var filteredStats = stats;

            // Applies every leading Types(...) term in sequence, each narrowing the previous
            // result, and leaves any unmatched remainder in definition.
            while (true)
            {
                var typeExpression = ToExpression(Schema.Types, ref definition);
                if (typeExpression == null)
                {
                    break;
                }

                filteredStats = filteredStats[typeExpression];
            }

            return filteredStats;
        }

        internal static IMarkerStatistics ApplyDefinition(IMarkerStatistics stats, ref string definition)
        {
            var filteredStats = stats;

            // Unlike the IStatistics overload, this applies at most one term.
            var typeExpression = ToExpression(Schema.Types, ref definition);
            if (typeExpression != null)
            {
                filteredStats = filteredStats[typeExpression];
            }

            return filteredStats;
        }

        public string AsFilterDefinition()
        {
            return AsFilterDefinition(FilterList);
        }

        public string[] AsFilterDefinitions()
        {
            return AsFilterDefinitions(FilterList);
        }

        public static string AsFilterDefinition(IEnumerable<string[]> filterSets)
        {
            // Each set becomes its own term before FilterParameters.ToDefinition combines them.
            return FilterParameters.ToDefinition(AsFilterDefinitions(filterSets));
        }

        public static string[] AsFilterDefinitions(IEnumerable<string[]> filterSets)
        {
            return filterSets.Select(AsFilterDefinition).ToArray();
        }

        /// <summary>
        /// {"a", "!b"} becomes "Types(a | !b)", and an empty set becomes an empty string rather
        /// than "Types()".
        /// </summary>
        private static string AsFilterDefinition(IEnumerable<string> filterDefs)
        {
            var innerDef = string.Join(" | ", filterDefs);
            if (!filterDefs.Any())
            {
                return string.Empty;
            }

            return String.Format("{0}({1})", Schema.Types, innerDef);
        }

        internal static Expression ParseFilter(ref string filterDef)
        {
            return Parse(ref filterDef, Schema.Types);
        }

        private static Expression Parse(ref string filterDef, string type)
        {
            Expression expression = null;

            // Not anchored, so the term may sit anywhere; Regex.Replace removes every matching
            // term from filterDef, although only the first is converted.
            var filterDefPattern = String.Format("(?<types>{0}\\([^\\)]+\\))", type);
            var match = Regex.Match(filterDef, filterDefPattern);
            if (match.Success)
            {
                filterDef = Regex.Replace(filterDef, filterDefPattern, "");

                var typeDef = match.Groups["types"].Value;
                expression = ToExpression(type, ref typeDef);
            }

            return expression;
        }
    }
}
