/*
 * Registers the DCS-6113 camera type with the host. It gives the type's ID, name and description,
 * builds blank or stored cameras, limits them to online recordings, and is the only one of the
 * three plugins that supplies a network listener.
 */
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Devices.Common;

namespace BraneRix.Devices.DLinkIPCameraDevice
{
    public class DLinkDCS_6113_IPCameraDevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return "TelmeTec.DLinkDCS6113"; }
        }

        public override string Name
        {
            get { return Strings.DLink6113CameraName; }
        }

        public bool CanCreate
        {
            // Not an override, and always false.
            get { return false; }
        }

        public override string Description
        {
            get { return Strings.DLinkDescription; }
        }

        public override IDevice CreateDevice()
        {
            // The empty name makes the device fall back to its localized display name.
            return new DLinkDCS_6113_IPCameraDevice(string.Empty);
        }

        // The newer base: the camera made from its stored information, offered for online recordings.
        public override IDevice CreateDevice(DeviceInformation deviceInformation) {
            // The stored name goes to the constructor, and FromInformation then receives both the
            // new camera and the stored information.
            return VideoDevice.FromInformation(new DLinkDCS_6113_IPCameraDevice(deviceInformation.Name), deviceInformation);
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType) {
            return recordingType == RecordingTypeEnum.Online;
        }

        /// <summary>
        /// Returns a fresh listener on each call; that listener discovers the 6113, 942L and 2132L
        /// models, while the other two plugins return null here.
        /// </summary>
        public IDeviceListener CreateListener()
        {
            return new DLinkIPCameraDeviceListener();
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.VideoCamera; }
        }
    }

}
