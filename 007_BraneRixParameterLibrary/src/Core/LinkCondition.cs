/*
 * Holds the parts of a link condition and writes them as "method(filters, LinkRelation:relation,
 * Seconds:a, ...)".
 */
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    internal class LinkCondition
    {
        private string _method;
        
        private string[] _filterDefs;

        private Period.LinkRelation _relation;

        private double[] _secondsParams;

        public LinkCondition(string method, string[] filterDefs, Period.LinkRelation relation, params double[] secondsParams)
        {
            _method = method;

            _filterDefs = filterDefs;
            _relation = relation;
            _secondsParams = secondsParams;
        }

        public override string ToString()
        {
            // Each seconds value becomes its own Seconds:value argument, so {1, 2.5} gives
            // "Seconds:1, Seconds:2.5" after the relation argument.
            var tempArgs = _secondsParams.Select(FilterArgument.StringFromSeconds);
            var arguments = string.Join(", ", tempArgs.ToArray());

            // The filter definitions are wrapped as the single element of an outer array for
            // TypeBasedFilter.AsFilterDefinition.
            return string.Format("{0}({1}, {2}, {3})", _method, TypeBasedFilter.AsFilterDefinition(new[] { _filterDefs }), FilterArgument.StringFrom(_relation), arguments);
        }
    }
}
