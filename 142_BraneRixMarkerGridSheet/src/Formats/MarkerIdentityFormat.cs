// Written from its callers: IdentityFormat (the grid's column format of the same job), on MarkerFormat base.
using System.Xml;

using Lorvitor.ComponentModel;

namespace BraneRix.MarkerGridSheet.Formats
{
    /// <summary>
    /// Holds a column's identifier, label and unit, plus flags that lock each one against editing.
    /// </summary>
    public class MarkerIdentityFormat : MarkerFormat
    {
        private string _identifier = string.Empty;
        private string _unit = string.Empty;
        private string _label = string.Empty;

        private bool _labelReadOnly;
        private bool _identifierReadOnly;
        private bool _unitReadOnly;

        public MarkerIdentityFormat()
        {
            _identifier = string.Empty;
            _unit = string.Empty;
            _label = string.Empty;

            _labelReadOnly = false;
            _identifierReadOnly = false;
            _unitReadOnly = false;
        }

        public string Identifier
        {
            get
            {
                return _identifier;
            }

            set
            {
                _identifier = value;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }

            set
            {
                _label = value;
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// Lock LabelReadOnly
        /// </summary>
        public bool LabelReadOnly
        {
            get { return _labelReadOnly; }
            set { _labelReadOnly = value; }

        }

        /// <summary>
        /// Lock IdentifierReadOnly
        /// </summary>
        public bool IdentifierReadOnly
        {
            get { return _identifierReadOnly; }
            set { _identifierReadOnly = value; }

        }

        /// <summary>
        /// Lock UnitReadOnly
        /// </summary>
        public bool UnitReadOnly
        {
            get { return _unitReadOnly; }
            set { _unitReadOnly = value; }

        }

        /// <summary>
        /// Apply copies the read-only flags too, unlike the XML and property-bag paths.
        /// </summary>
        public override void Apply(MarkerFormat format)
        {
            if (format is MarkerIdentityFormat)
            {
                MarkerIdentityFormat identityformatter = (format as MarkerIdentityFormat);
                _identifier = identityformatter.Identifier;
                _unit = identityformatter.Unit;
                _label = identityformatter.Label;

                _labelReadOnly = identityformatter.LabelReadOnly;
                _identifierReadOnly = identityformatter.IdentifierReadOnly;
                _unitReadOnly = identityformatter.UnitReadOnly;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Only the three strings are written here. The read-only flags are not saved, so after a
        /// load they keep their current values, which are false on a new instance.
        /// </summary>
        internal override void GenerateDescription(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Identifier", _identifier);
            writer.WriteElementString("Label", _label);
            writer.WriteElementString("Unit", _unit);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A missing element keeps the current value, while an empty element sets an empty string.
        /// </summary>
        internal override void InitializeFromDescription(XmlNode node, MarkerGridSheet sheet)
        {
            if (node["Identifier"] != null)
            {
                _identifier = node["Identifier"].InnerText;
            }

            if (node["Label"] != null)
            {
                _label = node["Label"].InnerText;
            }

            if (node["Unit"] != null)
            {
                _unit = node["Unit"].InnerText;
            }

            RaisePropertyChanged();
        }

        /// <summary>
        /// The bag keys carry a "Column" prefix that the XML element names lack, and they must
        /// match InitializeFromProperties.
        /// </summary>
        internal override void PopulateProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                properties["ColumnIdentifier"] = _identifier;
                properties["ColumnLabel"] = _label;
                properties["ColumnUnit"] = _unit;
            }
        }

        /// <summary>
        /// Any key that is missing or holds a non-string value leaves that field unchanged.
        /// </summary>
        internal override void InitializeFromProperties(PropertyBag properties)
        {
            if (properties != null)
            {
                if (properties.ValueExists("ColumnIdentifier") && properties["ColumnIdentifier"] is string)
                {
                    _identifier =  (string)properties["ColumnIdentifier"];
                }

                if (properties.ValueExists("ColumnLabel") && properties["ColumnLabel"] is string)
                {
                    _label = (string)properties["ColumnLabel"];
                }

                if (properties.ValueExists("ColumnUnit") && properties["ColumnUnit"] is string)
                {
                    _unit = (string)properties["ColumnUnit"];
                }

                RaisePropertyChanged();
            }
        }
    }
}
