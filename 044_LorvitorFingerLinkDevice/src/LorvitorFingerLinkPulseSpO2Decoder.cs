using Lorvitor.ComponentModel;

namespace Lorvitor.FingerLinkDevice
{

    /// <summary>
    /// <para>A decoder for LorvitorFingerLink Pulse and Saturation Measurements.
    /// This class creates channels of the signal types <see cref="SignalTypes.Saturation"/> and <see cref="SignalTypes.Pulse"/>.</para>
    /// </summary>
    public class LorvitorFingerLinkPulseSpO2Decoder : LorvitorFingerLinkPackageDecoder
    {
        private readonly LorvitorFingerLinkArtifactTracker _ArtifactTracker;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="recordingWriter">The recording writer, the decoders writes to.</param>
        /// <param name="deviceName">The device name.</param>
        /// <param name="deviceTypeId">The device type ID.</param>
        /// <param name="deviceSerial">The serial number of the device, the decoder is related.</param>
        /// <param name="isOnline">Indicates, if the data if online or not.</param>
        public LorvitorFingerLinkPulseSpO2Decoder(IRecordingWriter recordingWriter, string deviceName, string deviceTypeId, string deviceSerial, bool isOnline) 
            : base(recordingWriter, deviceTypeId, deviceSerial, isOnline)
        {
            // One value per package, one package per second; the counter still advances 256 per
            // package.
            SamplingRate = 1;
            SamplesPerPackage = 1;
            ExpectedCounterJump = 256;
            // 256 * 1 / 1 = 256 counter units per second handed to the tracker.
            _ArtifactTracker = new LorvitorFingerLinkArtifactTracker(
                ExpectedCounterJump * SamplingRate / SamplesPerPackage,
                SignalTypes.Saturation,
                deviceName, deviceTypeId, deviceSerial);

            // Tracker markers are written as recording events through the base handler.
            _ArtifactTracker.MarkerFound += OnMarkerFound;
        }

        /// <summary>
        /// Handle a package received directly from the FingerLink device.
        /// </summary>
        /// <param name="package">A finger link package. Length is checked internally.</param>
        public override void ProcessPackage(byte[] package)
        {
            var parser = new LorvitorFingerLinkPulseSpO2Parser();
            var spo2 = parser.ParseSpO2(package);
            var pulse = parser.ParsePulseRate(package);
            var counter = parser.ParseCounter(package);

            // Both writes check the same counter. If the first detects a loss and resets,
            // LastCounter becomes null, so the second write also sees a skip and returns.
            WritePackage(0, spo2, counter);
            WritePackage(2, pulse, counter);

            var status = parser.ParseStatus(package);
            // Status is passed to the tracker even when the package was dropped as skipped.
            _ArtifactTracker.AddStatus(status, counter);

            LastCounter = counter;
        }

        private void WritePackage(int channelIndex, byte value, ushort counter)
        {
            if (SamplesSkipped(counter))
            {
                Reset();
                return;
            }

            if (!ChannelIndexToChannelIdMapping.ContainsKey(channelIndex))
                return;

            var timeStamp = GetTimeStampFromCounter(counter);
            if (!timeStamp.HasValue)
                return;

            var channelId = ChannelIndexToChannelIdMapping[channelIndex];

            if (RecordingWriter.NeedsNewSession(channelId) || NewSessionPending)
            {
                RecordingWriter.CreateNewSession(channelId, timeStamp.Value, false);
                NewSessionPending = false;
            }

            // Written as a value (the writer stores it in the channel's Float format).
            RecordingWriter.WriteChannelData(channelId, new double[] { value });
        }

        /// <summary>
        /// A new time stamp was received.
        /// </summary>
        /// <param name="timeStamp">The time stamp the decoder has to use for timing the samples.</param>
        public override void ProcessTimeStamp(System.DateTime timeStamp)
        {
            base.ProcessTimeStamp(timeStamp);
            AddTimeStamp(0, timeStamp);
            AddTimeStamp(2, timeStamp);

            // Skipped when no package preceded the timestamp, because the tracker needs a counter
            // to anchor the time.
            if (CounterAtLastTimeStamp.HasValue)
                _ArtifactTracker.AddTimeStamp(timeStamp, CounterAtLastTimeStamp.Value);
        }

        /// <summary>
        /// Reset all data related to time stamp matching to its default values.<para></para>
        /// This method should be called, when errors in the measurement are detected.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Tracker state is cleared together with timing so the two stay in step.
            _ArtifactTracker.Reset();
        }

        /// <summary>
        /// Add the channel templates to the database, if no channel template is found.
        /// If a channel for a specific index exists, the call will be ignored.
        /// </summary>
        protected override void AddChannelTemplatesIfMissing()
        {
            // Indexes 0 (SpO2) and 2 (pulse) are checked separately, so a channel missing on its
            // own is still created.
            if (!ChannelIndexToChannelIdMapping.ContainsKey(0))
            {
                var  spo2Template = new ChannelTemplate
                {
                    DeviceID = DeviceId,
                    DeviceSerial = DeviceSerial,
                    Source = DeviceId + "_" + DeviceSerial,
                    SamplingRate = SamplingRate,
                    Format = DataFormat.Float,
                    Label = CommonStrings.Strings.Label_SpO2,
                    Type = SignalTypes.Saturation,
                    Scale = 1,
                    Offset = 0,
                    Unit = "%"
                };

                AddChannel(0, spo2Template);
            }

            if (!ChannelIndexToChannelIdMapping.ContainsKey(2))
            {
                var pulseTemplate = new ChannelTemplate
                {
                    DeviceID = DeviceId,
                    DeviceSerial = DeviceSerial,
                    Source = DeviceId + "_" + DeviceSerial,
                    SamplingRate = SamplingRate,
                    Format = DataFormat.Float,
                    Label = CommonStrings.Strings.Label_Pulse,
                    Type = SignalTypes.Pulse,
                    Scale = 1,
                    Offset = 0,
                    Unit = "bpm"
                };

                AddChannel(2, pulseTemplate);
            }
        }
    }
}
