/*
 * Registers the BLE variant of the Elratro 3150 with the plugin system. It reports fixed identity
 * values and creates Elratro3150OximeterBLEDevice instances, loading stored properties into them
 * when given. Its ID equals the device's TypeID.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150OximeterBLEDevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return "Elratro3150BLE"; }
        }

        public override string Name
        {
            get { return Strings.Elratro3150BLEName; }
        }

        public override bool IsVirtual
        {
            get { return true; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        /// <summary>
        /// Returns ParentDevice for every parent id, whatever its value.
        /// </summary>
        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return DeviceIdentificationType.ParentDevice;
        }

        public override bool DevicePairingPossible { get { return true; } }

        public override IDevice CreateDevice()
        {
            return new Elratro3150OximeterBLEDevice();
        }

        public override DeviceGeneration Generation
        {
            get { return DeviceGeneration.Third; }
        }

        public override DeviceFamily Family
        {
            get { return DeviceFamily.ElratroOximeter; }
        }

        /// <summary>
        /// Properties are loaded into a fresh device before it is returned.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var device = new Elratro3150OximeterBLEDevice();
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }

        /// <summary>
        /// Allowed in every recording type.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return true;
        }

        /// <summary>
        /// A new template set is built on each read.
        /// </summary>
        public override SPPTemplates SppChannels
        {
            get { return ElratroUtilities.CreateSppTemplates("Elratro3150", string.Empty, string.Empty, 6); }
        }
    }
}
