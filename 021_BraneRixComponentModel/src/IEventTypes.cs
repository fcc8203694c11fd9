/*
 * Enumerable event-type collection indexed by name or marker type, filtered by event class, and
 * loaded together with the event classes.
 */
#region Namespaces

using System.Collections.Generic;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IEventTypes : IEnumerable<IEventType>
    {
        IEventType this[string name] { get; }
        IEventType this[MarkerType type] { get; }
        IEventType[] Find(IEventClass eventClass);
        int Count { get; }

        void Load(IData localData, IData globalData, IEventClasses eventClasses);
    }
}
