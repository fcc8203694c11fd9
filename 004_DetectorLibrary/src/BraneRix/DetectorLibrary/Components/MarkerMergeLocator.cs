/*
 * Merges a time-ordered stream of Period markers into larger periods and raises PeriodFound for
 * each period that is finished. Process extends one pending period. A marker that overlaps it is
 * merged in, and a marker that starts within joinInterval after its end stretches it to that
 * marker's end. A larger gap emits the pending period and starts a new one from the marker. An
 * emitted period must satisfy minimumDuration ≤ Duration < maximumDuration. FinalizeAll emits the
 * last pending period, so a caller should invoke it after the final marker.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Merges markers that are close to each other.
    /// </summary>
    /// <remarks>
    /// If Join Interval is set to positive value, the beginning and ending of close markers will be merged smoothenly.
    /// Minium Duration can be used to filter sub-periods.
    /// </remarks>
    public class MarkerMergeLocator
    {
        private TimeSpan minimumDuration;
        private TimeSpan maximumDuration;
        private TimeSpan joinInterval;
        private Period tempPeriod;
        private EventHandler<PeriodEventArgs> periodFound;

        /// <summary>
        /// Initializes a new instance of the MarkerMergeLocator class.
        /// </summary>
        /// <param name="minimumDuration">Minimum duration.</param>
        /// <param name="maximumDuration">Maximum duration.</param>
        /// <param name="joinInterval">Join interval.</param>
        public MarkerMergeLocator(double minimumDuration, double maximumDuration, double joinInterval)
        {
            // Negative or NaN arguments fall back to defaults; for example, (-1, NaN, 2.0) gives a
            // minimum of zero, a maximum of TimeSpan.MaxValue and a join interval of 2 s.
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

            if (joinInterval >= 0 && !Double.IsNaN(joinInterval))
            {
                this.joinInterval = TimeSpan.FromSeconds(joinInterval);
            }
            else
            {
                this.joinInterval = TimeSpan.Zero;
            }

            Initialize();
        }

        /// <summary>
        /// Event: raised when a marker has been found.
        /// </summary>
        public event EventHandler<PeriodEventArgs> PeriodFound
        {
            // Lock-free subscription: builds the combined delegate and swaps it in only if the
            // field still holds the value read before; otherwise it retries with the new value.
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
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Discards any pending period without raising the event.
            this.tempPeriod = null;
        }

        /// <summary>
        /// Finalizes this instance.
        /// </summary>
        public void FinalizeAll()
        {
            // Without this call, the last pending period is never reported.
            this.FireMarkerEvent();
        }

        private void FireMarkerEvent()
        {
            if (this.tempPeriod != null && this.periodFound != null)
            {
                // The minimum is inclusive and the maximum exclusive; with 10 s and 60 s, a 10 s
                // period fires and a 60 s period does not. Nothing fires when no handler is
                // attached.
                if ((this.tempPeriod.Duration >= this.minimumDuration) && (this.tempPeriod.Duration < maximumDuration))
                {
                    this.periodFound(this, new PeriodEventArgs(this.tempPeriod));
                }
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

            // Unlike the constructor, the setters store the value as given, with no fallback for
            // negative values.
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
        /// Gets or sets the join interval.
        /// </summary>
        public TimeSpan JoinInterval
        {
            get
            {
                return this.joinInterval;
            }

            set
            {
                this.joinInterval = value;
            }
        }

        /// <summary>
        /// Processes the specified samples.
        /// </summary>
        /// <param name="marker">Marker.</param>
        public void Process(Period marker)
        {
            // The first marker becomes the pending period as a new Period built from it.
            if (this.tempPeriod == null)
            {
                this.tempPeriod = new Period(marker);
            }
            else
            {
                if (tempPeriod.Overlaps(marker))
                {
                    this.tempPeriod = Period.Merge(this.tempPeriod, marker);
                }
                else
                {
                    // The gap from the pending period's end to the marker's start.
                    TimeSpan join = marker.From - this.tempPeriod.To;
                    // A marker that starts before the pending end without overlapping it gives a
                    // negative gap and leaves the state unchanged.
                    if (join.TotalSeconds >= 0)
                    {
                        if (join <= this.joinInterval)
                        {
                            // Pending 0–5 s, marker 6–8 s and a join interval of 2 s give a 1 s
                            // gap, so the pending period becomes 0–8 s.
                            this.tempPeriod = new Period(this.tempPeriod.From, marker.To);
                        }
                        else
                        {
                            // Continuing that example, a marker at 12–14 s leaves a 4 s gap: 0–8 s
                            // is emitted and 12–14 s becomes the pending period.
                            this.FireMarkerEvent();
                            this.tempPeriod = new Period(marker);
                        }
                    }
                }
            }
        }
    }
}
