/*
 * Names a group of event types and answers whether a marker type belongs to it.
 */
namespace BraneRix.ComponentModel
{
    public interface IEventGroup
    {
        string Name { get; }
        string Label { get; }
        string Description { get; }
        IEventType[] Types { get; }

        bool Contains(MarkerType markerType);

        bool HasScoringEvents { get; }
    }
}
