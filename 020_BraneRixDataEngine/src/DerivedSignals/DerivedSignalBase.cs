/*
 * Provides the shared base for signals computed from other signals. It keeps a list of source
 * signals, a collection of its own sessions, and a channel template copied from the first source.
 * Add runs the OnSourceAdded hook, stores the source, refreshes the template, and then subscribes
 * to four source events: online status, session created, session removed and sampling rate. Those
 * events are passed to overridable hooks and raised again with this signal as sender. Clear and
 * Dispose detach the same four handlers, and Dispose also disposes cached derived sessions held by
 * the sources and by this signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using System.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using log4net;

namespace BraneRix.DataEngine.DerivedSignals
{
    public abstract class DerivedSignalBase : IDerivedSignal, ISourceSignal
    {
        /// <summary>
        /// NumberOfSamples, StartTime and StopTime read this field directly rather than the virtual
        /// Sessions property.
        /// </summary>
        private readonly Sessions _sessions;

        /// <summary>
        /// Kept in insertion order. Index 0 is treated as the primary source: it supplies the
        /// template, time offset, version, invalid-sample flag, and the label compared when
        /// sampling rates change.
        /// </summary>
        private readonly List<ISignal> _sources;
        private bool _locked;

        public event EventHandler SignalLockedChanged;
        public event SessionEventHandler SessionCreated;
        public event EventHandler OnlineStatusChanged;
        public event SessionEventHandler SessionRemoved;
        public event SamplingRateChangeHandler SamplingRateChanged;

        ///<summary>
        ///Initializes a new instance of the <see cref="DerivedSignalBase"/> class.
        ///</summary>
        protected DerivedSignalBase()
        {
            _sessions = new Sessions();
            _sources = new List<ISignal>();
        }

        public abstract bool Initialize();

        /// <summary>
        /// ID has to be unique and first in the string with following format "ID:layout id"
        /// </summary>
        /// <returns>Unique ID for signal</returns>
        public abstract string GetSignalID();

        /// <summary>
        /// Writes into the current template. UpdateChannelTemplate saves and restores the source
        /// type when it replaces _info on Add, so a value set here survives later additions.
        /// </summary>
        protected void SetSourceType(SourceType type)
        {
            _info.SourceType = type;
        }

        /// <summary>
        /// SignalLockedChanged fires only when the value actually changes, so assigning the same
        /// value twice raises nothing.
        /// </summary>
        [Browsable(false)]
        public virtual bool Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                if (_locked != value)
                {
                    _locked = value;
                    SignalLockedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Rebuilds _info from the first source's template by writing it to XML and parsing it
        /// back, rather than assigning the source's object. The label and other fields come from
        /// the source, but the source type is always carried over, and the signal type is carried
        /// over only when it was non-null. Nothing changes when there are no sources or when the
        /// first source's Info is not a ChannelTemplate.
        /// </summary>
        private void UpdateChannelTemplate()
        {
            SourceType sourceType = Info.SourceType;
            SignalType signalType = Info.Type;
            if (_sources.Any())
            {
                if (!(_sources[0].Info is ChannelTemplate template))
                {
                    return;
                }
                string xml = template.ToXML();
                _info = ChannelTemplate.FromXML(xml);
                _info.SourceType = sourceType;
                if (signalType != null)
                {
                    _info.Type = signalType;
                }
            }
        }

        #region IDerivedSignal interface

        /// <summary>
        /// Gets the number of samples in the signal.
        /// </summary>
        [Browsable(false)]
        public long NumberOfSamples => _sessions.NumberOfSamples;

        /// <summary>
        /// Gets the sessions for this signal.
        /// </summary>
        [Browsable(false)]
        ISessions ISignal.Sessions => Sessions;

        /// <summary>
        /// Overriding this does not affect NumberOfSamples, StartTime or StopTime, which read
        /// _sessions directly.
        /// </summary>
        [Browsable(false)]
        public virtual Sessions Sessions => _sessions;

        /// <summary>
        /// Gets the start time of the earliest sample.
        /// </summary>
        [Browsable(false)]
        public DateTime StartTime => _sessions.StartTime;

        /// <summary>
        /// Gets the stop time after the last sample.
        /// </summary>
        [Browsable(false)]
        public DateTime StopTime => _sessions.StopTime;

        /// <summary>
        /// Follows the first source's offset, or zero when there are no sources. The setter
        /// discards any assignment.
        /// </summary>
        [Browsable(false)]
        public TimeSpan TimeOffset
        {
            get
            {
                lock (this)
                {
                    return _sources.Count > 0 ? _sources[0].TimeOffset : TimeSpan.Zero;
                }
            }
            set
            { }
        }

        #endregion

        #region Sources

        /// <summary>
        /// Add a source signal to this signal.
        /// </summary>
        /// <param name="signal">Signal</param>
        public void Add(ISignal signal)
        {
            // The null check, the hook and the list update run under the instance lock, while the
            // four event subscriptions happen after the lock is released.
            lock (this)
            {
                if (signal == null)
                {
                    return;
                }
                // The hook may substitute a different signal; the returned one is what gets stored
                // and subscribed to.
                signal = OnSourceAdded(signal);

                _sources.Add(signal);

                // Runs after every addition, so the template is copied from sources[0] each time.
                // Since the first source never changes, only the first call switches the
                // template's origin.
                UpdateChannelTemplate();
            }

            signal.OnlineStatusChanged += DerivedSignalBase_OnlineStatusChanged;
            signal.SessionCreated += DerivedSignalBase_SessionCreated;
            signal.SessionRemoved += signal_SessionRemoved;
            signal.SamplingRateChanged += OnSamplingRateChanged;
        }

        /// <summary>
        /// Empty hook. OnSamplingRateChanged calls it only when the changing signal's label equals
        /// the first source's label.
        /// </summary>
        protected virtual void UpdateSamplingRate(double oldSamplingRate, double newSamplingRate)
        {
            
        }

        /// <summary>
        /// The subclass hook runs only for a change whose label matches Sources[0], so any other
        /// source with the same label also matches. The public event is raised for every source's
        /// change, carrying this signal and the old and new rates.
        /// </summary>
        private void OnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            if (e.Signal.Info.Label == Sources[0].Info.Label)
            {
                UpdateSamplingRate(e.OldSamplingRate, e.NewSamplingRate);
            }
            SamplingRateChanged?.Invoke(this, new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }


        /// <summary>
        /// Gets the source signals for this derived signal.
        /// </summary>
        [Browsable(false)]
        public ISignal[] Sources => _sources.ToArray();

        /// <summary>
        /// Clear all the source signals.
        /// </summary>
        public void Clear()
        {
            // Handlers on the removed sources are detached before the list is cleared.
            lock (this)
            {
                foreach (var signal in _sources)
                {
                    signal.SessionRemoved -= signal_SessionRemoved;
                    signal.OnlineStatusChanged -= DerivedSignalBase_OnlineStatusChanged;
                    signal.SessionCreated -= DerivedSignalBase_SessionCreated;
                    signal.SamplingRateChanged -= OnSamplingRateChanged;
                }
                _sources.Clear();
            }
        }

        /// <summary>
        /// Returns the template's label; the session-removed debug log formats this signal through
        /// it.
        /// </summary>
        public override string ToString()
        {
            return _info.Label;
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this signal has invalid samples, often experienced in live acquisition.
        /// </summary>
        [Browsable(false)]
        public bool HasInvalidSamples
        {
            get
            {
                lock (this)
                {
                    // False with no sources; otherwise only the first source's flag is reported.
                    return _sources.Count > 0 && _sources[0].HasInvalidSamples;
                }
            }
        }

        /// <summary>
        /// Gets the template for this signal.
        /// </summary>
        public ChannelTemplate Info => _info;

        /// <summary>
        /// Explicit interface view of the same template returned by Info.
        /// </summary>
        IChannelTemplate ISignal.Info => _info;

        public Version Version
        {
            get
            {
                lock (this)
                {
                    // Falls back to version 1.0.0 while no source has been added.
                    return _sources.Count > 0 ? _sources[0].Version : new Version(1, 0, 0);
                }
            }
        }

        public virtual bool IsOnline
        {
            get
            {
                lock (this)
                {
                    // True when at least one source is online, and false with no sources. The
                    // setter discards assignments.
                    return _sources.Any(signal => signal.IsOnline);
                }
            }
            set { }
        }

        /// <summary>
        /// Starts as an empty template and is replaced by a copy of the first source's template on
        /// each Add.
        /// </summary>
        ChannelTemplate _info = new ChannelTemplate();

        /// <summary>
        /// Called for each SessionCreated raised by a source, with that source, or this signal when
        /// the sender is null.
        /// </summary>
        protected virtual void OnSourceSignalSessionCreated(ISignal signal)
        {
        }

        protected virtual void OnSourceSignalOnlineStatusChanged()
        {
        }

        /// <summary>
        /// Default keeps the source unchanged.
        /// </summary>
        protected virtual ISignal OnSourceAdded(ISignal source)
        {
            return source;
        }

        /// <summary>
        /// OnDispose runs first, still under the lock, before any handler is detached. Cached
        /// derived sessions are disposed on every source and then on this signal; other session
        /// types are left alone, and the source list is not emptied.
        /// </summary>
        public virtual void Dispose()
        {
            lock (this)
            {
                OnDispose();
                foreach (var signal in _sources)
                {
                    signal.SessionRemoved -= signal_SessionRemoved;
                    signal.OnlineStatusChanged -= DerivedSignalBase_OnlineStatusChanged;
                    signal.SessionCreated -= DerivedSignalBase_SessionCreated;
                    signal.SamplingRateChanged -= OnSamplingRateChanged;
                    foreach (var session in signal.Sessions.Items)
                    {
                        if (session is CachedDerivedSession cachedDerivedSession)
                        {
                            cachedDerivedSession.Dispose();
                        }
                    }
                }

                foreach (var session in Sessions.Items)
                {
                    if (session is CachedDerivedSession cachedDerivedSession)
                    {
                        cachedDerivedSession.Dispose();
                    }
                }
            }
        }

        protected virtual void OnDispose()
        {
        }

        /// <summary>
        /// Runs the subclass hook before raising the event again, so a subclass can rebuild its
        /// state before listeners are notified.
        /// </summary>
        void DerivedSignalBase_OnlineStatusChanged(object sender, EventArgs e)
        {
            OnSourceSignalOnlineStatusChanged();
            OnlineStatusChanged?.Invoke(this, e);
        }
        /// <summary>
        /// A null sender is replaced with this signal; otherwise the hook receives the sender cast
        /// as ISignal.
        /// </summary>
        void DerivedSignalBase_SessionCreated(object sender, SessionEventArgs e)
        {
            ISignal sourceSignal = sender as ISignal;
            if (sender == null)
            {
                sourceSignal = this;
            }
            OnSourceSignalSessionCreated(sourceSignal);
        }

        /// <summary>
        /// Collects own derived sessions whose HasSourceSession reports the removed session's Guid,
        /// and returns quietly when none do. Each match is removed from Sessions, disposed if it is
        /// a CachedDerivedSession, and announced through SessionRemoved with this signal as sender.
        /// </summary>
        void signal_SessionRemoved(object sender, SessionEventArgs e)
        {
            IDerivedSession[] myAffectedSessions = Sessions.Items.OfType<IDerivedSession>()
                .Where(s => s.HasSourceSession(e.Session.Guid)).ToArray();

            if (!myAffectedSessions.Any())
            {
                return;
            }

            _logger.DebugFormat("Removing session from signal {0} : {1}", this, e.Session);

            foreach (var target in myAffectedSessions)
            {
                Sessions.Remove(target);

                (target as CachedDerivedSession)?.Dispose();

                SessionRemoved?.Invoke(this, new SessionEventArgs(target));
            }
        }

        /// <summary>
        /// Lets subclasses announce a session after adding it to Sessions, with this signal as
        /// sender.
        /// </summary>
        protected void RaiseSessionCreatedEvent(ISession newSession)
        {
            SessionCreated?.Invoke(this, new SessionEventArgs(newSession));
        }

        protected void RaiseOnlineStateChanged()
        {
            OnlineStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DerivedSignalBase));
    }
}
