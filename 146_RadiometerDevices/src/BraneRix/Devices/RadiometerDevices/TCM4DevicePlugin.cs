/*
 * Registers the TCM4 monitor as a device plugin: it supplies a fixed ID, a localized name and
 * description, and builds TCM4Device objects, filling one from stored properties when a
 * DeviceInformation is given.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.RadiometerDevices
{
    /// <summary>
    /// Plugin for Radiometer TCM4 monitors
    /// </summary>
    public class TCM4DevicePlugin : DevicePlugin
    {
        public TCM4DevicePlugin() { }
        /// <summary>
        /// Gets the resource ID for the device.
        /// </summary>
        public override string ID => "2168BA2F-035F-459C-9E19-20C358579605";

        public override string Name
        {
            get
            {
                return Strings.RadiometerTCM4Name;
            }
        }

        public override bool IsVirtual => true;

        public override string Description
        {
            get
            {
                return Strings.RadiometerTCM4Description;
            }
        }

        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            var device = new TCM4Device();
            // Properties come from the passed DeviceInformation, so a null deviceInfo fails here;
            // the parameterless overload returns a device with defaults.
            device.LoadProperties(deviceInfo.Properties);
            return device;
        }

        public override IDevice CreateDevice()
        {
            return new TCM4Device();
        }

        public override DeviceCategory Category => DeviceCategory.SPP_OTHERS;   

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            // Clinical recordings are the only type accepted; every other RecordingTypeEnum value
            // gives false.
            return recordingType == RecordingTypeEnum.ClinicalRecording;
        }

        /// <summary>
        /// Built from the plugin's own ID and Name, with empty strings for the two other template
        /// arguments.
        /// </summary>
        public override SPPTemplates SppChannels => TemplateFactory.CreateSppTemplates(ID, Name, string.Empty, string.Empty);
        public override DeviceIdentificationType IdentificationType(string parentDeviceId)
        {
            // Serial port identification is returned whatever parentDeviceId is passed.
            return DeviceIdentificationType.SerialPort;
        }
    }

}
