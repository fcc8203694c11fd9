/*
 * Presents a frontal EEG source signal through a display FIR filter, as a signal in its own right.
 * The coefficients are chosen by the source signal's type and loaded from an embedded JSON
 * resource. Each source session is wrapped in a SignalFilterSession that shares one filter. Source
 * events keep the wrapper's session list in step and are re-raised with this object as sender.
 * Setup runs in a fixed order: read the taps, build the filter, then wrap the existing sessions. A
 * signal type with no taps gets no filter and therefore no sessions.
 */
using Lorvitor.ComponentModel;
using Newtonsoft.Json;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Reflection;

namespace BraneRix.DataEngine
{
    public partial class FrontalSignalDisplayFilter : ISignal, IPersistsXML
    {
        // The fields this class uses (their declarations were missing).
        private readonly string _primaryTapsResources, _secondaryTapsResources;
        /// <summary>
        /// The wrapped signal. The constructor subscribes to four of its events, and Dispose
        /// removes those handlers and then disposes the source itself, so this object owns it.
        /// </summary>
        private readonly ISignal _sourceSignal;
        /// <summary>
        /// Holds one filtered session per source session, but only while a filter exists.
        /// </summary>
        private Sessions _sessions;
        /// <summary>
        /// Holds an empty array when the signal type is not one of the four applicable types or
        /// when its resource cannot be read.
        /// </summary>
        private DoubleVector _taps;
        /// <summary>
        /// Stays null when there are no taps, and CreateSession checks for that.
        /// </summary>
        private IFilter _filter;

        #region Constructor

        /// <summary>
        /// Signals that the FID filter supports. AF3 and AF4 are considered 'primary'.
        /// AF7 and AF8 are considered 'secondary'. The filter is different for the primary and secondary signals.
        /// </summary>
        public static List<SignalType> ApplicableSignalTypes { get; }

        static FrontalSignalDisplayFilter()
        {
            // ReadTaps pairs the first two entries with the primary resource and the last two with
            // the secondary one.
            ApplicableSignalTypes = new List<SignalType>
            {
                SignalTypes.EEG_AF3_E3E4,
                SignalTypes.EEG_AF4_E3E4,
                SignalTypes.EEG_AF7_E3E4,
                SignalTypes.EEG_AF8_E3E4
            };
        }

        /// <summary>
        /// Both strings are manifest resource names, which ReadTapsFromResources looks up in the
        /// executing assembly.
        /// </summary>
        public FrontalSignalDisplayFilter(ISignal sourceSignal)
        {
            _primaryTapsResources = "BraneRix.DataEngine.Resources.PrimaryFrontalSignalDisplayFilterTaps.json";
            _secondaryTapsResources = "BraneRix.DataEngine.Resources.SecondaryFrontalSignalDisplayFilterTaps.json";
            _sourceSignal = sourceSignal;

            _sourceSignal.SessionRemoved += SignalOnSessionRemoved;
            _sourceSignal.OnlineStatusChanged += SignalOnlineStatusChanged;
            _sourceSignal.SamplingRateChanged += SignalOnSamplingRateChanged;
            _sourceSignal.SessionCreated += SignalOnSessionCreated;

            Initialize();
        }

        public DoubleVector Taps
        {
            get { return _taps; }
        }

        public IFilter Filter
        {
            get { return _filter; }
        }

        /// <summary>
        /// The order matters: _sessions must exist before CreateSessions adds to it, and the filter
        /// must exist before CreateSessions, because CreateSession skips any session that has no
        /// filter.
        /// </summary>
        private void Initialize()
        {
            _sessions = new Sessions();
            ReadTaps();
            CreateFilter();
            CreateSessions();
        }

        /// <summary>
        /// An AF7 source, for example, reads the secondary resource, while any type outside the
        /// four keeps the empty array.
        /// </summary>
        private void ReadTaps()
        {
            double[] taps = new double[0];
            if (_sourceSignal.Info.Type.Equals(SignalTypes.EEG_AF3_E3E4) || _sourceSignal.Info.Type.Equals(SignalTypes.EEG_AF4_E3E4))
            {
                taps = ReadTapsFromResources(_primaryTapsResources);
            }
            else if (_sourceSignal.Info.Type.Equals(SignalTypes.EEG_AF7_E3E4) || _sourceSignal.Info.Type.Equals(SignalTypes.EEG_AF8_E3E4))
            {
                taps = ReadTapsFromResources(_secondaryTapsResources);
            }

            _taps = taps;
        }

        /// <summary>
        /// A missing resource returns an empty array, and so does any exception, such as malformed
        /// JSON.
        /// </summary>
        private double[] ReadTapsFromResources(string resourceName)
        {
            try
            {
                using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    if (resourceStream != null)
                    {
                        using (StreamReader streamReader = new StreamReader(resourceStream))
                        {
                            // The resource must hold a JSON array of numbers. A literal null
                            // deserializes to null, ToArray then throws, and the catch returns an
                            // empty array.
                            return JsonConvert.DeserializeObject<List<double>>(streamReader.ReadToEnd()).ToArray();
                        }
                    }

                    return new double[0];
                }
            }
            catch
            {
                return new double[0];
            }

        }

