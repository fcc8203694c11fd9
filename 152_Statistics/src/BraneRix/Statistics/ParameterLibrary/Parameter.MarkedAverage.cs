// Written from its callers: the rest of Parameter, the handler BuildHandler gives a definition
// "<method>.<signal type>": the average of that signal over the parts the recipe's filters mark (its marker and
// signal filters, GetExpression), or over the whole signal when the recipe has no filter.
using BraneRix.ComponentModel;

namespace BraneRix.Statistics.ParameterLibrary
{
    public partial class Parameter
    {
        private readonly Recipe recipe;

        private object BuildMarkedAverageValue(IStatistics stats)
        {
            var definitions = recipe.Definition.Split('.');
            ISignalStatistics signal = stats.Signal(SignalType.Parse(string.Join(".", definitions, 1, definitions.Length - 1)));
            if (signal == null)
            {
                return null;
            }
            Expression marked = GetExpression(recipe.Entries);
            return (marked == null ? signal : signal[marked]).Average;
        }
    }
}
