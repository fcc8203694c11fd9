/*
 * Registers a virtual flow-generator plugin whose devices are ResMedSerialDevice instances. It is
 * offered only for the Resmed recording type, and its SPP channel templates come from
 * ResMedUtilities using this plugin's ID and localised name.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedVirtualDevicePlugin : DevicePlugin
    {
        public override string ID { get { return "TelmeTec.ResMedSerialAdapter"; } }

        public override string Name { get { return Strings.ResMedSetrialAdapter; } }

        public override bool IsVirtual { get { return true; } }

        public override string Description { get { return Strings.ResMedSerialInterfaceDescription; } }

        /// <summary>
        /// Restores a configured device by loading the stored properties from deviceInfo into a new
        /// instance.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var device = new ResMedSerialDevice();
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }

        /// <summary>
        /// Creates an unconfigured device with no stored properties loaded.
        /// </summary>
        public override IDevice CreateDevice() { return new ResMedSerialDevice(); }

        public override DeviceCategory Category { get { return DeviceCategory.Flowgenerator; } }

        /// <summary>
        /// Any recording type other than Resmed rejects this plugin.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.Resmed;
        }

        public override SPPTemplates SppChannels
        {
            // Builds the templates anew on each read, passing empty strings for the last two
            // arguments.
            get { return ResMedUtilities.GetSppTemplates(ID, Name, string.Empty, string.Empty); }
        }

        /// <summary>
        /// Identification is Static no matter which parent device id is passed.
        /// </summary>
        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            return DeviceIdentificationType.Static;
        }
    }
}
