/*
 * Plugin entry that reports the same resolved ID and name strings as the device's TypeID and Name
 * and creates MasimoRadical7Device instances for online recordings only.
 */
using Lorvitor.ComponentModel;

namespace QuadeZo.MasimoDevices
{
    public class MasimoRadical7DevicePlugin : DevicePlugin
    {
        public MasimoRadical7DevicePlugin()
        {
        }

        public override string ID
        {
            get { return StringResolver.ResolveString(-1607956986); }
        }

        public override string Name
        {
            get { return StringResolver.ResolveString(-1607956967); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.Online;
        }

        public override IDevice CreateDevice()
        {
            return new MasimoRadical7Device();
        }

        /// <summary>
        /// Unlike the parameterless overload, this one loads the saved properties into the new
        /// device before returning it.
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            MasimoRadical7Device device = new MasimoRadical7Device();
            device.LoadProperties(deviceInformation.Properties);
            return device;
        }
    }
}
