using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using Constants = Lorvitor.ComponentModel.Constants;

namespace Lorvitor.DataManagementFW.EventTypes
{
    /// <summary>
    /// Represents a collection of event types.
    /// </summary>
    public class EventTypes : IEventTypes
    {
        /// <summary>
        /// Keys are stored lower-cased so lookups ignore case; every insert and lookup lowers the
        /// name first.
        /// </summary>
        private readonly Dictionary<string, IEventType> _items = new Dictionary<string, IEventType>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EventTypes"/> class.
        /// </summary>
        public EventTypes()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventTypes"/> class.
        /// </summary>
        /// <param name="types"></param>
        public EventTypes(Dictionary<string, IEventType> types)
        {
            // The passed dictionary is used as is, not copied, so later lookups that add defaults
            // also add them to the caller's dictionary.
            _items = types;
        }

        /// <summary>
        /// Gets the specified event type.
        /// </summary>
        /// <returns>
        /// The item.
        /// </returns>
        public IEventType this[string name]
        {
            get
            {
                // Looking up a name that is absent never fails: the getter creates a default entry
                // and stores it, so reading can raise Count.
                _items.TryGetValue(name.ToLower(), out var item);

                if (item == null)
                {
                    // return default empty event type
                    var properties = CreateProperties(name);
                    item = new EventType(properties, null);
                    _items[name.ToLower()] = item;
                }

                return item;
            }
        }

        /// <summary>
        /// Gets the specified event type.
        /// </summary>
        /// <returns>
        /// The item.
        /// </returns>
        public IEventType this[MarkerType type] => this[type.ToString().ToLower()];

        /// <summary>
        /// Gets the number of event types.
        /// </summary>
        /// <returns>
        /// The count.
        /// </returns>
        public int Count => _items.Count;

        /// <summary>
        /// Finds the event types matching the specified name.
        /// </summary>
        /// <returns>
        /// The matching items.
        /// </returns>
        public IEventType[] Find(string name)
        {
            // The match is case-sensitive and checks the display Name, not the lower-cased key, so
            // it can miss entries the indexer would find.
            return _items.Values.Where(each => each.Name.Contains(name))
                .OrderBy(each => each.Name)
                .ToArray();
        }

        /// <summary>
        /// Loads event types configuration.
        /// </summary>
        public void Load(IEventClasses eventClasses)
        {
            try
            {
                // Only the contents are replaced: a failure before the Clear below leaves the
                // earlier entries in place.
                var properties = SettingsPropertiesManager.Load("eventTypes", Constants.Settings.UserName);
                var names = properties.GetNames();

                // Any exception from here on is swallowed by the empty catch, so a failing entry
                // leaves the collection holding only the entries added before it.
                _items.Clear();
                foreach (var name in names)
                {
                    // The same properties object is reused for every name, so GetCache must be
                    // taken after setting Name and before moving on to the next name.
                    properties.Name = name;
                    var eventClass = eventClasses.Find(MarkerType.Parse(name));
                    var each = new EventType(properties.GetCache(), eventClass);

                    // The resource key is the type text without its "dataengine." prefix; the
                    // event text key adds ".eventText" to it.
                    var naming = each.Type.ToString().Replace("dataengine.", string.Empty);

                    // check if not user changed or administrator mode
                    if (properties.IsDefaultValue("Name") || Constants.Settings.AdminMode)
                    {
                        var naming1 = MarkerTypes.ResourceManager.GetString(naming);
                        // A missing or empty resource string leaves the stored label unchanged.
                        if (!string.IsNullOrEmpty(naming1)) ((EventTemplate)each.Properties).SetLabel(naming1);
                    }

                    // check if not user changed or administrator mode
                    if (properties.IsDefaultValue("EventText") || Constants.Settings.AdminMode)
                    {
                        var naming4 = MarkerTypes.ResourceManager.GetString(naming + ".eventText");
                        if (!string.IsNullOrEmpty(naming4)) ((EventTemplate)each.Properties).SetShortLabel(naming4);
                    }

                    // Add throws on a duplicate lower-cased name, and the catch then ends the load
                    // early.
                    _items.Add(name.ToLower(), each);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the specified import database to import all events type.
        /// </summary>
        /// <param name="importDb">The import database.</param>
        /// <param name="eventClasses"></param>
        public static IEventTypes LoadFromDb(IData importDb, IEventClasses eventClasses)
        {
            SettingsProperties props;
            var data = new Dictionary<string, IEventType>();
            try
            {
                // Any failure, including one from this call, is swallowed and yields a collection
                // holding whatever was added so far, possibly empty.
                props =
                    SettingsPropertiesManager.GetImportableItems(importDb, "eventTypes", Constants.Settings.UserName);
                var names = props.GetNames();

                foreach (var name in names)
                {
                    props.Name = name;
                    var eventClass = eventClasses.Find(MarkerType.Parse(name));
                    var each = new EventType(props.GetCache(), eventClass);
                    var naming = each.Type.ToString().Replace("dataengine.", string.Empty);
                    // check if not user changed or administrator mode
                    if (props.IsDefaultValue("Name") || Constants.Settings.AdminMode)
                    {
                        var naming0 = MarkerTypes.ResourceManager.GetString(naming);
                        if (!string.IsNullOrEmpty(naming0)) ((EventTemplate)each.Properties).SetLabel(naming0);
                    }

                    // check if not user changed or administrator mode
                    if (props.IsDefaultValue("EventText") || Constants.Settings.AdminMode)
                    {
                        var naming1 = MarkerTypes.ResourceManager.GetString(naming + ".eventText");
                        if (!string.IsNullOrEmpty(naming1)) ((EventTemplate)each.Properties).SetShortLabel(naming1);
                    }

                    // Names that differ only in case collide here; the exception stops the import
                    // at that point.
                    data.Add(name.ToLower(), each);
                }
            }
            catch
            {
            }

            return new EventTypes(data);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<IEventType> GetEnumerator()
        {
            // A snapshot is sorted by label, so defaults added during enumeration do not
            // affect it.
            return _items.Values.ToArray().OrderBy(each => each.Properties.Label).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private SettingsProperties CreateProperties(string name)
        {
            var properties = new SettingsProperties("eventTypes", Constants.Settings.UserName)
            {
                Name = name
            };
            properties.SetValue("GroupName", name);
            properties.SetValue("Name", name);
            // Only these two marker types get preset colours; any other name gets just its group
            // and display name.
            if (name == MarkerType.VideoStreamStatus)
            {
                properties.SetValue("BackColor", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(
                    201, 249, 196)));
                properties.SetValue("AccentedColor",
                    System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.LightGreen));
                properties.SetValue("DisplayType", EventDisplayType.Bar.ToString());
            }

            if (name == MarkerType.ServerDown)
            {
                properties.SetValue("BackColor", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(
                    189, 235, 255)));
                properties.SetValue("AccentedColor",
                    System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.FromArgb(143, 216, 249)));
                properties.SetValue("DisplayType", EventDisplayType.Bar.ToString());
            }

            return properties;
        }
    }
}
