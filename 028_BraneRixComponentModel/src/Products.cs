using System;

namespace BraneRix.ComponentModel
{
    /// <summary>Enumerated type for the different BraneRix software applications</summary>
    /// <remarks>Values can be combined using a OR operator to form a new enumerated type.</remarks>
    [Flags]
    public enum Products
    {
        /// <summary>BraneRix Dalbevik for PSG recording</summary>
        Dalbevik = 1,

        /// <summary>BraneRix NeuroScore for EEG and PSG data analysis</summary>
        NeuroScore = 2,

        /// <summary>Dalbevik Research for PSG data recording</summary>
        DalbevikResearch = 4,

        /// <summary>All BraneRix applications</summary>
        All = Dalbevik | NeuroScore | DalbevikResearch
    }
}
