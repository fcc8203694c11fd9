using System;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// A session whose start time can be shifted by an extra time offset.
    /// </summary>
    internal interface ISessionTimeOffset
    {
        /// <summary>
        /// Gets or sets the extra time added to the session start.
        /// </summary>
        TimeSpan ExtraTime { get; set; }
    }
}
