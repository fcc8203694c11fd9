using System;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.ResMedDevices.EDF
{
    /// <summary>
    /// Class describing a signal in an EDF header.
    /// </summary>
    public class EDFSignalInfo
    {
        #region Constructor
        
        internal EDFSignalInfo(string label, string transducerType, string unit,
                               double physicalMinimum, double physicalMaximum,
                               int digitalMinimum, int digitalMaximum,
                               string preFiltering, int numSamplesInDataRecord,
                               string reserved, double ymin, double a)
        {
            _label = label;
            _transducerType = transducerType;
            _physicalMinimum = physicalMinimum;
            _physicalMaximum = physicalMaximum;
            _digitalMinimum = digitalMinimum;
            _digitalMaximum = digitalMaximum;
            _preFiltering = preFiltering;
            _numSamplesInDataRecord = numSamplesInDataRecord;
            _reserved = reserved;
            _yMin = ymin;
            _a = a;
            SIUnit parsedUnit = SIUnit.Parse(unit);
            _unit = parsedUnit.Unit;
            _scaling = parsedUnit.ScaleFactor;
        }

        #endregion

        #region Public properties
        
        /// <summary>
        /// Gets the signal type which this info defines.
        /// </summary>
        public string Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Gets the transducer type used to produce the signal.
        /// </summary>
        public string TransducerType
        {
            get { return _transducerType; }
        }

        /// <summary>
        /// Gets the physical dimension of the signal represented as a unit,
        /// e.g. mV, bpm, etc. If the signal has been transformed, this will
        /// reflect the transformed output.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Gets an optional string describing the preliminary analog filters used.
        /// Value is the empty string if this has not been provided.
        /// </summary>
        public string PreFiltering
        {
            get { return _preFiltering; }
        }

        /// <summary>
        /// Gets the reserved field of this header.
        /// </summary>
        public string Reserved
        {
            get { return _reserved; }
        }

        #region Physical and digital info

        /// <summary>
        /// Gets the value of the signal which has been
        /// encoded as the digital minimum.
        /// If the signal has been transformed, this will
        /// reflect the transformed value.
        /// </summary>
        public double PhysicalMinimum
        {
            get { return _physicalMinimum; }
        }

        /// <summary>
        /// Gets the value of the signal which has been
        /// encoded as the digital maximum.
        /// If the signal has been transformed, this will
        /// reflect the transformed value.
        /// </summary>
        public double PhysicalMaximum
        {
            get { return _physicalMaximum; }
        }

        /// <summary>
        /// Gets the smallest value in the signal.
        /// </summary>
        public int DigitalMinimum
        {
            get { return _digitalMinimum; }
        }

        /// <summary>
        /// Gets the largest value in the signal.
        /// </summary>
        public int DigitalMaximum
        {
            get { return _digitalMaximum; }
        }
        /// <summary>
        /// Gets the number of samples in a data record.
        /// Note that this is not the total number of samples of this signal.
        /// If the signal has been transformed, this property reflects
        /// the information in the underlying source.
        /// </summary>
        public int NumberOfSamplesInDataRecord
        {
            get { return _numSamplesInDataRecord; }
        }

        /// <summary>
        /// Gets the conversion factor which can be used to
        /// translate digtal values to physical values.
        /// If the signal has been transformed, this property reflects
        /// the actual case instead of the source case.
        /// </summary>
        public double Gain
        {
            get
            {
                if (Math.Abs(PhysicalMaximum - PhysicalMinimum) > 0 &&
                    Math.Abs(DigitalMaximum - DigitalMinimum) > 0)
                {
                    return Math.Abs(this.PhysicalMaximum - this.PhysicalMinimum) /
                           Math.Abs(this.DigitalMaximum - this.DigitalMinimum);
                }
                else
                {
                    return 1.0;
                }
            }
        }

        /// <summary>
        /// Gets the conversion offset which can be used to
        /// convert digital values to physical values.
        /// Because of clipping issues and digital rounding, this offset
        /// only returns the value described in the recording, and can
        /// therefore not be considered entirely exact.
        /// If the signal has been transformed, this property reflects
        /// the actual case instead of the source case.
        /// </summary>
        public int Offset
        {
            get
            {
                if (Math.Abs(PhysicalMaximum - PhysicalMinimum) > 0 &&
                    Math.Abs(DigitalMaximum - DigitalMinimum) > 0)
                {
                    return (DigitalMaximum + DigitalMinimum -
                            (int)(
                                (PhysicalMaximum + PhysicalMinimum) / Gain)
                           ) / 2;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region Transform info

        /// <summary>
        /// Gets whether the signal has been transformed.
        /// </summary>
        public bool IsTransformed
        {
            get { return !Double.IsNaN(_yMin); }
        }

        /// <summary>
        /// If the signal has been transformed, the lowest value.
        /// </summary>
        public double YMin
        {
            get { return _yMin; }
        }

        /// <summary>
        /// If the signal has been transformed, the value to be added to the signal value.
        /// </summary>
        public double A
        {
            get { return _a; }
        }

        /// <summary>
        /// If the signal has been transformed, the scaling value needed to fit into EDF values.
        /// </summary>
        public double UnitScaling
        {
            get { return _scaling; }
        }

        #endregion

        #endregion

        #region Private members

        private readonly string _label;
        private readonly string _transducerType;
        private readonly string _unit;
        private readonly double _physicalMinimum;
        private readonly double _physicalMaximum;
        private readonly double _yMin;
        private readonly double _a;
        private readonly double _scaling;
        private readonly int _digitalMinimum;
        private readonly int _digitalMaximum;
        private readonly string _preFiltering;
        private readonly int _numSamplesInDataRecord;
        private readonly string _reserved;

        #endregion
    }
}
