using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Device that records online by parsing incoming packages.
    /// </summary>
    public interface IOnlineDevice
    {

        #region Events

        /// <summary>
        /// Raised when Status changes.
        /// </summary>
        event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        #endregion

        #region Common Properties

        /// <summary>
        /// Device status after instance creation
        /// </summary>
        OnlineStatus Status { get; set; }
        /// <summary>
        /// Text describing the current Status.
        /// </summary>
        string StatusMessage { get; set; }

        /// <summary>
        /// Configuration properties
        /// </summary>
        bool RequiresInitialization { get; }
        /// <summary>
        /// True after Initialize succeeds; needed only if RequiresInitialization is true.
        /// </summary>
        bool IsInitialized { get; }
        /// <summary>
        /// Identifier for the device (1-10 -> 1-10 -> A2Xxx, monitor adds 100)
        /// </summary>
        int ID { get; }
        string Name { get; }
        string TypeID { get; }
        /// <summary>
        /// Expressed in milliseconds. When this is enabled (i.e. value is not null)
        /// calls to 'Parse()' need to be made by the device within the frequency
        /// defined in this field. Otherwise timeout is justified. When set to null
        /// timeout will not happen.
        /// </summary>
        TimeSpan? DataTimeout { get; }
        /// <summary>
        /// How the device is connected.
        /// </summary>
        DeviceConnectionMode ConnectionMode { get; set; }
        RecordingTemplate RecordingTemplate { get; set; }

        #endregion

        #region Common Methods
        
        /// <summary>
        /// Used to provide a storage target for online recording.
        /// </summary>
        /// <param name="writer"></param>
        void SetWriter(IRecordingWriter writer);

        /// <summary>
        /// Call Initialize before Start; Stop ends recording; ReStart stops and starts again.
        /// </summary>
        void Initialize();
        void Start();
        void Stop();
        void ReStart();
        /// <summary>
        /// Handles one incoming package; calls must come within DataTimeout when it is set.
        /// </summary>
        void Parse(SerializedPackage package);
        void Parse(JsonSerializedPackage package);

        /// <summary>
        /// Sets the device status together with a status message.
        /// </summary>
        void SetStatus(OnlineStatus status, string message);

        #endregion
    }
}
