/*
 * Holds one channel's block-header metadata as plain settable values: type, decimal places,
 * sampling-rate divider, high and low calibration values, sample and channel index, and unit.
 * GarrezoReader keeps only channels whose Type passes ValidateEvralixView, and uses their divider
 * and channel index to find which 16-bit values in a data block belong to a channel.
 */
using System;
namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public class BlockHeader
    {
        public BlockHeader()
        {
        }
        private int type;
        private int decimalPlaces;
        /// <summary>
        /// Cast to ushort in TotalSampleBytesInDataBlock, so a value outside 0..65535 wraps there;
        /// GarrezoReader also reloads its per-row countdown with this value.
        /// </summary>
        private int samplingRateDivider;
        private double highCalibrationValue;
        private double lowCalibrationValue;
        private int sampleIndex;
        private int channelIndex;
        private string unit;
        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }

        /// <summary>
        /// A Type of zero or below makes TotalSampleBytesInDataBlock return 0, so that channel adds
        /// nothing to a block's duration.
        /// </summary>
        public int Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public int Decimal
        {
            get
            {
                return decimalPlaces;
            }

            set
            {
                decimalPlaces = value;
            }
        }

        /// <summary>
        /// The channel's samples per second (its divider counts 0.1 ms steps), which the loader sums over the channels to
        /// find a data block's duration from its bytes (2 per sample).
        /// </summary>
        public double TotalSampleBytesInDataBlock { get { return Type > 0 ? GarrezoUtilities.GetSamplingRateFromSamplingRateDivider((ushort) SamplingRateDivider) : 0; } }

        public int SamplingRateDivider
        {
            get
            {
                return samplingRateDivider;
            }

            set
            {
                samplingRateDivider = value;
            }
        }

        public double HighCalibrationValue
        {
            get
            {
                return highCalibrationValue;
            }

            set
            {
                highCalibrationValue = value;
            }
        }

        public double LowCalibrationValue
        {
            get
            {
                return lowCalibrationValue;
            }

            set
            {
                lowCalibrationValue = value;
            }
        }

        public int SampleIndex
        {
            get
            {
                return sampleIndex;
            }

            set
            {
                sampleIndex = value;
            }
        }

        /// <summary>
        /// GarrezoReader compares this with the channel number passed to ReadSamples to decide
        /// which sample positions to return.
        /// </summary>
        public int ChannelIndex
        {
            get
            {
                return channelIndex;
            }

            set
            {
                channelIndex = value;
            }
        }
    }
}
