/*
 * Status checks that are true only for online devices in the named states, plus an in-place update
 * of a description value by its label.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class DeviceExtensions
    {
        public static bool IsRecording(this IDevice device)
        {
            return device is IOnlineDevice onlineDevice && onlineDevice.Status == OnlineStatus.Recording;
        }

        public static bool IsRecordingOrInError(this IDevice device)
        {
            return device is IOnlineDevice onlineDevice && (onlineDevice.Status == OnlineStatus.Recording || onlineDevice.Status == OnlineStatus.Error);
        }

        public static void Update(this List<DeviceDescription> deviceDescriptions, string descriptionLabel, string value)
        {
            // Only the first description whose label matches ordinally and case-sensitively is
            // changed. With no match, the list is left unchanged.
            var matchingDeviceDescription = deviceDescriptions.Find(x => x.Description.Equals(descriptionLabel));
            if (matchingDeviceDescription != null)
                matchingDeviceDescription.Value = value;
        }
    }
}
