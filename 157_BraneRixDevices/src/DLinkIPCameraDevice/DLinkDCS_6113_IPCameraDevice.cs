/*
 * Represents one networked camera as a video device. Discovery or stored information fills its
 * address, serial and versions, and the recording template sets the audio and activity-signal
 * flags. Settings carry the login and stream delay through a property bag, and video setup points
 * a grabber at the camera's RTSP stream. RecordAudio is read both when saving and when starting
 * video, so a template set before those calls decides the stored delay and whether audio is
 * captured.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.DLinkIPCameraDevice
{
    internal class DLinkDCS_6113_IPCameraDevice : BraneRix.Devices.Common.VideoDevice
    {
        private string _name;
        private string _username = "admin";
        private string _password = "";

        public DLinkDCS_6113_IPCameraDevice(string name)
        {
            _name = name;

            // A new camera starts marked as not found.
            SetStatus(OnlineStatus.NotFound, string.Empty);
        }

        public string SerialNumber { get; set; }
        public string SystemVersion { get; set; }
        public string AppVersion { get; set; }
        public int PowerlineFilter { get; set; }
        public bool CreateActivitySignal { get; set; }
        public bool RecordAudio { get; set; }

        public override string Name
        {
            // A null or empty name, such as the one the plugin's parameterless factory passes,
            // falls back to the shared localized camera name.
            get { if (!string.IsNullOrEmpty(_name)) return _name; return Strings.DLink6113CameraName; }
        }

        public override string TypeID
        {
            // Same string as the ID of the 6113 plugin.
            get { return "TelmeTec.DLinkDCS6113"; }
        }

        public override string Serial
        {
            // Null until discovery or the caller assigns SerialNumber.
            get { return SerialNumber; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }            
   

        public override DeviceCategory Category
        {
            get { return DeviceCategory.VideoCamera; }
        }

        protected override void OnPopulateDeviceInfo(IDeviceInfo info)
        {
            info = new DeviceInfo();

            info.Serial = SerialNumber;
            info.Category = DeviceCategory.VideoCamera;
            info.FirmwareVersion = AppVersion;
            info.Version = SystemVersion;            
            info.Name = Name;
        }

        protected override void OnLoadSettings(PropertyBag properties)
        {
            // Missing keys fall back to the same values the fields start with.
            _username = properties.GetString("User", "admin");
            _password = properties.GetString("Password", "");
        }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            // The address key is written only when an address is known, but the configuration path
            // below is written either way.
            if (IPAddress != null)
                properties["IPAddress"] = IPAddress;

            properties["User"] = _username;
            properties["Password"] = _password;
            properties["Video.ConfigurationPath"] = string.Format("http://{0}", IPAddress);

            // The delay is stored as ticks in an int: one second is 10,000,000 ticks with audio
            // and 0.1 s is 1,000,000 without, both well inside int range.
            if (RecordAudio)
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(1.0).Ticks;
            else
                properties["Video.Delay"] = (int)TimeSpan.FromSeconds(0.1).Ticks;
        }

        protected override void OnInitializeVideo(IVideoRenderer renderer)
        {
            var grabber = renderer.Source as VidGrab.VideoGrabber;
            // Leaves the renderer untouched when its source is not a VideoGrabber or no address is
            // set.
            if (grabber == null || string.IsNullOrEmpty(IPAddress))
                return;

            grabber.IPCameraURL = "rtsp://" + IPAddress + "/live.sdp";
            // Audio playback and audio recording both follow RecordAudio, the flag the template
            // sets.
            grabber.AudioDeviceRendering = RecordAudio;
            grabber.AudioRecording = RecordAudio;
            grabber.SetAuthentication((VidGrab.TAuthenticationType)1, _username, _password);
            grabber.VideoSource = VidGrab.TVideoSource.vs_IPCamera;
        }

        protected override void OnTemplateSet()
        {
            base.OnTemplateSet();

            if (RecordingTemplate != null)
            {
                var bag = RecordingTemplate.Properties;
                // Each flag changes only when the template holds a bool under that key; otherwise
                // the earlier value stays, and a bool property starts false.
                if (bag.ValueExists("video_generatesignal", typeof(bool)))
                    CreateActivitySignal = (bool)bag["video_generatesignal"];

                if (bag.ValueExists("Video.RecordAudio", typeof(bool)))
                    RecordAudio = (bool)bag["Video.RecordAudio"];
            }

        }
    }
}
