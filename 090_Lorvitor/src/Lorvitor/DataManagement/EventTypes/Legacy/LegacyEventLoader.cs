/*
 * Moves legacy marker settings from three database tables into the newer settings store.
 * LoadAllLegacyData builds one SettingsProperties set each for event types, event classes and
 * event groups, all under Constants.Settings.UserName, and hands each set to its loader. Each
 * loader reads every row of its legacy type, sets the set's Name for that row and then writes that
 * row's values into the same object. The three sets are saved and the legacy rows deleted only
 * when the event-type set is not empty. MarkerClass.Info and MarkerGroup.Info are the row classes
 * that map properties to record columns through IDbSerializable.
 */
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.EventTypes.Legacy;
using System.Collections.Generic;
using System.Drawing;

namespace Lorvitor.DataManagement.EventTypes.Legacy
{
    using Lorvitor.DataManagementFW.EventTypes;
    /// <summary>
    /// Class to load all legacy data. 
    /// </summary>
    public static class LegacyEventLoader
    {
        /// <summary>
        /// Loads the MarkerType Infos.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="markerType">The marker type.</param>
        internal static void LoadMarkerTypes( IData data, SettingsProperties markerType )
        {
            // Every stored MarkerTypeInfo.Info row is handled in turn, and one shared markerType
            // object receives the values of each row.
            IEnumerable<MarkerTypeInfo.Info> typeInfos = data.All<MarkerTypeInfo.Info>().ConvertTo<MarkerTypeInfo.Info>();

            foreach ( MarkerTypeInfo.Info info in typeInfos )
            {
                // If any step throws, for example MarkerType.Parse or a malformed XML fragment,
                // the empty catch ends that row, keeps whatever values were already written, and
                // the loop goes on to the next row.
                try
                {
                    // The name is built from Parent and Classification by MarkerType.Parse, and
                    // the same string is also stored as the Name value.
                    markerType.Name = MarkerType.Parse( info.Parent, info.Classification ).ToString();
                    markerType.SetValue( EventTypeSettings.Name, markerType.Name );
                    // Location and LocationType are written under literal keys, while the other
                    // values use EventTypeSettings constants.
                    markerType.SetValue( "Location", info.Location );
                    markerType.SetValue( EventTypeSettings.LocationGroup, info.LocationGroup );
                    markerType.SetValue( "LocationType", info.LocationType );

                    // A fresh template is built for each row, so values from one row never carry
                    // over to the next. If Properties is null or empty, FromXml does nothing and
                    // every getter returns its default, for example CanMove true and AccentedColor
                    // red.
                    MarkerTemplate markerTemplate = new MarkerTemplate();
                    markerTemplate.FromXml( info.Properties );

                    // Colors are stored as HTML color strings. With no AccentedColor element, the
                    // default Color.Red is written as "Red".
                    markerType.SetValue( EventTypeSettings.AccentedColor, ColorTranslator.ToHtml( markerTemplate.AccentedColor ) );
                    markerType.SetValue( EventTypeSettings.BackgroundColor, ColorTranslator.ToHtml( markerTemplate.BackgroundColor ) );
                    markerType.SetValue( EventTypeSettings.CanMove, markerTemplate.CanMove );
                    markerType.SetValue( EventTypeSettings.CaptionColor, ColorTranslator.ToHtml( markerTemplate.CaptionColor ) );
                    // Duration is stored as a tick count. The 10-second default becomes
                    // 100,000,000 ticks.
                    markerType.SetValue( EventTypeSettings.DefaultDuration, markerTemplate.DefaultDuration.Ticks );
                    // The display type is stored by enum name, which is "Bar" when the legacy XML
                    // has neither DisplayType nor a true IsFlag.
                    markerType.SetValue( EventTypeSettings.DrawState, markerTemplate.DisplayType.ToString() );
                    markerType.SetValue( EventTypeSettings.DrawAccented, markerTemplate.DrawAccented );
                    // DrawAsMark from the legacy template is stored as AlwaysDrawInstance in the
                    // new settings.
                    markerType.SetValue( EventTypeSettings.AlwaysDrawInstance, markerTemplate.DrawAsMark );
                    markerType.SetValue( EventTypeSettings.Label, markerTemplate.Label );
                    // The Keys value is stored as a long. Keys.None becomes 0.
                    markerType.SetValue( EventTypeSettings.ShortcutKey, (long)markerTemplate.ShortcutKey );
                    markerType.SetValue( EventTypeSettings.ShowBackground, markerTemplate.ShowBackground );
                    markerType.SetValue( EventTypeSettings.ShowCaption, markerTemplate.ShowCaption );
                    markerType.SetValue( EventTypeSettings.ShowDuration, markerTemplate.ShowDuration );
                    markerType.SetValue( EventTypeSettings.ShowInOverviewList, markerTemplate.ShowInOverviewList );
                    // ShowLabel is stored under a key that comes from StringResources rather than
                    // from an EventTypeSettings constant.
                    markerType.SetValue( StringResources.GetString(546773550), markerTemplate.ShowLabel );
                    markerType.SetValue( EventTypeSettings.ShowInAllSignals, markerTemplate.ShowOnAllSignals );
                    markerType.SetValue( EventTypeSettings.ShowPeakToPeak, markerTemplate.ShowPeakToPeak );
                    // SmallLabel is stored as ShortLabel. It stays empty, because
                    // MarkerTemplate.Load never reads a SmallLabel element.
                    markerType.SetValue( EventTypeSettings.ShortLabel, markerTemplate.SmallLabel );
                    markerType.SetValue( EventTypeSettings.SubMarker, markerTemplate.SubMarker );
                    markerType.SetValue( EventTypeSettings.Visible, markerTemplate.Visible );
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Loads the MarkerClass Infos.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="markerClass">The marker Class.</param>
        internal static void LoadMarkerClasses( IData data, SettingsProperties markerClass )
        {
            // Each legacy class row is handled in turn, and one shared markerClass object receives
            // the values of each row.
            IEnumerable<MarkerClass.Info> classInfos = data.All<MarkerClass.Info>().ConvertTo<MarkerClass.Info>();

            foreach ( MarkerClass.Info info in classInfos )
            {
                try
                {
                    // The class name serves as Name and as Label, and IsReadOnly is always written
                    // as false.
                    markerClass.Name = info.ClassName;
                    markerClass.SetValue( EventClassSettings.Name, info.ClassName );
                    markerClass.SetValue( EventClassSettings.Label, info.ClassName );
                    markerClass.SetValue( "IsReadOnly", false );
                    markerClass.SetValue( EventClassSettings.IsScoring, info.IsScoring );
                    /* Ignored Properties:  info.Properties */
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Loads the Marker Group Infos.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="markerGroup">The marker group.</param>
        internal static void LoadMarkerGroups( IData data, SettingsProperties markerGroup )
        {
            // Each legacy group row is handled in turn, and one shared markerGroup object receives
            // the values of each row.
            IEnumerable<MarkerGroup.Info> typeInfos = data.All<MarkerGroup.Info>().ConvertTo<MarkerGroup.Info>();

            foreach ( MarkerGroup.Info info in typeInfos )
            {
                try
                {
                    // Name and Label come straight from the row. The marker-type list is passed on
                    // as its raw stored string, so any separators in it are kept unchanged.
                    markerGroup.Name = info.Name;
                    markerGroup.SetValue( EventGroupSettings.Name, info.Name );
                    markerGroup.SetValue( EventGroupSettings.Label, info.Label );
                    /* Ignored Properties:  info.Description */
                    markerGroup.SetValue( EventGroupSettings.EventTypes, info.MarkerTypes );
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Deletes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        internal static void Delete( IData data )
        {
            // Removes every row of all three legacy tables. LoadAllLegacyData calls this only
            // after saving.
            data.DeleteAll<MarkerTypeInfo.Info>();
            data.DeleteAll<MarkerClass.Info>();
            data.DeleteAll<MarkerGroup.Info>();
        }


        /// <summary>
        /// Reads data from all legacy schemas and converts to modern SettingsProperties, then delete legacy data.
        /// </summary>
        /// <param name="data">The data object.</param>
        public static void LoadAllLegacyData( IData data )
        {
            // All three sets share the same user name. They start empty and are filled by the
            // loaders below.
            SettingsProperties markerType = new SettingsProperties( SettingsNames.EventType, Constants.Settings.UserName );
            SettingsProperties markerClass = new SettingsProperties( SettingsNames.EventClass, Constants.Settings.UserName );
            SettingsProperties markerGroup = new SettingsProperties( SettingsNames.EventGroup, Constants.Settings.UserName );
            
            // The loaders run independently of each other, so a class or group loads even if every
            // type row fails.
            LoadMarkerTypes( data, markerType );
            LoadMarkerClasses( data, markerClass );
            LoadMarkerGroups( data, markerGroup );

            // Only the event-type set decides the outcome. When no type was written, nothing is
            // saved and the legacy rows stay in place, even if classes or groups were loaded.
            if (!markerType.IsEmpty)
            { 
            SettingsPropertiesManager.Save( markerType );
            SettingsPropertiesManager.Save( markerClass );
            SettingsPropertiesManager.Save( markerGroup );
                // Deletion runs after all three saves, so the legacy rows are removed only once
                // the saves have been called.
                Delete( data );
            }
        }
    }

    /// <summary>
    /// Container for Marker Class schema.
    /// </summary>
    public class MarkerClass
    {
        /// <summary>
        /// Information about a table row matching the schema.
        /// </summary>
        public class Info : IDbSerializable
        {
            #region Private Properties
            /// <summary>
            /// These fields back a legacy class row: the class name, a scoring flag, and a
            /// Properties string that the loader does not use.
            /// </summary>
            private string className;
            private bool isScoring;
            private string properties;
            #endregion

            #region Public Properties
            public string ClassName
            {
                get { return className; }
                set { className = value; }
            }

            public bool IsScoring
            {
                get { return isScoring; }
                set { isScoring = value; }
            }

            public string Properties
            {
                get { return properties; }
                set { properties = value; }
            }
            #endregion

            #region IDbSerializable Members

            /// <summary>
            /// The class name is stored in a column named "TypeName", not "ClassName". The table
            /// name comes from MarkerClassDescriptor.table.
            /// </summary>
            DbSchema IDbSerializable.GetSchema( )
            {
                DbSchema schema = new DbSchema( MarkerClassDescriptor.table, "Marker types" );
                schema.AddField( "TypeName", FieldType.String, true );
                schema.AddField( "IsScoring", FieldType.Long );
                schema.AddField( "Properties", FieldType.String );
                return schema;
            }

            void IDbSerializable.WriteTo( Record record )
            {
                record[ "TypeName" ] = ClassName;
                // The flag is stored as a long, 1 for true and 0 for false.
                record[ "IsScoring" ] = IsScoring == true ? 1L : 0L;
                record[ "Properties" ] = Properties;
            }

            void IDbSerializable.ReadFrom( Record record )
            {
                // "as string" yields null when the column value is not a string.
                ClassName = record[ "TypeName" ] as string;
                // Any nonzero value reads back as true, so a stored 2 also gives true.
                long isScoring = record.Long( "IsScoring" );
                IsScoring = ( isScoring != 0 );
                Properties = record[ "Properties" ] as string;
            }
            #endregion
        }
    }

    /// <summary>
    /// Container for Marker Group schema.
    /// </summary>
    public class MarkerGroup
    {
        /// <summary>
        /// Information about a table row matching the schema.
        /// </summary>
        public class Info : IDbSerializable
        {
            #region Private Properties
            private string name;
            private string label;
            private string description;
            private string markerTypes;
            #endregion

            #region Public Properties
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public string Label
            {
                get { return label; }
                set { label = value; }
            }

            public string Description
            {
                get { return description; }
                set { description = value; }
            }

            public string MarkerTypes
            {
                get { return markerTypes; }
                set { markerTypes = value; }
            }
            #endregion

            #region IDbSerializable Members

            DbSchema IDbSerializable.GetSchema( )
            {
                // The table name comes from MarkerGroupInfo.table.
                DbSchema schema = new DbSchema( MarkerGroupInfo.table, "Marker type groups" );
                schema.AddField( "TypeName", FieldType.String, true );		// Gruppennamen
                schema.AddField( "Label", FieldType.String );				// lesbarer text
                schema.AddField( "Description", FieldType.String );		// wird für markertype info verwendet
                schema.AddField( "MarkerTypes", FieldType.String );        // markertypen aus dieser gruppe, getrennt durch ';'
                return schema;
            }

            void IDbSerializable.WriteTo( Record record )
            {
                // The group's Name is written to the "TypeName" column, which the schema declares
                // first.
                record[ "TypeName" ] = Name;
                record[ "Label" ] = Label;
                record[ "Description" ] = Description;
                record[ "MarkerTypes" ] = MarkerTypes;
            }

            void IDbSerializable.ReadFrom( Record record )
            {
                // "as string" yields null for any column whose value is not a string.
                Name = record[ "TypeName" ] as string;
                Label = record[ "Label" ] as string;
                Description = record[ "Description" ] as string;
                MarkerTypes = record[ "MarkerTypes" ] as string;
            }
            #endregion
        }
    }
}
