/*
 * Wraps a source ISignal so that each of its sessions is exposed through one fixed filter: a
 * Hamming-window FIR low-pass, high-pass, band-pass or band-stop, or a notch for the powerline
 * type. Initialize stores the settings and builds a filtered session for each existing source
 * session. It then subscribes to the source, so that new sessions get filtered counterparts and
 * derived sessions are dropped when their source session is removed. Most ISignal members forward
 * to the source, while counts and times come from the filtered sessions.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine
{
    public class SignalFilter : ISignal, IDisposable
    {
        public enum FilterType
        {
            LowPass,
            HighPass,
            BandPass,
            BandStop,
            Powerline,
        }

        #region Fields

        private ISignal _signal;
        private Sessions _sessions;
        private FilterType _filterType;
        private double _lowFreq;
        private double _highFreq;

        #endregion Fields

        #region Events

        public event EventHandler SignalLockedChanged;
        public event EventHandler OnlineStatusChanged;
        public event SessionEventHandler SessionCreated;
        public event SessionEventHandler SessionRemoved;
        /// <summary>Raised when the signal's sampling rate changes (e.g. sample-rate conversion).</summary>
        public event SamplingRateChangeHandler SamplingRateChanged;

        #endregion Events

        #region Constructor

        /// <summary>
        /// The upper frequency becomes 1.2 times freq, e.g. 50 Hz gives 60 Hz; low-pass and
        /// high-pass use only the lower frequency.
        /// </summary>
        public SignalFilter(ISignal source, FilterType cutoffType, double freq) 
            : this(source, cutoffType, freq, freq * 1.2)
        {
        }

        /// <summary>
        /// Filter size passed to the FIR designer. The initial 100 is overwritten by Initialize,
        /// which the four-argument constructor also calls with 100.
        /// </summary>
        private int _size = 100;
        public SignalFilter(ISignal source, FilterType cutoffType, double low, double high)
        {
            Initialize(source, cutoffType, low, high, 100);
        }

        public SignalFilter(ISignal source, FilterType cutoffType, double low, double high, int size)
        {
            Initialize(source, cutoffType, low, high, size);
        }

        /// <summary>
        /// The settings are stored before CreateSessions runs, because each filter is designed from
        /// them at the session's own sampling rate.
        /// </summary>
        private void Initialize(ISignal source, FilterType cutoffType, double low, double high, int size)
        {
            _signal = source;
            _sessions = new Sessions();
            _filterType = cutoffType;
            _lowFreq = low;
            _highFreq = high;
            _size = size;
            CreateSessions();

            _signal.SessionRemoved += OnSignalSessionRemoved;
            _signal.OnlineStatusChanged += _signal_OnlineStatusChanged;
            _signal.SessionCreated += _signal_SessionCreated;
            _signal.SamplingRateChanged += OnSamplingRateChanged;
        }

        private void OnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            SamplingRateChanged?.Invoke(this, new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }

        public IChannelTemplate Info
        {
            get { return _signal.Info; }
        }

        public override string ToString()
        {
            return Info.Label;
        }

        #endregion Constructor

        #region Methods

        private void CreateSessions()
        {
            foreach (var session in _signal.Sessions.Items)
            {
                CreateSession(session);
            }
        }

        private ISession CreateSession(ISession session)
        {
            try
            {
                IFilter filter = null;
                switch (_filterType)
                {
                    case FilterType.LowPass:
                        filter = FIRWindowFilterDesigner.LowPass(session.SamplingRate, _lowFreq, WindowType.Hamming, _size);
                        break;

                    case FilterType.HighPass:
                        filter = FIRWindowFilterDesigner.HighPass(session.SamplingRate, _lowFreq, WindowType.Hamming, _size);
                        break;

                    case FilterType.BandPass:
                        filter = FIRWindowFilterDesigner.BandPass(session.SamplingRate, _lowFreq, _highFreq, WindowType.Hamming, _size);
                        break;

                    case FilterType.BandStop:
                        filter = FIRWindowFilterDesigner.BandStop(session.SamplingRate, _lowFreq, _highFreq, WindowType.Hamming, _size);
                        break;

                    case FilterType.Powerline:
                        // A distinct upper value below 1.0 is passed as the notch's third
                        // parameter; otherwise 0.96 is used. Example: low 50 with high 0.9 uses
                        // 0.9, while the single-frequency constructor yields high 60 and therefore
                        // 0.96.
                        if (_lowFreq != _highFreq && _highFreq < 1.0)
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
                    // Powerline notches go into a SignalPowerlineFilterSession, and the FIR types
                    // go into a SignalFilterSession.
                    if (_filterType == FilterType.Powerline)
                    {
                        SignalPowerlineFilterSession sFilterSession = new SignalPowerlineFilterSession(session, filter);
                        _sessions.Add(sFilterSession);
                        return sFilterSession;
                    }
                    else
                    {
                        SignalFilterSession filterSession = new SignalFilterSession(session, filter);
                        _sessions.Add(filterSession);
                        return filterSession;
                    }
                }
            }
            catch
            {
            }

            // If designing the filter throws, no session is added and null is returned.
            return null;
        }

        #endregion Methods
        #region ISignal
        public long NumberOfSamples => _sessions.NumberOfSamples;
        public ISessions Sessions => _sessions;
        public DateTime StartTime => _sessions.StartTime;
        public DateTime StopTime => _sessions.StopTime;

        public TimeSpan TimeOffset
        {
            get => _signal.TimeOffset;
            set => _signal.TimeOffset = value;
        }

        /// <summary>
        /// The lock is stored on the source; the setter raises SignalLockedChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool Locked
        {
            get => _signal.Locked;
            set
            {
                _signal.Locked = value;
                SignalLockedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool HasInvalidSamples => _signal.HasInvalidSamples;

        public bool IsOnline
        {
            get => _signal.IsOnline;
            set => _signal.IsOnline = value;
        }

        public Version Version => _signal.Version;

        /// <summary>
        /// Disposing the filter also disposes the source when the source is IDisposable.
        /// </summary>
        public void Dispose()
        {
            _signal.OnlineStatusChanged -= _signal_OnlineStatusChanged;
            _signal.SessionCreated -= _signal_SessionCreated;
            _signal.SessionRemoved -= OnSignalSessionRemoved;
            
            if(_signal is IDisposable disp)
                disp.Dispose();
        }

        private void _signal_OnlineStatusChanged(object sender, EventArgs e)
        {
            OnlineStatusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Sessions built here, unlike those built in Initialize, are announced through
        /// SessionCreated, and only when a filtered session was actually created.
        /// </summary>
        private void _signal_SessionCreated(object sender, SessionEventArgs e)
        {
            var derivedSession = CreateSession(e.Session);
            if (SessionCreated != null && derivedSession != null)
            {
                SessionCreated(this, new SessionEventArgs(derivedSession));
            }
        }

        /// <summary>
        /// Removes each filtered session whose source chain contains the removed session, disposing
        /// cached ones. The matches are copied to an array first, so _sessions is not modified
        /// while it is being enumerated.
        /// </summary>
        private void OnSignalSessionRemoved(object sender, SessionEventArgs e)
        {
            var derivedSessions = Sessions.Items.OfType<IDerivedSession>().Where(s => s.HasSourceSession(e.Session.Guid)).ToArray();

            foreach (var derivedSession in derivedSessions)
            {
                _sessions.Remove(derivedSession);
                if (derivedSession is DataEngine.DerivedSignals.CachedDerivedSession cachedSession)
                    cachedSession.Dispose();
                SessionRemoved?.Invoke(this, new SessionEventArgs(derivedSession));
            }
        }
        #endregion
    }
}
