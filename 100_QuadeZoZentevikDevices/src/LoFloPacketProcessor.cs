/*
 * Turns a stream of raw device bytes into typed response objects and queues them for consumers.
 * ProcessData feeds bytes one at a time into a LoFloPacketBuilder that is kept between calls, so
 * one packet can span several chunks. A command byte arriving mid-packet, or a builder timeout,
 * throws away the partial packet. Each completed builder goes through Process, which drops invalid
 * packets and builds a response object based on the command. Waveform responses go to
 * DataResponseCollection and the other recognised responses go to ResponseCollection.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using log4net;
using QuadeZo.ZentevikDevices.Models;
using QuadeZo.ZentevikDevices.Models.Responses;

namespace QuadeZo.ZentevikDevices {
    public class LoFloPacketProcessor {
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private static readonly ILog log = LogManager.GetLogger(Main.LoggerName);

        /// <summary>
        /// The packet being assembled. It is replaced when a packet completes, times out or is
        /// broken off, and when Reset is called.
        /// </summary>
        private LoFloPacketBuilder currentPacketBuilder;

        /// <summary>
        /// Consumers take waveform responses from here. It is created without a capacity, so it has
        /// no bound.
        /// </summary>
        public BlockingCollection<ILoFloWaveformResponse> DataResponseCollection { get; } =
            new BlockingCollection<ILoFloWaveformResponse>();

        public BlockingCollection<LoFloResponseBase> ResponseCollection { get; } =
            new BlockingCollection<LoFloResponseBase>();

        /// <summary>
        /// Every byte in data is added with the same timeStamp.
        /// </summary>
        public void ProcessData(byte[] data, DateTime timeStamp) {
            if (currentPacketBuilder == null || currentPacketBuilder.IsComplete || currentPacketBuilder.HasTimedOut) {
                currentPacketBuilder = new LoFloPacketBuilder();
            }

            foreach (var dataByte in data) {
                // A command byte after the builder has started begins a new packet. The partial
                // packet is dropped, and the command byte is then added to the fresh builder
                // below.
                if (currentPacketBuilder.IsInitialized && LoFloDeviceHelper.IsCommandByte(dataByte)) {
                    Reset("Breakoff by command byte");
                }

                if (currentPacketBuilder.HasTimedOut) {
                    Reset("Time out");
                }

                currentPacketBuilder.Add(dataByte, timeStamp);

                // A completed packet is dispatched at once and a new builder takes the following
                // bytes, so one chunk can yield several packets.
                if (currentPacketBuilder.IsComplete) {
                    Process(currentPacketBuilder);
                    currentPacketBuilder = new LoFloPacketBuilder();
                }
            }
        }

        /// <summary>
        /// Public so callers can drop any partly built packet. Bytes added so far are lost.
        /// </summary>
        public void Reset(string reason = null) {
            log.Info("LoFloPacketProcessor.Reset() " + (reason == null ? string.Empty : "because: " + reason));
            currentPacketBuilder = new LoFloPacketBuilder();
        }

        private void Process(LoFloPacketBuilder builder) {
            // Invalid packets are logged and dropped, and nothing is queued for them.
            if (!builder.IsValid) {
                log.Warn($"Can not process response from invalid packet: {builder}");
                return;
            }

            var packet = builder.GetPacket();

            if (packet == null) {
                log.Warn($"Not likely reached... Could not process response from {builder}");
                return;
            }

            LoFloResponseBase response = null;

            // Both waveform commands are queued directly to DataResponseCollection. Commands not
            // listed here leave response null and produce no output.
            switch (packet.Command) {
                case LoFloConstants.Command.CO2WaveformDataMode:

                    ILoFloWaveformResponse rsp = new LoFloCo2WaveformResponse(packet);
                    Process(rsp);

                    break;

                case LoFloConstants.Command.CO2O2WaveformMode:

                    ILoFloWaveformResponse rsp2 = new LoFloCo2O2WaveformResponse(packet);
                    Process(rsp2);

                    break;

                case LoFloConstants.Command.CapostatZero:
                    response = new LoFloCapnostatZeroResponse(packet);

                    break;
                case LoFloConstants.Command.SensorSettings:
                    response = new LoFloSettingResponse(packet);

                    break;
                case LoFloConstants.Command.StopContinuousMode:
                    response = new LoFloStopResponse(packet);

                    break;
                case LoFloConstants.Command.NACKError:
                    response = new LoFloNackResponse(packet);

                    break;
            }

            if (response != null) {
                Process(response);
            }
        }

        private void Process(ILoFloWaveformResponse response) {
            // A failed add is only logged, and the response is not kept anywhere else.
            if (!DataResponseCollection.TryAdd(response)) {
                log.Warn($"Could not add response to collection: {response}");
            }
        }

        private void Process(LoFloResponseBase response) {
            if (!ResponseCollection.TryAdd(response)) {
                log.Warn($"Could not add response to collection: {response}");
            }
        }
    }
}
