/*
 * Describes one row of the legacy marker-type table through IDbSerializable. Info maps six string
 * properties one-to-one to columns of the same names. LegacyEventLoader reads these rows: Parent
 * and Classification build the event type name, the Location fields are copied as they are, and
 * Properties holds the XML fragment that MarkerTemplate.FromXml parses.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagement.EventTypes.Legacy
{
    /// <summary>
    /// Container for MarkerTypeInfo schema.
    /// </summary>
    public class MarkerTypeInfo
    {
        /// <summary>
        /// Information about a table row matching the schema.
        /// </summary>
        public class Info : IDbSerializable
        {
            #region Private Properties
            private string classification;
            private string parent;
            private string location;
            private string locationType;
            private string locationGroup;
            private string properties;
            #endregion

            #region Public Properties
            public string Classification
            {
                get { return classification; }
                set { classification = value; }
            }

            /// <summary>
            /// Parent is passed together with Classification to MarkerType.Parse to form the event
            /// type name.
            /// </summary>
            public string Parent
            {
                get { return parent; }
                set { parent = value; }
            }

            public string Location
            {
                get { return location; }
                set { location = value; }
            }

            public string LocationType
            {
                get { return locationType; }
                set { locationType = value; }
            }

            public string LocationGroup
            {
                get { return locationGroup; }
                set { locationGroup = value; }
            }

            /// <summary>
            /// Properties holds an XML fragment of template elements without a single root. FromXml
            /// adds the root before parsing.
            /// </summary>
            public string Properties
            {
                get { return properties; }
                set { properties = value; }
            }
            #endregion

            #region IDbSerializable Members

            /// <summary>
            /// The table name comes from MarkerTypeTable.table. Classification and Parent are the
            /// only fields added with the extra true argument.
            /// </summary>
            DbSchema IDbSerializable.GetSchema( )
            {
                DbSchema schema = new DbSchema( MarkerTypeTable.table, "Marker type info" );
                schema.AddField( "Classification", FieldType.String, true );
                schema.AddField( "Parent", FieldType.String, true );
                schema.AddField( "Location", FieldType.String );               // "PropMsgBox", "ButtonOverlay", "Button"
                schema.AddField( "LocationType", FieldType.String );           // nur wenn "Button" angegeben   "Category" oder "MainCategory"
                schema.AddField( "LocationGroup", FieldType.String );          // z.B. "Pain overlay"
                schema.AddField( "Properties", FieldType.String );             // ab "<Value>" Tag inklusive
                return schema;
            }

            void IDbSerializable.WriteTo( Record record )
            {
                // Values are written as they are, including nulls. Each column has the same name
                // as its property.
                record[ "Classification" ] = Classification;
                record[ "Parent" ] = Parent;
                record[ "Location" ] = Location;
                record[ "LocationType" ] = LocationType;
                record[ "LocationGroup" ] = LocationGroup;
                record[ "Properties" ] = Properties;
            }

            void IDbSerializable.ReadFrom( Record record )
            {
                // "as string" yields null for any column whose value is not a string.
                Classification = record[ "Classification" ] as string;
                Parent = record[ "Parent" ] as string;
                Location = record[ "Location" ] as string;
                LocationType = record[ "LocationType" ] as string;
                LocationGroup = record[ "LocationGroup" ] as string;
                Properties = record[ "Properties" ] as string;
            }
            #endregion
        }
    }
}
