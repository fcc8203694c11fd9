using System;
using System.Diagnostics.CodeAnalysis;
using log4net;
using Lorvitor.ComponentModel;
using QuadeZo.ZentevikDevices.Models.Responses;

namespace QuadeZo.ZentevikDevices {
    /// <summary>
    /// Writes CO2 waveform samples and end-tidal CO2 values into two recording channels, one value
    /// per waveform packet.
    /// </summary>
    public class LoFloSignalProcessor {
        private readonly IRecordingWriter recordingWriter;
        private readonly int co2ChannelIndex;
        private readonly int etCo2ChannelIndex;
        private readonly double[] valuesToSave = new double[1];

        private int? currentSync;

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static readonly ILog log = LogManager.GetLogger(Main.LoggerName);

        public LoFloSignalProcessor(IRecordingWriter recordingWriter) {
            this.recordingWriter = recordingWriter;
            // Both channels are registered once here; the indexes stay fixed for the life of the
            // processor.
            co2ChannelIndex = this.recordingWriter.WriteChannelInfo(LoFloConstants.Co2ChannelTemplate, true);
            etCo2ChannelIndex = this.recordingWriter.WriteChannelInfo(LoFloConstants.EtCo2ChannelTemplate, true);
        }

        public void Process(ILoFloWaveformResponse response) {
            // Only CO2-only waveform responses are recorded; CO2/O2 responses are ignored here.
            if (!(response is LoFloCo2WaveformResponse r)) {
                return;
            }

            // An index of -1 from WriteChannelInfo skips the CO2 channel, and the sync counter is
            // then not tracked.
            if (co2ChannelIndex != -1) {
                // Short-circuit: when the writer already wants a new session, the sync check is
                // skipped and currentSync is not updated for this packet.
                var createNewSync = recordingWriter.NeedsNewSession(co2ChannelIndex) || !IncreaseAndCheckSync(r.Sync);
                HandleValue(co2ChannelIndex, r.Co2, createNewSync, r.TimeStamp);
            }

            if (!r.EtCo2.HasValue) {
                return;
            }
            // EtCO2 arrives sparsely, so its session breaks on a gap of more than one second
            // instead of on the sync counter.
            var createNewEtCo2Session = recordingWriter.NeedsNewSession(etCo2ChannelIndex, r.TimeStamp, tolerance: TimeSpan.FromSeconds(1));
            HandleValue(etCo2ChannelIndex, r.EtCo2.Value, createNewEtCo2Session, r.TimeStamp);
        }

        /// <summary>
        /// Opens a session when asked, then writes a single value and its timestamp to the channel.
        /// </summary>
        private void HandleValue(int channelIndex, double value, bool createNewSession, DateTime timeStamp) {
            if (createNewSession) {
                recordingWriter.CreateNewSession(channelIndex, timeStamp, false);
            }

            // A one-element buffer is reused to avoid an allocation per sample.
            valuesToSave[0] = value;
            recordingWriter.WriteChannelData(channelIndex, valuesToSave);
            recordingWriter.AddTimestamp(timeStamp, channelIndex);
        }

        /// <param name="sync">This value is incremented by the device each time the device sends a waveform package.
        /// Meaning that each package of waveforms should have a new sync value. The sync value increments up to a
        /// maximum value of 127 whereupon it is reset to zero.</param>
        /// <returns>False if the returned value was not incremented on each call, true otherwise.</returns>
        private bool IncreaseAndCheckSync(int sync) {
            // The first packet is always accepted; after that the next value must be one higher,
            // with 127 wrapping to 0. For example 126, 127, 0 passes, while 5 then 7 fails.
            if (currentSync == null || (currentSync + 1 == sync || (currentSync == 127 && sync == 0))) {
                currentSync = sync;
                return true;
            }

            log.Error($"Expected new sync to bet at {currentSync}, got {sync} instead.");
            // The counter resyncs to the received value, so only the first packet after a gap
            // starts a new session.
            currentSync = sync;
            return false;
        }
    }
}
