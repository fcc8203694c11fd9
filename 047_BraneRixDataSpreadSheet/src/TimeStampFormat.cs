using Lorvitor.ComponentModel;
using System;
using System.Linq;
using System.Xml;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Format of the timestamp column: a chosen style, plus a custom pattern used with CustomTime.
    /// </summary>
    public class TimeStampFormat: ColumnFormat
    {
        #region Classes...

        /// <summary>
        /// Indicates the formatted output string to use when generating a time string.
        /// </summary>
        public enum TimeFormats
        {
            /// <summary>
            /// Names are saved as text and read back with Enum.Parse, so renaming a member breaks
            /// saved descriptions.
            /// </summary>
            LongTime, FullTime, CustomTime, Seconds
        };

        #endregion

        #region Class Member Variables...

        private string _customFormat;
        private TimeFormats _timeFormat;

        #endregion

        #region Construction and Destruction...

        /// <summary>
        /// Constructs a new time format using the long time format.
        /// </summary>
        public TimeStampFormat() : this(TimeFormats.LongTime) { }

        /// <summary>
        /// Constructs a new time format with the given time format type.
        /// </summary>
        /// <param name="timeformat">Time format to use when generating a time string.</param>
        public TimeStampFormat(TimeFormats timeformat) : this(timeformat, string.Empty) { }

        /// <summary>
        /// Constructs a new time format with the given time format type.
        /// </summary>
        /// <param name="timeformat">Time format to use when generating a time string.</param>
        /// <param name="customFormat">Custom format to use when generating a time string.</param>
        /// <seealso cref="TimeFormats"/>
        public TimeStampFormat(TimeFormats timeformat, string customFormat)
        {
            _timeFormat = timeformat;
            // The shorter constructors pass an empty custom format.
            _customFormat = customFormat;
        }
        #endregion

        #region Properties...

        /// <summary>
        /// Sets/Gets the custom format for time.
        /// </summary>
        /// <remarks>This is used when the setting is set to CustomTimeFormat.</remarks>
        public string CustomTimeFormat
        {
            get { return _customFormat; }
            set { _customFormat = value; }
        }

        /// <summary>
        /// Sets/Gets the time format for this format.
        /// </summary>
        public TimeFormats TimeFormat
        {
            get { return _timeFormat; }
            set { _timeFormat = value; }
        }
        #endregion

        #region Methods...
        /// <summary>
        /// Formats of any other type are ignored, and then no change notification is raised.
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            if (format is TimeStampFormat)
            {
                TimeStampFormat timeFormat = format as TimeStampFormat;
                this._customFormat = timeFormat.CustomTimeFormat;
                this._timeFormat = timeFormat.TimeFormat;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Generates the description of this format.
        /// </summary>
        internal override void GenerateDescription(XmlWriter writer)
        {
            // The element is named after the runtime type, so a subclass writes a different
            // element name.
            writer.WriteStartElement(this.GetType().Name);
            writer.WriteElementString("CustomFormat", _customFormat);
            writer.WriteElementString("TimeFormat", _timeFormat.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Missing elements keep the current values. Unknown TimeFormat text makes Enum.Parse
        /// throw. No change notification is raised here.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node["CustomFormat"] != null)
                _customFormat = node["CustomFormat"].InnerText;
            if (node["TimeFormat"] != null)
                _timeFormat = (TimeFormats)Enum.Parse(typeof(TimeFormats), node["TimeFormat"].InnerText);
        }

        /// <summary>
        /// Populates the given properties.
        /// </summary>
        /// <param name="properties">properties to populate.</param>
        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["TimeFormat"] = _timeFormat;
                properties["CustomTimeFormat"] = _customFormat;
            }
        }

        /// <summary>
        /// Initializes the columnformat with the given properties.
        /// </summary>
        /// <param name="properties">properties to initialize from.</param>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // Values of the wrong type are skipped. The change notification below is raised
                // even when nothing changed.
                if (properties.ValueExists("TimeFormat") && properties["TimeFormat"] is TimeFormats)
                {
                    _timeFormat = (TimeFormats)properties["TimeFormat"];
                }
                if (properties.ValueExists("CustomTimeFormat") && properties["CustomTimeFormat"] is string)
                {
                    _customFormat = (string)properties["CustomTimeFormat"];
                }
                this.RaisePropertyChanged();
            }
        }
        #endregion
    }




}
