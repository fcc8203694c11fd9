/*
 * Holds one channel's description (label, type, unit, number, scale, offset, sampling rate) and
 * turns it into a ChannelTemplate for 16-bit integer data. The sampling rate can be set directly
 * or derived from a samples-per-record count and the record duration given at construction;
 * whichever is set last wins. The physical range and the template reflect whatever scale and
 * offset hold when they are read, so UpdateUnit changes them only if it is called first.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.PriraRa.Legacy
{
    public class LorvitorSignalInfo
    {
        private string _label = string.Empty;

        private string _type = string.Empty;

        private string _unit = string.Empty;

        /// <summary>
        /// Stays at -1 until a channel number is assigned.
        /// </summary>
        private int _id = -1;

        private double _scale = 1.0;

        private double _offset;

        private double _samplingRate = 1.0;

        /// <summary>
        /// Record duration, used as the divisor when SamplesPerRecord is set.
        /// </summary>
        private readonly double _timeInRecord;

        private double _samplesPerRecord;

        public LorvitorSignalInfo(double duration)
        {
            _timeInRecord = duration;
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public string SignalType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        public int ChannelNumber
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public double Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }

        public double Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                _offset = value;
            }
        }

        public double SamplingRate
        {
            get
            {
                return _samplingRate;
            }
            set
            {
                _samplingRate = value;
            }
        }

        public double SamplesPerRecord
        {
            get
            {
                return _samplesPerRecord;
            }
            set
            {
                _samplesPerRecord = value;
                // Derives the rate: 256 samples in a record of duration 2.0 give 128. A zero
                // duration gives infinity, or NaN for zero samples, under double division.
                _samplingRate = _samplesPerRecord / _timeInRecord;
            }
        }

        public void UpdateUnit()
        {
            SIUnit sIUnit = SIUnit.Parse(_unit);
            _unit = sIUnit.Unit;
            // Scale and offset are both divided by the parsed unit's factor; with a factor of
            // 1000, a scale of 0.5 becomes 0.0005.
            _offset /= sIUnit.ScaleFactor;
            _scale /= sIUnit.ScaleFactor;
        }

        public double PhysicalMinimum
        {
            get
            {
                // Bounds use ±32767 raw counts: scale 0.01 and offset 5 give a range of -322.67 to
                // 332.67.
                return -32767.0 * _scale + _offset;
            }
        }

        public double PhysicalMaximum
        {
            get
            {
                return 32767.0 * _scale + _offset;
            }
        }

        public bool UsePowerlineFilter
        {
            get
            {
                // True only above 150; a rate of exactly 150 leaves the filter off.
                return _samplingRate > 150.0;
            }
        }

        public ChannelTemplate GetChannelTemplate()
        {
            return new ChannelTemplate
            {
                ChannelNumber = _id, 
                Format = DataFormat.Int16, 
                Label = _label, 
                Offset = _offset, 
                Scale = _scale, 
                SamplingRate = _samplingRate, 
                Type = Lorvitor.ComponentModel.SignalType.Parse(_type), 
                Unit = _unit, 
                Name = string.Empty
            };
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
