/*
 * Base for a derived session that reads from one input session. Subclasses supply ReadSamples, and
 * every other ISession member passes through to the input unless a subclass overrides it. Timing,
 * sample count and index conversion therefore match the input by default.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    public abstract class DerivedSession : ISession
    {
        // stores the input session
        private readonly ISession _session;

        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// The input is stored as given. A null input fails only later, when a member reads from
        /// it.
        /// </summary>
        protected DerivedSession(ISession session)
        {
            _session = session;
        }

        /// <summary>
        /// Gets the input session.
        /// </summary>
        public ISession Session
        {
            get { return _session; }
        }

        #region ISession

        public virtual bool IsOnline
        {
            get { return _session.IsOnline; }
        }

        public virtual long NumberOfSamples
        {
            get { return _session.NumberOfSamples; }
        }

        public virtual double SamplingRate
        {
            get { return _session.SamplingRate; }
        }

        public virtual DateTime StartTime
        {
            get { return _session.StartTime; }
        }

        public virtual DateTime StopTime
        {
            get { return _session.StopTime; }
        }

        public TimeSpan Duration
        {
            get
            {
                // Negative spans, where the stop falls before the start, are reported as zero.
                TimeSpan result = StopTime - StartTime;
                if (result < TimeSpan.Zero)
                    result = TimeSpan.Zero;
                return result;
            }
        }

        public TimeSpan TimeOffset
        {
            get { return _session.TimeOffset; }
            // Assignments are ignored; reads come from the input session.
            set { }
        }

        public virtual long DateToIndex(DateTime time)
        {
            return _session.DateToIndex(time);
        }

        public virtual DateTime IndexToDate(long index)
        {
            return _session.IndexToDate(index);
        }

        #endregion
    }
}
