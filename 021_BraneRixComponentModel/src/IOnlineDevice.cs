/*
 * Declares the states and message flags for devices that record live, and the interface for
 * starting, stopping and pausing them.
 */
#region

using System;

#endregion

namespace BraneRix.ComponentModel {
    /// <summary>
    /// Each value is its own bit, so messages can be combined; 0x8 is not used.
    /// </summary>
    [Flags]
    public enum OnlineMessages {
        
        Online              = 0x1,
        Starting            = 0x2,
        Terminating         = 0x4,
        Recording           = 0x10,
        ImpedanceCheck      = 0x20
        }

    public enum OnlineStatus {

        Idle,
        Recording,
        Paused,
        Error
        }

    public interface IOnlineDevice {

        void Start( IWorkspace workspace );

        void Stop();

        void Pause();

        OnlineStatus Status {
            get;
            }

        Boolean CanPauseResume {
            get;
            }

        }
    }
