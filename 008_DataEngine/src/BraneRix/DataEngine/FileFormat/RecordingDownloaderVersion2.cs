/*
 * Copies a device recording from intermediate data files and audio files into the writable signals
 * of an IRecording, then corrects signal timing. DownloadRecordingTo filters and orders the files
 * by the index in their names and streams each data file block by block through DownloadDataFile
 * into channel sessions. Along the way it gathers pulse-marker traces and sampling-rate estimates
 * in instance fields. After every session is closed, ReplaceExtimatedTimingSignals rescales the
 * pulse-related rates and shifts session start times, and only then are audio files copied, with
 * their start snapped to a snore session time. The events report throttled progress and the end of
 * each phase, and DownloadRecordingToAsynch and CancelDownload run and stop the work on a
 * background thread.
 */
namespace BraneRix.DataEngine.FileFormat {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    using log4net;

    using BraneRix.ComponentModel;
    using System.Linq;
    using BraneRix.SignalProcessing;

    /// <summary>
    /// Accumulated state such as currentData, currentAudio, pulseFileData, samplingFrequencyInfo
    /// and snoreSampleTimes is only added to here and never cleared, so it spans every call made on
    /// one instance.
    /// </summary>
    public class RecordingDownloaderVersion2 {
        static ILog logger = LogManager.GetLogger(typeof(RecordingDownloaderVersion2));

        /// <summary>
        /// Raised by PublishProgress, and only when the data or audio fraction has moved by more
        /// than 0.01 since the last raised event.
        /// </summary>
        public event EventHandler<RecordingDownloadEventArgs> ProgressUpdate;

        /// <summary>
        /// Raised only when every data file copied without failure, after the timing correction has
        /// run.
        /// </summary>
        public event EventHandler<DownloadingArgs> DataDownloadComplete;

        /// <summary>
        /// Raised after the audio loop inside the successful-data branch, even if an audio file
        /// failed.
        /// </summary>
        public event EventHandler<DownloadingArgs> AudioDownloadComplete;

        /// <summary>
        /// Raised at the end of every DownloadRecordingTo call that gets past the file checks,
        /// whether or not data or audio failed.
        /// </summary>
        public event EventHandler<DownloadingArgs> DownloadComplete;

        /// <summary>
        /// Sum of the sizes of the accepted .lorvitor files, used as the progress denominator for
        /// data.
        /// </summary>
        private long totalData;

        /// <summary>
        /// Sum of the sizes of the accepted .sdf files, used as the progress denominator for audio.
        /// </summary>
        private long totalAudio;

        /// <summary>
        /// Bytes handled so far: each file's header bytes plus 7 + payload bytes for every parsed
        /// block.
        /// </summary>
        private long currentData;

        private long currentAudio;

        /// <summary>
        /// Set by CancelDownload and polled by the read loops of both file kinds; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool cancelDownload;

        /// <summary>
        /// Start times of new SnoreEnvelope sessions; correctDeviceTime picks the nearest one as
        /// the audio session start.
        /// </summary>
        private List<DateTime> snoreSampleTimes = new List<DateTime>();

        Thread downloadThread;

        /// <summary>
        /// Stays NaN until ReplaceExtimatedTimingSignals derives it; used to scale sampling rates
        /// and session gaps.
        /// </summary>
        double samplingFactor = double.NaN;

        /// <summary>
        /// Keyed by file short name; each list holds one AlignmentPoint per flushed pulse-counter
        /// run of that file.
        /// </summary>
        SortedList<string, List<AlignmentPoint>> samplingFrequencyInfo = new SortedList<string, List<AlignmentPoint>>();

        /// <summary>
        /// One entry per new session on the pleth channel; the 201 and 202 control blocks always
        /// update the last entry.
        /// </summary>
        List<ChannelTrace> pulseFileData = new List<ChannelTrace>();

        /// <summary>
        /// Last published progress, the baseline for the 0.01 change threshold.
        /// </summary>
        RecordingDownloadEventArgs lastPublishedArgs = null;

        private bool downloadFailed;

        /// <summary>
        /// Wraps signals in filters in place. Abdomen and thorax belts get a 1.5 low-pass,
        /// thermocouples get a 2.0 low-pass, and every signal sampled above 110 gets a powerline
        /// filter. A 200 Hz thermocouple therefore ends up as Powerline(LowPass(raw)).
        /// </summary>
        public void UpdateRecording(IRecording recording) {
            var abdomenBelts = new List<ISignal>();
            var tc = new List<ISignal>();
            var hf = new List<ISignal>();
            foreach (ISignal sig in recording.Signals) {
                if (sig.Type.CompareTo(SignalTypes.AbdomenBeltAC) == 0 || sig.Type.CompareTo(SignalTypes.ThoraxBeltAC) == 0) {
                    abdomenBelts.Add(sig);
                }
                if (sig.Type.CompareTo(SignalTypes.Thermocouple) == 0) {
                    tc.Add(sig);
                }
                // Strictly above 110, so a signal at exactly 110 gets no powerline filter.
                if (sig.SamplingRate > 110) {
                    hf.Add(sig);
                }
            }

            foreach (var b in abdomenBelts) {
                recording.Signals.Remove(b);
                var fb = new WritableSignalFilter(b, WritableSignalFilter.FilterType.LowPass, 1.5);
                recording.Signals.Add(fb);
                // Swaps the raw signal for its low-pass wrapper in hf. Without this, the powerline
                // pass would wrap and re-add the raw signal instead of the filtered one.
                if (hf.Contains(b)) hf[hf.IndexOf(b)] = fb;
            }

            foreach (var t in tc) {
                recording.Signals.Remove(t);
                var ft = new WritableSignalFilter(t, WritableSignalFilter.FilterType.LowPass, 2.0);
                recording.Signals.Add(ft);
                if (hf.Contains(t)) hf[hf.IndexOf(t)] = ft;
            }

            // Each high-rate signal, filtered or not, is removed and re-added inside a powerline
            // filter.
            foreach (var h in hf) {
                recording.Signals.Remove(h);
                recording.Signals.Add(new WritableSignalFilter(h, WritableSignalFilter.FilterType.Powerline, Constants.Settings.PowerlineFilter));
            }
        }

