using System;

namespace Lorvitor.FingerLinkDevice
{
    /// <summary>
    /// Flags, so one status can hold several conditions, such as SensorOff | GainAdjustment = 6;
    /// values fit the three bits the parsers mask.
    /// </summary>
    [Flags]
    /// <summary>
    /// Collection of finger link status messages.
    /// </summary>
    public enum LorvitorFingerLinkStatus
    {
        /// <summary>
        /// Default value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates, that signal conditions have changed so drastically, that 
        /// a discontinuity occurred.
        /// </summary>
        Discontinuity = 1 << 0,

        /// <summary>
        /// Indicates, that the sensor has been turned off.
        /// </summary>
        SensorOff = 1 << 1,

        /// <summary>
        /// Indicated, that the sensor registered changes and is compensating for them.
        /// </summary>
        GainAdjustment = 1 << 2
    }
}
