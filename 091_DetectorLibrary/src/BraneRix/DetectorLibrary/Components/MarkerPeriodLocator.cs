using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components {
    /// <summary>
    /// <para>
    /// Locates periods where the distance between markers are within a minimum and maximum interval, 
    /// and that got minimum number of markers. It is possible to choose OnsetToOnset or OffsetToOnset as 
    /// calculation method to calculate minimum and maximum interval. 
    /// </para>
    /// </summary>
    /// <remarks>
    /// Complies to BraneRix.Components.MarkerPeriodLocatorComponentModel component model
    /// </remarks>

    public class MarkerPeriodLocator {
        #region Fields
        private TimeSpan minimumDuration;
        private TimeSpan maximumDuration;
        private TimeSpan minimumInterval;
        private TimeSpan maximumInterval;
        private int minimumNumberOfPeriods;
        private PeriodLocationMethod method;

        private Period current;
        private Period previous;
        private int numberOfMarkers;

        /// <summary>
        /// Fires when a marker period is completed and meets the periodic criteria.
        /// </summary>
        public event EventHandler<PeriodEventArgs> PeriodFound;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new MarkerPeriodLocator with the specified properties
        /// </summary>
        /// <param name="minimumDuration">Min. duration in seconds</param>
        /// <param name="maximumDuration">Max. duration in seconds</param>
        /// <param name="minimumInterval">Min. interval in seconds</param>
        /// <param name="maximumInterval">Max. interval in seconds</param>
        /// <param name="minimumNumberOfPeriods">Min. number of periods</param>
        /// <param name="method">Method used to calculate the interval between markers: OffsetToOnset or OnsetToOnset</param>
        public MarkerPeriodLocator(double minimumDuration, double maximumDuration, double minimumInterval,
            double maximumInterval, int minimumNumberOfPeriods, PeriodLocationMethod method) {

            // Negative or NaN settings fall back to no lower limit, no upper limit
            // (TimeSpan.MaxValue), a zero minimum interval and an unlimited maximum interval.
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
            if (minimumInterval >= 0 && !double.IsNaN(minimumInterval)) {
                this.minimumInterval = TimeSpan.FromSeconds(minimumInterval);
            } else {
                this.minimumInterval = TimeSpan.Zero;
            }
            if (maximumInterval >= 0 && !double.IsNaN(maximumInterval)) {
                this.maximumInterval = TimeSpan.FromSeconds(maximumInterval);
            } else {
                this.maximumInterval = TimeSpan.MaxValue;
            }
            // This counts markers rather than periods, and it is compared with the marker count of
            // the located period.
            this.minimumNumberOfPeriods = minimumNumberOfPeriods;
            this.method = method;
            Initialize();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Minimum duration of a located period
        /// </summary>
        public TimeSpan MinimumDuration {
            get { return this.minimumDuration; }
            set { this.minimumDuration = value; }
        }

        /// <summary>
        /// Maximum duration of a located period
        /// </summary>
        public TimeSpan MaximumDuration {
            get { return this.maximumDuration; }
            set { this.maximumDuration = value; }
        }

        /// <summary>
        /// Minimum interval between markers
        /// </summary>
        public TimeSpan MinimumInterval {
            get { return this.minimumInterval; }
            set { this.minimumInterval = value; }
        }

        /// <summary>
        /// Maximum interval between markers
        /// </summary>
        public TimeSpan MaximumInterval {
            get { return this.maximumInterval; }
            set { this.maximumInterval = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the state of the MarkerPeriodLocator to handle a new recording.
        /// </summary>
        public void Initialize() {
            this.current = null;
            this.previous = null;
            this.numberOfMarkers = 0;
        }

        /// <summary>
        /// Finalize any remaining periods
        /// </summary>
        public void FinalizeAll() {
            FinishPeriod();
        }

        private void FinishPeriod() {
            // With no handler attached, current is never cleared here, so a period keeps growing
            // across a break.
            if (current != null && PeriodFound != null) {
                // The duration upper bound is exclusive; a period must pass both the duration
                // range and the marker count before it is reported.
                if (current.Duration >= this.minimumDuration && current.Duration < this.maximumDuration) {
                    if (numberOfMarkers >= this.minimumNumberOfPeriods) {
                        PeriodFound(this, new PeriodEventArgs(current));
                    }
                }
                // Reset happens whether or not the period was reported, so a rejected period is
                // discarded.
                this.current = null;
                this.numberOfMarkers = 0;
            }
        }

        /// <summary>
        /// <para>
        /// Locates periods consisting of a minimum number of markers that are within a certain interval.
        /// </para>
        /// A period ist fired to the <see cref="PeriodFound">event</see> on the MarkerPeriodLocator object.
        /// </summary>
        /// <param name="marker">The marker period</param>
        public void Process(Period marker) {
            if (this.current == null) {
                this.current = new Period(marker);
                // The first marker of a period counts as one marker.
                this.numberOfMarkers++;
            } else {
                TimeSpan interval = TimeSpan.Zero;
                if (method == PeriodLocationMethod.OffsetToOnset) {
                    interval = marker.From - current.To;
                } else if (method == PeriodLocationMethod.OnsetToOnset) {
                    // OnsetToOnset measures from the previous marker's onset, not the period's
                    // onset, so regular spacing is checked marker by marker. previous is always
                    // set here because current is only non-null after a marker has been processed.
                    interval = marker.From - this.previous.From;
                }
                // A negative interval, such as an overlapping or out-of-order marker, is skipped,
                // but it still becomes previous.
                if (interval.TotalSeconds >= 0) {
                    // The maximum interval is exclusive: a gap exactly equal to it ends the
                    // period.
                    if (interval < maximumInterval) {
                        // A gap shorter than the minimum neither extends the period nor ends it;
                        // the marker is passed over, but it is still recorded as previous.
                        if (interval >= this.minimumInterval) {
                            // The period end is taken from the marker, which assumes markers
                            // arrive in time order.
                            this.current = new Period(this.current.From, marker.To);
                            this.numberOfMarkers++;
                        }
                    } else {
                        FinishPeriod();
                        this.current = new Period(marker);
                        this.numberOfMarkers = 1;
                    }
                }
            }
            // previous is updated for every marker, including skipped ones, so OnsetToOnset always
            // compares neighbouring markers.
            this.previous = marker;
        }
        #endregion
        #region Nested Types
        public enum PeriodLocationMethod {
            OffsetToOnset = 0,  // Default value
            OnsetToOnset,
            YoungAASM = OnsetToOnset,
        }
        #endregion
    }
}
