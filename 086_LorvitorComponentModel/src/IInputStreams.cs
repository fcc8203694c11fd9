namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for a collection of IInputStreams by name
    /// Usually contains all streams in a set of IInputConfigs
    /// </summary>
    public interface IInputStreams
    {
        /// <summary>
        /// Number of IInputStreams in a container class
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets whether an IInputstream with given name exists
        /// </summary>
        /// <param name="name">
        /// The name of an IInputStream to look for
        /// </param>
        /// <returns>
        /// True if found, otherwise false
        /// </returns>
        bool Contains(string name);

        /// <summary>
        /// Looks up a stream by name.
        /// </summary>
        IStream this[string name] { get; }

        /// <summary>
        /// Looks up a stream by position, from 0 to Count - 1.
        /// </summary>
        IStream this[int index] { get; }

        /// <summary>
        /// True when the streams have no more data.
        /// </summary>
        bool IsAtEnd { get; }

        /// <summary>
        /// Retrieve an IInputstream by name
        /// </summary>
        /// <param name="name">
        /// The name of an IInputStream to retrieve
        /// </param>
        /// <returns>
        /// The container object if found, otherwise null
        /// </returns>
        IStream Open(string name);

        /// <summary>
        /// Opens the named stream for reading backwards.
        /// </summary>
        IStream OpenReverse(string name);

        /// <summary>
        /// Resets each of the IInputStreams to their
        /// beginning
        /// </summary>
        void Reset();

        /// <summary>
        /// Names of all streams, usable with the indexer and Open.
        /// </summary>
        string[] Names { get; }

        /// <summary>
        /// Progress (based on timestamps) between 0 and 1.
        /// </summary>
        double Progress { get; }
    }
}
