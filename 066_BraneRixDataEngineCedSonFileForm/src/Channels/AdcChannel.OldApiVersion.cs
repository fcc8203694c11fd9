using System;
using System.Linq;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public sealed class AdcChannel : WaveformChannel
    {
        public AdcChannel(short filehandle, int index, DateTime startTime) : base(filehandle, index, startTime)
        {
        }

        public override Constants.DataKind DataKind
        {
            get { return Constants.DataKind.Adc; }
        }

        /// <summary>
        /// Read A/D traces at a specific logical time, at the required scaling
        /// </summary>
        /// <param name="startTime">The trace start time</param>
        /// <param name="stopTime">The trace stop time</param>
        /// <returns>Returns the adc / float trace</returns>
        public override Double[] ReadSamples(DateTime startTime, DateTime stopTime)
        {
            // The requested span is clipped to the channel's own start and stop, so a request
            // outside the recording yields an empty or shorter trace.
            DateTime maxStart = Utilities.DateTimeMax(StartTime, startTime);
            DateTime minStop = Utilities.DateTimeMin(StopTime, stopTime);
            TimeSpan startOffset = maxStart - StartTime;
            TimeSpan stopOffset = minStop - StartTime;

            if (minStop < maxStart)
                return new double[0];
            // Buffer length comes from the clipped duration times the sampling rate; for example
            // 0.5 s at 1000 Hz gives 500 samples.
            int traceLength = (int)((minStop - maxStart).TotalSeconds * SamplingRate);
            // Sample indices are offsets from the channel start divided by the time base, in
            // seconds.
            int startSample = (int)(startOffset.TotalSeconds / TimeBase);
            int stopSample = (int)(stopOffset.TotalSeconds / TimeBase);


            short[] readDataSamples = new short[traceLength];
            int perror = 0;
            int actualSamples = SONApi.SONGetADCData(_fileHandle, (ushort)_channelIndex, readDataSamples, traceLength,
                                                     startSample, stopSample, ref perror, IntPtr.Zero);


            // A negative return from SONGetADCData is clamped to zero, so a failed read gives an
            // empty array rather than an exception.
            double[] tmc = new double[Math.Max(0, actualSamples)];
            double multiplier = Scale;
            double addition = Offset;


            for (int i = 0; i < tmc.Length; i++)
            {
                // 0.000152587890625 is 5/32768, mapping the signed 16-bit sample onto plus or
                // minus 5 before channel scale and offset apply.
                tmc[i] = (readDataSamples[i] * 0.000152587890625) * multiplier + addition;
            }


            return tmc;
        }
    }
}
