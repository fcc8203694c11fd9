/*
 * Splits a stream of samples into runs of same-sign nonzero values and pairs neighbouring runs of
 * opposite sign. Process extends the current run or closes it on a zero or a sign change. Closed
 * runs collect in incompletePairs while they keep alternating and lie close together, and
 * MakePairs turns the collected runs into SamplesInRangePair items. Flush hands out the finished
 * pairs, and FlushRemaining closes the stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DetectorLibrary.Components
{
    public partial class PeakChain
    {
        #region Private Fields

        /// <summary>
        /// Sample index of the next value; each new run takes it as its start index.
        /// </summary>
        private int pos;
        private PeakSegment curPeak;
        /// <summary>
        /// Closed runs of the chain being built, alternating in sign.
        /// </summary>
        private List<PeakSegment> incompletePairs;
        private List<SamplesInRangePair> pairs;

        #endregion

        #region Constructor

        public PeakChain(int startIndex)
        {
            pos = startIndex;
            curPeak = null;
            incompletePairs = new List<PeakSegment>();
            pairs = new List<SamplesInRangePair>();
        }

        #endregion

        #region Public Methods

        public IEnumerable<SamplesInRangePair> Flush()
        {
            var result = pairs;
            // A new list replaces the returned one, so later pairs never appear in an earlier
            // result.
            pairs = new List<SamplesInRangePair>();
            return result;
        }

        public IEnumerable<SamplesInRangePair> FlushRemaining()
        {
            // The open run joins only if its sign is opposite to the last collected run;
            // otherwise, or when nothing is collected, it is dropped.
            if (curPeak != null
                && incompletePairs.Count > 0
                && incompletePairs.Last().Peak.PeakValue * curPeak.Peak.PeakValue < 0)
            {
                incompletePairs.Add(curPeak);
            }
            curPeak = null;

            MakePairs();
            return Flush();
        }

        public void Process(double value)
        {
            Process(value, 0);
        }


        public void Process(double value, double weight)
        {
            // A zero, no open run, or a sign change relative to the run's last value closes the
            // run; otherwise the value extends it.
            if (value == 0 || curPeak == null || curPeak.Peak.LastValue * value <= 0)
            {
                FlushCurPeak(value);
            }
            else
            {
                curPeak.AddPoint(value, weight);
            }
            pos++;
        }

        #endregion

        #region Private Methods

        void FlushCurPeak(double value)
        {
            if (curPeak != null)
            {
                if (incompletePairs.Count == 0)
                {
                    incompletePairs.Add(curPeak);
                }
                else
                {
                    var previous = incompletePairs[incompletePairs.Count - 1];
                    // The chain continues only when the new run starts at most 2 samples after the
                    // previous one ends and has opposite sign (or a zero peak); otherwise the
                    // collected runs are paired off and the new run starts a new chain.
                    if (!(curPeak.Peak.FirstIndex <= previous.Peak.LastIndex + 2
                        && curPeak.Peak.PeakValue * previous.Peak.PeakValue <= 0))
                    {
                        MakePairs();
                    }
                    else if (incompletePairs.Count >= 2
                        && Math.Abs(incompletePairs[incompletePairs.Count - 2].Peak.PeakValue)
                        > Math.Abs(curPeak.Peak.PeakValue))
                    {
                        // A run smaller in magnitude than the one two places back also ends the
                        // chain and starts a new one.
                        MakePairs();
                    }
                    incompletePairs.Add(curPeak);
                }
            }

            // A zero leaves no open run, so the next nonzero value starts a fresh one.
            curPeak = value != 0 ? new PeakSegment(value, pos) : null;
        }

        void MakePairs()
        {
            if (incompletePairs.Count >= 2)
            {
                // Pairs are taken from the end: with 5 runs the pairs are (1,2) and (3,4) and run
                // 0 is left unpaired; a single run yields nothing but is still cleared.
                for (int i = incompletePairs.Count % 2 != 0 ? 1 : 0;
                    i < incompletePairs.Count;
                    i += 2)
                {
                    // Each pair is valued by the magnitude of the first run's Max.
                    pairs.Add(new SamplesInRangePair(incompletePairs[i].Peak,
                        incompletePairs[i + 1].Peak, Math.Abs(incompletePairs[i].Max)));
                }
            }
            incompletePairs.Clear();
        }

        #endregion

        #region Helper Class

        sealed partial class PeakSegment
        {
            SamplesInRange peak;
            double max;

            public PeakSegment(double value, int index)
            {
                peak = new SamplesInRange(value, index);
            }
        }

        #endregion
    }
}
