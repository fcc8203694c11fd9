namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a class of event types
    /// </summary>
    public interface IEventClass
    {
        /// <summary>
        /// Name is the lookup key; Label is shown to the user.
        /// </summary>
        string Name { get; }
        string Label { get; }
        /// <summary>
        /// Whether the class holds scoring events or period events.
        /// </summary>
        bool IsScoring { get; }
        bool IsPeriod { get; }
    }
}
