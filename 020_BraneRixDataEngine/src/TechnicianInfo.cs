/*
 * Holds a technician's full name and notes. Save and Load write and read them as the
 * "TechnicianInfo" property set in an IData store through Properties, and Clone copies the two
 * values.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class TechnicianInfo : ITechnicianInfo
    {
        private static class Schema
        {
            internal const string FullName = "FullName";
            internal const string Notes = "Notes";
            internal const string PropertyName = "TechnicianInfo";
        }

        public TechnicianInfo()
        {
            // Starts both values as empty strings, so Save never writes null here unless a caller
            // sets one.
            FullName = string.Empty;
            Notes = string.Empty;
        }

        public TechnicianInfo(ITechnicianInfo other)
        {
            FullName = other.FullName;
            Notes = other.Notes;
        }

        public string FullName { get; set; }
        public string Notes { get; set; }

        public ITechnicianInfo Clone()
        {
            return new TechnicianInfo(this);
        }

        public void Save(IData data)
        {
            // Builds a fresh set, so both keys are written on every save.
            Properties p = new Properties(Schema.PropertyName);

            p.Add(Schema.FullName, FieldType.String, this.FullName);
            p.Add(Schema.Notes, FieldType.String, this.Notes);

            p.Save(data);
        }

        public void Load(IData data)
        {
            Properties p = Properties.Load(data, Schema.PropertyName);

            // Each value is taken only if stored as a string. A missing key keeps the current
            // value.
            if (p.ValueExists(Schema.FullName, FieldType.String))
                this.FullName = (string)p[Schema.FullName];
            if (p.ValueExists(Schema.Notes, FieldType.String))
                this.Notes = (string)p[Schema.Notes];
        }
    }
}
