/*
 * Writes an EDF header and its per-signal fields to the device, reads them all back, and decides
 * whether the device holds the same configuration. ConfigureAndValidate drives a fixed order:
 * eleven write requests, a one-second wait, and eleven read requests. It then consumes responses
 * from the packet processor's read-response queue until every field has a result or a wait times
 * out. Each response is checked for framing and device errors, then compared field by field with
 * the header given to the constructor, and the outcome sets Status to Valid or Invalid. Every send
 * blocks the caller for 50 ms, so a full run takes at least 2.1 seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using QuadeZo.ObtaVo.Models;
using QuadeZo.ObtaVo.Models.Requests;
using QuadeZo.ObtaVo.Models.Responses;

using log4net;
using QuadeZo.ObtaVo.Models.Utilities;

using Validation = Lorvitor.ComponentModel.Validation;

namespace QuadeZo.ObtaVo
{
    public class LifelinesNeuroR40ConfigManager
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LifelinesNeuroR40ConfigManager));
        private readonly Action<Byte[]> _sendToDevice;
        private readonly PacketProcessor _packetProcessor;
        private readonly EdfHeader _edfHeader;
        /// <summary>
        /// Only observed while waiting for read responses; the write and read sends do not check
        /// it.
        /// </summary>
        private readonly CancellationToken _cancelToken;
        private ConfigurationStatus _status;

        /// <summary>
        /// Channel count expected from the device; both the header check and every descriptor
        /// comparison use it.
        /// </summary>
        private int NumChannels => _edfHeader.NumChannels;

        public LifelinesNeuroR40ConfigManager(EdfHeader config, Action<Byte[]> sendToDevice, PacketProcessor packetProcessor, CancellationToken cancellationToken)
        {
            _sendToDevice = sendToDevice;
            _packetProcessor = packetProcessor;
            _edfHeader = config;
            _cancelToken = cancellationToken;
            
            // Status moves from NotStarted to Configuring during ConfigureAndValidate, then to
            // Valid or Invalid.
            Status = ConfigurationStatus.NotStarted;
        }

        public ConfigurationStatus Status
        {
            get => _status; set => _status = value;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. A failed or timed-out validation leaves
        /// Status Invalid, and calling again repeats the whole write and read cycle.
        /// </summary>
        public void ConfigureAndValidate()
        {
            Status = ConfigurationStatus.Configuring;
            Configure();
            // Gives the device time after the eleven writes before any reads are requested.
            Thread.Sleep(1000);
            // Only sends the read requests; their replies queue up in the packet processor and are
            // consumed by CheckConfigurationChecksum.
            CheckConfiguration();
            Status = CheckConfigurationChecksum() ? ConfigurationStatus.Valid : ConfigurationStatus.Invalid;
        }

        private void Configure()
        {
            // All eleven writes are built from the same header, in the same block order as the
            // read-back requests below.
            SendAndSleep(new EdfHeaderWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsLabelWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsTransducerTypeWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDimensionWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsPhyMinWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsPhyMaxWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDigMinWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDigMaxWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsPrefilterWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EdfSignalsSamplesPerSecWriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
            SendAndSleep(new EDFSignalsReserved2WriteRequest(PacketPolarityOptionEnum.PolarityPositive, _edfHeader).PacketBytes, 50);
        }

        private void CheckConfiguration()
        {
            SendAndSleep(new EdfHeaderReadRequest(PacketPolarityOptionEnum.PolarityPositive).PacketBytes, 50);
            // Each descriptor read asks for as many signals as the header declares, passed as a
            // byte.
            SendAndSleep(new EdfSignalsLabelReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsTransducerTypeReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDimensionReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsPhyMinReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsPhyMaxReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDigMinReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsDigMaxReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes,50);
            SendAndSleep(new EdfSignalsPrefilterReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsSamplesPerSecReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels).PacketBytes, 50);
            SendAndSleep(new EdfSignalsReserved2ReadRequest(PacketPolarityOptionEnum.PolarityPositive, (byte) _edfHeader.NumChannels ).PacketBytes, 50);
        }

        private bool CheckConfigurationChecksum()
        {
            var configValidation = new ConfigValidation();

            // Loops until the validation object reports every field as checked. Responses for
            // blocks not listed below are taken and ignored, and a second response for the same
            // block overwrites the earlier result.
            while (!configValidation.AllFieldsHaveBeenValidated)
            {
                // Each wait is capped at 5000 ms, so if the device sends fewer replies than
                // expected, validation fails after one 5-second gap with nothing received.
                if (_packetProcessor.ReadResponseData.TryTake(out var packet, (int)TimeSpan.FromSeconds(5).TotalMilliseconds, _cancelToken))
                {
                    switch (packet.ParamBlock)
                    {
                        case (PacketParamBlockEnum.EDF_HEADER):
                        {
                            configValidation.Header = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_LABEL):
                        {
                            configValidation.Labels = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_TRANSDUCER_TYPE):
                        {
                            configValidation.TransducerType = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIMENSION):
                        {
                            configValidation.Dimensions = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_PHYMIN):
                        {
                            configValidation.PhyMin = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_PHYMAX):
                        {
                            configValidation.PhyMax = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIGMIN):
                        {
                            configValidation.DigMin = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIGMAX):
                        {
                            configValidation.DigMax = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_PREFILTER):
                        {
                            configValidation.PreFilter = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_SAMPLES_PER_SEC):
                        {
                            configValidation.SamplesPerSec = Validate(packet);
                            break;
                        }
                        case (PacketParamBlockEnum.EDF_SIGNALS_RESERVED2):
                        {
                            configValidation.Reserved2 = Validate(packet);
                            break;
                        }
                    }
                }
                else
                {
                    Log.Debug($"Timeout waiting for read response packet.");
                    // A timeout returns false without logging field errors or resetting the packet
                    // processor.
                    return false;
                }
            }

            if (!configValidation.Valid)
            {
                Log.Debug(configValidation.Errors());
                // The packet processor is reset only after a check that completed but found
                // mismatches.
                _packetProcessor.Reset();
            }
            
            return configValidation.Valid;
        }

        private void SendAndSleep(byte[] bytes, int sleepMs)
        {
            _sendToDevice(bytes);
            Thread.Sleep(sleepMs);
        }

        /// <summary>
        /// Returns a failure for bad framing or a device error before looking at any content.
        /// Header responses are compared on channel count only, and descriptor responses are
        /// compared with the matching per-channel field of the header. Any other packet type, or a
        /// descriptor block not listed, counts as success.
        /// </summary>
        public Validation Validate(ReadResponsePacket packet)
        {
            if (!ResponseIsValid(packet))
            {
                return Validation.Failure("Invalid response returned from device");
            }

            switch (packet)
            {
                case EdfHeaderReadResponse headerResponse:
                    return Validation.Create(headerResponse.Header.NumChannels == NumChannels, $"Expected '{headerResponse.Header.NumChannels}' Channels, got '{NumChannels}'.");
                case EdfSignalsDescriptorReadResponse option:
                {
                    switch (option.ParamBlock)
                    {
                        case (PacketParamBlockEnum.EDF_SIGNALS_LABEL):
                            return Validate(option, _edfHeader.Channels.Select(c => c.Label).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_TRANSDUCER_TYPE):
                            return Validate(option, _edfHeader.Channels.Select(c => c.Transducer).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIMENSION):
                            return Validate(option, _edfHeader.Channels.Select(c => c.Dim).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_PHYMAX):
                            return Validate(option, _edfHeader.Channels.Select(c => c.PhyMax).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_PHYMIN):
                            return Validate(option, _edfHeader.Channels.Select(c => c.PhyMin).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIGMAX):
                            return Validate(option, _edfHeader.Channels.Select(c => c.DigMax).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_DIGMIN):
                            return Validate(option, _edfHeader.Channels.Select(c => c.DigMin).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_PREFILTER):
                            return Validate(option, _edfHeader.Channels.Select(c => c.Prefilter).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_SAMPLES_PER_SEC):
                            // Samples per record is numeric in the header, so it is turned into
                            // text to compare with the device's string descriptors.
                            return Validate(option, _edfHeader.Channels.Select(c => c.SamplesPerDataRecord.ToString()).ToList());
                        case (PacketParamBlockEnum.EDF_SIGNALS_RESERVED2):
                            return Validate(option, _edfHeader.Channels.Select(c => c.Reserved2).ToList());
                    }
                    break;
                }
            }
            return Validation.Success;
        }

        /// <summary>
        /// The count check runs first so that indexing Descriptors by channel stays within the
        /// device's list. The expected list must also hold at least NumChannels entries.
        /// </summary>
        private Validation Validate(EdfSignalsDescriptorReadResponse response, IReadOnlyList<string> valueToValidate)
        {
            if (!SignalsHaveCorrectNumberOfChannels(response))
            {
                return Validation.Failure("Not all signals have data descriptors.");
            }

            var labelsAreValid = true;
            var errString = new StringBuilder();
            for (var i = 0; i < NumChannels; i++)
            {
                // Both sides are trimmed and compared ignoring case under the invariant culture,
                // so a device value ' Fp1 ' matches an expected 'FP1'.
                var actualLabel = response.Data.Descriptors[i].Trim();
                var expectedLabel = valueToValidate[i].Trim();
                if (!actualLabel.Equals(expectedLabel, StringComparison.InvariantCultureIgnoreCase))
                {
                    labelsAreValid = false;
                    // Mismatches are collected rather than returned at the first one, giving one
                    // line per wrong channel in the failure message.
                    errString.AppendLine($"Channel should be '{expectedLabel}'. It is set to {actualLabel}");
                }
            }

            if (!labelsAreValid)
            {
                return Validation.Failure(errString.ToString());
            }
            return Validation.Success;
        }

        private static bool ResponseIsValid(ResponsePacket response)
        {
            // Both conditions must hold, so a packet with verified framing but any error code is
            // rejected.
            return (response.FramingVerified && response.PacketError == PacketErrorEnum.None);
        }

        private bool SignalsHaveCorrectNumberOfChannels(EdfSignalsDescriptorReadResponse response)
        {
            // The device must return exactly one descriptor per header channel, neither more nor
            // fewer.
            return response.Data.Descriptors.Count == NumChannels;
        }
    }
}
