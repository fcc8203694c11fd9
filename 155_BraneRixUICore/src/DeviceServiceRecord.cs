/*
 * Holds one service action done on a device: its serial, name, action text, time and an optional
 * property bag. The data can be stored in and loaded from a database table through the explicitly
 * implemented IDbSerializable members. GetSchema declares the table's five columns. WriteTo stores
 * the time as ticks and the bag as XML, and ReadFrom turns them back into values. The
 * parameterless constructor leaves an empty instance that ReadFrom can fill.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// This class houses the implementation of DeviceServiceRecord
    /// </summary>
    internal class DeviceServiceRecord : IDeviceServiceRecord, IDbSerializable
    {
        private string _serial;
        private string _name;
        private PropertyBag _properties;
        private DateTime _date;
        private string _action;

        #region Constructors

        public DeviceServiceRecord()
        {
            // _name is not assigned here, so it stays null until ReadFrom runs.
            _serial = string.Empty;
            _properties = null;
            _action = string.Empty;
            _date = DateTime.MinValue;
            _properties = null;
        }

        public DeviceServiceRecord(string serial, string name, string action, DateTime date, PropertyBag properties )
        {
            _serial = serial;
            _name = name;
            _action = action;
            _date = date;
            _properties = properties;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serial of the device that is serviced
        /// </summary>
        public string Serial
        {
            get { return _serial; }
        }

        /// <summary>
        /// Name of the device that is serviced
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Collection of properties affected, if any by an action
        /// </summary>
        public PropertyBag Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Date and time the service was done
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
        }

        /// <summary>
        /// Action that was done
        /// </summary>
        public string Action
        {
            get { return _action; }
        }

        #endregion

        #region Implementation of IDbSerializable

        DbSchema IDbSerializable.GetSchema()
        {
            // The column names declared here must match the keys that WriteTo and ReadFrom use.
            DbSchema dbSchema = new DbSchema("device", "device_service_records");
            dbSchema.AddField("serial", FieldType.Text);
            dbSchema.AddField("name", FieldType.Text);
            dbSchema.AddField("date_created", FieldType.Integer);
            dbSchema.AddField("action", FieldType.Text);
            dbSchema.AddField("properties", FieldType.Text);

            return dbSchema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            record["serial"] = _serial;
            record["name"] = _name;
            // The time is stored as ticks in an integer column and rebuilt from record.Long, so
            // the full tick precision survives a round trip.
            record["date_created"] = _date.Ticks;
            record["action"] = _action;
            
            // A missing bag is stored as an empty string, so the column always gets a value.
            if (_properties != null)
                record["properties"] = _properties.ToXml();
            else
                record["properties"] = string.Empty;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            _serial = (string)record["serial"];
            _name = (string)record["name"];
            _date = new DateTime(record.Long("date_created"));
            _action = (string)record["action"];
            // ReadFrom always creates a new bag, so Properties is not null afterwards, even for a
            // row written from a null bag. How ReadXml handles that empty text depends on
            // PropertyBag.
            _properties = new PropertyBag();
            _properties.ReadXml((string)record["properties"]);
        }

        #endregion
    }
}
