/*
 * Fills one channel's EDF signal-header fields from its type, number, label and sample rate, all
 * inside the constructor. The type decides the label suffix, transducer text, unit, physical range
 * and the hardware number written into Reserved2. The digital range and prefilter are the same for
 * every type. ChannelNumber keeps the number as passed, because it is stored before the Reserved2
 * step shifts the local copy.
 */
using System;
using QuadeZo.ObtaVo.Models.Utilities;

namespace QuadeZo.ObtaVo.Models {
    public class R40Channel: Channel {
        /// <summary>
        /// Assigned before the Reserved2 switch subtracts 32 or 40 from the parameter, so it keeps
        /// the caller's number.
        /// </summary>
        private readonly int _channelNumber;

        public int ChannelNumber {
            get { return _channelNumber; }
        }

        public R40Channel(TrackitChannelType type, Int32 channelNumber, String label, Int32 samplePerSec) {
            ChannelType = type;
            _channelNumber = channelNumber;

            Label = label;
            // The suffix is added before Truncate(16) runs, so that call sees the full text; "Fp1"
            // becomes "Fp1-(Ind1)", which is 10 characters.
            switch (type) {
                case TrackitChannelType.ReferentialEEG:
                case TrackitChannelType.ReferentialEEGExt:
                    Label += "-(Ind1)";
                    break;

                case TrackitChannelType.AuxiliaryDC:
                case TrackitChannelType.PolygraphicAC:
                case TrackitChannelType.PolygraphicDC:
                case TrackitChannelType.Trigger:
                    Label += " (P15+)";
                    break;

                default:
                    break;
            }
            // 16 is also the slot width that EdfSignalsLabelWriteRequest pads and cuts each label
            // to.
            Label = Label.Truncate(16);

            // Every type starts from this text; only the three Elratro types extend it, to 47
            // characters.
            TransducerType = "AgAgCL Electrode";

            if (type == TrackitChannelType.ElratroSpO2 || type == TrackitChannelType.ElratroHeartRate || type == TrackitChannelType.ElratroPlethysmograph) {
                TransducerType += ", Pulse Oximeter - Elratro Mode";
            }

            // ReferentialEEG is in microvolts, but ReferentialEEGExt goes to the percent group.
            switch (type) {
                case TrackitChannelType.ReferentialEEG:
                case TrackitChannelType.PolygraphicAC:
                case TrackitChannelType.Event:
                    Dimension = Dimension.MICROVOLTS;
                    break;

                case TrackitChannelType.AuxiliaryDC:
                case TrackitChannelType.PolygraphicDC:
                    Dimension = Dimension.MILLIVOLTS;
                    break;

                // Any type not listed above, including ElratroHeartRate, ElratroPlethysmograph,
                // Trigger, Photic and SampleCounter, falls through to percent.
                case TrackitChannelType.ReferentialEEGExt:
                case TrackitChannelType.ElratroSpO2:
                default:
                    Dimension = Dimension.PERCENT;
                    break;
            }

            // EEG, polygraphic AC and event channels span ±375000, and the two DC types span
            // ±1125; every other type gets the full signed 24-bit range, matching the digital
            // range.
            switch (type) {
                case TrackitChannelType.Event:
                case TrackitChannelType.ReferentialEEG:
                case TrackitChannelType.PolygraphicAC:
                    PhysicalMinimum = -375000;
                    PhysicalMaximum = 375000;
                    break;

                case TrackitChannelType.AuxiliaryDC:
                case TrackitChannelType.PolygraphicDC:
                    PhysicalMinimum = -1125;
                    PhysicalMaximum = 1125;
                    break;

                case TrackitChannelType.ElratroSpO2:
                case TrackitChannelType.ElratroHeartRate:
                case TrackitChannelType.ElratroPlethysmograph:
                    PhysicalMinimum = -8388608;
                    PhysicalMaximum = 8388607;
                    break;

                case TrackitChannelType.Trigger:
                case TrackitChannelType.Photic:
                case TrackitChannelType.SampleCounter:
                case TrackitChannelType.ReferentialEEGExt:
                default:
                    PhysicalMinimum = -8388608;
                    PhysicalMaximum = 8388607;
                    break;
            }

            // Fixed for all types to -2^23 through 2^23 - 1; "-8388608" exactly fills an
            // 8-character slot.
            DigitalMinimum = -8388608;
            DigitalMaximum = 8388607;

            // Exactly 24 characters, so it fills the prefilter write request's 24-wide slot with
            // no padding.
            Prefilter = "HP:0.01Hz LP:70Hz N:50Hz";

            SamplesPerDataRecord = samplePerSec;

            // "D" formats an enum as its integer value, so the computed casts below give a number
            // even when no member has that value.
            Reserved2 = ".HardwareChannelNumber=";
            switch (type) {
                case TrackitChannelType.ReferentialEEG:
                    // Taking the ReferentialEEG value as B, channel 5 gives B + 5 and channel 32
                    // gives B + 48, so channels from 32 upward are numbered 16 higher.
                    if (channelNumber < 32) {
                        Reserved2 += ((TrackitChannelType)((Int32)type + channelNumber)).ToString("D");
                    } else {
                        Reserved2 += ((TrackitChannelType)((Int32)type + channelNumber + 16)).ToString("D");
                    }
                    break;
                case TrackitChannelType.PolygraphicAC:
                case TrackitChannelType.PolygraphicDC:
                    // Only the local copy changes; channel 34 becomes offset 2, giving the type's
                    // value plus 2, followed by the range text.
                    channelNumber -= 32;
                    Reserved2 = Reserved2 + ((TrackitChannelType)((Int32)type + channelNumber)).ToString("D") + ".Range=3.50V";
                    break;

                case TrackitChannelType.AuxiliaryDC:
                    // Channel 41 becomes offset 1, giving the AuxiliaryDC value plus 1.
                    channelNumber -= 40;
                    Reserved2 += ((TrackitChannelType)((Int32)type + channelNumber)).ToString("D");
                    break;

                case TrackitChannelType.Event:
                case TrackitChannelType.Photic:
                case TrackitChannelType.ReferentialEEGExt:
                case TrackitChannelType.ElratroSpO2:
                case TrackitChannelType.ElratroHeartRate:
                case TrackitChannelType.ElratroPlethysmograph:
                case TrackitChannelType.Trigger:
                case TrackitChannelType.SampleCounter:
                default:
                    // These types write their own value and ignore channelNumber.
                    Reserved2 += type.ToString("D");
                    break;
            }
        }
    }
}
