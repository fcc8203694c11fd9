/*
 * Represents one network camera model as a VideoDevice. It holds the login, serial and address,
 * persists the login and connection details through a PropertyBag, and configures a VidGrab
 * grabber to pull the camera's stream. The audio flag arrives from the recording template in
 * OnTemplateSet and is read later by OnSaveSettings and OnInitializeVideo, so the template must be
 * set first for audio to matter. The parameterless plugin path creates instances with an empty
 * name, and the UPnP listener creates them with SerialNumber and IPAddress filled in.
 */
namespace BraneRix.Devices.AxisIPCameraDevice {
    using System;
    using System.Text;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;
    using BraneRix.DataEngine;
    using BraneRix.DataEngine.DeviceSupport;
    using BraneRix.Devices.Common;

    /// <summary>
    /// Members are unvalidated storage, so a missing IPAddress simply makes OnInitializeVideo do
    /// nothing instead of throwing.
    /// </summary>
    internal class Axis_P3364_IPCameraDevice : VideoDevice {
        #region Data Members
        private string _name;
        /// <summary>
        /// The login starts as "root", and OnLoadSettings falls back to this same value when "User"
        /// is absent.
        /// </summary>
        private string _username = "root";
        /// <summary>
        /// OnLoadSettings replaces this with the stored "Password" value or this same default, and
        /// OnSaveSettings stores it again unchanged.
        /// </summary>
        private string _password = "<camera-password>";
        #endregion // Data Members

        #region Constructors
        /// <summary>
        /// Callers shown pass string.Empty, which makes Name use the localized model string. The
        /// device reports Available immediately, with no network check.
        /// </summary>
        public Axis_P3364_IPCameraDevice(string name) {
            _name = name;

            SetStatus(OnlineStatus.Available, string.Empty);
        } // Constructor Axis_P3364_IPCameraDevice
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// The UPnP listener sets this from the description's serial number and Serial exposes it;
        /// otherwise it stays null.
        /// </summary>
        public string SerialNumber {
            get;
            set;
        } // Property SerialNumber

        public string SystemVersion {
            get;
            set;
        } // Property SystemVersion

        public string AppVersion {
            get;
            set;
        } // Property AppVersion

        public int PowerlineFilter {
            get;
            set;
        } // Property PowerlineFilter

        public bool CreateActivitySignal {
            get;
            set;
        } // Property CreateActivitySignal

        public bool RecordAudio {
            get;
            set;
        } // Property RecordAudio

        #endregion // Properties

        #region IDevice Members
        /// <summary>
        /// Gets the display name.
        /// </summary>
        public override string Name {
            get {
                // Both null and "" count as no name here.
                if (!string.IsNullOrEmpty(_name)) {
                    return _name;
                } else {
                    return CommonStrings.Strings.AxisP3364Name;
                }
            }
        } // Property Name

        /// <summary>
        /// Gets the plugin's unique identifier.
        /// </summary>
        public override string TypeID {
            // This is identical to the ID of Axis_P3364_IPCameraDevicePlugin.
            get { return "TelmeTec.AxisP3364"; }
        } // Property ID

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public override string Serial {
            get { return SerialNumber; }
        } // Property Serial

        /// <summary>
        /// Gets the version.
        /// </summary>
        public override Version Version {
            // The version is a constant 1.0.0, separate from SystemVersion and AppVersion.
            get { return new Version(1, 0, 0); }
        } // Property Version

        public override DeviceCategory Category {
            get { return DeviceCategory.VideoCamera; }
        } // Property Category
        #endregion // IDevice Members

        #region Event Handlers

        protected override void OnPopulateDeviceInfo(IDeviceInfo info) {
            info = new DeviceInfo();
            info.Serial = this.SerialNumber;
            info.Category = DeviceCategory.VideoCamera;

            info.FirmwareVersion = AppVersion;
            info.Version = SystemVersion;
            info.Name = Name;
        } // protected void OnPopulateDeviceInfo

        #endregion // Event Handlers

        #region Settings
        protected override void OnLoadSettings(PropertyBag properties) {
            // An absent key yields the field's starting default, so an empty bag restores the
            // default login.
            _username = properties.GetString("User", "root");
            _password = properties.GetString("Password", "<camera-password>");
        } // protected void OnLoadSettings

        protected override void OnSaveSettings(PropertyBag properties) {
            // The address is stored only when non-null; otherwise any IPAddress entry already in
            // the bag is kept.
            if (IPAddress != null) {
                properties["IPAddress"] = IPAddress;
            } // if

            properties["User"] = _username;
            properties["Password"] = _password;

            properties["Video.ConfigurationPath"] = string.Format("http://{0}", IPAddress);

            // The value is in 100 ns ticks cast to int: 1.1 s gives about 11,000,000 with audio
            // and 0.1 s about 1,000,000 without.
            if (RecordAudio) {
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(1.1f).Ticks;
            }
            else {
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(0.1f).Ticks;
            }
        } // protected void OnSaveSettings
        #endregion // Settings

        #region Device Initialization
        protected override void OnInitializeVideo(IVideoRenderer renderer) {
            // Any source that is not a VideoGrabber becomes null here and skips all configuration.
            VidGrab.VideoGrabber grabber = renderer.Source as VidGrab.VideoGrabber;

            if (grabber != null && !string.IsNullOrEmpty(IPAddress)) {
                if (RecordAudio == true) {
                    grabber.IPCameraURL = "rtsp://" + IPAddress + "/axis-media/media.amp";
                }
                else {
                    grabber.IPCameraURL = "http://" + IPAddress + "/mjpg/video.mjpg";
                }

                // Rendering and recording of audio are both tied to RecordAudio, so they match the
                // URL choice.
                grabber.AudioDeviceRendering = RecordAudio; //eg playback audio
                grabber.AudioRecording = RecordAudio; //or recording the audio

                // Authentication uses whatever login OnLoadSettings left in the fields, or their
                // initial defaults.
                grabber.SetAuthentication(VidGrab.TAuthenticationType.at_StreamingUrl, _username, _password);
                grabber.VideoSource = VidGrab.TVideoSource.vs_IPCamera;
            }
        } // protected void OnInitializeVideo

        protected override void OnTemplateSet() {
            // The base handler runs before the template values are copied, so those values win.
            base.OnTemplateSet();

            // Without a template, CreateActivitySignal and RecordAudio keep their current values.
            if (RecordingTemplate != null) {
                PropertyBag templateProperties = RecordingTemplate.Properties;
                // A key is copied only when ValueExists with typeof(bool) confirms it; otherwise
                // the flag is unchanged.
                if (templateProperties.ValueExists("video_generatesignal", typeof(bool))) {
                    CreateActivitySignal = (bool)templateProperties["video_generatesignal"];
                }

                if (templateProperties.ValueExists("Video.RecordAudio", typeof(bool))) {
                    RecordAudio = (bool)templateProperties["Video.RecordAudio"];
                }
            }
        } // protected void OnTemplateSet
        #endregion // Device Initialization
    } // class Axis_P3364_IPCameraDevice
} // namespace BraneRix.Devices.AxisIPCameraDevice
