using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    /// <summary>
    /// A class representing a lorvitor signal.
    /// </summary>
    public class LorvitorSignal3 : Signal, IWritableSignal, IDisposable
    {
        string fileName;
        int startByte;
        long samplingRateOffset;

        object synchRoot = new object();

        Stream baseStream;

        IWritableSession currentSession;
        ChannelTemplate template;

        /// <summary>
        /// Defaults to 4 until Initialize replaces it with the stream position right after the file
        /// header.
        /// </summary>
        long sessionOffset = 4;

        bool template_written;

        /// <summary>
        /// Constructs a new <see cref="LorvitorSignal3"/>.
        /// </summary>
        /// <param name="fileName">The file name associated with the signal.</param>
        /// <param name="channel">The channel the signal is derived from.</param>
        /// <param name="isOnline">true if live recording is to be started; otherwise false.</param>
        public LorvitorSignal3(string fileName, ChannelTemplate channel, bool isOnline)
            : base(channel) {
            // Sessions share this lock with the signal, so every access to the shared stream goes
            // through one monitor.
            Sessions.SynchRoot = synchRoot;

            IsOnlineRecording = isOnline;
            this.fileName = fileName;
            this.baseStream = null;
            this.currentSession = null;
            this.template_written = false;
            this.template = channel;
            MaximumPreviewDuration = TimeSpan.FromMinutes(10);
        }

        /// <summary>
        /// Constructs a new <see cref="LorvitorSignal3"/> from the specified sessions.
        /// </summary>
        /// <param name="fileName">The file name associated with the signal.</param>
        /// <param name="channel">The channel the signal is derived from.</param>
        /// <param name="sessions">Collection of sessions.</param>
        /// <param name="samplingRateposition">
        /// Position in the LORVITOR file stream where the sampling rate (stored in a data-channel record)
        /// might be updated later.
        /// </param>
        /// <param name="reader"></param>
        public LorvitorSignal3(string fileName, ChannelTemplate channel, IEnumerable<LorvitorSessionHeader2> sessions, long samplingRateposition,
                          BinaryReader reader)
            : this(fileName, channel, samplingRateposition > 0) {
            // A positive position also makes the signal an online recording, through the chained
            // constructor; UpdateSamplingRate patches the rate at this position.
            this.samplingRateOffset = samplingRateposition;
            // The template already exists in the file, so Initialize returns true without writing
            // anything.
            template_written = true;
            baseStream = reader.BaseStream;

            Sessions.SynchRoot = synchRoot;

            if (sessions != null) {
                foreach (var header in sessions) {
                    // Empty sessions are skipped
                    if (header.NumberOfSamples > 0) {
                        // Sessions read from the file are read-only
                        Sessions.Add(new LorvitorSession3(header, this.baseStream, false, synchRoot));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the version of the signal.
        /// </summary>
        /// <remarks>Version 1 = lorvitor version 3 file; Version 2 = lorvitor version 4 file.</remarks>
        public override Version Version {
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// Gets the name of the signal.
        /// </summary>
        public override string Name {
            get { return EmbeddedStrings.Lookup(1315342024); }
        }

        bool isOnline;

        /// <summary>
        /// Gets a value indicating whether the underlying recorder is currently online.
        /// </summary>
        public override bool IsOnline {
            get { return isOnline; }
            set {
                // Locked follows the value on every set, even when the online state itself does
                // not change.
                Locked = value;
                if (isOnline != value) {
                    isOnline = value;
                    RaiseOnlineStatusChanged();
                }
            }
        }

        /// <summary>
        /// Gets the custom properties of the signal.
        /// </summary>
        public override PropertyBag CustomProperties {
            get {
                if (template != null)
                    return template.CustomProperties;
                return new PropertyBag();
            }
        }

        /// <summary>
        /// Gets the number of bytes per sample.
        /// </summary>
        public int BytesPerSample {
            get { return template.BytesPerSample; }
        }

        /// <summary>
        /// Gets the structure defining the channel the signal is drawn from.
        /// </summary>
        public ChannelTemplate Channel { get { return template; } }

        /// <summary>
        /// Gets the sampling rate.
        /// </summary>
        /// <remarks>
        /// If sessions exist, the sampling rate is the sampling rate of the first session.
        /// If not, it is the stored sampling rate.
        /// </remarks>
        public override double SamplingRate {
            get {
                // With sessions present, the base class rate is used; the template rate applies
                // only to a signal with no sessions.
                if (Sessions.Count > 0)
                    return base.SamplingRate;
                return template.SamplingRate;
            }
        }

        /// <summary>
        /// Closes the associated writable session.
        /// </summary>
        public void Dispose() {
            if (currentSession != null) {
                currentSession.Close();
            }
            if (baseStream != null) {
                baseStream.Close();
                baseStream = null;
            }
        }

        /// <summary>
        /// Initializes the signal.
        /// </summary>
        public bool Initialize() {
            if (template_written) {
                return true;
            }

            if (template != null) {
                OpenFile();
                BinaryWriter writer;

                if (CanWrite) {
                    lock (synchRoot) {
                        writer = new BinaryWriter(baseStream);

                        LorvitorWriter.WriteFileHeader(writer);
                        // The template is written just after the file header, and this position is
                        // kept so later rewrites land at the same place.
                        sessionOffset = baseStream.Position;
                        if (IsOnlineRecording) {
                            // Online recordings record where the sampling rate is stored, so
                            // UpdateSamplingRate can overwrite that one value in place.
                            startByte = LorvitorWriter.WriteChannelTemplateOffset(writer, template, sessionOffset, out samplingRateOffset);
                        }
                        else {
                            // Offline recordings write the whole template; UpdateSamplingRate
                            // rewrites it at sessionOffset with the same startByte.
                            startByte = LorvitorWriter.WriteChannelTemplate(writer, template, sessionOffset, startByte);
                        }
                    }

                    IsOnline = true;
                    template_written = true;
                    return true;
                }
            }
            return false;
        }

        private void OpenFile() {
            bool lockTaken = false;
            try {
                Monitor.Enter(synchRoot, ref lockTaken);
                // A read-only stream is dropped so that the file can be reopened for writing
                // below.
                if (baseStream != null && !baseStream.CanWrite) {
                    baseStream.Close();
                    baseStream = null;
                }
                try {
                    if (baseStream == null) {
                        // FileShare.Read lets other readers open the file while this instance
                        // writes to it.
                        baseStream = new ThreadSafeFileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read,
                            4096, FileOptions.RandomAccess);
                        Locked = true;
                    }
                }
                catch {
                    // If the file cannot be opened for writing, a read stream is used instead, so
                    // CanWrite can stay false after this call.
                    var reader = SignalUtility.GetFileReader(fileName);
                    baseStream = reader.BaseStream;
                }
                // Every file-backed session is pointed at the stream now in use, because the old
                // stream may have been closed above.
                foreach (var session in Sessions.Items.OfType<LorvitorSession3>()) {
                    session.UpdatebaseStream(baseStream);
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(synchRoot);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance
        /// can create new sessions via <see cref="CreateSession(DateTime)"/>.
        /// </summary>
        public bool CanWrite {
            get { return baseStream != null && baseStream.CanWrite; }
        }

        /// <summary>
        /// Prepares a new session.
        /// </summary>
        /// <param name="startTime">Session start time.</param>
        /// <param name="samplingRate">The sampling rate.</param>
        public void CreateSession(DateTime startTime, double samplingRate) {
            if (!CanWrite) {
                OpenFile();
            }
            if (CanWrite) {
                if (!template_written) {
                    Initialize();
                }

                // Only one writable session is active at a time, so the previous one is closed
                // before the next is made.
                if (currentSession != null) {
                    var session = currentSession;
                    session.Close();
                }

                ISession result = null;
                if (PreviewMode) {
                    // Preview sessions stay in memory, limited to MaximumPreviewDuration, and
                    // write nothing to the file.
                    result = new InMemorySession(startTime, samplingRate, MaximumPreviewDuration, template.Scale);
                }
                else {
                    // The new session starts with zero samples and is writable, unlike the
                    // read-only sessions loaded from the file.
                    var header = new LorvitorSessionHeader2(startTime, 0, template, 0);
                    result = new LorvitorSession3(header, baseStream, true, synchRoot);
                }

                currentSession = result as IWritableSession;
                // A failure while adding the session is ignored; currentSession is still set and
                // SessionCreated is still raised.
                try {
                    if (result != null) {
                        Sessions.Add(result);
                    }
                }
                catch { }

                RaiseSessionCreated();
            }
            else {
                currentSession = null;
            }
        }

        /// <summary>
        /// Prepares a new session.
        /// </summary>
        /// <param name="startTime">Session start time.</param>
        public void CreateSession(DateTime startTime) {
            CreateSession(startTime, template.SamplingRate);
        }

        void currentSession_MediaChanged(object sender, EventArgs e) {
            if (!currentSession.CanWrite)
                currentSession = null;
        }

        /// <summary>
        /// Gets the active session, valid only after the
        /// <see cref="CreateSession(DateTime, double)"/> method was successfully called, otherwise <c>null</c>.
        /// </summary>
        public IWritableSession ActiveSession {
            get { return currentSession; }
        }

        /// <summary>
        /// Update sampling rate - without changing the signals's length.
        /// </summary>
        /// <remarks>
        /// Does the same as <see cref="BraneRix.DataEngine.LorvitorFileFormat.LorvitorSession3.SetSamplingRate" />.
        /// </remarks>
        /// <param name="samplingRate">The sampling rate.</param>
        public void UpdateSamplingRate(double samplingRate) {
            template.SamplingRate = samplingRate;

            bool lockTaken = false;
            // lockTaken here only records that the file had to be reopened; in that case the
            // signal is set offline at the end.
            lock (synchRoot) {
                if (!CanWrite) {
                    // No longer online
                    OpenFile();
                    lockTaken = true;
                }

                if (!CanWrite) return;
                var wr = new BinaryWriter(baseStream);
                if (IsOnlineRecording) {
                    // An offset of 4 or less is treated as unset, and the method then returns
                    // before any session is rescaled.
                    if (!CanWrite || samplingRateOffset <= 4) return;
                    baseStream.Seek(samplingRateOffset, SeekOrigin.Begin);
                    LorvitorWriter.WriteDoubleTag(144, samplingRate, wr);
                }
                else {
                    LorvitorWriter.WriteChannelTemplate(wr, this.template, sessionOffset, startByte);
                }

                if (Sessions.Count > 0) {
                    DateTime previousStartTime = Sessions[0].StartTime;
                    double oldSamplingRate = SamplingRate;
                    DateTime previousStopTime = DateTime.MinValue;
                    foreach (var session in Sessions.Items.OfType<LorvitorSession3>()) {
                       
                        var stopTime = session.StopTime;
                        var previousInterval = TimeSpan.Zero;
                        if (previousStopTime != DateTime.MinValue) {
                            previousInterval = session.StartTime - previousStopTime;
                        }
                        previousStopTime = stopTime;

                        // A session starting less than 20 s after the previous one stopped
                        // continues the same run, so its start is rescaled from the run's start.
                        // For example, going from 100 Hz to 200 Hz, a session starting 10 s into
                        // the run moves to 5 s.
                        if (previousInterval.TotalSeconds < 20.0) {
                            var diff = TimeSpan.FromSeconds((session.StartTime - previousStartTime).TotalSeconds * oldSamplingRate / samplingRate);
                            session.SetStartTime(previousStartTime.Add(diff));
                                
                        }
                        else //Not to near the last session
                        {
                            // A gap of 20 s or more starts a new run, which is anchored at this
                            // session's unchanged start time.
                            previousStartTime = session.StartTime;
                        }

                        session.SetSamplingRate(samplingRate);
                        // Each session header is rewritten after its rate changes, so the file
                        // matches the new timing.
                        session.UpdateSessionHeader();
                    }
                }

                if (lockTaken) {
                    IsOnline = false;
                }
            }
        }

        /// <summary>
        /// Determines whether a new session needs to be created.
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="size"></param>
        /// <returns>
        /// <c>true</c> if a new session needs to be created, otherwise <c>false</c>.
        /// </returns>
        public bool NeedsNewSession(DateTime timeStamp, int size) {
            if (ActiveSession == null)
                return true;
            var session = ActiveSession as ISession;
            var ts = timeStamp;
            // A timestamp earlier than a session holding at most 30 s of samples drops that
            // session and asks for a new one.
            if (session != null && timeStamp < session.StartTime
                && session.NumberOfSamples <= 30 * session.SamplingRate) {
                // Too short session, probably the time stamp is not correct.
                Sessions.Remove(session);
                return true;
            }
            // A gap of more than 5 s after the active session's stop time needs a new session.
            return (ts - session.StopTime).TotalSeconds > 5.0;
        }

        /// <summary>
        /// Gets the path to the LORVITOR file.
        /// </summary>
        public string Path {
            get { return fileName; }
        }


        TimeSpan maximumPreviewDuration;

        /// <summary>
        /// Gets/sets the maximum preview duration.
        /// </summary>
        public TimeSpan MaximumPreviewDuration {
            get { return maximumPreviewDuration; }
            set {
                maximumPreviewDuration = value;
            }
        }

        bool previewMode;

        /// <summary>
        /// Gets/sets whether to use preview mode.
        /// </summary>
        public bool PreviewMode { get { return previewMode; } set {
            // Switching modes closes the active session, so the next CreateSession makes the right
            // kind of session.
            if (value != previewMode) {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(synchRoot, ref lockTaken);
                    if (currentSession != null) {
                        currentSession.Close();
                        currentSession = null;
                    }
                }
                finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(synchRoot);
                    }
                }

                previewMode = value;
            }
        } }



        internal void RefreshSessions() {
            // Sessions are refreshed only when the file could be opened for writing; errors from
            // single sessions are ignored.
            OpenFile();
            if (!CanWrite)
                return;
            foreach (var session in Sessions.Items.OfType<LorvitorSession3>()) {
                try {
                    session.UpdateSessions();
                } catch (Exception) { }
            }
        }

        bool isOnlineRecording;

        public bool IsOnlineRecording { 
            get { 
                return isOnlineRecording; 
            } set { 
                isOnlineRecording = value; 
            } 
        }
    }
}
