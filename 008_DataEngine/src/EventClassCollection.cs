/*
 * Keeps event classes in a dictionary keyed by lower-cased name. Load fills it from stored
 * settings, replacing earlier contents, and must run before lookups return anything. Classes are
 * read through a case-insensitive indexer, a label-sorted enumerator and Find. Find returns the
 * first stored class that FindContext.Matches accepts, or builds a new class from the marker type
 * when none does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;

internal sealed partial class EventClassCollection : IEventClasses, IEnumerable<IEventClass>, IEnumerable
{
	// Fields
	private Dictionary<string, IEventClass> classes =new Dictionary<string, IEventClass>();

	// Methods
	public EventClassCollection()
	{
	}

	// Properties
	public IEventClass this[string name] { get
	{
		IEventClass eventClass =null;
		// Lower-casing the key makes lookups case-insensitive, so "Apnea" and "APNEA" find the
		// same entry. An unknown name returns null, and a null name throws on ToLower.
		this.classes.TryGetValue(name.ToLower(), out eventClass);
		return eventClass;
	} }

	public int Count { get
	{
		return this.classes.Count;
	} }

	public IEventClass Find(MarkerType markerType)
	{
		FindContext context =new FindContext();
		context.TargetMarker = markerType;
		IEventClass[] classArray =this.classes.Values.Where<IEventClass>(new Func<IEventClass, bool>(context.Matches)).ToArray<IEventClass>();
		if (classArray.Length > 0)
		{
			return classArray[0];
		}
		// The settings built on a miss are not added to classes, so each miss creates a new object
		// whose name and label are the marker type's name.
		return new EventClassSettings(this.CreateSettings(context.TargetMarker));
	}

	public void Load(IData data, IData secondaryData)
	{
		SettingsProperties properties =SettingsProperties.Load(data, secondaryData, StringTable.GetString(-1347867255), Constants.Settings.UserName);
		EventClassSettings eventClass;
		bool isDefaultLabel;
		string label;
		string[] names =properties.GetNames();
		this.classes.Clear();
		int index =0;
		int length =names.Length;
		while (index < length)
		{
			string name =names[index];
			properties.Name = name;
			if (!string.IsNullOrEmpty(name))
			{
				// An entry with no stored name gets its entry name as both name and label, so
				// every loaded class has a name.
				if (!properties.ValueExists(StringTable.GetString(-1347876482)))
				{
					properties.SetValue(StringTable.GetString(-1347876482), name);
					properties.SetValue(StringTable.GetString(-1347876770), name);
				}
				eventClass = new EventClassSettings(properties.GetCache());
				isDefaultLabel = properties.IsDefaultValue(StringTable.GetString(-1347876770));
				// The condition reduces to isDefaultLabel || AdminMode. A label the user changed
				// keeps its text unless admin mode is on. Otherwise a localized label replaces it,
				// but only when the resource lookup returns text.
				if ((isDefaultLabel || (Constants.Settings.AdminMode && !isDefaultLabel)))
				{
					// The resource key is a fixed prefix plus the class name with one fixed
					// substring removed.
					string key = StringTable.GetString(-1347867047) + eventClass.Name.Replace(StringTable.GetString(-1347876801), string.Empty);
					label = LocalizationHelper.GetCurrent().GetString(key);
					if (!string.IsNullOrEmpty(label))
					{
						eventClass.SetLabel(label);
					}
				}
				// Add throws if two names differ only in letter case, because both map to the same
				// lower-cased key.
				this.classes.Add(name.ToLower(), eventClass);
			}
			index++;
		}
	}

	IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public IEnumerator<IEventClass> GetEnumerator()
	{
		// Sorts a snapshot of the values by label, so later changes to the collection do not alter
		// an enumeration already in progress.
		return this.classes.Values.ToArray<IEventClass>().OrderBy<IEventClass, string>(new Func<IEventClass, string>(GetLabel)).GetEnumerator();
	}

	private SettingsProperties CreateSettings(MarkerType markerType)
	{
		SettingsProperties settings =new SettingsProperties(StringTable.GetString(-1347867067), Constants.Settings.UserName);
		settings.Name = markerType.Name.ToString();
		settings.SetValue(StringTable.GetString(-1347876482), settings.Name);
		settings.SetValue(StringTable.GetString(-1347876770), settings.Name);
		return settings;
	}

	private static string GetLabel(IEventClass eventClass)
	{
		return eventClass.Label;
	}

	private sealed partial class FindContext
	{
		// Fields
		public MarkerType TargetMarker;

		// Methods
		public FindContext()
		{
		}
	}
}
