using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines signal monitoring for a single device that streams data without involving an external device. The IDevice implementation must stream data to  Recording.Files[0] in whichever format the implementation choose.
    /// </summary>
    public interface IOnlineDevice
    {
        /// <summary>
        /// ConnectionLost and RecordingStopped are raised apart from StatusChanged, so listeners
        /// that need them must subscribe to them as well.
        /// </summary>
        event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        event EventHandler<OnlineConnectionLostEventArgs> ConnectionLost;
        event EventHandler<WaitingForDeviceEventArgs> WaitingForDevice;
        event EventHandler<OnlineRecordingStoppedEventArgs> RecordingStopped;

        /// <summary>
        /// Call Initialize only when RequiresInitilization is true, once, right before the first
        /// attempt to connect.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Start is meant to be called only after a Context has been set, since that is where the
        /// destination recording and file format come from.
        /// </summary>
        void Start();

        void Stop();

        IOnlineDeviceContext Context { get; set; }

        OnlineStatus Status { get; }

        /// <summary>
        /// If true, a child device is required to operate. Only applicable to ChildDevice enabled devices.
        /// </summary>
        bool IsSupportDevice { get; }

        /// <summary>
        /// If false, then recording must start in the Designer, not on the device itself. If true then recording can be started on the device and polled later.
        /// </summary>
        bool IsStandaloneDevice { get; }

        /// <summary>
        /// An online device may require an initializing step before it connects to a PC. If true, the step is required, and device.Initialize should be called once, immediately before connecting (or attempting to connect) the device to the computer with USB.
        /// </summary>
        bool RequiresInitilization { get; }

        /// <summary>
        /// If RequiresInitilization is true, the Initialize function should be called immediately prior to attempting to connect the first time, and only once.
        /// </summary>
        bool IsInitialized { get; }
    }
}
