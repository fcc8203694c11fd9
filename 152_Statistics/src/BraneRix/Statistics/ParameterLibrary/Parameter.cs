/*
 * Turns a Recipe into a value source: the constructor picks a handler delegate once from the
 * recipe's definition, and GetValue runs it against an IStatistics, while GetExpression converts
 * filter entries into one combined Expression.
 */
using System;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.Statistics.ParameterLibrary
{
    public partial class Parameter
    {
        private ParameterHandler handler;
        private static ParameterHandler NullHandler;
        public Parameter(Recipe recipe)
        {
            this.recipe = recipe;
            this.handler = this.BuildHandler(recipe);
        }
        public object GetValue(IStatistics stats)
        {
            if (handler != null)
            {
                return handler(stats);
            }
            return null;
        }
        private ParameterHandler BuildHandler(Recipe recipe)
        {
            // Definition must be non-null; for example a definition with no dot yields one part
            // and falls through to the null handler.
            var definitions = recipe.Definition.Split('.');
            if (definitions.Length > 1 && Regex.IsMatch(definitions[0], k.ce(-408936529)))
            {
                return new ParameterHandler(BuildMarkedAverageValue);
            }
            // The NullValue delegate is created once and shared by every Parameter whose
            // definition does not match.
            return NullHandler ?? (NullHandler = new ParameterHandler(NullValue));
        }
        private Expression GetExpression(FilterEntry[] filter)
        {
            // An empty filter means no expression at all, signalled by null.
            if (filter.Length == 0)
            {
                return null;
            }
            Expression res = Expression.All;
            Expression sigex = Expression.All;
            foreach (var entry in filter)
            {
                if (entry.Type == FilterType.ByMarker)
                {
                    res |= MarkerType.Parse(entry.Input);
                }
                else if (entry.Type == FilterType.BySignal)
                {
                    sigex |= SignalType.Parse(entry.Input);
                }
                else
                {
                    throw new Exception(k.ce(-408936552));
                }
            }
            // Marker entries are joined with | among themselves, signal entries likewise, and the
            // two groups are then joined with &.
            return res & sigex;
        }
        private static object NullValue(IStatistics stats)
        {
            return null;
        }
        private delegate object ParameterHandler(IStatistics stats);
    }
}
