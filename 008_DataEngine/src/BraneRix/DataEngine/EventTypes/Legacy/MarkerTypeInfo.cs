/*
 * Holds the descriptive fields of a marker type as plain strings and maps them to and from a
 * database record through IDbSerializable. The outer MarkerTypeInfo class only contains the nested
 * Info class. GetSchema declares the fields of the "MarkerTypes" schema, WriteTo copies each
 * property into a record under those field names, and ReadFrom copies them back, so all three
 * methods must use the same names.
 */
using System;
using Lorvitor.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.DataEngine.EventTypes.Legacy
{
    public class MarkerTypeInfo
    {
        /// <summary>
        /// Stores six strings with no validation, and any of them may be null.
        /// </summary>
        public class Info : IDbSerializable
        {
            string _classification;
            string _parent;
            string _location;
            string _locationType;
            string _locationGroup;
            string _properties;
            public Info()
            {
            }

            public string Classification
            {
                get { return _classification; }
                set { _classification = value; }
            }

            public string Parent
            {
                get { return _parent; }
                set { _parent = value; }
            }
            

            public string Location
            {
                get { return _location; }
                set { _location = value; }
            }
            

            public string LocationType
            {
                get { return _locationType; }
                set { _locationType = value; }
            }

            public string LocationGroup
            {
                get { return _locationGroup; }
                set { _locationGroup = value; }
            }

            /// <summary>
            /// Stored under the field name "MarkerPropertiesxml", not "Properties"; GetSchema,
            /// WriteTo and ReadFrom all use that name.
            /// </summary>
            public string Properties
            {
                get { return _properties; }
                set { _properties = value; }
            }
            #region IDbSerializable Members

            DbSchema IDbSerializable.GetSchema()
            {

                DbSchema schema = new DbSchema("3423423", "MarkerTypes");
                // Only Classification and Parent pass true as the third argument, while the other
                // four fields use the two-argument form.
                schema.AddField("Classification", FieldType.String, true);
                schema.AddField("Parent", FieldType.String, true);
                schema.AddField("Location", FieldType.String);
                schema.AddField("LocationType", FieldType.String);
                schema.AddField("LocationGroup", FieldType.String);
                schema.AddField("MarkerPropertiesxml", FieldType.String);
                return schema;
            }

            void IDbSerializable.WriteTo(Record record)
            {

                record["Classification"] = Classification;
                record["Parent"] = Parent;
                record["Location"] = Location;
                record["LocationType"] = LocationType;
                record["LocationGroup"] = LocationGroup;
                record["MarkerPropertiesxml"] = Properties;
            }

            void IDbSerializable.ReadFrom(Record record)
            {


                // The "as string" casts give null instead of throwing when a field holds null or a
                // non-string value, so every property can come back null.
                this.Classification = record["Classification"] as string;
                this.Parent = record["Parent"] as string;
                this.Location = record["Location"] as string;
                this.LocationType = record["LocationType"] as string;
                this.LocationGroup = record["LocationGroup"] as string;
                this.Properties = record["MarkerPropertiesxml"] as string;

            }

            #endregion
        }
    }
}