        /// <summary>
        /// Cancel the download
        /// </summary>
        public void CancelDownload(bool forceCancel) {
            // Sets the flag first so the read loops stop at their next check, then aborts the
            // thread and waits for it with Join. Any exception, such as a thread state error, is
            // swallowed.
            try {
                cancelDownload = true;
                if (forceCancel) {
                    if (downloadThread != null) {
                        downloadThread.Abort();
                        downloadThread.Join();
                        downloadThread = null;
                    }
                } else {
                    if (downloadThread != null) {
                        downloadThread.Abort();
                        downloadThread.Join();
                        downloadThread = null;
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Packs both arguments into one object[] because a parameterized thread start takes a
        /// single object. The thread is a lowest-priority background thread, so it does not keep
        /// the process alive.
        /// </summary>
        public void DownloadRecordingToAsynch(string[] filenames, IRecording recording) {
            downloadThread = new Thread(DownloadRecordingTo);
            downloadThread.Priority = ThreadPriority.Lowest;
            downloadThread.Name = "Recording download thread";
            downloadThread.IsBackground = true;
            downloadThread.Start(new object[] { filenames, recording });
        }

        /// <summary>
        /// Unpacks the arguments and runs the download. Any exception is logged and turned into
        /// downloadFailed instead of escaping the worker thread, and a malformed parameter array
        /// runs nothing.
        /// </summary>
        private void DownloadRecordingTo(object parameters) {
            object[] ps = parameters as object[];
            if (ps != null && ps.Length == 2) {
                try {
                    DownloadRecordingTo(ps[0] as string[], ps[1] as IRecording);
                } catch (Exception e) {
                    logger.Error("Error in RecordingDownloader.DownloadRecordingTo()", e);
                    downloadFailed = true;
                }
            }

            downloadThread = null;
        }

        /// <summary>
        /// Resets downloadFailed, picks and orders the files, and copies the data files. It then
        /// closes sessions, corrects timing, copies audio, and raises the phase events. It throws
        /// ApplicationException when no usable data file remains.
        /// </summary>
        public void DownloadRecordingTo(string[] fileNames, IRecording recording) {
            downloadFailed = false;
            bool dataAvaliable = true;

            // Returns before any event is raised, so listeners get no DownloadComplete here.
            if (fileNames == null || fileNames.Length == 0) {
                logger.Info("No recordings found to be downloaded.");
                return;
            }

            // initialize values
            totalData = 0;
            totalAudio = 0;
            var dataFiles = new SortedList<int, string>();
            var wavFiles = new SortedList<int, string>();

            // go through all the files and get the total file size
            // as well figure out file times (since we are copying files in order) 
            // and also filter out 
            double totalSamplingRate = 0;
            int numOfSignals = 0;
            // Only non-derived signals below 1000 Hz feed the minimum-size estimate.
            foreach (ISignal signal in recording.Signals.Where(sig => {
                if (sig is IDerivedSignal)
                    return false;
                if (sig.SamplingRate < 1000)
                    return true;
                return false;
            })) {
                totalSamplingRate += signal.SamplingRate;
                numOfSignals++;
            }

            // Example with total rate 200, four signals and IgnoreSegementsDuration of 60 s: 1000
            // + 200*2*60 + 4*70*60 = 41800 bytes; the audio threshold would be 1000 + 8000*60 =
            // 481000 bytes.
            long minFileSize = (long)(1000 + totalSamplingRate * 2 * Constants.Settings.IgnoreSegementsDuration.TotalSeconds + numOfSignals * 70 * Constants.Settings.IgnoreSegementsDuration.TotalSeconds);
            long minWavFileSize = (long)(1000 + 8 * 1000 * Constants.Settings.IgnoreSegementsDuration.TotalSeconds);
            foreach (string fileName in fileNames) {
                // Any exception for one file, including a duplicate index that makes
                // SortedList.Add throw, just drops that file. For duplicates, the first file seen
                // with an index wins.
                try {
                    FileInfo fInfo = new FileInfo(fileName);
                    // Files of 2000 bytes or less, files without a parsable index, and files of
                    // any other extension are never counted.
                    if (fInfo.Length > 2000) {
                        int fileIndex = ExtractFileIndex(fileName);
                        if (fileIndex < 0)
                            continue;
                        if (string.Compare(fInfo.Extension, ".sdf", StringComparison.CurrentCultureIgnoreCase) == 0) {
                            // Short files are skipped only when IgnoreSegmentsDuringDownload is
                            // on.
                            if (Constants.Settings.IgnoreSegmentsDuringDownload && fInfo.Length < minWavFileSize) {
                                continue;
                            }
                            wavFiles.Add(fileIndex, fileName);
                            totalAudio += fInfo.Length;
                        } else if (string.Compare(fInfo.Extension, ".lorvitor", StringComparison.CurrentCultureIgnoreCase) == 0) {
                            if (Constants.Settings.IgnoreSegmentsDuringDownload && fInfo.Length < minFileSize) {
                                continue;
                            }
                            dataFiles.Add(fileIndex, fileName);
                            totalData += fInfo.Length;
                        }
                    }
                } catch {
                    // ignore
                }
            }

            // The asynchronous wrapper catches this and marks the download as failed; no
            // completion event is raised.
            if (dataFiles.Count == 0) {
                logger.Error("No intermediate files are found to be downloaded.");
                throw new System.ApplicationException("No data was found to be downloaded.");
            }

            // copy all the *.lorvitor (data) files in order
            foreach (string fileName in dataFiles.Values) {
                // Files go in ascending index order, and the first file that returns false stops
                // the loop.
                string ext = System.IO.Path.GetExtension(fileName);
                if (string.Compare(ext, ".lorvitor", StringComparison.CurrentCultureIgnoreCase) == 0 && !DownloadDataFile(fileName, recording.Signals)) {
                    dataAvaliable = false;
                    downloadFailed = true;
                    break;
                }
            }

            // Runs even after a failure, so no session stays open. It also runs before the timing
            // pass, which rewrites session headers.
            foreach (var s in recording.Signals) {
                var s2 = s as IWritableSignal;
                if (s2 != null) {
                    if (s2.ActiveSession != null) {
                        s2.ActiveSession.Close();
                    }
                    s2.IsOnline = false;
                }
            }

            if (dataAvaliable) {
                // Timing correction only runs when every data file succeeded.
                ReplaceExtimatedTimingSignals(recording);

                // The flag is set before the event so handlers that read IsDataDownloadComplete
                // see true.
                dataDownloadComplete = true;
                if (DataDownloadComplete != null) {
                    DataDownloadComplete(this, new DownloadingArgs());
                }

                foreach (string fileName in wavFiles.Values) {
                    string ext = System.IO.Path.GetExtension(fileName);
                    if (string.Compare(ext, ".sdf", StringComparison.CurrentCultureIgnoreCase) == 0) {
                        // The audio signal is looked up by type for each file; if there is none,
                        // every audio file is skipped without error.
                        var audioSignal = recording.Signals[SignalTypes.Audio];
                        if (audioSignal != null && !DownloadAudioFile(fileName, audioSignal)) {
                            dataAvaliable = false;
                            downloadFailed = true;
                            break;
                        }
                    }
                }

                // Set even when the audio loop broke on a failure, so callers should also check
                // IsDownloadSuccsesfull.
                audioDownloadComplete = true;
                if (AudioDownloadComplete != null) {
                    AudioDownloadComplete(this, new DownloadingArgs());
                }
            }

            if (DownloadComplete != null) {
                DownloadComplete(this, new DownloadingArgs());
            }
        }

        /// <summary>
        /// Extracts the file index from the <paramref name="filename"/><para/>
        /// e.g. 030508_0001.lorvitor (where the file index is 1)
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static int ExtractFileIndex(string filename) {
            // Parses the digits after the last underscore: "030508_0001" gives "0001" and then 1.
            // Names of 5 characters or fewer, names without an underscore, or a non-numeric suffix
            // give -1, which the caller skips.
            try {
                string shortname = System.IO.Path.GetFileNameWithoutExtension(filename);
                if (shortname.Length > 5 && shortname.ToLower().Contains("_")) {
                    int index = shortname.LastIndexOf("_");
                    string fileIndex = shortname.Substring(index + 1, shortname.Length - index - 1);
                    return int.Parse(fileIndex);
                }
            } catch {
                // no-op
            }
            return -1;
        }

        /// <summary>
        /// Only ever set to true here.
        /// </summary>
        private bool dataDownloadComplete;

        public bool IsDataDownloadComplete {
            get {
                return dataDownloadComplete;
            }
        }

        private bool audioDownloadComplete;

        public bool IsAudioDownloadComplete {
            get {
                return audioDownloadComplete;
            }
        }

        /// <summary>
        /// Picks the AlignmentPoint with the most samples across all files, with ties keeping the
        /// first seen. From its rate it derives samplingFactor, rescales the pulse-related signals,
        /// realigns the pleth sessions from the pulse traces, and finally re-spaces the short-gap
        /// sessions.
        /// </summary>
        private void ReplaceExtimatedTimingSignals(IRecording recInfo) {
            if (samplingFrequencyInfo.Count > 0) {
                double sampleRate = 0;
                int maxCount = 0;
                foreach (string fileName in samplingFrequencyInfo.Keys) {
                    var datas = samplingFrequencyInfo[fileName];
                    foreach (AlignmentPoint p in datas) {
                        if (p.MatchingSD > maxCount) {
                            sampleRate = p.SamplingRateInKhz;
                            maxCount = p.MatchingSD;
                        }
                    }
                }

                // With fewer than 10000 samples in the best run, nothing is changed and
                // samplingFactor stays NaN.
                if (maxCount < 10000)
                    return;

                // For example, a best rate of 76.5 gives a factor of 76.5 / 75 = 1.02.
                samplingFactor = sampleRate / 75.0;

                // start looping through the downloaded sessions and replace 
                // the ones which are not lorvitor3
                ISession previousSession = null;
                List<SessionGap> fillerSessions = new List<SessionGap>();

                foreach (ISignal signal in recInfo.Signals) {
                    if (signal.Type.CompareTo(SignalTypes.Pleth) == 0) {
                        ISession prev = null;
                        foreach (ISession current in signal.Sessions.Items) {
                            // Filling the sessions that comes from unused pleth signal channel.
                            if (prev != null) {
                                // An overlap gives a negative interval, which is also below 60 and
                                // is queued.
                                TimeSpan interval = current.StartTime - prev.StopTime;
                                if (interval.TotalSeconds < 60.0) {
                                    // The gap is measured from the last long session when one
                                    // exists, otherwise from the direct predecessor.
                                    if (previousSession != null)
                                        interval = current.StartTime - previousSession.StopTime;
                                    fillerSessions.Add(new SessionGap(previousSession == null ? prev : previousSession, current, interval));
                                }
                            }
                            // Only sessions longer than 10 minutes become the anchor for later
                            // gaps.
                            if ((current.StopTime - current.StartTime).TotalMinutes > 10) {
                                previousSession = current;
                            }
                            prev = current;
                        }
                    }
                    // Rates of Pleth, Saturation, SaturationBB and Pulse are all multiplied by
                    // samplingFactor.
                    if (signal.Type.CompareTo(SignalTypes.Pleth) == 0 || signal.Type.CompareTo(SignalTypes.Saturation) == 0
                        || signal.Type.CompareTo(SignalTypes.SaturationBB) == 0 || signal.Type.CompareTo(SignalTypes.Pulse) == 0) {
                        ReplaceLorvitor1Signal(signal);
                    }
                }

                foreach (var fd in pulseFileData) {
                    // Traces with 20 or fewer pulse markers are left unaligned.
                    if (fd.NumberOfPulses > 20) {
                        // find meaningfully spread pulseIndex and actual time indexes to detect and fix the time offset.
                        //find the min & max offset and calculate the sampling rate.
                        var pOffset = GetSamplingErrorCoeffecient(fd.PulseTimes, fd.PulseIndexes);

                        var timesRelative = new List<double>();
                        var indexRelative = new List<double>();
                        var intervals = new List<double>();
                        var diff = new List<double>();

                        // Fills four parallel lists with the markers whose residual lies more than
                        // 400 below the mean residual.
                        GetSamplingRate(fd.PulseTimes, fd.PulseIndexes, fd.PulseDeviceTime, pOffset, timesRelative, indexRelative, intervals, diff);
                        double minOffset = double.MaxValue;
                        int minIndex = 0;
                        // Selects the kept marker with the smallest residual as the alignment
                        // point.
                        for (int i = 0; i < diff.Count; i++) {
                            if (minOffset > diff[i]) {
                                minOffset = diff[i];
                                minIndex = i;
                            }
                        }
                        if (indexRelative.Count > 0) {
                            // Example: an interval of 1030 gives 1030 % 25 = 5. With an index of
                            // 40 and FileStart 38, (40 - 38) * 25 + 5 = 55. At 100 Hz that is 55 *
                            // 10 = 550 ms, and a relative time of 10000 gives 10000 - 550 - 300 =
                            // 9150 ms after RecordingStartTime.
                            double tmp = intervals[minIndex] % 25;
                            double actualIndexSampleRate = (indexRelative[minIndex] - fd.FileStart) * 25.0 + tmp;
                            double offset = actualIndexSampleRate * (1000.0 / fd.PulseSignal.SamplingRate);
                            double correction = timesRelative[minIndex] - offset - 300;// 300 miliseconds due to internal lag
                            var startTime = fd.RecordingStartTime;
                            var alignedTime = startTime.AddMilliseconds(correction);
                            if (fd.PulseSignal is IWritableSession) {
                                var d = alignedTime - fd.PulseSignal.StartTime;
                                // The new start is applied only to writable sessions and only when
                                // it moves the session by less than 2 seconds.
                                if (Math.Abs(d.TotalMilliseconds) < 2000.0) {
                                    (fd.PulseSignal as IWritableSession).SetStartTime(alignedTime);
                                    (fd.PulseSignal as IWritableSession).UpdateSessionHeader();
                                }
                            }
                        }
                    }
                }

                // Each queued session is moved so that it starts after the previous session's stop,
                // by the gap divided by samplingFactor. This runs after the rates have been
                // rescaled.
                foreach (var fContainer in fillerSessions) {

                    // samplingFactor is finite here because the method returned earlier otherwise.
                    // Example: a 30 s gap with a factor of 1.02 places the session 29.41 s after
                    // the previous session's stop.
                    if (fContainer.CurrentSession is IWritableSession) {
                        TimeSpan interval = TimeSpan.FromSeconds(fContainer.Interval.TotalSeconds / samplingFactor);
                        (fContainer.CurrentSession as IWritableSession).SetStartTime(fContainer.PreviousSession.StopTime.Add(interval));
                        (fContainer.CurrentSession as IWritableSession).UpdateSessionHeader();
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies a writable signal's rate by samplingFactor; for example, 75 Hz becomes 76.5
        /// Hz at 1.02. Non-writable signals are left alone.
        /// </summary>
        private void ReplaceLorvitor1Signal(ISignal signal) {
            var ws = signal as IWritableSignal;
            if (ws != null) {
                ws.UpdateSamplingRate(signal.SamplingRate * samplingFactor);
                signal.IsOnline = false;
            }
        }

        /// <summary>
        /// Each fraction defaults to 1 when its total is 0, so a missing category counts as done.
        /// The data-or-audio change threshold limits events to roughly a hundred per category.
        /// Exceptions from handlers are swallowed.
        /// </summary>
        private void PublishProgress(RecordingDownloadEventArgs.CopyStatus status, string filename) {
            try {
                if (ProgressUpdate != null) {
                    double dataProgress = 1;
                    double audioProgress = 1;

                    if (totalData > 0) {
                        dataProgress = (double)currentData / (double)totalData;
                    }
                    if (totalAudio > 0) {
                        audioProgress = (double)currentAudio / (double)totalAudio;
                    }
                    double totalProgress = (currentData + currentAudio) / (double)(totalData + totalAudio);
                    // Example: last data progress 0.505, now 0.512, gives a difference of 0.007,
                    // so no event.
                    if (lastPublishedArgs == null
                        || Math.Abs(lastPublishedArgs.AudioProgress - audioProgress) > 0.01
                        || Math.Abs(lastPublishedArgs.DataProgress - dataProgress) > 0.01) {
                        var args = new RecordingDownloadEventArgs(dataProgress, audioProgress, totalProgress, filename, status);
                        lastPublishedArgs = args;
                        ProgressUpdate(this, args);
                    }
                }

            } catch {
                // no op
            }
        }

        /// <summary>
        /// Parses one data file as a stream of blocks and writes the payloads into the sessions of
        /// the matching channel. It also collects the pulse markers and counter runs. It returns
        /// false on cancel or any exception.
        /// </summary>
        private bool DownloadDataFile(string filename, ISignals signalCollection) {
            byte id;
            byte[] bytes;
            byte[] buffer;
            FileStream fs = null;
            bool ret = true;

            int pulseChannel = -1;
            int accX = 0;
            int accY = 0;
            int accZ = 0;
            // These channel numbers default to 0, so a signal on channel 0 takes the gap-filling
            // path below even when it has none of these types.
            int abd = 0;
            int thx = 0;
            uint lastPulseFile = 0;
            uint pulseDiscontinuity = 0;

            Dictionary<int, IWritableSignal> signalLinks = new Dictionary<int, IWritableSignal>();
            List<int> createdSignals = new List<int>();
            foreach (var sig in signalCollection) {
                // Signals with a negative channel number are not mapped and get no data.
                if (sig.ChannelNumber < 0)
                    continue;
                var ws = sig as IWritableSignal;
                if (ws != null) {
                    ws.Initialize();
                    signalLinks[sig.ChannelNumber] = ws;
                }
                if (sig.Type.CompareTo(SignalTypes.Pleth) == 0) {
                    pulseChannel = sig.ChannelNumber;
                } else if (sig.Type.CompareTo(SignalTypes.Gravity_X) == 0) {
                    accX = sig.ChannelNumber;
                } else if (sig.Type.CompareTo(SignalTypes.Gravity_Y) == 0) {
                    accY = sig.ChannelNumber;
                } else if (sig.Type.CompareTo(SignalTypes.Gravity_Z) == 0) {
                    accZ = sig.ChannelNumber;
                } else if (sig.Type.CompareTo(SignalTypes.AbdomenBeltAC) == 0) {
                    abd = sig.ChannelNumber;
                } else if (sig.Type.CompareTo(SignalTypes.ThoraxBeltAC) == 0) {
                    thx = sig.ChannelNumber;
                }
            }

            // A null header becomes an IOException, which the catch turns into false.
            LorvitorIntermediateLoader.LorvitorHeader header = null;
            try {
                fs = new FileStream(
                    filename,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.Read,
                    4096,
                    FileOptions.SequentialScan);

                header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fs));
                if (header == null)
                    throw new System.IO.IOException("Unable to load LORVITOR intermediate header!");

                IDataDecrypter decrypter = GetDecrypter(header);

                // position is the absolute file offset of the next block header and starts at the
                // header's DataOffset.
                buffer = new byte[100000];
                int position = (int)header.DataOffset;
                bool more = true;

                List<double> deviceTimesForSignal = new List<double>(20000);
                List<double> fileOffsetsForSignal = new List<double>(20000);
                // Counts the header bytes the loader consumed as progress.
                currentData += fs.Position;

                // pulse calculation for better timing info

                long length = fs.Length;
                // Each pass seeks to position and reads up to 100000 bytes. It parses whole blocks
                // from that buffer, then re-reads from wherever parsing stopped. A block is a
                // 1-byte id, a 4-byte tick count and a 2-byte size, which makes a 7-byte header
                // before the payload.
                while (more) {

                    if (cancelDownload) {
                        ret = false;
                        break;
                    }
                    // Stops when fewer than 8 bytes remain after position.
                    if (position >= length - 7) {
                        break;
                    }

                    int bytesRead = 0;

                    fs.Seek(position, SeekOrigin.Begin);

                    bytesRead = fs.Read(buffer, 0, Math.Min(100000, (int)(length - position)));

                    // The stream wraps the whole buffer; bytes past bytesRead from earlier reads
                    // are ignored by the loop bound.
                    MemoryStream memData = new MemoryStream(buffer);
                    BinaryReader memReader = new BinaryReader(memData);

                    bool reachedEOFUnxpectedly = false;
                    // Parses while at least a full header lies inside the bytes just read.
                    while (memData.Position + 7 < bytesRead) {
                        id = memReader.ReadByte();
                        var ticks = memReader.ReadUInt32();
                        var blockSize = memReader.ReadUInt16();

                        // blockSize counts 2-byte words; for example, 300 means 600 payload bytes.
                        int dataSize = blockSize * 2;

                        // A block that would run past the end of the file ends the whole file.
                        if (position + 7 + dataSize > length) {
                            reachedEOFUnxpectedly = true;
                            break;
                        }

                        // A header with these values is treated as garbage. Moving one byte
                        // forward and breaking re-reads from the next offset, searching for a
                        // valid header. Skipped bytes are not added to currentData.
                        if ((id > 50 && id < 200) || id >= 210 || blockSize > 1000 || ticks > 140000000) {
                            ++position;
                            break;
                        }

                        // A block cut off by the end of the chunk is re-read on the next pass,
                        // since position still points at its header.
                        if (memData.Position + dataSize > bytesRead) {
                            break;
                        }

                        // Control block 205 resets the decrypter and is skipped unread; unlike
                        // other blocks, its size is not added to currentData.
                        if (id == 205) { // id == 205 which reinitializes
                            if (decrypter != null) {
                                decrypter.Reset();
                            }
                            memData.Seek(dataSize, SeekOrigin.Current);
                            position += 7 + dataSize;
                            continue;
                        }

                        bytes = memReader.ReadBytes(dataSize);

                        if (decrypter != null) {
                            decrypter.DecryptData(bytes);
                        }

                        IWritableSignal s = null;
                        // Blocks with an id that matches a mapped channel are sample data; ids
                        // from 200 to 209 are control blocks; all others are consumed and dropped.
                        if (signalLinks.TryGetValue(id, out s)) {

                            // An empty block only advances past its 7-byte header.
                            if (bytes.Length == 0) {
                                currentData += 7;
                                position += 7;
                                continue;
                            }
                            // A payload longer than SamplingRate * 5 bytes sends the parser into
                            // the one-byte resync.
                            if (bytes.Length > s.SamplingRate * 5) {
                                ++position;
                                break;
                            }

                            // Ticks are milliseconds after the header start time and mark the end
                            // of the block.
                            var deviceTime = header.StartTime.AddMilliseconds(ticks);

                            // Steps back by the block's duration. For example, 250 bytes at 2
                            // bytes per sample and 25 Hz is 5 s earlier.
                            var time = deviceTime.AddSeconds(-bytes.Length / (s.BytesPerSample * s.Channel.SamplingRate));

                            if (s.ActiveSession == null || s.NeedsNewSession(time, blockSize)) {
                                s.NeedsNewSession(time, blockSize);
                                // createdSignals is local, so each file opens a fresh session on
                                // every channel it contains.
                                if (!createdSignals.Contains(id)) {
                                    s.CreateSession(time);
                                    createdSignals.Add(id);
                                } else if (id == accX || id == accY || id == accZ || id == abd || id == thx) {
                                    // For the gravity and belt channels, gaps of 1 to 999999
                                    // samples are filled with zero bytes in the same session. For
                                    // example, 2 s at 10 Hz with 2 bytes per sample writes 40 zero
                                    // bytes. Any other gap starts a new session.
                                    long diff = (long)((time - s.StopTime).TotalSeconds * s.Channel.SamplingRate);
                                    if (diff > 0 && diff < 1000 * 1000) {
                                        var nonDownloadedSampleData = new byte[diff * s.Channel.BytesPerSample];
                                        s.ActiveSession.Write(nonDownloadedSampleData);
                                    } else {
                                        s.CreateSession(time);
                                    }
                                } else {
                                    s.CreateSession(time);
                                }

                                // Each new pleth session gets its own trace, so the pulse markers
                                // that follow attach to it.
                                if (id == pulseChannel) {
                                    pulseFileData.Add(new ChannelTrace(s.ActiveSession as ISession, header.StartTime));
                                }
                                if (s.Channel.Type.CompareTo(SignalTypes.SnoreEnvelope) == 0) {
                                    snoreSampleTimes.Add(time);
                                }
                            }

                            s.ActiveSession.Write(bytes, deviceTime);
                        } else if (id >= 200 & id < 210) {
                            // A 201 payload of exactly 8 bytes holds a device time and an index.
                            // At most 200 markers are kept per trace, and an index of 0 is
                            // dropped.
                            if (id == 201 && pulseFileData.Count > 0) {
                                var latestPulseFileData = pulseFileData[pulseFileData.Count - 1];
                                if (latestPulseFileData.NumberOfPulses < 200 && bytes.Length == 8) {
                                    uint dTime = BitConverter.ToUInt32(bytes, 0);
                                    uint timeIndex = BitConverter.ToUInt32(bytes, 4);
                                    if (timeIndex > 0) {
                                        latestPulseFileData.PulseDeviceTime.Add(dTime);
                                        latestPulseFileData.PulseIndexes.Add(timeIndex);
                                        latestPulseFileData.PulseTimes.Add(ticks);
                                    }
                                }
                            }

                            if (id == 202) {
                                // A payload shorter than 4 bytes makes BitConverter throw, which
                                // ends the file with false through the catch.
                                uint currentFile = BitConverter.ToUInt32(bytes, 0);
                                if (pulseFileData.Count > 0) {
                                    ChannelTrace currentPFinfo = pulseFileData[pulseFileData.Count - 1];
                                    currentPFinfo.FileStart = currentFile;
                                }
                                // dirty trick to find the discontinued samples and filter them out
                                if (currentFile == lastPulseFile + 1) {
                                    pulseDiscontinuity++;
                                } else if (currentFile == 0 && lastPulseFile > 16382) {
                                    pulseDiscontinuity++;
                                } else {
                                    if (pulseChannel >= 0) {
                                        RecordSampleTimes(deviceTimesForSignal, fileOffsetsForSignal, signalLinks[pulseChannel].ActiveSession as ISession, filename);
                                    }
                                    pulseDiscontinuity = 0;
                                }
                                // A run keeps at most 20000 entries; later entries in a longer run
                                // are dropped.
                                if (deviceTimesForSignal.Count < 20000) {
                                    deviceTimesForSignal.Add(ticks);
                                    fileOffsetsForSignal.Add(pulseDiscontinuity);
                                }
                                lastPulseFile = currentFile;
                            }
                        }

                        // Reached by every block except empty channel blocks and 205 blocks, which
                        // skip to the next block earlier.
                        currentData += (7 + dataSize);
                        position += 7 + dataSize;
                    }

                    memData.Close();
                    memData = null;
                    memReader.Close();
                    memReader = null;

                    // Progress is published once per chunk, not once per block.
                    PublishProgress(RecordingDownloadEventArgs.CopyStatus.DataDownload, filename);

                    if (cancelDownload) {
                        ret = false;
                        break;
                    }
                    if (reachedEOFUnxpectedly) {
                        break;
                    }
                }

                // record times
                if (pulseChannel >= 0) {
                    RecordSampleTimes(deviceTimesForSignal, fileOffsetsForSignal, signalLinks[pulseChannel].ActiveSession as ISession, filename);
                }
            } catch (Exception e) {
                // Any exception, including a missing channel in signalLinks, makes the file count
                // as failed; the stream is closed in finally.
                logger.Error("Error in RecordingDownloader.DownloadDataFile()", e);
                ret = false;
            } finally {
                if (fs != null)
                    fs.Close();
            }
            return ret;
        }

        /// <summary>
        /// Reads the serial and signature from the header properties when they have the expected
        /// types. A decrypter is returned only for a positive serial; otherwise null, and payloads
        /// are used as read.
        /// </summary>
        private IDataDecrypter GetDecrypter(LorvitorIntermediateLoader.LorvitorHeader fileHeader) {
            int serial = 0;
            string signature = string.Empty;

            if (fileHeader.Properties.ValueExists(LorvitorIntermediateLoader.Keys.KEY_SERIAL, typeof(int))) {
                serial = (int)fileHeader.Properties[LorvitorIntermediateLoader.Keys.KEY_SERIAL];
            }

            if (fileHeader.Properties.ValueExists(LorvitorIntermediateLoader.Keys.KEY_SIGNATURE, typeof(string))) {
                signature = (string)fileHeader.Properties[LorvitorIntermediateLoader.Keys.KEY_SIGNATURE];
            }

            if (serial > 0) {
                return DataDecryptors.GetDecrypter("Plaintext", signature, serial);
            }
            return null;
        }

        /// <summary>
        /// Pulse-marker data for one pleth session. PulseTimes holds block ticks and PulseIndexes
        /// and PulseDeviceTime hold the 201 payload values, while FileStart holds the last 202
        /// counter seen.
        /// </summary>
        internal sealed class ChannelTrace {
            public ISession PulseSignal { get; private set; }

            public List<double> PulseDeviceTime { get; private set; }

            public List<double> PulseIndexes { get; private set; }

            public List<double> PulseTimes { get; private set; }

            public double FileStart { get; set; }

            public bool TimeRelocated { get; set; }

            public DateTime RecordingStartTime { get; set; }

            /// <summary>
            /// The count of 201 markers stored; it decides the 200-marker cap and the 20-marker
            /// minimum for alignment.
            /// </summary>
            public int NumberOfPulses {
                get {
                    return PulseTimes.Count;
                }
            }

            public ChannelTrace(ISession s, System.DateTime recordingStart) {
                this.PulseSignal = s;
                this.PulseDeviceTime = new List<double>();
                this.PulseIndexes = new List<double>();
                this.PulseTimes = new List<double>();
                this.RecordingStartTime = recordingStart;
            }
        }

        /// <summary>
        /// A queued session and the session it must follow, with the gap measured before rescaling.
        /// </summary>
        internal sealed class SessionGap {
            public ISession PreviousSession { get; private set; }

            public ISession CurrentSession { get; private set; }

            public TimeSpan Interval { get; private set; }

            public SessionGap(ISession previous, ISession current, TimeSpan interval) {
                this.PreviousSession = previous;
                this.CurrentSession = current;
                this.Interval = interval;
            }
        }

        /// <summary>
        /// Turns one counter run into an AlignmentPoint when it has more than 500 entries. For
        /// example, a coefficient of 250 gives 25000 / 250 = 100. Both lists are always cleared, so
        /// the next run starts empty.
        /// </summary>
        private void RecordSampleTimes(List<double> deviceTimes, List<double> fileOffsets, ISession session, string filename) {
            if (deviceTimes.Count > 500) {
                double sampling_factor = GetSamplingErrorCoeffecient(deviceTimes, fileOffsets);
                double actualSampleRate = 25000 / sampling_factor;
                string fileShortName = System.IO.Path.GetFileName(filename);
                if (!samplingFrequencyInfo.ContainsKey(fileShortName)) {
                    samplingFrequencyInfo.Add(fileShortName, new List<AlignmentPoint>());
                }
                // The run length becomes MatchingSD, the count that ReplaceExtimatedTimingSignals
                // ranks by.
                samplingFrequencyInfo[fileShortName].Add(new AlignmentPoint(actualSampleRate, session, fileOffsets.Count, fileShortName));
            }

            deviceTimes.Clear();
            fileOffsets.Clear();
        }

        /// <summary>
        /// Unwraps the offsets first: each drop of more than 1000 between neighbours adds another
        /// 0x4000 to every later entry. For example, [16380, 16383, 2] becomes [16380, 16383,
        /// 16386]. It then returns the sum of squared time deviations divided by the time-offset
        /// covariance, skipping entries whose offset is 0.
        /// </summary>
        private double GetSamplingErrorCoeffecient(List<double> deviceTimes, List<double> fileOffsets) {
            List<double> fileOffsets2 = new List<double>(fileOffsets);
            int discontinuity = 0;
            for (int i = 0; i < fileOffsets.Count - 1; i++) {
                if (fileOffsets[i] - fileOffsets[i + 1] > 1000)
                    discontinuity++;
                fileOffsets2[i + 1] = fileOffsets[i + 1] + discontinuity * 0x4000;
            }

            double deviceTimeSum = 0;
            double currentOffsetSum = 0;
            int count = 0;
            for (int i = 0; i < fileOffsets2.Count - 1; i++) {
                if (fileOffsets2[i] != 0) {
                    deviceTimeSum += deviceTimes[i];
                    currentOffsetSum += fileOffsets2[i];
                    count++;
                }
            }

            // The means are taken over the nonzero entries before the last one.
            deviceTimeSum = deviceTimeSum / count;
            currentOffsetSum = currentOffsetSum / count;
            double topSum = 0;
            double bottomSum = 0;
            for (int i = 0; i < fileOffsets2.Count; i++) {
                if (fileOffsets2[i] != 0) {// exclude the missed samples
                    topSum += (deviceTimes[i] - deviceTimeSum) * (fileOffsets2[i] - currentOffsetSum);
                    bottomSum += Math.Pow(deviceTimes[i] - deviceTimeSum, 2);
                }
            }
            return bottomSum / topSum;
        }

        /// <summary>
        /// Predicts each later time from the first time plus the index difference times offset and
        /// keeps the markers that arrive well before their prediction. Example: times [0, 1000,
        /// 2100], indexes [0, 10, 20] and an offset of 100 give residuals [0, 100] with a mean of
        /// 50. The threshold is then -350, so none are kept.
        /// </summary>
        private void GetSamplingRate(List<double> times, List<double> pulseIndex, List<double> indexTimes,
            double offset, List<double> outTimeRelative, List<double> indexRelative, List<double> intervals, List<double> diff) {
            var diffs = new double[times.Count - 1];
            var ci = new double[times.Count - 1];

            for (int i = 1; i < times.Count; i++) {
                diffs[i - 1] = times[0] + (pulseIndex[i] - pulseIndex[0]) * offset;
                ci[i - 1] = times[i] - diffs[i - 1];
            }
            double avg = Maths.Mean(ci) - 400; // 400 centi-seconds for calculation lag.
            for (int i = 0; i < ci.Length; i++) {
                if (ci[i] < avg) {
                    // Outputs are shifted by one because residual i belongs to marker i + 1.
                    outTimeRelative.Add(times[i + 1]);
                    indexRelative.Add(pulseIndex[i + 1]);
                    intervals.Add(indexTimes[i + 1]);
                    diff.Add(ci[i]);
                }
            }
        }

        /// <summary>
        /// Copies one audio file into a single new session on the audio signal. It starts at the
        /// header's data position and reads in 1,000,000-byte chunks. It returns false on cancel or
        /// on any exception, including a signal that is not writable.
        /// </summary>
        private bool DownloadAudioFile(string audioFile, ISignal audioSignal) {
            System.IO.Stream inputStream = null;
            bool success = true;
            IWritableSignal ws = audioSignal as IWritableSignal;
            try {
                inputStream = new FileStream(
                            audioFile,
                            FileMode.Open,
                            FileAccess.Read,
                            FileShare.Read,
                            4096,
                            FileOptions.SequentialScan);

                LorvitorAudioLoader.LorvitorAudioHeader header;
                int bytesRead;
                BinaryReader reader = new BinaryReader(inputStream);
                header = LorvitorAudioLoader.LoadHeader(reader);
                if (header == null)
                    throw new System.IO.IOException("Unable to load LORVITOR audio header!");

                inputStream.Seek(header.DataPosition, SeekOrigin.Begin);
                currentAudio += inputStream.Position;
                audioSignal.IsOnline = true;

                int size = 1000000;
                byte[] bytes;

                // The start time is replaced by the nearest snore session start, when any exist.
                DateTime t = correctDeviceTime(header.TimeStamp);
                ws.CreateSession(t);
                {
                    bytes = new byte[size];
                    long length = inputStream.Length;
                    while (true) {
                        if (cancelDownload) {
                            success = false;
                            break;
                        }

                        // At the end of the file the request is 0 bytes, Read returns 0, and the
                        // loop ends.
                        int increment = Math.Min(size, (int)(length - inputStream.Position));
                        bytesRead = reader.Read(bytes, 0, increment);
                        currentAudio += bytesRead;
                        if (bytesRead <= 0) break;
                        // write
                        ws.ActiveSession.Write(bytes, bytesRead);

                        PublishProgress(RecordingDownloadEventArgs.CopyStatus.AudioDownload, audioFile);
                    }
                }
            } catch (Exception e) {
                logger.Error("Error in RecordingDownloader.DownloadAudioFile()", e);
                success = false;
            } finally {
                // The finally block closes the session and marks the signal offline even on error
                // or cancel, when the signal is writable and a session exists.
                if (ws != null && ws.ActiveSession != null)
                    ws.ActiveSession.Close();
                if (inputStream != null)
                    inputStream.Close();
                audioSignal.IsOnline = false;
            }

            return success;
        }

        /// <summary>
        /// Returns the snore session start nearest to the given time, at any distance. For example,
        /// with a header time T and snore starts at T-65 s and T-5 s, it returns T-5 s. Ties keep
        /// the earlier entry, and an empty list returns the input.
        /// </summary>
        private System.DateTime correctDeviceTime(System.DateTime dtime) {

            if (snoreSampleTimes.Count == 0) {
                return dtime;
            }

            var nearestTo = dtime;
            double smallestOffset = double.MaxValue;
            foreach (var d in snoreSampleTimes) {
                var offset = Math.Abs((d - dtime).TotalSeconds);
                if (offset < smallestOffset) {
                    smallestOffset = offset;
                    nearestTo = d;
                }
            }

            return nearestTo;
        }

        /// <summary>
        /// True before any download; false after a worker exception or a failed data or audio file.
        /// </summary>
        public bool IsDownloadSuccsesfull {
            get {
                return !downloadFailed;
            }
        }

        /// <summary>
        /// Falls back to scanning the device files when the freshly built Periods reports itself
        /// empty.
        /// </summary>
        public static Periods GetDownloadPeriods(IDownloadDevice device) {
            var p = new Periods();
            if (p.IsEmpty) {
                return GetDownloadPeriods(device.FilesOnDevice, device);
            } else {
                return p;
            }
        }

        /// <summary>
        /// Estimates a time span for each .lorvitor file from its header and size and unions the
        /// spans. Example: 4 signals totalling 200 Hz give 4*5 + 20*2 = 60 bytes per second. A file
        /// with 600000 data bytes is then 10000 s, and the period is 11 * 10000 / 100 = 1100 s
        /// long.
        /// </summary>
        private static Periods GetDownloadPeriods(string[] files, IDownloadDevice device) {
            Periods periods = new Periods();
            if (files == null || files.Length == 0) {
                return periods;
            }

            foreach (string file in files) {
                if (string.Compare(Path.GetExtension(file), ".lorvitor", StringComparison.CurrentCultureIgnoreCase) == 0) {
                    var fileStream = device.GetFileStream(file);
                    
                    var header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fileStream.Stream));
                    if (header != null) {
                        // Headers without a start time add no period; the stream is closed only
                        // when a header was read.
                        if (header.StartTime != System.DateTime.MinValue) {
                            var fileStartTime = header.StartTime;

                            var totalSR = header.Signals.Sum(p => p.SamplingRate);
                            var pleth10sec = totalSR / 10d;
                            var fileDataLength = fileStream.Length - header.DataOffset;
                            var bytesPerSecond = header.Signals.Length * 5 + pleth10sec * 2;
                            // total blocks include the header
                            var totalSecs = fileDataLength / bytesPerSecond;
                            periods.OrWith(new Period(fileStartTime, fileStartTime.AddSeconds(11 * totalSecs / 100)));
                        }
                        fileStream.Close();
                    }
                }
            }

            return periods;
        }

        /// <summary>
        /// Holds a rate estimate with its sample count; MatchingSD ranks runs when the best rate is
        /// chosen.
        /// </summary>
        internal sealed class AlignmentPoint {
            private double samplingRateInKhz;

            private ISession fileTimingSession;

            private int matchingSD;

            private string fileName;

            public AlignmentPoint(double b, ISession sessionInfo, int size, string fileName) {
                samplingRateInKhz = b;
                fileTimingSession = sessionInfo;
                matchingSD = size;
                this.fileName = fileName;
            }

            public double SamplingRateInKhz {
                get {
                    return samplingRateInKhz;
                }
            }

            public int MatchingSD {
                get {
                    return matchingSD;
                }
            }
        }
    }
}
