namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using System;
    using Constants = Lorvitor.ComponentModel.Constants;

    /// <summary>
    /// Epoch derived session
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Usage",
        "CA2214:Do not call overridable methods in constructors",
        Justification = "Session is owned by the creator")]
    public abstract class DerivedEpochSession : IDerivedSession
    {
        #region Private parts
        /// <summary>
        /// source session
        /// </summary>
        protected ISession _session;
        /// <summary>
        /// epoch size
        /// </summary>
        protected TimeSpan _epochSize;
        /// <summary>
        /// start time
        /// </summary>
        protected DateTime _startTime;

        /// <summary>
        /// indicate epoch is to be synchronized or not
        /// </summary>
        private bool _synchronizeEpoch = true;
        /// <summary>
        /// samples per epoch
        /// </summary>
        private double _samplesPerEpoch;
        /// <summary>
        /// offset of samples
        /// </summary>
        private double _sampleOffset;
        /// <summary>
        /// indicates whether the source samples may hold invalid values
        /// </summary>
        private readonly bool _hasInvalidValues;
        /// <summary>
        /// default scoring epoch duration
        /// </summary>
        private TimeSpan _scoringEpochDuration =
            TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
        /// <summary>
        /// indicate epoch is to be synchronized to scoring or not
        /// </summary>
        private bool _synchronizeToScoringEpoch;
        #endregion

        /// <summary>
        /// Reads the samples.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="length">The length.</param>
        /// <param name="options">The <see cref="ReadOptions"/></param>
        /// <returns>double array</returns>
        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// Gets the guid.
        /// </summary>
        /// <value>
        /// The guid.
        /// </value>
        public Guid Guid { get; } = Guid.NewGuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="DerivedEpochSession"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="epochSize">Size of the epoch.</param>
        /// <param name="hasInvalidValues">if set to <c>true</c> [has invalid values].</param>
        /// <exception cref="ArgumentNullException"></exception>
        protected DerivedEpochSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
        {
            if (session is null)
            {
                throw new ArgumentNullException(BraneRix.DataEngine.Resources.Exceptions.SessionIsNull);
            }

            this._hasInvalidValues = hasInvalidValues;
            this._session = session;
            this._epochSize = epochSize;
            this._session.SessionChanged += this.OnSourceSessionChanged;
            // Computes the initial aligned start and epoch sample count from the source session.
            this.UpdateStartTimes();
        }

        /// <summary>
        /// Determines if epoch is synchronized or not
        /// </summary>
        public bool SynchronizeEpoch
        {
            get => this._synchronizeEpoch;
            set
            {
                this._synchronizeEpoch = value;
                this.UpdateStartTimes();
            }
        }

        /// <summary>
        /// Gets or sets the duration of the epoch.
        /// </summary>
        /// <value>
        /// The duration of the epoch.
        /// </value>
        public TimeSpan EpochDuration
        {
            get => this._epochSize;
            set
            {
                this._epochSize = value;
                this.UpdateStartTimes();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [synchronize to scoring epoch].
        /// </summary>
        public bool SynchronizeToScoringEpoch
        {
            get => this._synchronizeToScoringEpoch;
            set
            {
                this._synchronizeToScoringEpoch = value;
                this.UpdateStartTimes();
            }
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
                this.UpdateStartTimes();
            }
        }

        /// <summary>
        /// Updates the start times.
        /// </summary>
        private void UpdateStartTimes()
        {
            if (this._session is null)
            {
                return;
            }

            // Source samples per epoch. For example, 256 Hz with 30 s epochs gives 7680.
            this._samplesPerEpoch = this._session.SamplingRate * this._epochSize.TotalSeconds;
            var startTime = this._session.StartTime;
            if (this._synchronizeEpoch)
            {
                // A zero or negative epoch cannot be aligned, so the previous start time and
                // offset are kept.
                if (this._epochSize.TotalSeconds <= 0)
                {
                    return;
                }

                long remainder;
                // Alignment uses the scoring epoch grid when enabled and positive, and the epoch
                // grid otherwise.
                if (this._synchronizeToScoringEpoch && this._scoringEpochDuration.TotalSeconds > 0)
                {
                    remainder = startTime.Ticks % this._scoringEpochDuration.Ticks;
                }
                else
                {
                    remainder = startTime.Ticks % this._epochSize.Ticks;
                }

                var timeToAdd = 0L;

                // The start is rounded up to the next grid boundary. For example, with a 30 s
                // grid, a start at 12:00:07 becomes 12:00:30, giving 23 s to add.
                if (remainder > 0L)
                {
                    if (this._synchronizeToScoringEpoch && this._scoringEpochDuration.TotalSeconds > 0)
                    {
                        timeToAdd = this._scoringEpochDuration.Ticks - remainder;
                    }
                    else
                    {
                        timeToAdd = this._epochSize.Ticks - remainder;
                    }
                }


                startTime = startTime.AddTicks(timeToAdd);

                // Listeners are notified only when the aligned start actually moves.
                if (this._startTime != startTime)
                {
                    this._startTime = startTime;

                    // The skipped time expressed in source samples. 23 s at 256 Hz gives 5888.
                    this._sampleOffset = TimeSpan.FromTicks(timeToAdd).TotalSeconds * this._session.SamplingRate;
                    this.SessionChanged?.Invoke(this, null);
                }

                return;
            }

            // Without synchronization, epochs start exactly at the source start with no sample
            // offset.
            this._sampleOffset = 0.0;

            if (this._startTime != startTime)
            {
                this._startTime = startTime;
                this.SessionChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Gets the samples per epoch.
        /// </summary>
        /// <value>
        /// The samples per epoch.
        /// </value>
        public double SamplesPerEpoch => this._samplesPerEpoch;

        /// <summary>
        /// Gets the sample offset.
        /// </summary>
        /// <value>
        /// The sample offset.
        /// </value>
        public double SampleOffset => this._sampleOffset;

        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsOnline => this._session.IsOnline;

        /// <summary>
        /// Determines if session is preview.
        /// </summary>
        /// <value>
        ///   Always <c>false</c>.
        /// </value>
        public bool IsPreview => false;

        /// <summary>
        /// Determines if this session has source session.
        /// </summary>
        /// <param name="sourceSessionGuid">The source session GUID.</param>
        /// <returns> if this session has source session or not</returns>
        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            return this._session.Guid == sourceSessionGuid
                || (this._session is IDerivedSession derivedSession && derivedSession.HasSourceSession(sourceSessionGuid));
        }

        /// <summary>
        /// Occurs when [session changed].
        /// </summary>
        public event EventHandler SessionChanged;

        /// <summary>
        /// Reads the epoch samples.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="options">The options.</param>
        /// <returns> double array of the samples</returns>
        protected double[] ReadEpochSamples(long index, ReadOptions options)
        {
            return this.ReadEpochSamples(index, options, 0, 0);
        }

        /// <summary>
        /// Reads the epoch samples.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="options">The options.</param>
        /// <param name="startPadding">The start padding.</param>
        /// <param name="endPadding">The end padding.</param>
        /// <returns> double array of the samples</returns>
        protected double[] ReadEpochSamples(long index, ReadOptions options, int startPadding, int endPadding)
        {
            // The index counts epochs, not source samples. Epochs past the end return an empty
            // array.
            if (index < this.NumberOfSamples)
            {
                // Maps the epoch index to a source sample position. Epoch 2 with 7680 samples per
                // epoch and an offset of 5888 starts at 21248.
                var tempIndex = (index * this.SamplesPerEpoch) + this.SampleOffset;
                var tempLength = (tempIndex + this.SamplesPerEpoch) - tempIndex;

                // Epochs shorter than one source sample still read a single sample.
                if (tempLength < 1.0)
                {
                    tempIndex = Math.Floor(tempIndex);
                    tempLength = 1.0;
                }

                // Padding extends the read window on both sides. The start is truncated to a whole
                // sample.
                var samples = this._session.ReadSamples((long)tempIndex - startPadding, (long)tempLength + endPadding + startPadding, options);

                if (this._hasInvalidValues)
                {
                    // The 0.1 argument is passed through to ProcessNaN when the source may contain
                    // invalid values.
                    SignalConditioning.ProcessNaN(ref samples, 0.1, 0);
                }

                return samples;
            }

            return new double[0];
        }

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        /// <value>
        /// The number of samples.
        /// </value>
        public virtual long NumberOfSamples
        {
            // Number of whole epochs between the aligned start and stop, rounded. 3600 s with 30 s
            // epochs gives 120.
            get => (long)Math.Round((this.StopTime - this.StartTime).TotalSeconds / this._epochSize.TotalSeconds);
        }

        /// <summary>
        /// Gets the sampling rate.
        /// </summary>
        /// <value>
        /// The sampling rate.
        /// </value>
        public double SamplingRate => 1.0 / this._epochSize.TotalSeconds;

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public virtual DateTime StartTime => this._startTime;

        /// <summary>
        /// Gets the original start time.
        /// </summary>
        /// <value>
        /// The original start time.
        /// </value>
        public DateTime OriginalStartTime => this._session.OriginalStartTime;

        /// <summary>
        /// Gets the stop time.
        /// </summary>
        /// <value>
        /// The stop time.
        /// </value>
        public virtual DateTime StopTime
        {
            get
            {
                // The stop time is rounded down to the same grid the start was rounded up to, so
                // the duration covers whole epochs.
                long timeToRemove;
                if (this._synchronizeToScoringEpoch && this._scoringEpochDuration.TotalSeconds > 0)
                {
                    timeToRemove = this._session.StopTime.Ticks % this._scoringEpochDuration.Ticks;
                }
                else
                {
                    timeToRemove = this._session.StopTime.Ticks % this._epochSize.Ticks;
                }

                return this._session.StopTime.AddTicks(-timeToRemove);
            }
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public TimeSpan Duration
        {
            get
            {
                var duration = this.StopTime - this.StartTime;
                if (duration < TimeSpan.Zero)
                {
                    duration = TimeSpan.Zero;
                }

                return duration;
            }
        }

        /// <summary>
        /// Gets or sets the time offset.
        /// </summary>
        /// <value>
        /// The time offset.
        /// </value>
        public TimeSpan TimeOffset
        {
            get => this._session.TimeOffset;
            set { }
        }

        /// <summary>
        /// Dates to index.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns> index of the date</returns>
        public long DateToIndex(DateTime time)
        {
            // Floor maps any time inside an epoch to that epoch's index. Times before the start
            // give negative indexes.
            return (long)Math.Floor((time - this._startTime).TotalSeconds / this._epochSize.TotalSeconds);
        }

        /// <summary>
        /// Indexes to date.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns> date of the index</returns>
        public DateTime IndexToDate(long index)
        {
            return this._startTime.AddSeconds(index * this._epochSize.TotalSeconds);
        }

        /// <summary>
        /// Called when [source session changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            // Recomputes alignment when the source changes.
            this.UpdateStartTimes();
        }
    }
}
