/*
 * A second plugin that builds the same device classes as SentecSerialDevicePlugin under its own ID
 * and name. It is restricted to Monitor recordings and shares that plugin's description.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DataEntities;

namespace BraneRix.Devices.SentecDevices
{
    public class SentecTComPlusSerialDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// The ID comes from the resource table, not from SentecConstants; the SentecSerialDevice
        /// it creates still reports SentecConstants.DEVICE_TYPE_ID as its TypeID.
        /// </summary>
        public override string ID { get { return ResourceStringTable.GetString(-1521258764); } }
        public override string Name { get { return Strings.SentecTComPlusName; } }

        public override bool IsVirtual { get { return true; } }

        public override DeviceCategory Category { get { return DeviceCategory.Patient; } }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.Monitor;
        }

        public override IDevice CreateDevice()
        {
            return new SentecSerialDevice();
        }
        
        /// <summary>
        /// LAN connections get a SentecOnlineDevice named with the online suffix, and others get a
        /// SentecSerialDevice; both load the given properties.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        { 
            IDevice device;
            if (deviceInfo.ConnectionType == ConnectionType.Lan)
            {
                device = new SentecOnlineDevice(deviceInfo.Name + " " + Strings.online);
            }
            else
            {
                device = new SentecSerialDevice();
            }
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }
        public override SPPTemplates SppChannels { get { return SentecUtilities.GetDefaultMonitorChannels(ID, Name, string.Empty, string.Empty); } }
        /// <summary>
        /// An empty parent id means Programmable, and anything else means Serial.
        /// </summary>
        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            if (!parentDeviceId.Equals(""))
            {
                return DeviceIdentificationType.Serial;
            }
            return DeviceIdentificationType.Programmable;
        }
        public override DeviceInformation GetDeviceInformation()
        {
            DeviceInformation device = base.GetDeviceInformation();
            // Replaces any data timeout value the base information holds.
            device.Properties[SentecConstants.CN_PROP_DATA_TIMEOUT] = 62768;
            return device;
        }

        public override string Description { get { return Strings.SenTecSDMDescription; } }

    }
}
