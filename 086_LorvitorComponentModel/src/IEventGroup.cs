namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a group of event types
    /// </summary>
    public interface IEventGroup
    {
        /// <summary>
        /// Name is the lookup key; Label and Description are for display.
        /// </summary>
        string Name { get; }
        string Label { get; }
        string Description { get; }
        IEventType[] Types { get; }
        /// <summary>
        /// Whether the group includes the marker type.
        /// </summary>
        bool Contains(MarkerType markerType);
        bool HasScoringEvents { get; }
    }
}
