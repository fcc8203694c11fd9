/*
 * Plays back a channel's recorded video inside a VidGrab VideoGrabber control, keeping the
 * displayed frame in step with an external clock. Initialize must run first: it stores the
 * grabber, channel and recording, configures the control and hooks its mouse and visibility
 * events. SetSyncTime then drives playback, using InitializeSegment to open the part file whose
 * time range holds the requested timestamp and seeking to the offset within it. When zoomed in,
 * the mouse handlers share the capture fields to pan the zoom centre by dragging. Context-menu
 * dialogs can shift part start times and rewrite the recording's index file, and the remaining
 * properties map player settings to simple ranges.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using System.Drawing;
using VidGrab;
using BraneRix.DEBUG;

namespace BraneRix.VideoPlayer
{
    public class VideoRenderer : IVideoRenderer, IDisposable
    {
        public event EventHandler<VideoRendererEventArgs> InitializeVideo;
        public event EventHandler<VideoErrorEventArgs> VideoError;
        public event EventHandler OnVideoMouseDown;
        public event EventHandler OnVideoVisibleChanged;

        /// <summary>
        /// Only ever set by the constructor; passed to the properties dialog and exposed as
        /// ChannelNumber.
        /// </summary>
        int _channelIndex = -1;

        public VideoRenderer(Int32 channelIndex)
        {
            _channelIndex = channelIndex;
        }

        public VidGrab.VideoGrabber VideoGrabber { get; private set; }

        public IRecording Recording { get; private set; }

        public IMediaChannel Channel { get; private set; }

        public IMediaPart ActivePart { get { return _activeSegment; } }

        IMediaPart _activeSegment;
        RenderingMode _renderingMode;

        /// <summary>
        /// The setter does nothing, not even storing the value, while no grabber is set. Paused
        /// pauses the player only if it is neither paused nor stopped, and File starts it only if
        /// it is not already playing. Any other mode is just stored.
        /// </summary>
        public RenderingMode Mode
        {
            get { return _renderingMode; }
            set
            {
                if (VideoGrabber == null) return;
                if (value == _renderingMode) return;
                if (value == RenderingMode.Paused && VideoGrabber.PlayerState != TPlayerState.ps_Paused 
                    && VideoGrabber.PlayerState != TPlayerState.ps_Stopped)
                {
                    VideoGrabber.PausePlayer();
                }
                else if (value == RenderingMode.File && VideoGrabber.PlayerState != TPlayerState.ps_Playing)
                {
                    VideoGrabber.RunPlayer();
                }
                _renderingMode = value;
            }
        }

        /// <summary>
        /// Must be called before playback or the context menu can work. AutoStartPlayer is off, so
        /// the player only runs when InitializeSegment or the Mode setter starts it. The volume
        /// starts at 0.
        /// </summary>
        public void Initialize(VidGrab.VideoGrabber grabber, IMediaChannel channel, IRecording recording)
        {
            Channel = channel;
            VideoGrabber = grabber;
            Recording = recording;
            grabber.Dock = DockStyle.Fill;
            grabber.PlayerAudioRendering = true;
            grabber.AudioVolume = 0;
            grabber.AutoStartPlayer = false;
            grabber.TranslateMouseCoordinates = false;
            // The menu is built once, here, so the Mode at this moment decides whether the
            // synchronize item appears; later Mode changes do not rebuild it.
            grabber.ContextMenu = CreateContextMenu();
            grabber.Display_AspectRatio = VidGrab.TAspectRatio.ar_Box;
            // ToWin32 yields the integer colour form the grabber expects; the background is a
            // light grey.
            grabber.SetBackgroundColor((Int32)ColorTranslator.ToWin32(Color.FromArgb(0xD3, 0xD3, 0xD3)));
            grabber.OnMouseDown += new OnMouseDownEventHandler(grabber_OnMouseDown);
            grabber.OnMouseUp += new OnMouseUpEventHandler(grabber_OnMouseUp);
            grabber.OnMouseMove += new OnMouseMoveEventHandler(grabber_OnMouseMove);
            grabber.VisibleChanged += grabber_VisibleChanged;
        }

        void grabber_VisibleChanged(object sender, EventArgs e)
        {
            if (OnVideoVisibleChanged != null)
                OnVideoVisibleChanged(this, EventArgs.Empty);
        }

        private ContextMenu CreateContextMenu()
        {
            ContextMenu menu = new ContextMenu();
            if (Mode != RenderingMode.Stream)
                menu.MenuItems.Add(CommonStrings.Strings.SynchronizeVideo, OnSynchronizeVideo);
            menu.MenuItems.Add(CommonStrings.Strings.Properties, OnVideoProperties);            
            return menu;
        }

        /// <summary>
        /// Shows the active part together with video info read from its file path. Without an
        /// active part, a message is shown instead of the dialog.
        /// </summary>
        private void OnVideoProperties(object sender, EventArgs e)
        {
            if (_activeSegment == null)
            {
                MessageBox.Show(VideoGrabber, CommonStrings.Strings.NoSegmentSelected);
                return;
            }
            using (VideoPropertiesDialog propertiesDialog = new VideoPropertiesDialog(_activeSegment, 
                VideoUtilities.GetVideoInfo(_activeSegment.Path),            
                this._channelIndex))
            {
                propertiesDialog.ShowDialog(VideoGrabber);
            }
        }

        /// <summary>
        /// Does nothing without a recording. After OK, either the active part alone is moved to the
        /// chosen start, or every part of the channel is shifted by the same amount. The index file
        /// is rewritten in both cases.
        /// </summary>
        private void OnSynchronizeVideo(object sender, EventArgs e)
        {
            if (Recording == null) return;
            using (VideoSynchronizationDialog dialog = new VideoSynchronizationDialog(this))
            {
                if (dialog.ShowDialog(VideoGrabber) == DialogResult.OK)
                {
                    if (dialog.CurrentSegmentOnly)
                    {
                        if (_activeSegment == null)
                        {
                            MessageBox.Show(VideoGrabber, CommonStrings.Strings.NoSegmentSelected);
                            return;
                        }
                        ((MediaPart)this._activeSegment).UpdateStartTime(dialog.StartTime);
                    }
                    else
                    {// adjust all 
                        // Example: channel start 10:00:00 and chosen start 10:00:05 give an offset
                        // of -5 s, so each part's start moves 5 s later and their spacing is kept.
                        TimeSpan offset = Channel.StartTime - dialog.StartTime;
                        foreach (IMediaPart segment in this.Channel.Parts)
                        {
                            ((MediaPart)segment).UpdateStartTime(segment.StartTime - offset);
                        }
                    }
                    VideoUtilities.UpdateVideoIndexFile(Recording);
                }
            }
        }

        /// <summary>
        /// Last timestamp applied by SetSyncTime or InitializeSegment; MinValue until the first
        /// sync.
        /// </summary>
        DateTime _lastTime = DateTime.MinValue;

        public DateTime LastTimeStamp { get { return _lastTime; } }

        /// <summary>
        /// Ignored in Stream mode. A part is reloaded only when there is none or the time falls
        /// outside the active part's [start, stop) range.
        /// </summary>
        public void SetSyncTime(DateTime newTime)
        {                   
            if (this.Mode == RenderingMode.Stream) return;
            if (_activeSegment == null || (newTime >= _activeSegment.StopTime || newTime < _activeSegment.StartTime))
            {
                InitializeSegment(newTime);                                
            }
            if (_activeSegment != null)
            {
                // Position within the part file, in 100-ns ticks from the part's start.
                long Ticks = (newTime - _activeSegment.StartTime).Ticks;
                if(Mode == RenderingMode.Paused)                
                    VideoGrabber.PlayerTimePosition = Ticks;
                else
                {
                    // While playing, the player is left to run and is only repositioned when the
                    // clock jumps more than half a second from the last sync. Example: last
                    // 10:00:00.0 and new 10:00:00.3 cause no seek, while new 10:00:02.0 does.
                    // Right after InitializeSegment this difference is zero, so no second seek
                    // follows.
                    TimeSpan duration = newTime - _lastTime;
                    if (Math.Abs(duration.TotalSeconds) > 0.5)
                    {
                        VideoGrabber.PlayerTimePosition = Ticks;                       
                    }
                    else
                    {
                        TimeSpan offset = newTime - _lastTime;
                        if (Math.Abs(offset.TotalSeconds) > 10)
                        {                        
                            VideoGrabber.PlayerTimePosition = Ticks;
                            _lastTime = newTime;
                        }
                    }
                }                
                _lastTime = newTime;
            }
        }

        /// <summary>
        /// The first part in Channel.Parts whose range holds the time wins. Its start is inclusive
        /// and its stop exclusive, so a time equal to one part's stop selects the next part. The
        /// player is started only in File mode.
        /// </summary>
        private void InitializeSegment(DateTime dateTime)
        {
            if (Channel == null) return;
            if (this.Mode == RenderingMode.Stream) return;
            foreach (IMediaPart part in Channel.Parts)
            {
                if (dateTime >= part.StartTime && dateTime < part.StopTime)
                {
                    VideoGrabber.PlayerFileName = part.Path;
                    VideoGrabber.Display_Visible = true;
                    VideoGrabber.OpenPlayer();
                    VideoGrabber.Cursor = System.Windows.Forms.Cursors.Default;
                    _activeSegment = part;
                    long Ticks = (dateTime - _activeSegment.StartTime).Ticks;
                    VideoGrabber.PlayerTimePosition = Ticks;
                    _lastTime = dateTime;
                    if (this.Mode == RenderingMode.File)
                    {
                        VideoGrabber.RunPlayer();                        
                    }
                    return;
                }
            }
            // No part covers the time. If one was active, the file is cleared and the display
            // hidden; otherwise nothing changes.
            if (_activeSegment != null)
            {
                _activeSegment = null;
                VideoGrabber.PlayerFileName = String.Empty;
                VideoGrabber.OpenPlayer();
                VideoGrabber.Display_Visible = false;                
            }
        }

        /// <summary>
        /// Pans only while a drag is active and zoom exceeds 1.0 (ZoomCoeff 1000). The centre moves
        /// opposite to the cursor and is clamped to half the video size. Example: with a 640-wide
        /// video and a start centre of 0, dragging 50 px right sets ZoomXCenter to -50, and the
        /// limit is ±320.
        /// </summary>
        void grabber_OnMouseMove(object sender, TOnVideoMouseMoveEventArgs e)
        {
            if (VideoGrabber.ZoomCoeff > 1000 && _capturing)
            {
                Point diff = Cursor.Position;
                int offsetX = diff.X - _startLocation.X;
                int offsetY = diff.Y - _startLocation.Y;
                int width = VideoGrabber.VideoWidth / 2;
                int height = VideoGrabber.VideoHeight / 2;
                VideoGrabber.ZoomXCenter = Math.Max(-width, Math.Min(width, _startZoomLocation.X - offsetX));
                VideoGrabber.ZoomYCenter = Math.Max(-height, Math.Min(height, _startZoomLocation.Y - offsetY));
            }
        }

        void grabber_OnMouseUp(object sender, TOnVideoMouseUpDownEventArgs e)
        {
            VideoGrabber.Cursor = Cursors.Default;
            _capturing = false;
            _startLocation = Point.Empty;
        }

        Point _startLocation = Point.Empty;
        Point _startZoomLocation = Point.Empty;
        bool _capturing = false;

        /// <summary>
        /// Focuses the grabber and raises OnVideoMouseDown on every press. A pan drag starts only
        /// when zoomed in beyond 1.0.
        /// </summary>
        void grabber_OnMouseDown(object sender, TOnVideoMouseUpDownEventArgs e)
        {
            VideoGrabber.Focus();
            if (VideoGrabber.ZoomCoeff > 1000)
            {
                VideoGrabber.Cursor = Cursors.SizeAll;
                _capturing = true;
                _startLocation = new Point(e.x, e.y);
                // The start point ends as the screen cursor position, the same space as
                // Cursor.Position read in grabber_OnMouseMove.
                _startLocation = System.Windows.Forms.Cursor.Position;
                _startZoomLocation = new Point(VideoGrabber.ZoomXCenter, VideoGrabber.ZoomYCenter);
            }
            if (OnVideoMouseDown != null)
                OnVideoMouseDown(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal by target and
        /// method. The grabber passed to Initialize is disposed here.
        /// </summary>
        public void Dispose()
        {
            if (VideoGrabber != null)
            {
                VideoGrabber.OnMouseDown -= new OnMouseDownEventHandler(grabber_OnMouseDown);
                VideoGrabber.OnMouseUp -= new OnMouseUpEventHandler(grabber_OnMouseUp);
                VideoGrabber.OnMouseMove -= new OnMouseMoveEventHandler(grabber_OnMouseMove);
                VideoGrabber.Dispose();
            }
        }

        /// <summary>
        /// Steps one frame forward only while the player is paused; in any other state it does
        /// nothing.
        /// </summary>
        public void Refresh()
        {
            if (VideoGrabber != null && VideoGrabber.PlayerState == TPlayerState.ps_Paused)
            {
                VideoGrabber.PlayerFrameStep(1);
            }
        }

        /// <summary>
        /// Selection is stored in the control's border style, not in a field. The setter saves the
        /// size first and reapplies it after changing the border.
        /// </summary>
        public bool Selected 
        { 
            get { return VideoGrabber.BorderStyle == BorderStyle.FixedSingle; }
            set 
            {
                int _width = VideoGrabber.Width, _height = VideoGrabber.Height;
                if (value == true)
                {
                    VideoGrabber.BorderStyle = BorderStyle.FixedSingle;
                    VideoGrabber.Focus();
                }
                else
                {
                    VideoGrabber.BorderStyle = BorderStyle.None;
                }
                VideoGrabber.SetLocation(0, 0, _width, _height);
            }
        }

        public bool Visible 
        { 
            get { return VideoGrabber.Visible; } 
            set 
            {
                if (VideoGrabber.Visible == value) return;
                VideoGrabber.Visible = value;
            } 
        }

        public object Source
        {
            get { return VideoGrabber; }
        }

        public int ChannelNumber { get { return _channelIndex; } }

        public VideoStatus Status { get; set; }

        TimeSpan _videoOoffset = TimeSpan.Zero;

        public TimeSpan CameraOffset
        {
            get { return _videoOoffset; }
            set { _videoOoffset = value; }
        }


        public void StartRecording()
        {
        }

        /// <summary>
        /// Returns unless a grabber exists and IsInitialized is set. A realtime active part stops
        /// updating before recording is paused.
        /// </summary>
        public void StopRecording()
        {
            if (VideoGrabber == null || _isInitialized == false)  return;
            // If our active segment is stream, mark as offline
            if (_activeSegment != null && _activeSegment is MediaRealtimePart)
            {
                ((MediaRealtimePart)_activeSegment).StopUpdate();
            }
            VideoGrabber.PauseRecording();
        }

        /// <summary>
        /// Raises InitializeVideo with the given channel and this renderer, but only once a grabber
        /// has been set.
        /// </summary>
        public void InitializeVideoRecording(IMediaChannel channel)
        {
            if (VideoGrabber == null) 
                return;
            if (InitializeVideo != null)
                InitializeVideo(this, new VideoRendererEventArgs(channel, this));
        }

        public void SetError(Int32 errorCode, string errorMessage)
        {
            if (VideoError != null)
                VideoError(this, new VideoErrorEventArgs(this, errorCode, errorMessage));
        }

        /// <summary>
        /// Sets IsInitialized first, so a later StopRecording is not skipped.
        /// </summary>
        public void SetReadyToStart()
        {
            IsInitialized = true;
            StartRecording();
        }

        /// <summary>
        /// Volatile, so StopRecording reads the latest value written through IsInitialized or
        /// SetReadyToStart.
        /// </summary>
        volatile bool _isInitialized;

        public bool IsInitialized 
        {
            get { return _isInitialized; }
            set { _isInitialized = value; }
        }

        /// <summary>
        /// Maps 0..1 to the grabber's 0..65535 range and clamps input. Example: 0.5 becomes 32767
        /// after truncation and reads back as about 0.49998. Without a grabber it reads 0 and
        /// writes are dropped.
        /// </summary>
        public double AudioVolume
        {
            get
            {
                if (VideoGrabber != null)
                    return VideoGrabber.AudioVolume / 65535.0;
                return 0;
            }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.AudioVolume = (Int32)(Math.Max(0, Math.Min(1, value))  * 65535);
            }
        }

        public bool MuteAudio
        {
            // Reports muted when there is no grabber.
            get { return VideoGrabber == null || VideoGrabber.MuteAudioRendering; }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.MuteAudioRendering = value;
            }
        }

        public bool Flip 
        {
            get { return VideoGrabber != null && VideoGrabber.VideoProcessing_FlipVertical; }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.VideoProcessing_FlipVertical = value;
            }
        }
        public bool Mirror
        {
            get { return VideoGrabber != null && VideoGrabber.VideoProcessing_FlipHorizontal; }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.VideoProcessing_FlipHorizontal = value;
            }
        }

        /// <summary>
        /// ZoomCoeff holds the factor times 1000, so 1.5 is stored as 1500. Without a grabber this
        /// reads 1. Above 1 the mouse handlers allow panning.
        /// </summary>
        public double Zoom
        {
            get
            {
                if (VideoGrabber != null)
                    return VideoGrabber.ZoomCoeff / 1000.0;
                return 1;
            }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.ZoomCoeff = (Int32)(value * 1000);
            }
        }

        /// <summary>
        /// Passes through to the grabber; reads 0 and ignores writes when none is set. Panning
        /// clamps this to half the video width.
        /// </summary>
        public int ZoomXCenter 
        {
            get
            {
                if (VideoGrabber != null)
                    return VideoGrabber.ZoomXCenter;
                return 0;
            }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.ZoomXCenter = value;
            }
        }
        /// <summary>
        /// Passes through to the grabber; reads 0 and ignores writes when none is set. Panning
        /// clamps this to half the video height.
        /// </summary>
        public int ZoomYCenter 
        {
            get
            {
                if (VideoGrabber != null)
                    return VideoGrabber.ZoomYCenter;
                return 0;
            }
            set
            {
                if (VideoGrabber != null)
                    VideoGrabber.ZoomYCenter = value;
            }
        }
    }
}
