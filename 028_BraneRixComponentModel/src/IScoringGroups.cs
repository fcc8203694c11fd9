/*
 * Creates, opens and looks up scoring groups by name; ContainsMatch tests an expression string
 * rather than an exact name.
 */
namespace BraneRix.ComponentModel
{
    public interface IScoringGroups
    {
        int Count { get; }

        IScoringGroup New();

        IScoringGroup New(string name);

        IScoringGroup Open(string name);

        IScoringGroup this[string name] { get; }

        string[] Names { get; }

        bool Contains(string name);

        bool ContainsMatch(string expression);
    }
}
