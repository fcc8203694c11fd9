using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using BraneRix.Cryptography;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using LogManager = log4net.LogManager;

namespace BraneRix.DataEngine
{
    public class RecordingWriter : IRecordingWriter
    {
        private static log4net.ILog _logger = LogManager.GetLogger(typeof (RecordingWriter));
        public bool ResumingRecording { get; private set; }
        private readonly IRecording _recording;
        private readonly ConcurrentDictionary<int, IWritableSignal> _signals = new ConcurrentDictionary<int, IWritableSignal>();
        private readonly ConcurrentDictionary<int, SampleAndHoldSignalWriter> _sampleAndHoldWriters = new ConcurrentDictionary<int, SampleAndHoldSignalWriter>();
        private readonly Dictionary<int, TimeSpan> _channelOffsets = new Dictionary<int, TimeSpan>();
        private int _activeDynamicIndexOffset;

        private readonly DiskSpaceMonitor _diskspaceMonitor;
        private readonly SamplingRateManager _samplingRateManager;

        public RecordingWriter(IRecording recording)
        {
            _recording = recording;            
            // Warns when free space falls below 500 MiB (524,288,000 bytes) on the recording's
            // storage path.
            _diskspaceMonitor = new DiskSpaceMonitor
            {
                CheckInterval = TimeSpan.FromMinutes(5),
                MinimumDiskSpace = 500 * 1024 * 1024,
                // Mbyte
                Path = _recording.Info.Storage.FullPath
            };

            _samplingRateManager = new SamplingRateManager();

            _diskspaceMonitor.DiskSpaceWarning += _diskspaceMonitor_DiskSpaceWarning;
        }

        public RecordingWriter(IRecording recording, bool resumingRecording)
            : this(recording)
        {
            ResumingRecording = resumingRecording;
        }
       
        private void _diskspaceMonitor_DiskSpaceWarning(object sender, DiskSpaceMonitor.DiskSpaceMonitorEventArgs e)
        {
            // The handler is read and invoked in two steps, so this check does not guard against a
            // subscriber detaching between them.
            if (LowDiskspaceWarning != null)
                LowDiskspaceWarning(this, new DiskSpaceWarningEventArgs(_diskspaceMonitor.Path, e.DiskSpaceLeft, e.TotalSpace));
        }

        public event EventHandler<DiskSpaceWarningEventArgs> LowDiskspaceWarning;

        #region IRecording methods

        /// <summary>
        /// Write a ChannelTemplate record to current recording file
        /// </summary>
        /// <param name="channelTemplate">ChannelTemplate structure to write</param>
        /// <param name="isOnline">True if a signal is an online signal, false otherwise</param>
        /// <param name="sampleAndHold">Used when writing signals with sample & hold rates</param>
        public int WriteChannelInfo(ChannelTemplate channelTemplate, bool isOnline, SampleAndHoldInfo sampleAndHold = null)
        {
            if (channelTemplate == null)
            {
                return -1;
            }
            if (_recording?.Signals == null)
            {
                return -1;
            }
            
            // Picks an existing recording signal of the same type, preferring one with matching
            // device id and serial, then one with matching device id only, then any of that type;
            // null means a new signal must be created.
            var selectedSignal = GetSignalBasedOnSignalTypeAndDeviceInformation(channelTemplate);
            // Reference match on the resolved signal: a template that resolves to a signal already
            // registered returns its existing channel index, so the same signal is never
            // registered twice under two indices.
            var existingSignal = _signals.FirstOrDefault(x => x.Value == selectedSignal);
            if (existingSignal.Value != null)
            {
                return existingSignal.Key;
            }

            // The label is translated before either path, so it is applied both to a reused
            // signal's template and to the template a new signal is created from.
            TranslateAndFixChannelTemplateLabel(channelTemplate);
            if (selectedSignal != null)
            {
                return AddAndReturnValidIndex(selectedSignal, sampleAndHold, channelTemplate);
            }

            // A newly created signal's template carries the recording's RecID as its HASH.
            channelTemplate.HASH = _recording.Info.RecID;
            var iSignal = _recording.FileFormat.CreateSignal(_recording.Storage.FullPath, channelTemplate, true, isOnline);
            if (iSignal == null)
            {
                return -1;
            }
            // The new signal must be added to the recording's signal list before indexing, so
            // later templates of the same type can resolve to it through the lookup above.
            _recording.Signals.Add(iSignal);

            return AddAndReturnValidIndex(iSignal, sampleAndHold, channelTemplate);
        }

