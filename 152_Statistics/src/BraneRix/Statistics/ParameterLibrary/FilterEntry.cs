/*
 * Stores one filter condition as a kind plus a text input, saves it as a record of two string
 * fields, and orders entries by kind and then input so that Recipe can compare its entry lists one
 * element at a time.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Statistics.ParameterLibrary
{
    public class FilterEntry : IDbSerializable, IComparable<FilterEntry>
    {
        private FilterType type;
        private string input;
        /// <summary>
        /// Leaves both fields unset; ReadFrom fills them when the entry is loaded from a record.
        /// </summary>
        public FilterEntry()
        {
        }
        public FilterEntry(FilterType type, string input)
        {
            this.type = type;
            this.input = input;
        }
        public FilterType Type
        {
            get
            {
                return this.type;
            }
        }
        public string Input
        {
            get
            {
                return this.input;
            }
        }
        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema s = new DbSchema(k.ce(-408936607), k.ce(-408936623));
            s.AddField(k.ce(-408936634), FieldType.CurrentString);
            s.AddField(k.ce(-408936525), FieldType.CurrentString);
            return s;
        }
        void IDbSerializable.WriteTo(Record r)
        {
            r[k.ce(-408936634)] = this.type.ToString();
            // Input must be non-null here, since ToString is called on it.
            r[k.ce(-408936525)] = this.input.ToString();
        }

        void IDbSerializable.ReadFrom(Record r)
        {
            // The kind is stored by its enum name, so Enum.Parse fails on any name that is not a
            // FilterType member.
            this.type = (FilterType)System.Enum.Parse(typeof(FilterType), r[k.ce(-408936634)].ToString());
            this.input = r[k.ce(-408936525)].ToString();
        }
        public int CompareTo(FilterEntry other)
        {
            // Enum comparison follows declaration order, so a ByMarker entry sorts before any
            // BySignal entry whatever the inputs.
            int c = this.type.CompareTo(other.type);
            if (c == 0)
            {
                c = input.CompareTo(other.input);
            }
            return c;
        }
    }
}
