using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Flags enumerator used for online messages.
    /// </summary>
    [Flags]
    public enum OnlineMessages
    {
        /// <summary>No messages</summary>
        None = 0,
        
        /// <summary>Device is online</summary>
        Online = 1,
        
        /// <summary>Device is starting</summary>
        Starting = 2,
        
        /// <summary>Device is terminating</summary>
        Terminating = 4,

        /// <summary>Device is offline</summary>
        Offline = 8,

        /// <summary>Device is recording</summary>
        Recording = 16,

        /// <summary>Impedance check start</summary>
        ImpedanceCheckStarting = 32,

        /// <summary>Impedance check stop</summary>
        ImpedenceCheckStopped = 64,

        /// <summary>Device is pairing</summary>
        Pairing = 128
    }
}
