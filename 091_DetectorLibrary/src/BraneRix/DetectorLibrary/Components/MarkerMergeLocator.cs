using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components {
    /// <summary>
    /// <para>
    /// Merges two markers if they overlap, or if the distance between them is smaller than or equal to
    /// a given join interval.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Complies to BraneRix.Components.MarkerMergeLocatorComponentModel component model
    /// </remarks>
    public class MarkerMergeLocator {
        #region Fields
        private TimeSpan minimumDuration;
        private TimeSpan maximumDuration;
        private TimeSpan joinInterval;
        private Period current;
        private PeriodComparisonMethod method;

        /// <summary>
        /// Fires when a marker period is completed and meets merge criteria for join interval (and minimum and maximum duration).
        /// </summary>
        public event EventHandler<PeriodEventArgs> PeriodFound;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the MarkerMergeLocator.
        /// </summary>
        /// <param name="minimumDuration">Minimum duration in seconds</param>
        /// <param name="maximumDuration">Maximum duration in seconds</param>
        /// <param name="joinInterval">Join interval in seconds</param>
        /// <param name="method">Method used to calculate the difference between markers: OffsetToOnset or OnsetToOnset, default OffsetToOnset</param>
        public MarkerMergeLocator(double minimumDuration, double maximumDuration, double joinInterval,
            PeriodComparisonMethod method = MarkerMergeLocator.PeriodComparisonMethod.OffsetToOnset) {

            // Negative or NaN settings fall back to defaults: no lower duration limit, no upper
            // limit (TimeSpan.MaxValue) and a zero join interval.
            if (minimumDuration >= 0 && !double.IsNaN(minimumDuration)) {
                this.minimumDuration = TimeSpan.FromSeconds(minimumDuration);
            } else {
                this.minimumDuration = TimeSpan.Zero;
            }
            if (maximumDuration >= 0 && !double.IsNaN(maximumDuration)) {
                this.maximumDuration = TimeSpan.FromSeconds(maximumDuration);
            } else {
                this.maximumDuration = TimeSpan.MaxValue;
            }
            if (joinInterval >= 0 && !double.IsNaN(joinInterval)) {
                this.joinInterval = TimeSpan.FromSeconds(joinInterval);
            } else {
                this.joinInterval = TimeSpan.Zero;
            }
            this.method = method;
            Initialize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the merging state of the MarkerMergeLocator to handle a new recording.
        /// </summary>
        public void Initialize() {
            // Clearing the current period drops any unfinished merge without firing it, so
            // FinalizeAll must be called first if that period is wanted.
            this.current = null;
        }

        /// <summary>
        /// Finalize any remaining periods
        /// </summary>
        public void FinalizeAll() {
            FinishPeriod();
        }

        private void FinishPeriod() {
            if (current != null && this.PeriodFound != null) {
                // The upper bound is exclusive, so a period lasting exactly the maximum duration
                // is not reported. Nothing is reported when no handler is attached.
                if (current.Duration >= minimumDuration && current.Duration < maximumDuration) {
                    this.PeriodFound(this, new PeriodEventArgs(current));
                }
            }
        }

        /// <summary>
        /// <para>Merges a period with previously processed markers, if their duration between are 
        /// equal to or less than the specified join interval in seconds.</para>
        /// A merged period is fired to the <see cref="PeriodFound">event</see> on the MarkerMergeLocator object.
        /// <para>
        /// If a marker does not meet requirements, a previous marker is fired to the event, and a new merge
        /// period is started for the marker.
        /// </para>
        /// </summary>
        /// <param name="marker">Marker period</param>
        public void Process(Period marker) {
            // Initialize the first marker as a new current collecter
            if (current == null) {
                // A copy is taken so that later merges never alter the caller's marker.
                current = new Period(marker);
                return;
            }

            // Overlap is only tested for OffsetToOnset; with OnsetToOnset the onset difference
            // alone decides.
            if (method == PeriodComparisonMethod.OffsetToOnset && current.Overlaps(marker)) {
                current.Merge(marker, true);
                return;
            }
            TimeSpan interval = TimeSpan.Zero;
            if (method == PeriodComparisonMethod.OffsetToOnset) {
                // With OffsetToOnset this is the gap from the end of the merged period to the new
                // onset, e.g. current 10-20 s and marker 23-25 s gives 3 s.
                interval = marker.From - current.To;
            } else if (method == PeriodComparisonMethod.OnsetToOnset) {
                interval = marker.From - current.From;
            }

            // A negative interval means the marker starts before the reference point and it is
            // ignored entirely, neither merged nor starting a new period.
            if (interval.TotalSeconds >= 0) {
                if (interval <= joinInterval) {
                    // The end is the later of the two ends, so a short marker inside the period
                    // cannot shorten it.
                    current = new Period(current.From, marker.To > current.To ? marker.To : current.To);
                } else {
                    // The finished period is reported before it is replaced; current is not
                    // cleared here because it is reassigned at once.
                    FinishPeriod();
                    current = new Period(marker);
                }
            }
        }
        #endregion
        #region Nested Types
        public enum PeriodComparisonMethod {
            OffsetToOnset = 0,  //Default value
            OnsetToOnset,
        }
        #endregion
    }
}
