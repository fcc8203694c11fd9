// Written from its callers: NumberFormat (the grid's column format of the same job), on MarkerFormat base.
using System;
using System.Xml;

using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Controls how a column's numbers are shown. NumberFormatString is derived from the format and
    /// the decimal places.
    /// </summary>
    public class MarkerNumberFormat : MarkerFormat
    {
        /// <summary>
        /// The defaults give the format string "g4".
        /// </summary>
        public MarkerNumberFormat() : this(4, SIUnit.Scale.none, NumberFormats.General)
        {
        }

        public MarkerNumberFormat(int decimalPlaces, SIUnit.Scale displayScale, NumberFormats numberFormat)
        {
            _decimalPlaces = decimalPlaces;
            _displayScale = displayScale;
            _numberFormat = numberFormat;
            UpdateNumberFormatString();
        }

        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; UpdateNumberFormatString(); }
        }

        /// <summary>
        /// The scale is not part of the format string, so this setter does not rebuild it.
        /// </summary>
        public SIUnit.Scale DisplayScale
        {
            get { return _displayScale; }
            set { _displayScale = value; }
        }

        public NumberFormats NumberFormatter
        {
            get { return _numberFormat; }
            set { _numberFormat = value; UpdateNumberFormatString(); }
        }

        /// <summary>
        /// This is kept in step by the DecimalPlaces and NumberFormatter setters, Apply, and both
        /// load paths.
        /// </summary>
        public string NumberFormatString
        {
            get { return _numberFormatString; }
        }

        private int _decimalPlaces;
        private SIUnit.Scale _displayScale;
        private string _numberFormatString;
        private NumberFormats _numberFormat;

        /// <summary>
        /// This builds a standard .NET numeric format string. For example, Fixed_point with 2 gives
        /// "f2", Number with 3 gives "n3", and Scientific with 4 gives "e4". With General, the
        /// digit count is significant digits, so "g4" shows 123.456 as "123.5".
        /// </summary>
        public void UpdateNumberFormatString()
        {
            string formatString = string.Empty;
            switch (_numberFormat)
            {
                case MarkerNumberFormat.NumberFormats.Number:
                    formatString = "n";
                    break;

                case MarkerNumberFormat.NumberFormats.Fixed_point:
                    formatString = "f";
                    break;

                case MarkerNumberFormat.NumberFormats.Scientific:
                    formatString = "e";
                    break;

                default:
                    formatString = "g";
                    break;
            }

            formatString += _decimalPlaces.ToString();
            _numberFormatString = formatString;
        }

        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerNumberFormat)
            {
                MarkerNumberFormat formatter = (format as MarkerNumberFormat);
                _decimalPlaces = formatter.DecimalPlaces;
                _displayScale = formatter.DisplayScale;
                _numberFormat = formatter.NumberFormatter;
                UpdateNumberFormatString();

                RaisePropertyChanged();
            }

        }

        public enum NumberFormats
        {
            General,
            Number,
            Fixed_point,
            Scientific
        }

        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("DecimalPlaces", _decimalPlaces.ToString());
            writer.WriteElementString("DisplayScale", _displayScale.ToString());
            writer.WriteElementString("MarkerNumberFormat", _numberFormat.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// int.Parse and Enum.Parse throw on bad text. Missing elements keep their current values,
        /// and the format string is rebuilt either way.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node["DecimalPlaces"] != null)
            {
                _decimalPlaces = int.Parse(node["DecimalPlaces"].InnerText);
            }

            if (node["DisplayScale"] != null)
            {
                _displayScale = (SIUnit.Scale)Enum.Parse(typeof(SIUnit.Scale),node["DisplayScale"].InnerText);
            }

            if (node["MarkerNumberFormat"] != null)
            {
                _numberFormat = (NumberFormats)Enum.Parse(typeof(NumberFormats),node["MarkerNumberFormat"].InnerText);
            }

            UpdateNumberFormatString();
            RaisePropertyChanged();
        }

        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["NumberDecimalPlaces"] = _decimalPlaces;
                properties["NumberDisplayScale"] = _displayScale;
                properties["MarkerNumberFormat"] = _numberFormat;
            }

        }

        /// <summary>
        /// A missing key or one of the wrong type leaves that field unchanged. The format string is
        /// rebuilt and the notice raised regardless.
        /// </summary>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("NumberDecimalPlaces") && properties["NumberDecimalPlaces"] is int)
                {
                    _decimalPlaces = (int)properties["NumberDecimalPlaces"];
                }

                if (properties.ValueExists("NumberDisplayScale") && properties["NumberDisplayScale"] is SIUnit.Scale)
                {
                    _displayScale = (SIUnit.Scale)properties["NumberDisplayScale"];
                }

                if (properties.ValueExists("MarkerNumberFormat") && properties["MarkerNumberFormat"] is NumberFormats)
                {
                    _numberFormat = (NumberFormats)properties["MarkerNumberFormat"];
                }

                UpdateNumberFormatString();
                RaisePropertyChanged();
            }
        }


    }
}
