/*
 * Wraps one signal and exposes its sessions in reverse order, with each session wrapped in a
 * ReverseSession. Every other property is passed straight through to the wrapped signal. The
 * constructor subscribes to five of the wrapped signal's events and raises each one again from
 * this object, so listeners see the wrapper as the sender. The TimeOffset, Locked and IsOnline
 * setters write to the wrapped signal, so setting them here changes the wrapped signal itself.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public partial class ReverseSignal : ISignal
    {
        public ReverseSignal(ISignal signal)
        {
            _signal = signal;
            _sessions = new Sessions();
            // Walks the source sessions from last to first, so sessions A, B, C become
            // ReverseSession(C), ReverseSession(B), ReverseSession(A). A signal with no sessions
            // yields an empty collection.
            for (int i = _signal.Sessions.Count - 1; i >= 0; i--)
            {
                _sessions.Add(new ReverseSession(_signal.Sessions[i], _signal));
            }

            // These subscriptions keep the wrapper reachable from the wrapped signal for as long
            // as the handlers stay attached.
            _signal.OnlineStatusChanged += _signal_OnlineStatusChanged;
            _signal.SessionCreated += _signal_SessionCreated;
            _signal.SessionRemoved += _signal_SessionRemoved;
            _signal.SignalLockedChanged += _signal_SignalLockedChanged;
            _signal.SamplingRateChanged += OnSamplingRateChanged;
        }

        private void OnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            // New event args name this wrapper as the signal and keep the old and new sampling
            // rates.
            SamplingRateChanged?.Invoke(this, new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }

        private void _signal_SignalLockedChanged(object sender, EventArgs e)
        {
            SignalLockedChanged?.Invoke(this, e);
        }

        private void _signal_SessionCreated(object sender, SessionEventArgs e)
        {
            // The session args pass through unchanged, and only the sender becomes this wrapper.
            SessionCreated?.Invoke(this, e);
        }

        private void _signal_SessionRemoved(object sender, SessionEventArgs e)
        {
            SessionRemoved?.Invoke(this, e);
        }

        private void _signal_OnlineStatusChanged(object sender, EventArgs e)
        {
            OnlineStatusChanged?.Invoke(this, e);
        }

        public IChannelTemplate Info => _signal.Info;

        public long NumberOfSamples => _signal.NumberOfSamples;

        public ISessions Sessions => _sessions;

        public DateTime StartTime => _signal.StartTime;

        public DateTime StopTime => _signal.StopTime;

        public TimeSpan TimeOffset
        {
            get => _signal.TimeOffset;
            set => _signal.TimeOffset = value;
        }

        public event EventHandler OnlineStatusChanged;

        public event EventHandler SignalLockedChanged;

        public event SessionEventHandler SessionCreated;

        public event SessionEventHandler SessionRemoved;

        public bool Locked
        {
            get => _signal.Locked;
            set => _signal.Locked = value;
        }

        public bool IsOnline
        {
            get => _signal.IsOnline;
            set => _signal.IsOnline = value;
        }

        public bool HasInvalidSamples => _signal.HasInvalidSamples;

        public Version Version => _signal.Version;

        public event SamplingRateChangeHandler SamplingRateChanged;
    }
}
