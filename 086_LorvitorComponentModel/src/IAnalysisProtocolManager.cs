namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides management capabilities for analysis protocols.
    /// </summary>
    public interface IAnalysisProtocolManager
    {
        /// <summary>
        /// Gets the <see cref="IAnalysisProtocols"/> implementation.
        /// </summary>
        IAnalysisProtocols Protocols { get; }

        /// <summary>
        /// Gets all detectors.
        /// </summary>
        IDetectorPlugin[] Detectors { get; }

        /// <summary>
        /// Creates a new <see cref="IAnalysisProtocol"/> instance.
        /// </summary>
        /// <param name="name">The name to be given to the protocol</param>
        IAnalysisProtocol Create(string name);

        /// <summary>
        /// Creates a new <see cref="IAnalysisProtocol"/> instance.
        /// </summary>
        /// <param name="name">The name of to be given to the protocol.</param>
        /// <param name="description">The description to be given to the protocol.</param>
        /// <param name="category">The category to be given to the protocol.</param>
        IAnalysisProtocol Create(string name, string description, string category);

        /// <summary>
        /// Creates a new <see cref="IAnalysisProtocol"/> instance.
        /// </summary>
        /// <param name="name">The name of <see cref="IAnalysisProtocol"/>.</param>
        /// <param name="description">The description of <see cref="IAnalysisProtocol"/>.</param>
        /// <param name="category">The category of <see cref="IAnalysisProtocol"/>.</param>
        /// <param name="allowDetectorFailures">If true, the execution of the protocol will not 
        /// fail if a detector fails.</param>
        IAnalysisProtocol Create(string name, string description, string category, bool allowDetectorFailures);

        /// <summary>
        /// Determins whether the current running version is licensed to execute the <paramref name="protocol"/>.
        /// </summary>
        /// <param name="protocol">The protocol to determine whether the current running version is allowed to run.</param>
        /// <returns>True if the current running version is allowed to run the protocol.</returns>
        bool IsLicensed(IAnalysisProtocol protocol);

        /// <summary>
        /// Find the detector with the supplied detector id
        /// </summary>
        /// <param name="id">The detector id</param>
        /// <returns>Returns the detector if it was found, else null</returns>
        IDetectorPlugin FindDetector(string id);
    }
}
