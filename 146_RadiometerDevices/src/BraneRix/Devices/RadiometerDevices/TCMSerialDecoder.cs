/*
 * Turns bytes from a serial TCM monitor into sample-and-hold samples on a recording writer. Bytes
 * are decoded as ISO-8859-1 with carriage returns dropped, then buffered and split at each ACK
 * character into records. A record is a semicolon-separated line: a device date/time, then "name
 * value unit" fields. Parsed records queue as packets until an offset between the device clock and
 * the PC clock is found; after that, each record of five or more fields sends and clears the
 * queue. Initialize registers the channels once, and Publish looks up their ids by field name.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BraneRix.Devices.RadiometerDevices
{
    public class TCMSerialDecoder : IQuadeZoerialDeviceDecoder
    {
        /// <summary>
        /// Each record in the stream ends with this character (0x06), and ProcessPackage splits the
        /// buffer on it.
        /// </summary>
        private const string ACK = "\u0006";
        private int _packageCounter = 0;
        private static readonly ILog _log = LogManager.GetLogger(typeof(TCMSerialDecoder));
        private readonly string _deviceID;
        private readonly string _deviceSerialNumber;
        private readonly TCM4xDeviceType _deviceType;
        private readonly IRecordingWriter _recordingWriter;
        /// <summary>
        /// Maps field names such as "TcCO2" to channel ids from WriteChannelInfo; Publish drops
        /// values whose key is missing here.
        /// </summary>
        private readonly Dictionary<string, int> _idDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Holds received text that no ACK has ended yet; it is cleared once it grows past 1000
        /// characters.
        /// </summary>
        private StringBuilder _ackBuffer = new StringBuilder();
        /// <summary>
        /// MinValue means no clock offset is known yet, and while it holds, packets queue instead
        /// of being sent.
        /// </summary>
        private TimeSpan _time_difference = TimeSpan.MinValue;
        private DateTime _last_timestamp = DateTime.MinValue;
        private DateTime _last_pc_time = DateTime.MinValue;
        private bool _dumpData;

        /// <summary>
        /// Guards Initialize so channels are registered only once per instance; Reset leaves it
        /// set.
        /// </summary>
        private volatile bool _initialized;
        private List<RadiometerPacket> _packets = new List<RadiometerPacket>();

        public TCMSerialDecoder(IRecordingWriter recordingWriter, TCM4xDeviceType deviceType, string deviceID, string deviceSerial, bool dumpData)
        {
            _deviceType = deviceType;
            _deviceID = deviceID;
            _deviceSerialNumber = deviceSerial;
            _recordingWriter = recordingWriter;
            _dumpData = dumpData;
            // Channels are registered on the writer during construction, so the writer must accept
            // WriteChannelInfo calls by then.
            Initialize();
        }

        public TimeSpan TimeDifference => _time_difference;

        public List<RadiometerPacket> Packets => _packets;

        public int BufferSize => _ackBuffer.Length;
        public string DeviceID => _deviceID;
        public string Name => nameof(TCMSerialDecoder);

        public void Initialize()
        {
            if (!_initialized)
            {
                _packageCounter = 0;
                _time_difference = TimeSpan.MinValue;
                _last_timestamp = DateTime.MinValue;

                // Keys must equal field names after FromArray strips colons, so "TcCO2:" in the
                // stream matches "TcCO2".
                Add("TcCO2", SignalTypes.TcCO2);
                Add("TcO2", SignalTypes.TcO2);
                Add("CT°", SignalTypes.CO2_Power);
                Add("Sensor", SignalTypes.CO2_Temperature);
                Add("CO2SAT", SignalTypes.Saturation_CO2);
                Add("CO2PR", SignalTypes.Pulse_CO2);

                _initialized = true;
            }
        }

        public void ProcessPackage(int packageID, byte[] data, DateTime timeStamp)
        {
            // The package ID is ignored.
            ProcessPackage(data, timeStamp);
        }

        public void ProcessPackage(byte[] data, DateTime timeStamp)
        {
            if (data == null)
            {
                return;
            }

            // Code page 28591 maps each byte to exactly one character, so the degree sign in "CT°"
            // survives decoding.
            string receivedRaw = Encoding.GetEncoding(28591).GetString(data);
            receivedRaw = receivedRaw.Replace("\r", string.Empty);
            if (_dumpData)
            {
                Dump(receivedRaw);
            }

            if (!string.IsNullOrEmpty(receivedRaw))
                _ackBuffer.Append(receivedRaw);

            int index = -1;
            do
            {
                try
                {
                    var bufferAsString = _ackBuffer.ToString();
                    index = bufferAsString.IndexOf(ACK);
                    if (index >= 0)
                    {
                        var record = bufferAsString.Substring(0, index);
                        Dump(record, timeStamp);
                        _ackBuffer.Remove(0, index + 1);
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("ProcessPackageInternal", ex);
                    // The whole buffer is dropped after an error, so the same bad record is not
                    // parsed again on every call.
                    _ackBuffer.Clear();
                }

            } while (index >= 0);

            if (_ackBuffer.Length > 1000)
            {
                _ackBuffer.Clear();
            }
        }

        /// <summary>
        /// Appends raw received text to a file under local application data when dumping is on; IO
        /// errors are logged and swallowed so decoding goes on.
        /// </summary>
        private void Dump(string receivedRaw)
        {
            try
            {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var folder_path = Path.Combine(folder, "TCM");
                if (!Directory.Exists(folder_path))
                {
                    Directory.CreateDirectory(folder_path);
                }

                using (var file = File.AppendText(Path.Combine(folder, "TCM.txt")))
                {
                    file.WriteLine(receivedRaw);
                }
            }
            catch (Exception x)
            {
                _log.Error("Dump", x);
            }
        }

        /// <summary>
        /// Parses one record; a record with fewer than five semicolon-separated fields is ignored.
        /// </summary>
        private void Dump(string data, DateTime timeStamp)
        {
            string[] s_list = data.Split(';');
            if (s_list.Length < 5)
            {
                return;
            }

            // A first field that is not a valid invariant-culture date adds no packet, but the
            // sync and send steps below still run.
            if (DateTime.TryParse(s_list[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
            {
                if (_packets.Count > 0)
                {
                    // With no offset yet and at least one second of PC time since the last queued
                    // packet, the offset is PC time of day minus device time of day, e.g. 10:00:05
                    // minus 09:59:50 gives 15 s.
                    if ((timeStamp - _packets.Last().PCTime).TotalSeconds >= 1)
                        if (_time_difference == TimeSpan.MinValue)
                        {
                            _time_difference = timeStamp.TimeOfDay - dt.TimeOfDay;
                            _last_pc_time = _packets[0].PCTime - _time_difference;
                        }
                }
                
                var dictionary = FromArray(s_list);
                var packet = new RadiometerPacket(dt, timeStamp, dictionary, _packageCounter);
                _packets.Add(packet);
            }

            if (_time_difference == TimeSpan.MinValue)
            {
                // Fallback once 30 packets have queued without an offset: sort by device time,
                // find the consecutive pair with the largest device-time gap, and derive the
                // offset from the first packet of that pair.
                if (_packets.Count == 30)
                {
                    _packets = _packets.OrderBy(p => p.TimeStamp).ToList();
                    var first_out_of_sync_packet = _packets.Zip(_packets.Skip(1), (packet1, packet2) => new { Packet1 = packet1, Difference = (packet2.TimeStamp - packet1.TimeStamp).TotalSeconds }).OrderByDescending(packetDifference => packetDifference.Difference).FirstOrDefault();
                    if (first_out_of_sync_packet != null)
                    {

                        _last_pc_time = first_out_of_sync_packet.Packet1.PCTime;
                        _time_difference = first_out_of_sync_packet.Packet1.PCTime.TimeOfDay - first_out_of_sync_packet.Packet1.TimeStamp.TimeOfDay;
                    }
                }
            }

            

            // Once an offset exists, every queued packet, including ones held back earlier, is
            // published and the queue emptied.
            if (_time_difference != TimeSpan.MinValue)
            {
                Send(_packets);
            }
        }

        /// <summary>
        /// Only fields that split into exactly three tokens are used: key with its colon removed,
        /// value, unit. "---" gives 0, and a CT° value of 1500 becomes 1.5. A key repeated within
        /// one record throws from values.Add, and ProcessPackage catches that by clearing its
        /// buffer.
        /// </summary>
        private static Dictionary<string, double> FromArray(string[] s_list)
        {
            var values = new Dictionary<string, double>();
            for (int i = 1; i < s_list.Length; i++)
            {
                var v = s_list[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length == 3)
                {
                    var key = v[0].Replace(":", string.Empty);
                    var val = 0.0;
                    try
                    {
                        if (v[1] != "---")
                        {
                            DoubleUtils.TryParseInvariant(v[1], out val);
                            if (key == "CT°")
                            {
                                val /= 1000.0;
                            }
                        }

                        if (string.Equals(v[2], "mmHg", StringComparison.OrdinalIgnoreCase))
                        {
                            // Values in mmHg are divided by 7.50061561303, so 40 becomes about
                            // 5.33.
                            val = val / 7.50061561303;
                        }
                    }
                    catch
                    {
                        val = 0;
                    }

                    values.Add(key, val);
                }
            }

            return values;
        }

        private void Send(List<RadiometerPacket> packets)
        {
            // On the first send, the date used for day rollover is taken from _last_pc_time.
            _last_timestamp = _last_timestamp == DateTime.MinValue ? _last_pc_time : _last_timestamp;
            packets.ForEach(Publish);
            // Packets go out in list order, and the list passed in is the decoder's own queue, so
            // this empties _packets.
            packets.Clear();
        }

        /// <summary>
        /// Before each write, the writer is asked whether this channel needs a new session, and if
        /// so one is started at the sample's time.
        /// </summary>
        private void Publish(string key, double value, DateTime timestamp)
        {
            if (_idDictionary.ContainsKey(key))
            {
                var id = _idDictionary[key];
                if (_recordingWriter.NeedsNewSession(id))
                {

                    _recordingWriter.CreateNewSession(id, timestamp, false);
                }

                _recordingWriter.WriteSampleAndHoldData(id, value, timestamp);
            }
        }

        private void Add(string key, SignalType signalType)
        {
            // A new template is built on each call, and the first channel of the signal type is
            // used; if the template has none or the key is already mapped, nothing is registered.
            var template = TemplateFactory.CreateTcm4xRecording(_deviceType, _deviceID, _deviceSerialNumber);
            var channel = template.Channels.FirstOrDefault(ch => ch.TypeIs(signalType));
            if (channel != null && !_idDictionary.ContainsKey(key))
            {
                // Every channel gets a 30 s new-session interval and a 5 s append interval.
                var shInfo = new SampleAndHoldInfo() { NewSessionInterval = TimeSpan.FromSeconds(30), NewSessionAppendInterval = TimeSpan.FromSeconds(5) };
                var id = _recordingWriter.WriteChannelInfo(channel, true, shInfo);
                _idDictionary.Add(key, id);
            }
        }

        public void Connected()
        {
        }

        public void Disconnected()
        {
        }

        public List<int> GetChannelIds()
        {
            // Returns a new list of the ids registered by Add.
            return _idDictionary.Values.ToList();
        }

        public void Reset()
        {
            // Clears only queued packets and buffered text; the clock offset, last timestamp and
            // channel map are kept.
            _packets = new List<RadiometerPacket>();
            _ackBuffer = new StringBuilder();
        }
        private void Publish(RadiometerPacket packet)
        {
            // Combines the last timestamp's date with the packet's device time of day and adds a
            // day when that goes backwards, e.g. last 23:59:58 and packet 00:00:02 moves to the
            // next date.
            DateTime ts = _last_timestamp.Date + packet.TimeStamp.TimeOfDay;
            if (_last_timestamp > ts)
            {
                _log.DebugFormat("Autocorrect for date {0} (difference added: {1})", ts, _time_difference);
                ts = ts.AddDays(1);
            }

            // Samples are written at the packet's PC time; ts is only carried forward in
            // _last_timestamp for the next packet.
            Publish("CO2SAT", packet.SpO2, packet.PCTime);

            Publish("TcCO2", packet.CO2, packet.PCTime);
            Publish("TcO2", packet.O2, packet.PCTime);
            Publish("CT°", packet.Power, packet.PCTime);
            Publish("CO2PR", packet.Pulse, packet.PCTime);
            Publish("Sensor", packet.Temp, packet.PCTime);

            _last_timestamp = ts;
        }
    }
}
