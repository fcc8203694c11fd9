using System;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// No effort (apnea) locator for effort belt samples.
    /// </summary>
    /// <remarks>
    /// Effort belt signal should not contain low frequency components
    /// that would show up as sudden DC level adjustments. The signal
    /// is processed per data block whose end index depends on signal
    /// start index. Because the signal will be the values will be
    /// different depending on data blocks. Neither can the data be
    /// filtered because the lowest frequencies are relevant. Therefore,
    /// we will use difference processing to find out the sample-to-sample
    /// changes of the signal and process them instead. The difference
    /// block does not include the very first data sample but it must be
    /// taken into consideration when calculating the index values.
    /// </remarks>
    public class NoEffortLocator : ISamplesProcessor, IValueRangeLocator
    {
        /// <summary>
        /// Signal sampling rate [Hz]
        /// </summary>
        private readonly double minimumLength;

        /// <summary>
        /// Minimum no effort range samples count
        /// </summary>
        private readonly int minimumSampleCount;

        /// <summary>
        /// Difference processor. Differences can be absolute or relative.
        /// </summary>
        private DifferenceProcessor differenceProcessor;

        /// <summary>
        /// Pre-processor to detect no effort marks.
        /// </summary>
        private BeltEffortPreProcessor preprocessor;

        /// <summary>
        /// No effort data range handler.
        /// </summary>
        private EventHandler<EventArgs<DataIndexRange<double>>> markerFound;

        /// <summary>
        /// Processing finished event handler.
        /// </summary>
        private EventHandler finalized;

        private DataIndexRange<double> currentNoEffortRange;

        private ReferenceHistory positiveRatios;

        private ReferenceHistory negativeRatios;

        /// <summary>
        /// Initializes a new instance of the NoEffortLocator class.
        /// </summary>
        /// <param name="samplingRate">Signal sampling rate [Hz].</param>
        public NoEffortLocator(double samplingRate)
        {
            // This field holds the sampling rate, despite its name. It converts durations to
            // sample counts.
            this.minimumLength = samplingRate;
            // Six seconds plus one sample. At 10 Hz this is 61 samples.
            this.minimumSampleCount = this.ConvertTimitToTicks(TimeSpan.FromSeconds(6));

            // Both histories keep 300 ratios and check the latest 11. Positive and negative values
            // are tracked separately so each sign is judged against its own history.
            int capacity = 300;
            int numberFramesCountToCheck = 11;
            int minimumPointsToBeConsideredFailed = 6;
            this.positiveRatios = new ReferenceHistory(capacity, numberFramesCountToCheck, minimumPointsToBeConsideredFailed);
            this.negativeRatios = new ReferenceHistory(capacity, numberFramesCountToCheck, minimumPointsToBeConsideredFailed);
        }

        /// <summary>
        /// Converts time to number of ticks.
        /// </summary>
        /// <param name="span">Duration to convert.</param>
        /// <returns>Number of ticks.</returns>
        private int ConvertTimitToTicks(TimeSpan span)
        {
            return (int)(span.TotalSeconds * this.minimumLength) + 1;
        }

        #region private methods

        /// <summary>
        /// Checks the data range. If it is no effort it is processed when the
        /// next detected range is closed. Data ranges will be joined together.
        /// </summary>
        /// <param name="sender">Initiating event object.</param>
        /// <param name="e">Event arguments, contains data range which the
        /// value property is used in no effort criteria.</param>
        private void CheckDataRange(object sender, EventArgs<DataIndexRange<double>> e)
        {
           
            // With no subscriber, nothing is tracked and the histories are not updated.
            if (this.markerFound != null)
            {
                double value = e.Data.Value;
                double ratio = 0.0;
                if (value > 0)
                {
                    this.positiveRatios.Add(value);
                    ratio = this.positiveRatios.Ratio;
                }
                else if (value < 0)
                {
                    this.negativeRatios.Add(value);
                    ratio = this.negativeRatios.Ratio;
                }

                // A nonzero value whose ratio exceeds 0.2 closes the open no-effort range. A zero
                // value or a low ratio extends it instead.
                bool processRange = value != 0.0 && ratio > 0.2;
                if (processRange)
                {
                    if (this.currentNoEffortRange != null)
                    {
                        // Ranges shorter than the six-second minimum are dropped silently.
                        if (this.currentNoEffortRange.Count >= this.minimumSampleCount)
                        {
                            this.markerFound(this, new EventArgs<DataIndexRange<double>>(this.currentNoEffortRange));
                        }
                        this.currentNoEffortRange = null;
                    }
                }
                else
                {
                    if (this.currentNoEffortRange == null)
                    {
                        this.currentNoEffortRange = e.Data;
                    }
                    else
                    {
                        // The joined range spans from the first start to the latest end and
                        // carries the latest ratio as its value.
                        this.currentNoEffortRange = new DataIndexRange<double>(ratio, this.currentNoEffortRange.FirstIndex, e.Data.LastIndex);
                    }
                }
            }
        }

        #endregion private methods

        #region events

        /// <summary>
        /// Raised when a no effort range has been found.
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
        /// Finalized event indicating end of processing task.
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
        #endregion events

        #region ISamplesProcessor Members

        /// <summary>
        /// Ends processing for current data block.
        /// </summary>
        /// <param name="stopIndex">Index to stop processing at.</param>
        public void Finalize(int stopIndex)
        {
            // A range that is still open is not raised here.
            if (this.preprocessor != null)
            {
                this.preprocessor.Finalize(stopIndex);
            }

            if (this.finalized != null)
            {
                this.finalized(this, new EventArgs());
            }
        }

        /// <summary>
        /// Initializes processing for a new data block.
        /// </summary>
        /// <param name="startIndex">Index if first record containing valid data.</param>
        public void Initialize(int startIndex)
        {
            // The difference and belt processors start fresh for each block, and an open range is
            // dropped. The ratio histories persist across blocks.
            this.differenceProcessor = new DifferenceProcessor();
            this.currentNoEffortRange = null;
            this.preprocessor = new BeltEffortPreProcessor(this.minimumLength);
            this.preprocessor.Initialize(startIndex);

            this.preprocessor.RangeFound += this.CheckDataRange;
        }

        /// <summary>
        /// Process the data to find out any no effort ranges.
        /// </summary>
        /// <param name="samples">Data.</param>
        public void Process(double[] samples)
        {
            // Differencing comes first so that level offsets between blocks do not affect
            // detection.
            double[] differences = this.differenceProcessor.Process(samples);
            this.preprocessor.Process(differences);
        }

        #endregion ISamplesProcessor Members
    }
}
