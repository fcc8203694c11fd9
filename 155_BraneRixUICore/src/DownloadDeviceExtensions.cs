// Written from its caller DeviceUIActions, which calls RecordingIsLongEnough before a download and, when it is not
// valid, warns that the recording is shorter than Constants.Settings.IgnoreSegmentsDuration.
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    public static class DownloadDeviceExtensions
    {
        /// <summary>
        /// DeviceUtilities.RecordingIsLongEnough in the form DeviceUIActions calls: short recordings are refused
        /// only while segments are ignored during download (the setting).
        /// </summary>
        public static Validation RecordingIsLongEnough(this IDownloadDevice device) => DeviceUtilities.RecordingIsLongEnough(device);
    }
}
