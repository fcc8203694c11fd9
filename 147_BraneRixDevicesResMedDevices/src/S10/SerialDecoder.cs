/*
 * Turns raw S10 serial bytes into recording channels, events and a settings marker. ProcessPackage
 * runs the bytes through SerialParser, which queues Packets that GetPackets then drains.
 * WritePackets sends PMD packets to the fast flow, leak and mask pressure channels. It sends
 * command responses either to ResmedS1Settings or to sample-and-hold breath channels, and apnea
 * packets become markers. The fast and basic breath channels are registered during construction,
 * while set, autoset and auto pressure channels are added on the first value the current operating
 * mode allows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ResMedDevices.S10
{
    public class SerialDecoder : IQuadeZoerialDeviceDecoder
	{

        private static readonly ILog _logger = LogManager.GetLogger(typeof(SerialDecoder));
        private readonly SerialParser _parser;
        private readonly BlockingCollection<Packet> _parserOutput;
        private readonly string _serial;
        private readonly IRecordingWriter _writer;
        private readonly ResmedS1Settings _settings;
        private RecordingTemplate _recordingTemplate;
        private bool _infoWritten;
        /// <summary>
        /// Maps each label to the writer channel ID for the per-sample PMD signals.
        /// </summary>
        private readonly Dictionary<string, int> _fastSignals = new Dictionary<string, int>();
        /// <summary>
        /// Maps each label to the channel ID for sample-and-hold signals, including the channels
        /// added later by mode.
        /// </summary>
        private readonly Dictionary<string, int> _breathSignals = new Dictionary<string, int>();
        /// <summary>
        /// Holds the previous package's timestamp, which is used to start a new fast session after
        /// a gap.
        /// </summary>
        private DateTime _lastFastTimestamp = DateTime.MinValue;

        public SerialDecoder(string serial, IRecordingWriter writer)
        {
            _settings = new ResmedS1Settings();
			_parserOutput = new BlockingCollection<Packet>();
            _parser = new SerialParser(_parserOutput);
            _serial = serial;
            _writer = writer;
            Initialize();
        }

        /// <summary>
        /// Maps the autoset labels to signal types for use by WriteAutoSetValue.
        /// </summary>
        private readonly Dictionary<string, SignalType> _signalLabelsToSignalTypes = new Dictionary<string, SignalType>
        {
	        {"MaxPressure", SignalTypes.FG_MaxPressure},
	        {"MinPressure", SignalTypes.FG_MinPressure},
        }; 

        public string DeviceID => "TelmeTec.ResMedS10";
        public string Name => "ResMed S10 serial decoder";

        public void Initialize()
        {
            _recordingTemplate = ResMedUtilities.GetRecordingTemplate(DeviceID, _serial);
            // Each First call throws if the template lacks that signal type, so construction fails
            // for such a template.
            TestAndAddFastSignal("Flow", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_PatientFlow)));
			TestAndAddFastSignal("Leak", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_FilteredLeak)));
			TestAndAddFastSignal("MaskPressure", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_MaskPressure)));

			TestAndAddBreathSignal("MinuteVentilation", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_MinuteVentilation)));
			TestAndAddBreathSignal("TidalVolume", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_TidalVolume)));
			TestAndAddBreathSignal("RespiratoryRate", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_RespiratoryRate)));
		}

		public void ProcessPackage(int packageID, byte[] data, DateTime timestamp)
        {
            // Apnea markers are written after the other data and are stamped with the package
            // timestamp.
            var packets = GetPackets(packageID, data);
            if (packets.Count > 0)
            {
                WritePackets(packets, timestamp);
				packets.OfType<ApneaPacket>().ToList().ForEach(a => WriteApnea(a, timestamp));
            }
        }

        private void TestAndAddFastSignal(string id, ChannelTemplate channelTemplate)
        {
            if (_fastSignals.ContainsKey(id) || channelTemplate == null)
            {
                return;
            }

            var channelId = _writer.WriteChannelInfo(channelTemplate, true);
            _fastSignals.Add(id, channelId);
        }

		private void TestAndAddBreathSignal(string id, ChannelTemplate channelTemplate)
		{
			if (_breathSignals.ContainsKey(id))
			{
				return;
			}
			// Breath channels use sample-and-hold with a 20 s new-session interval and a 1 s
			// append interval.
			var sampleAndHoldInfo = new SampleAndHoldInfo
			{
				NewSessionInterval = TimeSpan.FromSeconds(20),
				NewSessionAppendInterval = TimeSpan.FromSeconds(1)
			};
			var channelId = _writer.WriteChannelInfo(channelTemplate, true, sampleAndHoldInfo);
			_breathSignals.Add(id, channelId);
		}

		private DateTime GetActualTimestamp(DateTime timestamp, int numberOfPackets)
		{
			// Estimates when the first fast sample was taken by stepping back one sample period
			// per value from the package timestamp. It uses the flow channel's sampling rate from
			// the writer when that rate is positive, and 25 Hz otherwise. For example, 50 values
			// at 25 Hz put the start 2 s before the timestamp.
			var fastSamplingRate = 25.0;
			if (_fastSignals.ContainsKey("Flow"))
			{
				var channelId = _fastSignals["Flow"];
				var flowSamplingRate = _writer.GetSamplingRate(channelId);
				if (flowSamplingRate > 0)
				{
					fastSamplingRate = flowSamplingRate;
				}
			}

            return timestamp.AddSeconds(-(1.0 / fastSamplingRate * numberOfPackets));
		}
        
        private List<Packet> GetPackets(int packageID, byte[] data)
        {
            _parser.Parse(data, 0, data.Length, packageID);

            var packets = new List<Packet>();
            while (_parserOutput.Count > 0)
            {
	            if (_parserOutput.TryTake(out var packet))
	            {
		            packets.Add(packet);
	            }
            }

            return packets;

        }

        private void WritePackets(List<Packet> packets, DateTime timestamp)
        {

            // The cast requires every packet with the PMD subdescriptor to be a PmdPacket. Leak
            // values come only from packets that report a leak, so the leak array can be shorter
            // than the flow array.
            var pmdPackets = packets.Where(packet => packet.subDescriptor == Packet.ResmedS10Subdescriptor.PMD).
                                     Cast<PmdPacket>().ToList();
            var flowValues = pmdPackets.Select(packet => packet.flow).ToArray();
            var leakValues = pmdPackets.Where(packet => packet.hasLeak()).Select(packet => packet.leak).ToArray();
            var maskPressuureValues = pmdPackets.Select(packet => packet.maskPressure).ToArray();


            var actualTimestamp = GetActualTimestamp(timestamp, flowValues.Length);
            if (actualTimestamp <= timestamp)
            {
                // A new fast session starts on the first package, or when the estimated start is
                // more than 5 s after the previous package's timestamp. For example, a previous
                // timestamp of 12:00:00 and a new start of 12:00:07 opens a new session.
                var newSession = (_lastFastTimestamp == DateTime.MinValue) || (actualTimestamp - _lastFastTimestamp).TotalSeconds > 5;

                
                packets.OfType<CommandResponsePacket>().ToList().ForEach(cmdResp =>
                {
                    // Settings identifiers are stored and skip breath processing. Every other
                    // response, including unknown identifiers, goes to ProcessBreathData.
                    if (ResmedS1Settings.SettingsCommands.ContainsKey(cmdResp.identifier))
                    {
                        _settings.SetParameter(cmdResp.identifier, cmdResp.value);
                        return;
                    }

                    ProcessBreathData(cmdResp, actualTimestamp);
                });

               

                // The settings marker is written once when all settings have arrived, and again
                // whenever a setting changes after that.
                if ((_settings.Initialized && !_infoWritten) || _settings.ValueUpdated)
                {
                    WriteDeviceInfo(actualTimestamp);
                    _infoWritten = true;

                    _settings.ValueUpdated = false;
                }


                WriteFastValue("Flow", flowValues, actualTimestamp, newSession, timestamp);
				WriteFastValue("Leak", leakValues, actualTimestamp, newSession, timestamp);
				WriteFastValue("MaskPressure", maskPressuureValues, actualTimestamp, newSession, timestamp);
            }

            // Updated for every package, so the next gap is measured from this package.
            _lastFastTimestamp = timestamp;
        }
        

        private void ProcessBreathData(CommandResponsePacket cmdResp, DateTime timeStamp)
        {
            // Response values are hex text. For example, #MVT "50" is 80 and is written as 10.0
            // after dividing by 8, and #TID "1F4" is 500 and is written as 10.0 after dividing by
            // 50. Convert.ToInt32 throws on text that is not hex, and nothing here catches it.
            // Identifiers not listed below are parsed and then ignored.
            var value = System.Convert.ToInt32(cmdResp.value, 16);

	        switch (cmdResp.identifier)
	        {
                case "#MVT": WriteBreathValue("MinuteVentilation", value / 8.0, timeStamp);
			        break;
		        case "#RRR": WriteBreathValue("RespiratoryRate", value / 5.0, timeStamp);
			        break;
		        case "#TID": WriteBreathValue("TidalVolume", value / 50.0, timeStamp);
			        break;
                case "#IPC": WriteSetPressure(value, timeStamp);
			        break;
		        case "#MPA": WriteAutoSetValue("MaxPressure", value, timeStamp);
			        break;
		        case "#MPI": WriteAutoSetValue("MinPressure", value, timeStamp);
			        break;
		        case "#ATP": WriteAutoPressureValue(value, timeStamp);
			        break;
	        }
        }

		private void WriteSetPressure(double value, DateTime timeStamp)
        {
            // Set pressure is recorded only in CPAP mode. The channel is created on the first such
            // value, and values are divided by 50, so 500 becomes 10.0.
            if (_settings.IsCPAPTherapy())
            {
                if (!_breathSignals.ContainsKey("SetPressure"))
                {
                    TestAndAddBreathSignal("SetPressure", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_SetPressure)));
                }

                WriteBreathValue("SetPressure", value / 50.0, timeStamp);
            }
        }

        private void WriteAutoSetValue(string label, double value, DateTime timeStamp)
        {
            // Max and min pressure are recorded only in AUTOSET and HER_AUTO modes, and the label
            // selects the signal type from _signalLabelsToSignalTypes.
            if (_settings.IsAutoSetTherapy())
            {
                if (!_breathSignals.ContainsKey(label))
                {
                    _signalLabelsToSignalTypes.TryGetValue(label, out var signalType);
                    TestAndAddBreathSignal(label, _recordingTemplate.Channels.First(a => a.Type.Equals(signalType)));
                }

                WriteBreathValue(label, value / 50.0, timeStamp);
            }
        }

        private void WriteAutoPressureValue(double value, DateTime timeStamp)
        {
            // Recorded for any mode in the auto pressure list, which is wider than the autoset
            // list.
            if (_settings.IsAutoPressure())
            {
                if (!_breathSignals.ContainsKey("AutoPressure"))
                {
                    TestAndAddBreathSignal("AutoPressure", _recordingTemplate.Channels.First(a => a.Type.Equals(SignalTypes.FG_AutoPressure)));
                }
                WriteBreathValue("AutoPressure", value / 50.0, timeStamp);
            }
        }

        private void WriteApnea(ApneaPacket apneaPacket, DateTime timeStamp)
        {
            // The apnea spans Duration seconds ending at the package timestamp.
            var marker = new Marker(new Period(timeStamp.AddSeconds(-apneaPacket.Duration), timeStamp), apneaPacket.MarkerType, SignalTypes.FG_PatientFlow);
            _writer.WriteEvent(marker);
        }

        private void WriteFastValue(string channelName, double[] values, DateTime startTime, bool newSession, DateTime endTime)
        {
            // Empty arrays are skipped, so no session is opened for them, and unregistered channel
            // names are skipped as well.
            if (values.Length == 0)
            {
                return;
            }
            if (_fastSignals.ContainsKey(channelName))
            {
                var channelId = _fastSignals[channelName];

                // A session starts at the estimated first-sample time when this package opened a
                // new session or when the writer asks for one.
                if (newSession || _writer.NeedsNewSession(channelId))
                {
                    _writer.CreateNewSession(channelId, startTime, false);
                    _logger.DebugFormat("Creating session for fast values @ {0:yyyy-MM-dd HH:mm:ss.fff}", startTime);
                }
                _writer.WriteChannelData(channelId, values);

                // No time set in the resmed output and thus no sampling rate so explicitly write the timestamp of the last sample received.
                _writer.AddTimestamp(endTime, channelId);
            }
        }

		private void WriteBreathValue(string label, double value, DateTime timeStamp)
		{
			// Values whose label has no registered channel are dropped.
			if (_breathSignals.ContainsKey(label))
			{
                var channelId = _breathSignals[label];
                if (_writer.NeedsNewSession(channelId))
				{
					_logger.DebugFormat("Creating new session for {0}, at {1} ", channelId, timeStamp);
					_writer.CreateNewSession(channelId, timeStamp);
                }

				_writer.WriteSampleAndHoldData(channelId, value, timeStamp);
			}
		}

        private void WriteDeviceInfo(DateTime timeStamp)
        {
            // The marker covers one second from the estimated start time and carries one property
            // per stored setting, named by its SettingsCommands label. WritePackets stores only
            // identifiers that are keys there, so each lookup finds a label.
            var infoMarker = new Marker(new Period(timeStamp, timeStamp.AddSeconds(1)), FullTypes.Device.Settings,
                SignalTypes.FG_PatientFlow);
            foreach (var parameter in _settings.Parameters)
            {
                infoMarker.Properties.Add(ResmedS1Settings.SettingsCommands[parameter.Key], parameter.Value);
            }

            _writer.WriteEvent(infoMarker);
        }

        public void Connected()
        {
        }

        public void Disconnected()
        {
        }

        public List<int> GetChannelIds()
        {
            // Breath IDs come first, then fast IDs. Mode-dependent channels are included only
            // after they have been created.
            var channelIds = new List<int>();
            channelIds.AddRange(_breathSignals.Values);
            channelIds.AddRange(_fastSignals.Values);
            return channelIds;
        }
    }
}
