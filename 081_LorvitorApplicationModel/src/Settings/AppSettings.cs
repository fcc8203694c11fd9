/*
 * Holds plain per-user values: the name of the device network adapter, and the type and room of
 * the last online recording.
 */
using Lorvitor.ApplicationModel.Settings.Containers;

namespace Lorvitor.ApplicationModel.Settings
{
    public class AppSettings
    {
        public string DeviceNetworkAdapter { get; set; }

        public string LastOnlineRecordingType { get; set; }
        public string LastOnlineRecordingRoomId { get; set; }
    }
}
