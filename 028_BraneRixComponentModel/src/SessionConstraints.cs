using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Flags that can be combined. A session can have artifacts, invalid data and NaN stretches all
    /// at once.
    /// </summary>
    [Flags]
    public enum SessionConstraints
    {
        /// <summary>
        /// No constraint applies.
        /// </summary>
        None = 0,
        /// <summary>Signal artifacts (from a global perspective not normally a bad thing)</summary>
        Artifact = 1, 
        /// <summary>Invalid data (from a global perspective hopefully not a thing)</summary>
        InvalidData = 2,
        /// <summary>NaN data (if the data is NaN only within an epoch, the epoch should be taken to true)</summary>
        NanPeriods = 4
    }
}
