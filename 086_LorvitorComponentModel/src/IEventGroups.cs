using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a collection of event groups
    /// </summary>
    public interface IEventGroups : IEnumerable<IEventGroup>
    {
        /// <summary>
        /// Looks up a group by the name it was added under.
        /// </summary>
        IEventGroup this[string name] { get; }

        /// <summary>
        /// Finds the event groups that contain given event type.
        /// </summary>
        IEventGroup[] Find(MarkerType eventType);

        /// <summary>
        /// Number of groups currently held.
        /// </summary>
        int Count { get; }

        void Clear();

        /// <summary>
        /// Adds a group under the given lookup name.
        /// </summary>
        void Add(string name, IEventGroup group);
    }
}
