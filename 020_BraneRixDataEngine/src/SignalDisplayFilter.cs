/*
 * Wraps a source ISignal so that its sessions are exposed as display-filtered
 * SignalDisplayFilterSession objects, built from the configured low and high cutoffs, an optional
 * powerline notch and inversion. Initialize stores the settings, derives the Nyquist bandwidth
 * from the source sampling rate and builds a filtered session for each existing source session. It
 * then subscribes to the source, so that later sessions are filtered as they appear and derived
 * sessions are dropped when their source session is removed. Most ISignal members forward to the
 * source, while sample counts and times come from the filtered session collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine
{
    public class SignalDisplayFilter : ISignal, IDisposable, IPersistsXML
    {
        #region Fields

        private ISignal _signal;
        private Sessions _sessions;
        private double _lff;
        private double _hff;
        private double _bandwidth;
        private bool _inverted;
        private bool _powerlineFilter;
        private bool _enableCache;
        private bool _isOnline;

        /// <summary>
        /// Candidate cutoffs in Hz; GetStandardLFF and GetStandardHFF keep only those that suit a
        /// given sampling rate.
        /// </summary>
        private static readonly double[] DefaultLFFFrequencies = { 0.01, 0.05, 0.1, 0.3, 0.5, 1, 3, 5, 10 };
        private static readonly double[] DefaultHFFFrequencies = { 1, 2, 5, 10, 15, 35, 70 };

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

        /// <summary>The short form: no powerline filter, not inverted, offline, no cache.</summary>
        public SignalDisplayFilter(ISignal source, double lff, double hff) : this(source, lff, hff, false, false, false, false)
        {
        }

        public SignalDisplayFilter(ISignal source, double lff, double hff, bool powerlineFilter, bool inverted, bool isOnline, bool enableCache)
        {
            Initialize(source, lff, hff, powerlineFilter, inverted, isOnline, enableCache);
        }

        /// <summary>
        /// The cutoffs, flags and _bandwidth must be set before CreateSessions runs, because each
        /// session's filters are designed from them. A null source throws an ArgumentException.
        /// </summary>
        private void Initialize(ISignal source, double lff, double hff, bool powerlineFilter, bool inverted, bool isOnline, bool enableCache)
        {
            if (source == null)
                throw new ArgumentException("source");

            _enableCache = enableCache;

            _signal = source;
            _sessions = new Sessions();
            _lff = lff;
            _hff = hff;
            _inverted = inverted;
            _powerlineFilter = powerlineFilter;
            // The Nyquist frequency, e.g. 128 Hz for a 256 Hz source. It is computed once here,
            // because OnSamplingRateChanged only forwards the event.
            _bandwidth = _signal.Info.SamplingRate / 2;
            _isOnline = isOnline;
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

        /// <summary>
        /// Removes every filtered session whose source chain contains the removed session,
        /// disposing cached ones and raising SessionRemoved for each. The matches are copied to an
        /// array first, so _sessions is not modified while it is being enumerated.
        /// </summary>
        private void OnSignalSessionRemoved(object sender, SessionEventArgs e)
        {
            var derivedToRemove = _sessions.Items.OfType<IDerivedSession>()
                .Where(s => s.HasSourceSession(e.Session.Guid))
                .ToArray();

            foreach (var derivedSession in derivedToRemove)
            {
                _sessions.Remove(derivedSession);
                if(derivedSession is DataEngine.DerivedSignals.CachedDerivedSession cachedSession)
                    cachedSession.Dispose();
                SessionRemoved?.Invoke(this, new SessionEventArgs(derivedSession));
            }
        }

        public IChannelTemplate Info => _signal.Info;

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

        /// <summary>
        /// Designs the filters for one source session and wraps it. Each cutoff is normalised by
        /// the Nyquist bandwidth and used only inside its accepted range, and NaN disables it.
        /// ratio starts at 0.5 and drops to the smallest normalised cutoff applied; the session
        /// turns it into its warm-up length. Example at 256 Hz with lff 0.1: norm_lf = 0.1 / 128 ≈
        /// 0.00078, which lies within [0.0001, 0.9), so a 4th-order Butterworth LF filter is
        /// created and ratio becomes 0.00078.
        /// </summary>
        private ISession CreateSession(ISession session)
        {
            try
            {
                IFilter hfffilter = null;
                IFilter lfffilter = null;
                IFilter powerlineFilter = null;
                double ratio = 0.5;

                double norm_lf = _lff / _bandwidth;
                double norm_hf = _hff / _bandwidth;
                // Ratio of the Nyquist bandwidth to the configured powerline frequency. The notch
                // is added only when this ratio exceeds 1.1, so a 50 Hz setting needs a sampling
                // rate above 110 Hz.
                double norm_pl = _bandwidth / Constants.Settings.PowerlineFilter;

                if (!double.IsNaN(_lff) && norm_lf >= 0.0001 && norm_lf < 0.9)
                {
                    lfffilter = ButterworthFilterDesigner.CreateLFFilter(4, _lff, Info.SamplingRate);
                    ratio = Math.Min(ratio, norm_lf);
                }
                if (!double.IsNaN(_hff) && norm_hf >= 0.0025 && norm_hf < 0.95)
                {
                    // Online sessions get a 4th-order Butterworth HF filter inside the display
                    // session. Offline, the source session itself is wrapped in a Hamming FIR
                    // low-pass whose size is the sampling rate clamped to 10..100 (256 Hz gives
                    // 100, 50 Hz gives 50). In that case hfffilter stays null and ratio is not
                    // lowered by the HF cutoff.
                    if (_isOnline)
                    {
                        hfffilter = ButterworthFilterDesigner.CreateHFFilter(4, _hff, Info.SamplingRate);
                        ratio = Math.Min(ratio, norm_hf);
                    }
                    else
                    {
                        session = new WritableSignalFilterSession(session, FIRWindowFilterDesigner.LowPass(session.SamplingRate, _hff, WindowType.Hamming, 
                            Math.Min(100, Math.Max(10, (int)session.SamplingRate))));
                    }
                }

                if (_powerlineFilter && norm_pl > 1.1)
                {
                    powerlineFilter = NotchFilterDesigner.CreateNotchFilter(session.SamplingRate, Constants.Settings.PowerlineFilter, 0.9);
                }

                ChannelTemplate template = ChannelTemplate.FromSignal(this);
                template.Scale = 1;

                // the (2*maximum) factor is related to the signal digital maximum value, that is doubled because of the bandpass filter (means
                // the remeainig is equal to a high pass filter). Also needed because of the new channel scaling.
                double scale = Info.PhysicalMaximum / (2 * template.PhysicalMaximum);

                // scale is passed as the session's minimumValue, so filtered samples whose
                // magnitude is below it are shown as zero.
                SignalDisplayFilterSession filterSession = new SignalDisplayFilterSession(session, hfffilter, lfffilter, powerlineFilter, _inverted, ratio, _enableCache, scale);

                // This is also raised for sessions built during construction, before any handler
                // can have been attached.
                _sessions.Add(filterSession);
                SessionCreated?.Invoke(this, new SessionEventArgs(filterSession));
                return filterSession;
            }
            catch
            {
            }

            // If designing a filter or building the session throws, no session is added and null
            // is returned.
            return null;
        }

        /// <summary>
        /// The ratio is half the distance from the cutoff to 0 or to Nyquist, whichever is nearer,
        /// divided by the sampling rate. At 256 Hz, 0.01 Hz gives 0.5 × 0.01 / 256 ≈ 0.00002 and is
        /// dropped, while 0.05 Hz gives ≈ 0.000098, just above 0.00009, and is kept.
        /// </summary>
        public static double[] GetStandardLFF(double samplingRate)
        {
            List<double> result = new List<double>();
            var nyquist = samplingRate / 2;
            foreach (var cutOff in DefaultLFFFrequencies)
            {
                double ratio = 0.5 * Math.Min(cutOff, nyquist - cutOff) / samplingRate;

                if (ratio > 0.00009 && ratio < 0.9)
                    result.Add(cutOff);
            }

            return result.ToArray();
        }

        /// <summary>
        /// The ratio is the distance to the nearer of 0 or Nyquist, divided by Nyquist. At 100 Hz
        /// (Nyquist 50), 35 Hz gives 15 / 50 = 0.3 and is kept, while 70 Hz lies above Nyquist,
        /// gives a negative ratio and is dropped.
        /// </summary>
        public static double[] GetStandardHFF(double samplingRate)
        {
            List<double> result = new List<double>();
            var nyquist = samplingRate / 2;
            foreach (var cutOff in DefaultHFFFrequencies)
            {
                double ratio = Math.Min(cutOff, nyquist - cutOff) / nyquist;

                if (ratio > 0.0025 && ratio < 0.95)
                    result.Add(cutOff);
            }

            return result.ToArray();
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

        private void _signal_SessionCreated(object sender, SessionEventArgs e)
        {
            CreateSession(e.Session);
        }

        #endregion

        #region ISignalFilter
        public ISignal SourceSignal
        {
            get { return _signal; }
        }

        /// <summary>
        /// Unwraps one level only: a display filter returns its source, any other signal is
        /// returned as is, and null stays null.
        /// </summary>
        public static ISignal GetRawSignal(ISignal signal)
        {
            if (signal == null)
                return null;

            if (signal is SignalDisplayFilter)
                return ((SignalDisplayFilter)signal).SourceSignal;
            return signal;
        }
        #endregion

        #region IPersistsXML
        /// <summary>
        /// Persists the underlying signal, not the filter settings. A source that can save itself
        /// writes its own XML; otherwise a RawSignal element holding the source's type and label is
        /// written.
        /// </summary>
        public void Save(XmlWriter writer)
        {
            // save the uderlaying ISignal
            if (_signal is IPersistsXML)
            {
                ((IPersistsXML)_signal).Save(writer); 
            }
            else
            {
                writer.WriteStartElement("RawSignal");
                writer.WriteElementString("Type", _signal.Info.Type.ToString());
                writer.WriteElementString("Label", _signal.Info.Label);
                writer.WriteEndElement();
            }
        }

        public void Load(XmlNode node)
        {
        }

        public bool IsDirty => true;
        #endregion
    }
}
