/*
 * Holds event groups loaded from settings, keyed by lower-cased name so the indexer finds them
 * regardless of case. Load replaces the whole set: it builds one group per named settings section
 * and may swap in a localized label. Find returns the groups accepted by a MarkerFilter's Matches
 * for one marker type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using EventGroup = BraneRix.DataEngine.EventTypes.EventGroup;

internal sealed partial class EventGroupCollection : IEnumerable<IEventGroup>, IEventGroups {
    private readonly Dictionary<string, IEventGroup> groups = new Dictionary<string, IEventGroup>();

    public EventGroupCollection() {
    }

    public IEventGroup this[string key] {
        get {
            IEventGroup group = null;
            // A missing key yields null rather than throwing, but a null key throws before the
            // lookup.
            groups.TryGetValue(key.ToLower(), out group);
            return group;
        }
    }

    public int Count {
        get { return groups.Count; }
    }

    public IEventGroup[] Find(MarkerType marker) {
        MarkerFilter filter = new MarkerFilter();
        filter.requiredMarker = marker;
        return groups.Values.Where(filter.Matches).ToArray();
    }

    public void Load(IData systemData, IData userData, IEventTypes eventTypes) {
        SettingsProperties settings = SettingsProperties.Load(systemData, userData, StringTable.GetString(-1347867103), Constants.Settings.UserName);
        string[] names = settings.GetNames();

        // Clearing after settings are read means a failure inside SettingsProperties.Load leaves
        // the old groups in place.
        groups.Clear();

        foreach (string name in names) {
            settings.Name = name;
            EventGroup group = new EventGroup(settings.GetCache(), eventTypes);

            bool isDefault = settings.IsDefaultValue(StringTable.GetString(-1347876770));
            // A localized label replaces the stored one only when this setting is still at its
            // default or admin mode is on, and only if the lookup returns non-empty text.
            if (isDefault || Constants.Settings.AdminMode) {
                string key = StringTable.GetString(-1347867118) + group.Name.Replace(StringTable.GetString(-1347876801), string.Empty);
                string label = LocalizationHelper.su().GetString(key);

                if (!string.IsNullOrEmpty(label)) {
                    group.Label = label;
                }
            }

            // Two names that differ only in case collide here, and Dictionary.Add throws.
            groups.Add(name.ToLower(), group);
        }
    }

    public IEnumerator<IEventGroup> GetEnumerator() {
        return groups.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return groups.Values.GetEnumerator();
    }

    private sealed partial class MarkerFilter {
        public MarkerType requiredMarker;
    }
}
