/*
 * Describes one device: identity, names, versions, category, connection and a PropertyBag of extra
 * values. It saves itself to and loads itself from a record of the device info table. Certificate
 * status, hashed password and the DcLicensed flag have no fields of their own and live as
 * PropertyBag entries, so they travel with Properties in its XML column. A copy constructor builds
 * an instance from another one, and DeviceInformationEventArgs carries an instance with a settable
 * Cancel flag for event handlers.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Unique device information
	/// </summary>
	public class DeviceInformation : IDbSerializable
	{
        /// <summary>
        /// Version 0.0.0 stands for no hardware version: HasHardwareVersion compares against it,
        /// and ReadFrom falls back to it on an empty column.
        /// </summary>
        private readonly Version _defaultVersion = new Version(0, 0, 0);

        private const string HashedPasswordPropertyKey = "HashedPassword";
        private const string DcLicensedPropertyKey = "DcLicensed";

        public DeviceInformation()
        {
            Guid = Guid.NewGuid();
            Properties = new PropertyBag();
            HardwareVersion = _defaultVersion;
            Descriptions = new List<DeviceDescription>();
        }

        /// <summary>
        /// DeviceSummary, Image, ConnectionType and DisplaySerialNumber are not copied, and the new
        /// Descriptions list holds the same DeviceDescription objects as the source.
        /// </summary>
        public DeviceInformation(DeviceInformation baseInfo) : this()
        {
            Guid = baseInfo.Guid;
            Id = baseInfo.Id;
            Serial = baseInfo.Serial;
            TypeName = baseInfo.TypeName;
            Name = baseInfo.Name;
            Category = baseInfo.Category;
            Properties.Add(baseInfo.Properties);
            FirmwareVersion = baseInfo.FirmwareVersion;
            HardwareVersion = baseInfo.HardwareVersion;
            Descriptions.AddRange(baseInfo.Descriptions);
        }

		/// <summary>
		/// Unique device GUID
		/// </summary>
		public Guid Guid { get; set; }

		/// <summary>
		/// Device ID that is unique for each type of device.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Device Serial that is unique for each device of the same type. Two devices of the same type may have the same serial.
		/// </summary>
		public string Serial { get; set; }

		/// <summary>
		/// Device type name
		/// </summary>
		public string TypeName { get; set; }

		/// <summary>
		/// Device name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Device summary.
		/// </summary>
		public string DeviceSummary { get; set; }

		/// <summary>
		/// Image associated with the device
		/// </summary>
		public byte[] Image { get; set; }

		/// <summary>
		/// Device category
		/// </summary>
		public DeviceCategory Category { get; set; }

		/// <summary>
		/// Device properties
		/// </summary>
		public PropertyBag Properties { get; set; }

		/// <summary>
		/// Firmware version
		/// </summary>
		public string FirmwareVersion { get; set; }

		/// <summary>
		/// Hardware version
		/// </summary>
		public Version HardwareVersion { get; set; }

		public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Certificate status.
        /// </summary>
        public CertificateStatus CertificateStatus
		{
			get
			{
                if (!Properties.ValueExists("CertificateStatus"))
                {
                    return CertificateStatus.NotRequired;
                }

                // An entry holding a number not defined in CertificateStatus reads as NotRequired.
                var statusAsInt = (int) Properties["CertificateStatus"];
                //check for defined values and as default return not required
                return Enum.IsDefined(typeof(CertificateStatus), statusAsInt) ? (CertificateStatus) statusAsInt : CertificateStatus.NotRequired;
            }

			set => Properties["CertificateStatus"] = (int)value;
		}

        /// <summary>
        /// Password for accessing the device.
        /// </summary>
        public string HashedPassword
        {
            get
            {
                if (!Properties.ValueExists(HashedPasswordPropertyKey))
                {
                    return null;
                }

                return Properties[HashedPasswordPropertyKey]?.ToString();
            }
            set => Properties[HashedPasswordPropertyKey] = value;
        }

        /// <summary>
        /// If the device is DC licensed.
        /// </summary>
        public bool? DcLicensed
        {
            get
            {
                if (!Properties.ValueExists(DcLicensedPropertyKey))
                {
                    return null;
                }

                // The setter stores a bool, but the getter parses the entry's ToString text, so
                // any entry whose text is True or False works; anything else reads as null.
                var valueAsString = Properties[DcLicensedPropertyKey];

                if (valueAsString == null)
                {
                    return null;
                }
                return bool.TryParse(valueAsString.ToString(), out var value) ? (bool?)value : null;
            }
            // Assigning null also reads back as null, whether or not the bag keeps the entry.
            set => Properties[DcLicensedPropertyKey] = value;
        }

        public bool DisplaySerialNumber { get; set; }

        public List<DeviceDescription> Descriptions { get; set; }

		public bool HasHardwareVersion => !HardwareVersion.Equals(_defaultVersion);

		public bool HasFirmwareVersion => !string.IsNullOrEmpty(FirmwareVersion);

		public DbSchema GetSchema()
		{
			var schema = new DbSchema("device", "info");
			// Only Guid passes the extra true flag to AddField.
			schema.AddField("Guid", FieldType.Text, true);
			schema.AddField("DeviceId", FieldType.Text);
			schema.AddField("DeviceSerial", FieldType.Text);
			schema.AddField("Category", FieldType.Long);
			// Holds the XML text produced by Properties.ToXml.
			schema.AddField("Properties", FieldType.Text);
			schema.AddField("FirmwareVersion", FieldType.Text);
			schema.AddField("Version", FieldType.Text);
			schema.AddField("Name", FieldType.Text);
			schema.AddField("ConnectionType", FieldType.Long);

			return schema;
		}

		/// <summary>
		/// TypeName, DeviceSummary, Image, DisplaySerialNumber and Descriptions are not written, so
		/// ReadFrom cannot restore them.
		/// </summary>
		public void WriteTo(Record record)
		{
			record["Guid"] = Guid.ToString();
			record["DeviceId"] = Id;
			record["DeviceSerial"] = Serial;
			record["Properties"] = Properties.ToXml();
			record["Category"] = (int)Category;
			record["FirmwareVersion"] = FirmwareVersion;
			record["Version"] = HardwareVersion.ToString();
			record["Name"] = Name;
			record["ConnectionType"] = (int)ConnectionType;
		}

		public void ReadFrom(Record record)
		{
			Guid = new Guid(record["Guid"].ToString());
			Id = record["DeviceId"].ToString();
			Serial = record["DeviceSerial"].ToString();
			// Numeric columns are unboxed as long, matching the Long field type, before the cast
			// to the enum.
			Category = (DeviceCategory)(long)record["Category"];
			// Entries are read into the bag already held, not into a new one.
			Properties.ReadXml(record["Properties"].ToString());
			FirmwareVersion = record["FirmwareVersion"].ToString();
			Name = record["Name"].ToString();
			ConnectionType = (ConnectionType)(long)record["ConnectionType"];

			var versionString = record["Version"].ToString();
			HardwareVersion = !string.IsNullOrEmpty(versionString) ? new Version(versionString) : _defaultVersion;
		}

		public override string ToString()
		{
			// Example: Name "Monitor" and Serial "42" give "Monitor (42)"; a blank Name falls back
			// to TypeName.
			return !string.IsNullOrWhiteSpace(Name) ?
				Name + (string.IsNullOrWhiteSpace(Serial) ? "" : " (" + Serial + ")") :
				TypeName;
		}
	}

	public class DeviceInformationEventArgs : EventArgs
	{
		private DeviceInformation _device;
		private bool _cancel;

		public DeviceInformationEventArgs(DeviceInformation device)
		{
			_device = device;
		}

		public bool Cancel
		{
			get => _cancel;
			set => _cancel = value;
		}

		public DeviceInformation Device => _device;
	}
}
