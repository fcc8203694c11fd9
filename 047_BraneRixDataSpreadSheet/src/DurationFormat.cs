using System.Xml;
using Lorvitor.ComponentModel;
using BraneRix.DataSpreadSheet.Resources;
namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Represents a duration unit to use for signal grid.
    /// </summary>
    public class DurationFormat : ColumnFormat
    {
        #region Public Enums

        /// <summary>
        /// Represents a duration format option.
        /// </summary>
        public enum DurationFormats
        {
            /// <summary>
            /// Indicates the duration should be shown in seconds.
            /// </summary>
            Seconds = 0,

            /// <summary>
            /// Indicates the duration should be shown in minutes.
            /// </summary>
            Minutes,

            /// <summary>
            /// Indicates the duration should be shown in hours.
            /// </summary>
            Hours
        }

        #endregion Public Enums

        #region Private Fields

        /// <summary>
        /// Saved descriptions store this value by member name, so renaming an enum member breaks
        /// loading of existing descriptions.
        /// </summary>
        private DurationFormats _durationFormat;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DurationFormat"/> class.
        /// </summary>
        public DurationFormat()
            : this(DurationFormats.Seconds)
        {
        }

        #endregion Public Constructors

        /// <summary>
        /// These defaults match the Seconds case, and the constructor recomputes them through
        /// UpdateScalingFactor.
        /// </summary>
        private double _scaling = 1.0;
        private string _unit = Strings.Second;
        private string _formatString = "N2";

        /// <summary>
        /// Intializes a new instance of <see cref="DurationFormat"/> with specific duration.
        /// </summary>
        /// <param name="durationFormat">Format to apply.</param>
        public DurationFormat(DurationFormats durationFormat)
        {
            _durationFormat = durationFormat;
            UpdateScalingFactor();
        }

        /// <summary>
        /// Gets the duration format.
        /// </summary>
        public DurationFormats Format
        {
            get
            {
                return _durationFormat;
            }

            set
            {
                // Derived values are recomputed only on an actual change, and no property change
                // is raised here.
                if (_durationFormat != value)
                {
                    _durationFormat = value;
                    UpdateScalingFactor();
                }
            }
        }

        /// <summary>
        /// Gets the scaling factor for the axis.
        /// </summary>
        public double Scaling
        {
            get { return _scaling; }
        }

        /// <summary>
        /// Gets the unit string for the duration.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Gets the format string for the duration axis values.
        /// </summary>
        public string FormatString
        {
            get
            {
                return _formatString;
            }
        }

        private void UpdateScalingFactor()
        {
            // Resetting to the seconds values first makes a switch back to Seconds, or any value
            // without a case, end up in seconds.
            _scaling = 1.0;
            _unit = Strings.Second;
            _formatString = "N2";

            switch (Format)
            {
                case DurationFormats.Minutes:
                    // A seconds value times Scaling gives the shown unit. For example, 90 × (1/60)
                    // = 1.5 minutes.
                    _scaling = 1 / 60.0;
                    _unit = Strings.Minute;
                    // N3 shows three decimals with group separators, for example 1.500. Seconds
                    // uses N2.
                    _formatString = "N3";
                    break;

                case DurationFormats.Hours:
                    // For example, 5400 × (1/3600) = 1.5 hours.
                    _scaling = 1 / 3600.0;
                    _unit = Strings.Hour;
                    // G3 keeps three significant digits, for example 0.0417 for 150 seconds.
                    _formatString = "G3";
                    break;
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            // The enum is written by name, and InitializeFromDescription reads it back the same
            // way.
            writer.WriteElementString("DurationFormat", _durationFormat.ToString());
            writer.WriteEndElement();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["DurationFormat"] = _durationFormat;
            }
        }

        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                // A missing key, or a value of another type, keeps the current format, but the
                // derived values are still recomputed and a change is raised.
                if (properties.ValueExists("DurationFormat", typeof(DurationFormats)))
                {
                    _durationFormat = (DurationFormats)properties["DurationFormat"];
                }
                UpdateScalingFactor();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// applys another format to this one
        /// </summary>
        public override void Apply(ColumnFormat format)
        {
            // A null format or one of another type is ignored, and only Format is copied.
            if (format != null && format is DurationFormat)
            {
                var component = format as DurationFormat;
                _durationFormat = component.Format;
                UpdateScalingFactor();
                RaisePropertyChanged();
            }
        }

        internal override void InitializeFromDescription(XmlNode node, DataSheet sheet)
        {
            if (node["DurationFormat"] != null)
            {
                // Enum.Parse throws on a name that matches no member. A missing element keeps the
                // current format.
                _durationFormat = (DurationFormats)System.Enum.Parse(typeof(DurationFormats), node["DurationFormat"].InnerText);
            }
            UpdateScalingFactor();
            RaisePropertyChanged();
        }
    }
}