        /// <summary>
        /// No FIRFilter is built from zero taps, so _filter keeps its previous value, which is null
        /// on first use.
        /// </summary>
        private void CreateFilter()
        {
            if (_taps != null && _taps.Any())
            {
                _filter = new FIRFilter(_taps);
            }
        }

        private void CreateSessions()
        {
            foreach (var session in _sourceSignal.Sessions.Items)
            {
                CreateSession(session);
            }
        }

        /// <summary>
        /// Returns null and adds nothing when there is no filter, so callers must allow for a null
        /// result.
        /// </summary>
        private ISession CreateSession(ISession session)
        {
            if (_filter != null)
            {
                var fidSession = new SignalFilterSession(session, _filter);
                _sessions.Add(fidSession);
                return fidSession;
            }

            return null;
        }

        private void SignalOnSamplingRateChanged(object sender, SamplingRateChangeEventArgs e)
        {
            SamplingRateChanged?.Invoke(this,
                new SamplingRateChangeEventArgs(this, e.OldSamplingRate, e.NewSamplingRate));
        }

        private void SignalOnlineStatusChanged(object sender, EventArgs e)
        {
            OnlineStatusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// A source session that gets no filtered wrapper is not announced to subscribers.
        /// </summary>
        private void SignalOnSessionCreated(object sender, SessionEventArgs e)
        {
            var session = CreateSession(e.Session);

            if (SessionCreated != null && session != null)
            {
                SessionCreated.Invoke(this, new SessionEventArgs(session));
            }
        }

        private void SignalOnSessionRemoved(object sender, SessionEventArgs e)
        {
            // Finds every filtered session built on the removed source session. ToArray takes a
            // snapshot, so _sessions is not modified while it is being enumerated.
            foreach (var derivedSession in Sessions.Items.OfType<IDerivedSession>()
                .Where(s => s.HasSourceSession(e.Session.Guid)).ToArray())
            {
                _sessions.Remove(derivedSession);

                // if the filtered session is cached, dispose it
                if (derivedSession is CachedDerivedSession d)
                {
                    d.Dispose();
                }

                // Raised once for each removed filtered session, after it has been taken out of
                // the list and disposed if it was cached.
                SessionRemoved?.Invoke(this,
                    new SessionEventArgs(derivedSession));
            }
        }

        #endregion

        #region ISignal Members

        /// <summary>
        /// Raised only by this object's Locked setter, not by lock changes on the source.
        /// </summary>
        public event EventHandler SignalLockedChanged;

        public event EventHandler OnlineStatusChanged;

        public event SessionEventHandler SessionCreated;

        public event SessionEventHandler SessionRemoved;

        public event SamplingRateChangeHandler SamplingRateChanged;

        public IChannelTemplate Info
        {
            get { return _sourceSignal.Info; }
        }

        public long NumberOfSamples
        {
            // Counted over the filtered sessions, so it reflects only the sessions that received a
            // filter.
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

        /// <summary>
        /// Setting the offset writes straight through to the source signal.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get { return _sourceSignal.TimeOffset; }
            set { _sourceSignal.TimeOffset = value; }
        }

        public bool Locked
        {
            get { return _sourceSignal.Locked; }
            set
            {
                _sourceSignal.Locked = value;

                SignalLockedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool HasInvalidSamples
        {
            get { return _sourceSignal.HasInvalidSamples; }
        }

        public bool IsOnline
        {
            get { return _sourceSignal.IsOnline; }
            set { _sourceSignal.IsOnline = value; }
        }

        public Version Version
        {
            get { return _sourceSignal.Version; }
        }

        /// <summary>
        /// Delegates to the source signal when it can persist itself. Otherwise it writes a
        /// RawSignal element holding the source's Type and Label.
        /// </summary>
        public void Save(XmlWriter writer)
        {
            if (_sourceSignal is IPersistsXML sourceSignalPersistsXml)
            {
                sourceSignalPersistsXml.Save(writer);
            }
            else
            {
                writer.WriteStartElement("RawSignal");
                writer.WriteElementString("Type", _sourceSignal.Info.Type.ToString());
                writer.WriteElementString("Label", _sourceSignal.Info.Label);
                writer.WriteEndElement();
            }
        }

        public void Load(XmlNode node)
        {
        }

        public bool IsDirty
        {
            get { return true; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Handlers are detached before the source is disposed.
        /// </summary>
        public void Dispose()
        {
            _sourceSignal.SamplingRateChanged -= SignalOnSamplingRateChanged;
            _sourceSignal.OnlineStatusChanged -= SignalOnlineStatusChanged;
            _sourceSignal.SessionCreated -= SignalOnSessionCreated;
            _sourceSignal.SessionRemoved -= SignalOnSessionRemoved;
            if (_sourceSignal is IDisposable disposableSignal) disposableSignal.Dispose();
        }

        #endregion
    }
}
