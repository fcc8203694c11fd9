namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using System;

    /// <summary>
    /// Custom usage derived session.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Usage",
        "CA2214:Do not call overridable methods in constructors",
        Justification = "Session is owned by the creator")]
    public abstract class CustomDerivedSession : IDerivedSession
    {
        /// <summary>
        /// Gets the guid.
        /// </summary>
        /// <value>
        /// The guid.
        /// </value>
        public Guid Guid { get; } = Guid.NewGuid();
        /// <summary>
        /// The source session
        /// </summary>
        private readonly ISession _sourceSession;

        /// <summary>
        /// Reads the samples.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="length">The length.</param>
        /// <param name="options">The <see cref="ReadOptions"/>.</param>
        /// <returns> double array of the sample</returns>
        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDerivedSession"/> class.
        /// </summary>
        /// <param name="sourceSession">The source session.</param>
        protected CustomDerivedSession(ISession sourceSession)
        {
            // A source session is required because every timing property below delegates to it.
            if (sourceSession is null)
            {
                throw new ArgumentNullException(nameof(sourceSession));
            }

            this._sourceSession = sourceSession;
            // The subscription is never removed, so the source session keeps this session
            // referenced for the source's lifetime.
            this._sourceSession.SessionChanged += this.OnSourceSourceSessionChanged;
        }

        /// <summary>
        /// Gets the source session.
        /// </summary>
        /// <value>
        /// The source session.
        /// </value>
        public ISession SourceSession => this._sourceSession;

        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsOnline => this._sourceSession.IsOnline;

        /// <summary>
        /// Determines if session is preview.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a preview; otherwise, <c>false</c>.
        /// </value>
        public bool IsPreview { get; protected set; }

        /// <summary>
        /// Occurs when [session changed].
        /// </summary>
        public event EventHandler SessionChanged;

        /// <summary>
        /// Gets the number of samples.
        /// </summary>
        /// <value>
        /// The number of samples.
        /// </value>
        public virtual long NumberOfSamples => this._sourceSession.NumberOfSamples;

        /// <summary>
        /// Gets the sampling rate.
        /// </summary>
        /// <value>
        /// The sampling rate.
        /// </value>
        public virtual double SamplingRate => this._sourceSession.SamplingRate;

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public virtual DateTime StartTime => this._sourceSession.StartTime;

        /// <summary>
        /// Gets the original start time.
        /// </summary>
        /// <value>
        /// The original start time.
        /// </value>
        public DateTime OriginalStartTime => this._sourceSession.OriginalStartTime;

        /// <summary>
        /// Gets the stop time.
        /// </summary>
        /// <value>
        /// The stop time.
        /// </value>
        public virtual DateTime StopTime => this._sourceSession.StopTime;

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
                // Clamped so that a stop time earlier than the start time yields zero instead of a
                // negative duration.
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
            get => this._sourceSession.TimeOffset;
            // Setting the offset is ignored. The offset always follows the source session.
            set { }
        }

        /// <summary>
        /// Dates to index.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns> value of long</returns>
        public virtual long DateToIndex(DateTime time)
        {
            return this._sourceSession.DateToIndex(time);
        }

        /// <summary>
        /// Indexes to date.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns> <see cref="DateTime"/></returns>
        public virtual DateTime IndexToDate(long index)
        {
            return this._sourceSession.IndexToDate(index);
        }

        /// <summary>
        /// Called when [source source session changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/></param>
        private void OnSourceSourceSessionChanged(object sender, EventArgs e)
        {
            // Re-raises the source change as this session's own change, with this session as the
            // sender and null event args.
            this.SessionChanged?.Invoke(this, null);
        }

        #region IDerivedSession Members

        /// <summary>
        /// Determines if this session has source session
        /// </summary>
        /// <param name="sourceSessionGuid">The source session GUID.</param>
        /// <returns> if has source session or not</returns>
        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            // Searches the whole derivation chain, so a session derived from a derived session
            // still matches the original source GUID.
            return this.SourceSession.Guid == sourceSessionGuid
                     || (this.SourceSession is IDerivedSession derivedSession
                     && derivedSession.HasSourceSession(sourceSessionGuid));
        }
        #endregion
    }
}
