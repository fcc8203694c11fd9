using System.Security.Permissions;

namespace BraneRix.XPBurn
{
    /// <summary>
    /// Values 0 and 1 are explicit, so the numeric codes stay fixed if members are reordered.
    /// </summary>
    public enum EraseKind
    {
        /// <summary>
        /// Quick erase, equivalent to erasing the disc table of contents
        /// </summary>
        ekQuick = 0,
        /// <summary>
        /// Full erase, physically zeroing the disc table of contents.
        /// </summary>
        ekFull = 1
    };
}
