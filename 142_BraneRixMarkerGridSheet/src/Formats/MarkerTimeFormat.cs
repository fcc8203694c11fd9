// Written from its callers (the start/end time columns and MarkerTimeFormatUI), on MarkerFormat
// base as MarkerDurationFormat is: how a time is shown (time, date, both, seconds from the start, a custom format).
using System;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Holds the chosen display and a custom format string. Apply, the XML description and the
    /// property bag each copy, write or read both of them together.
    /// </summary>
    public class MarkerTimeFormat : MarkerFormat
    {
        public enum TimeFormat
        {
            Time,
            Date,
            DateTime,
            Seconds,
            Custom,
            /// <summary>
            /// DateAndTime has the same underlying value as DateTime. Either name parses to that
            /// value, and ToString on it may give either name.
            /// </summary>
            DateAndTime = DateTime
        }

        public TimeFormat Format { get; set; } = TimeFormat.Time;

        public string CustomFormat { get; set; } = string.Empty;

        /// <summary>
        /// Only another MarkerTimeFormat is copied. Any other MarkerFormat leaves this one
        /// unchanged and raises no change notification.
        /// </summary>
        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerTimeFormat timeFormat)
            {
                Format = timeFormat.Format;
                CustomFormat = timeFormat.CustomFormat;
                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            // The wrapper element takes the runtime type's name. InitializeFromDescription reads
            // only the child elements of the node it is given.
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("TimeFormat", Format.ToString());
            writer.WriteElementString("CustomFormat", CustomFormat);
            writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            // Each child element is optional, and a missing one keeps the current value.
            // Enum.Parse throws on text that names no TimeFormat member.
            if (node["TimeFormat"] != null)
                Format = (TimeFormat)Enum.Parse(typeof(TimeFormat), node["TimeFormat"].InnerText);
            if (node["CustomFormat"] != null)
                CustomFormat = node["CustomFormat"].InnerText;
            // Raised even when neither element was present.
            RaisePropertyChanged();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["TimeFormat"] = Format;
                // The bag key is "CustomTimeFormat", not the XML element name "CustomFormat".
                // InitializeFromProperties reads the same key.
                properties["CustomTimeFormat"] = CustomFormat;
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // A value is taken only when it exists with the expected type. A null bag changes
                // nothing and raises no notification.
                if (properties.ValueExists("TimeFormat", typeof(TimeFormat)))
                    Format = (TimeFormat)properties["TimeFormat"];
                if (properties.ValueExists("CustomTimeFormat", typeof(string)))
                    CustomFormat = (string)properties["CustomTimeFormat"];
                RaisePropertyChanged();
            }
        }
    }
}
