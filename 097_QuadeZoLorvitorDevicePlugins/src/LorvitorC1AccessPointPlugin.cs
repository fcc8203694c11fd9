using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.C1;
using BraneRix.DataEngine;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Instantiates the LorvitorC1 device (LorvitorC1 Access Point) from the Device Plugins so that the device can be used in the 
    /// DME Admin and Web. This PlugIn is used when adding Access Points to the Site Router in DME Web. It contains
    /// the constructor that returns a new Lorvitor C1 Access Point. 
    /// </summary>
    public sealed class LorvitorC1AccessPointPlugin : DevicePlugin
    {
        /// <summary>
        /// Returns a string value for the given ID of the LorvitorC1AccessPointPlugin, which is unique.
        /// The ID corresponds to the ModelName in the XML file in the Data Engine.
        /// </summary>
        public override string ID => DeviceUtilities.DeviceIDs.LorvitorC1AccessPoint_Device_ID;
        /// <summary>
        /// Returns a string value for the device Name of the LorvitorC1AccessPointPlugin, which is a static value.
        /// </summary>
        public override string Name => Strings.LorvitorC1;
        /// <summary>
        /// Returns a string value for the description of the LorvitorC1AccessPointPlugin, which is a static value.
        /// Shows in the GUI on the device selection Dropdown when Adding a new Site Device (Access Point) to a router
        /// in DME Web. 
        /// </summary>
        public override string Description => Strings.C1Description;
        /// <summary>
        /// Returns a value from the DeviceFamily Enumeration, in this case it is DeviceFamily.C1. The AccessPoint (LorvitorC1)
        /// is still considered to be of the Lorvitor family. 
        /// </summary>
        public override DeviceFamily Family => DeviceFamily.C1;
        /// <summary>
        /// Returns a value from the DeviceGeneration Enumeration, in this case it is DeviceGeneration.First.
        /// The LorvitorC1 is the first generation of the Lorvitor C devices.
        /// </summary>
        public override DeviceGeneration Generation => DeviceGeneration.First;
        /// <summary>
        /// Constructor for a New Lorvitor C1 Access Point Device
        /// </summary>
        /// <returns>Returns a new Lorvitor C1 Access Point</returns>
        public override IDevice CreateDevice() => new LorvitorC1AccessPoint(new DeviceInformation { Serial = "1" });
        /// <summary>
        /// Instantiates the LorvitorC1 device from the Device Plugins so that the device can be used in the DME Admin
        /// and Web. This PlugIn is used when adding Access Points to the Site Router in DME Web. It contains
        /// the constructor that returns a new Lorvitor C1 Access Point and then loads the passed in Device Information to the device.
        /// </summary>
        /// <param name="deviceInfo">Contains Device Informatino, but does not include the Serial Number</param>
        /// <returns>Returns a new Lorvitor C1 Access Point with the device information loaded</returns>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            // The information is passed to the constructor and its Properties are then loaded
            // again below, so the device gets the full information object first and the property
            // values second. Both steps dereference deviceInfo, so a null argument throws.
            var device = new LorvitorC1AccessPoint(deviceInfo);
            // Loading after construction means these property values are the ones the device
            // keeps, on top of whatever the constructor took from deviceInfo.
            device.LoadProperties(deviceInfo.Properties);
            // No type check is made on deviceInfo, unlike the download plugins. Any
            // DeviceInformation subtype is accepted as it is.
            return device;
        }
        /// <summary>
        /// Returns the Device Category, in this case DeviceCategory.AccessPoint which is for site Devices that are not Recorder Devices,
        /// that don't use a DataBlock interval, and that Connect to the Router via an Ethernet cable in the Clinic.  
        /// </summary>
        public override DeviceCategory Category => DeviceCategory.AccessPoint;
        /// <summary>
        /// Checks the RecordingType of the Recorder. Returns true if the Recorder is an Online RecordingType. For the LorvitorC1AccessPoint,
        /// even though it is not technically a Recorder Device, it is still connected to an Online Downloader in the Clinic
        /// that collects data from the LorvitorA1, so the method returns true if the RecordingType is Online.
        /// </summary>
        /// <param name="recordingType">Checks the RecordingType of the Recorder</param>
        /// <returns>True if the RecordingType is Online. Otherwise, returns false. this method only works 
        /// for Site Devices that are still connected to Recorders in the Clinic over a network, even though
        /// they don't specifically have the RecordingType of Online, they still connect through a Network in the
        /// Clinic with devices that are of the RecordingType .Online In other words, this method returns
        /// true if the RecordingType is of type RecordingTypeEnum.Online, The RecordingType isn't literally what is
        /// being checked here, which is why the Category is of DeviceCategory.AccessPoint, because both an Access Point
        /// and a Router are NOT Recorder Devices, they are Site Devices, but they still connect to Recorders in the Clinic
        /// with a device that is a .Network connection device like the Lorvitor Router/DayStation</returns>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            // Online is the only recording type accepted, even though Category is AccessPoint rather
            // than Online. Every other recording type returns false, so the access point is
            // offered only in Online router configurations.
            return recordingType == RecordingTypeEnum.Online; // Allow to be used in Online Global Settings Router Configurations
        }
    }
}
