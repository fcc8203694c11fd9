using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.A1;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Instantiates the LorvitorA1 device from the Device Plugins so that the device can be used in the DME Admin
    /// and Web. This PlugIn is for the version of the device that is Online and does not use downloaded data. It
    /// contains the constructor that returns a new Lorvitor A1 Device. 
    /// </summary>
    public class LorvitorA1OnlineDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// Returns a string value for the given ID of the LorvitorA1OnlineDevicePlugin, which is unique.
        /// The ID corresponds to the ModelName in the XML file in the Data Engine
        /// </summary>
        public override string ID => DeviceUtilities.DeviceIDs.LorvitorA1_OnlineDevice_ID;
        /// <summary>
        /// Returns a string value for the device Name of the LorvitorA1OnlineDevicePlugin, which is a static value.
        /// </summary>
        public override string Name => Strings.LorvitorA1;
        /// <summary>
        /// Returns a string value for the Description of the LorvitorA1OnlineDevicePlugin, which is a static value.
        /// Shows in the GUI on the device selection Dropdown when Adding a new Recorder in DME Web. 
        /// </summary>
        public override string Description => Strings.A1Description;
        /// <summary>
        /// Returns a value from the DeviceCategory Enumeration, in this case it is DeviceCategory.OnlineRecorder.
        /// The Category corresponds to the <DeviceType> at the beginning of the XML file in the Data Engine.
        /// </summary>
        public override DeviceCategory Category => DeviceCategory.OnlineRecorder;
        /// <summary>
        /// Returns a value from the DeviceFamily Enumeration, in this case it is DeviceFamily.A1. This PlugIn
        /// is for the original version of the Lorvitor A1, so its family is considered Lorvitor (not LorvitorS/LorvitorA1S). 
        /// </summary>
        public override DeviceFamily Family => DeviceFamily.A1;
        /// <summary>
        /// Returns a value from the DeviceGeneration Enumeration, in this case it is DeviceGeneration.First.
        /// The Lorvitor A1 was the first generation of the Lorvitor line of devices. 
        /// </summary>
        public override DeviceGeneration Generation => DeviceGeneration.First;
        /// <summary>
        /// This is the Constructor for the Lorvitor A1 Device (A1 Leases). 
        /// </summary>
        /// <returns>Returns a New instance of a Lorvitor A1</returns>
        public override IDevice CreateDevice() => new LorvitorA1OnlineDevice();
        /// <summary>
        /// Instantiates the LorvitorA1 device from the Device Plugins so that the device can be used in the DME Admin
        /// and Web. This PlugIn is for the version of the device that is Online and does not use downloaded data. It
        /// contains the constructor that returns a new Lorvitor A1 Device based on the DeviceInfo that describes the device.  
        /// </summary>
        /// <param name="deviceInfo">Contains information about the device from the XML Configuration File</param>
        /// <returns>Returns a new Lorvitor A1 Device that has the Device Information loaded</returns>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            // The device is built empty and filled afterwards, so any property the device reads
            // while it is being constructed still holds its default value at that point.
            var device = new LorvitorA1OnlineDevice();
            // The properties come from the information passed in. A null deviceInfo throws
            // NullReferenceException here, unlike the download plugins, which return null for
            // unsuitable input. What a null Properties collection does is up to LoadProperties.
            device.LoadProperties(deviceInfo.Properties);
            // The same instance is returned after loading, so the caller receives the device with
            // its configured properties already applied.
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
        /// <summary>
        /// This method is used to pass information to the DME Admin UI, in this case it pushes
        /// the Serial Number into the GUI. This is used so that the Serial Number can be used as a Search Field in the Recordings GUI. 
        /// </summary>
        /// <returns>Returns device information for the Device Plugin, in this case the
        /// Serial Number is returned as 'true', so the Device can be searched by Serial Number.</returns>
        public override DeviceInformation GetDeviceInformation()
        {
            // The base information is kept, and only the serial-number display flag is changed on
            // top of it, so whatever the base class fills in still reaches the admin UI.
            var devInfo = base.GetDeviceInformation();
            // Only the A1 online plugin turns this flag on. The A1S online plugin keeps the base
            // value, so serial-number search for that model depends on the base default.
            devInfo.DisplaySerialNumber = true;
            return devInfo;
        }
    }
}
