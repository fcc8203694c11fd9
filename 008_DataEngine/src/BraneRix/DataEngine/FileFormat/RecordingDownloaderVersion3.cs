/*
 * Pulls a recording's segment files off a device and feeds their decoded packages into a shared
 * decoder, reporting progress and completion through events. DownloadRecordingTo runs either
 * directly or on a background thread started by DownloadRecordingToAsynch. It resets the per-run
 * fields, derives minimum segment sizes from the device's setup file, sorts the device files into
 * data and audio lists keyed by index, then downloads every data file before any audio file. Each
 * file goes through DownloadFile, which reads 100000-byte chunks, parses them into packages and
 * adds each chunk's size to the counters that OnProgressUpdated turns into fractions.
 * CancelDownload sets a flag that these loops poll.
 */
using System.Collections.Generic;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace BraneRix.DataEngine.FileFormat
{
    public class RecordingDownloaderVersion3
    {
        /// <summary>
        /// Backing delegate for ProgressUpdate; the accessors below replace it atomically, and
        /// OnProgressUpdated invokes it directly.
        /// </summary>
        private EventHandler<RecordingDownloadEventArgs> ProgressUpdateEvent;

        public event EventHandler<RecordingDownloadEventArgs> ProgressUpdate
        {
            // Compare-and-swap loop: combine the handler into the current list and publish it only
            // if no other thread changed the field in between, otherwise retry with the newer
            // list. Combining with a null list yields the handler itself. The other three events
            // use the same pattern.
            add
            {
                EventHandler<RecordingDownloadEventArgs> initialHandler = this.ProgressUpdateEvent;
                EventHandler<RecordingDownloadEventArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<RecordingDownloadEventArgs> value2 = (EventHandler<RecordingDownloadEventArgs>)System.Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<RecordingDownloadEventArgs>>(ref this.ProgressUpdateEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
            // Same loop with Delegate.Remove; removing a handler that was never added leaves the
            // list unchanged, and removing the last one sets the field to null.
            remove
            {
                EventHandler<RecordingDownloadEventArgs> initialHandler = this.ProgressUpdateEvent;
                EventHandler<RecordingDownloadEventArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<RecordingDownloadEventArgs> value2 = (EventHandler<RecordingDownloadEventArgs>)System.Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<RecordingDownloadEventArgs>>(ref this.ProgressUpdateEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
        }

        /// <summary>
        /// Raised once every data file has downloaded, which includes the case of no data files at
        /// all.
        /// </summary>
        private EventHandler<DownloadingArgs> DataDownloadCompleteEvent;

        public event EventHandler<DownloadingArgs> DataDownloadComplete
        {
            add
            {
                EventHandler<DownloadingArgs> initialHandler = this.DataDownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.DataDownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
            remove
            {
                EventHandler<DownloadingArgs> initialHandler = this.DataDownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.DataDownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
        }

        /// <summary>
        /// Raised after the audio pass, which only runs when the data pass succeeded.
        /// </summary>
        private EventHandler<DownloadingArgs> AudioDownloadCompleteEvent;

        public event EventHandler<DownloadingArgs> AudioDownloadComplete
        {
            add
            {
                EventHandler<DownloadingArgs> initialHandler = this.AudioDownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.AudioDownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
            remove
            {
                EventHandler<DownloadingArgs> initialHandler = this.AudioDownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.AudioDownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
        }

        /// <summary>
        /// Raised from a finally block at the end of every DownloadRecordingTo call, including
        /// empty input, errors and cancellation; read IsDownloadSuccsesfull for the outcome.
        /// </summary>
        private EventHandler<DownloadingArgs> DownloadCompleteEvent;

        public event EventHandler<DownloadingArgs> DownloadComplete
        {
            add
            {
                EventHandler<DownloadingArgs> initialHandler = this.DownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Combine(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.DownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
            remove
            {
                EventHandler<DownloadingArgs> initialHandler = this.DownloadCompleteEvent;
                EventHandler<DownloadingArgs> comparand;
                do
                {
                    comparand = initialHandler;
                    EventHandler<DownloadingArgs> value2 = (EventHandler<DownloadingArgs>)System.Delegate.Remove(comparand, value);
                    initialHandler = Interlocked.CompareExchange<EventHandler<DownloadingArgs>>(ref this.DownloadCompleteEvent, value2, comparand);
                }
                while ((object)initialHandler != (object)comparand);
            }
        }

        /// <summary>
        /// Files to download, keyed by the index parsed from the file name, so each pass runs in
        /// ascending index order whatever the input order was; an index seen twice makes
        /// SortedList.Add throw.
        /// </summary>
        private SortedList<int, string> _dataFiles = new SortedList<int, string>();
        private SortedList<int, string> _audioFiles = new SortedList<int, string>();
        /// <summary>
        /// Byte totals of the accepted files and bytes read so far; OnProgressUpdated divides each
        /// counter by its total.
        /// </summary>
        private long _totalDataSize = 0L;
        private long _totalAudioSize = 0L;
        private long _dataProgress = 0L;
        private long _audioProgress = 0L;
        /// <summary>
        /// Per-run flags, reset at the start of DownloadRecordingTo; _cancelled is written by
        /// CancelDownload on the caller's thread and polled by the download loops.
        /// </summary>
        private bool _cancelled;
        private bool _finishedDataDownload;
        private bool _finishedAudioDownload;
        private bool _hasError;
        /// <summary>
        /// Set by DownloadRecordingToAsynch and cleared by the worker when it finishes, so
        /// CancelDownload only waits on a thread that is still running.
        /// </summary>
        private Thread _workingThread;
        /// <summary>
        /// Last progress event sent, used to suppress events whose fractions barely moved.
        /// </summary>
        private RecordingDownloadEventArgs _lastDownloadProgressArgs;
        /// <summary>
        /// Shared across every file of a run; DownloadFile calls NewFile on it before streaming
        /// each file.
        /// </summary>
        private LorvitorDevicePackageDecoder _decoder;
        private IDownloadDevice _device;

        public RecordingDownloaderVersion3(LorvitorDevicePackageDecoder decoder, IDownloadDevice device)
        {
            this._decoder = decoder;
            this._device = device;
        }

        /// <summary>
        /// Sets the flag, then gives the worker 3 seconds to see it at its next check (file start,
        /// after each chunk or between packages) and exit; otherwise aborts the thread and waits up
        /// to 5 more seconds. A synchronous DownloadRecordingTo on another thread is only
        /// signalled, not waited for, since no worker thread is recorded for it.
        /// </summary>
        public void CancelDownload()
        {
            this._cancelled = true;
            if (this._workingThread != null && this._workingThread.IsAlive)
            {
                bool done = this._workingThread.Join(3000);
                if (!done)
                {
                    this._workingThread.Abort();
                    this._workingThread.Join(5000);
                }
            }
        }

        /// <summary>
        /// Starts DownloadRecordingTo on a lowest-priority background thread and returns at once;
        /// both arguments travel in one object array that DownloadWorker unpacks. Completion is
        /// reported only through DownloadComplete.
        /// </summary>
        public void DownloadRecordingToAsynch(string[] filenames, IRecording recording)
        {
            this._workingThread = new Thread(new ParameterizedThreadStart(this.DownloadWorker));
            this._workingThread.Priority = ThreadPriority.Lowest;
            this._workingThread.Name = StringTable.GetString(-1347869245);
            this._workingThread.IsBackground = true;
            this._workingThread.Start(new object[] { filenames, recording });
        }

        /// <summary>
        /// Arguments of the wrong type become null through the as casts, and a null file list then
        /// returns without downloading. The field is cleared afterwards so CancelDownload stops
        /// treating the thread as live.
        /// </summary>
        private void DownloadWorker(object input)
        {
            object[] package = input as object[];
            if (package != null && package.Length == 2)
            {
                this.DownloadRecordingTo(package[0] as string[], package[1] as IRecording);
            }
            this._workingThread = null;
        }

        /// <summary>
        /// Resets every per-run field so one instance can serve successive downloads, then runs the
        /// data pass and, only if it succeeds, the audio pass. Any exception, including a duplicate
        /// file index while sizing, is caught and recorded as an error rather than thrown to the
        /// caller.
        /// </summary>
        public void DownloadRecordingTo(string[] fileNames, IRecording recording)
        {
            this._hasError = false;
            this._cancelled = false;
            this._finishedDataDownload = false;
            this._finishedAudioDownload = false;
            this._dataFiles.Clear();
            this._audioFiles.Clear();
            this._totalDataSize = 0L;
            this._totalAudioSize = 0L;
            this._dataProgress = 0L;
            this._audioProgress = 0L;
            this._lastDownloadProgressArgs = null;
            try
            {
                // Null or empty input returns with _hasError still false, yet the finally block
                // below still raises DownloadComplete.
                if (fileNames == null || fileNames.Length == 0)
                {
                    return;
                }
                long minDataSize;
                long minAudioSize;
                // The minimum sizes have to exist before sizing, since GetDownloadSizes uses them
                // to drop short segments.
                this.GetIgnoreSizes(out minDataSize, out minAudioSize);
                this.GetDownloadSizes(fileNames, minDataSize, minAudioSize);

                bool succes = this.DownloadSignals(recording);
                if (succes)
                {
                    succes = this.DownloadAudio(recording);
                }
                // A cancelled pass also returns false, so a cancelled run ends with
                // IsDownloadSuccsesfull false.
                this._hasError = !succes;
            }
            catch (Exception)
            {
                this._hasError = true;
            }
            finally
            {
                // Copying the delegate to a local before the null check keeps a handler removed on
                // another thread from leaving a null to invoke.
                EventHandler<DownloadingArgs> downloadCompleteEvent = this.DownloadCompleteEvent;
                if (downloadCompleteEvent != null)
                {
                    downloadCompleteEvent(this, new DownloadingArgs());
                }
            }
        }

        /// <summary>
        /// Walks the audio files in index order. When the recording's audio signal lookup returns
        /// null, each file is skipped without being read and the pass still counts as successful.
        /// </summary>
        private bool DownloadAudio(IRecording recording)
        {
            try
            {
                foreach (string fileName in this._audioFiles.Values)
                {
                    if (this._cancelled)
                    {
                        return false;
                    }
                    string extension = Path.GetExtension(fileName);
                    ISignal audioSignal = recording.Signals[SignalTypes.Audio];
                    if ((audioSignal != null) && (!this.DownloadFile(fileName, true)))
                    {
                        this._hasError = true;
                        return false;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the writable signals are
                // closed and taken offline whenever the pass ends.
                CloseAllSignals(recording);
            }
            // Reached only when every file succeeded, or at once when there are no audio files.
            this._finishedAudioDownload = true;
            if (this.AudioDownloadCompleteEvent != null)
            {
                this.AudioDownloadCompleteEvent(this, new DownloadingArgs());
            }
            return true;
        }

        /// <summary>
        /// Same structure as DownloadAudio for the data files, but every file is downloaded
        /// whatever signals the recording has; the first failed file ends the pass and later files
        /// are not read.
        /// </summary>
        private bool DownloadSignals(IRecording recording)
        {
            try
            {
                foreach (string fileName in this._dataFiles.Values)
                {
                    if (this._cancelled)
                    {
                        return false;
                    }
                    string extension = Path.GetExtension(fileName);
                    if (!this.DownloadFile(fileName, false))
                    {
                        this._hasError = true;
                        return false;
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closes the writable signals before the audio pass starts; DownloadAudio runs
                // CloseAllSignals again when it ends.
                CloseAllSignals(recording);
            }
            this._finishedDataDownload = true;
            if (this.DataDownloadCompleteEvent != null)
            {
                this.DataDownloadCompleteEvent(this, new DownloadingArgs());
            }
            return true;
        }

        /// <summary>
        /// For each writable signal, closes its active session if there is one and marks it
        /// offline; signals that are not writable are left alone.
        /// </summary>
        private void CloseAllSignals(IRecording recording)
        {
            foreach (ISignal signal in recording.Signals)
            {
                IWritableSignal writeSignal = signal as IWritableSignal;
                if (writeSignal != null)
                {
                    if (writeSignal.ActiveSession != null)
                    {
                        writeSignal.ActiveSession.Close();
                    }
                    writeSignal.IsOnline = false;
                }
            }
        }

        /// <summary>
        /// Asks the device for every file's length, ignores names that yield a negative index, and
        /// compares the extension case-insensitively with two fixed values, ignoring other
        /// extensions. With IgnoreSegmentsDuringDownload on, a file shorter than its minimum is
        /// left out of both the list and the total, e.g. a 5000-byte data file against a 17760-byte
        /// minimum.
        /// </summary>
        private void GetDownloadSizes(IEnumerable<string> files, long minDataSize, long minAudioSize)
        {
            foreach (string file in files)
            {
                long size = this._device.GetFileStreamLength(file);
                string extension = Path.GetExtension(file);
                int index = LorvitorDeviceUtilities.GetIndexFromFile(file);
                if (index >= 0)
                {
                    if (string.Equals(extension, StringTable.GetString(-1347867914), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!Constants.Settings.IgnoreSegmentsDuringDownload || size >= minAudioSize)
                        {
                            this._audioFiles.Add(index, file);
                            this._totalAudioSize += size;
                        }
                    }
                    else if (string.Equals(extension, StringTable.GetString(-1347867924), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!Constants.Settings.IgnoreSegmentsDuringDownload || size >= minDataSize)
                        {
                            this._dataFiles.Add(index, file);
                            this._totalDataSize += size;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Estimates the smallest data and audio files that cover IgnoreSegementsDuration, from the
        /// channel layout in the device's setup file. Both stay 0 when the device returns no stream
        /// or any step throws, which lets GetDownloadSizes keep every file.
        /// </summary>
        private void GetIgnoreSizes(out long minDataSize, out long minAudioSize)
        {
            minAudioSize = 0L;
            minDataSize = 0L;
            try
            {
                SetupParser parser = new SetupParser();
                IDeviceStream stream = this._device.GetFileStream(StringTable.GetString(-1347869277));
                if (stream == null)
                {
                    return;
                }
                RecordingTemplate template = parser.ToTemplate(stream.ReadAllText(Encoding.UTF8), this._device.ID, StringTable.GetString(-1347869293));
                stream.Close();

                double minDataFileSizePerSecond = 0d;
                int channelCount = 0;
                foreach (ChannelTemplate channelTemplate in template.Channels)
                {
                    // Only channels below 10000 Hz count. A channel whose name has the given
                    // prefix adds 4 bytes per sample, others 2, e.g. a prefixed channel and a
                    // plain one, both at 256 Hz, give 1024 + 512 = 1536 bytes per second.
                    if (channelTemplate.SamplingRate < 10000d)
                    {
                        if (channelTemplate.Name.StartsWith(StringTable.GetString(-1347864421), StringComparison.OrdinalIgnoreCase))
                        {
                            minDataFileSizePerSecond += 2 * 2 * channelTemplate.SamplingRate;
                        }
                        else
                        {
                            minDataFileSizePerSecond += 2 * channelTemplate.SamplingRate;
                        }
                        channelCount++;
                    }
                }
                // Each counted channel adds 70 bytes per second, plus a fixed 1000 bytes;
                // continuing the example with a 10-second duration gives 1000 + (1536 + 2 × 70) ×
                // 10 = 17760 bytes. Audio uses a flat 8000 bytes per second: 1000 + 8000 × 10 =
                // 81000 bytes.
                minDataSize = (long)(1000d + (minDataFileSizePerSecond + channelCount * 70) * Constants.Settings.IgnoreSegementsDuration.TotalSeconds);
                minAudioSize = (long)(1000d + (8000 * Constants.Settings.IgnoreSegementsDuration.TotalSeconds));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns the byte counters into fractions from 0 to 1, where a kind with no bytes to
        /// download reports 1. Exceptions from handlers are swallowed so they cannot end the
        /// download.
        /// </summary>
        private void OnProgressUpdated(RecordingDownloadEventArgs.CopyStatus status, string file)
        {
            try
            {
                if (this.ProgressUpdateEvent != null)
                {
                    double percentageData = 1;
                    double percentageAudeo = 1;
                    if (_totalDataSize > 0)
                    {
                        percentageData = (double)this._dataProgress / (double)this._totalDataSize;
                    }
                    if (_totalAudioSize > 0)
                    {
                        percentageAudeo = (double)this._audioProgress / (double)this._totalAudioSize;
                    }
                    // The overall fraction is weighted by bytes, e.g. 3 MB read of 10 MB data and
                    // 0 of 2 MB audio give 0.3 for data, 0 for audio and 0.25 overall.
                    double percentage = (double)(this._dataProgress + this._audioProgress) / (double)(this._totalDataSize + this._totalAudioSize);
                    // An event is sent only when the data or audio fraction moved by more than
                    // 0.001 since the last event; the overall fraction is not compared. With a 10
                    // MB data total each 100000-byte chunk moves it by 0.01, so every chunk
                    // reports, while a 1 GB total reports about once every 11 chunks.
                    if (_lastDownloadProgressArgs == null || Math.Abs(_lastDownloadProgressArgs.AudioProgress - percentageAudeo) > 0.001
                        || Math.Abs(_lastDownloadProgressArgs.DataProgress - percentageData) > 0.001)
                    {
                        RecordingDownloadEventArgs args = new RecordingDownloadEventArgs(percentageData, percentageAudeo, percentage, file, status);
                        this._lastDownloadProgressArgs = args;
                        this.ProgressUpdateEvent(this, args);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Streams one device file through a fresh parser into the shared decoder. Returns false on
        /// cancellation or any exception, and the device stream is closed in every case.
        /// </summary>
        private bool DownloadFile(string fileName, bool isAudio)
        {
            if (this._cancelled)
            {
                return false;
            }
            IDeviceStream sourceStream = null;
            try
            {
                // Resets the decoder for the new file before any of its packages arrive.
                this._decoder.NewFile();
                QuadeZotreamParser parser = new QuadeZotreamParser();
                int totalReadBytes = 0;
                sourceStream = this._device.GetFileStream(fileName);
                byte[] buffer = new byte[100000];
                // Reads until the reported length is reached or a read returns less than a full
                // buffer, e.g. a 250000-byte file is read as 100000, 100000 and 50000 bytes, and
                // the short last read ends the loop after its packages are decoded and its
                // progress reported.
                while (totalReadBytes < sourceStream.Length)
                {
                    if (this._cancelled)
                    {
                        return false;
                    }
                    int len = ReadBuffer(sourceStream, buffer);
                    // The parser is fed chunk by chunk; the inner loop hands the decoder every
                    // package GetPackage yields until it returns null, before the next read.
                    parser.ProcessStream(buffer, len);
                    totalReadBytes += len;
                    DataPackage pkg = parser.GetPackage();
                    while (pkg != null)
                    {
                        if (this._cancelled)
                        {
                            return false;
                        }
                        this._decoder.ProcessPackage(pkg);
                        pkg = parser.GetPackage();
                    }
                    // Progress counts raw bytes read, matching the file lengths summed in
                    // GetDownloadSizes.
                    if (isAudio)
                    {
                        this._audioProgress += len;
                    }
                    else
                    {
                        this._dataProgress += len;
                    }
                    this.OnProgressUpdated(isAudio ? RecordingDownloadEventArgs.CopyStatus.DownloadingAudio :
                        RecordingDownloadEventArgs.CopyStatus.DownloadingData, fileName);
                    if (len != buffer.Length)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (sourceStream != null)
                {
                    sourceStream.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// A single Read, which may return fewer bytes than the buffer holds; DownloadFile takes a
        /// short read as the end of the file.
        /// </summary>
        private static int ReadBuffer(IDeviceStream stream, byte[] buffer)
        {
            int count = stream.Read(buffer, 0, buffer.Length);
            return count;
        }

        private IDataDecrypter Decrypter(LorvitorIntermediateLoader.LorvitorHeader loadedHeader)
        {
            int passwordLength = 0;
            string password = string.Empty;
            if (loadedHeader.Properties.ValueExists(StringTable.GetString(-1347868000), typeof(int)))
            {
                passwordLength = (int)loadedHeader.Properties[StringTable.GetString(-1347868000)];
            }
            if (loadedHeader.Properties.ValueExists(StringTable.GetString(-1347868010), typeof(string)))
            {
                password = (string)loadedHeader.Properties[StringTable.GetString(-1347868010)];
            }
            if (passwordLength > 0)
            {
                return DataDecryptors.GetDecrypter(StringTable.GetString(-1347869457), password, passwordLength);
            }
            return null;
        }

        public bool IsDataDownloadComplete
        {
            get
            {
                return this._finishedDataDownload;
            }
        }

        public bool IsAudioDownloadComplete
        {
            get
            {
                return this._finishedAudioDownload;
            }
        }

        public static Periods GetDownloadPeriods(string[] files)
        {
            return new Periods(new Period(DateTime.Now.AddHours(-8), DateTime.Now));
        }

        /// <summary>
        /// True until a run fails, and also before any run, because _hasError starts false.
        /// </summary>
        public bool IsDownloadSuccsesfull
        {
            get
            {
                return !this._hasError;
            }
        }

        public static RecordingDownloaderVersion3 CreateDownloader(IRecording recording, string[] files)
        {
            return null;
        }

        private static Periods GetMaxRecordingSize(ICollection<string> files)
        {
            Periods periods = new Periods();
            if (files == null || files.Count == 0)
                return periods;

            foreach (string file in files)
            {
                if (string.Compare(Path.GetExtension(file), StringTable.GetString(-1347867924), StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    FileInfo info = new FileInfo(file);
                    if (info.Length > 2000)
                    {
                        FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                        LorvitorIntermediateLoader.LorvitorHeader header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fs));
                        if ((header != null) && (header.StartTime != DateTime.MinValue))
                        {
                            DateTime segmentStart = header.StartTime;
                            double samplingRate = 0;
                            foreach (LorvitorIntermediateLoader.LorvitorSignalInfo signal in header.Signals)
                                samplingRate += signal.SamplingRate;
                            double dataLen = samplingRate/10;
                            double dataInFile =  new FileInfo(file).Length - header.DataOffset;
                            double noAudioFrame = header.Signals.Length*5 + dataLen*2;
                            double noSeconds = dataInFile / noAudioFrame;
                            Period segment = new Period(segmentStart, segmentStart.AddSeconds(11* noSeconds / 100));
                            periods.OrWith(segment);
                        }
                        fs.Close();
                    }
                }
            }
            return periods;
        }

        internal sealed class SessionTracker
        {
            private List<double> _startValues;
            private List<double> _endValues;
            private List<double> _durations;
            private ISession _session;
            private double _total;
            private DateTime _startTime;
            private bool _isComplete;

            public SessionTracker(ISession session, DateTime startTime)
            {
                this._session = session;
                this._startValues = new List<double>();
                this._endValues = new List<double>();
                this._durations = new List<double>();
                this._startTime = startTime;
            }
        }

        internal sealed class SessionPair
        {
            private ISession _first;
            private ISession _second;
            private TimeSpan _offset;

            public SessionPair(ISession first, ISession second, TimeSpan offset)
            {
                this._first = first;
                this._second = second;
                this._offset = offset;
            }
        }

        internal sealed class SessionEntry
        {
            private double _value;
            private ISession _session;
            private int _index;
            private string _name;

            public SessionEntry(double value, ISession session, int index, string name)
            {
                this._value = value;
                this._session = session;
                this._index = index;
                this._name = name;
            }
        }
    }
}
