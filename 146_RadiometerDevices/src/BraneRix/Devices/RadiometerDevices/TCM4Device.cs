/*
 * Represents a TCM4 radiometer that feeds timestamped serial packages into a TCMSerialDecoder and
 * tracks whether the device is online. LoadProperties should run before SetWriter, because the
 * decoder copies Serial when it is built. SetWriter creates the decoder that Parse and ReStart
 * then use. Parse moves the device to Online through SetStatus, which stores the new status and
 * message and raises StatusChanged.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Devices.RadiometerDevices.TCMDecoding;
using System;

namespace BraneRix.Devices.RadiometerDevices
{
    public class TCM4Device : DataEngine.DeviceSupport.DeviceBase, IOnlineDevice, ISerialDecodingDevice
    {
        #region Fields

        static readonly ILog Log = LogManager.GetLogger(typeof(TCM4Device));

        /// <summary>
        /// Stays null until LoadProperties finds the key, and is copied into each decoder when it
        /// is created.
        /// </summary>
        string serialNumber;
        /// <summary>
        /// Stays null until SetWriter runs, and Parse and ReStart dereference it without a check.
        /// </summary>
        TCMSerialDecoder serialDecoder;

        #endregion

        #region Construction, destruction

        public TCM4Device()
        {

        }

        #endregion

        #region Events

        /// <summary>
        /// Backing delegate behind the custom event accessors; SetStatus invokes it directly.
        /// </summary>
        EventHandler<OnlineStatusChangeEventArgs> statusChangeEvent;
        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged
        {
            add
            {
                statusChangeEvent += value;
            }
            remove
            {
                statusChangeEvent -= value;
            }
        }

        #endregion

        #region Properties

        public override string Name
        {
            get { return Strings.RadiometerTCM4Name; }
        }

        public override string TypeID
        {
            get { return StringResolver.Resolve(636239448); }
        }

        public override string Serial
        {
            get { return this.serialNumber; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.AcquisitionDevice; }
        }

        OnlineStatus statusValue;
        public OnlineStatus Status
        {
            get { return statusValue; }
            set
            {
                // Setting the status through this property always clears StatusMessage.
                SetStatus(value, string.Empty);
            }
        }

        string statusMessage;
        public string StatusMessage
        {
            get { return statusMessage; }
            set { statusMessage = value; }
        }

        bool requiresInitialization;
        public bool RequiresInitialization
        {
            get { return requiresInitialization; }
            private set { requiresInitialization = value; }
        }

        bool isInitialized;
        public bool IsInitialized
        {
            get { return isInitialized; }
            private set { isInitialized = value; }
        }

        #endregion

        #region Public methods

        public override void LoadProperties(PropertyBag properties)
        {
            base.LoadProperties(properties);

            // Only a string-typed value is taken; otherwise serialNumber keeps whatever it held
            // before.
            if (properties.ValueExists(StringResolver.Resolve(636239473), typeof(string)))
                this.serialNumber = (string)properties[StringResolver.Resolve(636239473)];
        }

        public void Parse(SerializedPackage package)
        {
            // This runs before the package reaches the decoder, so it reflects the decoder state
            // left by earlier packages. Status becomes Online once TimeDifference no longer equals
            // TimeSpan.MinValue.
            if(Status != OnlineStatus.Online && serialDecoder.TimeDifference != TimeSpan.MinValue)
                SetStatus(OnlineStatus.Online, string.Empty);

            // Packages without a timestamp are dropped without being decoded.
            if(package.TimeStamp.HasValue)
                serialDecoder.ProcessPackage(package.Data, package.TimeStamp.Value);
        }

        public void Parse(JsonSerializedPackage package)
        {
            // no JSON serial decoding needed
        }

        public void SetWriter(IRecordingWriter writer)
        {
            // Replaces any earlier decoder, so the previous decoder's state is discarded.
            this.serialDecoder = new TCMSerialDecoder(writer, TCM4xDeviceType.TCM4, TypeID, Serial, DumpData);
        }

        public void Initialize()
        {
            // no initialization needed
        }

        public void Start()
        {
            // no start needed
        }

        private void SetRequiresInitialization(bool v)
        {
            this.RequiresInitialization = v;
        }

        private void SetIsInitialized(bool v)
        {
            this.IsInitialized = v;
        }

        public void Stop()
        {
            // no stop needed
        }

        public void ReStart()
        {
            // Resets the existing decoder in place rather than building a new one.
            serialDecoder.Reset();
        }

        public void SetStatus(OnlineStatus status, string message)
        {
            // The old value is captured first so the event can report both the previous and the
            // new status.
            var prevStatus = statusValue;
            statusValue = status;
            StatusMessage = message;

            // Status and message are stored even when there are no subscribers; only the logging
            // and the event depend on handlers being attached.
            if(statusChangeEvent != null)
            {
                Log.DebugFormat(StringResolver.Resolve(636239416), status, ID);

                statusChangeEvent(this, new OnlineStatusChangeEventArgs(this, message, prevStatus, statusValue, -1));
            }
        }

        public object CreateSerialDecoder(IRecordingWriter writer)
        {
            // Returns a separate decoder that is not stored, so GetSerialDecoder and Parse keep
            // using the one built by SetWriter.
            return new TCMSerialDecoder(writer, TCM4xDeviceType.TCM4, TypeID, Serial, DumpData);
        }

        public object GetSerialDecoder()
        {
            // Returns null if SetWriter has not been called.
            return this.serialDecoder;
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base class timeout through
        /// IOnlineDevice.
        /// </summary>
        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return base.DataTimeout; }
        }

        #endregion
    }
}
