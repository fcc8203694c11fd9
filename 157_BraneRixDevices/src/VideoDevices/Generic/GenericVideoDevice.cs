/*
 * Wraps one configurable video source (webcam, screen recording, video file or IP camera) as a
 * device. Settings are read from and written to a PropertyBag under fixed keys. When video starts,
 * the stored values are pushed onto the renderer's VideoGrabber, using only the fields that suit
 * the chosen source kind. Loading settings drops the cached recording template, so the next read
 * of RecordingTemplate rebuilds it from the current values. Errors while setting up the grabber
 * are logged, not thrown.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.Devices.Common;
using log4net;
using Lorvitor.ComponentModel.Extensions;
using VidGrab;

namespace BraneRix.Devices.VideoDevices.Generic
{
    internal class GenericVideoDevice : VideoDevice
    {
        /// <summary>
        /// Picks the branch taken in OnInitializeVideo; when the settings have no source key, it
        /// defaults to vsIPCamera.
        /// </summary>
        public VidGrab.TVideoSource VideoSource { get; private set; }

        public string VideoDeviceId { get; private set; }

        /// <summary>
        /// Input, size, subtype and analog standard default to -1 when their keys are missing, and
        /// are passed to the grabber as they are, only for the webcam source.
        /// </summary>
        public int VideoInput { get; private set; }

        public int VideoSize { get; private set; }

        public int VideoSubtype { get; private set; }

        public int AnalogVideoStandard { get; private set; }

        /// <summary>
        /// Holds the file path for vsVideoFile or the camera URL for vsIPCamera, depending on
        /// VideoSource.
        /// </summary>
        public string FileOrURL { get; private set; }

        /// <summary>
        /// When User is empty, no authentication is set on the grabber, so Password is not used.
        /// </summary>
        public string User { get; private set; }

        public string Password { get; set; }

        /// <summary>
        /// DisplayMonitor, ShowCursor and WindowName only take effect for the screen recording
        /// source.
        /// </summary>
        public int DisplayMonitor { get; set; }

        public bool ShowCursor { get; private set; }

        public string WindowName { get; set; }


        public override TimeSpan VideoDelay
        {
            get { return _videoDelay; }
        }

        public override RecordingTemplate RecordingTemplate
        {
            get
            {
                // The template is built on first read and cached; OnLoadSettings resets it to null
                // so newly loaded values show up.
                if (_template == null)
                {
                    CreateTemplate();
                }
                return _template;
            }
            set { }
        }

        void CreateTemplate()
        {
            _template = new RecordingTemplate { Name = "Generic Video Template", DeviceType = "TelmeTec.GenericVideo" };
            // Filling the template through OnSaveSettings gives it a snapshot of the settings at
            // build time, and it keeps that snapshot until the cache is cleared.
            this.OnSaveSettings(_template.Properties);
        }
        
        protected override void OnLoadSettings(PropertyBag properties)
        {
            base.OnLoadSettings(properties);

            this.SerialNumber = properties.GetString("SerialNumber", string.Empty);
            // The source is stored by enum name, matching the ToString in OnSaveSettings; a stored
            // name that is not a TVideoSource member makes Enum.Parse throw.
            this.VideoSource = (TVideoSource)Enum.Parse(typeof(TVideoSource), properties.GetString("GenericVideo.Source",TVideoSource.vsIPCamera.ToString()));
            this.VideoDeviceId = properties.GetString("GenericVideo.DeviceId", string.Empty);
            this.VideoInput = properties.GetInt("GenericVideo.Input", -1);
            this.VideoSize = properties.GetInt("GenericVideo.Size", -1);
            this.VideoSubtype = properties.GetInt("GenericVideo.Subtype",-1);
            this.AnalogVideoStandard = properties.GetInt("GenericVideo.AnalogStandard", -1);
            this.FileOrURL = properties.GetString("GenericVideo.FileOrURL", string.Empty);
            this.User = properties.GetString("User", string.Empty);
            this.Password = properties.GetString("Password", string.Empty);
            this.DisplayMonitor = properties.GetInt("GenericVideo.MonitorNumber",-1);
            this.ShowCursor = properties.GetBool("GenericVideo.ShowCursor", false);
            this.WindowName = properties.GetString("GenericVideo.WindowName", string.Empty);

            // The delay is kept as a tick count, so for example a stored 5,000,000 becomes half a
            // second.
            _videoDelay = TimeSpan.FromTicks(properties.GetInt("Video.Delay", 0));

            _template = null;
        }

        public override void LoadProperties(PropertyBag properties)
        {
            base.LoadProperties(properties);
            // Applies this class's settings after the base class has handled the same bag.
            OnLoadSettings(properties);
        }

        protected override void OnSaveSettings(PropertyBag properties)
        {
            base.OnSaveSettings(properties);

            // The keys mirror those read in OnLoadSettings, so saved values load back into the
            // same properties.
            properties["SerialNumber"] = this.SerialNumber;
            properties["GenericVideo.Source"] = this.VideoSource.ToString();
            properties["GenericVideo.DeviceId"] = this.VideoDeviceId;
            properties["GenericVideo.Input"] = this.VideoInput;
            properties["GenericVideo.Size"] = this.VideoSize;
            properties["GenericVideo.Subtype"] = this.VideoSubtype;
            properties["GenericVideo.AnalogStandard"]=this.AnalogVideoStandard;
            properties["GenericVideo.FileOrURL"] = this.FileOrURL;
            properties["User"] = this.User ;
            properties["Password"] = this.Password ;
            properties["GenericVideo.MonitorNumber"] = this.DisplayMonitor;
            properties["GenericVideo.ShowCursor"] = this.ShowCursor;
            properties["GenericVideo.WindowName"] = this.WindowName;

            // Saved as int ticks to match the GetInt read in OnLoadSettings.
            properties["Video.Delay"] = (int)_videoDelay.Ticks;
        }


        protected override void OnInitializeVideo(IVideoRenderer renderer)
        {
            try
            {

                // If the renderer's source is not a VideoGrabber, nothing is configured and no
                // error is logged.
                VideoGrabber videoGrabber = renderer.Source as VideoGrabber;
                if (videoGrabber != null)
                {
                    videoGrabber.VideoSource = this.VideoSource;
                   
                    if (this.VideoSource == TVideoSource.vsWebCam)
                    {
                        // The device index is found by matching the stored device id by name
                        // against the grabber's VideoDevicesId list.
                        videoGrabber.VideoDevice = videoGrabber.FindIndexInListByName(videoGrabber.VideoDevicesId, this.VideoDeviceId, false, true);
                  
                        videoGrabber.VideoInput = this.VideoInput;
                        videoGrabber.VideoSubtype = this.VideoSubtype;
                        videoGrabber.AnalogVideoStandard = this.AnalogVideoStandard;
                        videoGrabber.VideoSize = this.VideoSize;
                    }
                    else if (this.VideoSource == TVideoSource.vsScreenRecording)
                    {
                        videoGrabber.ScreenRecordingMonitor = this.DisplayMonitor;
                        videoGrabber.ScreenRecordingWithCursor = this.ShowCursor;

                        // The window to record is chosen by its stored name.
                        videoGrabber.SetWindowRecordingByName(this.WindowName, false);
                    }
                    else if (this.VideoSource == TVideoSource.vsVideoFile)
                    {
                        videoGrabber.VideoSource_FileOrURL = this.FileOrURL;
                        if(!string.IsNullOrEmpty(this.User))
                        {
                            videoGrabber.SetAuthentication(TAuthenticationType.atUserPassword_URLFile, this.User, this.Password);
                        }
                    }
                    else if (this.VideoSource == TVideoSource.vsIPCamera)
                    {
                        videoGrabber.IPCameraURL = this.FileOrURL;
                        // Turns on the grabber's reconnect-on-failure setting for IP cameras.
                        videoGrabber.SetIPCameraSetting(TIPCameraSetting.ipcs_ReconnectOnFailure, 1000);
                        if (!string.IsNullOrEmpty(this.User))
                        {
                            videoGrabber.SetAuthentication(TAuthenticationType.atUserPassword_IPCamera, this.User, this.Password);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so video start goes on with a grabber that may be
                // only partly set up.
                _logger.Error("Error setting up initializing video",ex);
            }
        }

        private static ILog _logger = LogManager.GetLogger(typeof(GenericVideoDevice));

        public GenericVideoDevice()
        {
            // A new device reports OK status with an empty message.
            SetStatus (OnlineStatus.OK, string.Empty);
        }

        public override string Name
        {
            get { return Strings.VideoCamera; }
        }

        public override string TypeID
        {
            // The same string is used as the template's DeviceType in CreateTemplate.
            get { return "TelmeTec.GenericVideo"; }
        }

        public override string Serial
        {
            // Comes from the "SerialNumber" setting, which is an empty string when the key is
            // missing.
            get { return SerialNumber; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.VideoCamera; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        private RecordingTemplate _template = null;

        private TimeSpan _videoDelay = TimeSpan.Zero;
    }
}
