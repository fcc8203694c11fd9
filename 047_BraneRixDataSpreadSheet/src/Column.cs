/*
 * Base class for spreadsheet columns. It keeps a set of formats keyed by their concrete type,
 * starting with the identity format that holds the column's identifier, label and unit. Each added
 * format's change event is forwarded first to the virtual OnPropertiesChanged, then to this
 * column's PropertyChanged with row index -1. Derived classes supply raw values, the data type and
 * their own format XML. This class turns values into strings, builds the XML description and
 * exposes all formats together as a property bag.
 */
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;

namespace BraneRix.DataSpreadSheet
{
    public abstract class Column : IColumn
    {
        #region Member Variables

        private object _tag;
        /// <summary>
        /// Null until set through the internal Manager property; derived columns that read rows
        /// through it depend on that assignment.
        /// </summary>
        private SignalGridManager _manager;
        private IdentityFormat _identityFormat;
        private SignalGridModel _parent;
        /// <summary>
        /// Holds one format per concrete type: AddFormat uses Dictionary.Add, so adding a second
        /// format of the same type throws ArgumentException.
        /// </summary>
        private Dictionary<Type, ColumnFormat> _formats;

        #endregion // Member Variables

        #region Construction

        public Column(string name, string label, string unit, SignalGridModel parent)
        {
            _parent = parent;
            _formats = new Dictionary<Type, ColumnFormat>();

            _tag = null;
            _manager = null;

            // Create the identity format header
            _identityFormat = new IdentityFormat();
            _identityFormat.Identifier = name;
            _identityFormat.Label = label;
            _identityFormat.Unit = unit;
            // The identity format goes through AddFormat like any other, so its changes are
            // forwarded the same way.
            AddFormat(_identityFormat);
        }

        #endregion // Construction

        #region Events

        public event System.EventHandler<ColumnEventArgs> PropertyChanged;

        #endregion // Events

        #region Properties

        public SignalGridModel Parent
        {
            get { return _parent; }
        }

        public override string ToString()
        {
            return Name;
        }

        protected IdentityFormat Identity
        {
            get { return _identityFormat; }
        }

        internal SignalGridManager Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        public ColumnFormat[] Formats
        {
            get
            {
                // Copies the formats into a new array in the dictionary's enumeration order, so
                // callers cannot alter the column's set.
                var formats = new ColumnFormat[_formats.Values.Count];

                var idx = 0;
                foreach (var format in _formats.Values)
                {
                    formats[idx] = format;
                    ++idx;
                }

                return formats;
            }
        }

        #endregion // Properties

        #region Structures

        public bool HasFormat(Type formatType)
        {
            return _formats.ContainsKey(formatType);
        }

        public ColumnFormat GetFormat(Type formatType)
        {
            return HasFormat(formatType) ? _formats[formatType] : null;
        }

        public void AddFormat(ColumnFormat format)
        {
            // The key is the runtime type, so GetFormat(typeof(NumberFormat)) finds a NumberFormat
            // but not a subclass, which is stored under its own type.
            _formats.Add(format.GetType(), format);

            // We want to know when property of this Column has changed
            format.PropertyChanged += format_PropertyChanged;
        }

        void format_PropertyChanged(object sender, System.EventArgs e)
        {
            // Derived state such as Units is refreshed before listeners hear of the change, so
            // they see the updated column.
            OnPropertiesChanged();

            if (PropertyChanged != null)
            {
                PropertyChanged(this,
                    new ColumnEventArgs(this, -1/* Index not known at this level */ ));
            }
        }
        #endregion // Structures

        #region IColumn

        public string Units
        {
            get
            {
                return _identityFormat.Unit;
            }
            set
            {
                _identityFormat.Unit = value;
            }
        }

        public string Name
        {
            get
            {
                return _identityFormat.Identifier;
            }
            set
            {
                _identityFormat.Identifier = value;
            }
        }

