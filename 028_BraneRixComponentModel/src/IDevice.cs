using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;
namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a storage device for recorded content. The device has the option of recording itself.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// ID and Serial identify the device; Name and Description are for display.
        /// </summary>
        string Name { get; }

        string Description { get; }

        string ID { get; }

        string Serial { get; }

        string Provider { get; }

        DeviceCategory Category { get; }

        System.Version Version { get; }

        IDeviceInfo DeviceInfo { get; }

        PropertyBag Properties { get; set; }

        IRecording Recording { get; set; }

        /// <summary>
        /// In the case of RecordingTemplate being null, the device is meant to be able to
        /// continuously monitor and store data for extended periods. Usually it is also meant
        /// to download the monitored data to a destination recording.
        /// </summary>
        RecordingTemplate RecordingTemplate { get; set; }

        /// <summary>
        /// If RecordingTemplate == null and this property is true, then the device is a
        /// CONTINUOUS monitoring device that can not HOST other devices. If on the other
        /// hand RecordingTemplate property is NOT null, then the device is a HOST device that
        /// can host OTHER devices - which means that it not have its own internal system.
        /// </summary>
        bool SupportsOnDeviceRecordingTemplate { get; }

        /// <summary>
        /// Tells whether the recording template of the device can change rather than being fixed.
        /// </summary>
        bool DynamicTemplate { get; }

        Error GetError();
    }
}
