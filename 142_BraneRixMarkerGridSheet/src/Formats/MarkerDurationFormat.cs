using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Resources;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Scaling, Unit and FormatString are always derived from the duration format by
    /// UpdateScalingFactor. Every write to _durationFormat must be followed by that call, or the
    /// three fall out of step.
    /// </summary>
    public class MarkerDurationFormat : MarkerFormat
    {

        public enum DurationFormat
        {
            Seconds,
            Minutes,
            Hours
        }

        private DurationFormat _durationFormat;
        public MarkerDurationFormat() : this(DurationFormat.Seconds)
        {
        }


        private double _scaling = 1;                 //Multiplication factor for current _durationFormat, computed in _updateScalingFactor()
        private string _unit = Strings.Second;       //Unit string for current _durationFormat, computed in _updateScalingFactor()
        private string _formatString = "N2";          //_formatString has been added here for faster performing update. The format string used to be recalculated each time a double is formatted on the grid.

        public MarkerDurationFormat(DurationFormat durationFormat)
        {
            _durationFormat = durationFormat;
            UpdateScalingFactor();
        }

        public DurationFormat Format
        {
            get => _durationFormat;
            set
            {

                // Setting the same value recomputes nothing, and this setter never raises a change
                // notification. Callers such as the editor UI raise it themselves.
                if (_durationFormat != value)
                {
                    _durationFormat = value;
                    UpdateScalingFactor();
                }
            }
        }

        public double Scaling => _scaling;

        public string Unit => _unit;

        public string FormatString => _formatString;


        private void UpdateScalingFactor()
        {
            _scaling = 1;   //_scaling' default value = 1

            //Scaling remains 1 for seconds, as seconds are the internal format of the database.
            _unit = Strings.Second;      //Unit string varies, value is used in situations when Columns are exported and need to know metric unit of Grid Column 
            _formatString = "N2";        //Chosen format string is Number (N) with two decimal places, "N2".

            // Seconds defaults are set first, so any value not handled below, including an
            // undefined enum value, formats as seconds. Example: 5400 s under Hours is 5400 ×
            // 1/3600 = 1.5, shown as "1.5".
            switch (Format)
            {
                case DurationFormat.Minutes:
                    _scaling = 1.0/60;                      // 1/60 = 0,0166666666666667
                    _unit = Strings.Minute;                  //Minute unit
                    _formatString = "N3";                   // N3 is Number (N) with three decimal places, useful when goes from 1.131 to 1.132 minutes, in seconds this is 68 and 69s, that's visually the same as 1.13. 
                    break;
                case DurationFormat.Hours:
                    _scaling = 1.0/3600;                    // 1/3600 = 0,000277777777777778
                    _unit = Strings.Hour;                    //Hour unit
                    _formatString = "G3";                   // G3 instead of N3 forces the usage of scientific notation when necessary. E.g. // 0.000041  would be "4.1E-05"
                    break;
            }
        }

        public override void Apply(MarkerFormat format)
        {
            if (format != null && format is MarkerDurationFormat )
            {
                var durationFormat = format as MarkerDurationFormat;

                // The field is written directly, bypassing the change check, so recompute and
                // notification happen even when the format is unchanged.
                _durationFormat = durationFormat.Format;

                UpdateScalingFactor();

                RaisePropertyChanged();
            }
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            // The enum member name is written and read back with Enum.Parse, so renaming a member
            // breaks saved descriptions.
            writer.WriteElementString("DurationFormat", _durationFormat.ToString());
            writer.WriteEndElement();
        }

        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            // A missing element keeps the current format but still recomputes and notifies.
            if (node["DurationFormat"] != null)
            {
                // Text that is not a member name throws ArgumentException. Numeric text parses
                // even if no member has that value.
                _durationFormat = (DurationFormat)System.Enum.Parse(typeof(DurationFormat), node["DurationFormat"].InnerText);
            }

            UpdateScalingFactor();

            RaisePropertyChanged();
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
                // A missing or wrongly typed value keeps the current format.
                if (properties.ValueExists("DurationFormat", typeof(DurationFormat)))
                {
                    _durationFormat = (DurationFormat)properties["DurationFormat"];
                }

                UpdateScalingFactor();

                RaisePropertyChanged();
            }
        }
    }
}
