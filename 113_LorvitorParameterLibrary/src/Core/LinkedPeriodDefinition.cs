/*
 * Stores a linked period's name, types, link relation and values as given at construction.
 * ToString renders them into the linked-period template, formatting each value and the relation
 * through DefinitionFormatter.
 */
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    internal sealed class LinkedPeriodDefinition
    {
        private string _name;
        private string[] _types;
        private Period.LinkRelation _relation;
        private double[] _values;

        public LinkedPeriodDefinition(string name, string[] types, Period.LinkRelation relation, params double[] values)
        {
            _name = name;
            _types = types;
            _relation = relation;
            _values = values;
        }

        public override string ToString()
        {
            // Each value is formatted separately and joined with ValueSeparator; an empty value
            // list gives an empty string.
            string values = string.Join(CommonStrings.ValueSeparator, _values.Select(value => DefinitionFormatter.Format(value)).ToArray());
            // The types are wrapped as the single entry of an array of arrays, the form
            // TypeBasedFilter.AsFilterDefinition takes.
            return string.Format(CommonStrings.LinkedPeriodDefinition, _name, TypeBasedFilter.AsFilterDefinition(new[] { _types }), DefinitionFormatter.Format(_relation), values);
        }
    }
}
