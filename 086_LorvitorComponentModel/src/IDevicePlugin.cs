namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for IDevice plugins.
    /// </summary>
    public interface IDevicePlugin : IPlugin
    {
        /// <summary>
        /// Does this device scan itself without a listener plugin.
        /// For instance simple planning device as used in Title pages will return true.
        /// A physical device will return false since it requires a listener 
        /// to provide signals about connecting a device.
        /// </summary>
        bool IsVirtual { get; }

        /// <summary>
        /// Category of the device - to see if it fits in a scenario. 
        /// I.e. if we're configuring device that is used with ScorePrep session, we should not choose a 
        /// device that is designed for recordings in general.
        /// Use this plugin to recognize different category devices from same manufacturer
        /// See DeviceCategory enum.
        /// </summary>
        DeviceCategory Category { get; }

        /// <summary>
        /// Can this device be used in a given type of a recording? I.e. title page recordings are planned
        /// by using a device that answers yes here; while the actual recording is done by other, full scale recording
        /// devices.
        /// </summary>
        bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType);

        /// <summary>
        /// Gets the list of SPP channels that are supported with this device. Channels not
        /// listed here can't be recorder.
        /// </summary>
        SPPTemplates SppChannels { get; }

        /// <summary>
        /// See if this device plays a main role (IDeviceListener plugin finds this device), 
        /// or has a secondary/playback only role (some other device serves this device)
        /// </summary>
        DeviceIdentificationType IdentificationType(string parentDeviceId);

        /// <summary>
        /// Does this device need a dock device for recording?
        /// </summary>
        bool RequiresDock { get; }

        /// <summary>
        /// Is it possible to pair this device?
        /// </summary>
        bool DevicePairingPossible { get; }
        
        /// <summary>
        /// E.g. Gen2 or Sapphire
        /// </summary>
        DeviceFamily Family { get; }

        /// <summary>
        /// E.g. Algo or Morpheus.
        /// These can be divided further to version, in which case the version info stays within the device.
        /// </summary>
        DeviceGeneration Generation { get; }

        /// <summary>
        /// Returns the DeviceInformation for this plugin. Contains strings for UI, and info to identify
        /// the device.
        /// </summary>
        /// <returns></returns>
        DeviceInformation GetDeviceInformation();

        /// <summary>
        /// Creates an instance of the device. This is typically used by the DeviceListener that 
        /// did the recognition
        /// </summary>
        /// <returns></returns>
        IDevice CreateDevice();
        
        /// <summary>
        /// Creates an instance of the device. This is typically used by the configuration -- the device was
        /// previously identified, and it still exists in the settings, even though its not connected. Data from the
        /// device is used to recognize the right plugin rather than detecting the device.
        /// <param name="deviceInformation">Device info identifies the device in the configuration</param>
        /// </summary>
        IDevice CreateDevice(DeviceInformation deviceInformation);
    }
}
