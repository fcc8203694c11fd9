/*
 * Represents a continuous stretch of one signal built from one or more waveform channels. It
 * starts at the first channel's start time and sampling rate, and its stop time follows the last
 * channel added. Its sample count is duration times rate. ReadSamples turns a sample range into a
 * time window and concatenates what each overlapping channel returns. Channels must be added in
 * ascending start time, as SonSignal does, because reading stops at the first channel that begins
 * after the window.
 */
using System;
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using BraneRix.DataEngine.CedSonFileFormat.Channels;


namespace BraneRix.DataEngine.CedSonFileFormat
{
    public class SonSession : Session
    {

        #region Member Variables

        private readonly List<WaveformChannel> channels = new List<WaveformChannel>();

        #endregion


        #region Constructors

        public SonSession(WaveformChannel channel)
            : base(channel.StartTime, channel.SamplingRate, false)
        {
            this.channels.Add(channel);
        }

        #endregion

        
        #region Implementation

        public override DateTime StopTime {
            get { return channels[channels.Count - 1].StopTime; }
        }

        public override long NumberOfSamples {
            // Truncated toward zero: 5 s at 10000 Hz gives 50000 samples.
            get { return (long)((this.StopTime - this.StartTime).TotalSeconds * this.SamplingRate); }
        }
        
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            //read samples
            long count = this.NumberOfSamples;
            // The index is clamped to 0..count and the end to count: with count 50000, index 49000
            // and length 2000, the window runs from 49000 to 50000.
            index = Math.Max(0, Math.Min(index, count));
            long stopIndex = Math.Min(count, index + length);

            DateTime start = IndexToDate(index);
            DateTime stop = IndexToDate(stopIndex);

            List<double> samples = new List<double>();
            foreach (WaveformChannel ch in this.channels) {
                //read if channel is within range
                if (!(stop < ch.StartTime) && !(start > ch.StopTime)) {
                    // Each channel overlapping the window, with both ends inclusive, is asked for
                    // the whole window. Results are appended in channel order, and null results
                    // are skipped.
                    double[] ds = ch.ReadSamples(start, stop);
                    if (ds != null) {
                        samples.AddRange(ds);
                    }
                }
                //stop if channel is outside range
                else if (ch.StartTime > stop) {
                    // Later channels start even later, so none of them can overlap; channels that
                    // end before the window are passed over instead.
                    break;
                }
            }

            //return
            return samples.ToArray();
        }
        
        internal void AddChannel(WaveformChannel channel)
        {
            // A channel overlapping the current span is dropped. One starting at or after StopTime
            // is appended and extends StopTime.
            if (!this.Contains(channel)) {
                this.channels.Add(channel);
            }
        }

        #endregion

        #region Helpers

        private bool Contains(WaveformChannel channel)
        {
            // Overlap test: with a session spanning 0 to 10 s, a channel from 9 s overlaps, while
            // one starting at 10 s or later does not.
            return !(channel.StartTime >= this.StopTime || channel.StopTime < this.StartTime);
        }

        #endregion
    }
}
