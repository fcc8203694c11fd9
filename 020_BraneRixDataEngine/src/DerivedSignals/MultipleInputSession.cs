/*
 * Base for sessions that combine several source sessions into one read-only view. The constructor
 * stores the sources, subscribes to each one's SessionChanged, and sets the start time to the
 * latest source start. The stop time is the earliest source stop, so the session spans only the
 * time every source covers. Reads translate an index relative to that shared start into each
 * source's own index through GetSessionSamples. Every write method refuses the data, while
 * CanWrite and IsOnline report whether any source is still being written.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Base class for all sessions that takes several sessions as input and acts like one session.
    /// </summary>
    public abstract class MultipleInputSession : IWritableSession, IDerivedSession
    {
        #region Fields

        /// <summary>
        /// Latest start among the sources, or MinValue when there are none. Recomputed whenever a
        /// source reports a change.
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// A new id for each instance. Enclosing derived sessions and signals compare it in
        /// HasSourceSession.
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();
        /// <summary>
        /// Order matters: index 0 supplies the sampling rate, original start time, time offset and
        /// timestamp updates.
        /// </summary>
        protected readonly ISession[] SourceSessions;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleInputSession"/> class
        /// </summary>
        /// <param name="sourceSessions">List of source sessions</param>
        protected MultipleInputSession(ISession[] sourceSessions)
        {
            this.SourceSessions = sourceSessions;

            foreach (var session in sourceSessions)
            {
                session.SessionChanged += this.OnSourceSessionChanged;
            }

            ResetStartTime();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The start time is recomputed before the event is raised, so listeners reading StartTime
        /// see the new value. The event carries null arguments.
        /// </summary>
        private void OnSourceSessionChanged(object sender, EventArgs e)
        {
            this.ResetStartTime();

            this.SessionChanged?.Invoke(this, null);
        }
        #endregion

        #region Methods

        protected void ResetStartTime()
        {
            this._startTime = SourceSessions.Any()
                ? SourceSessions.Max(s => s.StartTime)
                : DateTime.MinValue;
        }

        /// <summary>
        /// True only when both arrays have the same length and every entry is a source of this
        /// session, directly or through nested derived sessions. Null entries are not counted, so
        /// any null entry makes the result false.
        /// </summary>
        public virtual bool ContainsSession(ISession[] newSourceSessions)
        {
         if (newSourceSessions==null || SourceSessions==null || newSourceSessions.Length!=SourceSessions.Length)
         {
           return false;  
         }
         return  newSourceSessions.Where(s => s != null).Count(newSession => HasSourceSession(newSession.Guid)) == newSourceSessions.Length;
        }
        #endregion

        #region Implementation of ISession

        /// <summary>
        /// Notifies when the session is changed, normally only for sessions under construction.
        /// </summary>
        public event EventHandler SessionChanged;

        /// <summary>
        /// Gets the number of samples in the session.
        /// </summary>
        public long NumberOfSamples => (long)((this.StopTime - this.StartTime).TotalSeconds * this.SamplingRate);
        /// <summary>
        /// Converts index, which counts from this session's start, into the source's own index.
        /// Example: for a source that starts 2 s earlier at 100 Hz and counts its indices that way,
        /// index 0 maps to its index 200.
        /// </summary>
        protected double[] GetSessionSamples(int i, long index, long length, ReadOptions options)
        {
            var sourceSession = this.SourceSessions[i];
            var sourceSessionStartIndex = sourceSession.DateToIndex(this.StartTime);
            return sourceSession.ReadSamples(sourceSessionStartIndex + index, length, options);
        }

        /// <summary>
        /// Gets the sampling rate.
        /// </summary>
        public virtual double SamplingRate => this.SourceSessions[0].SamplingRate;

        /// <summary>
        /// Gets the start time of the session.
        /// </summary>
        public DateTime StartTime => _startTime;

        /// <summary>
        /// Gets the initial start time of the session. 
        /// The start time may change when time offset is set.
        /// </summary>
        public DateTime OriginalStartTime => this.SourceSessions[0].OriginalStartTime;

        /// <summary>
        /// Gets the stop time of the session.
        /// </summary>
        public DateTime StopTime
        {
            // Earliest stop time among the sources, or MaxValue when there are none.
            get
            {
                var stopTime = DateTime.MaxValue;

                foreach (var session in this.SourceSessions)
                {
                    var sessionStopTime = session.StopTime;

                    if (stopTime > sessionStopTime)
                    {
                        stopTime = sessionStopTime;
                    }
                }

                return stopTime;
            }
        }

        /// <summary>
        /// Gets the duration of the session.
        /// </summary>
        public TimeSpan Duration
        {
            // Clamped to zero when the sources do not overlap and the stop time falls before the
            // start time.
            get
            {
                TimeSpan result = (this.StopTime - this.StartTime);
                if (result < TimeSpan.Zero)
                {
                    result = TimeSpan.Zero;
                }
                return result;
            }
        }

        /// <summary>
        /// Reports the first source's offset; the setter discards assignments.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get
            {
                return this.SourceSessions.Length > 0 
                    ? this.SourceSessions[0].TimeOffset 
                    : TimeSpan.Zero;
            }
            set
            {
            }
        }

        /// <summary>
        /// Rounds to the nearest sample and caps the result at NumberOfSamples, but does not clamp
        /// negative values for times before the start. Example: at 100 Hz, 0.256 s after the start
        /// gives 25.6, which rounds to 26.
        /// </summary>
        public long DateToIndex(DateTime time)
        {
            TimeSpan span = time - this.StartTime;
            long index = (long)Math.Round(span.TotalSeconds * this.SamplingRate);
            return index <= this.NumberOfSamples ? index : this.NumberOfSamples;
        }

        /// <summary>
        /// Inverse of DateToIndex without rounding. Example: index 50 at 100 Hz is 0.5 s after the
        /// start.
        /// </summary>
        public DateTime IndexToDate(long index)
        {
            return this.StartTime.AddSeconds(index / this.SamplingRate);
        }

        public abstract double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// This overload and the other byte-based Write overloads below accept nothing and return
        /// false.
        /// </summary>
        public bool Write(byte[] samples)
        {
            return false;
        }

        public bool Write(byte[] samples, DateTime timeStamp)
        {
            return false;
        }

        public bool Write(byte[] samples, int size)
        {
            return false;
        }

        public bool Write(byte[] samples, int offset, int size)
        {
            return false;
        }

        public void Close()
        {
        }

        /// <summary>
        /// Mirrors CanWrite.
        /// </summary>
        public virtual bool IsOnline => this.CanWrite;

        /// <summary>
        /// Preview when any source is a preview.
        /// </summary>
        public bool IsPreview => this.SourceSessions.Any(s => s.IsPreview);

        /// <summary>
        /// Matches a direct source's Guid, or asks any source that is itself a derived session to
        /// search its own sources, so any depth of nesting is covered. False when SourceSessions is
        /// null.
        /// </summary>
        public bool HasSourceSession(Guid sourceSessionGuid)
        {

            bool result = SourceSessions != null && this.SourceSessions.Any(s =>
            {
                var b = s.Guid == sourceSessionGuid ||
                        //HasSourceSession has to be recursive in derived sessions
                        (s is IDerivedSession derivedSession && derivedSession.HasSourceSession(sourceSessionGuid));
                return b;
            });
            return result;
        }

        #endregion

        #region IWritableSession

        /// <summary>
        /// A source counts when it is a writable session that can write, or a
        /// SignalDisplayFilterSession that is online.
        /// </summary>
        public bool CanWrite => this.SourceSessions.Any(ss =>
                                    (ss is IWritableSession writableSession && writableSession.CanWrite) ||
                                     ss is SignalDisplayFilterSession sessionDisplayFilter && sessionDisplayFilter.IsOnline);

        public bool Write(double[] samples)
        {
            return false;
        }

        /// <summary>
        /// No-op, because the start time is always derived from the sources.
        /// </summary>
        public void SetStartTime(DateTime startTime)
        {
        }

        public void UpdateSessionHeader()
        {
        }


        /// <summary>
        /// Delegates to the first source when it is writable. Otherwise the timestamp is returned
        /// unchanged, including when there are no sources.
        /// </summary>
        public DateTime UpdateTimeStamp(DateTime timeStamp)
        {
            if (this.SourceSessions.Length == 0)
            {
                return timeStamp;
            }
            IWritableSession session = this.SourceSessions[0] as IWritableSession;
            if (session == null)
            {
                return timeStamp;
            } 
            return session.UpdateTimeStamp(timeStamp);
        }
        #endregion

        public override string ToString()
        {
            return $"{StartTime} - {StopTime} ({Duration}), Number of samples : {NumberOfSamples}";
        }
    }
}
