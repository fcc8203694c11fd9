/*
 * Turns an ordered stream of device packets into recording channels, timestamped samples and
 * events for serial, BLE and irregularly sampled channels. AddPacket sends each packet by type.
 * Channel info packets sort a channel into one of four lookup tables, and every later data packet
 * is routed by those tables. Timestamp packets leave a pending time per channel that the next
 * regular data packet turns into an anchor. Later sample times are worked out from byte counts and
 * the sampling rate. Serial and irregular data is buffered until a timestamp packet releases it,
 * and a vendor info packet can install a decrypter used while converting data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.DeviceSupport.Common
{
    public class LorvitorDeviceDataManager
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorDeviceDataManager));

        /// <summary>
        /// Regular channels written sample by sample, keyed by device channel id; each value
        /// carries the writer channel id in RecordingChannelID.
        /// </summary>
        private readonly IDictionary<int, LorvitorPacketChannelInfo> _channelInfos = new Dictionary<int, LorvitorPacketChannelInfo>();
        /// <summary>
        /// Channels where only the last value of each packet is written as a held level, keyed by
        /// device channel id.
        /// </summary>
        private readonly IDictionary<int, LorvitorPacketChannelInfo> _sampleAndHoldChannelInfos = new Dictionary<int, LorvitorPacketChannelInfo>();
        /// <summary>
        /// BLE channels, which get no writer channel; their data and timestamps are only passed on
        /// through events.
        /// </summary>
        private readonly IDictionary<int, LorvitorPacketChannelInfo> _bleChannelInfos = new Dictionary<int, LorvitorPacketChannelInfo>();
        /// <summary>
        /// Irregularly sampled channels, whose data is held until the next timestamp packet for
        /// that channel.
        /// </summary>
        private readonly IDictionary<int, LorvitorPacketChannelInfo> _irregularlySampledChannelInfos = new Dictionary<int, LorvitorPacketChannelInfo>();
        /// <summary>
        /// Times set by timestamp packets and not yet used; GetTimeStamp uses and removes an entry
        /// on the channel's next regular data packet.
        /// </summary>
        private readonly IDictionary<int, DateTime> _pendingTimestamps = new Dictionary<int, DateTime>();
        /// <summary>
        /// Per channel anchor pairing a byte count with a device time; sample times are measured
        /// from this point.
        /// </summary>
        private readonly IDictionary<int, TimestampedPoint> _previousTimestamps = new Dictionary<int, TimestampedPoint>();
        /// <summary>
        /// Serial port channels, registered once by their serial port info packet and never
        /// replaced.
        /// </summary>
        private readonly IDictionary<int, LorvitorPacketSerialPortInfo> _sspChannels = new Dictionary<int, LorvitorPacketSerialPortInfo>();
        private readonly IDictionary<int, List<byte>> _sspChannelDataPendingTimestamp = new Dictionary<int, List<byte>>();
        private readonly IDictionary<int, List<LorvitorPacketChannelData>> _irregularlySampledChannelDataPendingTimestamp = new Dictionary<int, List<LorvitorPacketChannelData>>();
        /// <summary>
        /// Raw microsecond time of the newest timestamp accepted per channel, used to reject older
        /// timestamps that arrive later.
        /// </summary>
        private readonly IDictionary<int, ulong> _latestChannelTimeStamps = new Dictionary<int, ulong>();
        /// <summary>
        /// Byte count the next data packet of a channel is expected to report as
        /// PreviouslyReadBytes; a mismatch means bytes were lost.
        /// </summary>
        private readonly IDictionary<int, uint> _channelDataCounts = new Dictionary<int, uint>();
        /// <summary>
        /// Stays null until a vendor info packet with a non-zero encoding id is processed.
        /// </summary>
        private IDataDecrypter _dataDecrypter;
        private bool _isOnline = true;

        public event EventHandler<SerialDataArgs> SerialDataReceived;
        public event EventHandler<SerialChannelInfoArgs> SerialChannelInfoReceived;
        public event EventHandler<BLEDataArgs> BLEDataReceived;
        public event EventHandler<BLEChannelInfoArgs> BLEChannelInfoReceived;
        public event EventHandler<BLETimeStampArgs> BLETimeStampReceived;
        public event EventHandler<IrregularlySampledChannelInfoArgs> IrregularlySampledChannelInfoReceived;
        public event EventHandler<IrregularlySampledDataArgs> IrregularlySampledDataReceived;

        public IRecordingWriter RecordingWriter { get; set; }

        // Should be called in the same order as received from the device
        public void AddPacket(LorvitorPacket packet, DateTime pcTime)
        {
            // Each case casts with "as", so a packet whose class does not match its type code
            // reaches the handler as null; unknown type codes are ignored. The order matters
            // because a timestamp only applies to data that follows it and gap detection compares
            // each packet with the one before.
            switch (packet.PacketType)
            {
                case (uint)LorvitorPacketType.ChannelInfo:
                    ProcessChannelInfo(packet as LorvitorPacketChannelInfo);
                    break;
                case (uint)LorvitorPacketType.ChannelData:
                    LorvitorPacketChannelData pkg = packet as LorvitorPacketChannelData;
                    ProcessChannelData(pkg, pcTime);
                    break;
                case (uint)LorvitorPacketType.Timestamp:
                    ProcessTimestampPkg(packet as LorvitorPacketTimestamp, pcTime);
                    break;
                case (uint)LorvitorPacketType.SerialPortInfo:
                    ProcessSerialPortInfo(packet as LorvitorPacketSerialPortInfo);
                    break;
                case (uint)LorvitorPacketType.ResetEncryption:
                    ResetDecrypter();
                    break;
                case (uint)LorvitorPacketType.VendorInfo:
                    // Can throw LicenseException, which is not caught here and goes out to the
                    // caller of AddPacket.
                    CreateDecryptor(packet as LorvitorPacketVendorInfo);
                    break;
                case (uint)LorvitorPacketType.VendorSpecificBlobIn:
                    DataPacketUtils.ProcessBinaryLargeObject(RecordingWriter, packet);
                    break;
            }
        }

        public string DeviceId { get; set; }
        public string DeviceSerial { get; set; }
        public string FirmwareVersion { get; set; }
        public bool ClockCalculatorNeedsResetting { get; set; }

        /// <summary>
        /// Chooses which RecordingWriter.AddTimestamp overload WriteData uses: online passes the PC
        /// receive time and device id along with the sample time.
        /// </summary>
        public bool IsOnline
        {
            get { return _isOnline; }
            set { _isOnline = value; }
        }

        /// <summary>
        /// Sorts the channel into exactly one table by checking in order: light signal, the
        /// pressure signal types of three named devices, BLE data type, then everything else. Any
        /// exception is logged and swallowed, so the channel can end up in no table, and its data
        /// packets are then ignored.
        /// </summary>
        private void ProcessChannelInfo(LorvitorPacketChannelInfo pkg)
        {
            try
            {
                _logger.DebugFormat("Received channel info packet : {0}", pkg);

                var channelTemplate = pkg.ToChannelTemplate(DeviceId, DeviceSerial);

                if (pkg.SignalType.EqualsCaseInsensitiveInvariantCulture(SignalTypes.Light.FullType))
                {
                    _logger.DebugFormat("Writing channel info for Light, sample and hold");
                    // A new session opens after a 5 second break, and values arriving within 1
                    // second are appended to the current session.
                    var extraInfo = new SampleAndHoldInfo
                    {
                        NewSessionInterval = TimeSpan.FromSeconds(5),
                        NewSessionAppendInterval = TimeSpan.FromSeconds(1),
                    };
                    int recordingId = RecordingWriter.WriteChannelInfo(channelTemplate, true, extraInfo);
                    pkg.RecordingChannelID = recordingId;
                    // Indexer assignment, so a repeated info packet for the same channel id
                    // replaces the earlier entry.
                    _sampleAndHoldChannelInfos[pkg.ChannelId] = pkg;
                }
                else if ((string.Equals(DeviceId, "TelmeTec.T3SDevice", StringComparison.InvariantCultureIgnoreCase)
                         || string.Equals(DeviceId, "TelmeTec.A1SDevice", StringComparison.InvariantCultureIgnoreCase)
                         || string.Equals(DeviceId, "TelmeTec.A1SOnlineDevice", StringComparison.InvariantCultureIgnoreCase))
                    && (string.Equals(pkg.SignalType, SignalTypes.RawPressure.FullType, StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(pkg.SignalType, SignalTypes.RawMaskPressure.FullType, StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(pkg.SignalType, SignalTypes.RawNasalPressure.FullType, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // cpap irregular sampled channels
                    int recordingId = RecordingWriter.WriteChannelInfo(channelTemplate, true, null);
                    pkg.RecordingChannelID = recordingId;
                    _irregularlySampledChannelInfos[pkg.ChannelId] = pkg;

                    var result = new IrregularlySampledChannelInfoArgs(pkg, DeviceId);
                    IrregularlySampledChannelInfoReceived?.Invoke(this, result);
                }
                else if (pkg.DataType == 0xA) // ble data type
                {
                    // BLE channels get no writer channel here; the template only goes to
                    // subscribers.
                    var result = new BLEChannelInfoArgs(channelTemplate);
                    _bleChannelInfos[pkg.ChannelId] = pkg;
                    BLEChannelInfoReceived?.Invoke(this, result);
                }
                else
                {
                    int recordingId = RecordingWriter.WriteChannelInfo(channelTemplate, true, null);
                    _logger.DebugFormat("Added channel id : {0}, recordingId : {1}, Label :{2}, SF :{3}, Gain:{4}", pkg.ChannelId, recordingId, channelTemplate.Label, pkg.SampleRate, channelTemplate.Scale);
                    pkg.RecordingChannelID = recordingId;
                    _channelInfos[pkg.ChannelId] = pkg;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error processing channel info packet", ex);
            }
        }

        /// <summary>
        /// Routes by table in a fixed order: serial, BLE, irregular, then regular or
        /// sample-and-hold. Only the last two are written directly. Data for a channel id found in
        /// no table is dropped without a log entry.
        /// </summary>
        private void ProcessChannelData(LorvitorPacketChannelData pkg, DateTime pcTime)
        {
            if (_sspChannels.ContainsKey(pkg.ChannelId)) // serial data
            {
                // With no serial subscriber, serial bytes are dropped rather than buffered.
                if (SerialDataReceived != null)
                {
                    if (_sspChannels.ContainsKey(pkg.ChannelId))
                    {
                        if (_dataDecrypter != null)
                        {
                            // The decrypter is applied to the raw serial bytes before they are
                            // buffered. Regular channels instead pass the decrypter into
                            // ConvertData.
                            _dataDecrypter.DecryptData(pkg.RawData);
                        }

                        if (!_sspChannelDataPendingTimestamp.ContainsKey(pkg.ChannelId))
                        {
                            // Bytes build up per channel until ProcessTimestampPkg sends them with
                            // a time and starts a new buffer.
                            _sspChannelDataPendingTimestamp.Add(pkg.ChannelId, pkg.RawData.ToList());
                        }
                        else
                        {
                            _sspChannelDataPendingTimestamp[pkg.ChannelId].AddRange(pkg.RawData.ToList());
                        }
                        return;
                    }

                    _logger.InfoFormat("Receiving serial data on an unknown channel. ChannelId : {0}.", pkg.ChannelId);
                }
                return;
            }
            if (_bleChannelInfos.ContainsKey(pkg.ChannelId))
            {
                // ble channel data
                var result = new BLEDataArgs(pkg.ChannelId, pkg.RawData);
                // BLE data is sent on at once; its time comes separately through
                // BLETimeStampReceived.
                BLEDataReceived?.Invoke(this, result);
                return;
            }

            if (_irregularlySampledChannelInfos.ContainsKey(pkg.ChannelId))
            {
                if (!_irregularlySampledChannelDataPendingTimestamp.ContainsKey(pkg.ChannelId))
                {
                    // Whole packets are kept, not bytes, so subscribers get the packets the
                    // timestamp applies to.
                    _irregularlySampledChannelDataPendingTimestamp.Add(pkg.ChannelId, new List<LorvitorPacketChannelData> { pkg });
                }
                else
                {
                    _irregularlySampledChannelDataPendingTimestamp[pkg.ChannelId].Add(pkg);
                }

                return;
            }

            LorvitorPacketChannelInfo channelInfo;
            bool isSampleAndHold = false;

            // A null entry in the regular table also counts as missing. If the channel is in
            // neither table, channelInfo stays null and the packet is ignored, even though
            // isSampleAndHold is already true.
            if (!_channelInfos.TryGetValue(pkg.ChannelId, out channelInfo) || channelInfo == null)
            {
                _sampleAndHoldChannelInfos.TryGetValue(pkg.ChannelId, out channelInfo);
                isSampleAndHold = true;
            }

            if (channelInfo != null)
            {
                uint preivousReadBytes = 0;
                if (_channelDataCounts.ContainsKey(pkg.ChannelId))
                {
                    preivousReadBytes = _channelDataCounts[pkg.ChannelId];
                }

                // A zero stored count means there is no history, for example on the first packet
                // or after ClearTimestampPoint, so no gap check is made. Example: stored 1200 but
                // the packet reports 1400, so 200 bytes are missing.
                if (preivousReadBytes != 0 && preivousReadBytes != pkg.PreviouslyReadBytes)
                {
                    // There is a change, but we are missing values
                    // Add that to avoid offsets
                    var signal = RecordingWriter.GetSignal(channelInfo.RecordingChannelID) as IWritableSignal;
                    // With no open session there is nothing to pad. The anchor and count are
                    // dropped, and data is discarded until a new timestamp arrives.
                    if (signal?.ActiveSession == null)
                    {
                        ClearTimestampPoint(pkg, channelInfo);
                        return;
                    }

                    var timespan = AddPadding(signal, channelInfo, preivousReadBytes, pkg.PreviouslyReadBytes);
                    // Gaps over 2 seconds are not padded (AddPadding only pads up to 2 s); the
                    // channel is reset the same way as above.
                    if (timespan > TimeSpan.FromSeconds(2))
                    {
                        ClearTimestampPoint(pkg, channelInfo);
                        return;
                    }
                    // Resets this
                    preivousReadBytes = pkg.PreviouslyReadBytes;
                }

                DateTime timeStamp = GetTimeStamp(pkg, channelInfo);
                // DateTime.MinValue means there is no anchor yet. The packet is dropped and the
                // stored count is not moved on.
                if (timeStamp > DateTime.MinValue)
                {
                    bool newSessionRequired = NeedsNewSession(channelInfo, pkg, preivousReadBytes);

                    if (newSessionRequired)
                    {
                        CreateNewSession(channelInfo, pkg, timeStamp);
                    }

                    if (isSampleAndHold)
                    {
                        WriteSampleAndHoldData(pkg, channelInfo, timeStamp);
                    }
                    else
                    {
                        WriteData(pkg, channelInfo, pcTime, timeStamp);
                    }
                    // Unsigned sum that wraps past uint.MaxValue, which GetCircularDistance allows
                    // for. Example: 1000 previously read plus 200 bytes stores 1200.
                    _channelDataCounts[pkg.ChannelId] = pkg.PreviouslyReadBytes + (uint)pkg.RawData.Length;
                }
                else
                {
                    _logger.DebugFormat("No timestamp found for : {0}", channelInfo.Label);
                }
            }
        }

        /// <summary>
        /// Turns the missing bytes into time as bytes / (bytes per sample × rate). Example: 400
        /// bytes at 2 bytes per sample and 100 Hz gives 2 seconds, which is still padded with 200
        /// copies of the last online sample. The caller uses the returned span to decide whether to
        /// go on.
        /// </summary>
        private TimeSpan AddPadding(IWritableSignal signal, LorvitorPacketChannelInfo channelInfo, uint lastDataCount, uint packetDataCount)
        {
            var samplingFrequency = RecordingWriter.GetSamplingRate(channelInfo.RecordingChannelID);
            // The writer returns -1 when it has no rate for the channel, and then the device's
            // stated rate is used.
            samplingFrequency = samplingFrequency != -1 ? samplingFrequency : channelInfo.SampleRate;
            var dataDifference = GetCircularDistance(lastDataCount, packetDataCount);
            var timeDifference = TimeSpan.FromSeconds((dataDifference / (signal.BytesPerSample * samplingFrequency)));
            if (timeDifference.TotalSeconds <= 2) // max padding
            {
                var previousSample = signal.ReadOnlineSamples(1).FirstOrDefault();
                _logger.ErrorFormat("Padding values in signal : {0}(channel {1}) with : {2} @{3:yyyy-MM-dd HH:mm:ss.fff}, lsstcount : {4}, pkgDataCount : {5}",
                                    signal.Info.Label, channelInfo.ChannelId, previousSample, signal.ActiveSession.StopTime, lastDataCount, packetDataCount);
                var valuesToWrite = Enumerable.Repeat(previousSample, (int)dataDifference / signal.BytesPerSample).ToArray();
                RecordingWriter.WriteChannelData(channelInfo.RecordingChannelID, valuesToWrite);
            }

            return timeDifference;
        }

        /// <summary>
        /// Only the last converted value of the packet is written, as Int16, at the time worked out
        /// for the packet.
        /// </summary>
        private void WriteSampleAndHoldData(LorvitorPacketChannelData pkg, LorvitorPacketChannelInfo channelInfo, DateTime timestamp)
        {
            var channelId = _sampleAndHoldChannelInfos[pkg.ChannelId].RecordingChannelID;

            Array values = pkg.ConvertData(channelInfo.DataFormat, _dataDecrypter);
            if (values.Length > 0)
            {
                RecordingWriter.WriteSampleAndHoldData(channelId, Convert.ToInt16(values.GetValue(values.Length - 1)), timestamp);
            }
        }

        /// <summary>
        /// Removes the anchor and pending time together, but only when an anchor exists, then drops
        /// the stored byte count. The channel then waits for a fresh timestamp and has its gap
        /// check skipped.
        /// </summary>
        private void ClearTimestampPoint(LorvitorPacketChannelData pkg, LorvitorPacketChannelInfo channelInfo)
        {
            if (_previousTimestamps.ContainsKey(pkg.ChannelId))
            {
                _logger.DebugFormat("Clearing timestamp point for {0}", channelInfo.Label);
                _previousTimestamps.Remove(pkg.ChannelId);
                _pendingTimestamps.Remove(pkg.ChannelId);
            }
            if (_channelDataCounts.ContainsKey(pkg.ChannelId))
            {
                _channelDataCounts.Remove(pkg.ChannelId);
            }
        }

        /// <summary>
        /// A new session is needed if the writer asks for one or if the device count restarts at
        /// zero. It is also needed when lastDataCount differs from the packet count. A zero
        /// lastDataCount (no history) against a non-zero packet count takes that path too, so the
        /// first written packet always starts a session.
        /// </summary>
        private bool NeedsNewSession(LorvitorPacketChannelInfo channelInfo, LorvitorPacketChannelData pkg, uint lastDataCount)
        {
            var recordingWriterNeedsNewSession = RecordingWriter.NeedsNewSession(channelInfo.RecordingChannelID);

            if (recordingWriterNeedsNewSession || pkg.PreviouslyReadBytes == 0)
            {
                _logger.DebugFormat("{0} needs a new session, is activsession null : {1}, package datacount : {2}", channelInfo.Label,
                    recordingWriterNeedsNewSession, pkg.PreviouslyReadBytes);
                // No active session for this channel. need to start a new one
                return true;
            }
            if (lastDataCount != pkg.PreviouslyReadBytes)
            {
                _logger.DebugFormat("{0} needs a new session, package datacount : {1}, last data count : {2}", channelInfo.Label, pkg.PreviouslyReadBytes, lastDataCount);
                // A timestamp at the device created a second session.                 
                return true;
            }

            return false;

        }

        private void CreateNewSession(LorvitorPacketChannelInfo channelInfo, LorvitorPacketChannelData pkg, DateTime startTime)
        {
            // GetTimeStamp signals "no time" with MinValue, so no session is started without a
            // real start time.
            if (startTime == DateTime.MinValue)
            {
                return;
            }

            uint lastDataCount = 0;
            if (_channelDataCounts.ContainsKey(pkg.ChannelId))
            {
                lastDataCount = _channelDataCounts[pkg.ChannelId];
            }
            _logger.DebugFormat("Creating new session for {0}, @{1:hh:mm:ss.fff}, lastDataCount : {2}, packetDataCount : {3}", channelInfo.Label, startTime, lastDataCount, pkg.PreviouslyReadBytes);
            RecordingWriter.CreateNewSession(channelInfo.RecordingChannelID, startTime, ClockCalculatorNeedsResetting);
            // Cleared after use so only the first session created after the flag is set asks the
            // writer to reset its clock calculation.
            ClockCalculatorNeedsResetting = false; // if it needed resetting we just did it by creating a new session and providing a new timestamp
        }

        // Returns DateTime.MinValue if couldn't get a hold of a timestamp
        private DateTime GetTimeStamp(LorvitorPacketChannelData pkg, LorvitorPacketChannelInfo channelInfo)
        {
            var isFirstTimeStamp = false;
            var sampleWidth = GetSampleWidth(channelInfo);

            DateTime newTimeStamp;
            // A pending time is tied to the sample just before this packet. Example: 1000 bytes
            // previously read at 2 bytes per sample puts the anchor at 998 bytes.
            if (_pendingTimestamps.TryGetValue(pkg.ChannelId, out newTimeStamp))
            {
                // We have a new timestamp for this channel
                var timestampPoint = new TimestampedPoint(pkg.PreviouslyReadBytes - sampleWidth, newTimeStamp);

                if (!_previousTimestamps.ContainsKey(pkg.ChannelId))
                {
                    // Only marks the first anchor for logging; it does not change the result.
                    isFirstTimeStamp = true;
                }

                _previousTimestamps[pkg.ChannelId] = timestampPoint;
                _pendingTimestamps.Remove(pkg.ChannelId);
            }

            TimestampedPoint timestamp;
            if (!_previousTimestamps.TryGetValue(pkg.ChannelId, out timestamp))
            {
                _logger.DebugFormat("Have no timestamp for channel {0}, discarding data", pkg.ChannelId);
                return DateTime.MinValue;
            }

            // Continuing the example, this packet gives (1000 − 998) / 2 = 1 sample, which is 0.01
            // s after the anchor at 100 Hz. A later packet at 1200 bytes gives 101 samples, or
            // 1.01 s.
            long byteDifference = pkg.PreviouslyReadBytes - timestamp.BytesBefore;
            // need to correct for sample width
            long sampleDifference = byteDifference / sampleWidth;

            double samplingFrequency = GetCorrectedSamplingRate(channelInfo);

            double timeStampAddition = (double)sampleDifference / samplingFrequency;

            if (isFirstTimeStamp)
            {
                _logger.DebugFormat("First time stamp channelId : {0}, timestampOffsetSeconds {1}", pkg.ChannelId, timeStampAddition);
            }

            return timestamp.OriginalPacketTimestamp.AddSeconds(timeStampAddition);
        }

        /// <summary>
        /// Converts the channel data type to bytes per sample. Codes 6 to 9 map to the same widths
        /// as 0 to 3, and any other code, including the BLE type, falls back to 1.
        /// </summary>
        private static int GetSampleWidth(LorvitorPacketChannelInfo channelInfo)
        {
            var sampleWidth = 1;
            switch (channelInfo.DataType)
            {
                case 0: // INT8
                    sampleWidth = 1;
                    break;
                case 1: // INT 16
                    sampleWidth = 2;
                    break;
                case 2: // INT24
                    sampleWidth = 3;
                    break;
                case 3: // INT32
                    sampleWidth = 4;
                    break;
                case 6: // INT8
                    sampleWidth = 1;
                    break;
                case 7: // INT 16
                    sampleWidth = 2;
                    break;
                case 8: // INT24
                    sampleWidth = 3;
                    break;
                case 9: // INT32
                    sampleWidth = 4;
                    break;
            }
            return sampleWidth;
        }

        /// <summary>
        /// Same fallback as AddPadding: the writer's rate wins unless it returns -1.
        /// </summary>
        private double GetCorrectedSamplingRate(LorvitorPacketChannelInfo channelInfo)
        {
            // sometimes device gets sampling rate wrong, so fix it
            var samplingFrequency = RecordingWriter.GetSamplingRate(channelInfo.RecordingChannelID);
            samplingFrequency = samplingFrequency != -1 ? samplingFrequency : channelInfo.SampleRate;
            return samplingFrequency;
        }

        private void WriteData(LorvitorPacketChannelData pkg, LorvitorPacketChannelInfo channelInfo, DateTime pcTime,
            DateTime timestamp)
        {
            // Only regular channels are written; sample-and-hold data never reaches here because
            // the caller checks isSampleAndHold.
            if (_channelInfos.ContainsKey(pkg.ChannelId))
            {
                var recordingChannelId = _channelInfos[pkg.ChannelId].RecordingChannelID;

                // dynamic lets WriteChannelData be picked by the actual element type of the
                // converted array at runtime.
                dynamic valuesToWrite = pkg.ConvertData(channelInfo.DataFormat, _dataDecrypter);
                RecordingWriter.WriteChannelData(recordingChannelId, valuesToWrite);

                int numberOfSamples = ((Array)valuesToWrite).Length;

                double samplingFrequency = GetCorrectedSamplingRate(channelInfo);

                // Time of the packet's last sample. Example: 50 samples at 100 Hz starting at T
                // gives T + 0.49 s. This time is recorded as a time point for the writer channel.
                DateTime lastSampleTimestamp = timestamp.AddSeconds((numberOfSamples - 1) / samplingFrequency);
                if (lastSampleTimestamp != DateTime.MinValue)
                {
                    if (_isOnline)
                    {
                        RecordingWriter.AddTimestamp(lastSampleTimestamp, pcTime, recordingChannelId, DeviceId);
                    }
                    else
                    {
                        RecordingWriter.AddTimestamp(lastSampleTimestamp, recordingChannelId);
                    }
                }
            }
        }

        /// <summary>
        /// The time is converted once from Unix microseconds and applied to every channel in the
        /// inclusive range. Example: ids 3 to 5 give three channels.
        /// </summary>
        private void ProcessTimestampPkg(LorvitorPacketTimestamp timestampPkg, DateTime pcTime)
        {
            // All these channels share the same timestamp
            int nChannels = timestampPkg.ChannelIdTo - timestampPkg.ChannelIdFrom + 1;
            var timeStamp = DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(timestampPkg.Time);
            for (int i = 0; i < nChannels; i++)
            {
                int pkgChannelId = i + timestampPkg.ChannelIdFrom;
                ulong latestTimeStamp;
                // Strictly older times are ignored per channel. An equal time is accepted again
                // and replaces the pending time.
                if (_latestChannelTimeStamps.TryGetValue(pkgChannelId, out latestTimeStamp) && latestTimeStamp > timestampPkg.Time)
                {
                    _logger.Info($"Ignoring timestamp {timeStamp} for channel {pkgChannelId}, received at {pcTime}. " +
                                 $"Latest processed {DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(latestTimeStamp)}. ");
                    continue;
                }
                _latestChannelTimeStamps[pkgChannelId] = timestampPkg.Time;

                // Recorded for every accepted channel type. Only regular and sample-and-hold data
                // packets later read it.
                _pendingTimestamps[pkgChannelId] = timeStamp;

                // These branches are checked in order. A serial channel with no serial subscriber
                // falls through to the BLE and irregular checks, and its buffered bytes stay in
                // place.
                if (_sspChannels.ContainsKey(pkgChannelId) && SerialDataReceived != null)
                {
                    var channelInfo = _sspChannels[pkgChannelId];
                    if (_sspChannelDataPendingTimestamp.ContainsKey(pkgChannelId))
                    {
                        // The buffer is emptied even when the time is MinValue, so those bytes are
                        // dropped rather than sent without a time.
                        if (timeStamp > DateTime.MinValue) // for legacy files
                        {
                            var result = new SerialDataArgs(channelInfo, timeStamp, DeviceClock.Now,
                                _sspChannelDataPendingTimestamp[pkgChannelId].ToArray());

                            SerialDataReceived(this, result);
                        }
                        // A new list is stored instead of clearing the old one, so the array
                        // already passed to subscribers stays separate.
                        _sspChannelDataPendingTimestamp[pkgChannelId] = new List<byte>();
                    }
                }
                else if (_bleChannelInfos.ContainsKey(pkgChannelId) && BLETimeStampReceived != null)
                {
                    var result = new BLETimeStampArgs(pkgChannelId, timeStamp);
                    BLETimeStampReceived(this, result);
                }

                else if (_irregularlySampledChannelInfos.ContainsKey(pkgChannelId) && IrregularlySampledDataReceived != null &&
                         _irregularlySampledChannelDataPendingTimestamp.ContainsKey(pkgChannelId))
                {
                    // As with serial data, packets buffered under a MinValue time are discarded by
                    // the reset below without being sent.
                    if (timeStamp > DateTime.MinValue) // for legacy files
                    {
                        var result = _irregularlySampledChannelDataPendingTimestamp.ContainsKey(pkgChannelId)
                            ? new IrregularlySampledDataArgs(pkgChannelId, timeStamp,
                                _irregularlySampledChannelDataPendingTimestamp[pkgChannelId])
                            : new IrregularlySampledDataArgs(pkgChannelId, timeStamp, new List<LorvitorPacketChannelData>());

                        IrregularlySampledDataReceived(this, result);
                    }

                    // A new list is stored rather than clearing the old one, because the old list
                    // object was handed to subscribers inside the event args.
                    _irregularlySampledChannelDataPendingTimestamp[pkgChannelId] = new List<LorvitorPacketChannelData>();
                }
            }
        }

        /// <summary>
        /// The first info packet for a channel id wins; repeats neither replace it nor raise the
        /// event again.
        /// </summary>
        private void ProcessSerialPortInfo(LorvitorPacketSerialPortInfo serialPortInfoPkg)
        {
            int channelId = (int)serialPortInfoPkg.ChannelId;
            if (!_sspChannels.ContainsKey(channelId))
            {
                _sspChannels.Add(channelId, serialPortInfoPkg);
                SerialChannelInfoReceived?.Invoke(this, new SerialChannelInfoArgs(
                    serialPortInfoPkg.ChannelId, serialPortInfoPkg.Name, serialPortInfoPkg.DeviceType));
            }
        }

        // This can be used if devices going offline for a while, so we clear timestamp data
        // to just use the device timestamp
        public void ResetTimestamps()
        {
            _logger.Debug("Clearing known timestamps");
            _pendingTimestamps.Clear();
            _previousTimestamps.Clear();
            _sspChannelDataPendingTimestamp.Clear();
            _irregularlySampledChannelDataPendingTimestamp.Clear();
        }

        // This should only be used for accounting, for a circular dataset
        // the date passed in should be the old data count, and the
        // New data count  in a circular distance from it [0, uint.Max]
        private uint GetCircularDistance(uint oldVal, uint newVal)
        {
            if (oldVal > newVal)
            {
                return newVal + (uint.MaxValue - oldVal);
            }

            return newVal - oldVal;
        }

        private void ResetDecrypter()
        {
            // Does nothing until a decrypter has been created.
            _dataDecrypter?.Reset();
        }

        private void CreateDecryptor(LorvitorPacketVendorInfo pkg)
        {
            // A missing packet or an encoding id of 0 leaves any existing decrypter in place.
            if (pkg == null || pkg.EncodingId == 0)
            {
                // Empty vendor info
                return;
            }

            // The decrypter is looked up by a fixed name together with the vendor licence id and
            // encoding id from the packet.
            _dataDecrypter = DataDecryptors.GetDecrypter("BraneRix.LorvitorT3DataDecrypter", pkg.VendorLicenceId, pkg.EncodingId);
            if (_dataDecrypter == null)
            {
                _logger.InfoFormat("Unlicensed device, vendorId :{0}", pkg.VendorLicenceId);
                // When no decrypter matches, this is logged and thrown, so the caller learns that
                // data from this device cannot be decoded.
                throw new System.ComponentModel.LicenseException(typeof(LorvitorDeviceDataManager));
            }
        }
    }
}
