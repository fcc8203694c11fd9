/*
 * Registers the device with the plugin host: it reports the device ID, display name and waveform
 * category, permits only ECG recordings and creates instances preset for a serial port.
 */
using Lorvitor.ComponentModel;

namespace QuadeZo.ZentevikDevices
{
    public class LoFloDevicePlugin : DevicePlugin
    {
        /// <inheritdoc />
        public override string ID => nameof(LoFloDevice);

        /// <inheritdoc />
        public override string Name => "Zentevik EtCO2 / LoFlo";

        /// <inheritdoc />
        public override DeviceCategory Category => DeviceCategory.Waveform;

        /// <inheritdoc />
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.ECG;
        }

        /// <inheritdoc />
        public override IDevice CreateDevice()
        {
            var device = new LoFloDevice();
            // New devices default to port COM1 at 19200 baud.
            device.Properties[LoFloConstants.PropertyNames.Port] = "COM1";
            device.Properties[LoFloConstants.PropertyNames.BaudRate] = 19200;
            return device;
        }

        /// <inheritdoc />
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            var d = new LoFloDevice();
            d.LoadProperties(deviceInformation.Properties);
            // Port and baud rate are written after LoadProperties, so they replace any loaded
            // values.
            d.Properties[LoFloConstants.PropertyNames.Port] = "COM1";
            d.Properties[LoFloConstants.PropertyNames.BaudRate] = 19200;
            return d;
        }

        /// <inheritdoc />
        public override DeviceInformation GetDeviceInformation()
        {
            var deviceInformation = base.GetDeviceInformation();

            deviceInformation.ConnectionType = ConnectionType.Serial;
            deviceInformation.Category = DeviceCategory.Waveform;

            return deviceInformation;
        }
    }

}
