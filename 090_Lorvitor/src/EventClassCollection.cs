/*
 * Keeps event classes in a dictionary keyed by string. For a marker type it returns the first
 * class whose name matches, or, when none matches, builds a new class from generated settings
 * without storing it. Enumeration sorts a copy of the values by label, so adding or clearing
 * entries during a loop does not affect that loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.DataManagementFW.EventTypes;

internal sealed class EventClassCollection : IEventClasses, IEnumerable<IEventClass>, IEnumerable
{
	private readonly Dictionary<string, IEventClass> eventClasses = new Dictionary<string, IEventClass>();

	public IEventClass this[string key]
	{
		get
		{
			// The requested key is lowercased before the lookup, but Add stores keys as given, so
			// an entry can only be found here if it was added with a lowercase key. A missing key
			// returns null instead of throwing.
			eventClasses.TryGetValue(key.ToLower(), out IEventClass eventClass);
			return eventClass;
		}
	}

	public int Count
	{
		get
		{
			return eventClasses.Count;
		}
	}

	public IEventClass Find(MarkerType markerType)
	{
		// Each class name is wrapped in a TypeName and compared with the marker's name. When
		// several classes match, the first one in dictionary order wins, and that order is not
		// sorted.
		IEventClass[] matches = eventClasses.Values.Where((IEventClass eventClass) => Equals(new TypeName(eventClass.Name), markerType.Name)).ToArray();
		if (matches.Length != 0)
		{
			return matches[0];
		}
		// Each miss builds a new instance, because this fallback class is never added to the
		// dictionary.
		return new EventClass(CreateSettings(markerType));
	}

	public void Clear()
	{
		eventClasses.Clear();
	}

	public void Add(string key, IEventClass eventClass)
	{
		eventClasses.Add(key, eventClass);
	}

	public IEnumerator<IEventClass> GetEnumerator()
	{
		// The values are copied to an array before sorting, so the enumerator works on a snapshot.
		return eventClasses.Values.ToArray().OrderBy((IEventClass eventClass) => eventClass.Label).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	private SettingsProperties CreateSettings(MarkerType markerType)
	{
		SettingsProperties settings = new SettingsProperties(StringResources.GetString(546773636), Constants.Settings.UserName);
		settings.Name = markerType.Name.ToString();
		// Two values are set to the name assigned just above. The second resource id is the same
		// one EventTemplate reads as its label.
		settings.SetValue(StringResources.GetString(546773861), settings.Name);
		settings.SetValue(StringResources.GetString(546773951), settings.Name);
		return settings;
	}
}
