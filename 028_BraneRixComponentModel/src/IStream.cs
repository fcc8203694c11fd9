using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A forward reader over a signal, positioned in samples. Read() returns the samples recorded
    /// in the session header, and StartSession and EndSession mark gaps in the data.
    /// </summary>
    public interface IStream
    {
        /// <summary>
        /// Gets whether a stream supports reading.  
        /// </summary>
        bool CanRead { get; }

        /// <summary>
        /// Gets whether a stream supports seeking.
        /// </summary>
        bool CanSeek { get; }

        /// <summary>
        /// Gets the sampling rate for this stream.
        /// </summary>
        double SamplingRate { get; }

        /// <summary>
        /// Gets the current position within a stream.
        /// </summary>
        long Position { get; }

        /// <summary>
        /// Gets the length of the stream.
        /// </summary>
        long Length { get; }

        /// <summary>
        /// Gets the type of signal for this stream.
        /// </summary>
        SignalType Type { get; }

        /// <summary>
        /// Converts stream position to time.
        /// </summary>
        /// <param name="position"></param>
        DateTime PositionToTime(long position);

        /// <summary>
        /// Converts stream time to position.
        /// </summary>
        /// <param name="time"></param>
        long TimeToPosition(DateTime time);

        /// <summary>
        /// Reads from the stream. The amount of data is as recorded in the session header and will normally
        /// be the duration of the time between RecordingSession.StartTime and RecordingSession.StopTime.
        /// </summary>
        double[] Read();


        /// <summary>
        /// Read a subsection of samples from the signal
        /// </summary>
        /// <param name="size">Number of samples to read</param>
        /// <returns>Array of data containing those samples that could be read.</returns>
        double[] Read(int size);

        /// <summary>
        /// Seeks to the specified time. If the time is not found the signal is read at the close position before time.
        /// </summary>
        /// <param name="time">Time to seek. This is current time traveller, A.K.A. the hour glass.</param>
        void Seek(DateTime time);

        /// <summary>
        /// Seeks to the specified position.
        /// <para>If UsePtt is true; this function skips forwards or backwards in the signal stream corresponding to ticks signal.</para>
        /// <para>If UsePtt is false the position is set to the closest element (after position). </para>
        /// </summary>
        /// <param name="index"></param>
        void Seek(long index);


        /// <summary>
        /// Get whether the current read position is pointing to the end of the signal or not. 
        /// </summary>
        bool IsAtEnd { get; }

        /// <summary>
        /// Skip to the end of the signal.
        /// </summary>
        void SkipToEnd();

        /// <summary>
        /// Triggered when a new session of this stream is started. A session is a contiguous data
        /// segment normally recorded using the same settings. This can be used to check if there is a data
        /// discontinuity and do data checksum checks.
        /// </summary>
        event SessionStateEventHandler StartSession;

        /// <summary>
        /// Triggered when a new session of this stream is ended. A session is a contiguous data
        /// </summary>
        event SessionStateEventHandler EndSession;

        /// <summary>
        /// The source data signal for this stream.
        /// </summary>
        ISignal Source { get; }

        /// <summary>
        /// Check whether to new start time is valid (because the data is truncated or out of bound).
        /// </summary>
        /// <param name="currentStartTime"></param>
        /// <returns></returns>
        bool CanSeekTo(DateTime currentStartTime);

        /// <summary>
        /// Configures the signal with a low pass filter.
        /// </summary>
        bool SetLPFilter(double freq, bool powerline = false, bool inverted = false);

        /// <summary>
        /// Configures the signal with a high pass filter.
        /// </summary>
        bool SetHPFilter(double freq, bool powerline = false, bool inverted = false);

        /// <summary>
        /// Configures the signal with a bandpass filter.
        /// </summary>
        bool SetBPFilter(double low, double high, bool powerline = false, bool inverted = false);
    }
}
