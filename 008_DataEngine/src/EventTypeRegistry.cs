/*
 * Keeps event type definitions keyed by lowercased name. Load fills it in bulk from stored
 * settings. A lookup of an unknown name creates a default definition and caches it. Load builds
 * each definition from that name's settings section plus the event class matched to it, and may
 * replace its label and short label with localized resource text. Enumeration and Find both return
 * definitions sorted by label.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Xml.Serialization;
using BraneRix.ComponentModel;
using Newtonsoft.Json;

sealed class EventTypeRegistry : IEnumerable<IEventType>, IEventTypes
{
    /// <summary>
    /// Keys are always stored lowercased, by both Load and the string indexer, so lookups ignore
    /// case.
    /// </summary>
    Dictionary<string, IEventType> types = new Dictionary<string, IEventType>();
    
    public EventTypeRegistry() {}

    /// <summary>
    /// Never returns null. A missing name gets a new definition with no event class, built by
    /// CreateSettingsProperties, and it is stored, so later lookups and Count include it. A null
    /// name throws on ToLower.
    /// </summary>
    public IEventType this[string name]
    {
        get
        {
            IEventType type = null;
            types.TryGetValue(name.ToLower(), out type);
            if(type == null)
            {
                type = new EventTypeDefinition(CreateSettingsProperties(name), null);
                this.types[name.ToLower()] = type;
            }
            return type;
        }
    }

    public IEventType this[MarkerType type]
    {
        // Goes through the string indexer, so an unknown marker type also creates and caches a
        // default entry.
        get { return this[type.ToString().ToLower()]; }
    }

    public int Count
    {
        get { return types.Count; }
    }
    
    public IEventType[] Find(IEventClass Type)
    {
        // Matches on each definition's event class and sorts the matches by label. Returns an
        // empty array when nothing matches.
        return this.types.Values.Where(a => a.Properties.EventClassType == Type).OrderBy(comp => comp.Properties.Label).ToArray();
    }
    
    public void Load(IData defaultStorage, IData userStorage, IEventClasses sourceEventClasses)
    {
        try
        {
            // The settings load before the dictionary is cleared, so a failure here leaves the
            // existing entries in place.
            SettingsProperties setting = SettingsProperties.Load(defaultStorage, userStorage, StringTable.GetString(-1347867067), Constants.Settings.UserName);
            string[] eventIDs = setting.GetNames();
            this.types.Clear();
            foreach (string i in eventIDs)
            {
                // Selecting the section by name makes GetCache and IsDefaultValue below read this
                // event type's values.
                setting.Name = i;
                IEventClass eClass = sourceEventClasses.Find(MarkerType.Parse(i));

                EventTypeDefinition evt = new EventTypeDefinition(setting.GetCache(), eClass);

                // Resource keys are the type text without the wt_ prefix. For example, a type
                // whose text is wt_spike looks up spike and spike_desc.
                string localTypeString = evt.Type.ToString().Replace("wt_", string.Empty);

                // Custom event label support.
                bool defaultValue = setting.IsDefaultValue(StringTable.GetString(-1347876770));
                // The localized label is applied only while the stored value is still its default,
                // or always in admin mode. A missing or empty resource leaves the stored label.
                if (defaultValue || Constants.Settings.AdminMode)
                {
                    string s = LocalizationHelper.GetResourceManager().GetString(localTypeString);
                    if (!string.IsNullOrEmpty(s))
                    {
                        ((EventTemplate)evt.Properties).SetLabel(s);
                    }
                }

                // Custom event description support.
                bool d = setting.IsDefaultValue(StringTable.GetString(-1347866897));
                if (d || Constants.Settings.AdminMode)
                {
                    string desc = LocalizationHelper.GetResourceManager().GetString(localTypeString + "_desc");
                    if (!string.IsNullOrEmpty(desc))
                    {
                        ((EventTemplate)evt.Properties).SetShortLabel(desc);
                    }
                }

                // Add throws when a second name lowercases to the same key. The empty catch then
                // ends loading with only the entries added so far.
                this.types.Add(i.ToLower(), evt);
            }

        } 
        catch { }
    }

    public IEnumerator<IEventType> GetEnumerator()
    {
        // Sorting a snapshot array means a caller can enumerate while the indexer adds new
        // entries.
        IEventType[] types = this.types.Values.ToArray();

        // Choose the order in which things are stored on output.
        var alphaMetric = types.OrderBy(comp => comp.Properties.Label);

        return alphaMetric.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    /// <summary>
    /// Builds settings for a name with no stored entry. The name is stored under two keys. Only the
    /// exact names wt_spike and wt_bursts also get two HTML colour strings and the Block display
    /// type.
    /// </summary>
    private SettingsProperties CreateSettingsProperties(string name)
    {
        SettingsProperties prop = new SettingsProperties(StringTable.GetString(-1347867067), Constants.Settings.UserName);
        prop.Name = name;
        prop.SetValue(StringTable.GetString(-1347876482), name);
        prop.SetValue(StringTable.GetString(-1347876770), name);

        if (name == "wt_spike")
        {
            prop.SetValue(StringTable.GetString(-1347868549), ColorTranslator.ToHtml(Color.FromArgb(201, 249, 196)));
            prop.SetValue(StringTable.GetString(-1347868603), ColorTranslator.ToHtml(Color.LightGreen));
            prop.SetValue(StringTable.GetString(-1347866883), EventDisplayType.Block.ToString());
        }

        if (name == "wt_bursts")
        {
            prop.SetValue(StringTable.GetString(-1347868549), ColorTranslator.ToHtml(Color.FromArgb(189, 235, 255)));
            prop.SetValue(StringTable.GetString(-1347868603), ColorTranslator.ToHtml(Color.FromArgb(143, 216, 249)));
            prop.SetValue(StringTable.GetString(-1347866883), EventDisplayType.Block.ToString());
            
        }
        
        return prop;
    }

}