        public virtual string Label
        {
            get
            {
                return _identityFormat.Label;
            }
            set
            {
                _identityFormat.Label = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        public virtual string[] GetFormattedValues(int rowIdx)
        {
            var value = GetRawValue(rowIdx);
            // Add hard coded support for double []
            if (value is double[])
            {
                var array = value as double[];
                var arrayStrings = new string[array.Length];
                for (var i = 0; i < array.Length; i++)
                    arrayStrings[i] = array[i].ToString();
                return arrayStrings;
            }
            // Any other non-null value gives one string from ToString; null gives a single empty
            // string.
            if (value != null)
            {
                return new[] { GetRawValue(rowIdx).ToString() };
            }

            return new[] { string.Empty };
        }

        #endregion // IColumn

        #region Column Methods

        public abstract bool NeedsEpochDuration { get; }

        public abstract object GetRawValue(int rowIdx);
        protected virtual void OnPropertiesChanged()
        {
            // Allow derived to get notified
        }

        public string GetDescription()
        {
            // The root element is named after the runtime class, for example BoutColumn. That name
            // is the key ColumnUtilities.CreateColumn uses to pick the factory when the
            // description is read back.
            var textWriter = new System.IO.StringWriter();
            var writer = new XmlTextWriter(textWriter);

            // Indented for readability
            writer.Formatting = System.Xml.Formatting.Indented;
            //
            // If this is being changed please use a migration!
            //

            writer.WriteStartElement(GetType().Name);

            // Identity pattern is Required
            _identityFormat.GenerateDescription(writer);

            // Classes can be optional
            OnGenerateDescription(writer);

            writer.WriteEndElement();

            return textWriter.GetStringBuilder().ToString();
        }

        protected abstract void OnGenerateDescription(XmlTextWriter writer);
        public abstract System.Type DataType { get; }

        #endregion
        #region IColumn
        string IColumn.Units
        {
            get
            {
                // Unlike the public Units, the IColumn view adds the prefix of the number format's
                // display scale in front of the unit when the column has a NumberFormat.
                var scale = _identityFormat.Unit;

                if (HasFormat(typeof(NumberFormat)))
                {
                    var format = (NumberFormat)GetFormat(typeof(NumberFormat));

                    // Get the rescale prefix from the user scale
                    scale = string.Format("{0}{1}",
                        SIUnit.Prefix(format.DisplayScale), _identityFormat.Unit);
                }

                return scale;
            }
            // Setting stores the value directly as the bare unit.
            set
            {
                _identityFormat.Unit = value;
            }
        }

        public PropertyBag Properties
        {
            get
            {
                // Each format fills the fresh bag first, then the column adds its own entries.
                var properties = new PropertyBag();

                var the_formats = _formats.Values;
                foreach (var format in the_formats)
                {
                    format.PopulateProperties(properties);
                }

                PopulateProperties(properties);

                return properties;
            }
            set
            {
                // A null bag is ignored; otherwise formats are initialised before the column, in
                // the same order in which the getter fills the bag.
                if (value != null)
                {
                    var the_formats = _formats.Values;
                    foreach (var format in the_formats)
                    {
                        format.InitializeFromProperties(value);
                    }

                    InitializeFromProperties(value);
                }
            }
        }

        /// <summary>
        /// Hooks for columns with state outside their formats; both are empty by default.
        /// </summary>
        protected virtual void PopulateProperties(PropertyBag properties) { }

        protected virtual void InitializeFromProperties(PropertyBag properties) { }

        #endregion

        #region Utility Methods
        /// <summary>
        /// Returns scaling from the unit for the given scale
        /// 
        /// For units with power == 2 the unit scaling is also elevated with power 2
        /// E.g.uV2 -> for units with power <code>2</code> return the squared unit scaling
        /// 
        /// If e.g. scale is kilo Scaling is 1000 and scaling is 1000000 for units with power 2
        /// </summary>
        /// <param name="scale"></param>
        /// <returns></returns>
        protected double GetUnitScaling(SIUnit.Scale scale)
        {
            // Reads the bare unit from the identity format. An empty unit only trips the assertion
            // in debug builds, and release builds return the plain scaling.
            Debug.Assert(Units.Length > 0);

            var scaling = SIUnit.Scaling(scale);
            if (Units.EndsWith("2"))
            {
                scaling = Math.Pow(scaling, 2);
            }
            return scaling;
        }
        #endregion Utility Methods
    }
}
