namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Analysis protocol: an ordered list of detector entries plus its metadata.
    /// </summary>
    public interface IAnalysisProtocol
    {
        /// <summary>
        /// Gets or sets a unique id that is used as identification to the protocol.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// Gets or sets the protocol name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the protocol description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the protocol category.
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Gets or sets the failure condition which determin the epochs success based on detector failures
        /// </summary>
        bool AllowDetectorFailures { get; set; }

        /// <summary>
        /// Is this is company-licensed protocol that can't be altered?
        /// </summary>
        bool IsGlobal { get; set; }

        /// <summary>
        /// Gets the detector entires for the protocol.
        /// </summary>
        IAnalysisProtocolEntry[] DetectorEntries { get; }

        /// <summary>
        /// Finds an entry.
        /// </summary>
        /// <param name="id">The id of the entry to find</param>
        /// <returns>Returns the entry if found, else null</returns>
        IAnalysisProtocolEntry FindEntry(string id);

        /// <summary>
        /// Adds a detector to this protocol with default settings.
        /// </summary>
        void AddDetector(IDetectorPlugin info);

        /// <summary>
        /// Adds a detector entry to the end of the list. If an entry already exists for the detector, it is replaced.
        /// </summary>
        void AddDetector(IAnalysisProtocolEntry entry);

        /// <summary>
        /// Removes a detector based on the IDetectorPlugin interface
        /// </summary>
        /// <param name="info">The IDetectorPlugin instance identifying the detector</param>
        /// <returns>True if the detector was removed</returns>
        bool RemoveDetector(IDetectorPlugin info);

        /// <summary>
        /// Removes a detector based on its index in the list
        /// </summary>
        /// <param name="index">The index of the detector in the list</param>
        /// <returns>True if the detector was removed</returns>
        bool RemoveDetector(int index);

        /// <summary>
        /// Removes a detector based on the id.
        /// </summary>
        /// <param name="id">Id of the detector</param>
        /// <returns>True if the detector was removed</returns>
        bool RemoveDetector(string id);

        /// <summary>
        /// Creates a copy of the protocol. This should be the deep clone version.
        /// </summary>
        /// <param name="resetId">If true the ids will be reset for all protocol entries.</param>
        /// <returns>Returns the new copy.</returns>
        IAnalysisProtocol Clone(bool resetId);
    }
}
