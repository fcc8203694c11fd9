/*
 * Helpers for fixed-width strings, for turning R40Channel objects into ChannelTemplate entries,
 * and for packing eight booleans into a byte; ToChannelTemplate relies on GetSignalType to
 * classify each channel.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace QuadeZo.ObtaVo.Models.Utilities
{
    public static class Extensions
    {
        /// <summary>
        /// The result always has exactly maxLength characters: shorter text is left-padded with
        /// spaces ('ab' with 4 gives '  ab'), and equal or longer text is cut to its first
        /// maxLength.
        /// </summary>
        public static string Truncate(this string text, int maxLength)
        {
            if (text.Length < maxLength)
            {
                text = text.PadLeft(maxLength, ' ');
            }
            else
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }
        /// <summary>
        /// Offset, Scale, DeviceID, Source, Unit and Format are fixed for every channel; only
        /// PolygraphicAC channels are marked bipolar.
        /// </summary>
        public static ChannelTemplate ToChannelTemplate(this R40Channel channel)
        {
            var result = new ChannelTemplate
            {
                Label = channel.Label.Trim(),
                Type = channel.GetSignalType(),
                Offset = 0d,
                DeviceID = "Atlas",
                Scale = 1d,
                SamplingRate = channel.SamplesPerDataRecord,
                Source = Strings.LifelinesNeuroR40,
                Unit = "µV",
                IsBipolar = channel.ChannelType == TrackitChannelType.PolygraphicAC,
                Format = DataFormat.I16Sample
            };

            return result;
        }
        public static Lorvitor.ComponentModel.SignalType GetSignalType(this R40Channel channel)
        {
            switch (channel.ChannelType)
            {
                case (TrackitChannelType.ReferentialEEG):
                case (TrackitChannelType.ReferentialEEGExt):
                    // Keeps the text before the first '-', trimmed: 'C3 - A1' gives 'C3'.
                    var channelLabels = channel.Label.Split('-').First().Trim();

                    // CHANNELS_10_REF is checked first, so a number in both lists gets
                    // EEG10System; a number in neither gets EEGOther.
                    var signalType = (R40Constants.CHANNELS_10_REF.Contains(channel.ChannelNumber))
                        ? R40.SignalTypes.EEG10System
                        : (R40Constants.CHANNELS_M10_REF.Contains(channel.ChannelNumber))
                        ? R40.SignalTypes.EEG5Mastoids
                        : R40.SignalTypes.EEGOther;

                    return new Lorvitor.ComponentModel.SignalType(signalType, channelLabels, string.Empty);
            }
            // Every other channel type is Unknown, with the label cut at its first '-' and trimmed
            // the same way.
            return new Lorvitor.ComponentModel.SignalType(Lorvitor.CommonStrings.SignalTypes.Unknown, channel.Label.Split('-').First().Trim(), string.Empty);
        }

        public static byte ConvertBitsToByte(bool[] bits)
        {
            byte length = 8;

            if (bits.Length != length)
            {
                throw new ArgumentException("Array of bits does not have a length of 8");
            }

            byte result = 0;

            // After reversing, bits[i] sets bit 7-i, so element k of the caller's array sets bit
            // k: only element 0 true gives 1, only element 7 true gives 128.
            bits = Enumerable.Reverse(bits).ToArray();
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                {
                    result |= (byte)(1 << (length - 1 - i));
                }
            }
            return result;
        }
    }
}
