/*
 * Describes one event type built from a settings property set and an optional event class. The
 * constructor reads every value once. Flags come from the class, and names and location groups
 * come from settings, interned and defaulting to empty. After that, the properties only return the
 * stored values; SingleClickLocationGroup is the one that can also be set.
 */
using System;
using BraneRix.ComponentModel;

/// <summary>
/// Describes an event type whose visual options are read from settings properties.
/// </summary>
internal sealed class EventTypeDefinition : IEventType
{
    private IEventTemplate properties;
    private bool isScoring;
    private bool isPeriod;
    private bool isPeriodEvent;
    private string name;
    private string locationGroup;
    private string singleClickLocationGroup;
    private bool neverDrawDisabled;
    private IEventClass eventClass;

    public EventTypeDefinition(SettingsProperties settings, IEventClass eventClass)
    {
        SetClass(eventClass);
        this.properties = new EventTemplate(settings);

        // With a null class, all four flags stay false and Class returns null.
        if (eventClass != null)
        {
            this.isScoring = eventClass.IsScoring;
            this.isPeriod = eventClass.IsPeriod;
            this.isPeriodEvent = string.Equals(eventClass.Name, StringTable.GetString(-1347868630), StringComparison.OrdinalIgnoreCase);
            this.neverDrawDisabled = string.Equals(eventClass.Name, StringTable.GetString(-1347876762), StringComparison.OrdinalIgnoreCase);
        }

        // Interning makes instances with equal names share one string object, and a missing
        // setting yields the empty string.
        this.name = string.Intern(settings.GetStringValue(StringTable.GetString(-1347876482), string.Empty));
        this.locationGroup = string.Intern(settings.GetStringValue(StringTable.GetString(-1347868649), string.Empty));
        this.singleClickLocationGroup = string.Intern(settings.GetStringValue(StringTable.GetString(-1347868660), string.Empty));

        // When the group mode setting equals one particular table entry, the location group just
        // read is discarded and becomes empty.
        string groupMode = string.Intern(settings.GetStringValue(StringTable.GetString(-1347868444), StringTable.GetString(-1347868461)));
        if (groupMode == StringTable.GetString(-1347868450))
            this.locationGroup = string.Empty;
    }

    public override string ToString()
    {
        return Name;
    }

    public string Name
    {
        get { return name; }
    }

    public MarkerType Type
    {
        // The marker type is parsed from Name on each access and is not cached.
        get { return MarkerType.Parse(Name); }
    }

    public bool NeverDrawDisabled
    {
        get { return neverDrawDisabled; }
    }

    public IEventTemplate Properties
    {
        get { return properties; }
    }

    public string LocationGroup
    {
        get { return locationGroup; }
    }

    public string SingleClickLocationGroup
    {
        get { return singleClickLocationGroup; }
        set { singleClickLocationGroup = value; }
    }

    public IEventClass Class
    {
        get { return eventClass; }
    }

    private void SetClass(IEventClass value)
    {
        this.eventClass = value;
    }

    public bool IsScoring
    {
        get { return isScoring; }
    }

    public bool IsPeriod
    {
        get { return isPeriod; }
    }

    public bool IsPeriodEvent
    {
        get { return isPeriodEvent; }
    }
}
