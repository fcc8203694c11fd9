/*
 * Pairs a UID with a value and maps both to database record fields through IDbSerializable; Keys
 * stores these by UID and uses Clone for copies.
 */
using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing
{
	/// <summary>
	/// A key
	/// </summary>
    public class Key : IDbSerializable
    {
        private string uid;
        private string value;

        /// <summary>
        /// Leaves both fields null until ReadFrom fills them from a record.
        /// </summary>
        public Key()
        {
        }

        public Key(string uid, string value)
        {
            SetUID(uid);
            SetValue(value);
        }

        #region Properties

        public string UID
        {
            get { return this.uid; }
        }

        /// <summary>
        /// Setters are private, so after construction only ReadFrom changes a key.
        /// </summary>
        private void SetUID(string uid)
        {
            this.uid = uid;
        }

        public string Value
        {
            get { return this.value; }
        }

        private void SetValue(string value)
        {
            this.value = value;
        }

        #endregion

        internal Key Clone()
        {
            // Returns a new Key with the same two strings; strings are immutable, so the copy does
            // not change with the source.
            return new Key(UID, Value);
        }

        #region IDbSerializable Members

        /// <summary>
        /// Gets the schema definition of the object.
        /// </summary>
        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema ret = new DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764560));

            // The UID field shares its resolved name with the identifier field in AssemblyPlugin,
            // and the value field shares its name with the one in AssemblyProperty; WriteTo and
            // ReadFrom use these same names.
            ret.AddField(StringDecoder.ResolveString(-1565764350), FieldType.Text);
            ret.AddField(StringDecoder.ResolveString(-1565764160), FieldType.Text);

            return ret;
        }

        /// <summary>
        /// Serializes the object into a provided record.
        /// </summary>
        void IDbSerializable.WriteTo(Record record)
        {
            record[StringDecoder.ResolveString(-1565764350)] = UID;
            record[StringDecoder.ResolveString(-1565764160)] = Value;
        }

        /// <summary>
        /// Repopulates the object from a given record.
        /// </summary>
        void IDbSerializable.ReadFrom(Record record)
        {
            SetUID(record[StringDecoder.ResolveString(-1565764350)].ToString());
            SetValue(record[StringDecoder.ResolveString(-1565764160)].ToString());
        }

        #endregion
    }
}
