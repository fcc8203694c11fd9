/*
 * A device signal delay that decides which channel templates it applies to, from a channel's main
 * type or from whether the channel is bipolar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SignalDelays
{
    public class ElectricSensorSignalDelay : DeviceSignalDelay
    {
        public ElectricSensorSignalDelay(string deviceId, TimeSpan signalDelay) : base(deviceId, string.Empty, signalDelay)
        {
        }

        public ElectricSensorSignalDelay(string deviceId, ConnectionType connectionType, TimeSpan signalDelay) : base(deviceId, connectionType, signalDelay)
        {
        }

        public bool IncludesChannel(ChannelTemplate channelTemplate)
        {
            // A missing template, or a template with no type, is never included.
            if (channelTemplate?.Type == null)
                return false;

            // Tests whether any list entry contains the main type as a substring. Main type EMG
            // matches, and so does a fragment such as EG, which appears in EEG.
            if (new List<string>()
                {
                    "EEG",
                    "EOG",
                    "ECG",
                    "EMG",
                    "EMG.Submental",
                    "EMG.Tibialis",
                    "EMG.Peripheral",
                    "EMG.Intercostal",
                    "EMG.Temporalis",
                }.Any(mt => mt.Contains(channelTemplate.Type.MainType)))
                return true;

            // Bipolar channels are included whatever their type.
            if (channelTemplate.IsBipolar)
                return true;

            return false;
        }
    }
}
