/*
 * Registers the TxLink flow generator device. It creates ResMedTxLinkDevice instances, with or
 * without saved properties, under the same ID the device uses as its TypeID.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLinkDevicePlugin : DevicePlugin
    {
        public override string ID => "TelmeTec.ResMedTxLink";

        public override string Name => Strings.ResMedTxLinkName;

        public override string Description => Strings.TxLinkDescription;

        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var d = new ResMedTxLinkDevice();
            d.LoadProperties(deviceInfo.Properties);
            return d;
        }

        public override IDevice CreateDevice()
        {
            return new ResMedTxLinkDevice();
        }

        public override DeviceCategory Category => DeviceCategory.Flowgenerator;

        /// <summary>
        /// Offered only for custom logging recordings.
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return (recordingType == RecordingTypeEnum.CustomLogging);
        }
    }
}
