/*
 * Describes one event type by name, marker type, display template and class, with scoring and
 * period flags; only the single-click location groups can be set.
 */
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents an event type
    /// </summary>
    public interface IEventType
    {
        string Name { get; }
        MarkerType Type { get; }
        IEventTemplate Properties { get; }
        string LocationGroup { get; }
        string[] SingleClickLocationGroups { get; set; }
        IEventClass Class { get; }
        bool IsScoring { get; }
        bool IsPeriod { get; }
        bool IsPeriodEvent { get; }
        bool NeverDrawDisabled { get; }
    }
}
