/*
 * Abstract base for device UI plugins. Subclasses supply identity, images, capabilities, the
 * firmware-upgrade check and handler registration, while the base fills in defaults: description
 * rows built from connection properties, no serial number display, not resettable, no virtual
 * device IDs and version 1.0.0. Licensing and plugin type are fixed and cannot be overridden.
 * Status is a plain stored value that the holder of the plugin reads and sets.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    public abstract class DeviceUIPlugin : IDeviceUIPlugin, IPlugin
    {
        // The callback names of another version of this base, joined to the names
        // DeviceUIHandler asks for; IsActivated (whether a C1 has a network connection) nothing asks for.
        public const string AcquisitionTemplate = "RecordingTemplate";
        public const string ConnectionSetup = "ConfigureDevice";
        public const string ConnectionSettings = "ManageDevice";
        public const string FirmwareSetup = "UpgradeFirmware";
        public const string IsActivated = "IsActivated";

        public abstract string ID { get; }

        public abstract string Name { get; }

        public abstract Image LargerImage { get; }

        public abstract Image LargeImage { get; }

        public abstract Image SmallImage { get; }

        /// <summary>
        /// Checks four property keys in a fixed order (port, IP, Bluetooth address, C1 serial port)
        /// and adds one row per key present. For example, a device with IPAddress and IPPort yields
        /// Port then IP; with none of them, the result is an empty list.
        /// </summary>
        public virtual List<DeviceDescription> DeviceDescriptions(DeviceInformation deviceInformation)
        {
            List<DeviceDescription> descriptions = new List<DeviceDescription>();

            if (deviceInformation.Properties.ValueExists("IPPort"))
                descriptions.Add(new DeviceDescription() { Description = Strings.Port, Value = deviceInformation.Properties["IPPort"].ToString() });

            if (deviceInformation.Properties.ValueExists("IPAddress"))
                descriptions.Add(new DeviceDescription() { Description = "IP", Value = deviceInformation.Properties["IPAddress"].ToString() });

            if (deviceInformation.Properties.ValueExists("BluetoothAddress"))
                descriptions.Add(new DeviceDescription() { Description = "BDA", Value = deviceInformation.Properties["BluetoothAddress"].ToString() });

            if (deviceInformation.Properties.ValueExists("C1SerialPort"))
                descriptions.Add(new DeviceDescription() { Description = Strings.C1SerialPort, Value = deviceInformation.Properties["C1SerialPort"].ToString() });

            return descriptions;
        }

        public virtual bool DisplaySerialNumber { get { return false; } }

        public abstract string DeviceID { get; }

        public virtual bool Resettable { get { return false; } }

        public abstract DeviceUICaps Caps { get; }

        /// <summary>
        /// Builds a new empty list on each call, so a caller that adds to it changes nothing for
        /// later calls.
        /// </summary>
        public virtual List<string> VirtualDeviceIDs { get { return new List<string>(); } }

        /// <summary>
        /// GetType returns the runtime subclass, so this is the location of the assembly that
        /// defines the concrete plugin, not this base.
        /// </summary>
        public string FileName { get { return GetType().Assembly.Location; } }

        public virtual string Description { get { return string.Empty; } }

        public LicensingStatus Licensing { get { return LicensingStatus.NoneRequired; } }
        public PluginType Type { get { return PluginType.DeviceUI; } }

        private PluginStatus _status;
        /// <summary>
        /// No initial value is assigned, so Status holds the enum's default until something sets
        /// it.
        /// </summary>
        public PluginStatus Status { get { return _status; } set { _status = value; } }

        public virtual System.Version Version { get { return new System.Version(1, 0, 0); } }

        public override string ToString() { return Name; }

        /// <summary>
        /// Subclasses decide from the given device information; the base gives no default.
        /// </summary>
        public abstract bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo);

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void UpgradeFirmware(IWorkspace workspace, IDevice device) { }

        public abstract void RegisterUIHandlers(IDeviceUIHandler handler);

        /// <summary>
        /// Falls back to Name unless a subclass overrides it; ToString always uses Name, not Title.
        /// </summary>
        public virtual string Title { get { return Name; } }
    }
}
