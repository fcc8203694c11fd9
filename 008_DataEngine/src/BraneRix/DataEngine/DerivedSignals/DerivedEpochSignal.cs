/*
 * Base for signals that turn a single source into one value per epoch. Initialize asks the
 * subclass's InitializeSession to wrap each source session, applies the signal's synchronisation
 * settings to each resulting DerivedEpochSession, and keeps those sessions. OnSessionCreated does
 * the same for source sessions that arrive later. The epoch, synchronisation and scoring-epoch
 * setters push their new values into every existing session. The epoch length travels through the
 * property bag, and the epoch length and scoring flag are also persisted through XML.
 */
using System;
using BraneRix.ComponentModel;
using System.Xml;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Summary description for DerivedEpochSignal.
    /// </summary>
    public abstract class DerivedEpochSignal : DerivedSignal, IEpochSignal
    {
        protected SignalType _signalType;
        /// <summary>
        /// Both the epoch and the scoring epoch start at the default epoch duration from settings.
        /// </summary>
        protected TimeSpan _epochSize = TimeSpan.FromSeconds(BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration);
        protected TimeSpan _scoringEpochDuration = TimeSpan.FromSeconds(BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration);
        protected string _name = string.Empty;
        protected string _label = string.Empty;
        bool _synch = true;
        bool _synchronizeScoring;

        protected DerivedEpochSignal() : base() {}

		#region ISignal Override

		public override bool Initialize()
        {
            ISession session;
            
            // For a live source every session is wrapped. Otherwise only sessions longer than two
            // epochs are wrapped.
            bool online = Sources[0].IsOnline;

            foreach (ISession inputSession in Sources[0].Sessions.Items)
            {
                if (online || IsValidDuration(inputSession))
                {
                    session = InitializeSession(inputSession);
                    // Only DerivedEpochSession results are added; other session types are dropped
                    // here.
                    if (session is DerivedEpochSession)
                    {
                        ((DerivedEpochSession)session).SyncnronizeEpoch = _synch;
                        ((DerivedEpochSession)session).ScoringEpochDuration = _scoringEpochDuration;
                        ((DerivedEpochSession)session).SyncronizeToScoringEpoch = _synchronizeScoring;

                        Sessions.Add(session);
                    }
                }
            }
            return true;
        }

        public override double SamplingRate
        {
            // One value per epoch, so 30-second epochs give about 0.0333 Hz.
            get { return 1 / _epochSize.TotalSeconds; }
        }

        protected override void OnSessionCreated(ISignal signal)
        {
            // Only the newest source session is wrapped, and only while this signal has fewer
            // sessions than the source. Unlike Initialize, the result is added whatever its type
            // and without a duration check.
            if (Sessions.Count < Sources[0].Sessions.Count)
            {
                ISession session = InitializeSession(Sources[0].Sessions[Sources[0].Sessions.Count - 1]);
                if (session is DerivedEpochSession)
                {
                    ((DerivedEpochSession)session).SyncnronizeEpoch = _synch;
                    ((DerivedEpochSession)session).ScoringEpochDuration = _scoringEpochDuration;
                    ((DerivedEpochSession)session).SyncronizeToScoringEpoch = _synchronizeScoring;
                }
                Sessions.Add(session);
            }
        }

        protected abstract ISession InitializeSession(ISession session);
        #endregion
        #region Properties
        protected override void PopulateProperties(PropertyBag properties)
        {
            // Stored as a TimeSpan. ApplyProperties also accepts a number of seconds stored as a
            // double.
            properties["EpochSize"] = _epochSize;
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            // Applied when the value is stored as a double number of seconds or as a time span.
            if (properties.ValueExists("EpochSize", typeof(double)))
                _epochSize = TimeSpan.FromSeconds((double)properties["EpochSize"]);
            else if (properties.ValueExists("EpochSize", typeof(TimeSpan)))
                _epochSize = (TimeSpan)properties["EpochSize"];
        }

        #endregion
        public bool Synchronize
        {
            get { return _synch; }
            set
            {
                _synch = value;
                // Applied to each existing DerivedEpochSession, which recomputes its aligned start
                // immediately.
                foreach (ISession session in Sessions.Items)
                    if (session is DerivedEpochSession)
                        ((DerivedEpochSession)session).SyncnronizeEpoch = _synch;
            }
        }

        public TimeSpan EpochDuration
        {
            get { return _epochSize; }
            set
            {
                // A zero duration is refused with an ArgumentException. Otherwise the new length
                // also goes to every existing session.
                if (value == TimeSpan.Zero)
                    throw new ArgumentException(ResourceStrings.LocalizedString04());
                
                _epochSize = value;
                TimeSpan timespan = value;
            
                foreach (ISession session in Sessions.Items)
                    if (session is DerivedEpochSession)
                        ((DerivedEpochSession)session).EpochDuration = timespan;
            }
        }

        #region Properties
        protected void ValidateInputSource()
        {
            // Exactly one source is required; any other count throws an ArgumentException.
            if (Sources.Length != 1)
                throw new ArgumentException(ResourceStrings.LocalizedString07());
        }

        protected void CreateSignalType(string mainType)
        {
            // Parsed from the given main type plus the source's main and sub types.
            _signalType = SignalType.Parse(mainType, Sources[0].Type.MainType, Sources[0].Type.SubType); 
        }

        protected void CreateLabel(string label)
        {
            // A source label "C3", a label "Power" and 30-second epochs give "C3 Power 30 [sec]".
            _label = string.Format("{0} {1} {2} [sec]", Sources[0].Label, label, _epochSize.TotalSeconds);
        }

        public override string Name
        {
            get { return _name; }
        }

        public override string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        protected bool IsValidDuration(ISession session)
        {
            // The session must be strictly longer than two epochs. With 30-second epochs, a
            // 60-second session fails and a 61-second one passes.
            return (session.StopTime - session.StartTime).TotalSeconds > 2 * _epochSize.TotalSeconds;
        }
        #endregion

        #region Persistance Override

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            // Only the epoch length in seconds and the scoring flag are written. The scoring epoch
            // length and Synchronize are not.
            writer.WriteElementString("EpochDuration", Utilities.DoubleValueToString(_epochSize.TotalSeconds));
            writer.WriteElementString("SynchronizeToScoring", _synchronizeScoring ? "True" : "False");
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            if (node != null)
            {
                if (node["EpochDuration"] != null)
                    _epochSize = TimeSpan.FromSeconds(Utilities.DoubleStringToValue(node["EpochDuration"].InnerText));
                // Any text other than exactly "True" reads as false.
                if (node["SynchronizeToScoring"] != null)
                    _synchronizeScoring = (node["SynchronizeToScoring"].InnerText == "True");
            }
        }
        #endregion

        public TimeSpan ScoringEpochDuration
        {
            get { return _scoringEpochDuration; }
            set
            {
                // Pushed into each existing DerivedEpochSession, which realigns its start.
                _scoringEpochDuration = value;
                foreach (ISession session in Sessions.Items)
                {
                    if (session is DerivedEpochSession)
                    {
                        ((DerivedEpochSession)session).ScoringEpochDuration = _scoringEpochDuration;
                    }
                }
            }
        }

        public bool SynchronizeToScoring
        {
            get { return _synchronizeScoring; }
            set
            {
                _synchronizeScoring = value;
                foreach (ISession session in Sessions.Items)
                {
                    if (session is DerivedEpochSession)
                    {
                        ((DerivedEpochSession)session).SyncronizeToScoringEpoch = _synchronizeScoring;
                    }
                }
            }
        }
    }
}
