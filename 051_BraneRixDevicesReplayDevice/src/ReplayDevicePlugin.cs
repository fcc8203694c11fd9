using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ReplayDevice
{
    /// <summary>
    /// Device plugin for playback device
    /// </summary>
    public class ReplayDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// Gets the device ID
        /// </summary>
        public override string ID
        {
            get
            {
                // Must match ReplayDevice.ID so that created devices are associated with this
                // plugin.
                return "TelmeTec.PlaybackDevice";
            }
        }

        /// <summary>
        /// Gets the device name
        /// </summary>
        public override string Name
        {
            get
            {
                return Strings.Playback;
            }
        }

        /// <summary>
        /// Gets whether the device plugin can create devices
        /// </summary>
        public bool CanCreate
        {
            // Devices are created on demand through CreateDevice rather than found by listening.
            get { return true; }
        }

        /// <summary>
        /// Gets the device description
        /// </summary>
        public override string Description
        {
            get { return Strings.PlaybackDescription; }
        }

        /// <summary>
        /// Creates a new instance of the playback device
        /// </summary>
        /// <returns></returns>
        public override IDevice CreateDevice()
        {
            // Every call returns a new device with its own random serial until saved settings
            // restore one.
            return new ReplayDevice();
        }

        /// <summary>
        /// Creates the device with its saved properties (the recording to replay among them)
        /// </summary>
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            ReplayDevice device = new ReplayDevice();
            device.LoadProperties(deviceInformation.Properties);
            return device;
        }

        /// <summary>
        /// The playback device replays into online recordings
        /// </summary>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            return recordingType == RecordingTypeEnum.Online;
        }

        /// <summary>
        /// Creates a device listener - The playback device does not support listening
        /// </summary>
        /// <returns></returns>
        public IDeviceListener CreateListener()
        {
            // No listener exists because the device does not detect hardware; callers must handle
            // null.
            return null;
        }

        /// <summary>
        /// Gets the device category
        /// </summary>
        public override DeviceCategory Category
        {
            get { return DeviceCategory.OnlineRecorder; }
        }
    }
}
