using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.A1s;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.CommonStrings;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Instantiates the LorvitorA1S device (A5s) from the Device Plugins so that the device can be used in the DME Admin
    /// and Web. This PlugIn is for the version of the device (LorvitorA1S) that is Online and is not downloaded and does
    /// not use a wristband. It contains the constructor that returns a new Lorvitor A1S Device. 
    /// </summary>
    public class LorvitorA1SOnlineDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// Returns a string value for the given ID of the LorvitorA1SOnlineDevicePlugin, which is unique.
        /// The ID corresponds to the ModelName in the XML file in the Data Engine.
        /// </summary>
        public override string ID => DeviceUtilities.DeviceIDs.LorvitorA1S_OnlineDevice_ID;
        /// <summary>
        /// Returns a string value for the device Name of the LorvitorA1SOnlineDevicePlugin, which is a static value.
        /// </summary>
        public override string Name => Strings.LorvitorA1S;
        /// <summary>
        /// Returns a value from the DeviceCategory Enumeration, in this case it is DeviceCategory.OnlineRecorder.
        /// The Category corresponds to the <DeviceType> at the beginning of the XML file in the Data Engine.
        /// </summary>
        public override DeviceCategory Category => DeviceCategory.OnlineRecorder;
        /// <summary>
        /// Returns a value from the DeviceFamily Enumeration, in this case it is DeviceFamily.A1. The LorvitorS/LorvitorA1S
        /// is still considered to be of the Lorvitor family. 
        /// </summary>
        public override DeviceFamily Family => DeviceFamily.A1;
        /// <summary>
        /// Returns a value from the DeviceGeneration Enumeration, in this case it is DeviceGeneration.Second.
        /// The LorvitorA1S is the second generation of the Lorvitor devices.
        /// </summary>
        public override DeviceGeneration Generation => DeviceGeneration.Second;
        
        /// <summary>
        /// Instantiates a new Lorvitor A1S Device using the Constructor for that device (LorvitorA1SOnlineDevice)
        /// </summary>
        /// <returns>New instance of a LorvitorA1S Online Device, or in other words, a new LorvitorA1S Recorder</returns>
        public override IDevice CreateDevice() => new LorvitorA1sOnlineDevice();
        /// <summary>
        /// Instantiates a new Lorvitor A1S Device using the Constructor for that device (LorvitorA1SOnlineDevice)
        /// and then loads the Device Information into the device.
        /// </summary>
        /// <param name="deviceInformation">Contains the DeviceInformation needed for the Constructor of the Lorvitor A1S
        /// Online Device, which is the Information from the XML Configuration File.</param>
        /// <returns>New instance of a LorvitorA1S Online Device with the device information loaded, or in
        /// other words, a new LorvitorA1S Recorder Device</returns>
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            // The parameterless overload builds the same type, so both paths give an
            // LorvitorA1sOnlineDevice. This one differs only in loading the configured properties
            // afterwards.
            var device = new LorvitorA1sOnlineDevice();
            // A null deviceInformation throws NullReferenceException here rather than returning
            // null. Unlike the A1 online plugin, this plugin does not override
            // GetDeviceInformation, so the serial-number display flag is not set.
            device.LoadProperties(deviceInformation.Properties);
            // The caller receives the loaded instance, so properties from the configuration are
            // already applied when it is first used.
            return device;
        }
        /// <summary>
        /// Checks the RecordingType of the Recorder. Returns true if the Recorder is an Online RecordingType.
        /// </summary>
        /// <param name="recordingType">Checks the RecordingType of the Recorder</param>
        /// <returns>True if the RecordingType is Online. Otherwise, returns false. this method only works 
        /// for devices that are of RecordingType.Online. That's why the Category must be set as
        /// DeviceCategory.OnlineRecorder for this Plugin.</returns>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) => recordingType == RecordingTypeEnum.Online;
    }
}
