/*
 * Turns a stream of ASCII text from a ResMed device into recording data. ProcessPackage appends
 * each chunk to a shared text buffer. ProcessIncomingData cuts the buffer into packets that start
 * with "UJ", checks each packet's CRC and sorts it by the character at index 4 into fast, breath
 * or event lists. ProcessAvailbleData then decodes those lists, writes them through the
 * IRecordingWriter and empties them. Fast packets set the time base: their count, divided by the
 * Flow channel's sampling rate, is subtracted from the arrival time, and breath and event packets
 * are placed after that start by the number of fast packets that came before them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedSerialDecoder : IQuadeZoerialDeviceDecoder
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ResMedSerialDecoder));
        private readonly string _serial;
        private readonly string _typeId;
        private readonly IRecordingWriter _recordingWriter;

        /// <summary>
        /// Snapshot of the text not yet consumed: a trailing partial packet, or bytes that have not
        /// yet been followed by a valid packet.
        /// </summary>
        public string Buffer
        {
            get { return _builder.ToString(); }
        }

        /// <summary>
        /// Maps the fast signal names used by WriteFastValue ("Flow", "Leak", "MaskPressure") to
        /// channel IDs returned by the writer; values for a name missing here are not written.
        /// </summary>
        private readonly Dictionary<string, int> _fastSignals = new Dictionary<string, int>();
        /// <summary>
        /// Maps breath signal names to sample-and-hold channel IDs; ProcessBreathValue skips any
        /// label not present.
        /// </summary>
        private readonly Dictionary<string, int> _breathSignals = new Dictionary<string, int>();
        private readonly StringBuilder _builder = new StringBuilder();
        private readonly List<string> _fastDataPackets = new List<string>();
        /// <summary>
        /// Each breath and event packet is paired with the count of fast packets that came before
        /// it in the same ProcessIncomingData call; that count is its offset, in steps of 1/25 s,
        /// from the batch start time.
        /// </summary>
        private readonly List<Tuple<int, string>> _breathDataPackets = new List<Tuple<int, string>>();
        private readonly List<Tuple<int, string>> _eventDataPackets = new List<Tuple<int, string>>();
        /// <summary>
        /// Running totals of valid 'A', 'B' and 'C' packets, in that order; this class never resets
        /// them.
        /// </summary>
        private readonly int[] _packageCounter = new[] {0, 0, 0};

        /// <summary>
        /// Without a writer, Initialize is not called here and would return early anyway, so no
        /// channels are registered and fast and breath values are not written.
        /// </summary>
        public ResMedSerialDecoder(string serial)
        {
            _serial = serial;
        }

        /// <summary>
        /// Channels are registered immediately, so the writer must accept WriteChannelInfo calls by
        /// the time the decoder is built.
        /// </summary>
        public ResMedSerialDecoder(string serial, IRecordingWriter writer, string typeId)
        {
            _serial = serial;
            _typeId = typeId;
            _recordingWriter = writer;
            Initialize();
        }

        /// <summary>
        /// Returns the live counter array, so callers see later increments.
        /// </summary>
        public int[] PackageCounts
        {
            get { return _packageCounter; }
        }

        public string DeviceID
        {
            get { return "TelmeTec.ResMedSerialAdapter"; }
        }

        public string Name
        {
            get { return "ResMed serial decoder"; }
        }

        /// <summary>
        /// Takes one channel per signal type from the template for this type ID and serial; First
        /// throws if any of the ten types is absent. A repeated call registers nothing new, because
        /// the TestAndAdd methods skip names already present.
        /// </summary>
        public void Initialize()
        {
            if (_recordingWriter == null)
                return;

            var recordingTemplate = ResMedUtilities.GetRecordingTemplate(_typeId, _serial);

            TestAndAddFastSignal("Flow", recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_PatientFlow)));
            TestAndAddFastSignal("Leak",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_FilteredLeak)));
            TestAndAddFastSignal("MaskPressure",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_MaskPressure)));

            TestAndAddBreathSignal("Snore", recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_Snore)));
            TestAndAddBreathSignal("Flattening",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_Flattening)));
            TestAndAddBreathSignal("TidalVolume",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_TidalVolume)));
            TestAndAddBreathSignal("PManual",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_PressureManual)));
            TestAndAddBreathSignal("PSnore",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_PressureSnore)));
            TestAndAddBreathSignal("PFlattening",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_PressureFlattening)));
            TestAndAddBreathSignal("SetPressure",
                recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_SetPressure)));
        }

        public void ProcessPackage(int packageID, byte[] data, DateTime timeStamp)
        {
            // A chunk stamped DateTime.MinValue is discarded before it reaches the buffer.
            if (timeStamp == DateTime.MinValue)
                return;

            string indData = Encoding.ASCII.GetString(data);
            _builder.Append(indData);

            ProcessIncomingData(timeStamp);
        }

        /// <summary>
        /// Packets can be split across chunks, so each call parses all the accumulated text and
        /// removes only the text up to the end of the last packet whose CRC matched.
        /// </summary>
        private void ProcessIncomingData(DateTime timeStamp)
        {
            // minimum length is 18 bytes
            if (_builder.Length < 18)
                return;

            string text = _builder.ToString();
            bool startsWithUj = text.StartsWith("UJ");
            // Splitting on "UJ" drops the marker. The loop below puts it back, so the CRC and the
            // field offsets see the whole packet. Text before the first marker is kept bare when
            // the buffer does not start with one.
            string[] split = text.Split(new[] {"UJ"}, StringSplitOptions.RemoveEmptyEntries);

            int sampleCounter = 0;
            int lengthToRemove = 0;
            int length = 0;
            for (int i = 0; i < split.Length; i++)
            {
                string matchText = split[i];
                if (startsWithUj || i > 0)
                {
                    // strange algorithm did not detect the prefix
                    matchText = "UJ" + split[i];
                }

                // length counts the raw text before '?' and whitespace are stripped, so it matches
                // what the packet occupied in the buffer. Example: "ab" + a valid 18-character
                // packet + "UJ12" gives length 20 after the packet, so 20 characters are removed
                // and "UJ12" waits for the next chunk.
                length += matchText.Length;

                matchText = matchText.Replace("?", "").Trim();
                if (CheckSumOk(matchText))
                {
                    // Index 4 holds the packet type: 'A' fast, 'B' breath, 'C' event. Other types
                    // are logged and still count as consumed.
                    char descriptor = matchText[4];
                    switch (descriptor)
                    {
                        case 'A':
                            _fastDataPackets.Add(matchText);
                            // sampleCounter counts only fast packets in this call; it gives the
                            // position at which later B and C packets are stamped.
                            sampleCounter++;
                            _packageCounter[0]++;
                            break;
                        case 'B':
                            _breathDataPackets.Add(Tuple.Create(sampleCounter, matchText));
                            _packageCounter[1]++;
                            break;
                        case 'C':
                            _eventDataPackets.Add(Tuple.Create(sampleCounter, matchText));
                            _packageCounter[2]++;
                            break;
                        default:
                            _logger.ErrorFormat("Unknown packet type : {0}", descriptor);
                            break;
                    }
                    // Every valid packet, even one of an unknown type, moves the cut point to its
                    // own end, taking any invalid text before it along.
                    lengthToRemove = length;
                }
            }

            if (lengthToRemove > 0)
                _builder.Remove(0, lengthToRemove);

            // If a broken packet causes there to be too many unusable bytes, clear
            // entirely to avoid the buffer from growing indefinitely
            if (_builder.Length > 1000)
            {
                _builder.Clear();
            }

            // Decoding runs after every parse that reached 18 characters; if no packet was found
            // the lists are empty and nothing is written.
            ProcessAvailbleData(timeStamp);
        }

        /// <summary>
        /// Validate checksum
        /// </summary>
        /// <param name="matchText"> packet data string</param>
        /// <returns> return true if the crc equals the calculated crc</returns>
        private bool CheckSumOk(string matchText)
        {
            // Packets shorter than 12 or longer than 247 characters fail without a CRC check. The
            // last four characters are read as a hex CRC and compared with ResMedUtilities.Crc
            // over every preceding byte, including "UJ"; if those characters are not hex, TryParse
            // leaves 0 for the comparison.
            if (matchText.Length < 12 || matchText.Length > 247)
                return false;

            var bytes = Encoding.ASCII.GetBytes(matchText);
            ushort packageCrc;
            ushort.TryParse(matchText.Substring(matchText.Length - 4), NumberStyles.HexNumber,
                CultureInfo.InvariantCulture, out packageCrc);

            ushort calculatedCrc = ResMedUtilities.Crc(bytes, 0, bytes.Length - 4);
            return packageCrc == calculatedCrc;
        }

        /// <summary>
        /// Process decoded values
        /// </summary>
        private void ProcessAvailbleData(DateTime timeStamp)
        {
            // Where to start the prosessing of the data
            var startDate = timeStamp;
            // Fast packets are decoded first because they yield the start time for the breath and
            // event packets of the same batch; with no fast packets, those packets are placed from
            // the arrival time itself.
            if (_fastDataPackets.Count > 0)
            {
                ProcessFastDataSamples(timeStamp, out startDate);
            }

            if (_breathDataPackets.Count > 0)
            {
                ProcessBreathDataSamples(startDate);
            }

            if (_eventDataPackets.Count > 0)
            {
                ProcessEventDataSamples(startDate);
            }
        }

        /// <summary>
        /// An event packet needs at least 24 characters. Its hex fields are the type as one
        /// character at 11, the duration in tenths of a second at 12–15, and two pressures at 16
        /// and 18, each in steps of 0.2.
        /// </summary>
        private void ProcessEventDataSamples(DateTime timeStamp)
        {
            foreach (Tuple<int, string> eventDataPacket in _eventDataPackets)
            {
                try
                {
                    var packet = eventDataPacket.Item2;
                    if (packet.Length < 24)
                        continue;

                    byte eventType;
                    byte.TryParse(packet.Substring(11, 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out eventType);
                    ushort length;
                    ushort.TryParse(packet.Substring(12, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out length);
                    byte pMax;
                    byte.TryParse(packet.Substring(16, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pMax);
                    byte pSet;
                    byte.TryParse(packet.Substring(18, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pSet);

                    double durationSec = length*.1;
                    double pApnea = pMax*0.2;
                    double setPressure = pSet*0.2;

                    // The event ends at its position in the batch. Example: with 50 preceding fast
                    // packets and a duration field of 0x0064 (100, so 10 s), it runs from start
                    // minus 8 s to start plus 2 s.
                    DateTime evTime = timeStamp.AddSeconds(eventDataPacket.Item1/25.0).AddSeconds(-durationSec);
                    MarkerType eventCode = GetEventType(eventType);
                    // Type codes outside 1–4 map to null and produce no marker.
                    if (eventCode != null)
                    {
                        var ev = new Marker(new Period(evTime, evTime.AddSeconds(durationSec)), eventCode, SignalTypes.FG_PatientFlow);
                        ev.Properties.Add("SetPressure", Strings.Label_Set_Pressure, setPressure.ToString());
                        ev.Properties.Add("PApnea", "P (apnea)", pApnea.ToString());

                        _recordingWriter.WriteEvent(ev);
                    }
                }
                catch (Exception e)
                {
                    // A bad packet is logged and skipped; the list is still cleared afterwards, so
                    // nothing is retried.
                    _logger.Error("Error processing event package", e);
                }
            }

            _eventDataPackets.Clear();
        }

        /// <summary>
        /// A breath packet needs at least 29 characters. Its fields are two hex characters each:
        /// flattening at 11, snore 13, tidal 15, PManual 17, PSnore 19, PFlattening 21 and set
        /// pressure 23. Each field is scaled by a fixed factor and held on its channel at start
        /// plus preceding fast packets divided by 25.
        /// </summary>
        private void ProcessBreathDataSamples(DateTime timeStamp)
        {
            foreach (var breathDataPacket in _breathDataPackets)
            {
                try
                {
                    var packet = breathDataPacket.Item2;
                    if (packet.Length < 29)
                        continue;

                    uint pressureSensors;
                    uint.TryParse(packet.Substring(5, 6), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pressureSensors);

                    byte flatting;
                    byte.TryParse(packet.Substring(11, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out flatting);

                    byte snore;
                    byte.TryParse(packet.Substring(13, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out snore);
                    byte tidal;
                    byte.TryParse(packet.Substring(15, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out tidal);
                    byte pFlatting;
                    byte.TryParse(packet.Substring(21, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pFlatting);
                    byte pSnore;
                    byte.TryParse(packet.Substring(19, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pSnore);
                    byte pManual;
                    byte.TryParse(packet.Substring(17, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out pManual);
                    byte setPressure;
                    byte.TryParse(packet.Substring(23, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out setPressure);

                    // Example: a set pressure field of 0x32 (50) becomes 10.0; all four pressure
                    // fields share the 0.2 step.
                    double flattingValue = flatting*0.002;
                    double snoreValue = snore*0.08;
                    double tidalValue = tidal*0.05;
                    double pFlattingValue = pFlatting*0.2;
                    double pSnoreValue = pSnore*0.2;
                    double pManualValue = pManual*0.2;
                    double setPressureValue = setPressure*0.2;

                    DateTime dataTimeStamp = timeStamp.AddSeconds(breathDataPacket.Item1/25.0);
                    ProcessBreathValue("Flattening", flattingValue, dataTimeStamp);
                    ProcessBreathValue("Snore", snoreValue, dataTimeStamp);
                    ProcessBreathValue("TidalVolume", tidalValue, dataTimeStamp);
                    ProcessBreathValue("PManual", pManualValue, dataTimeStamp);
                    ProcessBreathValue("PSnore", pSnoreValue, dataTimeStamp);
                    ProcessBreathValue("PFlattening", pFlattingValue, dataTimeStamp);
                    ProcessBreathValue("SetPressure", setPressureValue, dataTimeStamp);
                }
                catch (Exception e)
                {
                    _logger.Error("Error processing breath packet", e);
                }
            }
            _breathDataPackets.Clear();
        }

        /// <summary>
        /// Before the value is held, a new session starting at this sample's time is created
        /// whenever the writer reports that this channel needs one.
        /// </summary>
        private void ProcessBreathValue(string label, double value, DateTime timeStamp)
        {
            if (_breathSignals.ContainsKey(label))
            {
                var channelId = _breathSignals[label];
                if (_recordingWriter.NeedsNewSession(channelId))
                {
                    _logger.DebugFormat("Creating new session for {0}, at {1} ", channelId, timeStamp);
                    _recordingWriter.CreateNewSession(channelId, timeStamp, false);
                }
                _recordingWriter.WriteSampleAndHoldData(channelId, value, timeStamp);
            }
        }

        /// <summary>
        /// actualTimeStamp receives the time of the first fast sample. It assumes the batch ended
        /// at timeStamp, with samples spaced at the Flow channel's rate, or 25 per second if that
        /// rate is unknown or not positive. Example: 10 packets at 25 Hz start 0.4 s before
        /// timeStamp.
        /// </summary>
        private void ProcessFastDataSamples(DateTime timeStamp, out DateTime actualTimeStamp)
        {
            double resampleFs = 25.0;

            if (_fastSignals.ContainsKey("Flow"))
            {
                var fs = _recordingWriter.GetSamplingRate(_fastSignals["Flow"]);
                resampleFs = fs > 0 ? fs : 25.0;
            }

            actualTimeStamp = timeStamp.AddSeconds(-(1.0/resampleFs)*_fastDataPackets.Count);

            try
            {
                var flowValues = new List<double>(_fastDataPackets.Count);
                var leakValues = new List<double>(_fastDataPackets.Count);
                var maskPressureValues = new List<double>(_fastDataPackets.Count);

                foreach (var fastPacket in _fastDataPackets)
                {
                    // Packets shorter than 18 characters are skipped. Flow is three hex characters
                    // at 5, leak two at 8, and mask pressure two at 10, read as signed.
                    if (fastPacket.Length < 18)
                        continue;

                    short flow;
                    short.TryParse(fastPacket.Substring(5, 3), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out flow);

                    byte leak;
                    byte.TryParse(fastPacket.Substring(8, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out leak);

                    sbyte maskPressure;
                    sbyte.TryParse(fastPacket.Substring(10, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                        out maskPressure);


                    // Flow is a 12-bit two's-complement value: if bit 11 is set, the top four bits
                    // are filled so the value becomes negative. Example: "FFF" is 4095, becomes
                    // 0xFFFF, i.e. -1; "7FF" stays 2047.
                    var flowVal = (short) ((flow >> 11) == 0 ? flow : (0xF000 | flow));

                    // Net factors are 0.6 for flow, 1.2 for leak and 0.2 for mask pressure.
                    flowValues.Add(flowVal*0.01*60);
                    leakValues.Add(leak*0.02*60);
                    maskPressureValues.Add(maskPressure*0.2);
                }

                WriteFastValue("Flow", flowValues.ToArray(), actualTimeStamp, timeStamp);
                WriteFastValue("Leak", leakValues.ToArray(), actualTimeStamp, timeStamp);
                WriteFastValue("MaskPressure", maskPressureValues.ToArray(), actualTimeStamp, timeStamp);
            }
            catch (Exception e)
            {
                _logger.Error("Error processing fast values", e);
            }
            finally
            {
                // The list is cleared in finally, so a failed batch is not written again with the
                // next one.
                _fastDataPackets.Clear();
            }
        }

        /// <summary>
        /// Writes one block to a registered channel; an empty block writes nothing. A session
        /// starting at startTime is created first if the writer reports one is needed, given a 5
        /// second span. The block is then appended and tagged with endTime, the batch arrival time.
        /// </summary>
        private void WriteFastValue(string channelName, double[] values, DateTime startTime, DateTime endTime)
        {
            if (_fastSignals.ContainsKey(channelName) && values.Length > 0)
            {
                var channelID = _fastSignals[channelName];
                if (_recordingWriter.NeedsNewSession(channelID, startTime, TimeSpan.FromSeconds(5), false))
                {
                    _logger.DebugFormat("Creating new session for {0}, at {1} ", channelName, startTime);
                    _recordingWriter.CreateNewSession(channelID, startTime, false);
                }
                _recordingWriter.WriteChannelData(channelID, values);
                _recordingWriter.AddTimestamp(endTime, channelID);
            }
        }

        /// <summary>
        /// Registers a fast channel once per name, with no sample-and-hold settings; a null
        /// template or a known name changes nothing.
        /// </summary>
        private void TestAndAddFastSignal(string id, ChannelTemplate channelTemplate)
        {
            if (_fastSignals.ContainsKey(id) || (channelTemplate == null))
                return;

            int channelID = _recordingWriter.WriteChannelInfo(channelTemplate, true, null);
            _fastSignals.Add(id, channelID);
        }

        /// <summary>
        /// Registers a breath channel once per name, with NewSessionInterval set to 20 s and
        /// NewSessionAppendInterval to 1 s; unlike the fast variant, it does not check the template
        /// for null.
        /// </summary>
        private void TestAndAddBreathSignal(string id, ChannelTemplate channelTemplate)
        {
            if (_breathSignals.ContainsKey(id))
                return;

            var si = new SampleAndHoldInfo
            {
                NewSessionInterval = TimeSpan.FromSeconds(20),
                NewSessionAppendInterval = TimeSpan.FromSeconds(1)
            };
            int channelID = _recordingWriter.WriteChannelInfo(channelTemplate, true, si);
            _breathSignals.Add(id, channelID);
        }

        /// <summary>
        /// Maps the event type: 1 hypopnea, 2 open apnea, 3 closed apnea, 4 unknown apnea; any
        /// other value, including 0, returns null.
        /// </summary>
        private MarkerType GetEventType(byte uApneaType)
        {
            MarkerType evTy = null;

            switch (uApneaType)
            {
                case 1:
                    evTy = FullTypes.Flowgenerator.Hypopnea;
                    break;
                case 2:
                    evTy = FullTypes.Flowgenerator.ApneaOpen;
                    break;
                case 3:
                    evTy = FullTypes.Flowgenerator.ApneaClosed;
                    break;
                case 4:
                    evTy = FullTypes.Flowgenerator.ApneaUnknown;
                    break;
            }

            return evTy;
        }

        public void Connected()
        {
        
        }

        public void Disconnected()
        {        
        }

        /// <summary>
        /// Returns the fast channel IDs followed by the breath channel IDs.
        /// </summary>
        public List<int> GetChannelIds()
        {
            var chanIds = new List<int>();
            chanIds.AddRange(_fastSignals.Values);
            chanIds.AddRange(_breathSignals.Values);
            return chanIds;
        }
    }
}
