using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace Lorvitor.FingerLinkDevice
{

    /// <summary>
    /// Base class for the finger link decoders.
    /// </summary>
    public abstract class LorvitorFingerLinkPackageDecoder : ILorvitorBLEDeviceDecoder
    {
        /// <summary>
        /// The writer.
        /// </summary>
        protected readonly IRecordingWriter RecordingWriter;

        /// <summary>
        /// The device Id.
        /// </summary>
        protected readonly string DeviceId;

        /// <summary>
        /// The device serial.
        /// </summary>
        protected readonly string DeviceSerial;

        /// <summary>
        /// Indicates, if the data is online or not.
        /// </summary>
        protected readonly bool IsOnline;

        /// <summary>
        /// Gets buffered, last time stamp reported by the LORVITOR server.
        /// </summary>
        protected DateTime? LastTimeStamp;

        /// <summary>
        /// Gets buffered counter value of the last received package.
        /// </summary>
        protected ushort? LastCounter;

        /// <summary>
        /// The counter value of the last time stamp.
        /// </summary>
        protected ushort? CounterAtLastTimeStamp;

        /// <summary>
        /// Samples per second of every channel this decoder creates; set once by the derived
        /// constructor before any package arrives.
        /// </summary>
        private double _SamplingRate;

        /// <summary>
        /// Number of samples carried by one package; a divisor in ExpectedSampleDistance, so it
        /// must not be zero.
        /// </summary>
        private int _SamplesPerPackage;

        /// <summary>
        /// Counter increase between two consecutive packages; a divisor in GetTimeStampFromCounter,
        /// so it must not be zero.
        /// </summary>
        private int _ExpectedCounterJump;

        /// <summary>
        /// A mapping from channel indexes to channel IDs.
        /// </summary>
        protected readonly Dictionary<int, int> ChannelIndexToChannelIdMapping = new Dictionary<int, int>();

        /// <summary>
        /// Indicates whether a new session has to be created for the next channel data.
        /// </summary>
        protected bool NewSessionPending = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="recordingWriter">The recording writer, the decoders writes to.</param>
        /// <param name="deviceId">The device type ID.</param>
        /// <param name="deviceSerial">The serial number of the device, the decoder is related.</param>
        /// <param name="isOnline">Indicates, if the data if online or not.</param>
        protected LorvitorFingerLinkPackageDecoder(IRecordingWriter recordingWriter, string deviceId, string deviceSerial, bool isOnline)
        {
            // The writer is the only mandatory dependency; id and serial may be null and only end
            // up in channel templates.
            RecordingWriter = recordingWriter ?? throw new ArgumentNullException();
            DeviceId = deviceId;
            DeviceSerial = deviceSerial;
            IsOnline = isOnline;
            LastTimeStamp = null;
            LastCounter = null;
            CounterAtLastTimeStamp = null;
        }

        /// <summary>
        /// Gets or sets the sampling rate of all channel.
        /// </summary>
        protected double SamplingRate
        {
            get => _SamplingRate;
            set => _SamplingRate = value;
        }

        /// <summary>
        /// Gets or sets the number of samples per package.
        /// </summary>
        protected int SamplesPerPackage
        {
            get => _SamplesPerPackage;
            set => _SamplesPerPackage = value;
        }

        /// <summary>
        /// Packages per second, despite the name. Pleth: 120 / 30 = 4 packages per second;
        /// pulse/SpO2: 1 / 1 = 1.
        /// </summary>
        private double ExpectedSampleDistance => SamplingRate / SamplesPerPackage;

        /// <summary>
        /// Gets or sets the counter jump, that should be expected between two packages.
        /// </summary>
        protected int ExpectedCounterJump
        {
            get => _ExpectedCounterJump;
            set => _ExpectedCounterJump = value;
        }

        /// <summary>
        /// A package was received.
        /// </summary>
        /// <param name="package">The package, the finger link device sent.</param>
        public abstract void ProcessPackage(byte[] package);

        /// <summary>
        /// Add the channel templates to the database, if no channel template is found.
        /// </summary>
        protected abstract void AddChannelTemplatesIfMissing();

        /// <summary>
        /// A new time stamp was received.
        /// </summary>
        /// <param name="timeStamp">The time stamp the decoder has to use for timing the samples.</param>
        public virtual void ProcessTimeStamp(DateTime timeStamp)
        {
            // Channels are only created once a timestamp arrives, so packages received before the
            // first timestamp are dropped for lack of a channel id.
            AddChannelTemplatesIfMissing();
            LastTimeStamp = timeStamp;
            // Pairs the server time with the counter of the package received just before it. If no
            // package has been seen yet this stays null and samples cannot be timed until the next
            // timestamp.
            CounterAtLastTimeStamp = LastCounter;
        }

        /// <summary>
        /// <para>Reset the time stamp matching values.
        /// This should be called, when errors occurred in the
        /// measurement. E.g. if a package gets lost.</para>
        /// <para>This should not be called, when new telegram responses were missed.
        /// The decoder is able to interpolate signals.</para>
        /// </summary>
        public virtual void Reset()
        {
            // Clearing LastCounter makes the next package count as skipped, so after a reset one
            // more package is discarded before writing resumes.
            LastTimeStamp = null;
            LastCounter = null;
            CounterAtLastTimeStamp = null;
            // Forces the next written data into a new session so the gap is not bridged by
            // continuous samples.
            NewSessionPending = true;
        }

        /// <summary>
        /// Writes a time stamp for an existing channel.
        /// </summary>
        /// <param name="channelIndex">The index of the channel, for which the time stamp should be reported.</param>
        /// <param name="timeStamp">The time stamp to report.</param>
        protected void AddTimeStamp(int channelIndex, DateTime timeStamp)
        {
            // Timestamps for channels that have not been created yet are silently ignored.
            if (!ChannelIndexToChannelIdMapping.ContainsKey(channelIndex))
                return;

            var channelId = ChannelIndexToChannelIdMapping[channelIndex];
            RecordingWriter.AddTimestamp(timeStamp, channelId);
        }

        /// <summary>
        /// Adds a channel to the database.
        /// </summary>
        /// <param name="channelIndex">The index of the channel to add. The channel index is the data member index in case of a multichannel package.</param>
        /// <param name="channelTemplate">The channel to add.</param>
        protected void AddChannel(int channelIndex, ChannelTemplate channelTemplate)
        {
            if (channelTemplate is null)
                return;
            var channelId = RecordingWriter.WriteChannelInfo(channelTemplate, IsOnline, null);
            // Dictionary.Add throws on a duplicate index; callers check ContainsKey first so each
            // index maps to one channel id.
            ChannelIndexToChannelIdMapping.Add(channelIndex, channelId);
        }

        /// <summary>
        /// Indicates, if new package samples were skipped.
        /// </summary>
        /// <param name="counter">The counter of the new received package.</param>
        /// <returns>True, if new samples were skipped.</returns>
        protected bool SamplesSkipped(ushort counter)
        {
            // With no previous counter (start or after Reset) the package is treated as skipped.
            if (!LastCounter.HasValue)
                return true;

            // Circular distance over the full 16-bit range handles counter wrap-around. The 1.5
            // factor tolerates jitter: with a jump of 256 a distance above 384 counts as a loss,
            // so one missed package (512) already triggers a reset.
            return
                Utilities.GetCircularDistance(counter, LastCounter.Value, ushort.MaxValue + 1) >
                1.5 * ExpectedCounterJump;
        }

        /// <summary>
        /// Returns the time stamp that would have been expected for the given counter.
        /// </summary>
        /// <param name="counter">The counter to calculate the time stamp for.</param>
        /// <returns>The time stamp for the counter, or null, if the decoder wasn't initialized properly.</returns>
        protected DateTime? GetTimeStampFromCounter(ushort counter)
        {
            if (!LastTimeStamp.HasValue || !CounterAtLastTimeStamp.HasValue)
                return null;

            var distance = Utilities.GetCircularDistance(counter, CounterAtLastTimeStamp.Value, ushort.MaxValue + 1);
            // Example for pleth: a distance of 1024 is 4 packages, and 4 / 4 packages per second
            // gives 1 second after the last timestamp.
            var steps = distance / ExpectedCounterJump;
            // Divides by packages per second, giving the elapsed seconds.
            var timeDistance = steps / ExpectedSampleDistance;

            return LastTimeStamp.Value.AddSeconds(timeDistance);
        }

        /// <summary>
        /// Handles a marker found event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args, containing the marker.</param>
        protected void OnMarkerFound(object sender, FingerLinkMarkerFoundEventArgs e)
        {
            // A missing event argument or marker is ignored rather than written.
            if (e?.Marker is null)
                return;

            RecordingWriter.WriteEvent(e.Marker);
        }
    }
}
