/*
 * Holds one signal's header fields. The unit is parsed once into an SIUnit. Gain and EdfOffset are
 * derived from the physical and digital ranges so that callers can map a stored value r to (r -
 * EdfOffset) * Gain * UnitScaling, as EDFSession does. When YMin is set, IsTransformed switches
 * readers to a different conversion that uses YMin and TransformOffset.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSignalInfo
    {
        private readonly SIUnit _unit;
        private readonly string _label;
        private readonly string _transducerType;
        private readonly string _prefiltering;
        private readonly string _reserved;
        private readonly double _physicalMinimum;
        private readonly double _physicalMaximum;
        private readonly int _digitalMinimum;
        private readonly int _digitalMaximum;
        private readonly int _numberOfSamplesInDataRecord;
        /// <summary>
        /// NaN marks a signal without the transformed encoding. See IsTransformed.
        /// </summary>
        private readonly double _yMin;
        private readonly double _transformOffset;

        internal EDFSignalInfo(string label, string transducerType, string unit, double physicalMin, double physicalMax,
            int digitalMin, int digitalMax, string prefiltering, int samples, string reserved, double yMin, double transformOffset)
        {
            _label = label;
            _transducerType = transducerType;
            _physicalMinimum = physicalMin;
            _physicalMaximum = physicalMax;
            _digitalMinimum = digitalMin;
            _digitalMaximum = digitalMax;
            _prefiltering = prefiltering;
            _numberOfSamplesInDataRecord = samples;
            _reserved = reserved;
            _yMin = yMin;
            _transformOffset = transformOffset;
            // Unit, UnitWithScaling and UnitScaling are all read from this parsed value.
            _unit = SIUnit.Parse(unit);
        }
        /// <summary>
        /// Gets the channel name.
        /// </summary>
        public string Label
        {
            get { return _label; }
        } 
        /// <summary>
        /// Gets the transducer type.
        /// </summary>
        public string TransducerType
        {
            get { return _transducerType; }
        }
        /// <summary>
        /// Gets the unit of measurement.
        /// </summary>
        public string Unit
        {
            get { return _unit.Unit; }
        }

        public string UnitWithScaling
        {
            get { return _unit.UnitWithScale; }
        }

        public string PreFiltering
        {
            get { return _prefiltering; }
        }

        public string Reserved
        {
            get { return _reserved; }
        }
        /// <summary>
        /// Gets the physical minimum.
        /// </summary>
        public double PhysicalMinimum
        {
            get { return _physicalMinimum; }
        }
        /// <summary>
        /// Gets the physical maximum.
        /// </summary>
        public double PhysicalMaximum
        {
            get { return _physicalMaximum; }
        } 
        /// <summary>
        /// Gets the digital minimum.
        /// </summary>
        public int DigitalMinimum
        {
            get { return _digitalMinimum; }
        }
        /// <summary>
        /// Gets the digital maximum.
        /// </summary>
        public int DigitalMaximum
        {
            get { return _digitalMaximum; }
        }

        public int NumberOfSamplesInDataRecord
        {
            get { return _numberOfSamplesInDataRecord; }
        }

        /// <summary>
        /// Calculates the gain from digital to physical range.
        /// </summary>
        public double Gain
        {
            get
            {
                // Example: physical -500..500 and digital -32768..32767 give 1000 / 65535, about
                // 0.01526. Both spans are taken as absolute values, so the direction of a range
                // does not change the sign.
                if ((Math.Abs(PhysicalMaximum - PhysicalMinimum) > 0) && (Math.Abs(DigitalMaximum - DigitalMinimum) > 0))
                    return Math.Abs(PhysicalMaximum - PhysicalMinimum) / Math.Abs(DigitalMaximum - DigitalMinimum);
                
                // A zero-width physical or digital range would divide by zero or give gain 0, so
                // it falls back to 1.
                return 1.0;
            }
        }
        /// <summary>
        /// Calculates the adjusted offset.
        /// </summary>
        public int EdfOffset
        {
            get
            {
                if ((Math.Abs(PhysicalMaximum - PhysicalMinimum) > 0) && (Math.Abs(DigitalMaximum - DigitalMinimum) > 0))
                    return (int) ((DigitalMaximum + DigitalMinimum - (int)((PhysicalMaximum + PhysicalMinimum) / Gain)) / 2.0);

                // Pairs with the Gain fallback of 1, so raw values pass through unchanged.
                return 0;
            }
        }

        public bool IsTransformed 
        { 
            get { return !double.IsNaN(YMin) ;}        
        }

        public double YMin { 
            get {return _yMin;}        
        }

        public double TransformOffset { 
            get {return _transformOffset;}        
        }

        public double UnitScaling
        {
            // Multiplied into the gain by EDFSession and into the channel scale by EDFScanResult.
            get { return _unit.ScaleFactor; }
        }

        public override string ToString()
        {
            return Label;
        }

    }
}
