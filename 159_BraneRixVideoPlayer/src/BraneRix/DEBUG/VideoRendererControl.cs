/*
 * Hosts a video grabber that records one device channel to a file and shows it in a WinForms
 * control with mouse-drag panning when zoomed. InitializeRecording must run first to supply the
 * recording, device and channel. StartRecording then builds the grabber, configures it from the
 * device's recording template and starts it in a held state behind a progress indicator. When the
 * grabber raises its ready event, the held recording is resumed, unless the recording is in
 * preview mode, and a realtime part is added to the channel. StopRecording only acts after that
 * ready event, and it unwires the grabber's events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ApplicationModel;
using BraneRix.UI.Forms;
using BraneRix.WMediaEditor;
using VidGrab;

namespace BraneRix.DEBUG
{
    /// <summary>
    /// Kept out of the designer toolbox; instances are created and driven through IVideoRenderer.
    /// </summary>
    [DesignTimeVisible(false)]
    public class VideoRendererControl : System.Windows.Forms.UserControl, IVideoRenderer
    {
        private IMediaChannel _channel;
        private IDevice _device;
        private string _fileName = null;
        private StringBuilder _builder = null;
        /// <summary>
        /// Set only by the grabber's ready-to-start event and cleared by StopRecording; it gates
        /// both StopRecording and ResumeRecording.
        /// </summary>
        private volatile bool _readyToStart = false;
        /// <summary>
        /// True between a mouse-down on a zoomed picture and the next mouse-up; while true, mouse
        /// moves pan the zoom centre.
        /// </summary>
        private bool _capturing = false;
        /// <summary>
        /// Screen cursor position at the start of a pan drag; move deltas are measured from it.
        /// </summary>
        private Point _startLocation = Point.Empty;
        /// <summary>
        /// Zoom centre at the start of a pan drag; the new centre is this minus the cursor delta.
        /// </summary>
        private Point _startZoomLocation = Point.Empty;
        private bool _selected = false;
        private bool _calledFromReadyToRecord = false;
        private IRecording _recording = null;
        /// <summary>
        /// Part registered on the channel when recording actually resumes; StopRecording stops its
        /// updates and clears it.
        /// </summary>
        private MediaRealtimePart _part = null;
        private VideoGrabber _videoGrabber = null;
        private RecordingTemplate _recordingTemplate = null;
        private TimeSpan _videoDelay;
        private System.ComponentModel.IContainer components = null;
        private LightIndefiniteProgress _progressControl;

        public VideoRendererControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores its arguments and creates a fresh log buffer; nothing starts until
        /// StartRecording.
        /// </summary>
        public void InitializeRecording(IRecording recording, IDevice device, IMediaChannel channel)
        {
            _recording = recording;
            _channel = channel;
            _device = device;

            _builder = new StringBuilder();
        }

        public void StartRecording()
        {
            // Without all three inputs from InitializeRecording, no grabber is created and the
            // call does nothing.
            if (_recording is null || _channel is null || _device is null)
            {
                return;
            }

            _recordingTemplate = _device.RecordingTemplate;

            // start the wait dialog
            _progressControl.Visible = true;
            _progressControl.Start();

            // The file name is fixed here and reused by ResumeRecording, so the part added to the
            // channel points at the file the grabber writes.
            _fileName = VideoUtilities.GetVideoFileName(_recording.Location.Directory, _channel);
            // The Video.Delay property is read as ticks of 100 ns, so a value of 5,000,000 gives a
            // delay of 0.5 s.
            _videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));

            _videoGrabber = new VideoGrabber{Dock = DockStyle.Fill};
            _videoGrabber.OnLog += _videoGrabber_OnLog;
            _videoGrabber.LicenseString = "<VIDEOGRABBER_APP_LICENSE>"; // This is the license code for the application
            _videoGrabber.LicenseString = "<VIDEOGRABBER_SDK_LICENSE>"; // The SDK license string. This allow the use of RTSP.

            Controls.Add(_videoGrabber);
            // Handlers are attached before InternalStartRecording so the ready-to-start event
            // raised by the grabber's start is not missed.
            WireUpVideoGrabber();
            InternalStartRecording();
        }

        private void _videoGrabber_OnLog(object sender, TOnLogEventArgs e)
        {
        }

        /// <summary>
        /// Applies every grabber setting, then starts it with recording held until
        /// video_OnRecordingReadyToStart resumes it.
        /// </summary>
        private void InternalStartRecording()
        {
            _videoGrabber.Display_AspectRatio = TAspectRatio.ar_Box; // Keep the aspect ratio
            // InitializeVideo subscribers run at this point, so any grabber settings assigned
            // after this call override what a subscriber sets for the same properties.
            OnInitialize();
            _videoGrabber.TranslateMouseCoordinates = false;   // we will handle zoom with mouse. See MouseDown and MouseUp events.

            _videoGrabber.RecordingFileName = _fileName; // The object knows the container to use by the extension.
            _videoGrabber.RecordingMethod = TRecordingMethod.rm_ASF;   // Impose a specific encoding to the stream

            _videoGrabber.ASFProfileVersion = TASFProfileVersion.WMProfile_V80; // The profile will bse the lastest version

            // Yields empty when the template names no profile and null when the named file is
            // missing; both cases take the else branch.
            var profilePath = GetMediaPofilePath();

            // set the video resolution
            if (!string.IsNullOrEmpty(profilePath))
            {
                _videoGrabber.ASFProfileFromCustomFile = profilePath;

                var profile = MediaProfile.Load(profilePath);

                // If the profile file cannot be loaded, the audio settings are left as the grabber
                // already has them.
                if (profile != null)
                {
                    if (profile.HasStreamType(MediaStream.StreamType.Audio))
                    {
                        _videoGrabber.AudioRecording = true; // Also record the sound
                        _videoGrabber.AudioDeviceRendering = true; // Also renders the audio (it can be mute with MuteAudioRendering)
                    }
                    else
                    {
                        _videoGrabber.AudioRecording = false;
                        _videoGrabber.AudioDeviceRendering = false;
                    }
                }
            }
            else
            {
                // When the template lacks these keys, the -1 defaults are passed to the grabber
                // unchanged.
                _videoGrabber.ASFVideoFrameRate = InternalFrameRate;

                _videoGrabber.ASFVideoWidth = InternalWidth;
                _videoGrabber.ASFVideoHeight = InternalHeight;

                _videoGrabber.AudioRecording = InternalRecordAudio; // Also record the sound
                _videoGrabber.AudioDeviceRendering = InternalRecordAudio; // Also renders the audio (it can be mute with MuteAudioRendering)
            }

            _videoGrabber.VideoProcessing_FlipHorizontal = InternalMirror;
            _videoGrabber.VideoProcessing_FlipVertical = InternalFlip;

            _videoGrabber.VideoRenderer = TVideoRenderer.vr_AutoSelect;    // Let the renderer be selected automatically

            _videoGrabber.HoldRecording = true;    //Wait until ResumeRecording is called
            _videoGrabber.BackgroundColor = 13882323;            //Set a  gray background
            _videoGrabber.AudioVolume = 65535;  //start with full volume
            _videoGrabber.MuteAudioRendering = true;        //don't want to hear the sound from the recorder device

            _videoGrabber.OpenURLAsync = true; // Opening a stream is asynchronous

            // With RTSP streams, the underlying images can be delayed
            _videoGrabber.SetHeaderAttribute(THeaderAttribute.Description,
                DeviceClock.Now.AddSeconds(1.6d).Add(_videoDelay).ToCompactISOString(true));

            _videoGrabber.StartRecording();  // start recording, but stop as soon the first video frame is ready to record
        }

        public void StopRecording()
        {
            // Before the grabber reports ready, a stop request is ignored and the grabber keeps
            // running.
            if (!_readyToStart)
            {
                return;
            }

            if (_videoGrabber is null)
            {
                return;
            }

            // Cleared first so a later ResumeRecording call does nothing after the stop.
            _readyToStart = false;
            _videoGrabber.StopRecording();
            UnwireVideoGrabber();

            if (_part != null)
            {
                _part.StopUpdate();
                _part = null;
            }
        }

        public object Source => _videoGrabber;

        public int ChannelNumber => _channel?.ChannelNumber ?? 0;

        public VideoStatus Status { get; set; }
        public TimeSpan CameraOffset { get; set; }
        public StringBuilder Log => _builder;

        public IMediaChannel Channel => _channel;
        public IDevice Device => _device;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (value == _selected) { return; }
                _selected = value;
                Invalidate();
            }
        }

        public event EventHandler<VideoRendererEventArgs> InitializeVideo;
        public event EventHandler<VideoErrorEventArgs> VideoError;
        public event EventHandler OnVideoMouseDown;
        public event EventHandler OnVideoVisibleChanged;

        private void OnInitialize()
        {
            if (InitializeVideo != null)
            {
                InitializeVideo(this, new VideoRendererEventArgs(_channel, this));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_videoGrabber != null)
            {
                // Insets the grabber by one pixel on each side; a 200x100 control places it at
                // (1,1) with size 198x98.
                _videoGrabber.SetLocation(1, 1, Width - 2, Height - 2);
            }
        }

        private void grabber_OnMouseMove(object sender, TOnVideoMouseMoveEventArgs e)
        {
            if (_videoGrabber is null)
            {
                return;
            }

            // ZoomCoeff uses 1000 for a factor of 1.0, so panning works only while zoomed in
            // beyond that.
            if (_videoGrabber.ZoomCoeff > 1000 && _capturing) // only available if the user has zoomed the picture
            {
                var pt = Cursor.Position;
                var deltaX = pt.X - _startLocation.X;
                var deltaY = pt.Y - _startLocation.Y;

                // The centre is clamped to half the video size each way; with a 640-wide video,
                // the limit is ±320, and a centre of 100 dragged 50 px right becomes 50.
                var xLimit = _videoGrabber.VideoWidth / 2;
                var yLimit = _videoGrabber.VideoHeight / 2;

                _videoGrabber.ZoomXCenter = Math.Max(-xLimit, Math.Min(xLimit, _startZoomLocation.X - deltaX));
                _videoGrabber.ZoomYCenter = Math.Max(-yLimit, Math.Min(yLimit, _startZoomLocation.Y - deltaY));
            }
        }

        private void grabber_OnMouseUp(object sender, TOnVideoMouseUpDownEventArgs e)
        {
            if (_videoGrabber is null)
            {
                return;
            }

            _videoGrabber.Cursor = Cursors.Default;
            _capturing = false;
            _startLocation = Point.Empty;
        }

        private void grabber_OnMouseDown(object sender, TOnVideoMouseUpDownEventArgs e)
        {
            if (_videoGrabber is null)
            {
                return;
            }

            Focus();
            if (_videoGrabber.ZoomCoeff > 1000) // only available if the user has zoomed the picture
            {
                Cursor = Cursors.SizeAll;
                _capturing = true;
                _startLocation = new Point(e.x, e.y);
                // The drag origin ends up in screen coordinates, matching Cursor.Position read in
                // grbber_OnMouseMove.
                _startLocation = Cursor.Position;
                _startZoomLocation = new Point(_videoGrabber.ZoomXCenter, _videoGrabber.ZoomYCenter);
            }
            if (OnVideoMouseDown != null) { OnVideoMouseDown(this, EventArgs.Empty); }
        }

        public RenderingMode Mode
        {
            // Always reports Recording, and the setter ignores what it is given.
            get { return RenderingMode.Recording; }
            set {}
        }

        public double AudioVolume
        {
            // Maps the grabber's 0–65535 range to 0.0–1.0; with no grabber, 1.0 is reported.
            get { return _videoGrabber != null ? _videoGrabber.AudioVolume / 65535.0 : 1.0; }
            set
            {
                if (_videoGrabber != null)
                    _videoGrabber.AudioVolume = (int)(Math.Max(0.0, Math.Min(1.0, value)) * 65535.0);
            }
        }
        public bool MuteAudio
        {
            // Reports muted when no grabber exists yet.
            get { return _videoGrabber is null || _videoGrabber.MuteAudioRendering; }
            set { if (_videoGrabber != null) _videoGrabber.MuteAudioRendering = value; }
        }

        public bool Flip
        {
            get { return _videoGrabber != null && _videoGrabber.VideoProcessing_FlipVertical; }
            set { if (_videoGrabber != null) _videoGrabber.VideoProcessing_FlipVertical = value; }
        }
        public bool Mirror
        {
            get { return _videoGrabber != null && _videoGrabber.VideoProcessing_FlipHorizontal; }
            set { if (_videoGrabber != null) _videoGrabber.VideoProcessing_FlipHorizontal = value; }
        }

        public double Zoom
        {
            get { return _videoGrabber != null ? _videoGrabber.ZoomCoeff / 1000.0 : 1.0; }
            // Stored in thousandths: a zoom of 1.5 becomes a ZoomCoeff of 1500, and reading it
            // back gives 1.5.
            set { if (_videoGrabber != null) _videoGrabber.ZoomCoeff = (int)(value * 1000.0); }
        }
        public int ZoomXCenter
        {
            get { return _videoGrabber != null ? _videoGrabber.ZoomXCenter : 0; }
            set { if (_videoGrabber != null) _videoGrabber.ZoomXCenter = value; }
        }
        public int ZoomYCenter
        {
            get { return _videoGrabber != null ? _videoGrabber.ZoomYCenter : 0; }
            set { if (_videoGrabber != null) _videoGrabber.ZoomYCenter = value; }
        }

        public void SetSyncTime(DateTime syncTime)
        {
        }

        /// <summary>
        /// Must stay in step with UnwireVideoGrabber so that StopRecording detaches each handler
        /// added here.
        /// </summary>
        private void WireUpVideoGrabber()
        {
            _videoGrabber.OnMouseMove += grabber_OnMouseMove;
            _videoGrabber.OnMouseDown += grabber_OnMouseDown;
            _videoGrabber.OnMouseUp += grabber_OnMouseUp;
            _videoGrabber.OnLog += video_OnLog;
            _videoGrabber.OnRecordingReadyToStart += video_OnRecordingReadyToStart;
            _videoGrabber.VisibleChanged += video_VisibleChanged;
            _videoGrabber.OnPlayerEndOfStream += video_OnPlayerEndOfStream;
        }
        private void UnwireVideoGrabber()
        {
            _videoGrabber.OnMouseMove -= grabber_OnMouseMove;
            _videoGrabber.OnMouseDown -= grabber_OnMouseDown;
            _videoGrabber.OnMouseUp -= grabber_OnMouseUp;
            _videoGrabber.OnLog -= video_OnLog;
            _videoGrabber.OnRecordingReadyToStart -= video_OnRecordingReadyToStart;
            _videoGrabber.VisibleChanged -= video_VisibleChanged;
            _videoGrabber.OnPlayerEndOfStream -= video_OnPlayerEndOfStream;
        }

        private void video_OnPlayerEndOfStream(object sender, EventArgs e)
        {
        }

        private void video_VisibleChanged(object sender, EventArgs e)
        {
            if (OnVideoVisibleChanged != null)
            {
                OnVideoVisibleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hides the wait indicator once the grabber can record; in preview mode the recording is
        /// left held.
        /// </summary>
        private void video_OnRecordingReadyToStart(object sender, EventArgs e)
        {
            _readyToStart = true;
            _progressControl.Stop();
            _progressControl.Visible = false;

            if (!_recording.PreviewMode)
            {
                ResumeRecording();
            }
        }

        private void ResumeRecording()
        {
            // Only the ready event sets the flag, so this does nothing before that event or after
            // StopRecording.
            if (_readyToStart == false)
            {
                return;
            }

            var videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));
            // The part's start time is the device clock moved back by the configured delay; the
            // part is added and the index file updated before the grabber resumes writing.
            _part = new MediaRealtimePart(_fileName, DeviceClock.Now - videoDelay);
            _channel.Parts.Add(_part);
            VideoUtilities.UpdateVideoIndexFile(_recording);

            _videoGrabber.ResumeRecording();
        }

        private void video_OnLog(object sender, TOnLogEventArgs e)
        {
            // Each grabber log line is kept as "[severity] message" in the buffer exposed by Log.
            _builder.AppendLine($"[{e.severity}] {e.infoMsg}");
        }

        /// <summary>
        /// Reads the profile file name from the template, or returns empty when there is no
        /// template or the value is not a string.
        /// </summary>
        private string InternalMediaProfile =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Profile", typeof (string))
                ? (string) _recordingTemplate.Properties["Video.Profile"]
                : string.Empty;

        private string GetMediaPofilePath()
        {
            var mediaProfile = InternalMediaProfile;
            if (string.IsNullOrEmpty(mediaProfile))
            {
                return string.Empty;
            }
            var profilePath = System.IO.Path.Combine(PathInfo.VideoProfilePath, mediaProfile);
            // Relative profile names are resolved under the video profile folder; a missing file
            // yields null, not empty.
            return System.IO.File.Exists(profilePath) ? profilePath : null;
        }

        /// <summary>
        /// Each template setting below is read only when the key exists with the expected type;
        /// otherwise the default applies: audio on, size and frame rate -1, and no mirror or flip.
        /// </summary>
        private bool InternalRecordAudio =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.RecordAudio", typeof (bool))
                ? (bool) _recordingTemplate.Properties["Video.RecordAudio"]
                : true;

        private int InternalHeight =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Height", typeof (int))
                ? (int) _recordingTemplate.Properties["Video.Height"]
                : -1;
        private int InternalWidth =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Width", typeof(int))
                ? (int)_recordingTemplate.Properties["Video.Width"]
                : -1;
        private double InternalFrameRate =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Framerate", typeof(double))
                ? (double)_recordingTemplate.Properties["Video.Framerate"]
                : -1;

        private bool InternalMirror =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Mirror", typeof (bool))
                ? (bool) _recordingTemplate.Properties["Video.Mirror"]
                : false;

        private bool InternalFlip =>
            _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Flip", typeof (bool))
                ? (bool) _recordingTemplate.Properties["Video.Flip"]
                : false;

        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the grabber is a child control in
            // Controls.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoRendererControl));
            this._progressControl = new LightIndefiniteProgress();
            this.SuspendLayout();
            // 
            // _progressControl
            // 
            resources.ApplyResources(this._progressControl, "_progressControl");
            this._progressControl.ForeColor = System.Drawing.Color.White;
            this._progressControl.Name = "_progressControl";
            // 
            // VideoRendererControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._progressControl);
            this.Name = "VideoRendererControl";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The explicit interface member forwards to the control's own Visible property.
        /// </summary>
        bool IVideoRenderer.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }
    }
}
