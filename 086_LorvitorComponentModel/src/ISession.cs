using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a session in a signal.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Fired when change occurs to the session
        /// </summary>
        event EventHandler SessionChanged;

        /// <summary>
        /// Number samples.
        /// </summary>
        long NumberOfSamples { get; }

        /// <summary>
        /// Reads 'count' number of samples, from the 'index' position.
        /// </summary>
        /// <param name="index">The index to start read from..</param>
        /// <param name="length">The number of sample to read.</param>
        /// <param name="options">Sampling options.</param>
        double[] ReadSamples(long index, long length, ReadOptions options = ReadOptions.None);

        /// <summary>
        ///  Gets the sampling rate.
        /// </summary>
        double SamplingRate { get; }

        /// <summary>
        /// The date and time of the first sample.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// The date and time of the first sample in the session - will not change if TimeOffset is changed.
        /// </summary>
        DateTime OriginalStartTime { get; }

        /// <summary>
        /// The date and time of the last sample.
        /// </summary>
        DateTime StopTime { get; }

        /// <summary>
        ///  Duration.
        /// </summary>
        TimeSpan Duration { get; }

        /// <summary>
        /// Time offset which changes the time the start time represents.
        /// </summary>
        TimeSpan TimeOffset { get; set; }

        /// <summary>
        /// Digital index that the date represents.
        /// </summary>
        long DateToIndex(DateTime time);

        /// <summary>
        /// Date that the digital index represents.
        /// </summary>
        DateTime IndexToDate(long index);

        /// <summary>
        /// Indicates if the session is online.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Indicates if the session is a preview of a recording.
        /// </summary>
        /// <remark>This is used for indicating if the data has not been written tothe actual recording yet</remark>
        bool IsPreview { get; }

        /// <summary>
        /// Id of session based on a guid created when created.
        /// </summary>
        Guid Guid { get; }
    }
}
