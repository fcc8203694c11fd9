/*
 * Stores an identifier and an excluded flag and moves them to and from a database record through
 * the IDbSerializable schema; instances sort by identifier alone.
 */
using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing
{
    public class AssemblyPlugin : IComparable<AssemblyPlugin>, IDbSerializable
    {
        private string identifier;
        private bool excluded;

        /// <summary>
        /// Used when the object is to be filled by ReadFrom; until then the identifier is null and
        /// CompareTo on it would throw NullReferenceException.
        /// </summary>
        public AssemblyPlugin() { }

        public AssemblyPlugin(string identifier, bool excluded)
        {
            this.identifier = identifier;
            this.excluded = excluded;
        }

        public string Identifier
        {
            get { return identifier; }
        }

        public bool Excluded
        {
            get { return excluded; }
        }

        /// <summary>
        /// Gets the schema definition of the object.
        /// </summary>
        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema ret = new DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764328));

            // WriteTo and ReadFrom use these same two field names, so a record written by one is
            // read back by the other.
            ret.AddField(StringDecoder.ResolveString(-1565764350), FieldType.Text);
            ret.AddField(StringDecoder.ResolveString(-1565764237), FieldType.Bool);

            return ret;
        }

        /// <summary>
        /// Serializes the object into a provided record.
        /// </summary>
        void IDbSerializable.WriteTo(Record record)
        {
            record[StringDecoder.ResolveString(-1565764350)] = identifier;
            record[StringDecoder.ResolveString(-1565764237)] = excluded;
        }

        /// <summary>
        /// Repopulates the object from a given record.
        /// </summary>
        void IDbSerializable.ReadFrom(Record record)
        {
            identifier = record[StringDecoder.ResolveString(-1565764350)].ToString();
            // The flag is read through record.Boolean rather than ToString, in line with the Bool
            // field type declared in the schema.
            excluded = record.Boolean(StringDecoder.ResolveString(-1565764237));
        }

        int IComparable<AssemblyPlugin>.CompareTo(AssemblyPlugin other)
        {
            // string.CompareTo is culture-sensitive; Excluded plays no part, so two plugins that
            // differ only in that flag compare equal.
            return this.identifier.CompareTo(other.identifier);
        }
    }
}
