using System;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Represents a reversed signal for playback.
    /// </summary>
    public class ReverseSignal : ISignal
    {
        /// <summary>
        /// Wraps a forward signal for backward playback; everything except the session order and
        /// session times is passed straight through to it.
        /// </summary>
        ISignal _signal;

        Sessions _sessions;

        EventHandler _reverseOnlineStatusChanged;

        EventHandler _reverseSignalLockedChanged;

        EventHandler _reverseSessionCreated;

        EventHandler _reverseTimeOffsetChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="signal">Signal the object represents.</param>
        public ReverseSignal(ISignal signal)
        {
            _signal = signal;

            _sessions = new Sessions();

            // Sessions are added last-first so the reversed list plays the last forward session
            // first.
            for (int i = _signal.Sessions.Count-1; i >= 0; i--)
            {
                // The reverse sessions are built once here; sessions created on the signal
                // afterwards are not added, though SessionCreated is still forwarded.
                _sessions.Add(new ReverseSession(_signal.Sessions[i], _signal));
            }

            // Handlers are attached to the wrapped signal and never removed, so the signal keeps
            // this wrapper alive for as long as it exists.
            _signal.OnlineStatusChanged += new EventHandler(Signal_OnlineStatusChanged);

            _signal.SessionCreated += new EventHandler(Signal_SessionCreated);

            _signal.SignalLockedChanged += new EventHandler(Signal_SignalLockedChanged);

            _signal.TimeOffsetChanged += new EventHandler(Signal_TimeOffsetChanged);
        }

        void Signal_TimeOffsetChanged(object Sender, EventArgs e)
        {
            if (_reverseTimeOffsetChanged != null)
            {
                _reverseTimeOffsetChanged(this, e);
            }
        }

        void Signal_SignalLockedChanged(object Sender, EventArgs e)
        {
            if (this._reverseSignalLockedChanged != null)
            {
                // Events are re-raised with this wrapper as sender so listeners see the reversed
                // signal rather than the forward one.
                this._reverseSignalLockedChanged(this, e);
            }
        }

        void Signal_SessionCreated(object Sender, EventArgs e)
        {
            if (_reverseSessionCreated != null)
            {
                _reverseSessionCreated(this, e);
            }
        }

        void Signal_OnlineStatusChanged(object Sender, EventArgs e)
        {
            if (_reverseOnlineStatusChanged != null)
            {
                _reverseOnlineStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Event raised when a signal's online status is changed.
        /// </summary>
        public event EventHandler OnlineStatusChanged
        {
            add { _reverseOnlineStatusChanged += value; }

            remove { _reverseOnlineStatusChanged -= value; }
        }

        /// <summary>
        /// Event raised when a signal's lock status is changed.
        /// </summary>
        public event EventHandler SignalLockedChanged
        {
            add { _reverseSignalLockedChanged += value; }

            remove { _reverseSignalLockedChanged -= value; }
        }

        /// <summary>
        /// Event raised when the signal's session is created.
        /// </summary>
        public event EventHandler SessionCreated
        {
            add { _reverseSessionCreated += value; }

            remove { _reverseSessionCreated -= value; }
        }

        /// <summary>
        /// Event raised when the signal time offset is changed.
        /// </summary>
        public event EventHandler TimeOffsetChanged
        {
            // Raised when the wrapped signal's offset changes, with this wrapper as sender.
            add { _reverseTimeOffsetChanged += value; }

            remove { _reverseTimeOffsetChanged -= value; }
        }

        /// <summary>
        /// Gets or sets the display label for the signal.
        /// </summary>
        public string Label
        {
            get { return _signal.Label; }

            set { _signal.Label = value; }
        }

        /// <summary>
        /// Gets the unique name of the signal.
        /// </summary>
        public string Name
        {
            get { return _signal.Name; }
        }

        /// <summary>
        /// Gets the source of the signal.
        /// </summary>
        public string Source
        {
            get { return _signal.Source; }
        }

        /// <summary>
        /// Gets the number of samples in the signal.
        /// </summary>
        public long NumberOfSamples
        {
            get { return _signal.NumberOfSamples; }
        }

        /// <summary>
        /// Gets all the sessions in a signal.
        /// </summary>
        public ISessions Sessions
        {
            get { return _sessions; }
        }

        /// <summary>
        /// Gets or sets the signal type, if it is known.
        /// </summary>
        public SignalType Type
        {
            get { return _signal.Type; }
            set { _signal.Type = value; }
        }

        /// <summary>
        /// Gets the start time of the signal.
        /// </summary>
        public DateTime StartTime
        {
            // Start and stop times are the forward signal's own; only the sessions report mirrored
            // times.
            get { return _signal.StartTime; }
        }

        /// <summary>
        /// Gets the signal stop time.
        /// </summary>
        public DateTime StopTime
        {
            get { return _signal.StopTime; }
        }

        /// <summary>
        /// Gets a value indicating how much time the signal's sessions are offset.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get { return _signal.TimeOffset; }
            // Sets the offset on the wrapped signal, so it also changes forward playback of that
            // signal.
            set { _signal.TimeOffset = value; }
        }

        /// <summary>
        /// Gets unit of measurement for the signal.
        /// </summary>
        public string Units
        {
            get { return _signal.Units; }
        }

        /// <summary>
        /// Gets the signal source type.
        /// </summary>
        public SourceType SourceType
        {
            get { return _signal.SourceType; }
        }

        /// <summary>
        /// Gets a value aliasing a signals channel.
        /// </summary>
        public Alias Alias
        {
            get { return _signal.Alias; }
            set { _signal.Alias = value; }
        }

        /// <summary>
        /// Gets the channel number for a signal.
        /// </summary>
        public int ChannelNumber
        {
            get { return _signal.ChannelNumber; }
        }

        /// <summary>
        /// Gets a value indicating whether the signal is locked.
        /// </summary>
        public bool Locked
        {
            get { return _signal.Locked; }
            set { _signal.Locked = value; }
        }

        /// <summary>
        /// Gets a value that indicates whether it is okay to interact with the session.
        /// </summary>
        public bool IsOnline
        {
            get { return _signal.IsOnline; }
            set { _signal.IsOnline = value; }
        }

        /// <summary>
        /// Gets a value that indicates whether there are invalid samples in the signal.
        /// </summary>
        public bool HasInvalidSamples
        {
            get { return _signal.HasInvalidSamples; }
        }

        /// <summary>
        /// Gets the maximum acceptable value of a signal.
        /// </summary>
        public double PhysicalMaximum
        {
            get { return _signal.PhysicalMaximum; }
        }

        /// <summary>
        /// Gets the minimum possible signal value.
        /// </summary>
        public double PhysicalMinimum
        {
            get { return _signal.PhysicalMinimum; }
        }

        /// <summary>
        /// Gets the signal sampling rate.
        /// </summary>
        public double SamplingRate
        {
            get { return _signal.SamplingRate; }
        }

        /// <summary>
        /// Custom properties of a signal.
        /// </summary>
        public PropertyBag CustomProperties
        {
            get { return _signal.CustomProperties; }
        }

        /// <summary>
        /// Version of the signal.
        /// </summary>
        public Version Version
        {
            get { return _signal.Version; }
        }

        /// <summary>
        /// Gets a value that indicates whether the signal is bipolar.
        /// </summary>
        public bool IsBiPolar
        {
            get { return _signal.IsBiPolar; }
        }

        /// <summary>
        /// Gets the data format of a signal.
        /// </summary>
        public DataFormat Format
        {
            get { return _signal.Format; }
        }
    }
}
