/*
 * Holds the descriptive fields of a recording device and a list of auxiliary devices, and stores
 * them as one named property group through the Properties helper. Save writes the scalar fields
 * and each auxiliary device under indexed keys. Load reads them back, turns two single-serial keys
 * into auxiliary device entries, and then reads indexed device entries until one is missing. The
 * auxiliary list is only ever appended to: the constructors, both OtherDevices setters, the
 * AddOtherDevice overloads and Load all add rather than replace. OximeterSerial searches that list
 * for an oximeter entry.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BraneRix.DataEngine
{
    public class DeviceInfo : IDeviceInfo
    {
        /// <summary>
        /// Backing list for OtherDevices; the getters return a copy made with ToArray, so changing
        /// the returned array does not change this list.
        /// </summary>
        private readonly List<IOtherDeviceInfo> _otherDevices = new List<IOtherDeviceInfo>();

        public DeviceInfo() { }

        /// <summary>
        /// Copies each field of another IDeviceInfo except DeviceType and Key. The auxiliary
        /// devices are appended through the private setter, so the entry objects are shared with
        /// the source and not cloned.
        /// </summary>
        public DeviceInfo(IDeviceInfo other)
        {
            Name = other.Name;
            Category = other.Category;
            Version = other.Version;
            FirmwareVersion = other.FirmwareVersion;
            Notes = other.Notes;
            Serial = other.Serial;
            OtherDevices = other.OtherDevices;
            Encryption = other.Encryption;
            Licensee = other.Licensee;
            IsLicensed = other.IsLicensed;
        }

        #region IDeviceInfo Members

        public string Name { get; set; }
        public DeviceCategory Category { get; set; }
        public string DeviceType { get; set; }
        public string Version { get; set; }
        public string FirmwareVersion { get; set; }
        public string Notes { get; set; }
        public string Serial { get; set; }
        public IOtherDeviceInfo[] OtherDevices
        {
            get
            {
                return _otherDevices.ToArray();
            }
            // Appends rather than replaces: assigning twice leaves the entries of both arrays in
            // the list.
            private set
            {
                _otherDevices.AddRange(value);
            }
        }

        public void AddOtherDevice(IOtherDeviceInfo info)
        {
            _otherDevices.Add(info);
        }

        /// <summary>
        /// Builds an OtherDeviceInfo from the parts; the three-argument overload below does the
        /// same but leaves RecordingTemplate null.
        /// </summary>
        public void AddOtherDevice(string deviceID, string deviceSerial, string bda, string recordingTemplate)
        {
            _otherDevices.Add(new OtherDeviceInfo
            {
                DeviceID = deviceID,
                DeviceSerial = deviceSerial,
                DeviceBDA = bda,
                RecordingTemplate = recordingTemplate
            });
        }

        public void AddOtherDevice(string deviceID, string deviceSerial, string bda)
        {
            _otherDevices.Add(new OtherDeviceInfo
            {
                DeviceID = deviceID,
                DeviceSerial = deviceSerial,
                DeviceBDA = bda
            });
        }

        public string Encryption { get; set; }
        public string Licensee { get; set; }
        public bool IsLicensed { get; set; }

        #endregion

        /// <summary>
        /// Joins the non-empty Name, Serial and FirmwareVersion with ", " and trims spaces and
        /// commas from both ends. For Name "A", an empty Serial and FirmwareVersion "1.2", the
        /// builder holds "A, 1.2, " and the result is "A, 1.2". With all three empty the result is
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            if (!string.IsNullOrEmpty(Name))
            {
                text.Append(Name);
                text.Append(", ");
            }
            if (!string.IsNullOrEmpty(Serial))
            {
                text.Append(Serial);
                text.Append(", ");
            }
            if (!string.IsNullOrEmpty(FirmwareVersion))
            {
                text.Append(FirmwareVersion);
                text.Append(", ");
            }

            return text.ToString().Trim(new char[] { ' ', ',' });
        }

        /// <summary>
        /// A null data target is ignored. Category is stored as its enum name so that Load can
        /// parse it back.
        /// </summary>
        public void Save(IData data)
        {
            if (data == null)
            {
                return;
            }
            var props = new Properties(Schema.PropertyName);
            props.Add(Schema.Name, FieldType.String, Name);
            props.Add(Schema.Category, FieldType.String, Category.ToString());
            props.Add(Schema.Version, FieldType.String, Version);
            props.Add(Schema.FirmwareVersion, FieldType.String, FirmwareVersion);
            props.Add(Schema.Notes, FieldType.String, Notes);
            props.Add(Schema.Serial, FieldType.String, Serial);
            props.Add(Schema.Encryption, FieldType.String, Encryption);
            props.Add(Schema.Licensee, FieldType.String, Licensee);
            props.Add(Schema.IsLicensed, FieldType.Bool, IsLicensed);

            // Each auxiliary device gets keys with a zero-based suffix; for example, the second
            // device is written under OtherDeviceName_1, OtherDeviceSerial_1 and OtherDeviceBDA_1.
            // RecordingTemplate is not among the written keys.
            var otherDeviceCount = 0;
            foreach (var info in _otherDevices)
            {
                props.Add(Schema.OtherDeviceName + "_" + otherDeviceCount.ToString(), FieldType.String, info.DeviceID);
                props.Add(Schema.OtherDeviceSerial + "_" + otherDeviceCount.ToString(), FieldType.String, info.DeviceSerial);
                props.Add(Schema.OtherDeviceBDA + "_" + otherDeviceCount.ToString(), FieldType.String, info.DeviceBDA);
                otherDeviceCount++;
            }
            props.Save(data);
        }

        /// <summary>
        /// Each field is assigned only when its key exists with the expected type, so absent keys
        /// leave the current values untouched. Devices found here are added to whatever the list
        /// already holds.
        /// </summary>
        public void Load(IData data)
        {
            if (data == null)
            {
                return;
            }
            var props = Properties.Load(data, Schema.PropertyName);
            if (props.ValueExists(Schema.Name, FieldType.String))
            {
                Name = (string)props[Schema.Name];
            }
            if (props.ValueExists(Schema.Category, FieldType.String))
            {
                // Enum.Parse throws if the stored text names no DeviceCategory member.
                Category = (DeviceCategory)Enum.Parse(typeof(DeviceCategory), (string)props[Schema.Category]);
            }
            if (props.ValueExists(Schema.Version, FieldType.String))
            {
                Version = (string)props[Schema.Version];
            }
            if (props.ValueExists(Schema.FirmwareVersion, FieldType.String))
            {
                FirmwareVersion = (string)props[Schema.FirmwareVersion];
            }
            if (props.ValueExists(Schema.Notes, FieldType.String))
            {
                Notes = (string)props[Schema.Notes];
            }
            if (props.ValueExists(Schema.Serial, FieldType.String))
            {
                Serial = (string)props[Schema.Serial];
            }
            // Each single-serial key becomes an auxiliary entry with a fixed device ID and no BDA.
            // It is placed ahead of the indexed entries read below.
            if (props.ValueExists(Schema.OximeterSerial, FieldType.String))
            {
                // Do not lose Oximeter serial number for backward compatibility
                var info = new OtherDeviceInfo();
                info.DeviceID = "TelmeTec.Elratro3150Oximeter";
                info.DeviceSerial = (string)props[Schema.OximeterSerial];
                AddOtherDevice(info);
            }
            if (props.ValueExists(Schema.EtCO2Serial, FieldType.String))
            {
                // Do not lose EtCO2 serial number for backward compatibility
                var info = new OtherDeviceInfo();
                info.DeviceID = "TelmeTec.ElratroRespSense";
                info.DeviceSerial = (string)props[Schema.EtCO2Serial];
                AddOtherDevice(info);
            }
            if (props.ValueExists(Schema.Encryption, FieldType.String))
            {
                Encryption = (string)props[Schema.Encryption];
            }
            if (props.ValueExists(Schema.Licensee, FieldType.String))
            {
                Licensee = (string)props[Schema.Licensee];
            }
            if (props.ValueExists(Schema.IsLicensed, FieldType.Bool))
            {
                IsLicensed = (bool)props[Schema.IsLicensed];
            }
            // Reads indexed entries from suffix 0 upward and stops at the first suffix that lacks
            // either the name or the serial key. At most ten devices are restored, and a gap ends
            // the scan; the BDA key is optional.
            for (var otherDeviceCount = 0; otherDeviceCount < 10; otherDeviceCount++)
            {
                var name = Schema.OtherDeviceName + "_" + otherDeviceCount.ToString();
                var serial = Schema.OtherDeviceSerial + "_" + otherDeviceCount.ToString();
                var bda = Schema.OtherDeviceBDA + "_" + otherDeviceCount.ToString();
                if (props.ValueExists(name) && props.ValueExists(serial))
                {
                    var info = new OtherDeviceInfo();
                    if (props.ValueExists(name))
                    {
                        info.DeviceID = (string)props[name];
                    }
                    if (props.ValueExists(serial))
                    {
                        info.DeviceSerial = (string)props[serial];
                    }
                    if (props.ValueExists(bda))
                    {
                        info.DeviceBDA = (string)props[bda];
                    }
                    AddOtherDevice(info);
                }
                else
                {
                    break;
                }
            }
        }

        public string Key { get; set; }

        /// <summary>
        /// This explicit interface implementation gives IDeviceInfo callers a public setter, with
        /// the same append behaviour as the class's private one.
        /// </summary>
        IOtherDeviceInfo[] IDeviceInfo.OtherDevices
        {
            get
            {
                return _otherDevices.ToArray();
            }
            set
            {
                _otherDevices.AddRange(value);
            }
        }

        /// <summary>
        /// Returns the first auxiliary entry whose ID matches either of the two oximeter IDs. It
        /// prefers that entry's serial and falls back to its BDA when the serial is null or empty;
        /// with no match the result is an empty string.
        /// </summary>
        public string OximeterSerial
        {
            get
            {
                foreach (var item in _otherDevices)
                {
                    if (item.DeviceID == "TelmeTec.Elratro3150Oximeter" || item.DeviceID == "TelmeTec.Elratro3150BLEOximeter")
                    {
                        return !string.IsNullOrEmpty(item.DeviceSerial) ? item.DeviceSerial : item.DeviceBDA;
                    }  
                }
                return string.Empty;
            }
        }

        public class OtherDeviceInfo : IOtherDeviceInfo
        {
            public string DeviceID { get; set; }
            public string DeviceSerial { get; set; }
            public string DeviceBDA { get; set; }
            public string RecordingTemplate { get; set; }
        }

        /// <summary>
        /// Key names inside the property group. Load looks keys up by these values, so changing one
        /// stops it from finding data saved under the old name.
        /// </summary>
        private static class Schema
        {
            internal const string Name = "Name";
            internal const string Category = "Category";
            internal const string Version = "Version";
            internal const string FirmwareVersion = "FirmwareVersion";
            internal const string Notes = "Notes";
            internal const string Serial = "Serial";
            internal const string PropertyName = "DeviceInfo";
            internal const string OximeterSerial = "OximeterSerial";
            internal const string EtCO2Serial = "EtCO2Serial";
            internal const string OtherDeviceName = "OtherDeviceName";
            internal const string OtherDeviceSerial = "OtherDeviceSerial";
            internal const string OtherDeviceBDA = "OtherDeviceBDA";
            internal const string Encryption = "Encryption";
            internal const string Licensee = "Licensee";
            internal const string IsLicensed = "IsLicensed";
        }
    }
}
