/*
 * Registers the device type and builds its devices. LAN connections get a SentecOnlineDevice,
 * while every other connection and the parameterless overload get a SentecSerialDevice. Only
 * Monitor recordings may use it.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DataEntities;

namespace BraneRix.Devices.SentecDevices
{
    public class SentecSerialDevicePlugin : DevicePlugin
    {
        public override string ID { get { return SentecConstants.DEVICE_TYPE_ID; } }
        public override string Name { get { return Strings.SentecSDMName; } }

        public override bool IsVirtual { get { return true; } }

        public override DeviceCategory Category { get { return DeviceCategory.Patient; } }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.Monitor;
        }

        /// <summary>
        /// The online device's name is the given name plus the localised online suffix; the
        /// properties from deviceInfo are loaded into either device.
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

       
        
        public override IDevice CreateDevice()
        {
            return new SentecSerialDevice();
        }

        public override string Description { get { return Strings.SenTecSDMDescription; } }

        /// <summary>
        /// Built anew on each access.
        /// </summary>
        public override SPPTemplates SppChannels { get { return SentecUtilities.GetDefaultMonitorChannels(ID, Name, string.Empty, string.Empty); } }
        /// <summary>
        /// A non-empty parent id means Serial identification; an empty one means Programmable.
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
            // Replaces whatever value the base information held under this key.
            device.Properties[SentecConstants.CN_PROP_DATA_TIMEOUT] = 62768;
            return device;
        }
    }
}
