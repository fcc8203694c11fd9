/*
 * Takes batches of one channel's data packets, each batch stamped with a time. It measures the
 * real sampling rate as samples over the time since the previous batch, resamples the scaled
 * samples to the nominal rate and writes them to the recording writer. The first batch only sets a
 * baseline. A byte-counter gap, a counter at zero or a writer request discards a batch and marks a
 * new session pending, which the next accepted batch opens with a back-dated start. Optional peak
 * removal splits, resamples, filters and recombines the signal.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport.Common.PeakRemoval;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DeviceSupport.Common
{
    public class SamplingRateRegulator
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(SamplingRateRegulator));
        private readonly IRecordingWriter _recordingWriter;
        private readonly Resampler _lowFrequencyResampler;
        private readonly Resampler _highFrequencyResampler;
        private readonly Lorvitor.ComponentModel.ChannelTemplate _channelInfo;
        private readonly int _recordingChannelIndex;

        private readonly EnvelopePeakRemover _peakRemover;
        private readonly bool _applyPeakRemover;
        private readonly IFilter _highFrequencyPartFilter;
        private readonly Delayer _lowFrequencyPartDelayer;

        private DateTime? _lastTimeStamp = null;
        private int _lastDataCount;
        private bool _newSessionPending;

        public SamplingRateRegulator(IRecordingWriter recordingWriter, LorvitorPacketChannelInfo channelInfo, bool applyPeakRemover)
        {
            _recordingWriter = recordingWriter;
            _channelInfo = channelInfo.ToChannelTemplate(string.Empty, string.Empty);

            // Both resamplers start at the nominal rate and are checked and updated together,
            // though the high-frequency one only receives data when peak removal is on.
            _lowFrequencyResampler = new Resampler(_channelInfo.SamplingRate);
            _highFrequencyResampler = new Resampler(_channelInfo.SamplingRate);
            _recordingChannelIndex = channelInfo.RecordingChannelID;

            _applyPeakRemover = applyPeakRemover;
            if (_applyPeakRemover)
            {
                try
                {
                    _peakRemover = new EnvelopePeakRemover();
                }
                catch (Exception e)
                {
                    _logger.Error("Error while initializing PeakRemover", e);
                    // A failed peak remover disables peak removal instead of failing the
                    // constructor, so samples go through the plain resampling path.
                    _applyPeakRemover = false;
                }
            }

            // High-passes the fast part at 5 Hz with a Hamming window. The low part is delayed by
            // this filter's Delay, so both parts line up when summed.
            _highFrequencyPartFilter = FIRWindowFilterDesigner.HighPass(channelInfo.SampleRate, 5.0d, WindowType.Hamming, 100);
            _lowFrequencyPartDelayer = new Delayer(_highFrequencyPartFilter.Delay);

            _lastDataCount = 0;
            _newSessionPending = true;
        }

        public void ProcessPackets(List<LorvitorPacketChannelData> dataPackets, DateTime timeStamp)
        {
            if (_lastTimeStamp == null)
            {
                // jump the first packet.
                DiscardPackageAndUpdateStateVariables(dataPackets, timeStamp);
                return;
            }

            if (NeedsNewSession(dataPackets))
            {
                // A batch that breaks continuity while a session is already pending is accepted
                // and opens that session. Otherwise the batch is dropped, and the next batch,
                // checked against it, opens the session.
                if (_newSessionPending)
                {
                    //already existing new session will be used.
                }
                else
                {
                    DiscardPackageAndUpdateStateVariables(dataPackets, timeStamp);
                    _newSessionPending = true;
                    return;
                }
            }

            // Rate example: two packets of 256 bytes at 2 bytes per sample, arriving 0.5 s after
            // the previous batch, give 256 / 0.5 = 512 samples per second.
            var totalSampleCount = dataPackets.Sum(dp => dp.RawData.Length / _channelInfo.BytesPerSample);
            var rate = totalSampleCount / (timeStamp - _lastTimeStamp.Value).TotalSeconds;
            // A rate the resamplers reject drops the batch and resets the filters, but it does not
            // mark a new session.
            if (!_lowFrequencyResampler.SamplingRateChangeValid((rate)) ||
                !_highFrequencyResampler.SamplingRateChangeValid(rate))
            {
                DiscardPackageAndUpdateStateVariables(dataPackets, timeStamp);
                return;
            }

            _lowFrequencyResampler.UpdateSamplingRate(rate);
            _highFrequencyResampler.UpdateSamplingRate(rate);

            for (int i = 0; i < dataPackets.Count; i++)
            {
                var dataPacket = dataPackets[i];
                var convertedData = dataPacket.ConvertData(_channelInfo.Format);
                var count = convertedData.Length;

                var processingOffset = CalculateProcessingOffset();
                if (_newSessionPending)
                {
                    // Back-dates the session start so the batch timestamp falls on its last
                    // sample. For example, packet 0 of 2 with 128 samples each at 256 Hz starts
                    // 255/256 s earlier, plus the processing offset.
                    var newTimeStamp = timeStamp.AddSeconds(
                        -((dataPackets.Count - i) * count - 1) / _lowFrequencyResampler.CurrentSamplingRate
                        - processingOffset);

                    CreateNewSession(newTimeStamp);
                    _newSessionPending = false;
                }

                var scaledData = new double[count];
                for (var j = 0; j < count; j++)
                {
                    // dynamic lets one expression scale whatever element type the conversion
                    // returns; for example, Scale 0.5, Offset 1 and raw 10 give 4.
                    scaledData[j] = _channelInfo.Scale * ((dynamic)(convertedData.GetValue(j))) - _channelInfo.Offset;
                }

                if (_applyPeakRemover)
                {
                    var filterResult = _peakRemover.Filter(scaledData);

                    var lowFrequencyPart = _lowFrequencyResampler.GetResampledSamples(filterResult.LowFrequencyCompnentArray);
                    var highFrequencyPart = _highFrequencyResampler.GetResampledSamples(filterResult.HighFrequencyComponentArray);

                    var delayedLowFrequencyPart = _lowFrequencyPartDelayer.Process(lowFrequencyPart);
                    var filteredHighFrequencyPart = _highFrequencyPartFilter.Process(highFrequencyPart);

                    var cleanData = new double[delayedLowFrequencyPart.Length];
                    for (var j = 0; j < delayedLowFrequencyPart.Length; j++)
                    {
                        cleanData[j] = delayedLowFrequencyPart[j] + filteredHighFrequencyPart[j];
                    }

                    _recordingWriter.WriteChannelData(_recordingChannelIndex, cleanData);
                }
                else
                {
                    var resampledData = _lowFrequencyResampler.GetResampledSamples(scaledData);
                    _recordingWriter.WriteChannelData(_recordingChannelIndex, resampledData);
                }

                // Stores the byte position just after this packet, which the next packet's counter
                // must equal for continuity.
                _lastDataCount = (int)dataPacket.PreviouslyReadBytes + dataPacket.RawData.Length;
            }

            _lastTimeStamp = timeStamp;
            _recordingWriter.AddTimestamp(timeStamp, _recordingChannelIndex);
        }

        private double CalculateProcessingOffset()
        {
            if (!_applyPeakRemover)
            {
                return 0.0d;
            }

            // This is the combined delay of the peak remover and the high-pass filter in seconds;
            // for example, the remover's 40 samples at 256 Hz alone add about 0.156 s.
            return (_peakRemover.Delay + _highFrequencyPartFilter.Delay) / _lowFrequencyResampler.CurrentSamplingRate;
        }

        private void DiscardPackageAndUpdateStateVariables(List<LorvitorPacketChannelData> dataPackets, DateTime timeStamp)
        {
            _lastTimeStamp = timeStamp;
            // Records the last packet's end position, so the next batch is checked for gaps
            // against this discarded one. An empty list makes Last throw.
            _lastDataCount =
                (int)dataPackets.Last().PreviouslyReadBytes + dataPackets.Last().RawData.Length;

            // Clears resampler and filter history, so samples from before the break do not blend
            // into later output.
            _lowFrequencyResampler.Reset();
            _highFrequencyResampler.Reset();
            _lowFrequencyPartDelayer.Reset();
            _highFrequencyPartFilter.Reset();
        }

        private bool NeedsNewSession(List<LorvitorPacketChannelData> dataPackets)
        {
            var recordingNeedsNewSession = _recordingWriter.NeedsNewSession(_recordingChannelIndex);
            var firstPacketSeenInCurrentSession =
                dataPackets.Any(dp => dp.PreviouslyReadBytes == 0);
            var dataGapSeen = GapInDataPackets(dataPackets);

            return recordingNeedsNewSession || firstPacketSeenInCurrentSession || dataGapSeen;
        }

        private void CreateNewSession(DateTime timeStamp)
        {
            _recordingWriter.CreateNewSession(_recordingChannelIndex, timeStamp, false);
        }

        private bool GapInDataPackets(IEnumerable<LorvitorPacketChannelData> dataPackets)
        {
            var lastCount = _lastDataCount;

            foreach (var dataPacket in dataPackets)
            {
                // For example, a last count of 512 with packets at 512 and 640 of 128 bytes each
                // shows no gap and leaves 768 expected next.
                if (lastCount != dataPacket.PreviouslyReadBytes)
                {
                    return true;
                }

                lastCount = (int)dataPacket.PreviouslyReadBytes + dataPacket.RawData.Length;
            }
            return false;
        }
    }
}
