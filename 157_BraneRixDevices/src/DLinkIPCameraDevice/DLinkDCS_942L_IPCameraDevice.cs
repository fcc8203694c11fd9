/*
 * Represents one network camera model as a VideoDevice. It holds its login and identity, saves and
 * restores connection details through a PropertyBag, and configures a VidGrab grabber for the
 * camera's stream. OnTemplateSet pulls the audio flag from the recording template, and both
 * OnSaveSettings and OnInitializeVideo read it, so the template needs to be in place before they
 * run. Structure and flow match DLinkDCS_2132L_IPCameraDevice; only the model name, type
 * identifier and RTSP path differ.
 */
namespace BraneRix.Devices.DLinkIPCameraDevice {
    using System;
    using System.Text;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;
    using BraneRix.DataEngine;
    using BraneRix.DataEngine.DeviceSupport;
    using BraneRix.Devices.Common;
    using BraneRix.CommonStrings;

    /// <summary>
    /// Storage here is unchecked; without a non-empty IPAddress, OnInitializeVideo configures
    /// nothing.
    /// </summary>
    internal class DLinkDCS_942L_IPCameraDevice : VideoDevice {
        #region Data Members
        private string _name;
        /// <summary>
        /// The login starts as "admin", which is also the fallback in OnLoadSettings for a missing
        /// "User" key.
        /// </summary>
        private string _username = "admin";
        /// <summary>
        /// This is overwritten by the stored "Password" value or the same initial value in
        /// OnLoadSettings, and saved back as is.
        /// </summary>
        private string _password = "";
        #endregion // Data Members

        #region Constructors
        /// <summary>
        /// A null or empty name leaves Name to use the localized model string. The device reports
        /// Available right away, without any network call.
        /// </summary>
        public DLinkDCS_942L_IPCameraDevice(string name) {
            _name = name;

            SetStatus(OnlineStatus.Available, string.Empty);
        } // Constructor DLinkDCS_942L_IPCameraDevice

        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Serial exposes this value; it is null until assigned.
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
                // Null and "" both lead to the localized fallback name.
                if (!string.IsNullOrEmpty(_name)) {
                    return _name;
                } else {
                    return CommonStrings.Strings.DLinkDCS942LIPCAmera;
                }
            }
        } // Property Name

        /// <summary>
        /// Gets the plugin's unique identifier.
        /// </summary>
        public override string TypeID {
            // This is the type identifier for this class, distinct from the 2132L class's string.
            get { return "TelmeTec.DLinkDCS942L"; }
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
            // The version is always 1.0.0, not taken from SystemVersion or AppVersion.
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
            // Absent keys reset the fields to their starting values.
            _username = properties.GetString("User", "admin");
            _password = properties.GetString("Password", "");
        } // protected void OnLoadSettings

        protected override void OnSaveSettings(PropertyBag properties) {
            // A null address is not written, so any IPAddress entry already in the bag survives
            // the save.
            if (IPAddress != null) {
                properties["IPAddress"] = IPAddress;
            } // if

            properties["User"] = _username;
            properties["Password"] = _password;

            properties["Video.ConfigurationPath"] = string.Format("http://{0}", IPAddress);

            // The value is in 100 ns ticks stored as int: 10,000,000 for 1.0 s with audio, about
            // 1,000,000 for 0.1 s without.
            if (RecordAudio) {
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(1.0f).Ticks;
            }
            else {
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(0.1f).Ticks;
            }

        } // protected void OnSaveSettings
        #endregion // Settings

        #region Device Initialization
        protected override void OnInitializeVideo(IVideoRenderer renderer) {
            // A non-VideoGrabber source yields null and skips all grabber setup.
            VidGrab.VideoGrabber grabber = renderer.Source as VidGrab.VideoGrabber;

            if (grabber != null && !string.IsNullOrEmpty(IPAddress)) {
                if (RecordAudio == true) {
                    grabber.IPCameraURL = "rtsp://" + IPAddress + "/play1.sdp";
                }
                else {
                    grabber.IPCameraURL = "http://" + IPAddress + "/video/mjpg.cgi";
                }

                // Audio playback and audio capture both mirror RecordAudio, matching the chosen
                // URL.
                grabber.AudioDeviceRendering = RecordAudio; //eg playback audio
                grabber.AudioRecording = RecordAudio; //or recording the audio

                // The login used is whatever OnLoadSettings stored, or the field initializers if
                // it never ran.
                grabber.SetAuthentication(VidGrab.TAuthenticationType.at_StreamingUrl, _username, _password);
                grabber.VideoSource = VidGrab.TVideoSource.vs_IPCamera;
            }
        } // protected void OnInitializeVideo

        protected override void OnTemplateSet() {
            // The base handler runs first, and the template values copied after it override the
            // flags.
            base.OnTemplateSet();

            // If there is no template, both flags keep their current values.
            if(RecordingTemplate != null) {
                PropertyBag templateProperties = RecordingTemplate.Properties;
                // A flag is updated only when ValueExists with typeof(bool) reports the key;
                // otherwise it stays as it is.
                if (templateProperties.ValueExists("video_generatesignal", typeof(bool))) {
                    CreateActivitySignal = (bool)templateProperties["video_generatesignal"];
                }

                if (templateProperties.ValueExists("Video.RecordAudio", typeof(bool))) {
                    RecordAudio = (bool)templateProperties["Video.RecordAudio"];
                }
            }
        } // protected void OnTemplateSet
        #endregion // Device Initialization
    } // class DLinkDCS_942L_IPCameraDevice
} // namespace BraneRix.Devices.DLinkIPCameraDevice
