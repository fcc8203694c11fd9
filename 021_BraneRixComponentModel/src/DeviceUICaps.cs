/*
 * Bit flags for the device user interfaces on offer, combined with bitwise OR.
 */
using System;

namespace BraneRix.ComponentModel
{
    [Flags]
    public enum DeviceUICaps
    {
        None            = 0,

        Configuration   = 1 << 0,
        Calibration     = 1 << 1,
        Impedance       = 1 << 2,
        Manage          = 1 << 3,
        Photic          = 1 << 4,
        Templates       = 1 << 5,
        /// <summary>
        /// Default equals None, and AddNewDeviceWizard takes bit 7 although UIDevicePlugin,
        /// declared after it, takes bit 6.
        /// </summary>
        Default = None, AddNewDeviceWizard = 1 << 7,
        UIDevicePlugin  = 1 << 6
    }
}
