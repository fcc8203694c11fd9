using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Joins small markers that occur in chains to larger ones.
    /// </summary>
    public class MarkerPeriodLocator
    {
        /// <summary>
        /// Chains markers whose spacing lies between the minimum and maximum interval. A chain
        /// fires only if it has at least minimumNumberOfPeriods markers and meets the duration
        /// limits.
        /// </summary>
        private TimeSpan minimumDuration;
        private TimeSpan maximumDuration;
        private TimeSpan minimumInterval;
        private TimeSpan maximumInterval;
        private int minimumNumberOfPeriods;
        private PeriodLocationMethod locationMethod;

        private Period tempPeriod;
        private Period previousPeriod;
        private int tempPeriodCount;

        private EventHandler<PeriodEventArgs> periodFound;

        /// <summary>
        /// Initializes a new instance of the MarkerPeriodLocator class.
        /// </summary>
        /// <param name="minimumDuration">The minimum duration [s].</param>
        /// <param name="maximumDuration">The maximum duration [s].</param>
        /// <param name="minimumInterval">The minimum interval, negative value defines possible overlap [s].</param>
        /// <param name="maximumInterval">The maximum interval, negative value defines possible overlap [s].</param>
        /// <param name="minimumNumberOfPeriods">The minimum number of periods that is required for triggering the PeriodFound event.</param>
        /// <param name="method">The method of measuring the time interval between periods.</param>
        public MarkerPeriodLocator(double minimumDuration, double maximumDuration, double minimumInterval, double maximumInterval, int minimumNumberOfPeriods, PeriodLocationMethod method)
        {
            // Negative or NaN arguments fall back to a zero minimum or a TimeSpan.MaxValue
            // maximum. This includes the interval arguments.
            if (minimumDuration >= 0 && !Double.IsNaN(minimumDuration))
            {
                this.minimumDuration = TimeSpan.FromSeconds(minimumDuration);
            }
            else
            {
                this.minimumDuration = TimeSpan.Zero;
            }

            if (maximumDuration >= 0 && !Double.IsNaN(maximumDuration))
            {
                this.maximumDuration = TimeSpan.FromSeconds(maximumDuration);
            }
            else
            {
                this.maximumDuration = TimeSpan.MaxValue;
            }

            if (minimumInterval >= 0 && !Double.IsNaN(minimumInterval))
            {
                this.minimumInterval = TimeSpan.FromSeconds(minimumInterval);
            }
            else
            {
                this.minimumInterval = TimeSpan.Zero;
            }

            if (maximumInterval >= 0 && !Double.IsNaN(maximumInterval))
            {
                this.maximumInterval = TimeSpan.FromSeconds(maximumInterval);
            }
            else
            {
                this.maximumInterval = TimeSpan.MaxValue;
            }

            this.minimumNumberOfPeriods = minimumNumberOfPeriods;
            this.locationMethod = method;

            this.Initialize();
        }

        /// <summary>
        /// Method of measuring the time interval between periods.
        /// </summary>
        public enum PeriodLocationMethod
        {
            /// <summary>
            /// From the end of the previous period to the beginning of the next one.
            /// </summary>
            OffsetToOnset,

            /// <summary>
            /// From the beginning of the previous period to the beginning of the next one.
            /// </summary>
            OnsetToOnset,
        }

        /// <summary>
        /// Prepares instance for next run.
        /// </summary>
        public void Initialize()
        {
            this.tempPeriod = null;
            this.previousPeriod = null;
            this.tempPeriodCount = 0;
        }

        /// <summary>
        /// Ends the run with last detected period.
        /// </summary>
        public void FinalizeAll()
        {
            this.FireMarkerEvent();
        }

        private void FireMarkerEvent()
        {
            if (this.tempPeriod != null && this.periodFound != null)
            {
                // The minimum duration is inclusive, the maximum exclusive, and the marker count
                // must be reached.
                if ((this.tempPeriod.Duration >= this.minimumDuration) && (this.tempPeriod.Duration < this.maximumDuration) && (this.tempPeriodCount >= this.minimumNumberOfPeriods))
                {
                    this.periodFound(this, new PeriodEventArgs(this.tempPeriod));
                }
                // The chain is cleared so that FinalizeAll after a fire does not emit it again.
                // This happens only when a subscriber exists.
                this.tempPeriod = null;
                this.tempPeriodCount = 0;
            }
        }

        /// <summary>
        /// Event: raised when a marker has been found.
        /// </summary>
        public event EventHandler<PeriodEventArgs> PeriodFound
        {
            add
            {
                EventHandler<PeriodEventArgs> endHandler = this.periodFound;
                EventHandler<PeriodEventArgs> startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler<PeriodEventArgs> newhandler = (EventHandler<PeriodEventArgs>)Delegate.Combine(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler<PeriodEventArgs>>(ref this.periodFound, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));

            }
            remove
            {
                EventHandler<PeriodEventArgs> endHandler = this.periodFound;
                EventHandler<PeriodEventArgs> startHandler;

                do
                {
                    startHandler = endHandler;
                    EventHandler<PeriodEventArgs> newhandler = (EventHandler<PeriodEventArgs>)Delegate.Remove(startHandler, value);
                    endHandler = System.Threading.Interlocked.CompareExchange<EventHandler<PeriodEventArgs>>(ref this.periodFound, newhandler, startHandler);
                }
                while (!object.ReferenceEquals(endHandler, startHandler));
            }
        }

        /// <summary>
        /// Gets or sets the minimum duration.
        /// </summary>
        public TimeSpan MinimumDuration
        {
            get
            {
                return this.minimumDuration;
            }

            set
            {
                this.minimumDuration = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum duration.
        /// </summary>
        public TimeSpan MaximumDuration
        {
            get
            {
                return this.maximumDuration;
            }

            set
            {
                this.maximumDuration = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum interval.
        /// </summary>
        public TimeSpan MinimumInterval
        {
            get
            {
                return this.minimumInterval;
            }

            set
            {
                this.minimumInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum interval.
        /// </summary>
        public TimeSpan MaximumInterval
        {
            get
            {
                return this.maximumInterval;
            }

            set
            {
                this.maximumInterval = value;
            }
        }

        /// <summary>
        /// Processes the specified marker.
        /// </summary>
        /// <param name="marker">Marker.</param>
        public void Process(Period marker)
        {
            // The first marker opens a chain with count 1.
            if (this.tempPeriod == null)
            {
                this.tempPeriod = new Period(marker);
                this.tempPeriodCount++;
            }
            else
            {
                // Check interval (can also be negative => overlapping)
                TimeSpan interval = TimeSpan.Zero;

                switch (this.locationMethod)
                {
                    case PeriodLocationMethod.OffsetToOnset:
                        interval = marker.From - this.tempPeriod.To; // End to the beginning of the following
                        break;
                    case PeriodLocationMethod.OnsetToOnset:
                        // previousPeriod is the last marker seen, whether or not it joined the
                        // chain. It is set at the end of Process, so it is non-null whenever
                        // tempPeriod is.
                        interval = marker.From - this.previousPeriod.From; // Beginning to beginning
                        break;
                }

                // A negative interval (a marker before the reference point) neither extends nor
                // closes the chain. The marker still becomes previousPeriod.
                if (interval.TotalSeconds >= 0)
                {
                    if (interval < this.maximumInterval)
                    {
                        // An interval below the minimum leaves the chain unchanged. Example:
                        // OnsetToOnset markers starting at 0, 10 and 20 s with a 15 s maximum form
                        // one chain of 3.
                        if (interval >= this.minimumInterval)
                        {
                            this.tempPeriod = new Period(this.tempPeriod.From, marker.To);
                            this.tempPeriodCount++;
                        }
                    }
                    else
                    {
                        // The interval is at or above the maximum, so the chain closes and this
                        // marker starts a new one.
                        this.FireMarkerEvent();
                        this.tempPeriod = new Period(marker);
                        this.tempPeriodCount = 1;
                    }
                }
            }
            // This updates the OnsetToOnset reference for every marker, including ignored ones.
            this.previousPeriod = marker;
        }
    }
}
