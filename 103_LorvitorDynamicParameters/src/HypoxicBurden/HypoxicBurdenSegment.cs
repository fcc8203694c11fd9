/*
 * Cuts a two-minute window of O2 samples around the end of a respiratory marker and takes a
 * baseline from the 100 seconds before that point. Both are read once in the constructor, with NaN
 * filling any span the session cannot supply, so Data, Baseline and IsValid do not change
 * afterwards. CalculateHypoxicBurden then totals how far the samples fall below the baseline over
 * an index range the caller chooses.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.DynamicParameters.HypoxicBurden
{
    /// <summary>
    /// This class represents one segment of O2 signal around respiratory marker.
    /// </summary>
    public class HypoxicBurdenSegment:IHypoxicBurdenSegment
    {
        private readonly Marker _respiratoryMarker;
        private readonly ISession _sourceSession;
        private readonly double _baseline;
        private readonly double[] _data;
        
        public HypoxicBurdenSegment(ISession sourceSession, Marker respiratoryMarker)
        {
            _sourceSession = sourceSession;
            _respiratoryMarker = respiratoryMarker;
            // Starting 60 s before the marker end and reading 120 s puts the marker end in the
            // middle of the window.
            var endTime = _respiratoryMarker.Period.To.Subtract(TimeSpan.FromSeconds(60));
            _data = GetSessionData(endTime, 120);
            _baseline = GetSessionData();
        }
        
        public double Baseline => _baseline;
        public double[] Data => _data;

        /// <summary>
        /// A segment is invalid when the baseline is NaN or when every sample in the window is NaN.
        /// </summary>
        public bool IsValid=>!(double.IsNaN(Baseline) || Data.All(double.IsNaN));

        /// <summary>
        /// Sums baseline minus sample over [startIdx, stopIdx), skipping NaN samples and samples
        /// above the baseline, then divides by the sampling rate to give area in signal units times
        /// seconds. For example, baseline 96 and samples 94, 92, 97 at 1 Hz give 2 + 4 = 6. The
        /// range must lie inside Data, or Slice throws.
        /// </summary>
        public double CalculateHypoxicBurden(int startIdx, int stopIdx)
        {
            var length = stopIdx - startIdx;
            var data = Data.AsSpan();
            data = data.Slice(startIdx, length);
            var buffer = data.ToArray();
            
            var hypoxicBurden = 0d;

            foreach (var curSample in buffer)
            {
                if (double.IsNaN(curSample) ||curSample>Baseline)
                    continue;

                hypoxicBurden += (Baseline - curSample);
            }

            return hypoxicBurden/_sourceSession.SamplingRate;
        }

        /// <summary>
        /// This method calculates a baseline level of oxygen before transition to hypoxia. 
        /// </summary>
        private double GetSessionData()
        {
            // Reads the 100 s that end at the marker end, and the baseline is the largest of those
            // samples.
            var endTime = _respiratoryMarker.Period.To.Subtract(TimeSpan.FromSeconds(100));
            var data = GetSessionData(endTime, 100);
            return data.Max();
        }

        /// <summary>
        /// This method gets O2 data from a source session
        /// </summary>
        private double[] GetSessionData(DateTime time, int rangePerSecond)
        {
            var index = _sourceSession.DateToIndex(time);
            // The sample count is the number of seconds times the rounded sampling rate, so 120 s
            // at 25 Hz gives 3000.
            var length = (long)(rangePerSecond * Math.Round(_sourceSession.SamplingRate));
            var data = _sourceSession.ReadSamples(index, length, ReadOptions.None);
            if ((data.Length < length) && (index < 0))
            {
                var prependLength = (int)Math.Abs(index * Math.Round(_sourceSession.SamplingRate));
                data = Enumerable.Repeat(double.NaN, prependLength).ToArray().Concat(data).ToArray();
            }

            // Pads the tail with NaN so that reads near the session end still return the requested
            // length.
            if (data.Length < length)
            {
                var appendLength = (int)length - data.Length;
                var append = Enumerable.Repeat(double.NaN, appendLength);
                data = data.Concat(append).ToArray();
            }

            return data;
        }
    }
}
