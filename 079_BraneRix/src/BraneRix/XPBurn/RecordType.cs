using System;
using System.Security.Permissions;

namespace BraneRix.XPBurn
{
    /// <summary>
    /// Audio or data operation
    /// </summary>
    public enum RecordType
    {
        /// <summary>
        /// Audio recording
        /// </summary>
        afMusic = 0,
        /// <summary>
        /// Cdrom file recording
        /// </summary>
        afData = 1,
    };

    /// <summary>
    /// Values combine bitwise: sfBoth equals sfData | sfMusic, that is 1 | 2 = 3, though the enum
    /// is not marked Flags.
    /// </summary>
    public enum SupportedRecordTypes
    {
        /// <summary>
        /// No formats supported
        /// </summary>
        sfNone = 0,
        /// <summary>
        /// Data recording supported
        /// </summary>
        sfData = 1,
        /// <summary>
        /// Music recording supported
        /// </summary>
        sfMusic = 2,
        /// <summary>
        /// Both data and music recording supported
        /// </summary>
        sfBoth = 3,
    };

    /// <summary>
    /// Type of recorder.
    /// </summary>
    public enum RecorderType
    {
        /// <summary>
        /// A one-time writeable CD Recorder
        /// </summary>
        Cdr = 1,
        /// <summary>
        /// A multiple writeable CD Recorder
        /// </summary>
        CdrRewritable
    };
}
