/*
 * Stores event groups by string key. Unlike the class collection, Find returns every group whose
 * name matches a marker type, which may be an empty array, and it has no fallback. Enumeration
 * walks the live dictionary values unsorted, so changing the collection during a loop throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

internal sealed class EventGroupCollection : IEventGroups, IEnumerable<IEventGroup>, IEnumerable
{
	private readonly Dictionary<string, IEventGroup> eventGroups = new Dictionary<string, IEventGroup>();

	public IEventGroup this[string key]
	{
		get
		{
			// The key is lowercased before the lookup, so a group added under a mixed-case key is
			// not reachable here. A missing key gives null.
			eventGroups.TryGetValue(key.ToLower(), out IEventGroup eventGroup);
			return eventGroup;
		}
	}

	public int Count
	{
		get
		{
			return eventGroups.Count;
		}
	}

	public IEventGroup[] Find(MarkerType markerType)
	{
		return eventGroups.Values.Where((IEventGroup eventGroup) => Equals(new TypeName(eventGroup.Name), markerType.Name)).ToArray();
	}

	public IEnumerator<IEventGroup> GetEnumerator()
	{
		return eventGroups.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return eventGroups.Values.GetEnumerator();
	}

	public void Clear()
	{
		eventGroups.Clear();
	}

	public void Add(string key, IEventGroup eventGroup)
	{
		eventGroups.Add(key, eventGroup);
	}
}
