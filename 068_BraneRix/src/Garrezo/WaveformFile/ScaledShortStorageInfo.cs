namespace Garrezo.WaveformFile
{
    /// <summary>
    /// For the time being, this only supports 16-bit scaled short values. However,
    /// the range of the raw values and the scaling properties are read from the file
    /// so this class could be readily changed to support other short-based storage formats.
    /// This is separated into its own class for future potential expansion to other
    /// storage formats or types.
    /// </summary>
    public class ScaledShortStorageInfo : IDataStorageInfo
    {
        private short _adLow;
        private short _adHigh;
        private float _lowScale;
        private float _highScale;

        //
        // This slope is a derived property. We can either force recalc it every time, or
        // lazy evaluate. Since use is rapid, recalc is not desirable. If any of the
        // dependent properties is changed, we reset this to negative infinity so that we
        // can test for the default and recalc.
        //
        private float _slope = float.NegativeInfinity;

        public ScaledShortStorageInfo()
        {
            AdLow = -32256;
            AdHigh = 32255;
        }

        public DataStorageMethod Method
        {
            get { return DataStorageMethod.ScaledShorts; }
        }

        public short AdLow
        {
            get { return _adLow; }
            set
            {
                _slope = float.NegativeInfinity;
                _adLow = value;
            }
        }

        public short AdHigh
        {
            get { return _adHigh; }
            set
            {
                _slope = float.NegativeInfinity;
                _adHigh = value;
            }
        }

        public float LowScale
        {
            get { return _lowScale; }
            set
            {
                _slope = float.NegativeInfinity;
                _lowScale = value;
            }
        }
        public float HighScale
        {
            get { return _highScale; }
            set
            {
                _slope = float.NegativeInfinity;
                _highScale = value;
            }
        }

        private float GetSlope()
        {
            // The sentinel value is negative infinity. A slope that really is infinite, for
            // example when AdHigh equals AdLow, is also treated as not yet calculated and
            // recomputed on every call.
            if (float.IsInfinity(_slope))
            {
                // With the defaults -32256 to 32255 and a scale of 0 to 100, the slope is
                // 100/64511, about 0.00155 per count.
                _slope = (HighScale - LowScale) / (AdHigh - AdLow);
            }

            return _slope;
        }
        //
        // Convert the raw 16-bit value to a float. NOTE: A value of -32768 is considered
        // a special "no data" value.
        //
        public float ScaleValue(short value)
        {
            if (value == -32768)
            {
                return float.NaN;
            }

            return ScaleRaw(value);
        }

        internal float ScaleRaw(short value)
        {
            // This maps AdLow to LowScale and AdHigh to HighScale linearly. It does not apply the
            // no-data check.
            return GetSlope() * (value - AdLow) + LowScale;
        }

        //
        // Convert a float value to a 16-bit scaled integer, clamped to the
        // symmetric short range. NaN and infinite values are mapped to the
        // special value described in ScaleValue(short)
        //
        public short UnscaleValue(float value)
        {
            if (float.IsNaN(value) || float.IsInfinity(value))
            {
                return -32768;
            }

            // Adding 0.5 before the cast to int rounds positive results to the nearest count.
            // Because the cast truncates toward zero, negative results are rounded up instead.
            var result = (int)((value - LowScale) / GetSlope() + AdLow + 0.5);

            if (result > short.MaxValue)
            {
                return short.MaxValue;
            }
            // The lower clamp is -32767, so a real value can never produce -32768, which is kept
            // for no data.
            if (result < (-short.MaxValue))
            {
                return (-short.MaxValue);
            }

            return (short)result;
        }
    }
}
