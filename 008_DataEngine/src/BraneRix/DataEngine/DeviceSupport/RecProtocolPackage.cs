/*
 * Decodes a device's protocol description package by reading its payload at fixed offsets: a
 * version byte, header text, device type, a three-part firmware version and a serial number.
 */
using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class RecProtocolPackage : DataPackage
    {
        public RecProtocolPackage()
            : base()
        {
        }

        public int Version { get { return this.Payload[0]; } }
        public string Header { get { return GetString(1, 3); } }
        public string DeviceType { get { return GetString(5, 20); } }
        /// <summary>
        /// Bytes 26, 27 and 28 become major, minor and build; for example, 2, 1, 0 gives 2.1.0.
        /// </summary>
        public Version FirmwareVersion { get { return new Version(this.Payload[26], this.Payload[27], this.Payload[28]); } }
        /// <summary>
        /// The serial number takes every byte from offset 29 to the end, so its length follows the
        /// payload size.
        /// </summary>
        public string SerialNumber { get { return GetString(29, this.Payload.Length - 29); } }
        public override string ToString()
        {
            return String.Format("Version:{0}, Header:{1}, DeviceType:{2}, FirmwareVersion:{3}, SerialNumber:{4}", this.Version, this.Header, this.DeviceType, this.FirmwareVersion, this.SerialNumber);
        }
        
        /// <summary>
        /// Hides the base factory with new and returns this subclass, typed as DataPackage.
        /// </summary>
        public static new DataPackage CreatePackage()
        {
            return new RecProtocolPackage();
        }
    }
}
