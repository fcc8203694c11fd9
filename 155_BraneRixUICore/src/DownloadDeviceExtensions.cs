// Written for 155: RecordingIsLongEnough stands in no part; DeviceUIActions calls it before a download and, when it
// is not valid, warns that the recording is shorter than Constants.Settings.IgnoreSegmentsDuration.
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Core
{
    public static class DownloadDeviceExtensions
    {
        /// <summary>
        /// Valid when the device's recording periods last at least the ignore-segments duration in all.
        /// </summary>
        public static Validation RecordingIsLongEnough(this IDownloadDevice device)
        {
            var periods = device.RecordingPeriods;
            var duration = periods == null ? System.TimeSpan.Zero : periods.Duration;
            return Validation.Create(duration >= Constants.Settings.IgnoreSegmentsDuration, "recording shorter than the ignore-segments duration");
        }
    }
}
