/*
 * Base for derived signals that a subclass computes on a dedicated worker thread and writes, one
 * sample or a block at a time, into file-backed CachedDerivedSession objects. Initialize fixes the
 * sampling rate and starts the worker, which walks the first source's sessions and calls
 * ProcessSession for each. The subclass then calls WriteSamples, which starts a new session
 * whenever the timestamps jump by two sample periods or more. For a live source the worker waits
 * on m_dataArrived, an auto-reset event set by new source sessions, new cached sessions, online
 * changes and cancellation. m_online marks that the worker is running.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{

    ///
    /// <summary>
    /// Summary description for CachedFileDerivedSignal.
    /// </summary>
    /// 
    public abstract class CachedFileDerivedSignal : DerivedSignalBase, ICachedDerivedSignal
    {
        #region Fields
            /// <summary>
            /// The session that WriteSamples currently appends to. It is null until the first timed
            /// write, and again after ClearSession.
            /// </summary>
            private CachedDerivedSession m_cachedSession;
            private volatile bool m_online;
            private object m_onlineLock = new object();
            /// <summary>
            /// The largest gap between the end of the current session and a new sample's timestamp
            /// that still appends to it. SetSamplingRate sets this value.
            /// </summary>
            private TimeSpan m_sessionRollover = TimeSpan.Zero;
            private volatile bool m_cancel;
            private EventHandler<SignalEventArgs> m_processedEvent; 
            /// <summary>
            /// NaN means no rate was set, in which case SamplingRate falls back to the first
            /// source.
            /// </summary>
            private double m_samplingRate = Double.NaN;
            /// <summary>
            /// Auto-reset, so each Set releases a single WaitOne of the worker.
            /// </summary>
            private AutoResetEvent m_dataArrived = new AutoResetEvent(false);
            private bool m_ExportAfterGeneration = false;
        #endregion

        protected CachedFileDerivedSignal()
        {
        }

        public override bool Initialize()
        {
            // At least one source is required. With none, an ArgumentOutOfRangeException is
            // thrown.
            if (Sources.Length < 1)
                throw new ArgumentOutOfRangeException();
           
            SetSamplingRate(Sources[0].SamplingRate);

            // When the subclass refuses, no worker starts and the signal stays offline.
            if (!OnInitialize())
                return false;


            // The worker may block on m_dataArrived for as long as the source stays live. It runs
            // at below-normal priority.
            Thread worker = new Thread(new ParameterizedThreadStart(OnStartProcess));
            worker.Priority = ThreadPriority.BelowNormal;
            worker.Start();
            return true;
        }

        public override Sessions Sessions
        {
            get
            {
                return base.Sessions;
            }
        }

        public bool Cancel
        {
            get
            {
                bool cancel = false;
                lock (m_onlineLock)
                    cancel = m_cancel;
                return cancel;
            }
            set
            {
                lock (m_onlineLock)
                    m_cancel = value;
                // Wakes the worker so that a pending wait ends and the new flag is seen. This is
                // done only while the first source is live.
                if (Sources[0].IsOnline)
                    m_dataArrived.Set();
            }
        }

        protected abstract bool OnInitialize();

        protected abstract void ProcessSession(ISession session);

        protected void SetSamplingRate(double p)
        {
            m_samplingRate = p;
            // Two sample periods. At 100 Hz the rollover is 0.02 seconds.
            m_sessionRollover = TimeSpan.FromSeconds(2/m_samplingRate);
        }

        #region Write Data

        /// <summary>
        /// Writes one sample to the signal where the
        /// timestamp is used to determine which session
        /// the sample belongs to
        /// </summary>
        /// 
        protected void WriteSample(DateTime timeStamp, double sample)
        {
            // Wraps the sample in a one-element array and takes the timed path below.
            WriteSamples(timeStamp, new[] {sample});
        }

        protected void WriteSamples(double[] samples)
        {
            if (samples.Length == 0)
                return;

            // Without a current session the samples are dropped, because this overload never
            // creates a session.
            if (m_cachedSession == null) 
                return;

            m_cachedSession.AddSamples(samples);
        }

        protected void WriteSamples(DateTime timeStamp, double[] samples)
        {
            if (samples.Length == 0)
                return;

            // The first timed write opens a session at that timestamp.
            if (m_cachedSession == null)
                CreateSession(timeStamp);

            DateTime stopTime = m_cachedSession.StopTime;

            TimeSpan elapsed = (timeStamp - stopTime);

            // Samples more than one period before the current end are dropped. At 100 Hz with the
            // session ending at 10.00 s, a timestamp of 9.98 s is dropped and 10.01 s is appended.
            // A timestamp of 10.05 s starts a new session, since its 0.05 s gap reaches the 0.02 s
            // rollover.
            if ( timeStamp < stopTime.AddSeconds(-(1d/SamplingRate)))
            { // this can happen when we rejoin..
                return;
            }

            if (elapsed >= m_sessionRollover)
                CreateSession(timeStamp);

            m_cachedSession.AddSamples(samples);
        }

        /// <summary>
        /// Create a new session
        /// </summary>
        protected void CreateSession(DateTime timeStamp)
        {
            // The scale maps the short range onto the physical range, the same formula as in
            // CachedDerivedSignal.
            double scale = PhysicalMaximum / short.MaxValue;
            CachedDerivedSession session = new CachedDerivedSession(timeStamp, SamplingRate, scale);
            m_cachedSession = session;

            // The new session becomes current and is published in Sessions before listeners hear
            // of it.
            Sessions.Add(session);

            // Wakes the worker if it is waiting after the last source session.
            if (Sources[0].IsOnline)
                m_dataArrived.Set();

            RaiseSessionCreatedEvent();
        }

        protected bool HasSession
        {
            get { return m_cachedSession != null; }
        }

        protected void ClearSession()
        {
            m_cachedSession = null;
        }
        #endregion

        #region Override ISignal

        public override bool IsOnline
        {
            get { return m_online; }
        }

        public override double SamplingRate
        {
            get
            {
                if (!double.IsNaN(m_samplingRate))
                    return m_samplingRate;
                return Sources[0].SamplingRate;
            }
        }

        protected override void OnSessionCreated(ISignal signal)
        {
           // A new source session wakes the worker so that it moves on to that session.
           m_dataArrived.Set();
        }
        #endregion

        /// <summary>
        /// Marks the signal online, waits for source sessions when the source is live, then
        /// processes each one. For a live source it waits after the last session and repeats that
        /// session if no new source session arrived, so data that keeps growing is processed again.
        /// Any exception ends processing, clears the online flag and raises the change event; the
        /// processing-done event, which saves the signal, is not raised for unfinished data.
        /// </summary>
        private void OnStartProcess(object state)
        {
                try
                {
                    Locked = true;
                    // The event is raised only on the change from offline to online.
                    if (!m_online)
                    {
                        m_online = true;
                        RaiseOnlineStateChanged();
                    }

                    Thread.Sleep(3000); //wait for coordinator to set remoteState to offline
                    // base.IsOnline is the base class's online state, not m_online, which this
                    // class returns from its own IsOnline.
                    if (base.IsOnline)
                    {
                        //wait for sessions from datafeeder
                        while (Sources[0].Sessions.Count == 0)
                        {
                            Thread.Sleep(200);
                            if (Cancel)
                                return;
                        }
                    }

                    // The count is reread on each pass, so source sessions added in the meantime
                    // are picked up.
                    for (int i = 0; i < Sources[0].Sessions.Count; i++)
                    {
                        if (Cancel)
                            return;
                        
                        ProcessSession(Sources[0].Sessions[i]);
                        // Raised after each processed source session, whether or not a new cached
                        // session was made.
                        RaiseSessionCreatedEvent();

                        if (Cancel)
                            return;

                        //Orchestrate with session add function
                        if (i == Sources[0].Sessions.Count - 1 && base.IsOnline)
                        {
                            // If the wake-up brought no new source session, i is stepped back so
                            // the loop reruns the same session.
                            int temp = Sources[0].Sessions.Count;
                            m_dataArrived.WaitOne();
                            if (temp == Sources[0].Sessions.Count)
                                i--; //process the last session again
                        }
                        if (Cancel)
                            return;
                    }

                    if (m_processedEvent != null)
                        m_processedEvent(this, new SignalEventArgs(this));

                    m_online = false;
                    RaiseOnlineStateChanged();

                    Locked = false;
                }
                catch
                {
                    Locked = false;

                    m_online = false;
                    RaiseOnlineStateChanged();
                }
        }

        protected bool SessionOnline(ISession session)
        {
            return session.IsOnline;
        }

        protected override void OnOnlineStatusChanged()
        {
            m_dataArrived.Set();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Setting Cancel wakes the worker only if the source is live. The extra Set below
            // wakes it in every case.
            Cancel = true;
            m_dataArrived.Set();            
        }

        public bool IsProcessing
        {
            // True while the worker is running. It is the same flag that IsOnline returns.
            get { return m_online; }
        }

        public event EventHandler<SignalEventArgs> ProcessingDone
        {
            // Handlers are combined by hand into m_processedEvent, which the worker invokes after
            // its session loop finishes.
            add{m_processedEvent = (EventHandler<SignalEventArgs>)Delegate.Combine(m_processedEvent, value);}
            remove { m_processedEvent = (EventHandler<SignalEventArgs>)Delegate.Remove(m_processedEvent, value); }
        }


        public bool ExportAfterGeneration
        {
            get
            {
                return m_ExportAfterGeneration;
            }
            set
            {
                m_ExportAfterGeneration = value;
            }
        }
        /// <summary>
        /// Save the derived waveform out to a file if the file format supports it.
        /// </summary>
        public void SaveSignal(IWriteableFileFormat fileFormat, string recordingPath)
        {
            try
            {
                // Each of these cases returns without writing anything: a missing path or format,
                // a format that is not a FileFormatPlugin, or a plugin that refuses this signal as
                // an additional channel.
                if (string.IsNullOrEmpty(recordingPath) || fileFormat == null)
                    return;

                FileFormatPlugin plugin = fileFormat as FileFormatPlugin;
                if (plugin == null)
                    return;

                if (!plugin.SupportsAdditionalChannels(this))
                    return;

                // Any exception from the write is swallowed, so callers get no sign of failure.
                SignalToFile signalToFile = new SignalToFile(fileFormat);

                signalToFile.WriteSignalToFile(this, recordingPath, true);
            }
            catch
            { }
        }
    }
}
