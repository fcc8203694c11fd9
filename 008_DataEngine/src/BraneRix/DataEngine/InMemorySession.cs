using System;
using System.Linq;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// A circular buffer session that only keeps a specific number of samples in memory.
    /// </summary>
    /// <remarks>
    /// The InMemory session can be used for waveforms that need only a fixed number of samples in memory.
    /// </remarks>
    public class InMemorySession : Session, Lorvitor.ComponentModel.IWritableSession 
    {
        TimeSpan _maxDuration;
        CircularBuffer<short> _buffer;
        long _numSamples;
        bool _isClosed;
        double _scale = 1;
        object _scope = new object();

        /// <summary>
        /// Contructs a new InMemorySession.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="samplingRate"></param>
        /// <param name="maxDuration"></param>
        /// <param name="scale"></param>
        public InMemorySession(DateTime startTime, double samplingRate, TimeSpan maxDuration, double scale)
            : base(startTime, samplingRate, false)
        {
            _maxDuration = maxDuration;

            // Capacity is the whole number of samples that fit in maxDuration, truncated; for
            // example 2 seconds at 250 Hz gives 500 slots.
            int numSamples = (int)(maxDuration.TotalSeconds * samplingRate);
            _buffer = new CircularBuffer<short>(numSamples);

            _scale = scale;
        }

        /// <summary>Held in memory at its nominal rate, so a time stamp needs no correction.</summary>
        public DateTime UpdateTimeStamp(DateTime timeStamp)
        {
            return timeStamp;
        }

        /// <summary>
        /// The timestamp for the end of the recording. This value is computed from the total samples written.
        /// </summary>
        public override DateTime StopTime
        {
            // Computed from every sample ever written, not from what the buffer still holds, so
            // StopTime keeps advancing after old samples are overwritten.
            get { return StartTime.AddSeconds(_numSamples/SamplingRate); }
        }

        /// <summary>
        /// Reads the requested samples from memory.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public override double[] ReadSamples(long index, long length, Lorvitor.ComponentModel.ReadOptions options)
        {
            double[] buf;

            lock (_scope)
            {
                // The range is clamped to the samples written so far, so a negative index or an
                // overlong length yields a shorter or empty array instead of an exception.
                int start = (int)Math.Max(0, Math.Min(NumberOfSamples, index));
                int count = (int)Math.Max(0, Math.Min(NumberOfSamples - start, length));
                buf = new double[count];

                // Number of leading samples already dropped from the circular buffer; with 1200
                // written and 500 held this is 700, so indexes 0 to 699 read back as zero.
                int zerosToPrepend = (int)(NumberOfSamples - _buffer.Length);

                // The index into the buffer is shifted by zerosToPrepend so that session index 700
                // maps to the oldest retained sample, buffer slot 0.
                for (int i = 0; i < count; i++)
                {
                    if (i+start < zerosToPrepend)
                        buf[i] = 0;
                    else
                        buf[i] = _buffer[i+start-zerosToPrepend] * _scale;
                }
            }

            return buf;
        }

        /// <summary>
        /// Returns the total number of samples that have been written to this session.
        /// </summary>
        public override long NumberOfSamples
        {
            get { return _numSamples; }
        }

        /// <summary>
        /// Writes the samples to end of the data available in the buffer.
        /// </summary>
        /// <param name="samples"></param>
        /// <returns></returns>
        public bool Write(byte[] samples)
        {
            return Write(samples, samples.Length);
        }

        /// <summary>
        /// Writes the samples to end of the data available in the buffer.
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public bool Write(byte[] samples, DateTime timeStamp)
        {
            return Write(samples, samples.Length);
        }

        /// <summary>
        /// Writes the number of samples to end of the data available in the buffer.
        /// 
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        /// <remarks>
        /// Note: The size parameter represents the number of bytes at which to stop writing from the byte[] samples array.
        /// </remarks>
        public bool Write(byte[] samples, int size)
        {
            return Write(samples, 0, size);
        }

        /// <summary>
        /// Writes the number of samples to end of the data available in the buffer.
        /// </summary>
        /// <param name="samples"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        /// <remarks>
        /// Note: The size parameter represents the number of bytes at which to stop writing from the byte[] samples array.
        /// </remarks>
        public bool Write(byte[] samples, int offset, int size)
        {
            // Rejects a range that runs past the array, returning false without writing anything.
            if (samples.Length < offset + size)
                return false;

            lock (_scope)
            {
                const int size_short = sizeof (short);

                // Two bytes make one sample, so an odd trailing byte is ignored; size 7 writes 3
                // samples.
                int numSamples = size/size_short;

                for (int i = 0; i < numSamples; i++)
                {
                    // Samples are decoded in the machine's byte order, and each count increment
                    // stays in the same lock as its Add so readers see both together.
                    _buffer.Add(BitConverter.ToInt16(samples, offset + i*size_short));
                    _numSamples++;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the double samples to the end of the data available in the buffer.
        /// </summary>
        /// <param name="samples"></param>
        /// <returns></returns>
        public bool Write(double[] samples)
        {
            lock (_scope)
            {

                foreach (var s in samples)
                {
                    double val = s;
                    // Stored as a raw short by dividing by the scale, which ReadSamples multiplies
                    // back; the cast truncates toward zero, so values lose their fraction.
                    _buffer.Add((short) (val/_scale));
                    _numSamples++;
                }
            }

            return true;

        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Close()
        {
            // Only the IsOnline flag changes; writes are still accepted after Close.
            _isClosed = true;
        }

        /// <summary>
        /// Returns true if the session is still active, and false if the session has been closed.
        /// </summary>
        public override bool IsOnline
        {
            get { return !_isClosed; }
        }

        /// <summary>
        /// Always returns true; the session accepts writes.
        /// </summary>
        public bool CanWrite
        {
            get { return true; }
        }

        /// <summary>
        /// No-op
        /// </summary>
        public void UpdateSessionHeader()
        {
        }
    }
}
