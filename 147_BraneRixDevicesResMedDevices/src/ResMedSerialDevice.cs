/*
 * Feeds serial packages from a flow generator adapter into a recording through a
 * ResMedSerialDecoder, and tells subscribers when its online status changes. The constructor
 * builds a recording template with no address. OnLoadSettings reads the BluetoothAddress property
 * and rebuilds the template. SetWriter then creates the decoder with whatever address has been
 * loaded so far, so settings must be loaded first for the address to reach it. SetWriter must also
 * run before any Parse call, because Parse hands each timestamped package to that decoder.
 */
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedSerialDevice : BraneRix.DataEngine.DeviceSupport.DeviceBase, IOnlineDevice, ISerialDecodingDevice
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ResMedSerialDevice));

        

        /// <summary>
        /// Adapter address taken from the BluetoothAddress setting. It stays null until
        /// OnLoadSettings finds a string value under that key.
        /// </summary>
        private string _bda = null;
        

        /// <summary>
        /// Created by SetWriter and null before then. Parse needs it to be set before the first
        /// timestamped package arrives.
        /// </summary>
        private ResMedSerialDecoder _serialDecoder;

        private OnlineStatus _status;

        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;



        public override string Name
        {
            get { return Strings.ResMedSetrialAdapter; }
        }

        public override string TypeID
        {
            get { return "TelmeTec.ResMedSerialAdapter"; }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Flowgenerator; }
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

        TimeSpan? IOnlineDevice.DataTimeout
        {
            get { return DataTimeout; }
        }

        public OnlineStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public override RecordingTemplate RecordingTemplate
        {
            get
            {
                return base.RecordingTemplate;
            }
            // Assignments are ignored. The template changes only through CreateSPPTemplate, which
            // writes base.RecordingTemplate directly.
            set
            {
            }
        }
        
        public ResMedSerialDevice()
            : base()
        {
            CreateSPPTemplate();
            _status = Lorvitor.ComponentModel.OnlineStatus.Unknown;
        }

        public void SetWriter(IRecordingWriter writer)
        {
            SetStatus(Lorvitor.ComponentModel.OnlineStatus.Initializing, "");
            _serialDecoder = new ResMedSerialDecoder(_bda, writer, TypeID);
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

        public void Parse(Lorvitor.ComponentModel.SerializedPackage package)
        {
            // The first package switches status to Online and raises StatusChanged once. Later
            // packages skip the call while the status stays Online.
            if (_status != Lorvitor.ComponentModel.OnlineStatus.Online)
            {
                SetStatus(Lorvitor.ComponentModel.OnlineStatus.Online, "");
            }
        
            // Packages without a timestamp are dropped, although they have still marked the device
            // Online.
            if (package.TimeStamp != null)
                _serialDecoder.ProcessPackage(-1, package.Data, package.TimeStamp.Value);

        }

        public void Parse(JsonSerializedPackage package)
        {
            
        }

        /// <summary>
        /// Returns a new decoder on each call without storing it. GetSerialDecoder keeps returning
        /// the decoder created by SetWriter.
        /// </summary>
        public object CreateSerialDecoder(IRecordingWriter writer)
        {           

            return new ResMedSerialDecoder(_bda, writer, TypeID);
        }

        public object GetSerialDecoder()
        {
            return _serialDecoder;
        }

        public void SetStatus(OnlineStatus status, string message)
        {
            OnlineStatus oldStatus = _status;
            _status = status;
            StatusMessage = message;

            // Status and message are stored even when nobody subscribes. Only the log line and the
            // event depend on a subscriber being present.
            if (StatusChanged != null)
            {
                _logger.DebugFormat("Setting Elratro status to : {0}, ID : {1} ", status, ID);
                StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, oldStatus, _status, -1));
            }
        }

        private void CreateSPPTemplate()
        {
            base.RecordingTemplate = ResMedUtilities.GetSPPRecordingTemplate(TypeID, Name, _bda, string.Empty);
        }

        /// <summary>
        /// Base settings load first. The template is rebuilt even when no address is present, in
        /// which case it keeps the null or previously loaded address.
        /// </summary>
        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);

            if (properties.ValueExists("BluetoothAddress", typeof(string)))
            {
                _bda = (string)properties["BluetoothAddress"];
            }
            CreateSPPTemplate();

        }

    }
}
