using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;

using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Wraps a source session and replaces NaN samples on read, using the method chosen when the
    /// session was built. The interpolation lists are instance fields, so one instance must not be
    /// read from two threads at once.
    /// </summary>
    public class NanSubstitutionSession : CustomDerivedSession
    {
        NanSubstitutionSignal.NanSubstitutionType _type = default(NanSubstitutionSignal.NanSubstitutionType);

        double _value;
        List<long> _startIndices = new List<long>();
        List<long> _stopIndices = new List<long>();
        List<double> _startValues = new List<double>();
        List<double> _stopValues = new List<double>();

        /// <summary>
        /// Session constructor
        /// </summary>
        /// <param name="session"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public NanSubstitutionSession(ISession session, NanSubstitutionSignal.NanSubstitutionType type, double value) : base(session)
        {
            _type = type;
            _value = value;
        }

        /// <summary>
        /// Retrieve a range of data points
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            double[] result;
            
            // The read options are not passed on; the source is always read with ReadOptions.None.
            switch (_type)
            {
                case NanSubstitutionSignal.NanSubstitutionType.ReplaceValue:
                    result = ReplaceValueSubstitution(index, length, options);
                    break;
                case NanSubstitutionSignal.NanSubstitutionType.PreviousValue:
                    result = PreviousValueSustitution(index, length, options);
                    break;
                case NanSubstitutionSignal.NanSubstitutionType.NextValue:
                    result = NextValueSubstitution(index, length, options);
                    break;
                case NanSubstitutionSignal.NanSubstitutionType.Interpolate:
                    result = Interpolation(index, length, options);
                    break;
                default:
                    // An unknown type returns the raw samples, NaNs included.
                    result = this.SourceSession.ReadSamples(index, length, ReadOptions.None);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Use the replace value method to substitute NANs in the specified range of samples
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        private double[] ReplaceValueSubstitution(long index, long length, ReadOptions options)
        {
            double[] result = this.SourceSession.ReadSamples(index, length, ReadOptions.None);
            if (result.Length == 0) return result;

            for (int i = 0; i < result.Length;i++ )
                if (double.IsNaN(result[i])) result[i] = _value;
            
            return result;
        }
        /// <summary>
        /// Use the previous value method to substitute NANs in the specified range of samples
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        private double[] PreviousValueSustitution(long index, long length, ReadOptions options)
        {
            double[] result = this.SourceSession.ReadSamples(index, length,ReadOptions.None);
            if (result.Length == 0) return result;

            // A gap at the very start is filled from the last valid value found up to 100 samples
            // before index, or with 0 if none is found.
            double prevValue=result[0];

            // See if first point is an NAN
            if (double.IsNaN(prevValue))
            {
                prevValue=0;

                // Use the previous data point as the subsitute if not NAN
                double[] previous = this.SourceSession.ReadSamples(index - 100, 100, ReadOptions.None);
                for (int i = previous.Length - 1; i >= 0; i--)
                    if (!double.IsNaN(previous[i]))
                    {
                        prevValue = previous[i];
                        break;
                    }
            }

            for (int i = 0; i < result.Length;i++ )
            {
                if (double.IsNaN(result[i])) result[i] = prevValue;
                // Each filled value becomes the carry, so a run of NaNs all take the last valid
                // value before them.
                prevValue = result[i];
            }
            return result;
        }
        /// <summary>
        /// Use the next value method to substitute NANs in the specified range of samples
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        private double[] NextValueSubstitution(long index, long length, ReadOptions options)
        {
            double[] result = this.SourceSession.ReadSamples(index, length, ReadOptions.None);
            if (result.Length == 0) return result;

            // Get the last point in the range
            double nextValue=result[result.Length - 1];

            // If NAN, find a substitute
            if (double.IsNaN(nextValue))
            {
                nextValue=0;

                // Use the next data point as the subsitute
                double[] next = this.SourceSession.ReadSamples(index + length, 100, ReadOptions.None);
                for (int i=0; i < next.Length; i++)
                    if (!double.IsNaN(next[i]))
                    {
                        nextValue = next[i];
                        break;
                    }
            }

            // Use that substitute on all NANs in the range starting from the bottom
            for (int i = result.Length - 1; i >= 0;i--)
            {
                if (double.IsNaN(result[i])) result[i] = nextValue;

                // Carrying the filled value backwards gives each NaN run the first valid value
                // after it.
                nextValue = result[i];
            }
            return result;
        }
        /// <summary>
        /// Use the interpolatin method to substitute NANs in the specified range of samples
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        private double[] Interpolation(long index, long length, ReadOptions options)
        {
            double[] result = this.SourceSession.ReadSamples(index, length, ReadOptions.None);
            if (result.Length == 0) return result;

            double prevValue = result[0];
            bool nanBlock = false;

            // If NAN, find a substitute
            _startIndices.Clear();
            _stopIndices.Clear();
            _stopValues.Clear();
            _startValues.Clear();
            if (double.IsNaN(prevValue))
            {
                nanBlock = true;

                // Find the previous point that is not NAN
                long sindex = index;
                double[] previous = this.SourceSession.ReadSamples(index - 100, 100, ReadOptions.None);
                for (int i = previous.Length - 1; i >= 0; i--)
                {
                    // sindex follows previous[i], so the first valid sample found gives the real
                    // start index. If none is found there is no start entry and the leading gap
                    // stays NaN.
                    sindex--;
                    if (!double.IsNaN(previous[i]))
                    {
                        _startIndices.Add(sindex);
                        _startValues.Add(previous[i]);
                        break;
                    }
                }
            }
            for (int i = 0; i < result.Length; i++)
            {
                if (double.IsNaN(result[i]))
                {
                    if (!nanBlock)
                    {
                        // This can only be reached when i is at least 1, because a NaN at i = 0
                        // already set nanBlock above.
                        _startValues.Add(result[i - 1]);
                        _startIndices.Add(index + i-1);
                        nanBlock = true;
                    }
                }
                else
                {
                    if (nanBlock)
                    {
                        if (_startIndices.Count > _stopIndices.Count)
                        {
                            _stopIndices.Add(index + i);
                            _stopValues.Add(result[i]);
                        }
                        nanBlock = false;
                    }
                }
                prevValue = result[i];
            }

            if (double.IsNaN(prevValue) && _startIndices.Count > _stopIndices.Count)
            {
                // A trailing gap looks for its end point in the 100 samples after the range; if
                // none is found, its start has no matching stop entry.
                double[] next = this.SourceSession.ReadSamples(index + length, 100, ReadOptions.None);
                for (int i = 0; i < next.Length;i++ )
                    if (!double.IsNaN(next[i]))
                    {
                        _stopValues.Add(next[i]);
                        _stopIndices.Add(index + length + i);
                        break;
                    }
            }

            // An unmatched start raises an index exception here. Blocks already filled keep their
            // values, and the rest of the gaps stay NaN.
            try
            {
                for (int b = 0; b < _startIndices.Count; b++)
                {
                    double yLenght = _stopValues[b] - _startValues[b];

                    // Interpolate
                    for (int u = 1; u < _stopIndices[b] - _startIndices[b]; u++)
                    {
                        // Example: start (index 4, value 2) and stop (index 7, value 8) give 4 at
                        // index 5 and 6 at index 6. Points outside this read are skipped.
                        int temp = (int)(u + _startIndices[b] - index);
                        if (temp >= 0 && temp < result.Length)
                            result[temp] = _startValues[b] + (u) * (yLenght / (_stopIndices[b] - _startIndices[b]));
                    }
                }
            }
            catch
            { }
            return result;
        }
    }
}
