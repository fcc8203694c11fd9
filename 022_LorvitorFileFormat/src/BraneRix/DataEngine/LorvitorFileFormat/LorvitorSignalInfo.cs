using System;
using BraneRix.ComponentModel;
using SIUnit = Lorvitor.ComponentModel.SIUnit;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    /// <summary>
    /// A class representing channel header data as found
    /// in <see cref="LorvitorSessionHeader"/>.
    /// </summary>
    public class LorvitorSignalInfo
    {
        string label = string.Empty,
               type = string.Empty,
               unit = string.Empty;
        /// <summary>
        /// A channel number of -1 means none has been set.
        /// </summary>
        int channelNumber = -1;
        double scale = 1, offset, samplingRate = 1;
        double samplesPerRecord;
        readonly double duration;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="duration">The record duration in seconds.</param>
        public LorvitorSignalInfo(double duration) {
            this.duration = duration;
        }

        /// <summary>
        /// Gets/sets the signal label.
        /// </summary>
        public string Label {
            get { return this.label; }
            set { this.label = value; }
        }

        /// <summary>
        /// Gets/sets the channel type.
        /// </summary>
        public string SignalType {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Gets/sets the unit of measure.
        /// </summary>
        public string Unit {
            get { return this.unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// Gets/sets the channel number.
        /// </summary>
        public int ChannelNumber {
            get { return this.channelNumber; }
            set { this.channelNumber = value; }
        }

        /// <summary>
        /// Gets/sets the scale factor.
        /// </summary>
        public double Scale {
            get { return this.scale; }
            set { this.scale = value; }
        }

        /// <summary>
        /// Gets/sets the offset.
        /// </summary>
        public double Offset {
            get { return this.offset; }
            set { this.offset = value; }
        }

        /// <summary>
        /// Gets/sets the sampling rate.
        /// </summary>
        public double SamplingRate {
            get { return this.samplingRate; }
            set { this.samplingRate = value; }
        }

        /// <summary>
        /// Gets/sets the samples per record.
        /// </summary>
        /// <remarks>Setting the sample per record also updates the signal's sampling rate.</remarks>
        public double SamplesPerRecord {
            get { return samplesPerRecord; }
            set {
                samplesPerRecord = value;
                // The rate is derived from the record duration, e.g. 256 samples per record over 1
                // s gives 256 Hz. A duration of zero gives an infinite or NaN rate.
                samplingRate = samplesPerRecord/duration;
            }
        }

        /// <summary>
        /// Converts the <see cref="Unit" /> to its standard form.
        /// For instance, a value of "uV" is converted to "V" and the
        /// scale and offset updated  accordingly.
        /// </summary>
        public void UpdateUnit() {
            var u = SIUnit.Parse(unit);
            unit = u.Unit;
            // Offset and scale are multiplied by the prefix's factor (1e-6 for "u") so that each
            // stored sample keeps the same physical value in the new unit.
            offset *= u.ScaleFactor;
            scale *= u.ScaleFactor;
        }

        /// <summary>
        /// Gets the unit's physical minimum value.
        /// </summary>
        public double PhysicalMinimum {
            // The range is symmetric around zero, ±32767 raw steps, so -32768 is not counted. For
            // example, a scale of 0.5 and an offset of 0 give -16383.5 to 16383.5.
            get { return -short.MaxValue * scale + offset; }
        }

        /// <summary>
        /// Gets the unit's physical maximum value.
        /// </summary>
        public double PhysicalMaximum {
            get { return short.MaxValue * scale + offset; }
        }

        /// <summary>
        /// Used as a temporary workaround to decide whether or not to use filter.
        /// </summary>
		public bool UsePowerlineFilter {
			// The filter is used only above 150 Hz; 150 Hz itself does not qualify.
			get { return this.SamplingRate > 150; }
		}

        internal ChannelTemplate CreateChannelTemplate() {
            var channel = new ChannelTemplate();
            channel.ChannelNumber = this.channelNumber;
            // The format is always Int16, which matches the ±short.MaxValue range used for the
            // physical limits.
            channel.Format = DataFormat.Int16;
            channel.Label = this.label;
            channel.Offset = this.offset;
            channel.Scale = this.scale;
            channel.SamplingRate = this.samplingRate;
            // The type string is parsed here, so an unrecognized type only surfaces when the
            // template is created.
            channel.Type = BraneRix.ComponentModel.SignalType.Parse(type);
            channel.Unit = this.unit;
            return channel;
        }
    }
}
