using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines the capablities of a device listener.
    /// </summary>
    [Flags]
    public enum DeviceListenerCaps
    {
        /// <summary>
        /// Capabilities combine as bits, so test them with a mask.
        /// </summary>
        None        = 0,
        VolumeChange= 1<<0,
        Scan        = 1<<1
    }
}
