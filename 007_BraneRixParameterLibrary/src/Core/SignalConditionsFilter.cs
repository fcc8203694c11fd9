/*
 * Collects pairs of signal location and values filter, and renders each pair as
 * "SignalCondition(location, values)" with no separator between pairs. ApplyFromDefinition does
 * the reverse for a single condition. It recognises a definition that consists of one
 * SignalCondition call, narrows the marker statistics to that signal and value condition, and
 * consumes the matched text through the ref parameter. When the text does not match or cannot be
 * parsed, the statistics and the definition are returned unchanged.
 */
using BraneRix.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BraneRix.ParameterLibrary.Core
{
    public class SignalConditionsFilter : IFilterDef
    {
        public SignalConditionsFilter()
        {
            _conditions = new List<SignalCondition>();
        }

        public void Add(SignalLocation signal, ValuesFilter valuesCondition)
        {
            _conditions.Add(new SignalCondition(signal, valuesCondition));    
        }

        #region IFilterDef Members

        public string AsFilterDefinition()
        {
            // Two conditions render as "SignalCondition(a, b)SignalCondition(c, d)".
            return string.Join("", _conditions.Select(condition => condition.ToDefinition()));
        }

        #endregion

        #region Nested type: SignalCondition

        private class SignalCondition
        {
            public SignalCondition(SignalLocation location, ValuesFilter values)
            {
                Location = location;
                Values = values;
            }

            public SignalLocation Location { get; set; }

            public ValuesFilter Values { get; set; }

            /// <summary>
            /// Splits at every comma, so a comma inside either part makes the count differ from two
            /// and returns null.
            /// </summary>
            static public SignalCondition FromFilterDefinition(string definition)
            {
                var all = definition.Split(',');
                var parts = all.Select(part => part.Trim()).ToArray();

                if (parts.Length != 2)
                    return null;

                var signalPart = parts[0];
                var valuesPart = parts[1];

                var signal = SignalLocation.FromFilterDefinition(signalPart);
                var values = ValuesFilter.FromFilterDefinition(valuesPart);

                return new SignalCondition(signal, values);
            }

            public string ToDefinition()
            {
                return string.Format("{0}({1}, {2})", "SignalCondition", Location.AsFilterDefinition(), ((IFilterDef)Values).AsFilterDefinition());
            }
        }

        #endregion

        private readonly List<SignalCondition> _conditions;

        static internal IMarkerStatistics ApplyFromDefinition(IMarkerStatistics markerStats, ref string filterDefinition)
        {
            // The pattern is anchored at both ends and .+ is greedy, so the captured args run from
            // the first "SignalCondition(" to the last ")". Two concatenated conditions therefore
            // yield more than two comma parts and are rejected.
            var pattern = "^SignalCondition\\((?<args>.+)\\)$";
            Match m = Regex.Match(filterDefinition, pattern);
            if (!m.Success)
                return markerStats;

            var condition = SignalCondition.FromFilterDefinition(m.Groups["args"].Value);
            if (condition == null)
                return markerStats;

            // Because the match spans the whole string, this leaves filterDefinition empty, which
            // tells the caller that the text was consumed.
            filterDefinition = filterDefinition.Substring(m.Length);


            // Returns the statistics that the indexer selects for the condition's location and its
            // values predicate.
            return markerStats[condition.Location, condition.Values.AsFunction()];
        }
    }
}
