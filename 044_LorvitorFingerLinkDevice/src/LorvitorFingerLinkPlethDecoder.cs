using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.FingerLinkDevice
{

    /// <summary>
    /// <para>A decoder for LorvitorFingerLink Plethysmogram Measurements.
    /// This decoder creates channels of the signal type <see cref="SignalTypes.Photoplethysmogram"/>.</para>
    /// </summary>
    public class LorvitorFingerLinkPlethDecoder : LorvitorFingerLinkPackageDecoder
    {

        /// <summary>
        /// Creates a new decoder.
        /// </summary>
        /// <param name="recordingWriter">The recording writer, the decoders writes to.</param>
        /// <param name="deviceTypeId">The device type ID.</param>
        /// <param name="deviceSerial">The serial number of the device, the decoder is related.</param>
        /// <param name="isOnline">Indicates, if the data if online or not.</param>
        public LorvitorFingerLinkPlethDecoder(IRecordingWriter recordingWriter, string deviceTypeId, string deviceSerial, bool isOnline) : base(recordingWriter, deviceTypeId, deviceSerial, isOnline)
        {
            // 120 samples per second at 30 samples per package gives 4 packages per second, with
            // the counter advancing 256 per package.
            SamplingRate = 120;
            SamplesPerPackage = 30;
            ExpectedCounterJump = 256;
        }

        /// <summary>
        /// Handle a package received directly from the FingerLink device.
        /// </summary>
        /// <param name="package">A finger link package. Length is checked internally.</param>
        public override void ProcessPackage(byte[] package)
        {
            var parser = new LorvitorFingerLinkPlethParser();
            // Returns the 30 six-byte segments; counter is the package counter from the first two
            // bytes.
            var pleths = parser.SplitCompressedPackage(package, out var counter);

            // ParsePleth takes the pleth value from the second half of each six-byte segment.
            var values = pleths.Select(x => parser.ParsePleth(x)).ToArray();
            // Index 3 is the pleth channel's key in the channel mapping; it must match
            // AddChannelTemplatesIfMissing and ProcessTimeStamp.
            WritePackage(3, values, counter);

            // Stored after writing, so SamplesSkipped compares against the previous package.
            LastCounter = counter;
        }

        private void WritePackage(int channelIndex, uint[] values, ushort counter)
        {
            // On a loss the current package is dropped too, and timing restarts only after the
            // next timestamp.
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

            // The pending flag opens a session on the first write after construction or Reset; the
            // session start is the timestamp derived from this package's counter.
            if (RecordingWriter.NeedsNewSession(channelId) || NewSessionPending)
            {
                RecordingWriter.CreateNewSession(channelId, timeStamp.Value, false);
                NewSessionPending = false;
            }

            RecordingWriter.WriteChannelData(channelId, values);
        }

        /// <summary>
        /// A new time stamp was received.
        /// </summary>
        /// <param name="timeStamp">The time stamp the decoder has to use for timing the samples.</param>
        public override void ProcessTimeStamp(System.DateTime timeStamp)
        {
            base.ProcessTimeStamp(timeStamp);
            // Written after the base call, which creates the channel, so the first timestamp
            // reaches the new channel.
            AddTimeStamp(3, timeStamp);
        }

        /// <summary>
        /// Add the channel templates to the database, if no channel template is found.
        /// If a channel for a specific index exists, the call will be ignored.
        /// </summary>
        protected override void AddChannelTemplatesIfMissing()
        {
            // Index 3 doubles as the guard: once the channel exists no further template is
            // written.
            if (ChannelIndexToChannelIdMapping.ContainsKey(3))
                return;

            var plethTemplate = new ChannelTemplate
            {
                DeviceID = DeviceId,
                DeviceSerial = DeviceSerial,
                Source = DeviceId + "_" + DeviceSerial,
                SamplingRate = SamplingRate,
                Format = DataFormat.UInt32,
                Label = CommonStrings.Strings.PulseWave,
                Type = SignalTypes.Photoplethysmogram,
                Scale = 1,
                Offset = 0,
                Unit = string.Empty
            };

            AddChannel(3, plethTemplate);
        }
    }
}
