namespace BraneRix.DataEngine.DerivedSignals
{
    using Lorvitor.ComponentModel;
    using Lorvitor.SystemUtilities;


    using System;

    using System.Linq;
    using log4net;
    using System.Threading;

    /// <summary>
    /// Base class for cached derived signals.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1063:Implement IDisposable Correctly", Justification = "Pending")]
    public abstract class CachedFileDerivedSignal : DerivedSignalBase, ICachedDerivedSignal
    {
        /// <summary>
        /// Gets a value indicating whether this instance is saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is saved; otherwise, <c>false</c>.
        /// </value>
        public bool IsSaved { get; private set; } = true;

        /// <summary>
        /// The logger class.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(CachedFileDerivedSignal));
        /// <summary>
        /// The lock object
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// The minimum data interval
        /// </summary>
        private TimeSpan _minimumDataInterval = TimeSpan.Zero;

        /// <summary>
        /// The active session
        /// </summary>
        protected CachedDerivedSession ActiveSession;
        /// <summary>
        /// Determines if the signal is online.
        /// </summary>
        private volatile bool _isOnline;
        /// <summary>
        /// Specifies if the signal is cancelled.
        /// </summary>
        private volatile bool _cancel;
        /// <summary>
        /// The processing thread
        /// </summary>
        private Thread _processingThread;

