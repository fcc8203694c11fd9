/*
 * An event class with a name and label and flags for scoring and period.
 */
namespace BraneRix.ComponentModel
{
    public interface IEventClass
    {
        string Name { get; }

        string Label { get; }

        bool IsScoring { get; }

        bool IsPeriod { get; }
    }
}
