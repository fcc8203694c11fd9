namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using BraneRix.ComponentModel;
    
    /// <summary>
    /// Locates oxygen desaturation. Use FFT or Periodicity Spectrogram
    /// to process SpO2 signal first.
    /// </summary>
    public class OxygenationLocator : ISamplesProcessor, IValueRangeLocator
    {
        /// <summary>
        /// Default minimum rise
        /// </summary>
        public const double DefaultMinimumRise = 4;

        /// <summary>
        /// Default maximum plateau duration
        /// </summary>
        public const double DefaultLongestPlateauDuration = 25;

        /// <summary>
        /// Default minimum duration
        /// </summary>
        public const double DefaultShortestOxygenationDuration = 3;

        private long baseIndex = 0;
        private int flatsCount = 0;
        private List<SamplesInRange> desaturations;
        private SamplesInRange foundRange;

        private readonly double minimumRise;
        private readonly int longestPlateau;
        private readonly int maximumHighPlateau;
        private readonly int shortestOxygenation;
        private EventHandler<EventArgs<DataIndexRange<double>>> markerFound;
        private EventHandler finalized;

        /// <summary>
        /// Initializes a new instance of the OxygenationLocator class.
        /// </summary>
        /// <param name="samplingRate">Sampling rate of the signal.</param>
        /// <param name="minimumRise">Minimum rise in data values that defines oxygenation event.</param>
        /// <param name="longestPlateauDurationSeconds">Maximum duration of flat phase.</param>
        /// <param name="shortestOxygenationDuration">Duration of oxygenation marker.</param>
        public OxygenationLocator(double samplingRate, double minimumRise, double shortestOxygenationDuration, double longestPlateauDurationSeconds)
        {
            this.minimumRise = minimumRise;
            // Durations become sample counts plus one. At 1 Hz, 25 s gives 26 samples.
            this.longestPlateau = (int)(samplingRate * longestPlateauDurationSeconds + 1);
            // A plateau after a fall is allowed at most 3 s worth of samples (4 at 1 Hz), and
            // never more than longestPlateau.
            this.maximumHighPlateau = Math.Min(this.longestPlateau, (int)(samplingRate * DefaultShortestOxygenationDuration + 1));
            this.shortestOxygenation = (int)(samplingRate * shortestOxygenationDuration + 1);
            this.Initialize(0);
        }

        /// <summary>
        /// Processes groups of SamplesInRange objects which have a rise and a fall.
        /// When a consecutive series of is found, all properties except for rise
        /// must fall as defined. Local maximum is used to help in this task.
        /// </summary>
        private void ProcessOxydesaturations()
        {
            // With no subscriber, collected ranges are discarded rather than kept.
            if (this.markerFound == null)
            {
                this.desaturations.Clear();
                return;             
            }

            while (this.desaturations.Count > 0)
            {
                // A series must start with a rising range, so leading non-rising ranges are
                // dropped.
                if (this.desaturations[0].IsRising == false)
                {
                    this.desaturations.RemoveAt(0);
                    continue;
                }

                Pair<int, double> candidate = this.GetLocalGlobalMaximum();
                if (candidate.First < 0)
                {
                    this.desaturations.RemoveAt(0);
                    continue;
                }
                // This is the inclusive sample span from the first range to the candidate.
                // Example: FirstIndex 10 and LastIndex 19 give 10.
                long length = this.desaturations[candidate.First].LastIndex - this.desaturations[0].FirstIndex + 1;
                // The length must strictly exceed shortestOxygenation. Shorter rises are consumed
                // without firing.
                if (length > this.shortestOxygenation)
                {
                    // The block start is added to turn block-relative indices into absolute ones.
                    int start = (int)this.baseIndex + this.desaturations[0].FirstIndex;
                    DataIndexRange<double> range = new DataIndexRange<double>(candidate.Second, start, start + (int)length - 1);
                    this.markerFound(this, new EventArgs<DataIndexRange<double>>(range));
                }
                 
                // Everything up to and including the candidate is consumed. This guarantees the
                // loop makes progress.
                this.desaturations.RemoveRange(0, candidate.First + 1);
            }
        }

        /// <summary>
        /// Find the highest departure from first value. Use this
        /// departure value as rise in current series since the
        /// minimum value is also not known.
        /// </summary>
        /// <returns>Pair of maximum value index and the rise within that range.</returns>
        private Pair<int, double> GetLocalGlobalMaximum()
        {
            double firstValue = this.desaturations[0].FirstValue;

            // Local maximum
            double lastMaximum = firstValue; 
            double localRise = -1;
            int candidate = -1;

            // Find out lowest set that satisfies minimum rise from local global minimum.
            for (int i = 0; i < this.desaturations.Count; i++)
            {
                // Stops at a fall to the start value or at a drop of 2 or more below the running
                // peak. Smaller dips are tolerated.
                bool stop = this.desaturations[i].LastValue <= firstValue || // Fall to or below start value ends the series
                            this.desaturations[i].LastValue <= lastMaximum - 2; // Allow a very small fall before rising again
                if (stop)
                {
                    break;
                }

                if (this.desaturations[i].LastValue > lastMaximum)
                {
                    lastMaximum = this.desaturations[i].LastValue;
                    localRise = SamplesInRange.CalculateRise(firstValue, this.desaturations[i].LastValue);
                    // The 0.1 tolerance accepts a rise slightly under the minimum. The last
                    // qualifying new peak wins.
                    if (localRise >= this.minimumRise - 0.1)
                    {
                        candidate = i;
                    }
                }
            }
            return new Pair<int, double>(candidate, localRise);
        }

        /// <summary>
        /// Determines whether last group of flat objects was desaturation.
        /// </summary>
        /// <returns>FALSE if flat phase should not break existing desaturation, TRUE otherwise.</returns>
        private bool IsPartOfDesaturation()
        {
            // A rise resets the fall counter, and each fall increments it.
            if (this.foundRange.IsRising)
            {
                this.flatsCount = 0;
            }
            else if (this.foundRange.IsFalling)
            {
                ++this.flatsCount;
            }

            if (this.foundRange.Fall >= 2)
            {
                return true; // Long fall is not part of desaturation
            }

            if (this.foundRange.IsFlat)
            {
                if (this.foundRange.Count > this.longestPlateau)
                {
                    return true; // Long plateau without any value change should break previous desaturation if any.
                }
                if (this.flatsCount > 0 && this.foundRange.Count > this.maximumHighPlateau)
                { 
                    return true; // Allow consisted plateau after desaturation which is no longer than allowed duration
                }
            }

            // Two falls without a rise, or a value under 50 at either end, also break the series.
            return this.flatsCount >= 2 || (this.foundRange.FirstValue < 50 || this.foundRange.LastValue < 50);
        }

        /// <summary>
        /// Event raised when desaturation has been found.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound
        {
            add
            {
                EventHandler<EventArgs<DataIndexRange<double>>> endHandler = this.markerFound;
                EventHandler<EventArgs<DataIndexRange<double>>> startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler<EventArgs<DataIndexRange<double>>> newhandler = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Combine(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref this.markerFound, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));

            }
            remove
            {
                EventHandler<EventArgs<DataIndexRange<double>>> endHandler = this.markerFound;
                EventHandler<EventArgs<DataIndexRange<double>>> startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler<EventArgs<DataIndexRange<double>>> newhandler = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Remove(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref this.markerFound, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));
            }
        }

        /// <summary>
        /// Event that signals that all processing has been done.
        /// </summary>
        public event EventHandler Finalized
        {
            add
            {
                EventHandler endHandler = this.finalized;
                EventHandler startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler newhandler = (EventHandler)Delegate.Combine(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.finalized, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));

            }
            remove
            {
                EventHandler endHandler = this.finalized;
                EventHandler startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler newhandler = (EventHandler)Delegate.Remove(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.finalized, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));
            }
        }

        /// <summary>
        /// Initializes processing of next data block.
        /// </summary>
        public void Initialize(int startIndex)
        {
            this.baseIndex = startIndex;
            this.flatsCount = 0;
            this.desaturations = new List<SamplesInRange>();
            this.foundRange = null;
        }

        /// <summary>
        /// Processes next batch of samples.
        /// </summary>
        /// <param name="data">Sample values.</param>
        /// <remarks>
        /// Sampling rate should preferably be 1 Hz.
        /// </remarks>
        public void Process(double[] data)
        {
            foreach (double value in data)
            {
                double valueBase = value;
                // Values are rounded to whole numbers so that small noise forms flat ranges.
                double value1 = Math.Round(valueBase, 0);

                if (this.foundRange == null)
                {
                    this.foundRange = new SamplesInRange(value1);
                    continue;
                }

                // The second sample sets the range direction.
                if (this.foundRange.Count == 1)
                {
                    this.foundRange.Add(value1);
                    continue;
                }

                bool breakIt =  this.foundRange.IsFlat && value1 != this.foundRange.LastValue ||
                                this.foundRange.IsRising && value1 <= this.foundRange.LastValue || 
                                this.foundRange.IsFalling && value1 >= this.foundRange.LastValue;

                if (!breakIt)
                {
                    this.foundRange.Add(value1);                             
                    continue;
                }

                // Additional logic to see whether flat phase
                // should keep on desaturation or break it.
                if (this.IsPartOfDesaturation())
                {
                    // Oxygenation filtering here
                    this.ProcessOxydesaturations();
                }
                else
                {
                    this.desaturations.Add(this.foundRange);
                }

                // The next range starts from the previous last value, so neighbouring ranges share
                // that boundary sample.
                this.foundRange = new SamplesInRange(this.foundRange.LastValue, value1, this.foundRange.LastIndex);
            }
        }

        /// <summary>
        /// Ends processing of current data block.
        /// </summary>
        /// <param name="stopIndex">Index where to stop processing.</param>
        public void Finalize(int stopIndex)
        {
            // Only a trailing rising range is kept at the block end. A trailing falling or flat
            // range is dropped.
            if (this.foundRange != null && this.foundRange.IsRising)
            {
                this.desaturations.Add(this.foundRange);
            }

            this.ProcessOxydesaturations();
            if (this.finalized != null)
            {
                this.finalized(this, new EventArgs());
            }
        }
    }
}
