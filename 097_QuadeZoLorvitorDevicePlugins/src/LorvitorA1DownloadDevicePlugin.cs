using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.A1;
using QuadeZo.QuadeZo.Common;
using BraneRix.DataEngine;

namespace QuadeZo.LorvitorDevicePlugins
{
    /// <summary>
    /// Instantiates the LorvitorA1 device (A1 leases) from the Device Plugins so that the device can be used in the DME Admin
    /// and Web. This PlugIn is for the version of the device that uses a .wkf for download. It contains the method to
    /// Create a Device for download that returns the Device and the necessary parameters it needs. 
    /// </summary>
    public sealed class LorvitorA1DownloadDevicePlugin : DevicePlugin
    {
        /// <summary>
        /// Returns a string value for the given ID of the LorvitorA1DownloadDevicePlugin, which is a static value.
        /// </summary>
        public override string ID => DeviceUtilities.DeviceIDs.LorvitorA1_Device_ID;
        /// <summary>
        /// Returns a string value for the device Name of the LorvitorA1DownloadDevicePlugin, which is a static value.
        /// </summary>
        public override string Name => Strings.LorvitorA1;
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
        /// Returns a value from the DeviceCategory Enumeration, in this case it is DeviceCategory.DownloadRecorder. Sets
        /// the Category for grouping in the Recorder Admin Web UI on Add Recorders > Import From File > Radio button List  
        /// </summary>
        public override DeviceCategory Category => DeviceCategory.DownloadRecorder;
        /// <summary>
        /// This value is required for the Plugin to compile, but it isn't used for this plugin.
        /// </summary>
        /// <returns>null</returns>
        public override IDevice CreateDevice() => null;
        /// <summary>
        /// Creates a new Device based on the DeviceInformation. If the DeviceInformation comes from the A1 Portable Type,
        /// then it makes a new Portable Device and runs that Constructor. Otherwise, the DeviceInformation is a Download
        /// Type, and it runs the constructor for the Download Device with that Information. 
        /// </summary>
        /// <param name="deviceInfo">Contains the information needed in the Constructor for the Portable or the
        /// Download version of the A1.</param>
        /// <returns>An instance of the LorvitorA1WPDDownloadableDevice with the DeviceInformation loaded if the Device Information
        /// is for a Portable Device. Otherwise, the method returns the LorvitorDownloadDevice.</returns>
        public override IDevice CreateDevice(DeviceInformation deviceInfo)
        {
            // The portable check runs first, so if A1PortableDeviceInformation derives from
            // DownloadDeviceInformation, portable info still gets the portable device rather than
            // falling through to the plain download device. Moving the download check above it
            // would change which device a portable recorder gets.
            if (deviceInfo is A1PortableDeviceInformation portableInfo)
                return new LorvitorA1WPDDownloadableDevice(portableInfo);

            // Any other DownloadDeviceInformation, including one from another download model, is
            // built as the shared LorvitorDownloadDevice with the information passed straight to
            // its constructor.
            if (deviceInfo is DownloadDeviceInformation downloadInfo)
                return new LorvitorDownloadDevice(downloadInfo);

            // Information of any other type, or a null argument, gives null rather than an
            // exception, since a pattern match on null is false. Callers must check the result
            // before using it.
            return null;
        }
    	/// <summary>
        /// Checks the RecordingType of the Recorder. Returns true if the Recorder is an Ambulatory RecordingType.
        /// </summary>
        /// <param name="recordingType">Checks the RecordingType of the Recorder</param>
        /// <returns>True if the RecordingType is Ambulatory. Otherwise, returns false. this method only works 
        /// for devices that are of RecordingType.Download. That's why the Category must be set as
        /// DeviceCategory.DownloadRecorder for this Plugin.</returns>
        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) => recordingType == RecordingTypeEnum.A1Ambulatory;
    }
}
