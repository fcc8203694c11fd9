/*
 * Enumerable event classes, looked up by name or by MarkerType, counted, and loaded from a local
 * and a global IData source.
 */
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public interface IEventClasses : IEnumerable<IEventClass>
    {
        IEventClass this[string name] { get; }

        IEventClass Find(MarkerType eventType);

        int Count { get; }

        void Load(IData localData, IData globalData);
    }
}
