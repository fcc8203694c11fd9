using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing
{
	/// <summary>
	/// An assembly property
	/// </summary>
    public class AssemblyProperty : IComparable<AssemblyProperty>, IDbSerializable
    {
        private string name;
        private string value;

        /// <summary>
        /// Used when repopulating from a record; Name and Value stay null until ReadFrom runs.
        /// </summary>
        public AssemblyProperty() { }

        public AssemblyProperty(string name, string value)
        {
            SetName(name);
            SetValue(value);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The name.</param>
        private void SetName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void SetValue(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">Other.</param>
        /// <returns>The comparison value.</returns>
        public int CompareTo(AssemblyProperty other)
        {
            // Ordering is by name first and value second; either being null throws.
            int result = Name.CompareTo(other.Name);
            if (result != 0)
                return result;
            result = Value.CompareTo(other.Value);
            return result;
        }

        #region IDbSerializable Members

        /// <summary>
        /// Gets the schema definition of the object.
        /// </summary>
        public DbSchema GetSchema()
        {
            // Shares its first schema argument with the other stored licence types and differs
            // only in the second.
            DbSchema ret = new DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764254));

            ret.AddField(StringDecoder.ResolveString(-1565764206), FieldType.Text);
            ret.AddField(StringDecoder.ResolveString(-1565764160), FieldType.Text);

            return ret;
        }

        /// <summary>
        /// Serializes the object into a provided record.
        /// </summary>
        public void WriteTo(Record record)
        {
            record[StringDecoder.ResolveString(-1565764206)] = Name;
            record[StringDecoder.ResolveString(-1565764160)] = Value;
        }

        /// <summary>
        /// Repopulates the object from a given record.
        /// </summary>
        public void ReadFrom(Record record)
        {
            // Both fields are read with ToString, so a record missing either value throws instead
            // of producing null.
            SetName(record[StringDecoder.ResolveString(-1565764206)].ToString());
            SetValue(record[StringDecoder.ResolveString(-1565764160)].ToString());
        }

        #endregion
    }
}
