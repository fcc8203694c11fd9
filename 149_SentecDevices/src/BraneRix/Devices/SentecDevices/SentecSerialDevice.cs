/*
 * Presents the serial decoder as an online device. SetWriter creates the decoder that Parse feeds,
 * so SetWriter must run before the first Parse. Each package is stamped with DeviceClock.Now, and
 * the device is first moved to Streaming status if it is in any other status.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DataEntities;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.TemplateSupport;
using System;

namespace BraneRix.Devices.SentecDevices
{
    public class SentecSerialDevice : DeviceBase, IOnlineDevice, ISerialDecodingDevice
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SentecSerialDevice));

        private SentecSerialDecoder mDecoder;

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;
        private OnlineStatus mStatus;

        public string StatusMessage { get; set; }


        public override string Name { get { return Strings.SentecSDMName; } }
        public override string TypeID { get { return SentecConstants.DEVICE_TYPE_ID; } }
        public override string Provider { get { return null; } }

        public override DeviceCategory Category { get { return DeviceCategory.Patient; } }

        public override Version Version { get { return new Version(1, 0, 0); } }

        /// <summary>
        /// The status change is raised only while the status is not Streaming, so a stream raises
        /// it once unless the status is set elsewhere.
        /// </summary>
        public void Parse(SerializedPackage package)
        {
            if (mStatus != OnlineStatus.Streaming)
            {
                SetStatus(OnlineStatus.Streaming, string.Empty);
            }

            mDecoder.ProcessPackage(0, package.Data, DeviceClock.Now);
        }

        public void Parse(JsonSerializedPackage package)
        {
            // not used yet
        }

        public void SetWriter(IRecordingWriter writer)
        {
            mDecoder = new SentecSerialDecoder(writer, Serial);
        }

        public void Initialize()
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }
        public void ReStart()
        {
        }
        public OnlineStatus Status
        {
            get { return mStatus; }
            set { SetStatus(value, string.Empty); }
        }
        
        public bool RequiresInitialization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return false; }
        }

        /// <summary>
        /// The stored status and message change on every call, even for the same status, but the
        /// event is raised and logged only when a handler is attached.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            var previousStatus = mStatus;
            mStatus = status;
            StatusMessage = message;

            if (StatusChanged != null)
            {
                Log.DebugFormat("Device OnlineStatus: {0} {1}",status, ID);

                StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, previousStatus, status, -1));
            }
        }
        System.Nullable<TimeSpan> IOnlineDevice.DataTimeout
        {
            get
            {
                return DataTimeout;
            }
        }

        /// <summary>
        /// Returns a new decoder on each call; it is not stored, and GetSerialDecoder still returns
        /// the one made by SetWriter.
        /// </summary>
        public object CreateSerialDecoder(IRecordingWriter writer)
        {
            return new SentecSerialDecoder(writer, Serial);
        }

        public object GetSerialDecoder()
        {
            return mDecoder;
        }
    }
}
