using System;
using System.Xml;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Drawing;
using System.IO;
namespace BraneRix.DataEngine.EventTypes.Legacy
{
    /// <summary>
    /// Describes a predefined marker that can be added on the signals
    /// </summary>
    public class MarkerTemplate
    {
        /// <summary>
        /// All settings live in this bag under their property names; a getter returns its built-in
        /// default until a value has been set or loaded.
        /// </summary>
        private PropertyBag _data = new PropertyBag();
        internal MarkerTemplate() { }

        internal PropertyBag GetPropertyBag()
        {
            return _data;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the marker is shown on all signals or only assigned to their parent signal
        /// </summary>
        /// <value><c>true</c> if show on all signals; otherwise, <c>false</c>.</value>
        public bool ShowOnAllSignals
        {
            get { return (bool)GetProperty("ShowOnAllSignals", false); }
            set { SetProperty("ShowOnAllSignals", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sub marker.
        /// </summary>
        /// <value><c>true</c> if sub marker; otherwise, <c>false</c>.</value>
        public bool SubMarker
        {
            get { return (bool)GetProperty("SubMarker", false); }
            set { SetProperty("SubMarker", value); }
        }

        /// <summary>
        /// Gets or sets the duration of the marker
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan DefaultDuration
        {
            // Stored as a tick count rather than a TimeSpan, so it is read back through
            // Convert.ToInt64; with nothing stored the default is 10 seconds, i.e. 100,000,000
            // ticks.
            get { return TimeSpan.FromTicks(Convert.ToInt64(GetProperty("DefaultDuration", TimeSpan.FromSeconds(10).Ticks))); }
            set { SetProperty("DefaultDuration", value.Ticks); }
        }
        /// <summary>
        /// Gets or sets the short cut key for adding marker onto the timeline
        /// </summary>
        /// <value>The shortcut key.</value>
        public Keys ShortcutKey
        {
            // Stored as the enum name, so a stored name that is not a Keys member makes the getter
            // throw rather than fall back to None.
            get { return (Keys)Enum.Parse(typeof(Keys), (string)GetProperty("ShortcutKey", Keys.None.ToString())); }
            set { SetProperty("ShortcutKey", value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the marker label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return (string)GetProperty("Label", string.Empty); }
            set { SetProperty("Label", value); }
        }
        /// <summary>
        /// Gets or sets the small label.
        /// </summary>
        /// <value>The short label.</value>
        public string SmallLabel
        {
            get { return (string)GetProperty("SmallLabel", string.Empty); }
            set { SetProperty("SmallLabel", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this marker can be moved
        /// </summary>
        /// <value><c>true</c> if this marker can move; otherwise, <c>false</c>.</value>
        public bool CanMove
        {
            get { return (bool)GetProperty("CanMove", true); }
            set { SetProperty("CanMove", value); }
        }

        /// <summary>
        /// Gets or Sets whether the rectangle's background is shown
        /// </summary>
        public bool ShowBackground
        {
            get { return (bool)GetProperty("ShowBackground", false); }
            set { SetProperty("ShowBackground", value); }
        }

        /// <summary>
        /// Gets or Sets whether a caption is to be shown
        /// </summary>
        public bool ShowCaption
        {
            get { return (bool)GetProperty("ShowCaption", true); }
            set { SetProperty("ShowCaption", value); }
        }

        /// <summary>
        /// Gets or Sets whether the duration of the event should be shown in the marker
        /// </summary>
        public bool ShowDuration
        {
            get { return (bool)GetProperty("ShowDuration", false); }
            set { SetProperty("ShowDuration", value); }
        }
        /// <summary>
        /// Gets or Sets whether the peak to peak value of the event should be shown in the marker
        /// </summary>
        public bool ShowPeakToPeak
        {
            get { return (bool)GetProperty("ShowPeakToPeak", false); }
            set { SetProperty("ShowPeakToPeak", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show label or not.
        /// </summary>
        /// <value><c>true</c> if show label; otherwise, <c>false</c>.</value>
        public bool ShowLabel
        {
            get { return (bool)GetProperty("ShowLabel", true); }
            set { SetProperty("ShowLabel", value); }
        }
        /// <summary>
        /// Gets or Sets the color of the captiopn
        /// </summary>
        public System.Drawing.Color CaptionColor
        {
            // Colors are stored as HTML strings via ColorTranslator, so named colors round-trip by
            // name and others as "#RRGGBB".
            get { return System.Drawing.ColorTranslator.FromHtml((string)GetProperty("CaptionColor", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Black))); }
            set { SetProperty("CaptionColor", System.Drawing.ColorTranslator.ToHtml(value)); }
        }
        /// <summary>
        /// Gets or Sets the color of the background
        /// </summary>
        public System.Drawing.Color BackgroundColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml((string)GetProperty("BackgroundColor", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Black))); }
            set { SetProperty("BackgroundColor", System.Drawing.ColorTranslator.ToHtml(value)); }
        }

        /// <summary>
        /// Gets or sets the type of the display.
        /// </summary>
        /// <value>The type of the display.</value>
        public EventDisplayType DisplayType
        {
            // Stored as the enum name; with nothing stored the type is CapPulseWidth.
            get { return (EventDisplayType)Enum.Parse(typeof(EventDisplayType), (string)GetProperty("DisplayType", EventDisplayType.CapPulseWidth.ToString())); }
            set { SetProperty("DisplayType", value.ToString()); }
        }
        /// <summary>
        /// Gets or Sets if to show the marker on the marker list on the left handside
        /// </summary>
        /// <value>Show in overview list</value>
        public bool ShowInOverviewList
        {
            get { return (bool)GetProperty("ShowInOverviewList", true); }
            set { SetProperty("ShowInOverviewList", value); }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the markers should be drawn as marks
        /// </summary>
        public bool DrawAsMark
        {
            get { return (bool)GetProperty("DrawAsMark", false); }
            set { SetProperty("DrawAsMark", value); }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the marker should be drawn with acceneted color
        /// </summary>
        public bool DrawAccented
        {
            get { return (bool)GetProperty("DrawAccented", false); }
            set { SetProperty("DrawAccented", value); }
        }

        /// <summary>
        /// Gets or Sets the color of the accented marker
        /// </summary>
        public System.Drawing.Color AccentedColor
        {
            get { return System.Drawing.ColorTranslator.FromHtml((string)GetProperty("AccentedColor", System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Red))); }
            set { SetProperty("AccentedColor", System.Drawing.ColorTranslator.ToHtml(value)); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the marker is shown/visisible or not
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get { return (bool)GetProperty("Visible", true); }
            set { SetProperty("Visible", value); }
        }





        /// <summary>
        /// Saves the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void Save(XmlWriter writer)
        {
        }
        /// <summary>
        /// Loads the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public void Load(XmlNode node)
        {
            // Each group only sets the elements present in the node; absent elements keep whatever
            // the bag already holds, so loading onto a used instance merges rather than resets.
            this.ParseColorSettings(node);
            this.ParseBoolSettings(node);
            this.ParseStringSettings(node);
            this.ParseShortcutSettings(node);
            this.ParseTimeSpanSettigns(node);
            // Runs last so that an explicit DisplayType element, or the NoOfPulses flag, is
            // applied after the other settings.
            this.ParseOtherSettings(node);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            // Always reports changes, so callers that check it will always persist the template.
            get { return true; }
        }

        private void ParseOtherSettings(XmlNode node)
        {
            // An explicit DisplayType wins and the NoOfPulses flag is then ignored.
            if (node["DisplayType"] != null)
            {
                DisplayType = (EventDisplayType)Enum.Parse(typeof(EventDisplayType), node["DisplayType"].InnerText);
                return;
            };
            if (node["NoOfPulses"] != null)
            {
                // NoOfPulses set to false leaves the display type unchanged; a value other than
                // true or false makes bool.Parse throw.
                bool noPulses = bool.Parse(node["NoOfPulses"].InnerText);
                if (noPulses) { DisplayType = EventDisplayType.NumberOfPulses; };
            };

        }
        private void ParseColorSettings(XmlNode node)
        {
            if (node["CaptionColor"] != null) { CaptionColor = (System.Drawing.Color)StringToValue(node["CaptionColor"].InnerText, typeof(System.Drawing.Color)); };
            if (node["BackgroundColor"] != null) { BackgroundColor = (System.Drawing.Color)StringToValue(node["BackgroundColor"].InnerText, typeof(System.Drawing.Color)); };
            if (node["AccentedColor"] != null) { AccentedColor = (System.Drawing.Color)StringToValue(node["AccentedColor"].InnerText, typeof(System.Drawing.Color)); };


        }
        private void ParseBoolSettings(XmlNode node)
        {
            // bool.Parse accepts only "True" or "False" in any case, with surrounding whitespace;
            // anything else throws and stops the rest of Load.
            if (node["CanMove"] != null) { CanMove = bool.Parse(node["CanMove"].InnerText); };
            if (node["ShowBackground"] != null) { ShowBackground = bool.Parse(node["ShowBackground"].InnerText); };
            if (node["ShowCaption"] != null) { ShowCaption = bool.Parse(node["ShowCaption"].InnerText); };
            if (node["ShowDuration"] != null) { ShowDuration = bool.Parse(node["ShowDuration"].InnerText); };
            if (node["ShowPeakToPeak"] != null) { ShowPeakToPeak = bool.Parse(node["ShowPeakToPeak"].InnerText); };
            if (node["ShowInOverviewList"] != null) { ShowInOverviewList = bool.Parse(node["ShowInOverviewList"].InnerText); };
            if (node["ShowLabel"] != null) { ShowLabel = bool.Parse(node["ShowLabel"].InnerText); };
            if (node["DrawAsMark"] != null) { DrawAsMark = bool.Parse(node["DrawAsMark"].InnerText); };
            if (node["DrawAccented"] != null) { DrawAccented = bool.Parse(node["DrawAccented"].InnerText); };
            if (node["SubMarker"] != null) { SubMarker = bool.Parse(node["SubMarker"].InnerText); };
            if (node["ShowOnAllSignals"] != null) { ShowOnAllSignals = bool.Parse(node["ShowOnAllSignals"].InnerText); };
            if (node["Visible"] != null) { Visible = bool.Parse(node["Visible"].InnerText); };
        }
        private void ParseStringSettings(XmlNode node)
        {
            // Only Label is read here; SmallLabel is never set from XML.
            if (node["Label"] != null) { Label = node["Label"].InnerText; };

        }
        private void ParseShortcutSettings(XmlNode node)
        {
            if (node["ShortcutKey"] != null) { ShortcutKey = (Keys)StringToValue(node["ShortcutKey"].InnerText, typeof(Keys)); };
        }
        private void ParseTimeSpanSettigns(XmlNode node)
        {
            if (node["DefaultDuration"] != null) { DefaultDuration = (TimeSpan)StringToValue(node["DefaultDuration"].InnerText, typeof(TimeSpan)); };
        }
        /// <summary>
        /// Convert any value to a file storable string
        /// </summary>
        public static string ValueToString(object value)
        {
            string ret;
            // Exact type match, so a subtype or a boxed nullable falls through to ToString; a null
            // value throws.
            if (value.GetType() == typeof(Color))
            {
                Color col = (Color)value;
                ret = ColorTranslator.ToHtml(col);
            }
            else if (value.GetType() == typeof(double))
            {
                double val = (double)value;
                // Doubles go through the shared helper so they read back with DoubleStringToValue
                // below.
                ret = Utilities.DoubleValueToString(val);
            }
            else
                ret = value.ToString();
            return ret;
        }
        /// <summary>
        /// Convert the string to a value in the required format
        /// </summary>
        public static object StringToValue(string value, Type dataType)
        {
            object ret;
            if (dataType == typeof(Color))
            {
                Color col = ColorTranslator.FromHtml(value);
                ret = col;
            }
            else if (dataType == typeof(TimeSpan))
            {
                // TimeSpan.Parse expects the "[d.]hh:mm:ss[.fffffff]" form, e.g. "00:00:10" for
                // ten seconds.
                TimeSpan ts = TimeSpan.Parse(value);
                ret = ts;
            }
            else if (dataType == typeof(Keys))
            {
                Keys k = (Keys)Enum.Parse(dataType, value);
                ret = k;
            }
            else if (dataType == typeof(double))
                ret = Utilities.DoubleStringToValue(value);
            else
                ret = Convert.ChangeType(value, dataType);

            return ret;
        }

        /// <summary>
        /// Serialize the markers to an XML string
        /// </summary>
        public string ToXml()
        {
            StringWriter os = new StringWriter();
            XmlTextWriter xos = new XmlTextWriter(os);
            Save(xos);
            return os.GetStringBuilder().ToString();
        }
        /// <summary>
        /// Deserialize from a string of XML
        /// </summary>
        /// <param name="xml">The XML.</param>
        public void FromXml(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                // Wrapping in a root element lets the input be a bare list of setting elements,
                // e.g. "<Label>A</Label><CanMove>false</CanMove>".
                string xmlData = string.Format("<xml>{0}</xml>", xml);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlData);
                Load(doc.DocumentElement);
            }
        }
        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        public object GetProperty(string name, object defaultValue)
        {
            // Falls back to the default when no value has been stored under the name.
            if (_data != null && _data.ValueExists(name))
                return _data[name];
            return defaultValue;
        }
        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(string name, object value)
        {
            // Null is ignored, so a property cannot be cleared back to its default through this
            // method.
            if (value == null)
                return;
            _data[name] = value;
        }

    }
}
