// Written for 155: RecordingIsLongEnough stands in no part; DeviceUIActions calls it before a download and, when it
// is not valid, warns that the recording is shorter than Constants.Settings.IgnoreSegmentsDuration (086 holds the rule).
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    public static class DownloadDeviceExtensions
    {
        /// <summary>
        /// 086's DeviceUtilities.RecordingIsLongEnough in the form DeviceUIActions calls: short recordings are refused
        /// only while segments are ignored during download (the setting).
        /// </summary>
        public static Validation RecordingIsLongEnough(this IDownloadDevice device) => DeviceUtilities.RecordingIsLongEnough(device);
    }
}
