/*
 * Registers the network adapter device type and creates its device objects. Its ID is the same
 * string as the device's TypeID and the Id the listener gives to discovered devices.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLink2DevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return "TelmeTec.ResMedTxLink2"; }
        }

        public override string Name
        {
            get { return "ResMed TxLink 2"; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Flowgenerator; }
        }

        public override string Description
        {
            get { return Strings.TxLinkDescription; }
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            // The device type is offered only for recording type UNKNOWN.
            return recordingType == RecordingTypeEnum.UNKNOWN;
        }

        public override IDevice CreateDevice()
        {
            return new ResMedTxLink2Device();
        }

        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            var resMedTxLink2Device = new ResMedTxLink2Device();
            // Loading the discovered properties carries TxLink.LeakOption into the device. The
            // parameterless overload skips this, leaving the leak option false until
            // LoadProperties runs.
            resMedTxLink2Device.LoadProperties(deviceInformation.Properties);
            return resMedTxLink2Device;
        }
    }
}
