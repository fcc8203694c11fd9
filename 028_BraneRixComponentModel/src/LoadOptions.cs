using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Flags enumerator used for determining what to load when opening a recording.
    /// </summary>
    [Flags]
    public enum LoadOptions
    {
        /// <summary>Loads all the signal waveforms (N/A for NeuroScore PD).</summary>
        Waveforms = 1,

        /// <summary>Loads all the recording markers.</summary>
        Markers = 2,

        /// <summary>Loads all the parameter data (N/A for NeuroScore PD).</summary>
        Parameters = 4,

        /// <summary>
        /// Loads all the media associated with the recording.<para/>
        /// Does not have any effect if <see cref="FilesOnly"/> is set.
        /// </summary>
        Media = 8,
        
        /// <summary>Loads only the recording files, will load the device information.</summary>
        FilesOnly = 16,

        /// <summary>Loads device efents.</summary>
        DeviceEvents = 32,

        /// <summary>Loads all data the recording contains.</summary>
        All = 47
    }
}
