/*
 * Keeps signal groups in a list sorted by label, case-insensitively under the current culture,
 * with at most one group per name as judged by NameFilter. Every Add goes through AddSorted, which
 * returns an existing group of the same name instead of inserting, so the label and types passed
 * are then ignored. The finds hand a filter's Matches to List.Find, which returns the first match
 * or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using SignalGroup = BraneRix.DataEngine.SignalTyping.SignalGroup;

internal sealed partial class SignalGroupCollection : IEnumerable<ISignalGroup>, ISignalGroups {
    private readonly List<ISignalGroup> groups;

    public SignalGroupCollection() {
        groups = new List<ISignalGroup>();
    }

    public void Add(ISignalGroup group) {
        // The result is dropped, so a caller passing a duplicate name cannot tell that its group
        // was not stored.
        AddSorted(group);
    }

    public ISignalGroup Add(string name, string label) {
        return AddSorted(new SignalGroup(name, label, false));
    }

    public ISignalGroup Add(string name, string label, SignalType[] types) {
        return AddSorted(new SignalGroup(name, label, false, types));
    }

    public bool Remove(string name) {
        ISignalGroup group = Find(name);
        // For an unknown name, Find returns null and Remove(null) returns false.
        return groups.Remove(group);
    }

    public bool Remove(ISignalGroup group) {
        return groups.Remove(group);
    }

    public void Remove(int index) {
        groups.RemoveAt(index);
    }

    public void Clear() {
        groups.Clear();
    }

    public ISignalGroup FindFirstGroup(SignalType signalType) {
        FirstGroupFilter filter = new FirstGroupFilter();
        filter.signalType = signalType;
        return groups.Find(filter.Matches);
    }

    public ISignalGroup Find(string name) {
        NameFilter filter = new NameFilter();
        filter.name = name;
        return groups.Find(filter.Matches);
    }

    private ISignalGroup AddSorted(ISignalGroup group) {
        ISignalGroup existing = Find(group.Name);
        if (existing != null) {
            return existing;
        }

        groups.Add(group);
        // The whole list is re-sorted on each insert. List.Sort is unstable, so groups with equal
        // labels may change their relative order.
        groups.Sort(CompareByLabel);
        return group;
    }

    private static int CompareByLabel(ISignalGroup x, ISignalGroup y) {
        return string.Compare(x.Label, y.Label, StringComparison.CurrentCultureIgnoreCase);
    }

    public IEnumerator<ISignalGroup> GetEnumerator() {
        return groups.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return groups.GetEnumerator();
    }

    private sealed partial class FirstGroupFilter {
        public SignalType signalType;
    }

    private sealed partial class NameFilter {
        public string name;
    }
}
