/*
 * Provides the signal steps behind the hypoxic burden calculation. These steps clean an SpO2
 * session of artefacts, build one segment per respiratory marker, and average the segments sample
 * by sample. They also smooth the average with a moving mean and find a start and stop index in
 * the smoothed result. ComputeSearchWindow uses Flatten, a local-maximum finder, on the signal and
 * on its negation, and uses IndexOfMin to choose the lowest-scoring candidate under the scores
 * that SearchWindowState provides. Averaging expects each segment's Data to be at least as long as
 * the first segment's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.DynamicParameters.HypoxicBurden
{
    #nullable enable

    public static partial class HypoxicBurdenUtilities
    {
        public static double[] PreProcessSpo2Session(ISession session)
        {
            var preprocessedSpo2Data = new double[session.NumberOfSamples];
            var startIndex = session.DateToIndex(session.StartTime);
            var signal = session.ReadSamples(startIndex, session.NumberOfSamples, ReadOptions.None);
            // dt is the spacing between samples in seconds, so the slopes below are in signal
            // units per second.
            var dt = 1 / session.SamplingRate;
            var k = 0;

            for (var i = 0; i < signal.Length; i++)
            {
                var curSample = signal[i];

                // Samples outside the 40 to 110 range become NaN without any slope check.
                if (curSample < 40 || curSample > 110)
                {
                    preprocessedSpo2Data[k] = double.NaN;
                    k++;
                    continue;
                }

                if (preprocessedSpo2Data.Length < 3)
                {
                    preprocessedSpo2Data[i] = curSample;
                    continue;
                }

                // Uses a one-sided difference at the first and last sample and a central
                // difference everywhere else, always on the raw neighbouring samples. For example,
                // at 1 Hz, neighbours 90 and 96 give |96 - 90| / 2 = 3 per second.
                double derivativeApproximation;
                if (i == 0)
                {
                    var xr = signal[i + 1];
                    derivativeApproximation = deriv(xr, curSample, dt);
                }
                else if (i == signal.Length - 1)
                {
                    var xl = signal[i - 1];
                    derivativeApproximation = deriv(curSample, xl, dt);
                }
                else
                {
                    var xl = signal[i - 1];
                    derivativeApproximation = deriv(signal[i + 1], xl, 2 * dt);
                }

                // A slope steeper than 100 units per second marks the sample as NaN.
                if (derivativeApproximation > 100)
                {
                    preprocessedSpo2Data[k] = double.NaN;
                    k++;
                    continue;
                }

                preprocessedSpo2Data[k] = curSample;
                k++;
            }

            return preprocessedSpo2Data;
        }

        /// <summary>
        /// For each marker, takes the session that sessions.FromTime returns for the marker end and
        /// skips the marker when there is none. It keeps only segments that report IsValid, in
        /// marker order.
        /// </summary>
        public static List<IHypoxicBurdenSegment> GetSegmentsFromRespiratoryMarkers(ISession[] sessions, Marker[] respMarkers)
        {
            var segments = new List<IHypoxicBurdenSegment>();

            foreach (var respMarker in respMarkers)
            {
                var segmentStartTime = respMarker.Period.To;
                var sessionAtSegmentStartTime = sessions.FromTime(segmentStartTime);

                if (sessionAtSegmentStartTime != null)
                {
                    var segment = new HypoxicBurdenSegment(sessionAtSegmentStartTime, respMarker);
                    if(segment.IsValid)
                        segments.Add(segment);
                }
            }

            return segments;
        }

        /// <summary>
        /// Averages the segments index by index over the first segment's length, leaving NaN
        /// samples out. An index where every segment is NaN gives 0/0, which is NaN. An empty list
        /// returns null.
        /// </summary>
        public static double[] ComputeAverageSignalSegments(List<IHypoxicBurdenSegment> segments)
        {
            var first = segments.FirstOrDefault();
            if(first==null)
                return null!;

            var averageSignal = new double[first.Data.Length];

            for (var i = 0; i < averageSignal.Length; i++)
            {
                var sum = 0d;
                var cnt = 0d;
                foreach (var fft in segments)
                {
                    var sample = fft.Data[i];

                    if (double.IsNaN(sample))
                        continue;

                    sum += sample;
                    cnt++;
                }

                averageSignal[i] = sum / cnt;
            }

            return averageSignal;
        }

        /// <summary>
        /// Computes a moving average in which the first and last window/2 samples are copied
        /// unchanged. Each interior sample is the mean of window samples starting window/2 before
        /// it. For example, [1,5,3] with window 3 gives [1,3,3].
        /// </summary>
        public static double[] MovMean(double[] array, int window)
        {
            var movMeanArray = new double[array.Length];
            var vector = array.AsSpan();
            var filterOffset = window / 2;

            for (var i = 0; i < filterOffset; i++)
            {
                movMeanArray[i] = array[i];
            }

            for (var i = filterOffset; i < array.Length - filterOffset; i++)
            {
                var temp = vector.Slice(i - filterOffset, window);
                movMeanArray[i] = temp.ToArray().Average();
            }

            for (var i = array.Length - filterOffset; i < array.Length; i++)
            {
                movMeanArray[i] = array[i];
            }

            return movMeanArray;
        }

        public static Tuple<int, int> ComputeSearchWindow(double[] filteredSignal)
        {
            var state = new SearchWindowState();
            state.filteredSignal = filteredSignal;
            state.halfLength = state.filteredSignal.Length / 2;
            // The neighbourhood for peak search is a quarter of half the signal length, so 120
            // samples give 15.
            var width = state.halfLength / 4;
            // Troughs are local maxima of the negated signal, filtered by IsTroughCandidate.
            var idx_tmp = Flatten(negatePoints(state.filteredSignal), width, null).Where(state.IsTroughCandidate).ToArray();
            var desc_idx = IndexOfMin(idx_tmp.Select(state.TroughScore));
            // The best-scoring trough is stored in the state before the positive peaks are scored
            // for the start and stop positions.
            state.firstPeakIndex = idx_tmp[desc_idx];
            var sigPos = Flatten(state.filteredSignal, width, null);
            var maxPeakIdx = IndexOfMin(sigPos.Select(state.StartPeakScore));
            var maxPeakPos = sigPos[maxPeakIdx];
            var maxPeakNegIdx = IndexOfMin(sigPos.Select(state.StopPeakScore));
            var maxPeakNeg = sigPos[maxPeakNegIdx];
            return new Tuple<int, int>(maxPeakPos, maxPeakNeg);
        }

        /// <summary>
        /// Returns every index j where x[j] is at least as large as each value within nups
        /// positions on either side. Both ends are padded with nups copies of the edge value minus
        /// 1e-6 so that edge samples can qualify. For example, [1,3,2] with nups 1 returns [1].
        /// </summary>
        private static List<int> Flatten(double[] x, int nups, double? minDistance)
        {
            var eps = 1e-6;
            var xLength = x.Length;

            if (xLength == 0) return new List<int>();

            var beg = Enumerable.Repeat(x[0] - eps, nups);
            var end = Enumerable.Repeat(x[xLength - 1] - eps, nups);
            x = beg.Concat(x).Concat(end).ToArray();
            var sel = Enumerable.Repeat(true, xLength).ToArray();

            for (var i = 0; i < nups; i++)
            {
                for (var j = 0; j < xLength; j++)
                {
                    if (!sel[j]) continue;

                    var iminus = nups - i - 1 + j;
                    var a = x[nups + j];
                    var b = x[iminus];
                    var n = x[nups + i + 1 + j];

                    if (a >= b && a >= n) continue;

                    sel[j] = false;
                }
            }

            var idx = new List<int>();

            for (var j = 0; j < xLength; j++)
            {
                if (!sel[j]) continue;

                if ((minDistance != null) && (!(x[j] >= minDistance))) continue;

                idx.Add(j);
            }

            return idx;
        }

        private static double[] negatePoints(double[] x)
        {
            var negative = new double[x.Length];

            for (var i = 0; i < x.Length; i++)
            {
                negative[i] = -x[i];
            }

            return negative;
        }

        /// <summary>
        /// Returns the position of the first strictly smallest value. It returns -1 when the
        /// sequence is empty or holds no value below double.MaxValue, as when every value is NaN.
        /// </summary>
        private static int IndexOfMin(IEnumerable<double> x)
        {
            var indexOfMin = -1;
            var valueOfMin = Double.MaxValue;
            var index = 0;
            foreach (var i in x)
            {
                if (i < valueOfMin)
                {
                    valueOfMin = i;
                    indexOfMin = index;
                }

                index++;
            }

            return indexOfMin;
        }

        /// <summary>
        /// Gives the absolute slope between two samples over dt.
        /// </summary>
        private static double deriv(double i1, double i2, double dt)
        {
            return Math.Abs((i1 - i2) / dt);
        }

        private sealed partial class SearchWindowState
        {
            public int halfLength;
            public double[] filteredSignal = null!;
            public int firstPeakIndex;
        }
    }
}
