/*
 * Supplies the channel templates a T3s download device records and rewrites recording templates to
 * match them. GetCoreChannels and the pressure and audio getters build templates from
 * SignalUtilities. ConvertTemplateToDeviceCompatibility first notes which legacy channels exist,
 * then removes every listed name, adds the core set and chooses the audio and pressure channels
 * from what it found. It also moves Bluetooth addresses out of pin fields for two SPP device types
 * and swaps EXG channels for bipolar ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using QuadeZo.QuadeZo.Common;
using Lorvitor.SystemUtilities.Extensions;

namespace QuadeZo.QuadeZo.T3s
{
    public sealed class LorvitorT3sDownloadDevice : LorvitorSecondGenDownloadDevice
    {
        // a T3S's device id, which its UI plugin is keyed by
        public const string DefaultId = DeviceUtilities.DeviceIDs.LorvitorT3S_Device_ID;

        public LorvitorT3sDownloadDevice(DownloadDeviceInformation deviceInfo)
            : base(deviceInfo)
        {
        }

        /// <summary>
        /// Builds a new ten-channel list on each call, so callers can change it without affecting
        /// later calls.
        /// </summary>
        public override IEnumerable<ChannelTemplate> GetCoreChannels()
        {
            return new List<ChannelTemplate>
            {
                SignalUtilities.GetAbdomenRawChannel(),
                SignalUtilities.GetThoraxRawChannel(),
                SignalUtilities.GetAccelerationXChannel(),
                SignalUtilities.GetAccelerationYChannel(),
                SignalUtilities.GetAccelerationZChannel(),
                SignalUtilities.GetRecorderLightChannel(),
                SignalUtilities.GetCoreVoltageChannel(),
                SignalUtilities.GetBatteryVoltageChannel(),
                SignalUtilities.GetDeviceCurrentChannel(),
                SignalUtilities.GetAudioVolumeChannel()
            };
        }

        public override ChannelTemplate GetNasalPressureChannel() { return SignalUtilities.GetRawNasalPressureChannel(); }
        public override ChannelTemplate GetMaskPressureChannel() { return SignalUtilities.GetRawMaskPressureChannel(); }
        public override ChannelTemplate GetAudioChannel() { return SignalUtilities.GetAudioChannel(); }
        /// <summary>
        /// Mask and nasal pressure are covered here by one shared raw pressure channel.
        /// </summary>
        public override IEnumerable<ChannelTemplate> GetMaskAndNasalPressureChannels() { return new List<ChannelTemplate> { SignalUtilities.GetRawPressureChannel() }; }

        public override void ConvertTemplateToDeviceCompatibility(RecordingTemplate template)
        {
            // A null template is left alone and raises no error.
            if (template == null)
                return;

            // These checks must run before the removal below, because all three names are on the
            // removal list and would be gone afterwards.
            var oldAudioChannelExists    = template.Channels.FindByName("MicroAmp") != null;
            var newAudioChannelExists    = template.Channels.FindByName("MicroBitVolt") != null;
            var thoraxBandExists         = template.Channels.FindByName("ThoraxBand") != null;

            // Each name is looked up once, so at most one channel per name is removed.
            var chanNameArray = new List<string>
            {
                "VDD",
                "VMain",
                "AbdomenBand",
                "Abdomen",
                "Thorax",
                "X-Axis (P-A)",
                "Y-Axis (H-F)",
                "Z-Axis (L-R)",
                "Belt/T3sLight",
                "Current",
                "MicroBitVolt",
                "ThoraxBand",
                "Nasal",
                "AudioVolume",
                "Sound",
                "Audio-Low",
                "MicroAmp",
                "Difference",
                "MaskPressure"
            };

            //Replace with new
            var channelsToReplace = chanNameArray.Select(s => template.Channels.FindByName(s)).Where(c => c != null);

            // The lazy query walks chanNameArray, not template.Channels, so removing channels
            // inside this loop does not break the enumeration.
            foreach(var channel in channelsToReplace)
            {
                template.Channels.Remove(channel);
            }

            // The core channels are added even when the template held none of the listed names.
            template.Channels.AddRange(GetCoreChannels());

            // MicroAmp adds the audio channel independently of the pressure cases below.
            if (oldAudioChannelExists)
            {
                template.Channels.Add(SignalUtilities.GetAudioChannel());
            }

            // With ThoraxBand and MicroBitVolt, one combined pressure channel is added.
            // MicroBitVolt alone adds nasal pressure, and ThoraxBand alone adds mask pressure.
            // With neither, no pressure channel is added.
            if (thoraxBandExists && newAudioChannelExists)
            {
                template.Channels.AddRange(GetMaskAndNasalPressureChannels());
            }

            if (newAudioChannelExists && !thoraxBandExists)
            {
                template.Channels.Add(GetNasalPressureChannel());
            }

            if (!newAudioChannelExists && thoraxBandExists)
            {
                template.Channels.Add(GetMaskPressureChannel());
            }

            // Force Bluetooth devices from pin number to BluetoothID. 
            foreach (var spp in template.SPPChannels)
            {
                if (spp.DeviceID == "TS Oximeter" || spp.DeviceID == "FREESLEEP NASAL")
                {
                    // The move happens only while BluetoothID is blank and the pin holds a valid
                    // address, so entries that were already moved stay unchanged.
                    if (spp.BluetoothID.IsNullOrWhiteSpace() && BluetoothAddress.IsValid(spp.PinNumber))
                    {
                        spp.BluetoothID = spp.PinNumber;
                        spp.PinNumber = "0000";
                    }
                }
            }

            // Map EXG channels to Bipolar channels
            foreach (var c in template.Channels.Where(c=>c.Name.Contains("EXG")).ToList())
            {
                // ToList took a snapshot, so changing the list here does not disturb the loop, and
                // the added bipolar channels are not visited again.
                template.Channels.Remove(c);
                template.Channels.Add(SignalUtilities.MapExgChannelToBipolarChannel(c));
            }
        }
    }
}
