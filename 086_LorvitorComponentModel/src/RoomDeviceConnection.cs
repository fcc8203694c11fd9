/*
 * Maps a link between a room and a device, with its child device guids and an orphan flag, to and
 * from a row of the device_connections table in the room schema; WriteTo and ReadFrom use the
 * field names that GetSchema declares.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public class RoomDeviceConnection : IDbSerializable
    {
        public int  Id { get; set; }
        public Guid RoomGuid { get; set; }
        public Guid DeviceGuid { get; set; }
        public List<Guid> ChildDeviceGuids { get; set; }
        public bool IsOrphanDevice { get; set; }
        public RoomDeviceConnection()
        {
            ChildDeviceGuids = new List<Guid>();
            IsOrphanDevice = false;
        }
        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("room", "device_connections");
            schema.AddField("RoomGuid", FieldType.Text, true);
            schema.AddField("DeviceGuid", FieldType.Text, true);
            schema.AddField("ChildDeviceGuids", FieldType.Text);
            schema.AddField("OrphanDevice", FieldType.Bool);
            return schema;
        }
        public void WriteTo(Record record)
        {
            record["RoomGuid"] = RoomGuid.ToString();
            record["DeviceGuid"] = DeviceGuid.ToString();
            record["ChildDeviceGuids"] = JsonConvert.SerializeObject(ChildDeviceGuids);
            record["OrphanDevice"] = IsOrphanDevice;
        }
        public void ReadFrom(Record record)
        {
            // new Guid throws on text that is not a valid guid, so a malformed row fails the whole
            // read.
            RoomGuid = new Guid(record["RoomGuid"].ToString());
            DeviceGuid = new Guid(record["DeviceGuid"].ToString());
            ChildDeviceGuids = JsonConvert.DeserializeObject<List<Guid>>(record["ChildDeviceGuids"].ToString());
            // The stored flag is unboxed as a long and any nonzero value counts as true, so the
            // record must hand back boolean fields as integers.
            IsOrphanDevice = (long)record["OrphanDevice"] != 0;
        }
    }
}
