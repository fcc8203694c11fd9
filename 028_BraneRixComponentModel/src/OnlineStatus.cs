namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines the online status of a device.
    /// </summary>
    public enum OnlineStatus
    {
        /// <summary>Status not yet acquired</summary>
        Unknown = 0,
        
        /// <summary>Device is offline</summary>
        Offline = 1,
        
        /// <summary>Device online and awaiting command (started)</summary>
        Idle = 2,
        
        /// <summary>Device is currently online and recording</summary>
        Recording = 3,
        
        /// <summary>Device reports recording, but all contacts are lost</summary>
        Paused = 4,
        
        /// <summary>Device is in a faulted state</summary>
        Error = 5,
        
        /// <summary>Device is in this state at most for a second, the device is either set to online or error this second</summary>
        Initializing = 6
    }
}
