/*
 * Holds a parameter definition string with its filter entries, saves them as a record whose
 * entries go out as child FilterEntry records, and orders recipes so that equal ones compare as
 * zero.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.Statistics.ParameterLibrary
{
    public class Recipe : IDbSerializable, IComparable<Recipe>
    {
        private string definition;
        private FilterEntry[] entries;
        /// <summary>
        /// Leaves entries null until ReadFrom runs, so CompareTo needs a recipe that was loaded or
        /// built with the other constructor.
        /// </summary>
        public Recipe()
        {
        }
        public Recipe(string definition, params FilterEntry[] entries)
        {
            this.definition = definition;
            this.entries = entries;
        }
        public string Definition
        {
            get
            {
                return this.definition;
            }
        }
        public FilterEntry[] Entries
        {
            get
            {
                return this.entries;
            }
        }
        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema s = new DbSchema(k.ce(-408936607), k.ce(-408936499));
            s.AddField(k.ce(-408936904), FieldType.CurrentString);
            s.HasMany<FilterEntry>();
            return s;
        }
        void IDbSerializable.WriteTo(Record r)
        {
            r[k.ce(-408936904)] = this.definition;
            // HasMany in GetSchema declares the child entries that WriteMany writes here and that
            // ChildRecordsAsObjects reads back.
            r.WriteMany<FilterEntry>(this.entries);
        }
        void IDbSerializable.ReadFrom(Record r)
        {
            definition = r[k.ce(-408936904)].ToString();
            entries = new List<FilterEntry>(r.ChildRecordsAsObjects<FilterEntry>()).ToArray();
        }
        public int CompareTo(Recipe other)
        {
            // Orders by definition, then entry count, then entries pairwise; for example, with
            // equal definitions a recipe with one entry sorts before one with two, whatever the
            // entries hold.
            int c = definition.CompareTo(other.definition);
            if (c == 0)
            {
                c = entries.Length.CompareTo(other.entries.Length);
                if (c == 0)
                {
                    // The counts are equal here, so indexing other.entries stays in range.
                    for (int i = 0; i < entries.Length; i++)
                    {
                        c = entries[i].CompareTo(other.entries[i]);
                        if (c != 0)
                        {
                            break;
                        }
                    }
                }
            }
            return c;
        }
    }
}
