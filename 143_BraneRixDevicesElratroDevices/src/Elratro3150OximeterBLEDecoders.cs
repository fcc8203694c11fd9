/*
 * Turns Elratro 3150 BLE packages into recording channel data. Device code passes each package to
 * ProcessPackage, which parses the values and a counter with the BLE parsers, and then calls
 * ProcessTimeStamp when the package carries a time. The abstract base keeps the shared counter
 * state: it accepts a package only when its counter is exactly ExpectedCounterJump past the
 * previous one, and it places samples in time by counting packages since the last timestamped one.
 * Channels are registered with the writer on the first timestamp, so samples that arrive before it
 * are dropped.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ElratroDevices
{
    /// <summary>
    /// Local channel indexes, used as keys into ChannelIndexToChannelIdMapping; the writer hands
    /// back its own channel ids for them.
    /// </summary>
    internal enum ChannelId
    {
        Pleth = 3,
        Spo2 = 0,
        PulseRate = 2
    }

    /// <summary>
    /// Holds the counter checks, time estimates and writer bookkeeping shared by both BLE package
    /// types; derived classes supply the channel templates and the package parsing.
    /// </summary>
    public abstract class Elratro3150OximeterBLEDecoder : ILorvitorBLEDeviceDecoder
    {
        //These must be set in the constructor of the derived class.
        protected uint ExpectedCounterJump;
        /// <summary>
        /// Divisor applied to the package count when counter distance is turned into seconds.
        /// </summary>
        protected double PackageRate;
        protected readonly IRecordingWriter RecordingWriter;
        protected readonly string DeviceTypeId;
        protected readonly string DeviceSerial;
        protected readonly bool IsOnline;

        /// <summary>
        /// Maps a local channel index to the id returned by RecordingWriter.WriteChannelInfo. A
        /// missing key means the channel is not registered yet, and its samples are skipped.
        /// </summary>
        protected readonly Dictionary<int, int> ChannelIndexToChannelIdMapping = new Dictionary<int, int>();

        /// <summary>
        /// Counter of the last processed package. Derived ProcessPackage sets it after writing, so
        /// the validity check always compares against the previous package.
        /// </summary>
        protected uint LastDataCounter;

        /// <summary>
        /// Time and counter of the package that last got a timestamp; GuessTimeStamp measures from
        /// this pair. The time is null until the first timestamp and after Reset, and while it is
        /// null nothing is written.
        /// </summary>
        DateTime? _prevPackageTimestamp;
        uint _prevPackageDataCounter;

        protected Elratro3150OximeterBLEDecoder(IRecordingWriter recordingWriter, string deviceTypeId,
            string deviceSerial, bool isOnline)
        {
            if (recordingWriter == null)
            {
                throw new ArgumentNullException();
            }
            RecordingWriter = recordingWriter;
            DeviceTypeId = deviceTypeId;
            DeviceSerial = deviceSerial;
            IsOnline = isOnline;

            _prevPackageTimestamp = null;
            _prevPackageDataCounter = 0;
        }

        /// <summary>
        /// Runs after ProcessPackage for the same package, so LastDataCounter here is that
        /// package's counter and becomes the anchor for later time estimates.
        /// </summary>
        public virtual void ProcessTimeStamp(DateTime timeStamp)
        {
            AddChannelTemplatesIfMissing();
            _prevPackageDataCounter = LastDataCounter;
            _prevPackageTimestamp = timeStamp;
        }

        protected abstract void AddChannelTemplatesIfMissing();
        public abstract void ProcessPackage(byte[] data);
        
        /// <summary>
        /// Clears the counters and the anchor. The next ProcessPackage stores its counter as the
        /// new baseline, and nothing is written until another timestamp arrives.
        /// </summary>
        public void Reset()
        {
            LastDataCounter = 0;
            _prevPackageTimestamp = null;
            _prevPackageDataCounter = 0;
        }

        /// <summary>
        /// Channels that were never registered are skipped without error.
        /// </summary>
        protected void AddTimeStamp(int channelIndex, DateTime timeStamp)
        {
            if (!ChannelIndexToChannelIdMapping.ContainsKey(channelIndex))
            {
                return;
            }

            var dataChannelId = ChannelIndexToChannelIdMapping[channelIndex];
            RecordingWriter.AddTimestamp(timeStamp, dataChannelId);
        }

        /// <summary>
        /// Null templates are ignored. Dictionary.Add throws on a repeated index, so callers check
        /// ContainsKey first, as AddChannelTemplatesIfMissing does.
        /// </summary>
        protected void AddChannel(int channelIndex, ChannelTemplate channelTemplate)
        {
            if (channelTemplate == null)
            {
                return;
            }
            var dataChannelId = RecordingWriter.WriteChannelInfo(channelTemplate, IsOnline);
            ChannelIndexToChannelIdMapping.Add(channelIndex, dataChannelId);
        }

        protected void WriteSample(int channelIndex, uint value, uint counter)
        {
            WriteSamples(channelIndex, new[] {value}, counter);
        }

        /// <summary>
        /// The counter is checked first, so a broken sequence resets even before any timestamp
        /// exists. Values are written only when an anchor timestamp and a channel mapping exist.
        /// The estimated time only decides whether the writer opens a new session (with a 5-second
        /// allowance) before the values are appended.
        /// </summary>
        protected void WriteSamples(int channelIndex, uint[] values, uint counter)
        {
            if (!ValidCounter(counter))
            {
                Reset();
                return;
            }

            if (!_prevPackageTimestamp.HasValue || !ChannelIndexToChannelIdMapping.ContainsKey(channelIndex))
            {
                return;
            }

            var ts = GuessTimeStamp(counter);
            var dataChannelId = ChannelIndexToChannelIdMapping[channelIndex];
            if (RecordingWriter.NeedsNewSession(dataChannelId, ts, TimeSpan.FromSeconds(5.0)))
            {
                RecordingWriter.CreateNewSession(dataChannelId, ts);
            }
            RecordingWriter.WriteChannelData(dataChannelId, values);
        }

        private bool ValidCounter(uint counter)
        {
            return CalculateDataCounterDifference(counter) == ExpectedCounterJump ? true : false;
        }

        private uint CalculateDataCounterDifference(uint counter)
        {
            return CalculateDataCounterDifference(counter, LastDataCounter);
        }

        /// <summary>
        /// Wraps at 16 bits: a previous counter of 65534 and a counter of 1 give 1 + 65536 - 65534
        /// = 3, a valid pleth step.
        /// </summary>
        private static uint CalculateDataCounterDifference(uint counter, uint prevCounter)
        {
            if (prevCounter > counter)
            {
                return counter + 65536 - prevCounter; // counter cycles from 65535 to 0
            }

            return counter - prevCounter;
        }

        /// <summary>
        /// Throws when there is no anchor; WriteSamples checks HasValue before calling.
        /// </summary>
        DateTime GuessTimeStamp(uint counter)
        {
            if (!_prevPackageTimestamp.HasValue)
            {
                throw new NullReferenceException();
            }
            // The counter distance divided by the jump is unsigned integer division, so a partial
            // step is dropped. Example: pleth anchor counter 100 and counter 106 give 6 / 3 = 2
            // packages; dividing by PackageRate 1.0 places them 2 seconds after the anchor.
            var timeOffset = CalculateDataCounterDifference(counter, _prevPackageDataCounter) / ExpectedCounterJump / PackageRate;
            return _prevPackageTimestamp.Value.AddSeconds(timeOffset);
        }
    }

    public class Elratro3150OximeterBLEPlethDecoder : Elratro3150OximeterBLEDecoder
    {
        public Elratro3150OximeterBLEPlethDecoder(IRecordingWriter recordingWriter, string deviceTypeId,
            string deviceSerial, bool isOnline)
            : base(recordingWriter, deviceTypeId, deviceSerial, isOnline)
        {
            ExpectedCounterJump = 3; //This is specific to this package type.
            // Each pleth package holds 3 groups of 25 samples (75 values), and the parser's rate
            // is 75 Hz, so 75.0 / 75 gives 1.0.
            PackageRate = 75.0/Elratro3150BLEPlethParser.SamplingRate;
        }

        /// <summary>
        /// Registers the single pulse-wave channel only once, as unsigned 32-bit values at 75 Hz
        /// with scale 1.
        /// </summary>
        protected override void AddChannelTemplatesIfMissing()
        {
            if (ChannelIndexToChannelIdMapping.ContainsKey((int) ChannelId.Pleth))
            {
                return;
            }

            var channelTemplate = ElratroUtilities.CreatePulseWaveChannel(DeviceTypeId, DeviceSerial);
            channelTemplate.Format = DataFormat.UInt32;
            channelTemplate.SamplingRate = 75;
            channelTemplate.Scale = 1;
            AddChannel((int) ChannelId.Pleth, channelTemplate);
        }

        /// <summary>
        /// The parsers throw ArgumentException on a wrong length before any state changes.
        /// LastDataCounter is updated even when WriteSamples dropped the values or reset.
        /// </summary>
        public override void ProcessPackage(byte[] data)
        {
            var plethValues = Elratro3150BLEPlethParser.ParsePleth(data);
            var counter = Elratro3150BLEPlethParser.ParseCounter(data);
            WriteSamples((int) ChannelId.Pleth, plethValues, counter);
            LastDataCounter = counter;
        }

        /// <summary>
        /// The base call runs first so the channel exists before its timestamp is recorded.
        /// </summary>
        public override void ProcessTimeStamp(DateTime timeStamp)
        {
            base.ProcessTimeStamp(timeStamp);
            AddTimeStamp((int) ChannelId.Pleth, timeStamp);
        }
    }

    public class Elratro3150OximeterBLEPulseSpO2Decoder : Elratro3150OximeterBLEDecoder
    {

        public Elratro3150OximeterBLEPulseSpO2Decoder(IRecordingWriter recordingWriter, string deviceTypeId,
            string deviceSerial, bool isOnline)
            : base(recordingWriter, deviceTypeId, deviceSerial, isOnline)
        {
            ExpectedCounterJump = 1; //Increments once on new package.
            PackageRate = 1.0/Elratro3150BLEPulseSpO2Parser.SamplingRate; //package rate is 1Hz
        }

        /// <summary>
        /// Registers the SpO2 and pulse channels separately, each only once, at 1 Hz.
        /// </summary>
        protected override void AddChannelTemplatesIfMissing()
        {
            if (!ChannelIndexToChannelIdMapping.ContainsKey((int) ChannelId.Spo2))
            {
                var spo2Template = ElratroUtilities.CreateSpO2Channel(DeviceTypeId, DeviceSerial);
                spo2Template.Format = DataFormat.UInt32;
                spo2Template.SamplingRate = 1;
                spo2Template.Scale = 1;
                AddChannel((int) ChannelId.Spo2, spo2Template);
            }

            if (!ChannelIndexToChannelIdMapping.ContainsKey((int) ChannelId.PulseRate))
            {
                var pulseTemplate = ElratroUtilities.CreatePulseChannel(DeviceTypeId, DeviceSerial);
                pulseTemplate.Format = DataFormat.UInt32;
                pulseTemplate.SamplingRate = 1;
                pulseTemplate.Scale = 1;
                AddChannel((int) ChannelId.PulseRate, pulseTemplate);
            }
        }

        /// <summary>
        /// Both samples are checked against the same LastDataCounter, which is updated only after
        /// both writes. If the first write resets, the second one is compared against 0 instead.
        /// </summary>
        public override void ProcessPackage(byte[] data)
        {
            var spo2 = Elratro3150BLEPulseSpO2Parser.ParseSpO2(data);
            var pulse = Elratro3150BLEPulseSpO2Parser.ParsePulseRate(data);
            var counter = Elratro3150BLEPulseSpO2Parser.ParseCounter(data);
            WriteSample((int) ChannelId.Spo2, spo2, counter);
            WriteSample((int) ChannelId.PulseRate, pulse, counter);
            LastDataCounter = counter;
        }

        /// <summary>
        /// The base call registers the channels before their timestamps are added.
        /// </summary>
        public override void ProcessTimeStamp(DateTime timeStamp)
        {
            base.ProcessTimeStamp(timeStamp);
            AddTimeStamp((int) ChannelId.Spo2, timeStamp);
            AddTimeStamp((int) ChannelId.PulseRate, timeStamp);
        }
    }
}
