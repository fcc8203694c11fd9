using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// An entry with a detector in an analysis protocol
    /// </summary>
    public interface IAnalysisProtocolEntry
    {
        /// <summary>
        /// Gets the internal force cache ID to be used for internal bookkeeping.
        /// </summary>
        int? Id { get; }
        
        /// <summary>
        /// Gets the name of the detector that is set for this entry.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the version of the detector that is set for this entry.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Gets the <see cref="DetectorSettingsDescription"/> describing the settings required
        /// by the detector assigned to this entry.
        /// </summary>
        DetectorSettingsDescription SettingsDescription { get; }

        /// <summary>
        /// Applies <see cref="DetectorSettings"/> to the entry
        /// </summary>
        /// <param name="settings">The settings to apply</param>
        void ApplySettings(DetectorSettings settings);

        /// <summary>
        /// Creates a copy of the entry. This should be the deep clone version.
        /// </summary>
        /// <param name="resetId">If true the id will be reset for the protocol entry so that a new will be generated.</param>
        IAnalysisProtocolEntry Clone(bool resetId);
    }
}
