/*
 * Holds a known signal delay for a device, optionally tied to a firmware version or a connection
 * type, and maps it to and from a database record. GetSchema, WriteTo and ReadFrom share the same
 * four field names, so a name changed in one must be changed in all three.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SignalDelays
{
    public class DeviceSignalDelay : IDbSerializable
    {
        #region Public Properties
        public string DeviceId { get; protected set; }

        public string FirmwareVersion { get; protected set; }

        public TimeSpan Delay { get; protected set; }
        
        public ConnectionType ConnectionType { get; protected set; }
        #endregion

        #region Ctor
        public DeviceSignalDelay(string deviceId, TimeSpan signalDelay)
        {
            this.DeviceId = deviceId;
            this.FirmwareVersion = string.Empty;
            this.Delay = signalDelay;
            // Both constructors that take no connection type store -1 cast to ConnectionType in
            // its place.
            this.ConnectionType = (ConnectionType)(-1);
        }
        
        public DeviceSignalDelay(string deviceId, string firmwareVersion, TimeSpan signalDelay)
        {
            this.DeviceId = deviceId;
            this.FirmwareVersion = firmwareVersion;
            this.Delay = signalDelay;
            this.ConnectionType = (ConnectionType)(-1);
        }

        public DeviceSignalDelay(string deviceId, ConnectionType connectionType, TimeSpan signalDelay)
        {
            this.DeviceId = deviceId;
            this.FirmwareVersion = string.Empty;
            this.Delay = signalDelay;
            this.ConnectionType = connectionType;
        }

        /// <summary>
        /// Leaves every property at its default for ReadFrom to fill.
        /// </summary>
        public DeviceSignalDelay()
        {
        }
        #endregion

        #region IDbSerializable

        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("device", "known_signal_delay");
            schema.AddField("DeviceId", FieldType.String);
            schema.AddField("FirmwareVersion", FieldType.String);
            schema.AddField("SignalDelay", FieldType.Double);
            schema.AddField("ConnectionType", FieldType.Int16);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["DeviceId"] = DeviceId;
            record["FirmwareVersion"] = FirmwareVersion;
            // Stored as seconds in a double field; a 250 ms delay is written as 0.25 and read back
            // through TimeSpan.FromSeconds.
            record["SignalDelay"] = Delay.TotalSeconds;
            record["ConnectionType"] = (int)ConnectionType;
        }

        public void ReadFrom(Record record)
        {
            DeviceId = record["DeviceId"].ToString();
            FirmwareVersion = record["FirmwareVersion"].ToString();
            Delay = TimeSpan.FromSeconds(record.Double("SignalDelay"));
            // The record must hand this field back boxed as a long, because unboxing needs the
            // exact type. The value is then narrowed to int and cast to the enum.
            ConnectionType = (ConnectionType)(int)(long)record["ConnectionType"];
        }
        #endregion
    }
}
