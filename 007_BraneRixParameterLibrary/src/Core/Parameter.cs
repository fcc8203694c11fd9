/*
 * Holds one parameter's label, definition, unit, category and description. Instances sort by
 * definition. Through IDbSerializable, the five text fields map to and from records that use the
 * same field names as the schema.
 */
using BraneRix.ComponentModel;
using System;

namespace BraneRix.ParameterLibrary.Core
{
    public class Parameter : IComparable<Parameter>, IDbSerializable
    {
        /// <summary>
        /// Unit and description start empty, while label, definition and category start null.
        /// </summary>
        public Parameter()
        {
            _unit = string.Empty;
            _description = string.Empty;
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public string Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #region IComparable<Parameter> Members

        /// <summary>
        /// This instance's definition must be non-null; a null other.Definition compares as
        /// smaller, so it sorts first.
        /// </summary>
        public int CompareTo(Parameter other)
        {
            return _definition.CompareTo(other.Definition);
        }

        #endregion

        #region IDbSerializable Members

        /// <summary>
        /// The field names declared here must match the keys used in WriteTo and ReadFrom.
        /// </summary>
        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("parameter", "definition");
            schema.AddField("definition", FieldType.Text);
            schema.AddField("label", FieldType.Text);
            schema.AddField("unit", FieldType.Text);
            schema.AddField("description", FieldType.Text);
            schema.AddField("category", FieldType.Text);

            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["definition"] = _definition;
            record["label"] = _label;
            record["unit"] = _unit;
            record["description"] = _description;
            record["category"] = _category;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // The as cast turns any non-string value into null instead of throwing, so unit and
            // description can become null here despite the constructor defaults.
            _definition = record["definition"] as String;
            _label = record["label"] as String;
            _unit = record["unit"] as String;
            _description = record["description"] as String;
            _category = record["category"] as String;
        }

        #endregion

        private string _definition;
        private string _label;
        private string _unit;
        private string _description;
        private string _category;
    }
}
