/*
 * Gives a channel's signal a common base: it pairs a channel template with its own Sessions
 * collection. Start, stop, sample count, offset and sampling rate come from those sessions, with
 * the template's rate used when there are none. Removal events from the collection are re-raised
 * with the signal as sender, and subclasses raise the creation, rate-change and online events
 * through the protected helpers.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public abstract class Signal : ISignal
    {
        private readonly ChannelTemplate _channel;
        private readonly Sessions _sessions;

        /// <summary>
        /// Volatile so the flag can be read and written from several threads without a lock.
        /// </summary>
        private volatile bool _locked;

        public event EventHandler OnlineStatusChanged;
        public event EventHandler SignalLockedChanged;
        public event SessionEventHandler SessionCreated;
        public event SessionEventHandler SessionRemoved;
        public event SamplingRateChangeHandler SamplingRateChanged;

        protected Signal(ChannelTemplate channel)
        {
            _channel = channel;
            _sessions = new Sessions();
            // Subscribed at construction, so removals from this signal's own collection reach
            // SessionRemoved listeners with this signal as sender.
            _sessions.SessionRemoved += OnSessionRemoved;
        }

        private void OnSessionRemoved(object sender, SessionEventArgs e)
        {
            if (SessionRemoved != null)
            {
                SessionRemoved(this, e);
            }
        }

        public IChannelTemplate Info => _channel;

        protected void RaiseSessionCreated(ISession session)
        {
            SessionCreated?.Invoke(this, new SessionEventArgs(session));
        }

        protected void RaiseSamplingRateChanged(ISignal signal, double oldSamplingRate, double newSamplingRate)
        {
            // The sender is always this signal, while the signal argument is passed separately in
            // the event args.
            SamplingRateChanged?.Invoke(this, new SamplingRateChangeEventArgs(signal, oldSamplingRate, newSamplingRate));
        }

        public override string ToString()
        {
            return _channel.Label + " (" + Info.Type + ")";
        }

        public bool Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                // SignalLockedChanged fires only on an actual change of the flag.
                if (_locked != value)
                {
                    _locked = value;
                    if (SignalLockedChanged != null)
                    {
                        SignalLockedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public virtual DateTime StartTime
        {
            // Comes from the first session in start-time order, or DateTime.MinValue when there
            // are no sessions.
            get { return _sessions.StartTime; }
        }

        public virtual DateTime StopTime
        {
            get { return _sessions.StopTime; }
        }

		/// <summary>
		/// Gets a value indicating whether this instance contains invalid samples.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance contains invalid samples; otherwise, <c>false</c>.</value>
		public virtual bool HasInvalidSamples
        {
            get { return false; }
        }

		public TimeSpan TimeOffset
        {
            get
            {
                // Reports only the first session's offset; the setter gives every session the same
                // value.
                if (_sessions.Count > 0)
                    return _sessions[0].TimeOffset;
                return TimeSpan.Zero;
            }
            set
            {
                // The same offset is applied to every session, which shifts all of them equally
                // and keeps their start-time order. Update then rebuilds the list and clears the
                // cached periods.
                foreach (var session in _sessions.Items)
                {
                    session.TimeOffset = value;
                }
                _sessions.Update();
            }
        }

		public long NumberOfSamples
        {
            get { return _sessions.NumberOfSamples; }
        }

		public virtual double SamplingRate
        {
            get
            {
                // The first session's rate takes precedence; the channel template's rate applies
                // only while there are no sessions.
                if (_sessions.Count > 0)
                    return _sessions[0].SamplingRate;

                return _channel.SamplingRate;
            }
        }

        /// <summary>
        /// Gives the interface the same collection instance as the public Sessions property.
        /// </summary>
        ISessions ISignal.Sessions => _sessions;

        public Sessions Sessions => _sessions;
        public virtual bool IsOnline
        {
            get { return false; }
            set {  }
        }

        protected void DisposeSessions()
        {
            if (Sessions == null)
                return;

            // Only sessions that implement IDisposable are disposed, and they stay in the
            // collection afterwards.
            foreach (var session in Sessions.Items.OfType<IDisposable>())
                session.Dispose();
        }

        protected void RaiseOnlineStatusChanged()
        {
            if (OnlineStatusChanged != null)
                OnlineStatusChanged(this, EventArgs.Empty);
        }

        public virtual Version Version => new Version(1, 0, 0);
    }
}
