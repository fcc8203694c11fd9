/*
 * Represents one finger-link device in the data engine as an online Bluetooth device. SetWriter
 * sets the status to Started and creates a pulse/SpO2 decoder and a pleth decoder, both writing to
 * the given recording writer. Parse sets the status to Connected and routes each package's data
 * and time stamp to the decoder for its data format. Stop sets the status to Stopped and resets
 * both decoders. Status changes go through SetStatus, which raises StatusChanged only when the
 * status really differs.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using System;

namespace Lorvitor.FingerLinkDevice
{
    public class LorvitorFingerLinkDevice : DeviceBase, IOnlineDevice, BraneRix.DataEngine.DeviceSupport.IBLEDecodingDevice
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LorvitorFingerLinkDevice));



        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        public override string Name
        {
            get { return Strings.LorvitorFingerLink; }
        }

        public override string TypeID
        {
            get { return DeviceIds.LorvitorFingerLinkID; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0);}
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Bluetooth; }
        }

        /// <summary>
        /// dataFormat is lower-cased before matching, so a format matches a case only if that
        /// constant is lower case. A null format throws, and an unknown one raises
        /// ArgumentException. The decoders built here are separate from the ones SetWriter creates.
        /// </summary>
        public BraneRix.DataEngine.DeviceSupport.ILorvitorBLEDeviceDecoder CreateBLEDecoder(IRecordingWriter writer, string dataFormat, bool isOnline)
        {
            switch (dataFormat.ToLower())
            {
                case PackageTypes.PulseSpO2DataPackageDataFormat:
                    return new LorvitorFingerLinkPulseSpO2Decoder(writer, Name, TypeID, Serial, isOnline);
                case PackageTypes.PlethDataPackageDataFormat:
                    return new LorvitorFingerLinkPlethDecoder(writer, TypeID, Serial, isOnline);
                default:
                    throw new ArgumentException($"No valid decoder for {dataFormat}");
            }
        }

        #region IOnlineDevice members

        private OnlineStatus m_status;

        public OnlineStatus Status
        {
            get { return m_status; }
            // Setting the status through this property also clears StatusMessage.
            set { SetStatus(value, string.Empty); }
        }

        public string StatusMessage { get; set; }

        public bool RequiresInitialization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return true; }
        }

        public void Initialize() { }

        public void Start() { }

        public void ReStart() { }

        /// <summary>
        /// Relies on SetWriter having created both decoders; before that call the decoder fields
        /// are null and Reset cannot be called on them.
        /// </summary>
        public void Stop()
        {
            SetStatus(OnlineStatus.Stopped, string.Empty);
            m_pulseSpO2Decoder.Reset();
            m_plethDecoder.Reset();
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        public void SetStatus(OnlineStatus status, string message)
        {
            // The message is stored even when the status does not change.
            StatusMessage = message;

            if (status == m_status)
                return;

            var oldStatus = m_status;
            m_status = status;

            // When nothing is subscribed, the status still changes but nothing is logged.
            if (StatusChanged != null)
            {
                log.DebugFormat(string.Format("EVENT: Changing status of {0} to {1} - {2}", DeviceInfo.Name, status, ID));
                StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, m_status, -1));
            }
        }

        /// <summary>
        /// Must run before Parse. Each call replaces both decoders, so any state held by the
        /// previous decoders is discarded.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            SetStatus(OnlineStatus.Started, string.Empty);

            //create decoder
            m_pulseSpO2Decoder = new LorvitorFingerLinkPulseSpO2Decoder(writer, Name, TypeID, Serial, true);
            m_plethDecoder = new LorvitorFingerLinkPlethDecoder(writer, TypeID, Serial, true);

        }

        /// <summary>
        /// Null packages are ignored. The first real package switches the status to Connected, even
        /// when its format matches neither case. Data and time stamp are each optional; data is
        /// handed over before the time stamp.
        /// </summary>
        public void Parse(SerializedPackage package)
        {
            if (package == null)
                return;
            if (m_status != OnlineStatus.Connected)
                SetStatus(OnlineStatus.Connected, string.Empty);
            switch (package.DataFormat)
            {
                case PackageTypes.PulseSpO2DataPackageDataFormat:
                    if(package.Data != null)
                        m_pulseSpO2Decoder.ProcessPackage(package.Data);
                    if (package.TimeStamp != null)
                        m_pulseSpO2Decoder.ProcessTimeStamp(package.TimeStamp.Value);
                    break;
                case PackageTypes.PlethDataPackageDataFormat:
                    if (package.Data != null)
                        m_plethDecoder.ProcessPackage(package.Data);
                    if (package.TimeStamp != null)
                        m_plethDecoder.ProcessTimeStamp(package.TimeStamp.Value);
                    break;
            }
        }

        /// <summary>
        /// Both fields stay null until SetWriter creates them.
        /// </summary>
        private ILorvitorBLEDeviceDecoder m_pulseSpO2Decoder;
        private ILorvitorBLEDeviceDecoder m_plethDecoder;

        /// <summary>
        /// Implements IOnlineDevice explicitly by returning this device's DataTimeout value.
        /// </summary>
        TimeSpan? IOnlineDevice.DataTimeout => DataTimeout;
        #endregion
    }
}
