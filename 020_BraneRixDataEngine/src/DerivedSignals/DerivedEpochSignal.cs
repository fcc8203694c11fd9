namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using Lorvitor.SystemUtilities;
    using BraneRix.DataEngine.Resources;
    using System;
    using System.Xml;
    using Constants = Lorvitor.ComponentModel.Constants;

    /// <summary>
    /// Base class for derived signals transforming the input signal.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227", Justification = "Inherited.")]
    public abstract class DerivedEpochSignal : CustomDerivedSignal, IEpochSignal
    {
        /// <summary>
        /// size of epoch
        /// </summary>
        protected TimeSpan _epochSize = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
        /// <summary>
        /// boolean variable sync
        /// </summary>
        private bool _synchronizeEpoch = true;
        /// <summary>
        /// boolean variable sync to scoring
        /// </summary>
        private bool _synchronizeToScoring;
        /// <summary>
        /// default scoring epoch duration
        /// </summary>
        protected TimeSpan _scoringEpochDuration =
            TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override bool Initialize()
        {
            // Online sources accept every session, because their length is still growing. Offline
            // sessions must be longer than two epochs.
            var isSourceOnline = this.Sources[0].IsOnline;

            ((ChannelTemplate)this.Info).SamplingRate = 1.0 / this._epochSize.TotalSeconds;
            foreach (var sourceSession in this.Sources[0].Sessions.Items)
            {
                if (isSourceOnline || this.IsValidDuration(sourceSession))
                {
                    var derivedSession = this.InitializeSession(sourceSession);

                    // Only epoch sessions get the signal's sync settings and are added. Other
                    // results are dropped.
                    if (derivedSession is DerivedEpochSession epochSession)
                    {
                        epochSession.SynchronizeEpoch = this._synchronizeEpoch;
                        epochSession.ScoringEpochDuration = this._scoringEpochDuration;
                        epochSession.SynchronizeToScoringEpoch = this._synchronizeToScoring;
                        this.Sessions.Add(derivedSession);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Called when [initialize session].
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        protected abstract ISession InitializeSession(ISession session);

        /// <summary>
        /// Called when [source signal session created].
        /// </summary>
        /// <param name="signal">The signal.</param>
        protected override void OnSourceSignalSessionCreated(ISignal signal)
        {
            // Assumes sessions are created in order. Only the newest source session is wrapped,
            // and it gets the sync settings if it is an epoch session.
            if (this.Sessions.Count < this.Sources[0].Sessions.Count)
            {
                var derivedSession =
                    this.InitializeSession(this.Sources[0].Sessions[this.Sources[0].Sessions.Count - 1]);
                if (derivedSession is DerivedEpochSession epochSession)
                {
                    epochSession.SynchronizeEpoch = this._synchronizeEpoch;
                    epochSession.ScoringEpochDuration = this._scoringEpochDuration;
                    epochSession.SynchronizeToScoringEpoch = this._synchronizeToScoring;
                    this.Sessions.Add(derivedSession);
                }
            }
        }

        /// <summary>
        /// Called when [populate properties].
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected override void PopulateProperties(PropertyBag properties)
        {
            properties[LocalSchema.EpochDuration] = this._epochSize;
        }

        /// <summary>
        /// Called when [apply properties].
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected override void ApplyProperties(PropertyBag properties)
        {
            if (properties.ValueExists(LocalSchema.EpochDuration, typeof(double)))
            {
                // A double value is read as seconds. A time span value is used as is.
                this._epochSize = TimeSpan.FromSeconds((double)properties[LocalSchema.EpochDuration]);
            }
            else if (properties.ValueExists(LocalSchema.EpochDuration, typeof(TimeSpan)))
            {
                this._epochSize = (TimeSpan)properties[LocalSchema.EpochDuration];
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DerivedEpochSignal"/> is synchronize.
        /// </summary>
        /// <value>
        ///   <c>true</c> if synchronize; otherwise, <c>false</c>.
        /// </value>
        public bool Synchronize
        {
            get => this._synchronizeEpoch;
            set
            {
                this._synchronizeEpoch = value;
                // Pushed to existing sessions, and each one recomputes its aligned start.
                foreach (ISession session in this.Sessions.Items)
                {
                    if (session is DerivedEpochSession epochSession)
                    {
                        epochSession.SynchronizeEpoch = this._synchronizeEpoch;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the duration of the epoch.
        /// </summary>
        /// <value>
        /// The duration of the epoch.
        /// </value>
        /// <exception cref="System.ArgumentException"></exception>
        public TimeSpan EpochDuration
        {
            get => this._epochSize;
            set
            {
                // A zero value is rejected.
                if (value == TimeSpan.Zero)
                {
                    throw new System.ArgumentException(Exceptions.EpochSizeGreaterThanZero);
                }

                this._epochSize = value;
                var newDuration = value;

                foreach (ISession session in this.Sessions.Items)
                {
                    if (session is DerivedEpochSession epochSession)
                    {
                        epochSession.EpochDuration = newDuration;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the input source.
        /// </summary>
        protected void ValidateInputSource()
        {
            if (this.Sources.Length != 1)
            {
                throw new System.ArgumentException(Exceptions.NumberOfInputSignalSources);
            }
        }

        /// <summary>
        /// Creates the type of the signal.
        /// </summary>
        /// <param name="mainTypeAddOn">The main type add on.</param>
        protected void CreateSignalType(string mainTypeAddOn)
        {
            ((ChannelTemplate)this.Info).Type =
                SignalType.Parse(this.Sources[0].Info.Type.MainType + "." + mainTypeAddOn,
                this.Sources[0].Info.Type.SubType);
        }

        /// <summary>
        /// Creates the label.
        /// </summary>
        /// <param name="label">The label.</param>
        protected void CreateLabel(string label)
        {
            this.Info.Label = string.Format(
                LocalSchema.LabelPlaceholder,
                this.Sources[0].Info.Label,
                label,
                this._epochSize.TotalSeconds);
        }

        /// <summary>
        /// Determines if valid duration.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns> if valid or not</returns>
        protected bool IsValidDuration(ISession session)
        {
            // Requires more than two epochs. With 30 s epochs, a session needs over 60 s.
            return (session.StopTime - session.StartTime).TotalSeconds > 2 * this._epochSize.TotalSeconds;
        }

        /// <summary>
        /// Called when [save signal properties].
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void SaveSignalProperties(XmlWriter writer)
        {
            // Only the epoch size and the scoring sync flag are persisted. The epoch sync flag and
            // the scoring duration are not saved.
            writer.WriteElementString(LocalSchema.EpochSize, this._epochSize.TotalSeconds.DoubleValueToString());
            writer.WriteElementString(LocalSchema.SynchronizeToScoringEpoch, this._synchronizeToScoring ? "1" : "0");
        }

        /// <summary>
        /// Called when [load signal properties].
        /// </summary>
        /// <param name="node">The node.</param>
        protected override void LoadSignalProperties(XmlNode node)
        {
            if (node != null)
            {
                if (node["EpochSize"] != null)
                {
                    this._epochSize = TimeSpan.FromSeconds(node["EpochSize"].InnerText.DoubleStringToValue());
                }

                if (node["SynchronizeToScoringEpoch"] != null)
                {
                    // Any text other than "1" reads as false.
                    this._synchronizeToScoring = node["SynchronizeToScoringEpoch"].InnerText == "1"
                        ? true
                        : false;
                }
            }
        }

        /// <summary>
        /// On creating new instance of <see cref="DerivedEpochSignal"/>.
        /// </summary>
        protected DerivedEpochSignal()
        {
        }

        /// <summary>
        /// Gets or sets the scoring epoch duration.
        /// </summary>
        public TimeSpan ScoringEpochDuration
        {
            get => this._scoringEpochDuration;
            set
            {
                this._scoringEpochDuration = value;
                foreach (var sessionObj in Sessions.Items)
                {
                    if (sessionObj is DerivedEpochSession session)
                    {
                        session.ScoringEpochDuration = _scoringEpochDuration;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize to scoring].
        /// </summary>
        public bool SynchronizeToScoring
        {
            get => this._synchronizeToScoring;
            set
            {
                this._synchronizeToScoring = value;
                foreach (var sessionObj in Sessions.Items)
                {
                    if (sessionObj is DerivedEpochSession session)
                    {
                        session.SynchronizeToScoringEpoch = _synchronizeToScoring;
                    }
                }
            }
        }

        /// <summary>
        /// Local schema class.
        /// </summary>
        private static class LocalSchema
        {
            /// <summary>
            /// Epoch duration.
            /// </summary>
            internal const string EpochDuration = "EpochDuration";

            /// <summary>
            /// Label string
            /// </summary>
            internal const string LabelPlaceholder = "{0} ({1}, {2}s)";
            /// <summary>
            /// Epoch size
            /// </summary>
            internal const string EpochSize = "EpochSize";
            /// <summary>
            /// Synchronize Epoch
            /// </summary>
            internal const string SynchronizeEpoch = "SynchronizeEpoch";
            /// <summary>
            /// Synchronize scoring epoch.
            /// </summary>
            internal const string SynchronizeToScoringEpoch = "SynchronizeToScoringEpoch";
        }
    }

}
