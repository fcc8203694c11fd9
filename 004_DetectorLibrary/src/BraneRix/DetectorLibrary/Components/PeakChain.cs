namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Peak chain of very small marks (timestamp + value that was crossed).
    /// Each negative sample value subtracted from last one contributes to 
    /// local sample chain creation which contains its start and end value as well as
    /// sum of the samples in between. The chain is flushed whenever change
    /// direction from ascending to descending or vice versa.
    /// We are interested in ascending+descending pairs of samples.
    /// </summary>
    public partial class PeakChain
    {
        /// <summary>
        /// Data structure for peak chain.
        /// </summary>
        private sealed partial class ChainLink
        {
            private SamplesInRange range;
            private double weight;

            public ChainLink(double value, int sampleIndex)
            {
                range = new SamplesInRange(value, sampleIndex);
            }

            public void SetWeight(double weight)
            {
                this.weight = weight;
            }

        }

        private int count;

        /// <summary>
        /// Finished pairs of samples.
        /// </summary>
        private List<SamplesInRangePair> pairs;

        /// <summary>
        /// Chain link that is currently being extended.
        /// </summary>
        private ChainLink currentPosition;

        /// <summary>
        /// Whenever the end of current chain is reached,
        /// sample points are stored for possible usage.
        /// </summary>
        private List<ChainLink> consecutiveSamples;

        /// <summary>
        /// Initializes a new instance of the PeakChain class.
        /// </summary>
        /// <param name="startIndex">Data block start index.</param>
        public PeakChain(int startIndex)
        {
            // count is the absolute index of the next sample, starting at the block start.
            this.count = startIndex;
            this.currentPosition = null;
            this.consecutiveSamples = new List<ChainLink>();
            this.pairs = new List<SamplesInRangePair>();
        }

        /// <summary>
        /// Retrieves processed pair items.
        /// </summary>
        /// <returns>List of pairs of samples [start:index, finish:index, weight:value sum].</returns>
        public IEnumerable<SamplesInRangePair> Flush()
        {
            // The caller takes over the returned list, and a new one starts collecting.
            IEnumerable<SamplesInRangePair> retVal = this.pairs;
            this.pairs = new List<SamplesInRangePair>();
            return retVal;
        }

        /// <summary>
        /// Process last available items of this data block.
        /// This function must be called at the end of each data block.
        /// </summary>
        /// <returns>List of pairs of samples [start:index, finish:index, weight:value sum].</returns>
        public IEnumerable<SamplesInRangePair> FlushRemaining()
        {
            // The current link is kept only if its peak has the opposite sign to the last stored
            // link.
            bool lastWasDescending = this.currentPosition != null && this.consecutiveSamples.Count > 0 && this.consecutiveSamples[this.consecutiveSamples.Count - 1].GetRange().PeakValue * this.currentPosition.GetRange().PeakValue < 0;
            if (lastWasDescending)
            {
                this.consecutiveSamples.Add(this.currentPosition);
            }
            this.currentPosition = null;
            this.FinishChain();
            return this.Flush();
        }

        /// <summary>
        /// Process next sample value.
        /// </summary>
        /// <param name="value">Sample value.</param>
        public void Process(double value)
        {
            this.Process(value, 0.0);
        }

        /// <summary>
        /// Process value with weight.
        /// </summary>
        /// <remarks>Depending on implementation, certain value range may be different for both parameters.</remarks>
        /// <param name="value">Sample value.</param>
        /// <param name="weight">Weight (e.g. sum of samples).</param>
        public void Process(double value, double weight)
        {
            // A zero or a sign change ends the current link.
            bool breakIt = value == 0 || this.currentPosition == null || this.currentPosition.GetRange().LastValue * value <= 0;
            if (breakIt)
            {
                this.AddValue(value);
                if (this.currentPosition != null)
                {
                    this.currentPosition.SetWeight(weight);
                }
            }
            else
            {
                this.currentPosition.Add(value, weight);
            }
            this.count++;
        }

        /// <summary>
        /// Add new value pair or finish old consecutive values.
        /// </summary>
        /// <param name="nextValue">Next sample value.</param>
        private void AddValue(double nextValue)
        {
            if (this.currentPosition != null)
            {
                if (this.consecutiveSamples.Count == 0)
                {
                    // No previous pair yet
                    this.consecutiveSamples.Add(this.currentPosition);
                }
                else
                {
                    ChainLink previousPair = this.consecutiveSamples[this.consecutiveSamples.Count - 1];
                    // The chain breaks on a gap of more than 2 samples or on two links of the same
                    // sign.
                    bool breakIt = this.currentPosition.GetRange().FirstIndex > previousPair.GetRange().LastIndex + 2 || this.currentPosition.GetRange().PeakValue * previousPair.GetRange().PeakValue > 0;
                    if (breakIt)
                    {
                        this.FinishChain();
                    }
                    else
                    {
                        // The chain is flushed when the link two back has a larger magnitude than
                        // the current one.
                        bool flush = this.consecutiveSamples.Count >= 2 &&
                            Math.Abs(this.consecutiveSamples[this.consecutiveSamples.Count - 2].GetRange().PeakValue) > Math.Abs(this.currentPosition.GetRange().PeakValue);
                        if (flush)
                        {
                            this.FinishChain();
                        }
                    }

                    this.consecutiveSamples.Add(this.currentPosition);
                }
            }

            // A zero leaves no current link, so the next nonzero value starts a fresh one.
            this.currentPosition = nextValue != 0.0 ? new ChainLink(nextValue, this.count) : null;
        }

        /// <summary>
        /// Finish (flush) chain.
        /// </summary>
        private void FinishChain()
        {
            if (this.consecutiveSamples.Count >= 2)
            {
                // With an odd count the first link is skipped so that pairs end at the last link.
                // Example: 5 links give pairs (1,2) and (3,4).
                int start = this.consecutiveSamples.Count % 2 == 0 ? 0 : 1;
                for (int i = start; i < this.consecutiveSamples.Count; i += 2)
                {
                    this.pairs.Add(new SamplesInRangePair(this.consecutiveSamples[i].GetRange(), this.consecutiveSamples[i + 1].GetRange(), Math.Abs(this.consecutiveSamples[i].GetWeight())));
                }
            }
            // Links are cleared even when fewer than two exist and no pair was made.
            this.consecutiveSamples.Clear();
        }
    }
}
