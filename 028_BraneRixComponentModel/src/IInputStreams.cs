using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a container object for signal input streams of an IDetector component. The proper streams should be registered with Signals (name) and Media (name-channel).
    /// </summary>
    public interface IInputStreams
    {
        /// <summary>
        /// Get the number of registered input streams
        /// </summary>
        int Count { get; }

        /// <summary>
        /// True if this object contains a stream with the specified name
        /// </summary>
        /// <param name="name">The signal's name, or name-channel for Media</param>
        bool Contains(string name);

        /// <summary>
        /// Get the stream of the given name or null if it does not exist
        /// </summary>
        /// <param name="name">The signal's name, or name-channel for Media</param>
        IStream this[string name] { get; }

        /// <summary>
        /// Get the stream at the given index, or null if it does not exist
        /// </summary>
        /// <param name="index"></param>
        IStream this[int index] { get; }

        /// <summary>
        /// True if all the streams are at the end of their signals
        /// </summary>
        bool IsAtEnd { get; }

        /// <summary>
        /// Opens the specified stream and performs a Read (0) on it
        /// </summary>
        /// <param name="name">Signal name, or name-channel for Media</param>
        /// <returns></returns>
        IStream Open(string name);

        /// <summary>
        /// Opens the specified stream and performs a ReadBackwards (0) on it
        /// </summary>
        /// <param name="name">Signal name, or name-channel for Media</param>
        /// <returns></returns>
        IStream OpenReverse (string name);

        /// <summary>
        /// Reset all streams to start at the beginning
        /// </summary>
        void Reset();

        /// <summary>
        /// Returns the names of all registered streams, which is guaranteed to make up a valid stream key list ready for opening
        /// </summary>
        string[] Names { get; }

        /// <summary>
        /// Indicates the progress of completed analysis, in range [0...1]
        /// </summary>
        double Progress { get; }
    }
}
