using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a collection of event classes
    /// </summary>
    public interface IEventClasses : IEnumerable<IEventClass>
    {
        /// <summary>
        /// Looks up a class by the name it was added under.
        /// </summary>
        IEventClass this[string name] { get; }

        /// <summary>
        /// Finds the event class of given event type.
        /// </summary>
        IEventClass Find(MarkerType eventType);

        /// <summary>
        /// Number of classes currently held.
        /// </summary>
        int Count { get; }

        void Clear();

        /// <summary>
        /// Adds a class under the given lookup name.
        /// </summary>
        void Add(string name, IEventClass eventClass);
    }
}
