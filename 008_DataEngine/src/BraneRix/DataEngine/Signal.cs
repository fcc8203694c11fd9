/*
 * Base class for one channel of a recording, combining a ChannelTemplate that holds its
 * description with a Sessions collection that holds its blocks of samples. Label, units, type,
 * range and format come from the template. Start, stop, sample count, offset and sampling rate
 * come from the sessions, and the rate falls back to the template when there are none. Subclasses
 * raise the session and online events through protected helpers, while setting Locked or
 * TimeOffset raises their events directly.
 */
using System;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public abstract class Signal : ISignal
    {
        public event EventHandler OnlineStatusChanged;

        public event EventHandler SignalLockedChanged;

        public event EventHandler SessionCreated;

        public event EventHandler TimeOffsetChanged;

        private ChannelTemplate _channel;
        private Sessions _sessions;
        private Alias _alias;
        SourceType _sourceType = SourceType.UnknownSource;

        /// <summary>
        /// Volatile so that reads from other threads see the latest lock state without taking a
        /// lock.
        /// </summary>
        volatile bool _isLocked = false;

        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Leaves the template and the sessions null, so members that read either of them need the
        /// constructor that takes a ChannelTemplate.
        /// </summary>
        public Signal()
        {
        }

        /// <summary>
        /// A channel that is not bipolar gets SourceType.Difference whatever the template says; a
        /// bipolar one keeps the template's source type.
        /// </summary>
        public Signal(ChannelTemplate channel)
        {
            _channel = channel;
            _sourceType = channel.SourceType;
            if (!channel.IsBipolar)
            {
                _sourceType = SourceType.Difference;
            }

            _sessions = new Sessions();
        }

        protected ChannelTemplate ChannelInfo
        {
            get
            {
                return _channel;
            }
        }

        protected void RaiseSessionCreated()
        {
            if (SessionCreated != null)
            {
                SessionCreated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the template label, not the alias label that Label prefers.
        /// </summary>
        public override string ToString()
        {
            return _channel.Label + " (" + this.Type.ToString() + ")";
        }

        #region ISignal interface to signal information

        public SignalType Type
        {
            get
            {
                return _channel.Type;
            }
            set
            {
                _channel.Type = value;
            }
        }

        public string Units
        {
            get
            {
                return _channel.Unit;
            }
        }

        /// <summary>
        /// An alias with a non-empty label takes precedence. The setter writes only to the
        /// template, so after setting a value, Label still returns the alias label while one is
        /// present.
        /// </summary>
        public string Label
        {
            get
            {
                if (_alias == null || string.IsNullOrEmpty(_alias.Label))
                {
                    return _channel.Label;
                }
                return _alias.Label;
            }
            set
            {
                _channel.Label = value;
            }
        }
        #endregion

        #region Interface to changeable signal parameters

        public bool Locked
        {
            get
            {
                return _isLocked;
            }
            // The event fires only when the value changes, so setting the same value twice raises
            // it once.
            set
            {
                if (_isLocked != value)
                {
                    _isLocked = value;
                    if (SignalLockedChanged != null)
                    {
                        SignalLockedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        public virtual DateTime StartTime
        {
            get
            {
                return _sessions.StartTime;
            }
        }

        public virtual DateTime StopTime
        {
            get
            {
                return _sessions.StopTime;
            }
        }

        public virtual bool HasInvalidSamples
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The getter reads only the first session's offset. The setter gives every session the
        /// same value, then calls Sessions.Update and raises TimeOffsetChanged.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get
            {
                if (_sessions.Count > 0)
                {
                    return _sessions[0].TimeOffset;
                }
                return TimeSpan.Zero;
            }
            set
            {
                foreach (ISession session in _sessions.Items)
                {
                    session.TimeOffset = value;
                }

                _sessions.Update();
                if (TimeOffsetChanged != null)
                {
                    TimeOffsetChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sums NumberOfSamples over all sessions while holding the collection's lock.
        /// </summary>
        public long NumberOfSamples
        {
            get
            {
                return _sessions.SumSampleCount();
            }
        }

        /// <summary>
        /// Once any session exists, the first session's rate is used; the template's rate applies
        /// only when there are no sessions.
        /// </summary>
        public virtual double SamplingRate
        {
            get
            {
                if (_sessions.Count > 0)
                {
                    return _sessions[0].SamplingRate;
                }
                return _channel.SamplingRate;
            }
        }

        #region ISignal Members

        /// <summary>
        /// Returns the same collection as the public Sessions property, typed here for the
        /// interface.
        /// </summary>
        ISessions ISignal.Sessions
        {
            get
            {
                return _sessions;
            }
        }

        public Sessions Sessions
        {
            get
            {
                return _sessions;
            }
        }

        public virtual SourceType SourceType
        {
            get
            {
                return this._sourceType;
            }
        }

        public Alias Alias
        {
            get
            {
                return _alias;
            }
            // The alias is also stored on the template's signal type, so code that reads the type
            // sees it too.
            set
            {
                _alias = value;
                _channel.Type.Alias = value;
            }
        }

        public int ChannelNumber
        {
            get
            {
                return _channel.ChannelNumber;
            }
        }

        public virtual double PhysicalMaximum
        {
            get
            {
                return _channel.PhysicalMaximum;
            }
        }

        public virtual double PhysicalMinimum
        {
            get
            {
                return _channel.PhysicalMinimum;
            }
        }

        public string Source
        {
            get
            {
                return _channel.Source;
            }
            set
            {
                _channel.Source = value;
            }
        }

        public virtual PropertyBag CustomProperties
        {
            get
            {
                return _channel.CustomProperties;
            }
        }

        /// <summary>
        /// The base version reports false, and its setter discards the value.
        /// </summary>
        public virtual bool IsOnline
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// Disposes each session that implements IDisposable but leaves every session in the
        /// collection.
        /// </summary>
        protected void DisposeSessions()
        {
            if (this.Sessions == null)
            {
                return;
            }

            foreach (ISession session in this.Sessions.Items)
            {
                if (session is IDisposable)
                {
                    ((IDisposable)session).Dispose();
                }
            }
        }

        protected void RaiseOnlineStatusChanged()
        {
            if (OnlineStatusChanged != null)
            {
                OnlineStatusChanged(this, EventArgs.Empty);
            }
        }

        public bool IsBiPolar
        {
            get
            {
                return _channel.IsBipolar;
            }
            protected set
            {
                _channel.IsBipolar = value;
            }
        }

        /// <summary>
        /// Version of the signal
        /// </summary>
        public virtual System.Version Version
        {
            // Unless a subclass overrides this, each read creates a new Version of 1.0.0.
            get
            {
                return new System.Version(1, 0, 0);
            }
        }

        public DataFormat Format
        {
            get
            {
                return _channel.Format;
            }
        }
    }
}