        private ISignal GetSignalBasedOnSignalTypeAndDeviceInformation(IChannelTemplate channelTemplate)
        {
            ISignal selectedSignal = null;

            // Type is compared with CompareTo, while device id and serial use ordinal
            // case-insensitive comparison; signals of another type are never picked even if the
            // device matches.
            var signals = _recording.Signals.Where(x => x.Info.Type.CompareTo(channelTemplate.Type) == 0).ToArray();
            var signalsFromDevice = signals.Where(x => string.Equals(x.Info.DeviceID, channelTemplate.DeviceID, StringComparison.OrdinalIgnoreCase)).ToArray();
            var signalsFromSerialDevice =
                    signalsFromDevice.Where(x => string.Equals(x.Info.DeviceSerial, channelTemplate.DeviceSerial, StringComparison.OrdinalIgnoreCase)).ToArray();

            if (signalsFromSerialDevice.Any())
            {
                selectedSignal = signalsFromSerialDevice.First();
            }
            else if (signalsFromDevice.Any())
            {
                selectedSignal = signalsFromDevice.First();
            }
            else if (signals.Any())
            {
                selectedSignal = signals.First();
            }
            return selectedSignal;
        }

        private void TranslateAndFixChannelTemplateLabel(IChannelTemplate channelTemplate)
        {
            var translate = SignalType.LookupLabel(channelTemplate.Type.FullType);
            // For this device the template's own label is kept, and the type-based label is not
            // applied over it.
            var labelIsEdf = channelTemplate.DeviceID == "Lifelines.NeuroR40"; // EDF files need their template.Label plastered over the Phase3 translation
            if (!string.IsNullOrEmpty(translate) && !labelIsEdf)
            {
                _logger.Debug($"Changed channel template label from {channelTemplate.Label} to {translate}");
                channelTemplate.Label = translate;
            }

            // A label word containing '?' is replaced by the first localized resource string that
            // starts with the text before the '?' and ends with the text after it; words with no
            // match stay as they are.
            if (channelTemplate.Label.Contains("?"))
            {
                // We might need to look this up :(
                var s = channelTemplate.Label.Split(' ');
                foreach (var w in s)
                {
                    if (w.Contains("?"))
                    {
                        // We have to find/lookup this value
                        var lu = LookupString(w);
                        if (!string.IsNullOrEmpty(lu))
                        {
                            channelTemplate.Label = channelTemplate.Label.Replace(w, lu);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string unless the value holds exactly one '?'; for example "Pul?e"
        /// splits into "Pul" and "e" and matches the first resource value starting with "Pul" and
        /// ending with "e". Resource order decides which value wins when several match.
        /// </summary>
        private string LookupString(string value)
        {
            // Get an Enumerable of all Texts/Keys to try and match
            var em = Lorvitor.CommonStrings.Strings.ResourceManager.GetResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture, true, true)
                .OfType<System.Collections.DictionaryEntry>();

            // split into parts
            var parts = value.Split('?');
            if (parts.Length == 2)
            {
                // See if we can find a matching key
                foreach (System.Collections.DictionaryEntry o in em)
                {
                    var v = o.Value.ToString();
                    if (v.StartsWith(parts[0]) && v.EndsWith(parts[1]))
                    {
                        return v;
                    }
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Works out the delay for a channel's device. Fixed Elratro and T3 oximeter constants are
        /// checked first, in this order; everything else falls back to the known-offset table by
        /// device id, firmware and connection type.
        /// </summary>
        private TimeSpan GetOffset(ChannelTemplate channel)
        {
            // A device matches on id and on serial, where a blank serial on both sides also counts
            // as a match.
            var device = _recording?.Info?.Devices?.FirstOrDefault(a => a.Id == channel.DeviceID && (a.Serial == channel.DeviceSerial || (a.Serial.IsNullOrWhiteSpace() && channel.DeviceSerial.IsNullOrWhiteSpace())));

            if (_recording != null && !_recording.IsOnlineRecording)
            {
                if (channel.DeviceID == "TelmeTec.Elratro3150Oximeter")
                {
                    return ConstantOffsets.ElratroNonBLEAmbulatoryOffset;
                }
                // An ambulatory BLE oximeter gets the second-generation offset only when its
                // device is listed and a T3S or A1S recording device is present; otherwise it
                // falls through to the later checks.
                if (channel.DeviceID == "TelmeTec.Elratro3150BLEOximeter" && device != null)
                {
                    var hasSecondGenerationRecordingDevice = _recording.Info?.Devices?.Any(d => d.Id == "TelmeTec.T3SDevice" || d.Id == "TelmeTec.A1SDevice");
                    if (hasSecondGenerationRecordingDevice == true)
                    {
                        return ConstantOffsets.ElratroBLEAmbulatory2GenRecordingDeviceOffset;
                    }
                }
            }
            if ((_recording?.IsOnlineRecording ?? false) && channel.DeviceID == "TelmeTec.Elratro3150BLEOximeter")
            {
                return ConstantOffsets.ElratroBLEOnlineOffset;
            }
            if (IsT3OximeterSignal(channel))
            {
                return ConstantOffsets.T3OximeterSignalDelay;
            }

            var connectionType = _recording?.Info?.Devices?.FirstOrDefault(a => a.Id == channel.DeviceID)?.ConnectionType ?? ConnectionType.Unknown;
            // Firmware lookup ignores case in the device id, while the connection type lookup
            // above compares ids exactly.
            var firmwareVersion = _recording?.Info?.Devices?.FirstOrDefault(a => channel.DeviceID.Equals(a.Id, StringComparison.InvariantCultureIgnoreCase))?.FirmwareVersion ?? null;

            return KnownDeviceTimeOffsets.GetOffset(channel.DeviceID, firmwareVersion: firmwareVersion, connectionType: connectionType, channelTemplate: channel);            
        }

        private bool IsT3OximeterSignal(ChannelTemplate channel)
        {
            // Only these signal types count as T3 oximeter signals, and only when the template's
            // Device_Type custom property is "T3".
            var t3OximeterSignals = new List<string>() { "Pleth", "SpO2.Averaged-Probe", "SpO2.BeatBeat-Probe", "Pulse.Averaged-Probe" };
            if (channel.CustomProperties.ValueExists("Device_Type") && channel.CustomProperties["Device_Type"].ToString() == "T3" &&
                t3OximeterSignals.Contains(channel.Type.FullType))
            {
                return true;
            }
            return false;
        }

        private int AddAndReturnValidIndex(ISignal signal, SampleAndHoldInfo sampleAndHold, ChannelTemplate channelTemplate)
        {
            // Channel indices come from a counter that only grows, so an index is never reused;
            // the first channel gets 0, the next 1, and so on.
            var index = _activeDynamicIndexOffset++;
            // The cast yields null if the signal is not writable; the index is still stored and
            // returned, and the TryGetValue lookups in the write methods only check that the key
            // exists.
            _signals[index] = signal as IWritableSignal;

            TimeSpan offset = GetOffset(channelTemplate);
            // Only positive offsets are stored; zero and negative offsets leave no entry, and
            // GetChannelOffset then reports zero.
            if (offset.Ticks > 0)
            {
                // Add throws on a duplicate key, but the ever-growing index means each key is
                // added at most once.
                _channelOffsets.Add(index, offset);
            }
            // A channel is handled either by a sample-and-hold writer or by the sampling rate
            // manager, never both, so sample-and-hold channels take no part in rate estimation.
            if (sampleAndHold != null)
            {
                _sampleAndHoldWriters[index] = new SampleAndHoldSignalWriter(signal as IWritableSignal, sampleAndHold);
            }
            else
            {
                _samplingRateManager.AddChannel(index, _signals[index], offset, IsT3OximeterSignal(channelTemplate));
            }

            return index;
        }

        /// <summary>
        /// Write sbype data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, sbyte[] data)
        {            
            // Each sbyte is reinterpreted as a byte, so -1 is stored as 255; the bit pattern stays
            // the same.
            var tmp = new byte[data.Length];

            for (var i = 0; i < data.Length; i++)
            {
                tmp[i] = (byte)data[i];
            }            

            WriteChannelDataRaw(channelId, tmp);
        }

        /// <summary>
        /// Write byte data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, byte[] data)
        {          
            WriteChannelDataRaw(channelId, data);
        }

        /// <summary>
        /// Write short data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, short[] data)
        {
            // Two bytes per value, little-endian; 3 shorts give a 6-byte buffer.
            var tmp = new byte[2 * data.Length];

            for (var i = 0; i < data.Length; i++)
            {
                ByteUtilities.WriteLeShort(tmp, i * 2, data[i]);
            }            

            WriteChannelDataRaw(channelId, tmp);
        }

        /// <summary>
        /// Write ushort data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, ushort[] data)
        {
            var tmp = new byte[2 * data.Length];

            for (var i = 0; i < data.Length; i++)
            {
                ByteUtilities.WriteLeShort(tmp, i * 2, data[i]);
            }            

            WriteChannelDataRaw(channelId, tmp);
        }

        /// <summary>
        /// Write int data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, int[] data)
        {
            var tmp = new byte[4 * data.Length];

            for (var i = 0; i < data.Length; i++)
            {
                ByteUtilities.WriteLeInt(tmp, i * 4, data[i]);
            }            

            WriteChannelDataRaw(channelId, tmp);
        }

        /// <summary>
        /// Write unit data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, uint[] data)
        {
            var tmp = new byte[4 * data.Length];

            for (var i = 0; i < data.Length; i++)
            {
                // The uint is cast to int with its bits kept, so 4294967295 is written as -1,
                // which has the same four little-endian bytes.
                ByteUtilities.WriteLeInt(tmp, i * 4, (int) data[i]);
            }            

            WriteChannelDataRaw(channelId, tmp);
        }

        /// <summary>
        /// Write bouble data to a channel.
        /// </summary>
        /// <param name="channelId">The channel to write to.</param>
        /// <param name="data">The data to write</param>
        public void WriteChannelData(int channelId, double[] data)
        {
            // Doubles go to the session directly, with no byte conversion, unlike the integer
            // overloads.
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || signal.ActiveSession == null)
            {
                return;
            }

            signal.ActiveSession.Write(data);

            // Every successful write lets the disk monitor run; its CheckInterval of five minutes
            // decides when space is actually checked.
            _diskspaceMonitor.Process(DeviceClock.Now);
        }
        
        /// <summary>
        /// Create a new session from the provided 'dateTime' on the provided channel.
        /// </summary>
        /// <param name="resetClockCalculator">Resets the ClockCalculator in the event of assumption of time being off between devices</param>
        public void CreateNewSession(int channelId, DateTime dateTime, bool resetClockCalculator = false)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                return;
            }
            // The stored channel delay is negated, so the session starts earlier than the given
            // time by that delay; the device clock offset is then added.
            var offset = GetChannelOffset(channelId).Negate();
            TimeSpan clockOffset = GetClockOffset(signal.Info.DeviceID, dateTime);
            _logger.DebugFormat("{0}: Creating new session @{1:yyyy-MM-dd HH:mm:ss.fff}, using offset {2}",
                                signal.Info?.Label, dateTime, offset + clockOffset);

            signal.IsOnline = true;
            // The recording's preview mode overrides the signal's before the session is created.
            if (signal.PreviewMode != _recording.PreviewMode)
            {
                _logger.Debug($"Overwriting {signal} preview mode to {_recording.PreviewMode}");
                signal.PreviewMode = _recording.PreviewMode;
            }
            signal.CreateSession(dateTime);
            // The start time adjustment is applied after CreateSession, so it acts on the session
            // just created.
            signal.UpdateSessionStartTime(signal.ActiveSession, offset + clockOffset);

            // The reset happens after the new session's start has been corrected with the old
            // clock offset, so it only affects later sessions.
            if (resetClockCalculator)
            {
                _samplingRateManager.ResetClockCalculatorOffset(GetClockSourceDeviceId(signal.Info.DeviceID), dateTime);
            }
        }

        /// <summary>
        /// Elratro oximeters take their clock from their host online device; any other device is its
        /// own clock source.
        /// </summary>
        private TimeSpan GetClockOffset(string deviceId, DateTime dateTime)
        {
            return _samplingRateManager.GetClockOffset(GetClockSourceDeviceId(deviceId), dateTime);
        }

        /// <summary>
        /// Returns the id of the device whose clock the given device uses.
        /// </summary>
        private static string GetClockSourceDeviceId(string deviceId)
        {
            switch (deviceId)
            {
                case "TelmeTec.Elratro3150Oximeter":
                    return "TelmeTec.A1OnlineDevice";
                case "TelmeTec.Elratro3150BLEOximeter":
                    return "TelmeTec.A1SOnlineDevice";
                default:
                    return deviceId;
            }
        }

        public bool NeedsNewSession(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                return false;
            }
            return signal.ActiveSession == null;
        }

        public bool NeedsNewSession(int channelId, DateTime dateTime, TimeSpan tolerance, bool isDeviceTime = false)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                return false;
            }
            if (signal.ActiveSession == null)
            {
                return true;
            }

            TimeSpan channelOffset = GetChannelOffset(channelId).Negate();
            // The clock offset is applied only for device timestamps; PC times are taken as they
            // are.
            TimeSpan deviceClockOffset = isDeviceTime ? GetClockOffset(signal.Info.DeviceID, dateTime) : TimeSpan.Zero;
            // A new session is needed once the corrected time runs more than the tolerance past
            // the active session's stop time; for example, a 3 s gap with a 2 s tolerance returns
            // true. Time that goes backwards never triggers one.
            return (dateTime + channelOffset + deviceClockOffset - signal.ActiveSession.StopTime).TotalSeconds > tolerance.TotalSeconds;
        }

        /// <summary>
        /// Write a sample and hold value to the byte stream
        /// </summary>
        /// <param name="channelId">ID of the channel to write to</param>
        /// <param name="data">Data to write</param>
        /// <param name="dateTime">Time when this value should be written</param>
        public void WriteSampleAndHoldData(int channelId, double data, DateTime dateTime)
        {
            SampleAndHoldSignalWriter sampleAndHoldWriter;
            IWritableSignal signal;
            // The channel must be registered as a signal and as a sample-and-hold writer;
            // otherwise the value is dropped without notice.
            if (!_signals.TryGetValue(channelId, out signal) || !_sampleAndHoldWriters.TryGetValue(channelId, out sampleAndHoldWriter))
            {
                return;
            }
            sampleAndHoldWriter.WriteSamples(data, dateTime);
            _diskspaceMonitor.Process(DeviceClock.Now);
        }

        /// <summary>
        /// Write a sample and hold value to the byte stream
        /// </summary>
        /// <param name="channelId">ID of the channel to write to</param>
        /// <param name="data">Data to write</param>
        /// <param name="dateTime">Time when this value should be written</param>
        public void WriteSampleAndHoldData(int channelId, short data, DateTime dateTime)
        {
            SampleAndHoldSignalWriter sampleAndHoldWriter;
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || !_sampleAndHoldWriters.TryGetValue(channelId, out sampleAndHoldWriter))
            {
                return;
            }
            sampleAndHoldWriter.WriteSamples(data, dateTime);
            _diskspaceMonitor.Process(DeviceClock.Now);
        }

