/*
 * Exposes another signal with its sessions listed in reverse order, each wrapped in a
 * ReverseSession. Every other property reads from or writes to the wrapped signal. Source events
 * are re-raised with this object as sender, but their event arguments are passed on unchanged. The
 * reversed list is built once, in the constructor.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine
{
    public partial class ReverseSignal : ISignal
    {
        // The fields this class uses (their declarations were missing).
        private readonly ISignal _signal;
        /// <summary>
        /// Filled only in the constructor. The session event handlers do not change it.
        /// </summary>
        private readonly Sessions _sessions;

        public event EventHandler OnlineStatusChanged;
        public event EventHandler SignalLockedChanged;
        public event SessionEventHandler SessionCreated;
        public event SessionEventHandler SessionRemoved;
        public event SamplingRateChangeHandler SamplingRateChanged;

        public ReverseSignal(ISignal signal)
        {
            _signal = signal;
            _sessions = new Sessions();

            // For a source with three sessions, indices 2, 1 and 0 are added in that order, so the
            // source's last session comes first.
            for (int i = _signal.Sessions.Count - 1; i >= 0; i--)
            {
                // Each wrapper receives the source signal as well as its own session.
                _sessions.Add(new ReverseSession(_signal.Sessions[i], _signal));
            }

            _signal.OnlineStatusChanged += _signal_OnlineStatusChanged;
            _signal.SessionCreated += _signal_SessionCreated;
            _signal.SessionRemoved += _signal_SessionRemoved;
            _signal.SignalLockedChanged += _signal_SignalLockedChanged;
            _signal.SamplingRateChanged += OnSamplingRateChanged;
        }

        private void OnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            SamplingRateChanged?.Invoke(this,
                new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }

        void _signal_SignalLockedChanged(object sender, EventArgs e)
        {
            if (SignalLockedChanged != null)
            {
                SignalLockedChanged.Invoke(this, e);
            }
        }

        /// <summary>
        /// Forwards the source's event arguments, so handlers receive the source session rather
        /// than a ReverseSession.
        /// </summary>
        void _signal_SessionCreated(object sender, SessionEventArgs e)
        {
            if (SessionCreated != null)
            {
                SessionCreated.Invoke(this, e);
            }
        }

        void _signal_SessionRemoved(object sender, SessionEventArgs e)
        {
            SessionRemoved?.Invoke(this, e);
        }

        void _signal_OnlineStatusChanged(object sender, EventArgs e)
        {
            if (OnlineStatusChanged != null)
            {
                OnlineStatusChanged.Invoke(this, e);
            }
        }

        public IChannelTemplate Info
        {
            get { return _signal.Info; }
        }

        public long NumberOfSamples
        {
            // Taken from the source signal, not counted over the reversed sessions.
            get { return _signal.NumberOfSamples; }
        }

        public ISessions Sessions
        {
            get { return _sessions; }
        }
        
        public DateTime StartTime
        {
            // Start and stop times come from the source unchanged.
            get { return _signal.StartTime; }
        }

        public DateTime StopTime
        {
            get { return _signal.StopTime; }
        }

        public TimeSpan TimeOffset
        {
            get { return _signal.TimeOffset; }
            set { _signal.TimeOffset = value; }
        }

        public bool Locked
        {
            get
            {
                return _signal.Locked;
            }
            set
            {
                _signal.Locked = value;
            }
        }

        public bool IsOnline
        {
            get
            {
                return _signal.IsOnline;
            }
            set
            {
                _signal.IsOnline = value;
            }
        }

        public bool HasInvalidSamples
        {
            get { return _signal.HasInvalidSamples; }
        }

        public Version Version
        {
            get { return _signal.Version; }
        }
    }
}
