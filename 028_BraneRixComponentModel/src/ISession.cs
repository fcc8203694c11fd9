using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A stretch of data recorded under one set of settings. Indexes count from the session start,
    /// in samples at SamplingRate.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets the number of samples associated with this session.
        /// </summary>
        long NumberOfSamples { get; }

        /// <summary>
        /// Reads samples from the session
        /// Normally the source is read without modifications to the samples (data is always raw data).
        /// If index & length are out of bounds for the session the data will be cropped according to the actual bounds.
        /// (the length of the returned array will differ from the requested one).
        /// </summary>
        /// <param name="index">
        /// The zero based index from which data is read from the signals. This is the index before hour glass
        /// (see indexToDate(...))
        /// </param>
        /// <param name="length">Number of samples to be read</param>
        /// <param name="options">Additional options when reading session data.</param>
        /// <returns></returns>
        double[] ReadSamples(long index, long length, ReadOptions options);

        /// <summary>
        /// The sampling rate of the session.
        /// </summary>
        double SamplingRate { get; }

        
        /// <summary>
        /// Gets the start time of the session.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the stop time of the session
        /// </summary>
        DateTime StopTime { get; }

        /// <summary>
        /// Gets the duration of the session
        /// </summary>
        TimeSpan Duration { get; }

        /// <summary>
        /// When set it will change the StartTime to the value indicated
        /// </summary>
        TimeSpan TimeOffset { get; set; }


        /// <summary>
        /// Converts a time value into an index for this session
        /// </summary>
        /// <param name="time">The time to translate</param>
        /// <returns>The correct index or -1 if <paramref name="time"/> is outside the session</returns>
        long DateToIndex(DateTime time);


        /// <summary>
        /// Converts an index value into a time for this session
        /// </summary>
        /// <param name="index">The index to translate</param>
        /// <returns>The correct time value or DateTime.MinTime if <paramref name="index"/> is outside the session</returns>
        DateTime IndexToDate(long index);


        /// <summary>
        /// Is the session online recording or playback?
        /// </summary>
        /// <remarks>Currently this method just returns the value of ISignal.IsOnline</remarks>
        bool IsOnline { get; }
    }
}
