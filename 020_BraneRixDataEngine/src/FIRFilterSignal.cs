/*
 * Presents a filtered view of another signal. For every session of the source signal it designs an
 * FIR filter, or a notch filter for Powerline, at that session's sampling rate, and wraps the
 * source session in a writable filter session. Sessions are built at construction and again
 * whenever the source raises SessionCreated; on SessionRemoved the matching derived sessions are
 * dropped. Info, TimeOffset, Locked, IsOnline, HasInvalidSamples and Version pass straight through
 * to the source, while sample counts and times come from the derived sessions. Source events are
 * re-raised with this object as sender.
 */
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Derives a filtered SignalSource from another source signal
    /// </summary>
    public class FIRFilterSignal : ISignal, IDisposable
    {
        public event EventHandler OnlineStatusChanged;
        public event SessionEventHandler SessionCreated;
        public event SessionEventHandler SessionRemoved;
        public event SamplingRateChangeHandler SamplingRateChanged;

        private ISignal _signal;
        private Sessions _sessions;
        /// <summary>
        /// Passed as the length to every FIRWindowFilterDesigner call; the notch filter design does
        /// not take it.
        /// </summary>
        private const int Size = 100;       // Fixed filter delay and the time of filter "uninitialized" start behavior.
        private FilterType _filterType;
        private double _lowFreq;
        private double _highFreq;

        public enum FilterType
        {
            LowPass, HighPass, BandPass, BandStop, Powerline
        }

        /// <summary>
        /// The single-frequency form sets the upper edge to 1.2 times freq, so 50 gives 60. That
        /// upper value only matters for BandPass, BandStop and Powerline.
        /// </summary>
        public FIRFilterSignal(ISignal source, FilterType cutoffType, double freq)
        {
            Initialize(source, cutoffType, freq, freq * 1.2);
        }

        public FIRFilterSignal(ISignal source, FilterType cutoffType, double low, double high)
        {
            Initialize(source, cutoffType, low, high);
        }

        private void Initialize(ISignal source, FilterType cutoffType, double low, double high)
        {
            _signal = source;
            _sessions = new Sessions();
            _filterType = cutoffType;
            _lowFreq = low;
            _highFreq = high;

            // Existing source sessions are wrapped before the handlers are attached, so these
            // first sessions raise no SessionCreated from this object.
            CreateSessions();
            _signal.OnlineStatusChanged += _signal_OnlineStatusChanged;
            _signal.SessionCreated += _signal_SessionCreated;
            _signal.SessionRemoved += OnSignalSessionRemoved;
            _signal.SamplingRateChanged += OnSamplingRateChanged;
        }

        #region >>> Signal Event / Delegate Handlers >>>

        protected void OnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            SamplingRateChanged?.Invoke(this,
                new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }

        #endregion

        #region >>> ISignal Members >>>

        public IChannelTemplate Info
        {
            get { return _signal.Info; }
        }

        public override string ToString()
        {
            return Info.Label;
        }

        #endregion

        protected void CreateSessions()
        {
            foreach (var session in _signal.Sessions.Items)
            {
                CreateSession(session);
            }
        }

        /// <summary>
        /// Returns null and adds nothing when the filter type matches no case, or when designing or
        /// wrapping throws, since the exception is swallowed. The caller then raises no
        /// SessionCreated.
        /// </summary>
        private ISession CreateSession(ISession session)
        {
            try
            {
                IFilter filter = null;

                switch (_filterType)
                {
                    case FilterType.LowPass:
                        filter = FIRWindowFilterDesigner.LowPass(session.SamplingRate, _lowFreq, WindowType.Hanning, Size);
                        break;
                    case FilterType.HighPass:
                        filter = FIRWindowFilterDesigner.HighPass(session.SamplingRate, _lowFreq, WindowType.Hanning, Size);
                        break;
                    case FilterType.BandPass:
                        filter = FIRWindowFilterDesigner.BandPass(session.SamplingRate, _lowFreq, _highFreq, WindowType.Hanning, Size);
                        break;
                    case FilterType.BandStop:
                        filter = FIRWindowFilterDesigner.BandStop(session.SamplingRate, _lowFreq, _highFreq, WindowType.Hanning, Size);
                        break;
                    case FilterType.Powerline:
                        // The upper value is passed as the notch's third argument only when it
                        // differs from the lower one and is below 1; otherwise 0.96 is passed.
                        // With the single-frequency constructor and 50, the upper value is 60, so
                        // 0.96 is used; with (50, 0.9) it is 0.9.
                        if (_lowFreq != _highFreq && _highFreq < 1)
                        {
                            filter = NotchFilterDesigner.CreateNotchFilter(session.SamplingRate, _lowFreq, _highFreq);
                        }
                        else
                        {
                            filter = NotchFilterDesigner.CreateNotchFilter(session.SamplingRate, _lowFreq, 0.96);
                        }
                        break;
                }

                if (filter != null)
                {
                    WritableSignalFilterSession s;
                    // Powerline gets its own session type; every other filter type uses the plain
                    // writable filter session.
                    if (_filterType == FilterType.Powerline)
                    {
                        var powerlineSession = new WritableSignalPowerlineFilterSession(session, filter);
                        _sessions.Add(powerlineSession);
                        return powerlineSession;
                    }
                    else
                    {
                        s = new WritableSignalFilterSession(session, filter);
                        _sessions.Add(s);
                        return s;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        public event EventHandler SignalLockedChanged;

        /// <summary>
        /// Count and times come from the derived sessions and not the source signal, so they
        /// reflect only sessions that were wrapped successfully.
        /// </summary>
        public long NumberOfSamples
        {
            get { return _sessions.NumberOfSamples; }
        }

        public ISessions Sessions
        {
            get { return _sessions; }
        }

        public DateTime StartTime
        {
            get { return _sessions.StartTime; }
        }

        public DateTime StopTime
        {
            get { return _sessions.StopTime; }
        }

        public TimeSpan TimeOffset
        {
            get
            {
                return _signal.TimeOffset;
            }
            set
            {
                _signal.TimeOffset = value;
            }
        }

        public bool Locked
        {
            get
            {
                return _signal.Locked;
            }
            set
            {
                // The lock is stored on the source signal. This object raises SignalLockedChanged
                // itself after the assignment, whether or not the value changed.
                _signal.Locked = value;
                if (SignalLockedChanged != null)
                {
                    SignalLockedChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool HasInvalidSamples
        {
            get { return _signal.HasInvalidSamples; }
        }

        public bool IsOnline
        {
            get { return _signal.IsOnline; }
            set { _signal.IsOnline = value; }
        }

        /// <summary>
        /// Detaches all four handlers attached in Initialize, then disposes the source signal when
        /// it is disposable, so this object owns the source's lifetime.
        /// </summary>
        public void Dispose()
        {
            _signal.OnlineStatusChanged -= _signal_OnlineStatusChanged;
            _signal.SessionCreated -= _signal_SessionCreated;
            _signal.SessionRemoved -= OnSignalSessionRemoved;
            _signal.SamplingRateChanged -= OnSamplingRateChanged;
            (_signal as IDisposable)?.Dispose();
        }

        public Version Version
        {
            get { return _signal.Version; }
        }

        #region >>> Signal Event / Delegate Handlers >>>

        protected void _signal_OnlineStatusChanged(object sender, EventArgs e)
        {
            OnlineStatusChanged?.Invoke(this, e);
        }

        protected void _signal_SessionCreated(object sender, SessionEventArgs e)
        {
            // A null derived session, from a failed filter design or wrap, is not announced.
            var derivedSesson = CreateSession(e.Session);
            if (SessionCreated != null && derivedSesson != null)
            {
                SessionCreated(this, new SessionEventArgs(derivedSesson));
            }
        }

        protected void OnSignalSessionRemoved(object sender, SessionEventArgs e)
        {
            // The ToArray snapshot lets removal proceed without changing the collection being
            // enumerated. Only items that implement IDerivedSession and report the removed
            // session's Guid as a source are matched.
            var sessionsToRemove = Sessions.Items.OfType<IDerivedSession>().Where(s => s.HasSourceSession(e.Session.Guid)).ToArray();
            foreach (var session in sessionsToRemove)
            {
                _sessions.Remove(session);
                // Only derived sessions of the cached type are disposed. The event is raised after
                // removal for each matched session.
                var cachedDerivedSession = session as DerivedSignals.CachedDerivedSession;
                cachedDerivedSession?.Dispose();
                SessionRemoved?.Invoke(this, new SessionEventArgs(session));
            }
        }

        #endregion
    }
}
