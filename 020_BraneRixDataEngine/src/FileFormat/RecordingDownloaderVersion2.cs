/*
 * Downloads a device recording from its numbered data files and audio files into a recording
 * through a RecordingWriter, and can also wrap the recording's signals in filters.
 * DownloadRecordingTo first registers output channels, filling the source-to-output channel map
 * and the oximeter channel list. It then sorts the files by the index in their names and hands
 * each data file to CopyIntermediateFile, which parses fixed-header packages and routes them to
 * signal channels, oximeter frame tracking or serial decoders. Snore envelope session starts
 * collected while copying data later anchor each audio file's session in CopyAudioFile, so data
 * must be copied before audio. Byte counters shared by both copy paths feed throttled progress
 * events, and a cancel flag stops either copy loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.SystemUtilities;
using Constants = Lorvitor.ComponentModel.Constants;
using Utilities = Lorvitor.SystemUtilities.Utilities;

namespace BraneRix.DataEngine.FileFormat
{
    public class RecordingDownloaderVersion2
    {
        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(RecordingDownloaderVersion2));

        /// <summary>
        /// Start times of sessions created for snore envelope channels during data copying;
        /// CopyAudioFile picks the nearest one as the start of each audio session.
        /// </summary>
        private readonly List<DateTime> _audioStartTimes = new List<DateTime>();
        /// <summary>
        /// Maps a source channel number from the recording's signals to the output channel number
        /// the writer assigned. DownloadRecordingTo fills it and CopyIntermediateFile reads it; a
        /// package whose channel has no entry is not written.
        /// </summary>
        private readonly Dictionary<int, int> _singalToChannelMapping = new Dictionary<int, int>();
        /// <summary>
        /// Writer output channels that hold oximeter signals; these get new sessions only through
        /// CreateOximeterSessions, never through the per-package gap check.
        /// </summary>
        private readonly List<int> _oximeterChannels = new List<int>();
        /// <summary>
        /// Timestamp of the first sample written; DateTime.MinValue means nothing has been written
        /// yet.
        /// </summary>
        private DateTime _firstData = DateTime.MinValue;
        /// <summary>
        /// Byte totals of the selected data and audio files; the matching copied counters below are
        /// compared with them to compute progress ratios.
        /// </summary>
        private long _totalDataBytes;
        private long _totalAudioBytes;
        /// <summary>
        /// Copied counts include header bytes, so a fully read file reaches its share of the total.
        /// </summary>
        private long _totalDataBytesCopied;
        private long _totalAudioBytesCopied;
        /// <summary>
        /// Set by CancelDownload; both copy loops check it and then return failure.
        /// </summary>
        private bool _cancelDownload;

        public event EventHandler<RecordingDownloadEventArgs> ProgressUpdate;
        public event EventHandler<DownloadingArgs> DataDownloadComplete;
        public event EventHandler<DownloadingArgs> AudioDownloadComplete;
        public event EventHandler<DownloadingArgs> DownloadComplete;
        private bool _isDataDownloadComplete;
        private bool _isAudioDownloadComplete;
        private readonly TimeSpan _newOximeterSessionWaitTime = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Last progress event raised, kept so that events whose progress moved by 0.01 or less are
        /// suppressed.
        /// </summary>
        private RecordingDownloadEventArgs _lastArgs;
        /// <summary>
        /// Set when a data or audio file copy fails; exposed inverted through IsDownloadSuccessful.
        /// </summary>
        private bool _downloadFailed;


        /// <summary>
        /// Replaces signals in the recording with filtered wrappers: belts and thermocouples get a
        /// low-pass filter, and every signal sampled above 110 gets a powerline filter on top.
        /// Candidates are collected first and recording.Signals is changed only after that
        /// enumeration ends.
        /// </summary>
        public void UpdateRecording(IRecording recording)
        {

            List<ISignal> thermoBelts = new List<ISignal>();
            List<ISignal> thermoCouples = new List<ISignal>();
            List<ISignal> ecgSignals = new List<ISignal>();

            foreach (var signal in recording.Signals)
            {
                if (signal.Info.Type.CompareTo(SignalTypes.AbdomenBeltAC) == 0 || signal.Info.Type.CompareTo(SignalTypes.ThoraxBeltAC) == 0)
                {
                    thermoBelts.Add(signal);
                }

                if (signal.Info.Type.CompareTo(SignalTypes.Thermocouple) == 0)
                {
                    thermoCouples.Add(signal);
                }

                // This rate test ignores the type, so a belt or thermocouple sampled above 110
                // lands in two lists.
                if (signal.Info.SamplingRate > 110)
                {
                    ecgSignals.Add(signal);
                }
            }

            foreach (var beltSignal in thermoBelts)
            {
                recording.Signals.Remove(beltSignal);
                var filteredBelt = new WritableSignalFilter(beltSignal, FIRFilterSignal.FilterType.LowPass, 1.5);
                recording.Signals.Add(filteredBelt);
                // Swapping the list entry for the low-pass wrapper lets the powerline pass remove
                // and wrap the filtered signal. Without it, the removal would miss and a powerline
                // filter over the raw signal would be added next to the low-pass one.
                if (ecgSignals.Contains(beltSignal)) ecgSignals[ecgSignals.IndexOf(beltSignal)] = filteredBelt;
            }

            foreach (var thermoSignal in thermoCouples)
            {
                recording.Signals.Remove(thermoSignal);
                var filteredThermo = new WritableSignalFilter(thermoSignal, FIRFilterSignal.FilterType.LowPass, 2);
                recording.Signals.Add(filteredThermo);
                if (ecgSignals.Contains(thermoSignal)) ecgSignals[ecgSignals.IndexOf(thermoSignal)] = filteredThermo;
            }

            foreach (var ecgSignal in ecgSignals)
            {
                recording.Signals.Remove(ecgSignal);
                recording.Signals.Add(new WritableSignalFilter(ecgSignal, FIRFilterSignal.FilterType.Powerline, Constants.Settings.PowerlineFilter));
            }
        }

            /// <summary>
            /// Only sets the shared flag; forceCancel is not read. The data loop checks the flag
            /// before and after each buffer fill and the audio loop before each block, and both
            /// then report failure.
            /// </summary>
            public void CancelDownload(bool forceCancel)
        {
            _cancelDownload = true;
        }

        /// <summary>
        /// Returns at once, raising no events, when fileNames is null or empty. Throws
        /// ApplicationException when no data file survives filtering. Otherwise it copies data
        /// files in index order, stops at the first failing one and closes the sessions of all
        /// writable signals. Audio is copied only if every data file succeeded, and
        /// DownloadComplete is raised at the end whether or not the copy succeeded.
        /// </summary>
        public void DownloadRecordingTo(string[] fileNames, IRecording recording)
        {
            _downloadFailed = false;
            var success = true;
            

            if (fileNames == null || fileNames.Length == 0)
            {
                _logger.Info("Download started with no data files");
                return;
            }

            _totalDataBytes = 0;
            _totalAudioBytes = 0;

            SortedList<int, string> dataFilesToDownload = new SortedList<int, string>();
            SortedList<int, string> audioFilesToDownload = new SortedList<int, string>();
            double totalSamplingRate = 0;
            int nonOximeterChannels = 0;
            
            var writer = new RecordingWriter(recording);

            // Create device information
            DeviceInformation deviceInfo = new DeviceInformation
            {
                Name = recording.Info.DeviceInfo.Name,
                Id = "TelmeTec.T3Device",
                Serial = recording.Info.DeviceInfo.Serial,
                FirmwareVersion = recording.Info.DeviceInfo.FirmwareVersion
            };
            // The device is registered under a fixed ID, the same one stamped onto each channel
            // template below.
            recording.Info.AddDevice(deviceInfo);

            // Decoders are keyed by SPP channel number, which CopyIntermediateFile matches against
            // package ids.
            Dictionary<int, IQuadeZoerialDeviceDecoder> serialDecoders = CreateSPPDecoders(recording, writer);

            //Hack for T3 v1.x as the rpm values of the SPP data command included a sync tolerance 
            var firmwareVersion = Utilities.ParserVersion(recording.Info.DeviceInfo.FirmwareVersion);
            // The tolerance applies when Name is "T3" and either the version string starts with
            // "1." or the parsed firmware version is below 1.6.
            if (recording.Info.DeviceInfo.Name == "T3")
            {
                if (recording.Info.DeviceInfo.Version.StartsWith("1.") || firmwareVersion < new Version(1, 6))
                {
                    writer.SetSyncTolerance(5);
                }
            }

            List<int> ripChannels = new List<int>();
            
            // Create data signals as "Reals" for local export formats
            foreach (var signal in recording.Signals.Where(signal => !(signal is IDerivedSignal) && signal.Info.SamplingRate < 1000) )
            {
                // The cast throws InvalidCastException if a signal's Info is not a
                // ChannelTemplate. Derived signals and signals sampled at 1000 or more are not
                // registered here, so they get no map entry and CopyIntermediateFile writes none
                // of their packages.
                var template = (ChannelTemplate) signal.Info;
                template.DeviceID = "TelmeTec.T3Device";
                int channelNumber = writer.WriteChannelInfo(template, true);
                if (IsRipSignal(signal.Info.Type))
                {
                    ripChannels.Add(channelNumber);
                }

                // Only the first signal with a given source channel number is mapped and counted;
                // a later duplicate still gets a writer channel but no mapping.
                if (!_singalToChannelMapping.ContainsKey(signal.Info.ChannelNumber))
                {
                    _singalToChannelMapping.Add(signal.Info.ChannelNumber, channelNumber);
                    if (IsOximeterSignal(signal.Info.Type))
                    {
                        _oximeterChannels.Add(channelNumber);
                    }
                    else
                    {
                        // The rate sum and channel count feed only the minimum data file size
                        // below.
                        totalSamplingRate += signal.Info.SamplingRate;
                        nonOximeterChannels++;
                    }
                }
            }

            // Minimum size a data file needs to be kept when segment skipping is on: 1000 bytes
            // plus, per second of the ignore duration, 2 bytes per non-oximeter sample and 70
            // bytes per non-oximeter channel. Example: rates summing to 300 on 3 channels over 60
            // s gives 1000 + (600 + 210) * 60 = 49600 bytes.
            long minDataFileSize = (long) (1000 + (2 * totalSamplingRate + nonOximeterChannels * 70) *
                                           Constants.Settings.IgnoreSegmentsDuration.TotalSeconds);
            // Audio is costed at 8000 bytes per second, so a 60 s ignore duration gives 1000 +
            // 480000 = 481000 bytes.
            long minAudioFileSize = (long) (1000 + 8000 * Constants.Settings.IgnoreSegmentsDuration.TotalSeconds);
            // Append all the sequential data files to a new large Lorvitor file           
            foreach (var fileName in fileNames)
            {

                // Any exception for one file skips that file silently, such as a missing file or a
                // duplicate index that makes SortedList.Add throw.
                try
                {
                    FileInfo fileInfo = new FileInfo(fileName);

                    if (fileInfo.Length > 2000) //2KB to ignore invalid files
                    {
                        // The index from the name orders the copy numerically, so Data_2 comes
                        // before Data_10; a name without a parsable index yields -1 and is
                        // skipped.
                        int fileIndex = GetFileID(fileName);
                        if (fileIndex < 0)
                        {
                            continue;
                        }
                        if (string.Compare(fileInfo.Extension, ".naf", StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (Constants.Settings.IgnoreSegmentsDuringDownload && fileInfo.Length < minAudioFileSize)
                            {
                                continue;
                            }
                            audioFilesToDownload.Add(fileIndex, fileName);
                            _totalAudioBytes += fileInfo.Length;
                        }
                        else if (string.Compare(fileInfo.Extension, ".nif", StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            if (Constants.Settings.IgnoreSegmentsDuringDownload && fileInfo.Length < minDataFileSize)
                            {
                                continue;
                            }
                            dataFilesToDownload.Add(fileIndex, fileName);
                            _totalDataBytes += fileInfo.Length;
                        }
                    }
                }
                catch
                {

                }
            }

            // Audio files alone are not enough; at least one data file is required.
            if (dataFilesToDownload.Count == 0)
            {
                _logger.Error("Download was started bu no valid files were found, the recording is probably too short");
                throw new ApplicationException("No valid NIF files.");
            }

            foreach (string fileName in dataFilesToDownload.Values)
            {
                if (String.Compare(Path.GetExtension(fileName), ".nif", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    _logger.DebugFormat("Downloading file {0}", fileName);

                    // The same writer and decoders are reused across files, so sessions and
                    // timestamps carry on from file to file. The first failed or cancelled file
                    // ends the loop and later files are not copied.
                    if (!CopyIntermediateFile(fileName, recording.Signals, serialDecoders, writer))
                    {
                        success = false;
                        _downloadFailed = true;
                        break;
                    }
                }
            }

            // Called once, after all data files are copied and before any session is closed.
            writer.UpdateSamplingRateForAllSessions();

            //Close data writer sessions to flush buffer
            foreach (var item in recording.Signals)
            {
                var signal = item as IWritableSignal;
                if (signal != null)
                {
                    // Signals with no active session are only marked offline.
                    if(signal.ActiveSession != null)
                        signal.ActiveSession.Close();
                    signal.IsOnline = false;
                }
            }

            // After a data failure, neither DataDownloadComplete nor AudioDownloadComplete fires
            // and the completion flags stay false, while DownloadComplete below still fires.
            if (success)
            {
                _isDataDownloadComplete = true;
                DataDownloadComplete?.Invoke(this, new DownloadingArgs());

                //Run through the sequential audio files, and append for each file
                foreach (string fileName in audioFilesToDownload.Values)
                {
                    if (String.Compare(Path.GetExtension(fileName), ".naf", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        // Without an audio signal, the audio files are passed over without error.
                        var audioSignal = recording.Signals[SignalTypes.Audio];
                        if (audioSignal != null && !CopyAudioFile(fileName, audioSignal))
                        {
                            // An audio failure marks the download failed, but the audio-complete
                            // flag is still set and AudioDownloadComplete still fires.
                            _downloadFailed = true;
                            break;
                        }
                    }
                }
                _isAudioDownloadComplete = true;
                AudioDownloadComplete?.Invoke(this, new DownloadingArgs());
            }

            DownloadComplete?.Invoke(this, new DownloadingArgs());
        }

        private bool IsRipSignal(SignalType st)
        {
            // Covers both the AC and DC variants of the thorax and abdomen belts.
            return SignalTypes.ThoraxBeltAC.Equals(st) || SignalTypes.ThoraxBeltDC.Equals(st) ||
                   SignalTypes.AbdomenBeltAC.Equals(st) || SignalTypes.AbdomenBeltDC.Equals(st);
        }

        /// <summary>
        /// Builds one decoder per SPP channel number across all recording templates; the first
        /// template that declares a channel wins. For each new channel the device plugins are
        /// loaded again, and the one whose ID matches is used only if it is virtual. Its device is
        /// registered with the recording, and its decoder is built on the shared writer, so decoded
        /// samples go to the same output, and is initialized before use. Channels without a
        /// matching virtual plugin, or whose decoder is not the expected type, get no entry, and
        /// their packages are ignored.
        /// </summary>
        private Dictionary<int, IQuadeZoerialDeviceDecoder> CreateSPPDecoders(IRecording recording,
            IRecordingWriter writer)
        {
            var result = new Dictionary<int, IQuadeZoerialDeviceDecoder>();
            foreach (var template in recording.Info.RecordingTemplates)
            {
                foreach (var sppTemplate in template.SPPChannels)
                {
                    if (!result.ContainsKey(sppTemplate.ChannelNumber))
                    {
                        var deviceType = PluginLoader
                            .LoadPlugins(PluginType.Device, null)
                            .Cast<IDevicePlugin>()
                            .FirstOrDefault(p => p.ID == sppTemplate.DeviceID);

                        if (deviceType != null && deviceType.IsVirtual)
                        {

                            var device = deviceType.CreateDevice();

                            var deviceInfo = device.DeviceInfo;

                            var deviceInformation = new DeviceInformation
                            {
                                Name = deviceInfo.Name,
                                Id = device.TypeID,
                                ConnectionType = ConnectionType.VirtualDevice
                            };

                            recording.Info.AddDevice(deviceInformation);

                            // The direct cast throws InvalidCastException if the device lacks
                            // ISerialDecodingDevice, and nothing here catches it.
                            var decoder = ((ISerialDecodingDevice) device).CreateSerialDecoder(writer) as IQuadeZoerialDeviceDecoder;
                            if (decoder != null)
                            {
                                decoder.Initialize();

                                result.Add(sppTemplate.ChannelNumber, decoder);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the digits after the last underscore of a name containing "data_" in any case:
        /// "Data_12.nif" gives "Data_12" and then 12. Short names, names without "data_" and
        /// non-numeric suffixes return -1, the last through the swallowed parse exception.
        /// </summary>
        private static int GetFileID(string fileName)
        {
            try
            {
                string justFile = Path.GetFileNameWithoutExtension(fileName);
                if (justFile != null && justFile.Length > 5 && (justFile.ToLower().Contains("data_")))
                {
                    int index = justFile.LastIndexOf("_");
                    return int.Parse(justFile.Substring(index + 1, justFile.Length - index - 1));
                }
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Streams one data file through a 100000-byte buffer that is always refilled from the
        /// absolute file offset of the next unprocessed package. Each package is a 7-byte header
        /// followed by a payload. A package that does not fit in the buffer is re-read on the next
        /// fill, and a corrupt header moves the offset forward by one byte so the scan resyncs byte
        /// by byte. Depends on the channel map and oximeter list filled by DownloadRecordingTo.
        /// Returns false on cancel or on any exception.
        /// </summary>
        public bool CopyIntermediateFile(string validFile, ISignals destinationSignals,
            Dictionary<int, IQuadeZoerialDeviceDecoder> serialDecoders, IRecordingWriter writer)
        {
            bool success = true;

            //Create temporary data signals
            Dictionary<int, IWritableSignal> dataSignals = new Dictionary<int, IWritableSignal>();
            // Every writable signal with a non-negative channel number is initialized and indexed
            // by that number, which is matched directly against package ids; a later signal with
            // the same number replaces the earlier one.
            foreach (var item in destinationSignals)
            {
                if (item.Info.ChannelNumber >= 0)
                {
                    var writableSignal = item as IWritableSignal;
                    if (writableSignal != null)
                    {
                        IWritableSignal writable = writableSignal;
                        writable.Initialize();
                        dataSignals[writable.Info.ChannelNumber] = writable;    
                    }
                }
            }

            FileStream fileStream = null;
            // ushort.MaxValue marks "no oximeter frame seen yet". Both this value and the waiting
            // flag are local to each file, so the first oximeter frame of every file opens fresh
            // oximeter sessions.
            uint lastOxiFrame = ushort.MaxValue;
            bool waitingForStableOxifile = false;
            try
            {
                //Open the source data file                
                fileStream = new FileStream(validFile, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan);
                LorvitorIntermediateLoader.LorvitorHeader header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(fileStream));
                if (header == null)
                {
                    throw new IOException("Invalid data file");
                }

                IDataDecrypter dataDecrypter =null;
                // A decrypter is requested when the header names a licensee other than "generic".
                // It can still be null when no positive encryption level is set, and then payloads
                // are used as read.
                if (DatadecrypterNeeded(header))
                    dataDecrypter = GetDataDecrypter(header);

                //Create a data buffer for the source data
                byte[] dataBuffer = new byte[100000];

                int position = (int)header.DataOffset;
                _logger.DebugFormat("Header timestamp :{0}", header.StartTime);

                // Header bytes count as copied, so a completed file matches its share of
                // _totalDataBytes.
                _totalDataBytesCopied += fileStream.Position;
                long dataLength = fileStream.Length;

                bool done = false;
                
                bool invalidPackageFirstFrame = false;
                while (!done)
                {
                    if (_cancelDownload)
                    {
                        success = false;
                        break;
                    }


                    // Seven is the package header size: a 1-byte id, a 4-byte millisecond offset
                    // from the header start time and a 2-byte count of two-byte units.
                    if (position >= dataLength - 7)
                    {
                        break; //Cannot fit a full package in the remaining bytes
                    }
                    //Set position to next unread block
                    fileStream.Seek(position, SeekOrigin.Begin);
                    int bufferLength = fileStream.Read(dataBuffer, 0, Math.Min(100000, (int)(dataLength - position)));

                    using (MemoryStream memReader = new MemoryStream(dataBuffer))
                    using (BinaryReader reader = new BinaryReader(memReader))
                    {
                        while (memReader.Position + 7 < bufferLength)
                        {
                            byte id = reader.ReadByte();
                            uint timestampOffset = reader.ReadUInt32();
                            ushort numBytes = reader.ReadUInt16();

                            // numBytes counts two-byte units, so the payload is twice as long; for
                            // example, 50 means a 100-byte payload and a 107-byte package.
                            int numSamples = numBytes*2;

                            // A package running past the end of the file ends the whole file,
                            // rather than starting a resync.
                            if (position + 7 + numSamples > dataLength)
                            {
                                done = true;
                                break;
                            }

                            // Valid ids are 0 to 50 and 200 to 209; any other id, a count over
                            // 1000 or an offset over 140000000 marks the header as corrupt. Adding
                            // one to position and leaving the inner loop makes the outer loop
                            // re-read from the next byte. Only the first byte of each corrupt run
                            // is logged.
                            if ((id > 50 && (id < 200 || id >= 210)) || numBytes > 1000 || timestampOffset > 140000000)
                            {
                            
                                if (!invalidPackageFirstFrame)
                                {
                                    invalidPackageFirstFrame = true;
                                    _logger.DebugFormat("Invalid package starting at {0}, skipping to next valid package", position);
                                }
                                position ++;
                                break; // according to definition
                            }
                                
                            if (invalidPackageFirstFrame)
                            {
                                invalidPackageFirstFrame = false;
                            }
                            
                            // When the payload extends past the bytes in the buffer, the inner
                            // loop stops without advancing position, so the next fill starts at
                            // this package's header.
                            if (memReader.Position + (numSamples) > bufferLength)
                            {
                                break;
                            }

                            // Id 205 carries no signal data; it resets the decrypter state and its
                            // payload is skipped without counting toward progress.
                            if (id == 205)
                            {
                                if (dataDecrypter != null)
                                    dataDecrypter.Reset();
                                memReader.Position += numSamples;
                                position += 7 + numSamples;
                                continue;
                            }
                            byte[] data = reader.ReadBytes(numSamples);
                            if (dataDecrypter != null)
                            {
                                dataDecrypter.DecryptData(data);
                            }

                            if (dataSignals.ContainsKey(id))
                            {
                                IWritableSignal signal = dataSignals[id];

                                // Empty payloads are stepped over without counting toward
                                // progress.
                                if (data.Length == 0)
                                {
                                    position += 7 + numSamples;
                                    continue;
                                }
                                // A payload longer than five times the sampling rate in bytes is
                                // handled like a corrupt header and triggers the one-byte resync.
                                if (data.Length > 5 * signal.Info.SamplingRate)
                                {
                                    //Data length cannot exceed the 5s default
                                    position ++;
                                    break;
                                }
                                DateTime sampleTime = header.StartTime.AddMilliseconds(timestampOffset);
                                // The offset stamps the end of the package, so its start is found
                                // by subtracting the payload duration. Example: 200 bytes at 2
                                // bytes per sample and 10 Hz starts 10 s before the timestamp.
                                DateTime packageStartTime = sampleTime.AddSeconds(-data.Length / (signal.BytesPerSample * signal.Info.SamplingRate));
                                
                                bool isOxy = IsOximeterSignal(signal.Info.Type);
                                int outputChannel = -1;
                                if (_singalToChannelMapping.ContainsKey(signal.Info.ChannelNumber)) 
                                    outputChannel = _singalToChannelMapping[signal.Info.ChannelNumber];


                                // A non-oximeter channel starts a new session when the writer
                                // finds the package start too far from its current session. The
                                // allowed gap is 30 sample periods, for example 3 s at 10 Hz.
                                // Snore envelope session starts are recorded for audio alignment.
                                if(outputChannel>-1 && !IsOximeterSignal(signal.Info.Type) && writer.NeedsNewSession(outputChannel, packageStartTime, TimeSpan.FromSeconds(30 / signal.Info.SamplingRate),  false))
                                {
                                    _logger.DebugFormat("Creating session @ {0:HH:mm:ss.fff} for :{1}", packageStartTime, signal.Info.Type);
                                    writer.CreateNewSession(outputChannel, packageStartTime, false);
                                    if (signal.Info.Type.CompareTo(SignalTypes.SnoreEnvelope) == 0)
                                    {
                                        _audioStartTimes.Add(packageStartTime);
                                    }
                                }
                                if (outputChannel > -1)
                                {
                                    // Oximeter data that arrives while frames are out of sequence
                                    // is dropped, not written.
                                    if (isOxy && waitingForStableOxifile)
                                    {
                                        _logger.Error(string.Format("Dumping oximeter data for {0} @ {1:yyyy-MM-dd HH:mm:ss.fff}", signal.Info.Label, sampleTime));
                                    }
                                    else
                                    {
                                        writer.WriteChannelData(outputChannel, data);
                                        if (_firstData == DateTime.MinValue)
                                        {
                                            _firstData = sampleTime;
                                        }
                                        writer.AddTimestamp(sampleTime, outputChannel);
                                    }
                                }
                            }
                            else if (id >= 200 & id < 210 )//oximeter hack
                            {

                                if (id == 202)
                                {

                                    if (data.Length < 4)
                                    {
                                        position += 7 + numSamples;
                                        continue;
                                    }

                                    // The first four payload bytes hold the frame counter. The
                                    // expected successor is the last frame plus one wrapped to 14
                                    // bits, so 0 follows 16383. A step from 16382 to 0 is also
                                    // accepted through skip.
                                    uint oxFrame = BitConverter.ToUInt32(data, 0);
                                    bool skip = oxFrame == 0 && lastOxiFrame == 16382;
                                    uint oxFrame2 = (lastOxiFrame + 1) & 0b11111111111111; 
                                    bool firstFrame = lastOxiFrame == ushort.MaxValue;
                                    // A frame that is neither a repeat nor the expected successor
                                    // starts the dropping of oximeter data. Example: last 100 and
                                    // current 103 expects 101, so waitingForStableOxifile becomes
                                    // true.
                                    if (firstFrame || (!(lastOxiFrame == ushort.MaxValue) & !(lastOxiFrame == oxFrame) && oxFrame2 != oxFrame && !skip))
                                    {

                                        var dt = header.StartTime.AddMilliseconds(timestampOffset);
                                        if (!firstFrame)
                                        {
                                            _logger.DebugFormat("Oximeter frames missing at {0:HH:mm:ss.fff}", dt);
                                            waitingForStableOxifile = true;
                                        }
                                        
                                    }

                                    // On the first frame of a file, or on the first in-sequence
                                    // frame after a gap, new sessions open on all oximeter
                                    // channels at this package's time, so data after a gap goes
                                    // into a fresh session. The frame that revealed the gap never
                                    // passes this test, because it failed the sequence check.
                                    if (firstFrame || (waitingForStableOxifile && oxFrame2 == oxFrame))
                                    {
                                        _logger.Debug("Stopping oximeter dump");
                                        waitingForStableOxifile = false;
                                        var dt = header.StartTime.AddMilliseconds(timestampOffset);
                                        CreateOximeterSessions(writer, dt);
                                    }
                                    lastOxiFrame = oxFrame;
                                }

                            }else if (serialDecoders.ContainsKey(id))
                            {
                                // The decoder receives the payload with its absolute time, and
                                // every channel it reports is given the same timestamp.
                                DateTime dateTime = header.StartTime.AddMilliseconds(timestampOffset);
                                var serialDecoder = serialDecoders[id];
                                serialDecoder.ProcessPackage(1, data, dateTime); //id is already mapped in SPPTemplate
                                foreach (var channelId in serialDecoder.GetChannelIds())
                                {
                                    writer.AddTimestamp(dateTime, channelId);
                                }
                                serialDecoder.GetChannelIds();

                            }
                            // Only fully consumed packages are counted; bytes skipped during
                            // resync are not.
                            _totalDataBytesCopied += 7 + numSamples;
                            position += 7 + numSamples;

                        }
                        memReader.Close();
                        reader.Close();
                    }
                    // Progress is reported once per buffer fill, not once per package.
                    RaiseProgressUpdate(RecordingDownloadEventArgs.CopyStatus.CopyingData, validFile);
                    if (_cancelDownload)
                    {
                        success = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a header that fails to load, are logged and turned into a
                // false result; the file is closed in finally.
                _logger.Error("Download data failed", ex);
                success = false;
            }
            finally
            {
                fileStream?.Close();
            }

            return success;
        }

        private static bool DatadecrypterNeeded(LorvitorIntermediateLoader.LorvitorHeader header)
        {
            // A missing Data_Licensee, or the value "generic" in any case, means the payloads are
            // read without decryption.
            return header.Properties.ValueExists("Data_Licensee") && !header.Properties["Data_Licensee"].ToString().Equals("generic", StringComparison.InvariantCultureIgnoreCase);
        }

        private bool IsOximeterSignal(SignalType type)
        {
            // Oximeter signals are recognized by the subtype "Probe" or the full type "Pleth".
            return type.SubType == "Probe" || type.FullType == "Pleth";
        }

        private void CreateOximeterSessions(IRecordingWriter writer, DateTime currentTimeStamp)
        {
            _logger.Debug("Creating new oximeter sessions");
            // All oximeter channels start sessions at the same timestamp, so they stay aligned
            // after each gap.
            foreach (int oximeterChannel in _oximeterChannels)
            {
                writer.CreateNewSession(oximeterChannel, currentTimeStamp, false);
            }
        }

        private IDataDecrypter GetDataDecrypter(LorvitorIntermediateLoader.LorvitorHeader header)
        {
            // Returns null when Data_Encryption is missing or not positive; a missing licensee
            // stays an empty string.
            int encryption = 0;
            string licensee = string.Empty;
            if (header.Properties.ValueExists("Data_Encryption", typeof(int)))
            {
                encryption = (int)header.Properties["Data_Encryption"];
            }
            if (header.Properties.ValueExists("Data_Licensee", typeof(string)))
            {
                licensee = (string)header.Properties["Data_Licensee"];
            }
            if (encryption > 0)
            {
                return DataDecryptors.GetDecrypter("BraneRix.LorvitorT3DataDecrypter", licensee, encryption);
            }
            return null;
        }

        /// <summary>
        /// Each ratio comes from the shared counters, and a zero total counts as complete (1). An
        /// event fires only when data or audio progress moved more than 0.01 since the last event
        /// raised: after 0.40, a value of 0.405 raises nothing and 0.412 does. Total progress has
        /// no zero guard, so with both totals zero it is NaN. Exceptions, including those from
        /// handlers, are swallowed, so reporting never aborts copying.
        /// </summary>
        private void RaiseProgressUpdate(RecordingDownloadEventArgs.CopyStatus message, string fileName)
        {
            try
            {
                if (ProgressUpdate != null)
                {
                    double dataProgress = 1;
                    double audioProgress = 1;
                    if (_totalDataBytes > 0)
                    {
                        dataProgress = (double)_totalDataBytesCopied / (double)_totalDataBytes;
                    }
                    if (_totalAudioBytes > 0)
                    {
                        audioProgress = (double)_totalAudioBytesCopied / (double)_totalAudioBytes;
                    }
                    double totalProgress = (double)(_totalDataBytesCopied + _totalAudioBytesCopied) / (double)(_totalDataBytes + _totalAudioBytes);

                    if (_lastArgs == null || Math.Abs(_lastArgs.AudioProgress - audioProgress) > 0.01 || Math.Abs(_lastArgs.DataProgress - dataProgress) > 0.01)
                    {
                        RecordingDownloadEventArgs args = new RecordingDownloadEventArgs(dataProgress, audioProgress, totalProgress, fileName, message);
                        _lastArgs = args;
                        ProgressUpdate.Invoke(this, args);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the raw bytes after the audio header into one new session on the audio signal, in
        /// blocks of 1000000 bytes, with a progress update per block. The session start comes from
        /// FindClosestStartTime. If the signal is not writable nothing is written and true is
        /// returned. The session is closed and the signal set offline in finally, including after a
        /// failure or cancel.
        /// </summary>
        private bool CopyAudioFile(string file, ISignal audiosignal)
        {
            IWritableSignal writableSignal = audiosignal as IWritableSignal;
            Stream input = null;
            bool success = true;
            try
            {
                input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read, 4096,
                    FileOptions.SequentialScan);

                BinaryReader reader = new BinaryReader(input);
                LorvitorAudioLoader.LorvitorAudioHeader header = LorvitorAudioLoader.LoadHeader(reader);
                if (header == null)
                {
                    throw new IOException("Invalid audio file");
                }
                input.Seek(header.DataPosition, SeekOrigin.Begin);

                _totalAudioBytesCopied += input.Position;
                audiosignal.IsOnline = true;
                
                //Match a session to audio record start time              
                DateTime startTime = FindClosestStartTime(header.TimeStamp);
                
                if (writableSignal != null)
                {
                    writableSignal.CreateSession(startTime);
                byte[] buffer = new byte[1000000];
                    long dataLength = input.Length;
                while (true)
                {
                    if (_cancelDownload)
                    {
                        success = false;
                        break;
                    }
                    //read as much as possible optimal buffer size
                        int length = Math.Min(1000000, (int) (dataLength - input.Position));
                    int read = reader.Read(buffer, 0, length);
                    //Counter for progress
                    _totalAudioBytesCopied += read;

                    //Reading is complete, nothing left
                    if (read <= 0)
                        break;
                        writableSignal.ActiveSession.Write(buffer, read);
                    RaiseProgressUpdate(RecordingDownloadEventArgs.CopyStatus.CopyingAudio, file);
                }
            }
            }
            catch (Exception ex)
            {
                _logger.Error("Download audio failed", ex);
                success = false;
            }
            finally
            {
                if (writableSignal != null && writableSignal.ActiveSession != null)
                {
                    writableSignal.ActiveSession.Close();
                }

                if (input != null)
                {
                    input.Close();
                }
                audiosignal.IsOnline = false;
            }

            return success;
        }

        //Use the startime of the audio session that is closest to the audio timestamp
        private DateTime FindClosestStartTime(DateTime dateTime)
        {
            // Without any snore envelope sessions, the audio header's own timestamp is used.
            if (_audioStartTimes.Count == 0)
            {
                return dateTime;
            }
            DateTime result = dateTime;
            // Example: starts at 22:00:00 and 23:30:00 with audio stamped 23:29:58 give 23:30:00
            // (2 s against 5398 s). On a tie the earlier entry wins, since only a strictly smaller
            // distance replaces it.
            double minDistance = double.MaxValue;
            foreach (var startTime in _audioStartTimes)
            {
                double distance = Math.Abs((startTime - dateTime).TotalSeconds);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    result = startTime;
                }
            }
            return result;
        }

        public bool IsDataDownloadComplete
        {
            get { return _isDataDownloadComplete; }
        }

        public bool IsAudioDownloadComplete
        {
            get { return _isAudioDownloadComplete; }
        }

        public static Periods GetDownloadPeriods(IDownloadDevice device)
        {
            Periods result = new Periods();

            // When the newly created Periods reports empty, the estimate from the device's files
            // is returned instead.
            if (result.IsEmpty)
            {
                return CalculateEstimatedSignalPeriods(device.FilesOnDevice, device);
            }
            return result;
        }


        public bool IsDownloadSuccessful
        {
            get { return !_downloadFailed; }
        }

        /// <summary>
        /// Used if the device does not support calculated signal periods, simple estimation
        /// </summary>
        /// <param name="files">NIF files</param>
        /// <param name="device">The downloaded device</param>
        /// <returns>Signal periods</returns>
        private static Periods CalculateEstimatedSignalPeriods(string[] files, IDownloadDevice device)
        {
            Periods result = new Periods();

            if (files == null || files.Length == 0)
            {
                return result;
            }

            foreach (var file in files)
            {
                if (String.Compare(Path.GetExtension(file), ".nif", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    var stream = device.GetFileStream(file);
                    LorvitorIntermediateLoader.LorvitorHeader header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(stream.Stream));
                    if (header != null)
                    {
                        if (header.StartTime != DateTime.MinValue)
                        {
                            DateTime startPeriod = header.StartTime;
                            // Example: four signals with rates summing to 400 give
                            // totalSamplingRate 40 and bytesPer10Seconds 4 * 5 + 40 * 2 = 100.
                            // Then 100000 data bytes give a factor of 1000 and a period of 11 *
                            // 1000 / 100 = 110 s after the header start.
                            double totalSamplingRate = header.Signals.Sum(signalInfo => signalInfo.SamplingRate) / 10; 
                            long bytesInFile = stream.Length - header.DataOffset;
                            double bytesPer10Seconds = header.Signals.Length*5 + totalSamplingRate*2;
                            double factor = bytesInFile/bytesPer10Seconds; 
                            // Each file's period is merged into the result with OrWith; files that
                            // are not .nif, lack a loadable header or have no start time add
                            // nothing.
                            result.OrWith(new Period(startPeriod, startPeriod.AddSeconds(11*factor/100)));
                        }
                        stream.Close();
                    }
                }
            }
            return result;
        }
    }


}
