/*
 * Serves one channel's samples as a session. The sample count comes from the channel info, and
 * reads are clamped and then delegated to the SignalReader shared by the recording.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BioPacFileFormat
{
    public class BioPacSession : Session
    {
        private readonly ChannelInfo _physiology;
        private readonly SignalReader _provider;

        internal BioPacSession(ChannelInfo physiology, SignalReader provider, DateTime startTime, double samplingRate) : base (startTime, samplingRate, false)
        {
            _physiology = physiology;
            _provider = provider;
        }

        public override DateTime StopTime
        {
            get
            {
                // Example: 5000 samples at 1000 Hz end 5 seconds after StartTime.
                return StartTime.AddSeconds(this.NumberOfSamples/this.SamplingRate);
            }
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The index is clamped to the sample count and the length to what remains, never below
            // zero. With 100 samples, index 90 and length 20 read 10 samples.
            return _provider.ReadDoubles(_physiology,
                                         Math.Min(index, NumberOfSamples),
                                         Math.Max(Math.Min(length, NumberOfSamples - index), 0));
        }

        public override long NumberOfSamples
        {
            get { return _physiology.SampleCount; }
        }
    }
}
