/*
 * Represents the Elratro 3150 as a serial oximeter whose packages go to an
 * ElratroOximeterSerialDecoder. The recording template is built from TypeID and the stored country
 * code, once in the constructor and again after settings load, and outside assignments to
 * RecordingTemplate are ignored. SetWriter creates the decoder that Parse and SetStatus then use,
 * so it must come before both. SetStatus also tells the decoder when the link drops or comes back,
 * and StatusChanged announces each change.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ElratroDevices
{
    // Elratro Model 3150 Software interface implementation
    //    http://www.elratro.com/sites/default/files/media/SDKs/ELRATRO_3150_INTERFACE_DEVSPEC_SIGNAL_59833_Rev-C_single_lo_rev.pdf
    public class Elratro3150OximeterDevice : DeviceBase, IOnlineDevice, ISerialDecodingDevice
    {
        #region Private variables

        /// <summary>
        /// Logger named after this class.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private event EventHandler<OnlineStatusChangeEventArgs> StatusChangedProperty;

        /// <summary>
        /// Read from and written to settings under "CountryCode". It is null until settings load
        /// and feeds the recording template.
        /// </summary>
        private string m_countryCode;

        // Serial decoder
        public ElratroOximeterSerialDecoder _serialDecoder;
        /// <summary>
        /// Set to Offline by the constructor.
        /// </summary>
        OnlineStatus m_status;
        string m_statusMessage;

        #endregion Private variables

        /// <summary>
        /// The template is built before any settings exist, so the country code is still null here;
        /// OnLoadSettings rebuilds it.
        /// </summary>
        public Elratro3150OximeterDevice()
        {
            pDeviceTemplate();
            m_status = OnlineStatus.Offline;
        }

        /// <summary>
        /// Handlers are combined or removed against the value read, and CompareExchange retries
        /// until no other thread has changed the field in between.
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
        
        /// <summary>
        /// Writes through base.RecordingTemplate because this class's own setter discards values.
        /// </summary>
        private void pDeviceTemplate()
        {
            base.RecordingTemplate = ElratroUtilities.CreateRecordingTemplate(TypeID, m_countryCode, string.Empty, 6);
        }

        #region Override DeviceBase.RecordingTemplate.

        // The Elratro plugin uses unique channel ids per channel so it's ok to clear the ones
        //   that come from the SerialDevice
        public override RecordingTemplate RecordingTemplate
        {
            get { return base.RecordingTemplate; }
            set { }
        }

        #endregion Override DeviceBase.RecordingTemplate.

        public override string Name
        {
            get { return Strings.Elratro3150Name; }
        }

        public override string TypeID
        {
            get { return "Elratro3150"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Oximeter; }
        }

        #region Overridden Device Base Properties

        /// <summary>
        /// Each key is read only when present as a string, so an absent key keeps its current
        /// value. The template is then rebuilt with the loaded country code.
        /// </summary>
        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);

            if (properties.ValueExists("SerialNumber", typeof (string)))
            {
                SerialNumber = (string)properties["SerialNumber"];
            }

            if (properties.ValueExists("CountryCode", typeof(string)))
            {
                m_countryCode = (string)properties["CountryCode"];
            }

            pDeviceTemplate();
        }

        /// <summary>
        /// Writes the two keys that OnLoadSettings reads back.
        /// </summary>
        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);
            properties["SerialNumber"] = SerialNumber;
            properties["CountryCode"] = m_countryCode;
        }

        #endregion Overridden Device Base Properties

        #region IDecodingDevice Members

        /// <summary>
        /// A new array is returned on each read.
        /// </summary>
        public string[] SupportedDevices
        {
            get { return new string[] {"3150", "3151", "3151-WV", "3151P"}; }
        }

        public bool RequiresPinNumber
        {
            get { return false; }
        }

        public bool RequiresBluetoothID
        {
            get { return true; }
        }

        /// <summary>
        /// Any package sets the status to Online, but only packages with a timestamp reach the
        /// decoder; packages without one are dropped.
        /// </summary>
        public void Parse(SerializedPackage package)
        {
            if (m_status != OnlineStatus.Online)
            {
                SetStatus(OnlineStatus.Online, string.Empty);
            }
            if (package.TimeStamp.HasValue)
            {
                _serialDecoder.ProcessPackage(-1, package.Data, package.TimeStamp.Value);
            }
        }

        public void Parse(JsonSerializedPackage package)
        {
        }

        /// <summary>
        /// Sets Connecting, then replaces the decoder, so no earlier decoder state is kept.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            SetStatus(OnlineStatus.Connecting, string.Empty);
            _serialDecoder = new ElratroOximeterSerialDecoder(writer, this);
        }

        public void Stop()
        {
            SetStatus(OnlineStatus.Offline, string.Empty);
        }

        public void ReStart()
        {
        }

        #endregion IDecodingDevice Members

        #region IOnlineDevice Implementation

        public OnlineStatus Status
        {
            get { return m_status; }
            set { SetStatus(value, string.Empty); }
        }

        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return DataTimeout; }
        }

        public string StatusMessage
        {
            get { return m_statusMessage; }
            set { m_statusMessage = value; }
        }

        #endregion IOnlineDevice Implementation

        #region ISerialDecodingDevice Implementation

        public bool RequiresInitialization
        {
            get { return false; }
        }

        public bool IsInitialized
        {
            get { return true; }
        }

        public void Initialize()
        {}

        public void Start()
        {
        }

        /// <summary>
        /// Returns a new decoder on each call without storing it. GetSerialDecoder returns the one
        /// made by SetWriter, which is null before SetWriter runs.
        /// </summary>
        public Object CreateSerialDecoder(IRecordingWriter writer)
        {
            return new ElratroOximeterSerialDecoder(writer, this);
        }

        public Object GetSerialDecoder()
        {
            return _serialDecoder;
        }

        /// <summary>
        /// The message is stored even when the status is unchanged.
        /// </summary>
        public void SetStatus(OnlineStatus status, string message)
        {
            StatusMessage = message;
            var oldStatus = m_status;
            if (status == oldStatus)
            {
                return;
            }

            // Both decoder calls need SetWriter to have run. Moving to Disconnected calls
            // Disconnected; leaving Disconnected (for example Disconnected to Online) calls
            // Connected. m_status still holds the old status here because the assignment comes
            // later.
            if (status == OnlineStatus.Disconnected)
            {
                _serialDecoder.Disconnected();
            }
            if (status != OnlineStatus.Disconnected && m_status == OnlineStatus.Disconnected)
            {
                _serialDecoder.Connected();
            }

            // The event fires only for real changes, after the decoder has been notified.
            m_status = status;
            if (StatusChangedProperty != null)
            {
                _log.DebugFormat("StatusChanged({0}): {1}", status, ID);
                StatusChangedProperty(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, m_status, -1));
            }
        }

        #endregion ISerialDecodingDevice Implementation
    }
}