        /// <summary>
        /// Called when [initialize].
        /// </summary>
        /// <returns></returns>
        protected abstract bool OnInitialize();
        /// <summary>
        /// Processes the specified session.
        /// </summary>
        /// <param name="session">The session.</param>
        protected abstract void ProcessSession(ISession session);

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override bool Initialize()
        {
            // Processing is flagged before any validation, so a failed initialization leaves
            // IsProcessing true and IsSaved false.
            IsProcessing = true;
            IsSaved = false;

            // At least one source is required, because the processing thread always reads from
            // Sources[0].
            if (Sources.Length < 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (!OnInitialize())
            {
                return false;
            }

            // A gap of two sample periods or more starts a new session. At 100 Hz this is 0.02 s.
            _minimumDataInterval = TimeSpan.FromSeconds(2.0 / Info.SamplingRate);

            // Marks the channel as automatically derived in its custom properties, so anything
            // reading the channel info can tell it apart.
            Info.CustomProperties["AutomaticDerivedSignal"] = true;

            // The thread is started last, so that it sees the sampling rate and minimum interval
            // already set.
            StartProcessingThread();
            return true;
        }

        /// <summary>
        /// Starts the processing thread.
        /// </summary>
        private void StartProcessingThread()
        {
            _logger.Debug($"Creating processing thread for {Info.Label}.");
            // BelowNormal priority keeps the derived computation from competing with acquisition
            // and UI threads.
            _processingThread = new Thread(ThreadFunction)
            {
                Priority = ThreadPriority.BelowNormal
            };

            _processingThread.Start(null);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cancel].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [cancel]; otherwise, <c>false</c>.
        /// </value>
        public bool Cancel
        {
            get
            {
                bool retVal;
                lock (_lockObject)
                {
                    retVal = _cancel;
                }
                return retVal;
            }
            set
            {
                _logger.DebugFormat("Cancel derived signal {0}: {1}", Info.Label, value);
                lock (_lockObject)
                {
                    _cancel = value;
                }

                // The worker is only woken while the source is online. Offline, it is not parked
                // on the event in the wait branch of ProcessSessions.
                if (Sources[0].IsOnline)
                {
                    _event.Set();
                }
            }
        }

        /// <summary>
        /// Updates the sampling rate
        /// </summary>
        /// <param name="oldSamplingRate">The old sampling rate.</param>
        /// <param name="newSamplingRate">The new sampling rate.</param>
        protected override void UpdateSamplingRate(double oldSamplingRate, double newSamplingRate)
        {
            // Non-positive or NaN rates would make the scale factor below meaningless, so the
            // update is skipped.
            if (oldSamplingRate <= 0 || double.IsNaN(oldSamplingRate))
            {
                return;
            }

            if (newSamplingRate <= 0 || double.IsNaN(newSamplingRate))
            {
                return;
            }

            var customSamplingRate = newSamplingRate;
            // If this signal runs at its own rate, it is scaled by the same ratio as the source.
            // For example, 50 Hz with a source change from 100 to 200 gives 100 Hz.
            if (Info.SamplingRate != oldSamplingRate)
            {
                customSamplingRate = Info.SamplingRate * newSamplingRate / oldSamplingRate;
            }

            _logger.DebugFormat(
                "Changing sampling rate of {0} from {1} to {2}.",
                Info.Label,
                Info.SamplingRate,
                customSamplingRate);

            SetSamplingRate(customSamplingRate);

            var sessionIndex = 1;
            foreach (var session in Sessions)
            {
                _logger.DebugFormat(
                    "Changing sampling rate of session {3}/{4} in signal {0} from {1} to {2}.",
                    Info.Label,
                    session.SamplingRate,
                    customSamplingRate,
                    sessionIndex++,
                    Sessions.Count);
                // Only cached sessions can be re-rated. Other session kinds keep their old rate
                // and are just logged.
                if (session is CachedDerivedSession cachedSession)
                {
                    cachedSession.SetSamplingRate(customSamplingRate);
                }
                else
                {
                    _logger.DebugFormat("Change not successful.");
                }
            }
        }

        /// <summary>
        /// Sets the sampling rate.
        /// </summary>
        /// <param name="p">The p.</param>
        protected void SetSamplingRate(double p)
        {
            ((ChannelTemplate)Info).SamplingRate = p;
            // Keeps the session-split threshold at two sample periods for the new rate.
            _minimumDataInterval = TimeSpan.FromSeconds(2.0 / Info.SamplingRate);
        }

        /// <summary>
        /// Writes the sample if not overlapping active.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="sample">The sample.</param>
        /// <param name="sourceSession"> Session from source signal</param>
        /// <returns> if write was successful or not</returns>
        protected bool WriteSampleIfNotOverlappingActive(DateTime timeStamp, double sample, ISession sourceSession)
        {
            // A single sample goes through the same overlap and gap rules as a batch.
            return WriteSamplesIfNoneOverlapActive(timeStamp, new[] { sample }, sourceSession);
        }

        /// <summary>
        /// Writes the samples.
        /// </summary>
        /// <param name="samples">The samples.</param>
        protected void WriteSamples(double[] samples)
        {
            // Empty input is ignored so that no samples are appended to the active session.
            if (samples.Length == 0)
            {
                return;
            }

            // With no active session the samples are dropped silently. Unlike
            // WriteSamplesIfNoneOverlapActive, this method never creates a session.
            ActiveSession?.AddSamples(samples);
        }

        /// <summary>
        /// Writes the samples if none overlap is active.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="samples">The samples.</param>
        /// <param name="sourceSession"> Session from source signal</param>
        protected bool WriteSamplesIfNoneOverlapActive(DateTime timeStamp, double[] samples, ISession sourceSession)
        {
            if (samples.Length == 0)
            {
                return false;
            }

            // The first write opens a session at the given timestamp.
            if (ActiveSession is null)
            {
                CreateSession(timeStamp, false, sourceSession);
            }

            var stopTime = ActiveSession.StopTime;
            var timeSinceStopTime = timeStamp - stopTime;

            // If timeStamp are before the active session's stoptime, return
            if (timeStamp < stopTime.AddSeconds(-1.0 / Info.SamplingRate))
            {
                return false;
            }

            // A gap of at least two sample periods after the stop time starts a new session
            // instead of appending across the gap.
            if (timeSinceStopTime >= _minimumDataInterval)
            {
                CreateSession(timeStamp, false, sourceSession);
            }

            ActiveSession.AddSamples(samples);
            return true;
        }

        /// <summary>
        /// Creates the session.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="isPreview">if set to <c>true</c> [is preview].</param>
        /// <param name="sourceSession"> Session from source signal</param>
        protected void CreateSession(DateTime timeStamp, bool isPreview, ISession sourceSession)
        {
            // Sessions are keyed by original start time. Writing to an existing start time reuses
            // that session instead of duplicating it.
            var preexistingSession = Sessions.FirstOrDefault(s => s.OriginalStartTime == timeStamp) as CachedDerivedSession;
            if (preexistingSession != null)
            {
                ActiveSession = preexistingSession;
                return;
            }

            var session = new CachedDerivedSession(timeStamp, Info.SamplingRate, isPreview, sourceSession);
            ActiveSession = session;
            Sessions.Add(session);
            // The created event is raised only for genuinely new sessions, never when an existing
            // one is reused.
            RaiseSessionCreatedEvent(session);
        }

        /// <summary>
        /// Sessions exists.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <returns> if active session exists or not</returns>
        protected bool ActiveSessionExists(DateTime timeStamp)
        {
            var preexistingSession = Sessions.FirstOrDefault(s => s.OriginalStartTime == timeStamp) as CachedDerivedSession;
            return preexistingSession != null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has session.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has session; otherwise, <c>false</c>.
        /// </value>
        protected bool HasSession { get => ActiveSession != null; }

        /// <summary>
        /// Clears the session.
        /// </summary>
        protected void ClearSession()
        {
            ActiveSession = null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        public override bool IsOnline => _isOnline;

        /// <summary>
        /// Called when [source signal session created].
        /// </summary>
        /// <param name="signal">The signal.</param>
        protected override void OnSourceSignalSessionCreated(ISignal signal)
        {
            _event.Set();
        }

        /// <summary>
        /// The thread function.
        /// </summary>
        /// <param name="state">The state.</param>
        private void ThreadFunction(object state)
        {
            try
            {
                // The signal stays locked for the whole run. An early return on cancel or missing
                // source leaves Locked and the online flag set.
                Locked = true;
                if (!_isOnline)
                {
                    _isOnline = true;
                    RaiseOnlineStateChanged();
                }

                // Returns false only when cancelled while waiting for the first source session.
                if (!WaitForSourceSession())
                {
                    return;
                }

                if (Cancel)
                {
                    return;
                }

                ProcessSessions();

                if (Cancel)
                {
                    return;
                }

                // Completion is reported only when processing finished without cancellation.
                IsProcessing = false;
                ProcessingDone?.Invoke(this, new SignalEventArgs(this));

                _isOnline = false;
                RaiseOnlineStateChanged();
                Locked = false;
            }
            catch (Exception e)
            {
                // An exception clears Locked and the online flag and raises OnlineStateChanged, but
                // not ProcessingDone, which saves the signal; IsProcessing stays true.
                _logger.Error("Error during processing", e);
                Locked = false;
                _isOnline = false;
                RaiseOnlineStateChanged();
            }
        }

        /// <summary>
        /// Processes the sessions.
        /// </summary>
        private void ProcessSessions()
        {
            var index = 0;
            var sourceSignal = Sources[0];

            // The loop walks source sessions by index and reprocesses the last one while the
            // source is online, because it may still be growing.
            while (!Cancel)
            {
                // With no source sessions the loop polls once a second while online and exits once
                // the source goes offline.
                if (sourceSignal.Sessions.Count == 0)
                {
                    if (!sourceSignal.IsOnline)
                    {
                        return;
                    }

                    Thread.Sleep(1000);
                    index = 0;
                    continue;
                }

                // Clamps the index if the source's session list shrank since the last pass.
                if (index > sourceSignal.Sessions.Count - 1)
                {
                    index = sourceSignal.Sessions.Count - 1;
                }

                var sourceSession = sourceSignal.Sessions[index];
                ProcessSession(sourceSession);

                if (Cancel)
                {
                    return;
                }

                // Moves to the next session. Only the last session triggers the wait logic.
                if (index < sourceSignal.Sessions.Count - 1)
                {
                    index++;
                }
                else
                {
                    if (!sourceSignal.IsOnline)
                    {
                        return;
                    }

                    // Reset before sampling the counts, so a Set arriving after this point still
                    // wakes the WaitOne below.
                    _event.Reset();

                    if (index == sourceSignal.Sessions.Count - 1 && sourceSignal.IsOnline)
                    {
                        var numberOfSourceSessions = sourceSignal.Sessions.Count;
                        var lastSourceSession = sourceSession;
                        var previousNumberOfSamples = lastSourceSession.NumberOfSamples;

                        // Blocks until new source sessions, an online-state change or a cancel
                        // signals the event.
                        _event.WaitOne();

                        // The last session grew, so it is reprocessed at the same index.
                        if (previousNumberOfSamples != lastSourceSession.NumberOfSamples)
                        {
                            continue;
                        }

                        // The index only advances when at least two sessions were added during the
                        // wait. Otherwise the thread sleeps 5 s and reprocesses the current one.
                        if (numberOfSourceSessions < sourceSignal.Sessions.Count - 1)
                        {
                            index++;
                        }
                        else
                        {
                            if (!Cancel)
                            {
                                Thread.Sleep(5000);
                            }
                        }
                    }
                }

                if (Cancel)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Wait for source session.
        /// </summary>
        /// <returns> if source session exists or not</returns>
        private bool WaitForSourceSession()
        {
            // Fixed start-up delay before looking for source sessions.
            Thread.Sleep(3000);

            // This checks the base online state, not the thread's own flag, which ThreadFunction
            // has already set to true.
            if (base.IsOnline)
            {
                do
                {
                    if (Sources[0].Sessions.Count == 0)
                    {
                        // Once offline, the method proceeds even with zero sessions, and
                        // ProcessSessions then exits at once.
                        if (!base.IsOnline)
                        {
                            Thread.Sleep(1000);
                            return true;
                        }

                        Thread.Sleep(200);
                    }
                    else
                    {
                        return true;
                    }
                }
                while (!Cancel);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sessions the online.
        /// </summary>
        /// <param name="session">The session.</param>
        protected bool SessionOnline(ISession session)
        {
            return session.IsOnline;
        }

        /// <summary>
        /// Called when [source signal signal online status changed].
        /// </summary>
        protected override void OnSourceSignalOnlineStatusChanged()
        {
            // A source coming back online restarts processing only if no thread is currently
            // running. Otherwise the running thread is woken.
            if (!_isOnline && Sources.Any() && Sources[0].IsOnline)
            {
                StartProcessingThread();
            }
            else
            {
                _event.Set();
            }
        }

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            // Setting Cancel also wakes the thread. The extra Set covers the case where the source
            // is offline.
            Cancel = true;
            _event.Set();
        }

        #region ICachedDerivedSignal Members

        /// <summary>
        /// Gets a value indicating whether this instance is processing.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is processing; otherwise, <c>false</c>.
        /// </value>
        public bool IsProcessing { get; private set; }

        /// <summary>
        /// Waits for signal.
        /// </summary>
        public void WaitForSignal()
        {
            // Joins only while processing. Once ProcessingDone has fired, this returns at once.
            if (IsProcessing)
            {
                _processingThread?.Join();
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        void ICachedDerivedSignal.Cancel()
        {
            Cancel = true;
            // Blocks the caller until the worker thread has exited.
            WaitForSignal();
        }

        /// <summary>
        /// The processing done event.
        /// </summary>
        public event EventHandler<SignalEventArgs> ProcessingDone;

        /// <summary>
        /// The event to wake the processing thread
        /// </summary>
        private readonly AutoResetEvent _event = new AutoResetEvent(false);

        /// <summary>
        /// Saves the signal.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="recordingPath">The recording path.</param>
        public void SaveSignal(IWriteableFileFormat fileFormat, string recordingPath, bool replaceExisting = false)
        {
            try
            {
                _logger.DebugFormat(
                    "Saving cached signal to file {0}",
                    Info.Label);

                // A missing path or format leaves IsSaved false without raising an error.
                if (string.IsNullOrEmpty(recordingPath) || fileFormat is null)
                {
                    return;
                }

                // Formats that cannot take extra channels are skipped, and the signal stays
                // unsaved.
                if (!fileFormat.SupportsAdditionalChannels(this))
                {
                    return;
                }

                var writer = new SignalToFile(fileFormat);
                writer.WriteSignalToFile(this, recordingPath);

                // Set only after the write returns without an exception. Errors are logged, not
                // rethrown.
                IsSaved = true;

                _logger.DebugFormat(
                    "Finished saving cached signal to file {0}",
                    Info.Label);
            }
            catch (Exception e)
            {
                _logger.Error(
                    "Error when saving cached signal to file.",
                    e);
            }
        }

        #endregion
    }
}
