/*
 * Pairs a value filter with an epoch attribute and renders the pair as definition text through
 * IFilterDef. The static FilterBy works the other way: it reads a condition string and turns it
 * into predicates over epochs. For each condition it finds, it picks the epoch value named by the
 * attribute and passes that selector, with the condition's method and value texts, to
 * Comparison.CreateEpochCondition. The predicates are returned in the order their conditions
 * appear in the string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;

namespace Lorvitor.ParameterLibrary.Core
{
    public class EpochBasedFilter : IFilterDef
    {
        private ValuesFilter _filter;
        private EpochAttribute _attribute;

        public EpochBasedFilter(ValuesFilter filter, EpochAttribute attribute)
        {
            Filter = filter;
            Attribute = attribute;
        }

        internal ValuesFilter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        internal EpochAttribute Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        /// <summary>
        /// Scans repeatedly: each match adds one predicate, and scanning resumes after that match
        /// until no match is left. For example, two consecutive conditions give an array of two
        /// predicates, and a string with no match gives an empty array.
        /// </summary>
        internal static Func<IEpoch, bool>[] FilterBy(string conditions)
        {
            var filters = new List<Func<IEpoch, bool>>();
            while (true)
            {           
                Match match = Regex.Match(conditions, string.Format(CommonStrings.EpochBasedFilterPattern, CommonStrings.DotCharactersRegexPattern));
                if (!match.Success)
                {
                    break;
                }
                // An attribute name that is not an EpochAttribute member makes Enum.Parse throw,
                // which ends the whole parse.
                var epochAttribute = (EpochAttribute)Enum.Parse(typeof(EpochAttribute), match.Groups[CommonStrings.EpochAttributeGroupName].Value);
                string epochMethodAttributeFilter = match.Groups[CommonStrings.EpochMethodAttributeGroupName].Value;                
                string epochValueFilter = match.Groups[CommonStrings.EpochValueFilterGroupName].Value;
                filters.Add(Comparison.CreateEpochCondition(MapEpochAttribute(epochAttribute), epochMethodAttributeFilter, epochValueFilter));
                // Regex.Match finds the first match anywhere in the string, so text before a match
                // is skipped and only the rest after it is scanned again.
                conditions = conditions.Substring(match.Index + match.Length);
            }
            return filters.ToArray();
        }

        /// <summary>
        /// Returns null for any attribute outside the four listed, and that null is passed on to
        /// CreateEpochCondition.
        /// </summary>
        private static Func<IEpoch, double> MapEpochAttribute(EpochAttribute attribute)
        {
            switch (attribute)
            {
                case EpochAttribute.Min:
                    return epoch => epoch.Min;
                case EpochAttribute.Max:
                    return epoch => epoch.Max;
                case EpochAttribute.Average:
                    return epoch => epoch.Average;
                case EpochAttribute.PeakToPeak:
                    return epoch => epoch.PeakToPeak;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so this text is reachable only through an IFilterDef
        /// reference; it combines the attribute name with the value filter's method and value
        /// parts.
        /// </summary>
        string IFilterDef.AsFilterDefinition()
        {
            return string.Format(CommonStrings.EpochBasedFilter, CommonStrings.DotCharactersRegexPattern, Attribute.ToString(), _filter.MethodPart, _filter.ValuePart);
        }        
    }
}
