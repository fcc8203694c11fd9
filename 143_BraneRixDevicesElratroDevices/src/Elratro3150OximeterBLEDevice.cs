/*
 * Represents the Elratro 3150 as a BLE oximeter that receives framed packages and routes them to
 * two decoders. SetWriter creates a pleth decoder and a SpO2/pulse decoder that share one writer.
 * Parse then sends each package to the decoder that matches its DataFormat, data first and
 * timestamp second, which the decoders rely on to anchor their counters. SetWriter has to run
 * before Parse, since the decoder fields stay null until then.
 */
using System;
using System.Reflection;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ElratroDevices
{
    public class Elratro3150OximeterBLEDevice : DeviceBase, IOnlineDevice, IBLEDecodingDevice
    {
        #region Private variables

        /// <summary>
        /// Logger named after this class.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private event EventHandler<OnlineStatusChangeEventArgs> StatusChangedProperty;

        private OnlineStatus m_status;
        private ILorvitorBLEDeviceDecoder m_plethDecoder;
        private ILorvitorBLEDeviceDecoder m_pulseSpO2Decoder;
        private string m_statusMessage;

        #endregion Private variables

        /// <summary>
        /// Adds and removes handlers without a lock: each pass builds a delegate from the value it
        /// read, and CompareExchange stores it only if no other thread changed the field in the
        /// meantime; otherwise the loop retries with the new value.
        /// </summary>
        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged
        {
            add
            {
                EventHandler<OnlineStatusChangeEventArgs> handler = StatusChangedProperty;
                EventHandler<OnlineStatusChangeEventArgs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<OnlineStatusChangeEventArgs> combinedHandler =
                        (EventHandler<OnlineStatusChangeEventArgs>) Delegate.Combine(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref StatusChangedProperty, combinedHandler,
                        wasHandler);
                } while (handler != wasHandler);
            }
            remove
            {
                EventHandler<OnlineStatusChangeEventArgs> handler = StatusChangedProperty;
                EventHandler<OnlineStatusChangeEventArgs> wasHandler;
                do
                {
                    wasHandler = handler;
                    EventHandler<OnlineStatusChangeEventArgs> combinedHandler =
                        (EventHandler<OnlineStatusChangeEventArgs>) Delegate.Remove(wasHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref StatusChangedProperty, combinedHandler,
                        wasHandler);
                } while (handler != wasHandler);
            }
        }

        public override string Name
        {
            get { return Strings.Elratro3150BLEName; }
        }

        public override string TypeID
        {
            // Matches the ID of Elratro3150OximeterBLEDevicePlugin, and is passed to the decoders
            // as the device type id for their channel templates.
            get { return "Elratro3150BLE"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }
        
        public string StatusMessage
        {
            get { return m_statusMessage; }
            set { m_statusMessage = value; }
        }
        
        /// <summary>
        /// No setup step is needed, which matches the empty Initialize and IsInitialized always
        /// returning true.
        /// </summary>
        public bool RequiresInitialization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return true; }
        }

        /// <summary>
        /// Setting goes through SetStatus with an empty message, so the event fires as it does for
        /// any other change.
        /// </summary>
        public OnlineStatus Status
        {
            get { return m_status; }
            set { SetStatus(value, string.Empty); }
        }

        /// <summary>
        /// Unknown formats throw ArgumentException; its message joins the text and the format with
        /// no separator.
        /// </summary>
        public ILorvitorBLEDeviceDecoder CreateBLEDecoder(IRecordingWriter writer, string dataFormat, bool isOnline)
        {
            switch (dataFormat)
            {
                case FormatStrings.ELRATRO3150BLESPO2PULSERATE:
                    return new Elratro3150OximeterBLEPulseSpO2Decoder(writer, TypeID, Serial, isOnline);
                case FormatStrings.ELRATRO3150BLEPLETH:
                    return new Elratro3150OximeterBLEPlethDecoder(writer, TypeID, Serial, isOnline);
                default:
                    throw new ArgumentException("DataFormat not recognized" + dataFormat);
            }
        }

        public void Initialize()
        {
        }
 
        public void Start()
        {
        }

        /// <summary>
        /// Only the status changes; the decoders and their counters are kept.
        /// </summary>
        public void Stop()
        {
            SetStatus(OnlineStatus.Offline, string.Empty);
        }

        public void ReStart()
        {
        }

        /// <summary>
        /// JSON packages are ignored for this device.
        /// </summary>
        public void Parse(JsonSerializedPackage package)
        {
        }

        /// <summary>
        /// The message is stored even when the status is unchanged. The event fires only on a real
        /// change and carries both the old and the new status.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            StatusMessage = message;
            var oldStatus = m_status;
            if (status == oldStatus)
            {
                return;
            }

            m_status = status;
            if (StatusChangedProperty != null)
            {
                _log.DebugFormat("{0} StatusChanged({1}): {2}", DeviceInfo.Name, status, ID);
                StatusChangedProperty(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, m_status, -1));
            }
        }
        
        /// <summary>
        /// Replaces both decoders, so counter state and channel mappings start over with each new
        /// writer. The status stays Connecting until the first package arrives.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            SetStatus(OnlineStatus.Connecting, string.Empty);
            m_plethDecoder = CreateBLEDecoder(writer, FormatStrings.ELRATRO3150BLEPLETH, true);
            m_pulseSpO2Decoder = CreateBLEDecoder(writer, FormatStrings.ELRATRO3150BLESPO2PULSERATE, true);
        }
        
        /// <summary>
        /// Null packages are ignored. Any non-null package, even one with an unknown format, marks
        /// the device Online.
        /// </summary>
        public void Parse(SerializedPackage package)
        {
            if (package == null)
            {
                return;
            }
            if (m_status != OnlineStatus.Online)
            {
                SetStatus(OnlineStatus.Online, string.Empty);
            }
            switch (package.DataFormat)
            {
                case FormatStrings.ELRATRO3150BLESPO2PULSERATE:
                    // Data comes before the timestamp because ProcessTimeStamp reads the counter
                    // that ProcessPackage has just stored.
                    if (package.Data != null)
                    {
                        m_pulseSpO2Decoder.ProcessPackage(package.Data);
                    }
                    if (package.TimeStamp.HasValue)
                    {
                        m_pulseSpO2Decoder.ProcessTimeStamp(package.TimeStamp.Value);
                    }

                    break;
                case FormatStrings.ELRATRO3150BLEPLETH:
                    if (package.Data != null)
                    {
                        m_plethDecoder.ProcessPackage(package.Data);
                    }
                    if (package.TimeStamp.HasValue)
                    {
                        m_plethDecoder.ProcessTimeStamp(package.TimeStamp.Value);
                    }

                    break;
            }
        }

        #region IOnlineDevice Members

        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return DataTimeout; }
        }

        #endregion
    }
}
