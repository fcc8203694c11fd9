/*
 * Stores one description and value pair for a device, linked by the device GUID, and maps it to
 * and from a record of the device description table.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class DeviceDescription : IDbSerializable
	{
		public string Description { get; set; }

		public string Value { get; set; }

		public Guid DeviceGuid { get; set; }

		public DbSchema GetSchema()
		{
			var schema = new DbSchema("device", "description");
			schema.AddField("Description", FieldType.Text);
			schema.AddField("Value", FieldType.Text);
			schema.AddField("DeviceGuid", FieldType.Text);

			return schema;
		}

		public void WriteTo(Record record)
		{
			record["Description"] = Description;
			record["Value"] = Value;
			record["DeviceGuid"] = DeviceGuid.ToString();
		}

		public void ReadFrom(Record record)
		{
			Description = record["Description"].ToString();
			Value = record["Value"].ToString();
			// A stored GUID text that is not a valid GUID makes the Guid constructor throw.
			DeviceGuid = new Guid(record["DeviceGuid"].ToString());
		}

		public override string ToString()
		{
			return Description + ": " + Value;
		}
	}
}
