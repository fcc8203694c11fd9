using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using EventArgs = System.EventArgs;

namespace BraneRix.DetectorLibrary.Components {
    /// <summary>
    /// Locates a range indicating no respiratory effort by calculating how often the signal is increasing,
    /// decreasing and holding a constant value. The increasing/dercreasing need to be below a threshold.
    /// A value closer to zero means more increase/decrease, and a value closer to 1 means more constant. 
    /// When a period has exceeded 6 seconds with a threhold, the period is found.
    /// </summary>
    public class NoEffortLocator : IValueRangeLocator, ISamplesProcessor {
        private readonly double samplingRate;
        private readonly int minimumLengthInSamples;
        private DifferenceProcessor differenceProcessor;
        private BeltEffortPreProcessor beltEffortPreProcessor;
        private DataIndexRange<double> dataIndexRange;
        private ReferenceHistory increaseHistory;
        private ReferenceHistory decreaseHistory;

        /// <summary>
        /// Fires when a range has been found.
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound;

        /// <summary>
        /// Fired when the range locator is finalized and has finished its last data processing.
        /// </summary>
        public event EventHandler Finalized;

        public NoEffortLocator(double samplingRate) {
            this.samplingRate = samplingRate;
            // Six seconds rounded down to whole samples plus one; for example, at 10 Hz this is 61
            // samples.
            this.minimumLengthInSamples = ConvertToSamples(TimeSpan.FromSeconds(6));

            int size = 0x0000012C;  // 300
            int minCount = 0x0000000B; // 11
            int maxCount = 0x00000006; // 6
            increaseHistory = new ReferenceHistory(size, minCount, maxCount);
            decreaseHistory = new ReferenceHistory(size, minCount, maxCount);
        }

        /// <summary>
        /// Convert time span to number of data samples in recording
        /// </summary>
        /// <param name="timeSpan">time period</param>
        /// <returns>number of samples</returns>
        private int ConvertToSamples(TimeSpan timeSpan) {
            // The value is truncated to an integer and then one is added, so the result is at
            // least 1 even for a zero span.
            return (Int32)(timeSpan.TotalSeconds * this.samplingRate) + 1;
        }

        /// <summary>
        /// Event Handler to BeltEffortPreProcessor RangeFound
        /// </summary>
        private void SignalBetween(object sender, EventArgs<DataIndexRange<double>> e) {
            if (this.MarkerFound != null) {
                double diffValue = e.Data.Value;
                double ratio = 0.0;
                // Rises and falls are kept in separate histories, and a zero difference adds to
                // neither history and leaves the ratio at 0.
                if (diffValue > 0) {
                    increaseHistory.Add(diffValue);
                    ratio = increaseHistory.Ratio;
                } else if (diffValue < 0) {
                    decreaseHistory.Add(diffValue);
                    ratio = decreaseHistory.Ratio;
                }

                // If the signal changes and the ratio is above 20%, break/summarize the signal.
                if (diffValue != 0 && ratio > 0.2) {
                    if (this.dataIndexRange != null) {
                        // A stretch is reported only if it spans at least the six-second minimum;
                        // shorter ones are dropped without being reported.
                        if (this.dataIndexRange.Count >= this.minimumLengthInSamples) {
                            this.MarkerFound(this, new EventArgs<DataIndexRange<double>>(this.dataIndexRange));
                        }
                        this.dataIndexRange = null;
                    }
                    // Keep track of constantness.
                } else {
                    if (this.dataIndexRange == null) {
                        this.dataIndexRange = e.Data;
                    } else {
                        // The merged range keeps the latest ratio as its value and spans from the
                        // first index of the stretch to the newest last index.
                        this.dataIndexRange = new DataIndexRange<double>(ratio, this.dataIndexRange.FirstIndex, e.Data.LastIndex);
                    }
                }
            }
        }

        #region IValueRangeLocator Members
        /// <summary>
        /// Initialize the locator;
        /// </summary>
        /// <param name="startIndex">Original index of first sample that will be processed</param>
        /// <remarks>Implicitly implements IRangeLocator</remarks>
        public void Initialize(int startIndex) {
            // Both processors are rebuilt and an open stretch is dropped on every Initialize, so no
            // stretch spans two sessions; the ratio histories carry over. Process must not be called
            // before Initialize.
            this.differenceProcessor = new DifferenceProcessor();
            this.dataIndexRange = null;

            this.beltEffortPreProcessor = new BeltEffortPreProcessor(this.samplingRate);
            this.beltEffortPreProcessor.Initialize(startIndex);
            // The handler is attached to the newly created pre-processor, so handlers from earlier
            // Initialize calls stay on their old instances.
            this.beltEffortPreProcessor.RangeFound += SignalBetween;
        }


        /// <summary>
        /// Fired when the range locator is finalized and has finished its last data processing.
        /// </summary>
        /// <param name="stopIndex">Original index of the last data processed</param>
        /// <remarks>Implicitly implements IRangeLocator</remarks>
        public void Finalize(int stopIndex) {
            // An open constant stretch is not reported when the recording is finalized.
            if (this.beltEffortPreProcessor != null) {
                this.beltEffortPreProcessor.Finalize(stopIndex);
            }
            if (this.Finalized != null) {
                this.Finalized(this, new System.EventArgs());
            }
        }

        #endregion

        #region ISamplesProcessor Members

        /// <summary>
        /// Process each sample in samples array
        /// </summary>
        /// <param name="samples">Samples</param>
        public void Process(double[] samples) {
            double[] diff = this.differenceProcessor.Process(samples);
            this.beltEffortPreProcessor.Process(diff);
        }

        #endregion
    }
}
