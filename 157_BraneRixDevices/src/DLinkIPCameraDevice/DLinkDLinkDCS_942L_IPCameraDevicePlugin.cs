/*
 * Registers the DCS-942L camera type with the host. It gives the ID, name and description, builds
 * blank or stored cameras, and allows them only in online recordings. It supplies no listener, so
 * 942L cameras are found by the listener that the 6113 plugin returns.
 */
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Devices.Common;

namespace BraneRix.Devices.DLinkIPCameraDevice
{
    public class DLinkDLinkDCS_942L_IPCameraDevicePlugin : DevicePlugin
    {
        public override string ID
        {
            get { return "TelmeTec.DLinkDCS942L"; }
        }

        public override string Name
        {
            get { return Strings.DLinkDCS942LIPCAmera; }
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
            return new DLinkDCS_942L_IPCameraDevice(string.Empty);
        }

        // The newer base: the camera made from its stored information, offered for online recordings.
        public override IDevice CreateDevice(DeviceInformation deviceInformation)
        {
            // The stored name goes to the constructor, and FromInformation then receives both the
            // new camera and the stored information.
            return VideoDevice.FromInformation(new DLinkDCS_942L_IPCameraDevice(deviceInformation.Name), deviceInformation);
        }

        public override bool CanBeUsedInRecordingType(RecordingTypeEnum recordingType)
        {
            // Any recording type other than Online is refused.
            return recordingType == RecordingTypeEnum.Online;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public IDeviceListener CreateListener()
        {
            // *** NEVER represent a device to the user.
            return null;
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.VideoCamera; }
        }
    }
}
