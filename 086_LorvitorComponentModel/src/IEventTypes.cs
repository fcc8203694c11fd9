using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a collection of event types
    /// </summary>
    public interface IEventTypes : IEnumerable<IEventType>
    {
        /// <summary>
        /// Gives access to an event type with certain name. The name is the same as what <see cref="IEventType.Name"/> returns.
        /// </summary>
        IEventType this[string name] { get; }

        /// <summary>
        /// Gives access to an event type with certain type. The type is the same as what <see cref="IEventType.Type"/> returns.
        /// </summary>
        IEventType this[MarkerType type] { get; }

        /// <summary>
        /// Find event types by name. Returns all event types if name is null
        /// </summary>
        IEventType[] Find(string name);

        /// <summary>
        /// Count of event types known to the event manager.
        /// This number includes both the built-in and custom event types.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Loads event types from the storage
        /// </summary>
        void Load(IEventClasses eventClasses);
    }   
}
