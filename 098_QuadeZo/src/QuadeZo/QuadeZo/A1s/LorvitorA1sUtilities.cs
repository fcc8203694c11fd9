/*
 * Supplies a recorder's core channel templates and strips a fixed set of named channels from a
 * recording template. The two methods share no state: GetCoreChannels builds a fresh list from
 * SignalUtilities factories on each call, and RemoveDefaultChannelsFromTemplate changes the
 * template it is given by matching channel names exactly.
 */
using Lorvitor.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace QuadeZo.QuadeZo.A1s
{
    internal static class LorvitorA1sUtilities
    {
        public static IEnumerable<ChannelTemplate> GetCoreChannels()
        {
            // A new list is built on every call, so adding to or removing from the returned list
            // does not affect later calls.
            return new List<ChannelTemplate>
            {
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAbdomenRawChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetThoraxRawChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAccelerationXChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAccelerationYChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAccelerationZChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetRecorderLightChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetCoreVoltageChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetBatteryVoltageChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetDeviceCurrentChannel(),
                BraneRix.DataEngine.DeviceSupport.SignalUtilities.GetAudioVolumeChannel(),
            };
        }

        public static void RemoveDefaultChannelsFromTemplate(RecordingTemplate deviceProfile)
        {
            // Names are matched with string ==, which is ordinal and case-sensitive, so a channel
            // named "abdomen" would not match "Abdomen".
            var defaultChannels = new List<string>{
                "Acceleration_X",
                "Acceleration_Y",
                "Acceleration_Z",
                "Activity_X",
                "Activity_Y",
                "Activity_Z",
                "AngularVelocity_X",
                "AngularVelocity_Y",
                "AngularVelocity_Z",
                "MagneticField_X",
                "MagneticField_Y",
                "MagneticField_Z",
                "Snoring",
                "Pressure",
                "MaskPressure",
                "PressureAC",
                "PressureDC",
                "Abdomen",
                "AbdomenAC",
                "AbdomenDC",
                "AbdomenACFast",
                "RipAbdomenRaw",
                "Thorax",
                "ThoraxAC",
                "ThoraxDC",
                "ThoraxACFast",
                "RipThoraxRaw",
                "BatteryVoltage",
                "CoreVoltage",
                "AudioVolume",
                "Audio",
                "DeviceCurrent",
                "Light"
            }.Select(channelName =>
            {
                // FirstOrDefault finds only the first channel with each name, so a template
                // holding two "Light" channels keeps one of them. A name the template lacks yields
                // null.
                return deviceProfile.Channels.FirstOrDefault(c => c.Name == channelName);
            });

            // Select is lazy, so each name is looked up only when the loop reaches it, after the
            // earlier removals. Removing inside the loop works because the loop walks the name
            // list, not deviceProfile.Channels.
            foreach (var channel in defaultChannels.Where(channel => channel != null))
            {
                deviceProfile.Channels.Remove(channel);
            }
        }
    }
}
