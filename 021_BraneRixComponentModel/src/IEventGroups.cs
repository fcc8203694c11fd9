/*
 * Enumerable collection of event groups, indexed by name, searchable by marker type, and loaded
 * along with the event types.
 */
#region Namespaces

using System.Collections.Generic;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IEventGroups : IEnumerable<IEventGroup>
    {
        IEventGroup this[string name] { get; }
        IEventGroup[] Find(MarkerType eventType);
        int Count { get; }
        void Load(IData localData, IData globalData, IEventTypes eventTypes);
    }
}