        private void WriteChannelDataRaw(int channelId, byte[] data)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || signal.ActiveSession == null)
            {
                return;
            }

            signal.ActiveSession.Write(data);

            _diskspaceMonitor.Process(DeviceClock.Now);
        }

        /// <summary>
        /// Calculate the samples counted since the last disk flush and reset the counters.
        /// </summary>
        public void GatherSamplesForSamplingRate()
        {
            _samplingRateManager.UpdateAll();
        }

        /// <summary>
        /// Add a timestamp to the channel recording. Actual Device time, not PC time.
        /// </summary>
        public void AddTimestamp(DateTime timestamp, int channelId)
        {
            _samplingRateManager.AddTimestamp(timestamp, channelId);
        }
        
        /// <summary>
        /// Add a timestamp to the channel recording.
        /// </summary>
        public void AddTimestamp(DateTime timestamp, DateTime pcTime, int channelId, string clockSourceDeviceId)
        {
            _samplingRateManager.AddTimestamp(timestamp, channelId);
            AddClockSample(timestamp, pcTime, channelId, clockSourceDeviceId);
        }

        /// <summary>
        /// Add a timestamp to the clock sample recording.
        /// </summary>
        public void AddClockSample(DateTime timestamp, DateTime pcTime, string clockSourceDeviceId)
        {
            // A channel id of -1 marks a clock sample that belongs to no channel.
            AddClockSample(timestamp, pcTime, -1, clockSourceDeviceId);
        }

        public void ResetClockCalculator(string clockSourceDeviceId, DateTime resetTime)
        {
            _samplingRateManager.ResetClockCalculatorOffset(clockSourceDeviceId, resetTime);
        }

        /// <summary>
        /// Add a timestamp to the clock sample recording.
        /// </summary>
        private void AddClockSample(DateTime timestamp, DateTime pcTime, int channelId, string clockSourceDeviceId)
        {
            // Without a clock source id nothing is recorded, not even the sync sample.
            if (string.IsNullOrEmpty(clockSourceDeviceId))
            {
                return;
            }

            // A clock calculator is created lazily the first time a source is seen; the device may
            // be null when the source is not in the recording's device list.
            if (!_samplingRateManager.HasClockCalculator(clockSourceDeviceId))
            {
                var device = _recording.Info.Devices.FirstOrDefault(a => a.Id == clockSourceDeviceId);
                _samplingRateManager.CreateClockCalculator(device, clockSourceDeviceId);
            }
            _samplingRateManager.AddClockSyncSample(channelId, pcTime, timestamp, clockSourceDeviceId, false);            
        }

        /// <summary>
        /// Calculate the sampling rate for each channel and update the channel sampling rate in the file if enough samples has been recorded.
        /// </summary>
        public void UpdateSamplingRateForAllSessions()
        {
            _samplingRateManager.UpdateSamplingRateForAllSessions();
        }

        /// <summary>
        /// Return the current playing head time for a channel
        /// </summary>
        /// <param name="channelId">Channel specified by id returned by 'AddChannel' method</param>
        /// <returns>Current time stamp</returns>
        public DateTime GetChannelCurrentTime(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                // Unknown channels return sentinel values here and below: MinValue for times,
                // MaxValue for the last session end, -1 for rates, and null for a signal.
                return DateTime.MinValue;
            }
            return signal.StopTime;
        }

        /// <summary>
        /// Get the current sampling rate for the channel.
        /// </summary>
        /// <param name="channelId">Channel specified by id returned by 'AddChannel' method</param>
        /// <returns>Current sampling rate</returns>
        public double GetSamplingRate(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                return -1;
            }
            return signal.Info.SamplingRate;
        }

        /// <summary>
        /// Get the current calculated sampling rate for the current samples in the channel.
        /// </summary>
        /// <param name="channelId">Channel specified by id returned by 'AddChannel' method</param>
        /// <returns>Current calculated sampling rate</returns>
        public double GetChannelCurrentSamplingRate(int channelId)
        {
            var channel = _samplingRateManager.GetChannel(channelId);
            if (channel != null)
            {
                return channel.CurrentSamplingRate;
            }
            return -1;
        }

        /// <summary>
        /// Returns the stop time of the last session of the channel
        /// </summary>
        /// <param name="channelId">Channel specified by id returned by 'AddChannel' method</param>
        /// <returns>Stop time of the last session</returns>
        public DateTime GetActiveSessionEndTime(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || signal.Sessions.Count == 0)
            {
                return DateTime.MaxValue;
            }
            // This reads the last session in the list, which need not be the active session; it is
            // still returned when no session is active.
            return signal.Sessions[signal.Sessions.Count - 1].StopTime;
        }

        /// <summary>
        /// Start time of the active session in file
        /// </summary>
        public DateTime GetActiveSessionStartTime(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || signal.Sessions.Count == 0)
            {
                return DateTime.MinValue;
            }
            return signal.Sessions[signal.Sessions.Count - 1].StartTime;
        }

        /// <summary>
        /// Get the channel specified by the channel id
        /// </summary>
        /// <param name="channelId">Channel specified by id returned by 'AddChannel' method</param>
        /// <returns>The signal</returns>
        public ISignal GetSignal(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal))
            {
                return null;
            }
            return signal;
        }

        /// <summary>
        /// Get the current directory that the recording is written to
        /// </summary>
        /// <returns>Current recording directory or null if recording is inactive</returns>
        public string GetRecordingDirectory()
        {
            return _recording?.Info?.Storage.Directory;
        }

        /// <summary>
        /// Write an event marker to the recording
        /// </summary>
        public void WriteEvent(Marker marker)
        {
            ((IAddMarkers)_recording.Scorings.DeviceEvents).Add(marker);
        }

        /// <summary>
        /// Disposes the recording. RecordingWriter objects must be disposed when Recording is finished to insure proper resource management.
        /// </summary>
        public void Dispose()
        {            
            foreach (var sampleAndHoldSignalWriter in _sampleAndHoldWriters.Values)
            {
                sampleAndHoldSignalWriter.Close();
            }
        }

        /// <summary>
        /// Channels with no stored positive offset report zero.
        /// </summary>
        public TimeSpan GetChannelOffset(int channelId)
        {
            if (_channelOffsets.ContainsKey(channelId))
            {
                return _channelOffsets[channelId];
            }
            return TimeSpan.FromSeconds(0);
        }

        public TimeSpan GetActiveSessionOffset(int channelId)
        {
            IWritableSignal signal;
            if (!_signals.TryGetValue(channelId, out signal) || signal.ActiveSession == null)
            {
                return TimeSpan.Zero;
            }
            return signal.ActiveSession.TimeOffset;
        }

        public void UpdateSamplingrate()
        {
            _samplingRateManager.UpdateSamplingRate();
        }

        public void SetSyncTolerance(double tolerancePercentage)
        {
            _samplingRateManager.MaximumSamplingRateCorrectionPercentage = tolerancePercentage;
        }
        /// <summary>
        /// Adds device information to the recording
        /// </summary>
        public void AddDevice(DeviceInformation deviceInformation)
        {
            _recording.Info.AddDevice(deviceInformation);
        }
        #endregion
    }
}
