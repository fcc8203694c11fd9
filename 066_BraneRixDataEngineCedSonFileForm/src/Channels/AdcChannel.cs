/*
 * Reads one channel's ADC waveform samples from an open SON file for a given wall-clock range. The
 * constructor only passes the file handle, channel index and recording start time to
 * WaveformChannel, and ReadSamples later uses the handle and index in the library call.
 */
using System;

using Lorvitor.ComponentModel;
using BraneRix.DataEngine.CedSonFileFormat;
using BraneRix.DataEngine.CedSonFileFormat.SONLibrary;


namespace BraneRix.DataEngine.CedSonFileFormat.Channels
{
    public sealed class AdcChannel : WaveformChannel
    {
        #region Constructors

        public AdcChannel(short fileHandle, int index, DateTime startTime)
            : base(fileHandle, index, startTime)
        {
        }

        #endregion


        #region Channel Implementation

        public override Constants.DataKind DataKind {
            get { return Constants.DataKind.Adc; }
        }

        #endregion


        #region Waveform Channel Implementation

        /// <summary>
        /// Both times are measured from the recording StartTime and divided by TimeBase (seconds
        /// per clock tick), then truncated to whole ticks; e.g. with TimeBase 0.001, 2 s and 3 s
        /// give 2000 and 3000.
        /// </summary>
        public override double[] ReadSamples(DateTime startTime, DateTime stopTime)
        {
            int fromTime = (int)(((double)(startTime.Ticks - this.StartTime.Ticks) / (double)TimeSpan.TicksPerSecond) / this.TimeBase);
            int toTime = (int)(((double)(stopTime.Ticks - this.StartTime.Ticks) / (double)TimeSpan.TicksPerSecond) / this.TimeBase);

            // The buffer holds one float per tick of the range, so stopTime must not precede
            // startTime or the length is negative and the allocation throws.
            float[] data = new float[toTime - fromTime];
            int firstDataTime = 0;
            // The returned count limits the result to the slots the library filled.
            int result = SONApi.SONGetADCData(this._fileHandle, (ushort)this._channelIndex, data, data.Length, fromTime, toTime, ref firstDataTime, IntPtr.Zero);
            // A zero or negative result yields an empty array rather than an exception.
            int count = result > 0 ? Math.Min(result, data.Length) : 0;

            double[] samples = new double[count];
            for (int i = 0; i < count; i++) {
                samples[i] = data[i];
            }
            return samples;
        }

        #endregion


    }
}
