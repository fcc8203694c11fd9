/*
 * Abstract base for marker grid columns, each of which holds a set of format objects keyed by
 * their concrete type. The constructor always adds an identity format (name, label, unit) and a
 * text format, and subclasses add more with AddFormat. Any change event from a format first runs
 * the OnPropertiesChanged hook and then the column's own PropertyChanged. The Properties property
 * gathers or applies settings across every format plus the subclass hooks. GetDescription writes
 * the column as XML, which MarkerColumnUtilities reads back. Subclasses supply GetRawValue and
 * OnGenerateDescription.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

using BraneRix.MarkerGridSheet.Formats;

namespace BraneRix.MarkerGridSheet {
    public abstract class MarkerColumn : IColumn {
        #region · Fields ·

        private object _tag;
        private readonly MarkerIdentityFormat _identity;
        private readonly MarkerTextFormat _textFormat;
        /// <summary>
        /// Keyed by the format's runtime type, so a column holds at most one format of each type.
        /// </summary>
        private readonly Dictionary<Type, MarkerFormat> _formats;
        private readonly MarkerModel _model;
        private IColumn[] _subColumns;
        private IColumn _parentColumn;

        #endregion
        #region · Constructor ·

        /// <summary>
        /// subColumns and parentColumn are stored as given and may be null.
        /// </summary>
        public MarkerColumn(string name, string label, string unit, IColumn[] subColumns, IColumn parentColumn, MarkerModel model) {
            _parentColumn = parentColumn;
            _subColumns = subColumns;
            _model = model;

            _identity = new MarkerIdentityFormat();
            _identity.Label = label;
            _identity.Identifier = name;
            _identity.Unit = unit;

            _textFormat = new MarkerTextFormat();

            _formats = new Dictionary<Type, MarkerFormat>();
            // Identity and text formats go in before any subclass constructor body runs, so every
            // column has both.
            AddFormat(_identity);
            AddFormat(_textFormat);
        }

        #endregion
        #region · MarkerColumn Members ·

        public event EventHandler<MarkerColumnEventArgs> PropertyChanged;

        public MarkerModel Model {
            get { return _model; }
        }

        public MarkerIdentityFormat Identity {
            get { return _identity; }
        }

        public MarkerTextFormat TextFormat {
            get { return _textFormat; }
        }

        public MarkerFormat[] Formats {
            get {
                // Copies into a new array, so callers cannot change the dictionary through the
                // result.
                MarkerFormat[] formats = new MarkerFormat[_formats.Values.Count];
                int cnt = 0;
                foreach (MarkerFormat format in _formats.Values) {
                    formats[cnt] = format;
                    ++cnt;
                }
                return formats;
            }
        }

        public bool HasFormat(Type formatType) {
            return _formats.ContainsKey(formatType);
        }

        public MarkerFormat GetFormat(Type formatType) {
            // Returns null when the column has no format of that exact type.
            return HasFormat(formatType) ? _formats[formatType] : null;
        }

        public void AddFormat(MarkerFormat format) {
            // Dictionary.Add throws ArgumentException if a format of the same type was already
            // added.
            _formats.Add(format.GetType(), format);
            format.PropertyChanged += format_PropertyChanged;
        }

        private void format_PropertyChanged(object sender, EventArgs e) {
            // The hook runs before subscribers are notified, so derived state such as a subclass's
            // units is already updated when they read it.
            OnPropertiesChanged();

            if (null != PropertyChanged) {
                // Passes -1 as the row index because a format change is not tied to one row.
                PropertyChanged(this, new MarkerColumnEventArgs(this, -1));
            }
        }

        protected virtual void OnPropertiesChanged() {

        }

        public virtual string Name {
            get { return _identity.Identifier; }
            set { _identity.Identifier = value; }
        }

        public virtual string Label {
            get { return _identity.Label; }
            set { _identity.Label = value; }
        }

        public object Tag {
            get { return _tag; }
            set { _tag = value; }
        }

        public virtual string Units {
            get { return _identity.Unit; }
            set { _identity.Unit = value; }
        }

        /// <summary>
        /// The interface view prefixes the unit with the SI prefix of the number format's
        /// DisplayScale; for example, a prefix "m" with unit "s" gives "ms". The setter stores the
        /// bare unit.
        /// </summary>
        string IColumn.Units {
              get {
                  var unitString = _identity.Unit;

                if (HasFormat(typeof (MarkerNumberFormat))) {
                    var formatter = (MarkerNumberFormat) GetFormat(typeof (MarkerNumberFormat));
                    unitString =  string.Format("{0}{1}", SIUnit.Prefix(formatter.DisplayScale), _identity.Unit);
                }
                return unitString;
            } 
            set {_identity.Unit = value;}
        }

        /// <summary>
        /// The system type of the value returned by GetValue (as a patch, returns Typeof(object).  This property MUST 
        /// be overridden by a concrete Column implementation that returns anything other than text in its GetValue
        /// method!
        /// </summary>
        public virtual Type DataType {
            get { return typeof (object); }
        }

        /// <summary>
        /// The getter builds a new bag on each call, filling it from every format and then the
        /// subclass hook. The setter ignores null and applies the bag in the same order.
        /// </summary>
        public PropertyBag Properties {
            get {
                PropertyBag properties = new PropertyBag();

                foreach (MarkerFormat format in _formats.Values) {
                    format.PopulateProperties(properties);
                }
                PopulateProperties(properties);

                return properties;
            }
            set {
                if (null != value) {
                    foreach (MarkerFormat format in _formats.Values) {
                        format.InitializeFromProperties(value);
                    }
                    InitializeFromProperties(value);
                }
            }
        }

        protected virtual void PopulateProperties(PropertyBag properties) {

        }

        protected virtual void InitializeFromProperties(PropertyBag properties) {

        }

        #endregion
        #region · IColumn Members ·

        public abstract object GetRawValue(int rowIndex);
        /// <summary>
        /// A double[] value yields one string per element, any other non-null value yields one
        /// string, and null yields a single empty string.
        /// </summary>
        public virtual string[] GetFormattedValues(int rowIdx) {
            var value = GetRawValue(rowIdx);
            if (value is double[]) {
                var values = value as double[];
                var textValues = new string[values.Length]; //for an array it makes sense to return another array
                for (var arrayIndex = 0; arrayIndex < values.Length; arrayIndex++)
                    textValues[arrayIndex] = values[arrayIndex].ToString();
                return textValues;
            }
            return value != null ? new[] { GetRawValue(rowIdx).ToString() } : new[] { string.Empty };
        }

        #endregion
        #region · Serialization/Deserialization

        /// <summary>
        /// The root element is named after the concrete class, and
        /// MarkerColumnUtilities.CreateColumn uses that name to choose the factory. Identity and
        /// text formats are written first, then the subclass's own formats.
        /// </summary>
        public string GetDescription() {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartElement(GetType().Name);
            _identity.GenerateDescription(writer);
            _textFormat.GenerateDescription(writer);

            OnGenerateDescription(writer);

            writer.WriteEndElement();

            return stringWriter.GetStringBuilder().ToString();
        }

        protected double GetUnitScaling(SIUnit.Scale scale) {
            double scaling = SIUnit.Scaling(scale);
            // Squares the scaling for units ending in "2"; for example, a scaling of 0.001 becomes
            // 0.000001.
            if (Units.EndsWith("2")) {
                scaling = Math.Pow(scaling, 2.0);
            }
            return scaling;
        }

        protected abstract void OnGenerateDescription(XmlTextWriter writer);

        #endregion

        #region IColumn

        public IColumn[] SubColumns {
            get { return _subColumns; }
        }

        public IColumn ParentColumn {
            get { return _parentColumn; }
        }

        #endregion
    }

    /// <summary>
    /// Event arguments carrying an array of columns.
    /// </summary>
    public sealed class MarkerColumnArgs : EventArgs {
        private readonly IColumn[] _columns;

        public MarkerColumnArgs(IColumn[] columns) {
            _columns = columns;
        }

        public IColumn[] Columns {
            get { return _columns; }
        }
    }
}
