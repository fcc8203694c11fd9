/*
 * Loads a set of recorded files from disk into the signals of an IRecording, packet-based data
 * files first and then audio files, and reports progress and completion through events.
 * DownloadRecordingTo selects and orders the files by the number in their names. It parses each
 * data file into sessions of writable signals and, while doing so, collects counter packets,
 * embedded-block rate windows and snore-envelope session starts in fields. After all data is
 * loaded, those fields are used to shift session start times and rescale sampling rates, and only
 * then is audio loaded, so this call order must be kept. The downloading thread, the cancel flag
 * and the byte counters used for progress are shared between the public methods and the loaders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel.Constants;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.Decryption;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.FileFormat
{
    public partial class RecordingDownloaderPSGMockup
    {
        #region Access modifiers

        /// <summary>
        /// Raised by NotifyRecDownEvent from inside the loader loops, so handlers run on the
        /// downloading thread when DownloadRecordingToAsynch is used.
        /// </summary>
        public event EventHandler<RecordingDownloadEventArgs> ProgressUpdate;
        /// <summary>
        /// Raised only when every selected data file loaded and the timing corrections have been
        /// applied.
        /// </summary>
        public event EventHandler<DownloadingArgs> DataDownloadComplete;
        /// <summary>
        /// Raised after the audio loop has run, including when an audio file failed;
        /// IsDownloadSuccsesfull tells the outcome.
        /// </summary>
        public event EventHandler<DownloadingArgs> AudioDownloadComplete;
        /// <summary>
        /// Raised from the finally block of DownloadRecordingTo, so it also fires after an early
        /// return for an empty file list or after an exception.
        /// </summary>
        public event EventHandler<DownloadingArgs> DownloadComplete;
        #endregion

        #region Class variables

        /// <summary>
        /// Sizes of the selected data and audio files, summed during selection; they are the
        /// denominators of the progress fractions.
        /// </summary>
        long totalFilesInBytes;
        long totalAudioFilesInBytes;
        /// <summary>
        /// Advanced by the loaders as bytes are consumed, header bytes included, and compared
        /// against the totals above.
        /// </summary>
        long downloadedFileData = 0;
        long downloadedAudioData = 0;
        /// <summary>
        /// Polled by both loader loops, so setting it stops a download at the next chunk or packet
        /// boundary.
        /// </summary>
        bool isDownLoadCancelled = false;
        bool isDownloadingCompleted = false;
        bool isAudioDownloadCompleted = false;

        /// <summary>
        /// Start times of sessions created for the SnoreEnvelope channel while data loads;
        /// TimeStampReallocation snaps each audio file's start onto the nearest of them.
        /// </summary>
        private List<DateTime> snoreTimeStamps = new List<DateTime>();
        /// <summary>
        /// The last progress arguments raised, kept so NotifyRecDownEvent can skip updates that
        /// changed by too little.
        /// </summary>
        private RecordingDownloadEventArgs lastUpdateEventArgs = null;
        #endregion


        /// <summary>
        /// Set by DownloadRecordingToAsynch and cleared by the thread itself when it finishes or by
        /// CancelDownload after joining it.
        /// </summary>
        System.Threading.Thread downLoadingThread;

        /// <summary>
        /// Whatever forceCancel is, the flag is set and any running download thread is aborted and
        /// then joined, so the call blocks until the thread has ended; exceptions raised here are
        /// swallowed.
        /// </summary>
        public void CancelDownload(bool forceCancel)
        {
            try
            {
                // The flag is set before aborting so that a loop reaching its next check exits
                // even if no thread reference is held.
                isDownLoadCancelled = true;

                if (forceCancel)
                {

                    if (downLoadingThread != null)
                    {
                        // Abort raises a ThreadAbortException in the download thread, which runs
                        // its finally blocks (closing files, raising DownloadComplete) before Join
                        // returns.
                        downLoadingThread.Abort();
                        downLoadingThread.Join();
                        downLoadingThread = null;

                    }
                }
                else if (downLoadingThread != null)
                {
                    downLoadingThread.Abort();
                    downLoadingThread.Join();
                    downLoadingThread = null;
                }



            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Runs DownloadRecordingTo on a background thread at lowest priority; the two arguments
        /// are packed into one object array because a parameterized thread start takes a single
        /// object.
        /// </summary>
        public void DownloadRecordingToAsynch(string[] filenames, IRecording recording)
        {
            downLoadingThread = new System.Threading.Thread(ASynchDownloadRecordingThread);
            downLoadingThread.Priority = ThreadPriority.Lowest;
            downLoadingThread.Name = "Download data thread";
            downLoadingThread.IsBackground = true;
            downLoadingThread.Start(new object[] { filenames, recording });
        }

        /// <summary>
        /// Unpacks the array built by DownloadRecordingToAsynch; an array of any other shape loads
        /// nothing, and the thread field is cleared in either case.
        /// </summary>
        private void ASynchDownloadRecordingThread(object args)
        {
            object[] objs = args as object[];
            if (objs != null && objs.Length == 2)
            {
                DownloadRecordingTo(objs[0] as string[], objs[1] as IRecording);
            }
            downLoadingThread = null;
        }

        public void DownloadRecordingTo(string[] fileNames, IRecording recording)
        {

            // Reset on every call and read through IsDownloadSuccsesfull; set again by any failure
            // below.
            hasError = false;
            bool downloadSucceeded = true;

            try
            {


                // With no file names nothing is loaded, but the finally block still marks signals
                // offline and raises DownloadComplete.
                if (fileNames == null || fileNames.Length == 0)
                {
                    return;
                }
                totalFilesInBytes = 0;
                totalAudioFilesInBytes = 0;

                SortedList<int, string> filesForDataPartToIncludeInDownloads = new SortedList<int, string>();
                SortedList<int, string> filesForAudioPartToIncludeInDownloads = new SortedList<int, string>();


                // Sums the sampling rates of the raw (non-derived) Monitor or Online signals below
                // 1000 Hz and counts them; the two values scale the minimum size a data file must
                // have.
                double currSampleFrequency = 0.0;
                int channelCount = 0;
                foreach (ISignal signal in recording.Signals)
                {

                    if (signal is IDerivedSignal)
                        continue;


                    // Signals at 1000 Hz or more do not count towards the data threshold.
                    if (signal.SamplingRate >= 1000.0)
                        continue;

                    if ((signal.SourceType == SourceType.Monitor) || (signal.SourceType == SourceType.Online))
                    {
                        currSampleFrequency += signal.SamplingRate;
                        channelCount++;
                    }
                }


                bool isPassed;



                // Minimum data file size: 1000 + (2 * summed rate + 70 * channel count) * seconds
                // of the configured duration. Example: two channels at 100 Hz and 25 Hz and a 10 s
                // duration give 1000 + (250 + 140) * 10 = 4900 bytes.
                long dataSegmentsIgnoreLimit = (long)(1000 + (2 * currSampleFrequency + channelCount * 70) * Settings.IgnoreSegementsDuration.TotalSeconds);
                // Minimum audio file size: 1000 + 8000 bytes per second of the configured
                // duration, e.g. 81000 bytes for 10 s.
                long audioSegmentsIgnoreLimit = (long)(1000 + 8000 * Settings.IgnoreSegementsDuration.TotalSeconds);



                // forsortera alla filer på detnummer dom heter i i namnet.

                foreach (string fn in fileNames)
                {
                    // First of all, are there any data available in the file?
                    try
                    {
                        // Any exception in this block (missing file, duplicate index) is swallowed
                        // by the empty catch and only skips that file.
                        FileInfo fileInfo = new FileInfo(fn);

                        // Files of 2000 bytes or less are skipped even when the size thresholds
                        // are turned off.
                        if (fileInfo.Length <= 2000) continue;

                        // Files whose names give no index are skipped; the index is the sort key
                        // for load order.
                        int index = GetFileNameIndex(fn);
                        if (index < 0) continue;

                        // Extensions are compared case-insensitively; files with any other
                        // extension are ignored.
                        if (string.Compare(fileInfo.Extension, Literals.LorvitorIntMediateFileExtension, true) == 0)
                        {
                            isPassed = true;
                            // Ignore problematic files
                            if (Settings.IgnoreSegmentsDuringDownload)
                            {
                                if (fileInfo.Length < audioSegmentsIgnoreLimit)
                                {
                                    isPassed = false;
                                }
                            }
                            if (isPassed)
                            {
                                // SortedList.Add throws on a second file with the same index, so
                                // that file is dropped by the catch and the first one kept.
                                filesForAudioPartToIncludeInDownloads.Add(index, fn);
                                totalAudioFilesInBytes += fileInfo.Length;
                            }
                        }
                        else if (string.Compare(fileInfo.Extension, Literals.LorvitorFileExtension, true) == 0)
                        {

                            // Ignore problematic files
                            isPassed = true;
                            if (Settings.IgnoreSegmentsDuringDownload)
                            {
                                if (fileInfo.Length < dataSegmentsIgnoreLimit)
                                {
                                    isPassed = false;
                                }
                            }
                            if (isPassed)
                            {

                                // Keyed by name index, so the load loop below goes in ascending
                                // index order whatever order the caller passed.
                                filesForDataPartToIncludeInDownloads.Add(index, fn);
                                totalFilesInBytes += fileInfo.Length;
                            }
                        }
                    }
                    catch
                    {

                    }
                }



                // Then load the data

                foreach (string fn in filesForDataPartToIncludeInDownloads.Values)
                {
                    // The extension is checked again here; only files that passed the data branch
                    // above are in this list.
                    string ext = Path.GetExtension(fn);
                    if (string.Compare(ext, Literals.LorvitorFileExtension, true) == 0)
                    {
                        // LoadLorvitorData returns false on cancellation or on any exception, and
                        // the first failure stops the remaining data files.
                        if (!LoadLorvitorData(fn, recording.Signals))
                        {
                            downloadSucceeded = false;
                            hasError = true;
                            break;
                        }
                    }
                }
                // Closes every writable signal's open session whether the data loop succeeded or
                // not, so no session stays open into the corrections or the audio phase.
                foreach (ISignal signal in recording.Signals)
                {
                    IWritableSignal s = signal as IWritableSignal;
                    if (s != null)
                    {
                        if (s.ActiveSession != null)
                        {
                            s.ActiveSession.Close();
                        }
                        signal.IsOnline = false;
                    }
                }



                // The timing corrections and the audio phase run only when every data file loaded.
                if (downloadSucceeded)
                {
                    // Must run after all data files, because it works from the calibrations, pleth
                    // tracks and rate windows those loads collected.
                    CorrectSoundSegmentLocationAccordingToData(recording);

                    isDownloadingCompleted = true;
                    if (DataDownloadComplete != null)
                    {
                        DataDownloadComplete(this, new DownloadingArgs());
                    }



                    // Audio files are loaded in index order into the single signal found for
                    // SignalTypes.Audio; when there is none, every file is passed over without
                    // error.
                    foreach (string fn in filesForAudioPartToIncludeInDownloads.Values)
                    {
                        string ext = Path.GetExtension(fn);
                        if (string.Compare(ext, Literals.LorvitorIntMediateFileExtension, true) == 0)
                        {
                            ISignal s = recording.Signals[SignalTypes.Audio];
                            if (s != null)
                            {
                                // A failed audio file stops the rest and marks the download as
                                // failed.
                                if (!LoadLorvitorAudio(fn, s))
                                {
                                    downloadSucceeded = false;
                                    hasError = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Set and announced after the loop whether or not an audio file failed.
                    isAudioDownloadCompleted = true;
                    if (AudioDownloadComplete != null)
                    {
                        AudioDownloadComplete(this, new DownloadingArgs());
                    }
                }
            }
            catch (Exception errr)
            {
                // Any exception ends the download as failed; the events for the data and audio
                // phases that had not yet been raised are not raised.
                hasError = true;
            }
            finally
            {
                // Runs on every exit path, including a thread abort, so writable signals always
                // end offline before DownloadComplete is raised.
                foreach (BraneRix.ComponentModel.ISignal signal in recording.Signals)
                {
                    if (signal is IWritableSignal)
                    {
                        signal.IsOnline = false;
                    }
                }

                if (DownloadComplete != null)
                {
                    DownloadComplete(this, new DownloadingArgs());
                }
            }
        }

        /// <summary>
        /// Returns the number after the last dot of the name without extension, provided that name
        /// is longer than 5 characters and contains "elt" in any case. Example: "abc_elt.0007" plus
        /// an extension gives "0007" and so 7. A name with no dot makes the whole name the number
        /// text, whose parse fails, and any failure returns -1.
        /// </summary>
        private static int GetFileNameIndex(string s)
        {
            try
            {
                string withoutExt = Path.GetFileNameWithoutExtension(s);
                if (withoutExt.Length > 5 && withoutExt.ToLower().Contains("elt"))
                {
                    int fndex = withoutExt.LastIndexOf(".");
                    string sindex = withoutExt.Substring(fndex + 1, withoutExt.Length - fndex - 1);
                    return int.Parse(sindex);
                }
            }
            catch
            {

            }

            return -1;
        }


        /// <summary>
        /// Stays NaN until CalculateSignalOffsets finds a calibration with at least 10000 counter
        /// points; UpdateSignalSampleRate is only called after it has been set.
        /// </summary>
        private double _samplingRateAdjustment = double.NaN; // Measured sampling rate / 75 Hz

        /// <summary>
        /// The rate window that type-0 embedded blocks are currently counted into; it is also the
        /// last item of _rateWindows.
        /// </summary>
        private RateWindow _currentRateWindow;
        /// <summary>
        /// Calibration results keyed by the data file's name without directory, each with the
        /// number of counter points it was fitted on.
        /// </summary>
        private SortedList<string, List<CalibrationEntry>> _calibrations = new SortedList<string, List<CalibrationEntry>>();
        /// <summary>
        /// One track per pleth session created while loading, so counter packets always attach to
        /// the most recent pleth session.
        /// </summary>
        private List<PlethTrack> _plethTracks = new List<PlethTrack>();
        private List<RateWindow> _rateWindows = new List<RateWindow>();

        /// <summary>
        /// Session start times are corrected first, which also rescales pleth, saturation and pulse
        /// signals; the device-rate rescale of channels 100 to 120 follows.
        /// </summary>
        void CorrectSoundSegmentLocationAccordingToData(IRecording recording)
        {

            CalculateSignalOffsets(recording);

            CorrectSamplingRateOfDevice(recording);
        }

        /// <summary>
        /// The last rate window with more than 100000 packets sets the factor (packets - 1) /
        /// (seconds * 200). Example: 120001 packets over 599.4 s give 120000 / 119880 ≈ 1.001. With
        /// no such window the factor stays 1.0 and nothing changes.
        /// </summary>
        void CorrectSamplingRateOfDevice(IRecording recording)
        {

            if (_rateWindows.Count == 0)
                return;


            double rangeObs = 1.0;

            foreach (RateWindow measure in _rateWindows)
            {
                if (measure.PacketCount <= 100000) continue;

                TimeSpan dt = measure.Stop - measure.Start;

                rangeObs = ((measure.PacketCount - 1) / (dt.TotalSeconds * 200.0));
            }

            // Exact comparison: only a factor of precisely 1.0 leaves the rates alone.
            if (rangeObs != 1)
            {
                // performed a real download.
                // Adjust sampling rate
                foreach (ISignal channel in recording.Signals)
                {

                    // Channels 100 to 120 are the ones fed from type-0 and type-1 embedded blocks
                    // in FeedChannelBuffers; only Monitor or Online writable ones are rescaled.
                    if (channel.ChannelNumber >= 100 && channel.ChannelNumber <= 120 && (channel.SourceType == SourceType.Monitor || channel.SourceType == SourceType.Online))
                    {
                        if (channel is IWritableSignal)
                        {
                            IWritableSignal wr = channel as IWritableSignal;
                            wr.UpdateSamplingRate(channel.SamplingRate * rangeObs);
                            channel.IsOnline = false;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Identify segments of signal, when for instance the device has been moved from one storage to the other.
        /// Calculate offsets in time in each segment.
        /// </summary>
        /// <param name="recording"></param>
        void CalculateSignalOffsets(IRecording recording)
        {

            // Without any stored calibration, session times and sampling rates are left unchanged.
            if (_calibrations.Count == 0)
            {
                return;
            }

            // Picks the calibration with the most counter points across all files; on a tie the
            // first one met in key order is kept.
            double bestRatio = 0.0;
            int bestCount = 0;
            foreach (string key in _calibrations.Keys)
            {
                foreach (CalibrationEntry entry in _calibrations[key])
                {
                    if (entry.CounterCount > bestCount)
                    {
                        bestRatio = entry.Ratio;
                        bestCount = entry.CounterCount;
                    }
                }
            }
            // Fewer than 10000 points in the best calibration is treated as too little to correct
            // anything, and _samplingRateAdjustment stays NaN.
            if (bestCount < 10000)
            {
                return;
            }
            // Example: a best ratio of 75.3 gives an adjustment of 1.004, which then scales the
            // sampling rates and the gap lengths below.
            _samplingRateAdjustment = bestRatio / 75.0;

            // For each pleth session starting less than 60 s after the one before it, a gap is
            // recorded, measured from the stop of the most recent session longer than 10 minutes
            // when there is one. Example: A runs 30 min, B starts 20 s after A and runs 5 min, C
            // starts 10 s after B: B's gap is 20 s from A, and C's gap runs from A's stop to C's
            // start.
            List<SessionGap> gaps = new List<SessionGap>();
            ISession lastLongSession = null;
            foreach (ISignal s in recording.Signals)
            {
                if (s.Type.IsMatch(SignalTypes.Pleth))
                {
                    ISession previous = null;
                    foreach (ISession session in s.Sessions.Items)
                    {
                        if (previous != null)
                        {
                            // The session's own length is checked only after its gap is computed,
                            // so a session never measures its gap from itself.
                            TimeSpan gap = session.StartTime - previous.StopTime;
                            if (gap.TotalSeconds < 60)
                            {
                                if (lastLongSession != null)
                                {
                                    gap = session.StartTime - lastLongSession.StopTime;
                                }
                                gaps.Add(new SessionGap(lastLongSession == null ? previous : lastLongSession, session, gap));
                            }
                        }
                        TimeSpan duration = session.StopTime - session.StartTime;
                        if (duration.TotalMinutes > 10)
                        {
                            lastLongSession = session;
                        }
                        previous = session;
                    }
                }
                // Pleth, saturation and pulse signals get their sampling rate multiplied by the
                // adjustment.
                if (s.Type.IsMatch(SignalTypes.Pleth) || s.Type.IsMatch(SignalTypes.Saturation) || s.Type.IsMatch(SignalTypes.SaturationBB) || s.Type.IsMatch(SignalTypes.Pulse))
                {
                    UpdateSignalSampleRate(s);
                }

            }
            // Each pleth track with more than 20 counter points gets its session start
            // re-estimated from the earliest-arriving counter point, and the start is moved only
            // when the change is under 2 s.
            foreach (PlethTrack m in _plethTracks)
            {
                if (m.Count > 20)
                {

                    // Time per counter step fitted over all of the track's points; the overload
                    // below uses it to predict when each point should have arrived.
                    double rangeObs = CalcRange(m.Timestamps, m.Counters);

                    List<double> pleth = new List<double>();
                    List<double> dataSource = new List<double>();
                    List<double> counter = new List<double>();
                    List<double> rangeObsArray = new List<double>();

                    // Fills four parallel lists with the timestamps, packet counters, sample
                    // counters and residuals of the points that arrived clearly early; the lists
                    // are named pleth, dataSource, counter and rangeObsArray here.
                    CalcRange(m.Timestamps, m.Counters, m.SampleCounters, rangeObs, pleth, dataSource, counter, rangeObsArray);
                    // Next, find the minum of rangeObsArray
                    double smallest = Double.MaxValue;
                    int index = 0;
                    // The smallest residual is the point that arrived earliest relative to the
                    // fit; its index selects entries from all four lists.
                    for (int i = 0; i < rangeObsArray.Count; i++)
                    {
                        if (smallest > rangeObsArray[i])
                        {
                            smallest = rangeObsArray[i];
                            index = i;
                        }
                    }
                    if (dataSource.Count > 0)
                    {
                        // Example: packet counter 1040, FirstCounter 1000 and sample counter 1013
                        // give 13 and 40 * 25 + 13 = 1013 samples, which at 75 Hz is 13506.7 ms.
                        double cnt = counter[index] % 25;
                        double staticPointerPackets = dataSource[index] - m.FirstCounter;
                        double staticPointerSamples = (staticPointerPackets * 25) + cnt;

                        double sampledSamples;

                        sampledSamples = staticPointerSamples * (1000.0 / m.Session.SamplingRate);



                        // Example: a timestamp of 14000 ms with 13506.7 ms of samples and the
                        // fixed 300 ms gives a shift of 193.3 ms from the file header's start.
                        double startTimeDifference = pleth[index] - sampledSamples - 300; // Timestamp of monitor session compared to plethsession

                        // The track's start time is the data file header's start time, not the
                        // session's own start, so the result is an absolute session start.
                        DateTime t = m.StartTime;
                        DateTime newTime = t.AddMilliseconds(startTimeDifference);

                        if ((m.Session as IWritableSession) != null)
                        {
                            TimeSpan t2 = newTime - m.Session.StartTime;

                            // Estimates more than 2 s away from the current start are discarded as
                            // implausible, leaving that session unchanged.
                            if (Math.Abs(t2.TotalMilliseconds) < 2000)
                            {
                                ((IWritableSession)m.Session).SetStartTime(newTime);
                                ((IWritableSession)m.Session).UpdateSessionHeader();
                            }
                        }
                    }
                }
            }

            // Now, extrapolate for all other sessions


            foreach (SessionGap t in gaps)
            {

                // Each gap is rescaled by the adjustment and the next session is placed that far
                // after the previous session's stop. Example: a 20 s gap with an adjustment of
                // 1.004 places it 19.92 s later.
                if (t.NextSession is IWritableSession)
                {
                    TimeSpan timeDifference = TimeSpan.FromSeconds(t.Gap.TotalSeconds / _samplingRateAdjustment);
                    ((IWritableSession)t.NextSession).SetStartTime(t.PreviousSession.StopTime.Add(timeDifference));
                    ((IWritableSession)t.NextSession).UpdateSessionHeader();
                }


            }
        }

        /// <summary>
        /// Scales the signal's rate by _samplingRateAdjustment; signals that are not writable are
        /// left as they are.
        /// </summary>
        void UpdateSignalSampleRate(ISignal a_signal)
        {
            if (a_signal is IWritableSignal)
            {
                IWritableSignal wr = a_signal as IWritableSignal;
                wr.UpdateSamplingRate(a_signal.SamplingRate * _samplingRateAdjustment);
                a_signal.IsOnline = false;
            }
        }

        /// <summary>
        /// Data and audio fractions default to 1 when their total is zero. An event is raised on
        /// the first call, whenever either fraction is exactly 1, or when either moved by more than
        /// 0.01 since the last raised one. Example: data progress going from 0.495 to 0.503 is
        /// skipped, and 0.506 is raised. Exceptions from handlers are swallowed.
        /// </summary>
        void NotifyRecDownEvent(RecordingDownloadEventArgs.CopyStatus a_copystatus, string a_srcFile)
        {
            try
            {
                if (ProgressUpdate != null)
                {
                    double datadown = 1;
                    double audiodown = 1;

                    if (totalFilesInBytes > 0)
                        datadown = (double)downloadedFileData / (double)totalFilesInBytes;
                    if (totalAudioFilesInBytes > 0)
                        audiodown = (double)downloadedAudioData / (double)totalAudioFilesInBytes;

                    double total = (double)(downloadedFileData + downloadedAudioData) / (double)(totalFilesInBytes + totalAudioFilesInBytes);
                    if ((lastUpdateEventArgs == null) || (datadown == 1.0 || audiodown == 1.0 || ((Math.Abs(lastUpdateEventArgs.AudioProgress - audiodown) > 0.01) || (Math.Abs(lastUpdateEventArgs.DataProgress - datadown) > 0.01))))
                    {
                        RecordingDownloadEventArgs recdDownEvent = new RecordingDownloadEventArgs(datadown, audiodown, total, a_srcFile, a_copystatus);
                        lastUpdateEventArgs = recdDownEvent;
                        ProgressUpdate(this, recdDownEvent);
                    }

                }
            }
            catch
            {

            }
        }

        private bool LoadLorvitorData(string fileName, ISignals signals)
        {
            bool result = true;
            // -1 means the recording has no pleth signal; the calibration steps below test for it.
            int plethChannel = -1;
            int gravityXChannel = 0;
            int gravityYChannel = 0;
            int gravityZChannel = 0;
            int abdomenChannel = 0;
            int thoraxChannel = 0;
            int embeddedChannel = 0;

            // Maps the channel numbers used in packets to writable signals, each initialized
            // before use; a later signal with the same channel number replaces an earlier one.
            Dictionary<int, IWritableSignal> destinations = new Dictionary<int, IWritableSignal>();
            // Channels that already got their first session from this file; the first packet of a
            // channel always opens a new session.
            List<int> startedChannels = new List<int>();
            // Embedded payloads are appended here across packets so that blocks split over two
            // packets can still be parsed.
            FragmentedStream embeddedStream = new FragmentedStream();
            // Per-channel buffers for samples taken from embedded blocks, created on first use and
            // flushed after each chunk.
            Dictionary<int, ChannelBuffer> channelBuffers = new Dictionary<int, ChannelBuffer>();

            foreach (ISignal signal in signals)
            {
                if (signal.ChannelNumber < 0) continue;

                IWritableSignal writable = signal as IWritableSignal;
                if (writable != null)
                {
                    writable.Initialize();
                    destinations[signal.ChannelNumber] = writable;
                }

                if (signal.Type.IsMatch(SignalTypes.Pleth))
                    plethChannel = signal.ChannelNumber;
                else if (signal.Type.IsMatch(SignalTypes.Gravity_X))
                    gravityXChannel = signal.ChannelNumber;
                else if (signal.Type.IsMatch(SignalTypes.Gravity_Y))
                    gravityYChannel = signal.ChannelNumber;
                else if (signal.Type.IsMatch(SignalTypes.Gravity_Z))
                    gravityZChannel = signal.ChannelNumber;
                else if (signal.Type.IsMatch(SignalTypes.AbdomenBeltAC))
                    abdomenChannel = signal.ChannelNumber;
                else if (signal.Type.IsMatch(SignalTypes.ThoraxBeltAC))
                    thoraxChannel = signal.ChannelNumber;
            }

            FileStream fs = null;
            // Track runs of 202 counter packets that each follow the last by one; a run ends in a
            // calibration.
            uint lastCounter = 0;
            uint counterRun = 0;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan);
                // A header that cannot be read raises an IOException, which the catch turns into a
                // false result.
                LorvitorIntermediateLoader.LorvitorHeader header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fs));

                if (header == null)
                {
                    throw new IOException(StringTable.GetString(-1347869449));
                }

                // Null when the header carries no encryption version above zero, in which case
                // payloads are used as read.
                IDataDecrypter decrypter = GetDecrypter(header);
                // Data is read in chunks of up to 100000 bytes; position is the absolute file
                // offset of the next packet not yet consumed.
                byte[] buffer = new byte[100000];
                int position = (int)header.DataOffset;
                List<double> counterTimes = new List<double>(20000);
                List<double> counterRuns = new List<double>(20000);

                // Header bytes count as downloaded so progress starts from the data offset.
                downloadedFileData += fs.Position;
                long length = fs.Length;

                foreach (LorvitorIntermediateLoader.LorvitorSignalInfo info in header.Signals)
                {
                    // The embedded channel is found by comparing header signal labels
                    // case-insensitively; if none matches it stays 0.
                    if (string.Compare(info.Label, StringTable.GetString(-1347867786), true) == 0)
                    {
                        embeddedChannel = info.ChannelNumber;
                    }
                }

                // Each pass seeks to position and parses whole packets from one chunk. Because
                // position only advances past fully consumed packets, a packet cut off at the
                // chunk's end is read again at the start of the next chunk.
                while (true)
                {
                    if (isDownLoadCancelled)
                    {
                        result = false;
                        break;
                    }
                    // Seven bytes or fewer left cannot hold a packet header.
                    if (position >= length - 7) break;

                    fs.Seek(position, SeekOrigin.Begin);
                    int read = fs.Read(buffer, 0, Math.Min(100000, (int)(length - position)));

                    // The stream spans the whole buffer, so read, not the buffer length, bounds
                    // the parse.
                    MemoryStream packetStream = new MemoryStream(buffer);
                    BinaryReader packetReader = new BinaryReader(packetStream);
                    bool endOfFile = false;

                    // A packet is a channel byte, a little-endian 32-bit time offset in
                    // milliseconds and a 16-bit sample count, followed by two bytes per sample.
                    while (packetStream.Position + 7 < read)
                    {
                        byte channel = packetReader.ReadByte();
                        uint timeOffset = packetReader.ReadUInt32();
                        ushort sampleCount = packetReader.ReadUInt16();
                        int payloadLength = sampleCount * 2;

                        // A packet running past the end of the file ends this file once the
                        // current chunk is done.
                        if (position + 7 + payloadLength > length)
                        {
                            endOfFile = true;
                            break;
                        }

                        // Not a packet header, look again one byte further on
                        if ((channel > 50 && (channel < 200 || channel >= 210)) || sampleCount > 1000 || timeOffset > 140000000u)
                        {
                            packetStream.Seek(-6, SeekOrigin.Current);
                            position++;
                            continue;
                        }

                        // The payload runs past this chunk; position still points at this packet's
                        // header, so the next chunk starts with it.
                        if (packetStream.Position + payloadLength > read) break;

                        // Channel 205 resets the decrypter and carries nothing else; its payload
                        // is skipped without decrypting.
                        if (channel == 205)
                        {
                            if (decrypter != null)
                            {
                                decrypter.Reset();
                            }
                            // The payload bytes are skipped in the stream, and position advances
                            // past the whole packet.
                            packetStream.Seek(payloadLength, SeekOrigin.Current);
                            position += 7 + payloadLength;
                            continue;
                        }

                        // Payloads are decrypted in place before any dispatch, including for the
                        // control channels.
                        byte[] payload = packetReader.ReadBytes(payloadLength);
                        if (decrypter != null)
                        {
                            decrypter.DecryptData(payload);
                        }

                        IWritableSignal dest;
                        // Packet times are the header start plus the packet's millisecond offset.
                        DateTime packetTime = header.StartTime.AddMilliseconds(timeOffset);

                        if (destinations.TryGetValue(channel, out dest))
                        {
                            // The packet time marks the end of its samples, so the session start
                            // is moved back by the payload's duration. Example: 50 bytes at 2
                            // bytes per sample and 25 Hz moves it back 1 s.
                            DateTime sessionStart = packetTime.AddSeconds(-payload.Length / (dest.BytesPerSample * dest.Channel.SamplingRate));

                            // An empty payload only advances past its 7-byte header.
                            if (payload.Length == 0)
                            {
                                downloadedFileData += 7;
                                position += 7;
                                continue;
                            }

                            // A payload larger than 5 bytes per hertz of sampling rate (over 125
                            // bytes at 25 Hz) is taken as a false header: position moves one byte
                            // on and the chunk is re-read from there.
                            if (payload.Length > 5.0 * ((ISignal)dest).SamplingRate)
                            {
                                position++;
                                break;
                            }

                            if (dest.ActiveSession == null || dest.NeedsNewSession(sessionStart, sampleCount))
                            {
                                dest.NeedsNewSession(sessionStart, sampleCount);

                                // Within one file, belt and gravity channels fill gaps of fewer
                                // than 1000000 samples with zero bytes instead of starting a new
                                // session. Example: a 2 s gap at 25 Hz writes 50 zero samples.
                                // Larger or negative gaps, and all other channels, start a new
                                // session.
                                if (!startedChannels.Contains(channel))
                                {
                                    dest.CreateSession(sessionStart);
                                    startedChannels.Add(channel);
                                }
                                else if (channel == abdomenChannel || channel == thoraxChannel || channel == gravityXChannel || channel == gravityYChannel || channel == gravityZChannel)
                                {
                                    // Fill short gaps with zeros instead of starting a new session
                                    long missingSamples = (int)((sessionStart - ((ISignal)dest).StopTime).TotalSeconds * dest.Channel.SamplingRate);
                                    if (missingSamples > 0 && missingSamples < 1000000)
                                    {
                                        dest.ActiveSession.Write(new byte[missingSamples * dest.Channel.BytesPerSample]);
                                    }
                                    else
                                    {
                                        dest.CreateSession(sessionStart);
                                    }
                                }
                                else
                                {
                                    dest.CreateSession(sessionStart);
                                }

                                // Each new pleth session starts a new track, so later 201 and 202
                                // packets feed that session's track.
                                if (channel == plethChannel)
                                {
                                    _plethTracks.Add(new PlethTrack(dest.ActiveSession as ISession, header.StartTime));
                                }
                                // Snore-envelope session starts are the anchors that audio files
                                // are later aligned to.
                                if (dest.Channel.Type.IsMatch(SignalTypes.SnoreEnvelope))
                                {
                                    snoreTimeStamps.Add(sessionStart);
                                }
                            }
                            dest.ActiveSession.Write(payload, packetTime);
                        }
                        else if (channel == embeddedChannel)
                        {
                            // ParseEmbeddedStream consumes whole blocks and leaves a partial one
                            // in the stream for the next packet.
                            embeddedStream.Write(payload, 0, payload.Length);
                            ParseEmbeddedStream(embeddedStream, packetTime, destinations, channelBuffers);
                        }
                        else if (channel >= 200 && channel < 210)
                        {
                            // Channel 201 carries a sample counter and a packet counter of 4 bytes
                            // each; the latest track keeps its first 200 such points and drops
                            // points whose packet counter is zero.
                            if (channel == 201 && _plethTracks.Count > 0)
                            {
                                PlethTrack track = _plethTracks[_plethTracks.Count - 1];
                                if (track.Count < 200 && payload.Length == 8)
                                {
                                    uint sampleCounter = BitConverter.ToUInt32(payload, 0);
                                    uint packetCounter = BitConverter.ToUInt32(payload, 4);
                                    if (packetCounter > 0)
                                    {
                                        track.SampleCounters.Add(sampleCounter);
                                        track.Counters.Add(packetCounter);
                                        track.Timestamps.Add(timeOffset);
                                    }
                                }
                            }
                            // Channel 202 carries a counter. Each one overwrites FirstCounter of
                            // the latest pleth track, and it continues the current run when it is
                            // one more than the last, or when it is 0 after a value above 16382.
                            if (channel == 202)
                            {
                                uint counter = BitConverter.ToUInt32(payload, 0);
                                if (_plethTracks.Count > 0)
                                {
                                    PlethTrack track = _plethTracks[_plethTracks.Count - 1];
                                    track.FirstCounter = counter;
                                }

                                if (counter == lastCounter + 1)
                                {
                                    counterRun++;
                                }
                                else if (counter == 0 && lastCounter > 16382)
                                {
                                    counterRun++;
                                }
                                else
                                {
                                    // A break in the run stores a calibration from the points
                                    // collected so far for the current pleth session, and the run
                                    // count restarts at zero.
                                    if (plethChannel >= 0)
                                    {
                                        StoreCalibration(counterTimes, counterRuns, destinations[plethChannel].ActiveSession as ISession, fileName);
                                    }
                                    counterRun = 0;
                                }

                                // At most 20000 points are kept per run; StoreCalibration clears
                                // them when the run ends.
                                if (counterTimes.Count < 20000)
                                {
                                    counterTimes.Add(timeOffset);
                                    counterRuns.Add(counterRun);
                                }
                                lastCounter = counter;
                            }
                        }

                        downloadedFileData += 7 + payloadLength;
                        position += 7 + payloadLength;
                    }

                    // Flushing after every chunk passes buffered embedded samples on to their
                    // signals before progress is reported.
                    foreach (KeyValuePair<int, ChannelBuffer> pair in channelBuffers)
                    {
                        pair.Value.Flush();
                    }

                    packetStream.Close();
                    packetStream = null;
                    packetReader.Close();
                    packetReader = null;

                    NotifyRecDownEvent(RecordingDownloadEventArgs.CopyStatus.CopyingData, fileName);

                    if (isDownLoadCancelled)
                    {
                        result = false;
                        break;
                    }
                    if (endOfFile) break;
                }

                // Stores the calibration for the run still open at the end of the file.
                if (plethChannel >= 0)
                {
                    StoreCalibration(counterTimes, counterRuns, destinations[plethChannel].ActiveSession as ISession, fileName);
                }
            }
            catch (Exception err)
            {
                // Any exception, such as a short control payload or a write failure, makes the
                // file count as failed.
                result = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return result;
        }

        private void ParseEmbeddedStream(FragmentedStream stream, DateTime time, Dictionary<int, IWritableSignal> destinations, Dictionary<int, ChannelBuffer> channelBuffers)
        {
            // Blocks start with an 8-byte header: a 16-bit marker that must equal 544, then a
            // 16-bit block type at byte 4 and a 16-bit counter at byte 6. Type 0 and type 3 carry
            // 38 bytes of samples, and types 1 and 2 carry 4 bytes.
            if (stream.Length <= 0)
            {
                return;
            }

            byte[] blockHeader = new byte[8];
            byte[] block = new byte[38];
            byte[] shortBlock = new byte[4];
            byte[] extraBlock = new byte[38];

            while (true)
            {
                int remaining = (int)(stream.Length - stream.Position);
                // Eight bytes or fewer cannot hold a header plus data, so parsing waits for more
                // input.
                if (remaining <= 8)
                {
                    stream.Flush();
                    return;
                }

                stream.Read(blockHeader, 0, 8);
                ushort marker = BitConverter.ToUInt16(blockHeader, 0);
                // Not a block header: stepping back 7 bytes retries one byte after where this
                // header was read.
                if (marker != 544)
                {
                    stream.Seek(-7, SeekOrigin.Current);
                    continue;
                }

                ushort blockType = BitConverter.ToUInt16(blockHeader, 4);
                ushort counter = BitConverter.ToUInt16(blockHeader, 6);
                remaining = (int)(stream.Length - stream.Position);
                bool incomplete = false;

                if (blockType == 0)
                {
                    if (remaining < block.Length)
                    {
                        incomplete = true;
                    }
                    else
                    {
                        stream.Read(block, 0, block.Length);
                        // Type-0 blocks hold 19 two-byte samples for channels 100 to 118.
                        FeedChannelBuffers(block, time, counter, 100, destinations, channelBuffers);

                        // Type-0 blocks are also counted into rate windows, and a gap of more than
                        // 0.2 s since the window's last block starts a new window. Example: blocks
                        // at 10.00 s and 10.15 s share a window, while one at 10.40 s opens
                        // another.
                        if (_currentRateWindow == null)
                        {
                            StartRateWindow(time);
                        }
                        if ((time - _currentRateWindow.Stop).TotalSeconds > 0.2)
                        {
                            StartRateWindow(time);
                        }
                        _currentRateWindow.PacketCount++;
                        _currentRateWindow.Stop = time;
                    }
                }
                else if (blockType == 1 || blockType == 2)
                {
                    if (remaining < block.Length)
                    {
                        incomplete = true;
                    }
                    else
                    {
                        stream.Read(shortBlock, 0, shortBlock.Length);
                        // Types 1 and 2 hold two samples, for channels 119 and 120 or for channels
                        // 121 and 122.
                        FeedChannelBuffers(shortBlock, time, counter, blockType == 1 ? 119 : 121, destinations, channelBuffers);
                    }
                }
                else if (blockType == 3)
                {
                    if (remaining < block.Length)
                    {
                        incomplete = true;
                    }
                    else
                    {
                        stream.Read(extraBlock, 0, extraBlock.Length);
                        // Type-3 blocks hold 19 samples for channels 300 to 318.
                        FeedChannelBuffers(extraBlock, time, counter, 300, destinations, channelBuffers);
                    }
                }

                // An incomplete block ends parsing; its header was already read, so it is stepped
                // back over below.
                if (incomplete) break;
            }

            // Leave the incomplete block for the next call
            stream.Seek(-8, SeekOrigin.Current);
            stream.Flush();
        }

        /// <summary>
        /// A new window starts with zero length at the given time and is appended to the list that
        /// CorrectSamplingRateOfDevice reads.
        /// </summary>
        private void StartRateWindow(DateTime time)
        {
            RateWindow window = new RateWindow();
            window.Start = time;
            window.Stop = time;
            _currentRateWindow = window;
            _rateWindows.Add(_currentRateWindow);
        }

        /// <summary>
        /// Each 2-byte pair of data goes to channel firstChannel + offset / 2, and pairs for
        /// channels without a writable signal are dropped. A channel's buffer is created on first
        /// use with the signal's sampling rate, truncated to an integer, as its size.
        /// </summary>
        private void FeedChannelBuffers(byte[] data, DateTime time, int counter, int firstChannel, Dictionary<int, IWritableSignal> destinations, Dictionary<int, ChannelBuffer> channelBuffers)
        {
            for (int offset = 0; offset < data.Length; offset += 2)
            {
                int channel = firstChannel + offset / 2;
                if (destinations.ContainsKey(channel))
                {
                    IWritableSignal dest = destinations[channel];
                    ISignal signal = dest as ISignal;
                    if (!channelBuffers.ContainsKey(channel))
                    {
                        channelBuffers.Add(channel, new ChannelBuffer((int)signal.SamplingRate, dest));
                    }
                    channelBuffers[channel].Add(data, offset, counter, time);
                }
            }
        }

        /// <summary>
        /// A decrypter is requested only when the header holds an integer version property above
        /// zero; the string parameter defaults to empty when absent.
        /// </summary>
        private IDataDecrypter GetDecrypter(LorvitorIntermediateLoader.LorvitorHeader header)
        {
            int encryptionVersion = 0;
            string encryptionParameter = string.Empty;

            if (header.Properties.ValueExists(StringTable.GetString(-1347868000), typeof(int)))
            {
                encryptionVersion = (int)header.Properties[StringTable.GetString(-1347868000)];
            }
            if (header.Properties.ValueExists(StringTable.GetString(-1347868010), typeof(string)))
            {
                encryptionParameter = (string)header.Properties[StringTable.GetString(-1347868010)];
            }

            if (encryptionVersion > 0)
            {
                return DataDecryptors.GetDecrypter(StringTable.GetString(-1347869457), encryptionParameter, encryptionVersion);
            }
            return null;
        }

        /// <summary>
        /// Runs of more than 500 points become a calibration entry with ratio 25000 / fitted time
        /// per counter step. Example: a fit of 333.33 ms per step gives 75.0, which later yields an
        /// adjustment of 1.0. Shorter runs are discarded, and the lists are cleared either way.
        /// </summary>
        private void StoreCalibration(List<double> counterTimes, List<double> counterRuns, ISession session, string fileName)
        {
            if (counterTimes.Count > 500)
            {
                double slope = CalcRange(counterTimes, counterRuns);
                double ratio = 25000.0 / slope;
                string name = Path.GetFileName(fileName);

                if (!_calibrations.ContainsKey(name))
                {
                    _calibrations.Add(name, new List<CalibrationEntry>());
                }
                _calibrations[name].Add(new CalibrationEntry(ratio, session, counterRuns.Count, name));
            }

            counterTimes.Clear();
            counterRuns.Clear();
        }

        /// <summary>
        /// Least squares slope of time against counter, with counter wrap-arounds removed.
        /// </summary>
        private double CalcRange(List<double> timestamps, List<double> counters)
        {
            // A drop of more than 1000 between neighbouring counters counts as a wrap, and 16384
            // is added per wrap so far. Example: 16380, 16383, 2 become 16380, 16383, 16386.
            // Points whose unwrapped value is 0 are left out of the fit.
            List<double> unwrapped = new List<double>(counters);
            int wraps = 0;
            for (int i = 0; i < counters.Count - 1; i++)
            {
                if (counters[i] - counters[i + 1] > 1000)
                {
                    wraps++;
                }
                unwrapped[i + 1] = counters[i + 1] + wraps * 16384.0;
            }

            double meanTime = 0.0;
            double meanCounter = 0.0;
            int used = 0;
            for (int i = 0; i < unwrapped.Count - 1; i++)
            {
                if (unwrapped[i] != 0)
                {
                    meanTime += timestamps[i];
                    meanCounter += unwrapped[i];
                    used++;
                }
            }
            meanTime /= used;
            meanCounter /= used;

            double covariance = 0.0;
            double variance = 0.0;
            for (int i = 0; i < unwrapped.Count; i++)
            {
                if (unwrapped[i] != 0)
                {
                    covariance += (timestamps[i] - meanTime) * (unwrapped[i] - meanCounter);
                    variance += Math.Pow(timestamps[i] - meanTime, 2);
                }
            }

            // Returns variance of time over covariance of time and counter, the reciprocal of the
            // counter-on-time least-squares slope, so the result is in time units per counter
            // step.
            return variance / covariance;
        }

        /// <summary>
        /// Collects the points that arrived clearly earlier than the counters predict.
        /// </summary>
        private void CalcRange(List<double> timestamps, List<double> counters, List<double> sampleCounters, double slope, List<double> earlyTimestamps, List<double> earlyCounters, List<double> earlySampleCounters, List<double> earlyResiduals)
        {
            // Each point's expected time comes from the first point plus its counter distance
            // times the slope; the residual is actual minus expected, and the first point itself
            // gets no residual.
            double[] expected = new double[timestamps.Count - 1];
            double[] residuals = new double[timestamps.Count - 1];

            for (int i = 1; i < timestamps.Count; i++)
            {
                expected[i - 1] = timestamps[0] + (counters[i] - counters[0]) * slope;
                residuals[i - 1] = timestamps[i] - expected[i - 1];
            }

            // Points more than 400 below the mean residual are collected. Example: a mean residual
            // of 50 gives a threshold of -350, so a point at -420 is kept.
            double threshold = Maths.Mean((DoubleVector)residuals) - 400.0;

            for (int i = 0; i < residuals.Length; i++)
            {
                if (residuals[i] < threshold)
                {
                    // Residual i belongs to point i + 1, so every list is indexed one on to stay
                    // in step.
                    earlyTimestamps.Add(timestamps[i + 1]);
                    earlyCounters.Add(counters[i + 1]);
                    earlySampleCounters.Add(sampleCounters[i + 1]);
                    earlyResiduals.Add(residuals[i]);
                }
            }
        }

        /// <summary>
        /// Writes one audio file into a single new session whose start is the nearest
        /// snore-envelope start to the header's time stamp, copying data in 1000000-byte chunks.
        /// The session is closed, the file closed and the signal set offline on every exit, and any
        /// exception gives false.
        /// </summary>
        private bool LoadLorvitorAudio(string fileName, ISignal data)
        {
            Stream fs = null;
            bool result = true;
            IWritableSignal dest = data as IWritableSignal;
            try
            {

                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan);
                BinaryReader reader = new BinaryReader(fs);

                LorvitorAudioLoader.LorvitorAudioHeader header = LorvitorAudioLoader.LoadHeader(reader);

                if (header == null)
                {
                    throw new IOException("Invalid wav file header");
                }

                // Only the bytes from the header's data position on are copied; everything before
                // it counts as downloaded.
                fs.Seek(header.DataPosition, SeekOrigin.Begin);

                downloadedAudioData += fs.Position;
                data.IsOnline = true;
                // Must run after the data files are loaded, since snoreTimeStamps is filled while
                // data loads.
                DateTime startTime = TimeStampReallocation(header.TimeStamp);

                dest.CreateSession(startTime);

                byte[] buffer = new byte[1000000];

                long total = fs.Length;

                bool loop = true;

                while (loop)
                {
                    if (isDownLoadCancelled)
                    {
                        result = false;
                        break;
                    }

                    int bytesRequest = (int)Math.Min(1000000, total - fs.Position);

                    int read = reader.Read(buffer, 0, bytesRequest);


                    downloadedAudioData += read;
                    // A read of zero bytes marks the end of the file.
                    if (read <= 0) break;
                    dest.ActiveSession.Write(buffer, read);



                    // Progress is reported after each chunk written.
                    NotifyRecDownEvent(RecordingDownloadEventArgs.CopyStatus.Flash, fileName);
                }

            }
            catch (Exception err)
            {
                result = false;
            }
            finally
            {
                if (dest != null && dest.ActiveSession != null)
                {
                    dest.ActiveSession.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
                data.IsOnline = false;
            }

            return result;
        }


        /// <summary>
        /// Returns the collected snore-envelope start nearest to origTime in absolute seconds, with
        /// no limit on distance; ties keep the earlier entry in the list, and an empty list returns
        /// origTime. Example: starts 15 s before and 25 s after give the one 15 s before.
        /// </summary>
        private DateTime TimeStampReallocation(DateTime origTime)
        {

            if (snoreTimeStamps.Count == 0)
            {
                return origTime;
            }

            DateTime nearestTimeStamp = origTime;
            double nearestDistance = double.MaxValue;

            double thisDistance;
            foreach (DateTime timeStamp in snoreTimeStamps)
            {

                thisDistance = Math.Abs((timeStamp - origTime).TotalSeconds);
                if (thisDistance < nearestDistance)
                {
                    nearestDistance = thisDistance;
                    nearestTimeStamp = timeStamp;
                }
            }


            return nearestTimeStamp;


        }

        #region Public properties and methods
        /// <summary>
        /// Set when the data phase succeeds and before its event is raised; it is not cleared when
        /// a new download starts.
        /// </summary>
        public bool IsDataDownloadComplete
        {
            get { return isDownloadingCompleted; }
        }
        public bool IsAudioDownloadComplete
        {
            get { return isAudioDownloadCompleted; }
        }

        /// <summary>
        /// The freshly created Periods is passed on only when it reports empty, in which case the
        /// periods are estimated from the data file headers by GetData.
        /// </summary>
        public static Periods GetDownloadPeriods(string[] files)
        {
            Periods p = new Periods();
            if (p.IsEmpty)
            {
                p = GetData(files);
            }
            return p;
        }

        public bool IsDownloadSuccsesfull
        {
            get { return !hasError; }
        }

        /// <summary>
        /// Estimates, per data file over 2000 bytes with a valid header start time, a period
        /// starting at that time and joins all of them. Per second, the file is taken to hold 5
        /// bytes per header signal plus twice a tenth of the summed rates, and the period lasts 11
        /// % of the resulting seconds. Example: 4 signals summing 500 Hz give 20 + 100 = 120 bytes
        /// per second, so 1200000 data bytes give 10000 s and a period of 1100 s.
        /// </summary>
        static Periods GetData(string[] files)
        {
            Periods result = new Periods();
            if (files == null || files.Length == 0)
            {
                return result;
            }

            LorvitorIntermediateLoader.LorvitorHeader header;
            FileStream fs;

            double samplingRate;
            foreach (string fileName in files)
            {
                if (string.Compare(Path.GetExtension(fileName), Literals.LorvitorFileExtension, true) != 0)
                    continue;

                FileInfo fileInfo = new FileInfo(fileName);

                if (fileInfo.Length <= 2000) continue;

                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fs));


                if (header == null || header.StartTime == DateTime.MinValue)
                {
                    fs.Close();
                    continue;
                }
                else
                {
                    DateTime d1 = header.StartTime;

                    samplingRate = 0;

                    foreach (LorvitorIntermediateLoader.LorvitorSignalInfo sInfo in header.Signals)
                    {
                        samplingRate += sInfo.SamplingRate;
                    }

                    double cSamplingRate = samplingRate / 10.0;

                    double total = fs.Length - header.DataOffset;

                    double signalsSamplingRate = header.Signals.Length * 5.0 + cSamplingRate * 2.0;
                    double seconds = (total / signalsSamplingRate);

                    result.OrWith(new Period(d1, d1.AddSeconds(11.0 * seconds / 100.0)));
                }

                fs.Close();


            }

            return result;
        }

        /// <summary>
        /// Set by DownloadRecordingTo on any failure and read through IsDownloadSuccsesfull.
        /// </summary>
        bool hasError = false;

        #endregion



        internal sealed partial class ChannelBuffer
        {
            /// <summary>
            /// Buffers samples fed from embedded blocks until Flush writes them to the destination
            /// signal.
            /// </summary>
            List<byte> _downloadData;
            IWritableSignal _signal;
            int _channelID;
            DateTime _firstTimestampOfRecording = DateTime.MinValue;
            TimeSpan _oneSampleInTimespan = TimeSpan.Zero;
            byte[] _twoBytes = new byte[2];


            /// <summary>
            /// The list's initial size is the sampling rate FeedChannelBuffers passes in, and the
            /// length of one sample is precomputed from the signal's rate, e.g. 40 ms at 25 Hz.
            /// </summary>
            public ChannelBuffer(int a_bufferSize, IWritableSignal a_destinationSignal)
            {
                _downloadData = new List<byte>(a_bufferSize);
                _signal = a_destinationSignal;
                _oneSampleInTimespan = TimeSpan.FromSeconds(1.0 / ((ISignal)_signal).SamplingRate);
            }
        }

        #region Scale data analysis classes
        /// <summary>
        /// Packets counted over a period of uninterrupted embedded data
        /// </summary>
        internal sealed partial class RateWindow
        {
            /// <summary>
            /// Counts the type-0 embedded blocks between the first and last block time of one
            /// uninterrupted stretch; CorrectSamplingRateOfDevice turns count and span into a rate
            /// factor.
            /// </summary>
            private long _packetCount;
            private DateTime _start;
            private DateTime _stop;

            public RateWindow()
            {
            }
        }

        internal sealed partial class PlethTrack
        {
            /// <summary>
            /// Parallel lists filled together from 201 packets; the CalcRange overloads index them
            /// together, so they must stay the same length.
            /// </summary>
            private List<double> _timestamps;
            private List<double> _counters;
            private List<double> _sampleCounters;
            private ISession _session;
            /// <summary>
            /// Overwritten by every 202 packet while this is the latest track; the offset
            /// computation subtracts it from packet counters.
            /// </summary>
            private double _firstCounter;
            private DateTime _startTime;
            private bool _hasFirstCounter;

            /// <summary>
            /// The start time passed in is the data file header's start, which the session-start
            /// estimate is measured from.
            /// </summary>
            public PlethTrack(ISession a_session, DateTime a_startTime)
            {
                _session = a_session;
                _timestamps = new List<double>();
                _counters = new List<double>();
                _sampleCounters = new List<double>();
                _startTime = a_startTime;
            }
        }

        internal sealed partial class CalibrationEntry
        {
            /// <summary>
            /// Ratio from StoreCalibration, the pleth session open at the time, and the number of
            /// counter points it was fitted on, which CalculateSignalOffsets uses to pick the best
            /// entry.
            /// </summary>
            private double _ratio;
            private ISession _session;
            private int _counterCount;
            private string _fileName;

            public CalibrationEntry(double a_ratio, ISession a_session, int a_counterCount, string a_fileName)
            {
                _ratio = a_ratio;
                _session = a_session;
                _counterCount = a_counterCount;
                _fileName = a_fileName;
            }
        }

        internal sealed partial class SessionGap
        {
            /// <summary>
            /// The previous session is either the last long session or the one immediately before,
            /// and the gap is the length measured before any correction.
            /// </summary>
            private ISession _previousSession;
            private ISession _nextSession;
            private TimeSpan _gap;

            public SessionGap(ISession a_previous, ISession a_next, TimeSpan a_gap)
            {
                _previousSession = a_previous;
                _nextSession = a_next;
                _gap = a_gap;
            }
        }

        #endregion

    }
}
