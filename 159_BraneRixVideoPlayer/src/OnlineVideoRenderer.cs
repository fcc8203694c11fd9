/*
 * A Windows Forms user control that records one channel of a recording from a network video source
 * into ASF files, or shows a preview, by driving an embedded grabber control. InitializeRecording
 * must supply the recording, device and channel before StartRecording runs. StartRecording marks
 * the state Starting under a lock, creates and wires the grabber on the UI thread, and starts it
 * in held mode. The grabber's ready-to-start event then either switches to preview or creates a
 * new media part and resumes recording. A one-shot watchdog timer restarts recording when the
 * grabber is neither recording nor previewing, and mouse drags pan the view while zoomed in.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.VideoUtilitiesFW;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Drawing;
using System.Windows.Forms;
using VidGrab;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Cursor = System.Windows.Forms.Cursor;
using CommonStrings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.VideoPlayer
{
	[DesignTimeVisible(false)]
	public class OnlineVideoRenderer : UserControl, IOnlineVideoRenderer
	{
		#region Private members

		/// <summary>
		/// One logger shared by every instance. The grabber's own log messages are routed through
		/// it as well.
		/// </summary>
		static readonly ILog Logger = LogManager.GetLogger(typeof(OnlineVideoRenderer));

		/// <summary>
		/// Set only by InitializeRecording. StartRecording refuses to run while any of these three
		/// is null.
		/// </summary>
		private IMediaChannel _channel;
		private IDevice _device;
		/// <summary>
		/// Target file of the current part. It is regenerated on start, when switching from preview
		/// to recording, and after the device is lost.
		/// </summary>
		private string _fileName;

		/// <summary>
		/// Set by the ready-to-start event and cleared by StopRecording. Volatile so that a write
		/// on one thread is seen by reads on others. ResumeRecording does nothing while it is
		/// false.
		/// </summary>
		private volatile bool _readyToStart;

		/// <summary>
		/// True only while a drag that pans a zoomed view is in progress.
		/// </summary>
		private bool _capturing;
		private bool _selected;
		/// <summary>
		/// Screen cursor position and zoom center captured at drag start. The move handler measures
		/// the cursor's offset from the first and applies it to the second.
		/// </summary>
		private Point _startLocation = Point.Empty;
		private Point _startZoomLocation = Point.Empty;

		private IRecording _recording;

		/// <summary>
		/// Created on the first successful start and kept across stops. Only Dispose releases it.
		/// </summary>
		private VideoGrabber _videoGrabber;
		/// <summary>
		/// Read from the device at each start. InternalMirror and InternalFlip read their settings
		/// from it.
		/// </summary>
		private RecordingTemplate _recordingTemplate;

		/// <summary>
		/// Taken from the device property "Video.Delay", read as ticks with a default of 0. For
		/// example, 20,000,000 ticks is 2 seconds.
		/// </summary>
		private TimeSpan _videoDelay;

		/// <summary>
		/// One-shot watchdog. It is null whenever the watchdog is disarmed.
		/// </summary>
		private System.Timers.Timer _restartTimer;

		/// <summary>
		/// Prevents subscribing the grabber's events twice. WireUpVideoGrabber sets it and
		/// UnwireVideoGrabber clears it.
		/// </summary>
		private bool _grabberWired;

		#endregion

		public OnlineVideoRenderer()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// The watchdog is disarmed first so a late tick cannot restart the grabber while it is
			// being stopped and disposed.
			DisableRestartTimer();

			StopRecording();

			if (_videoGrabber != null)
			{
				// The custom ASF profile file that InternalStartRecording assigned is deleted
				// here, before the grabber is disposed.
				if (_videoGrabber.ASFProfileFromCustomFile.HasContent())
				{
					File.Delete(_videoGrabber.ASFProfileFromCustomFile);
				}
				_videoGrabber.Dispose();
				_videoGrabber = null;
			}

			base.Dispose(disposing);
		}

		#region IOnlineVideoRenderer Members

		public event EventHandler<VideoRendererEventArgs> InitializeVideo;

		public event EventHandler<VideoErrorEventArgs> VideoError;

		public event EventHandler<VideoRendererEventArgs> VideoStarted;

		public event EventHandler<VideoRendererEventArgs> VideoPreviewing;

		/// <summary>
		/// Only stores the references, without checking them. The checks happen in StartRecording.
		/// </summary>
		public void InitializeRecording(IRecording recording, IDevice device, IMediaChannel channel)
		{
			_recording = recording;
			_channel = channel;
			_device = device;
		}

		#region Object members

		public void StartRecording()
		{
			// The prior state is captured so that every early exit and the catch block can put it
			// back.
			var oldState = this._recordingState;

			//check if we are already started (prevent reentrance)
			lock (this._recordingStateLock)
			{
				// A second call while a start is in progress or done returns here, so only one
				// start proceeds at a time.
				if (this._recordingState.In(RecordingState.Started, RecordingState.Starting))
				{
					return;
				}
				this._recordingState = RecordingState.Starting;
			}
			this.InvokeIfRequired(() =>
				{
					_progressControl.Visible = true;
					_progressControl.Start();
				});

			// The file name and delay computed here are computed again on the UI thread below.
			if (_recording != null && _channel != null && _device != null)
			{
				_fileName = VideoUtilities.GetVideoFileName(_recording.Storage.Directory, _channel);
				Logger.Debug("VideoFile: " + _fileName);

				_videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));
			}

			if (_recording == null || _channel == null || _device == null)
			{
				Logger.Debug("Not starting recording, recording null: " + (_recording == null) + ", _channel null: " + (_channel == null) + ", _device null: " + (_device == null));
				
				lock (this._recordingStateLock)
				{
					this._recordingState = oldState;
				}
				return;
			}

			// A video device without a profile aborts the start and restores the previous state.
			var videoDevice = _device as IVideoDevice;
			if (videoDevice != null && videoDevice.VideoProfile == null)
			{
				lock (this._recordingStateLock)
				{
					this._recordingState = oldState;
				}
				return;
			}

			// The rest runs on the UI thread because it creates a child control and changes its
			// properties.
			this.InvokeIfRequired(() =>
				{
					Logger.Debug("Starting video recording");
					
					// Subscribed before starting so that preview toggles are followed. Both the
					// catch block and StopRecording remove it again.
					_recording.PreviewModeChanged += RecordingPreviewModeChanged;

					try
					{
						_recordingTemplate = _device.RecordingTemplate;

						StartProgress();

						_fileName = VideoUtilities.GetVideoFileName(_recording.Storage.Directory, _channel);
						
						Logger.Debug("VideoFile: "+_fileName);

						_videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));

						if (_videoGrabber == null)
						{
							_videoGrabber = new VideoGrabber
							{
								Dock = DockStyle.Fill,
							};

							_videoGrabber.LicenseString = "<videograbber-license-key>";
							_videoGrabber.LicenseString = "<videograbber-rtsp-license-key>";

							// Added as a child filling this control, so the video renders inside
							// it.
							Controls.Add(_videoGrabber);
						}

						WireUpVideoGrabber();

						InternalStartRecording();

						// The state becomes Started only after InternalStartRecording returns
						// without throwing.
						lock (this._recordingStateLock)
						{
							this._recordingState = RecordingState.Started;
						}
					}
					catch (Exception ex)
					{
						// The exception is logged and not rethrown. The subscription and progress
						// display are undone and the state is reverted.
						Logger.Error("Error starting video", ex);

						_recording.PreviewModeChanged -= RecordingPreviewModeChanged;
						StopProgress();

						lock (this._recordingStateLock)
						{
							this._recordingState = oldState;
						}
					}
				});
		}

		/// <summary>
		/// whether we are starting, started or only requested to start
		/// </summary>
		private enum RecordingState
		{
			Idle,
			Starting,
			Started
		}

		/// <summary>
		/// Written under _recordingStateLock in StartRecording, but StopRecording reads and writes
		/// it without the lock.
		/// </summary>
		private RecordingState _recordingState = RecordingState.Idle;

		private object _recordingStateLock = new object();

		/// <summary>
		/// Both progress helpers marshal to the UI thread, so grabber and timer callbacks can call
		/// them.
		/// </summary>
		private void StartProgress()
		{
			this.InvokeIfRequired(() =>
				{
					_progressControl.Visible = true;
					_progressControl.Start();
				});
		}

		private void StopProgress()
		{
			this.InvokeIfRequired(() =>
				{
					_progressControl.Stop();
					_progressControl.Visible = false;
				});
		}

		/// <summary>
		/// Compares the severity text case-insensitively and maps it to a log level, with any other
		/// value logged as Info. Every message is logged again at Debug together with its log type.
		/// </summary>
		void _videoGrabber_OnLog(object sender, TOnLogEventArgs e)
		{
			var msg = e.infoMsg;
			if (e.severity.Equals("ERROR", StringComparison.InvariantCultureIgnoreCase))
            {
				Logger.Error(msg);
			}
			else if(e.severity.Equals("WARNING", StringComparison.InvariantCultureIgnoreCase))
            {
				Logger.Warn(msg);
			}
			else if (e.severity.Equals("DEBUG", StringComparison.InvariantCultureIgnoreCase))
			{
				Logger.Debug(msg);
			} 
			else
            {
				Logger.Info(msg);
			}
			Logger.DebugFormat("{0} -> {1}", e.logType, e.infoMsg);
		}

		/// <summary>
		/// Configures the grabber completely before starting it, because each setting must be in
		/// place before StartRecording or StartPreview is called on the grabber.
		/// </summary>
		private void InternalStartRecording()
		{
			_videoGrabber.Display_AspectRatio = TAspectRatio.ar_Box;
			// InitializeVideo subscribers run at this point, after the aspect ratio is set but
			// before the recording settings.
			OnInitialize();

			// don't translate coordinates automatically, we have our own methods to offset zoom
			_videoGrabber.TranslateMouseCoordinates = false;

			_videoGrabber.RecordingFileName = _fileName;
			_videoGrabber.RecordingMethod = TRecordingMethod.rm_ASF;
			_videoGrabber.ASFProfileVersion = TASFProfileVersion.apv_ProfileVersion_9;

			var profile = ((IVideoDevice)_device).VideoProfile;

			if (profile != null)
			{
				_videoGrabber.ASFProfileFromCustomFile = profile.GetProfileFile();

				// Audio recording and audio rendering both follow whether the profile contains an
				// audio stream. Rendering is still muted further down.
				if (profile.HasStreamType(MediaStream.StreamType.Audio))
				{
					_videoGrabber.AudioRecording = true;
					_videoGrabber.AudioDeviceRendering = true;
				}
				else
				{
					_videoGrabber.AudioRecording = false;
					_videoGrabber.AudioDeviceRendering = false;
				}
			}

			// Mirror and flip come from the recording template and are false when the template
			// does not set them.
			_videoGrabber.VideoProcessing_FlipHorizontal = InternalMirror;
			_videoGrabber.VideoProcessing_FlipVertical = InternalFlip;
			_videoGrabber.VideoRenderer = TVideoRenderer.vr_AutoSelect;

			// Recording starts held. video_OnRecordingReadyToStart later calls ResumeRecording,
			// which creates the media part and releases the hold.
			_videoGrabber.HoldRecording = true;
			_videoGrabber.BackgroundColor = 13882323;// 0x00D3D3D3
			_videoGrabber.AudioVolume = 65535; // highest (0xffff)
			// The volume is set to its maximum but muted. The AudioVolume and MuteAudio properties
			// change both later.
			_videoGrabber.MuteAudioRendering = true;

			// The URL opens asynchronously, so the call returns before the stream is ready and
			// completion arrives through the grabber's events.
			_videoGrabber.OpenURLAsync = true;

			// The Author header stores a timestamp: device time plus 1.6 seconds plus the video
			// delay. With a delay of 0, it is the current time plus 1.6 seconds, as a compact ISO
			// string.
			_videoGrabber.SetHeaderAttribute(THeaderAttribute.ha_Author, (DeviceClock.Now.AddSeconds(1.6) + _videoDelay).ToCompactISOString(true));

			if (_recording.PreviewMode)
			{
				StartPreview();
			}
			else
			{
				_videoGrabber.StartRecording();
				// The watchdog is armed only for the recording path, not for preview.
				EnableRestartTimer();
			}
		}

		/// <summary>
		/// Does nothing when the state is Idle. Otherwise it disarms the watchdog, stops the
		/// grabber if it is recording or previewing, and drops its subscriptions. It keeps the
		/// grabber for the next start.
		/// </summary>
		public void StopRecording()
		{
			if (this._recordingState == RecordingState.Idle)
			{
				return;
			}
			Logger.Debug("Stopping video recording"); 
			DisableRestartTimer();
			// Cleared so that a ResumeRecording arriving late does nothing until the next ready
			// event.
			_readyToStart = false;

			if (_videoGrabber != null)
			{
				if (_videoGrabber.CurrentState == TCurrentState.cs_Recording || _videoGrabber.CurrentState == TCurrentState.cs_Preview)
				{
					_videoGrabber.Stop();
				}

				UnwireVideoGrabber();
			}

			if (_recording != null)
			{
				_recording.PreviewModeChanged -= RecordingPreviewModeChanged;
			}

			// Marks the channel's last part as no longer updating. An empty part list skips this.
			if (_channel.Parts.LastOrDefault() != null)
			{
				_channel.Parts.LastOrDefault().StopUpdate();
			}

			this._recordingState = RecordingState.Idle;
		}
		
		/// <summary>
		/// The grabber itself is exposed. It is null before the first start and after Dispose.
		/// </summary>
		public object Source
		{
			get { return _videoGrabber; }
		}

		public int ChannelNumber
		{
			// Returns 0 when no channel has been assigned.
			get { return _channel?.ChannelNumber ?? 0; }
		}

		public VideoStatus Status { get; set; }

		public TimeSpan CameraOffset { get; set; }

		public IMediaChannel Channel
		{
			get { return _channel; }
		}

		public IDevice Device
		{
			get { return _device; }
		}

		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				// Invalidate is called only on an actual change, so setting the same value does
				// not repaint.
				if (value != _selected)
				{
					_selected = value;
					Invalidate();
				}
			}
		}

		private void OnInitialize()
		{
			if (InitializeVideo != null)
			{
				InitializeVideo(this, new VideoRendererEventArgs(_channel, this));
			}
		}
		#endregion

		#region Control members

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Leaves a one-pixel border on each side. For example, a 200×100 control places the
			// grabber at (1,1) with size 198×96+2, that is 198×98.
			if (_videoGrabber != null) // control may already have been destroyed
				_videoGrabber.SetLocation(1,1,this.Width-2,this.Height-2);
		}
		#endregion 
		#endregion

		#region Designer components

		/// <summary>
		/// Indefinite progress indicator. It is shown while starting or waiting for a restart and
		/// hidden once the stream is ready or previewing.
		/// </summary>
		private BraneRix.UI.Forms.LightIndefiniteProgress _progressControl;
		private System.ComponentModel.IContainer components;

		#endregion

		#region VideoGrabber events

		private void grabber_OnMouseMove(object sender, TOnVideoMouseMoveEventArgs e)
		{
			if (_videoGrabber == null)
			{
				return;
			}

			// Panning only happens when the zoom coefficient is above 1000, meaning a zoom above
			// 1.0, and a drag is active. With a 640-pixel-wide video the X center is clamped to
			// ±320. A 50-pixel drag to the right from center 0 gives a center of -50.
			if (_videoGrabber.ZoomCoeff > 1000 && _capturing)
			{
				var curpos = Cursor.Position;

				int distX = curpos.X - _startLocation.X;
				int distY = curpos.Y - _startLocation.Y;

				int maxX = _videoGrabber.VideoWidth / 2;
				int maxY = _videoGrabber.VideoHeight / 2;

				_videoGrabber.ZoomXCenter = Math.Max(-maxX, Math.Min(maxX, _startZoomLocation.X - distX));
				_videoGrabber.ZoomYCenter = Math.Max(-maxY, Math.Min(maxY, _startZoomLocation.Y - distY));

			}
		}

		private void grabber_OnMouseUp(object sender, TOnVideoMouseUpDownEventArgs e)
		{
			if (_videoGrabber == null)
			{
				return;
			}

			// Ends the drag and restores the default cursor on the grabber.
			_videoGrabber.Cursor = Cursors.Default;
			_capturing = false;
			_startLocation = Point.Empty;
		}

		private void grabber_OnMouseDown(object sender, TOnVideoMouseUpDownEventArgs e)
		{
			if (_videoGrabber == null)
			{
				return;
			}

			// movi renderer may not have the focus if mouse is OVER the empty area but not over the actual video
			// then mouse xy will be -1 and point is outside visible range causing the view to possibly to move
			// out of visible area and hide the video so it will look like black empty screen
			// to prevent this, set focus on mouse down (when entering), this causes movie form activate and parent paint
			// so it forces update of the position
			Focus();

			if (_videoGrabber.ZoomCoeff > 1000)
			{
				Cursor = Cursors.SizeAll;
				_capturing = true;
				// The start point is replaced by the screen cursor position, so it uses the same
				// coordinates as Cursor.Position in the move handler.
				_startLocation = new Point(e.x, e.y);

				_startLocation = Cursor.Position;

				_startZoomLocation = new Point(_videoGrabber.ZoomXCenter, _videoGrabber.ZoomYCenter);
			}

			// Picture in picture mode
			if (OnVideoMouseDown != null)
			{
				OnVideoMouseDown(this, EventArgs.Empty);
			}
		}
		#endregion

		#region IVideoRenderer Members

		public event EventHandler OnVideoMouseDown;

		public RenderingMode Mode
		{
			// Always reports Url mode. SetRenderingModeAsync ignores its argument and completes at
			// once.
			get { return RenderingMode.Url; }
		}

		public Task SetRenderingModeAsync(RenderingMode mode)
		{
			return Task.CompletedTask;
		}

		public double AudioVolume
		{
			// Maps the grabber's 0–65535 volume to 0–1. Setting 0.5 stores 32767 because the int
			// cast truncates. Setting 2 is clamped to 1 and stores 65535.
			get { return _videoGrabber == null ? 1 : _videoGrabber.AudioVolume / 65535.0; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.AudioVolume = (int)(Math.Max(0.0, Math.Min(1.0, value)) * 65535.0);
				}
			}
		}

		public bool MuteAudio
		{
			// Without a grabber, the getters report muted, volume 1, no flip or mirror, zoom 1 and
			// centers 0, and the setters are ignored.
			get { return _videoGrabber == null ? true : _videoGrabber.MuteAudioRendering; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.MuteAudioRendering = value;
				}
			}
		}

		public bool Flip
		{
			get { return _videoGrabber == null ? false : _videoGrabber.VideoProcessing_FlipVertical; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.VideoProcessing_FlipVertical = value;
				}
			}
		}

		public bool Mirror
		{
			get { return _videoGrabber == null ? false : _videoGrabber.VideoProcessing_FlipHorizontal; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.VideoProcessing_FlipHorizontal = value;
				}
			}
		}

		public double Zoom
		{
			// The zoom is stored in thousandths: 1.5 becomes 1500 and reads back as 1.5. The int
			// cast truncates any finer fraction.
			get { return _videoGrabber == null ? 1 : _videoGrabber.ZoomCoeff / 1000.0; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.ZoomCoeff = (int) (value * 1000.0);
				}
			}
		}

		public int ZoomXCenter
		{
			get { return _videoGrabber == null ? 0 : _videoGrabber.ZoomXCenter; }
			set 
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.ZoomXCenter = value;
				}
			}
		}

		public int ZoomYCenter
		{
			get { return _videoGrabber == null ? 0 : _videoGrabber.ZoomYCenter; }
			set
			{
                if (_videoGrabber != null)
				{
					_videoGrabber.ZoomYCenter = value;
				}
			}
		}

		public Task SetSyncTimeAsync(DateTime syncTime)
		{
			// Time sync is a no-op that completes at once.
			return Task.CompletedTask;
		}

		/// <summary>
		/// The interface's Visible maps directly to the control's own Visible property.
		/// </summary>
		bool IVideoRenderer.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		#endregion

		#region Private members

		/// <summary>
		/// Subscribes every grabber event this control handles. The flag check makes a repeated
		/// call a no-op.
		/// </summary>
		private void WireUpVideoGrabber()
		{
			if (_grabberWired)
			{
				return;
			}

			_videoGrabber.OnMouseMove += grabber_OnMouseMove;
			_videoGrabber.OnMouseDown += grabber_OnMouseDown;
			_videoGrabber.OnMouseUp += grabber_OnMouseUp;
			_videoGrabber.OnRecordingReadyToStart += video_OnRecordingReadyToStart;
			_videoGrabber.VisibleChanged += video_VisibleChanged;
			_videoGrabber.OnPlayerEndOfStream += video_OnPlayerEndOfStream;
			_videoGrabber.OnDeviceLost += video_OnDeviceLost;
			_videoGrabber.OnRecordingStarted += video_OnRecordingStarted;
			_videoGrabber.OnRecordingCompleted += video_OnRecordingCompleted;
			_videoGrabber.OnPreviewStarted += video_OnPreviewStarted;
			_videoGrabber.OnLog += _videoGrabber_OnLog;
			_videoGrabber.OnClientConnection += __OnClientConnection;
			_videoGrabber.OnAuthenticationNeeded += __OnAuthenticationNeeded;
			_videoGrabber.OnDeviceReconnected += __OnDeviceReconnected;
			_videoGrabber.OnDeviceReconnecting += __OnDeviceReconnecting;
			_videoGrabber.OnInactive += __OnInactive;
			_videoGrabber.OnLastCommandCompleted += __OnLastCommandCompleted;
			_videoGrabber.OnMultipurposeEncoderError += __OnMultipurposeEncoderError;
			_videoGrabber.OnNoVideoDevices += __OnNoVideoDevices;
			_videoGrabber.OnRecordingPaused += __OnRecordingPaused;
			_videoGrabber.OnReinitializing += __OnReinitializing;
			_videoGrabber.OnVideoDeviceSelected += __OnVideoDeviceSelected;
			_grabberWired = true;
		}



		/// <summary>
		/// The handlers from here down to __OnClientConnection only log.
		/// </summary>
		void __OnReinitializing(object sender, EventArgs args)
        {
			Logger.Debug("On Re Initializing");
        }

        void __OnRecordingPaused(object sender, EventArgs args)
        {
			Logger.Debug("On Recording Paused");
        }

        void __OnNoVideoDevices(object sender, EventArgs args)
        {
			Logger.Debug("On No Video Devices");
        }

        void __OnMultipurposeEncoderError(object sender, TOnMultipurposeEncoderNotificationEventArgs args)
        {
			Logger.DebugFormat("Multipurpose encoder error, encoder instance : {0}",args.multipurposeEncoderInstance);
        }

        void __OnLastCommandCompleted(object sender, EventArgs args)
        {
			Logger.Debug("On Last Command Completed ");
        }

        void __OnInactive(object sender, EventArgs args)
        {
			Logger.Debug("On Inactive");
        }

        void __OnVideoDeviceSelected(object sender, EventArgs args)
        {
			Logger.Debug("On Video Device Selected");
        }

        void __OnDeviceReconnecting(object sender, EventArgs args)
        {
			Logger.Debug("Device Reconnecting");
        }

        void __OnDeviceReconnected(object sender, EventArgs args)
        {
			Logger.Debug("Device Reconnected");
        }

        void __OnAuthenticationNeeded(object sender, TOnAuthenticationNeededEventArgs args)
        {
			Logger.Debug("On Authentication Needed");
        }

        void __OnClientConnection(object sender, TOnClientConnectionEventArgs args)
        {
			Logger.Debug("On client connection");
        }

		/// <summary>
		/// Removes the subscriptions for the mouse, lifecycle and log handlers and clears the flag,
		/// so the next start subscribes again.
		/// </summary>
		private void UnwireVideoGrabber()
		{
			if (!_grabberWired)
			{
				return;
			}

			_videoGrabber.OnMouseMove -= grabber_OnMouseMove;
			_videoGrabber.OnMouseDown -= grabber_OnMouseDown;
			_videoGrabber.OnMouseUp -= grabber_OnMouseUp;
			_videoGrabber.OnRecordingReadyToStart -= video_OnRecordingReadyToStart;
			_videoGrabber.VisibleChanged -= video_VisibleChanged;
			_videoGrabber.OnPlayerEndOfStream -= video_OnPlayerEndOfStream;
			_videoGrabber.OnDeviceLost -= video_OnDeviceLost;
			_videoGrabber.OnRecordingStarted -= video_OnRecordingStarted;
			_videoGrabber.OnRecordingCompleted -= video_OnRecordingCompleted;
			_videoGrabber.OnPreviewStarted -= video_OnPreviewStarted;
			_videoGrabber.OnLog -= _videoGrabber_OnLog;
			_grabberWired = false;
		}

		private void video_OnPlayerEndOfStream(object sender, EventArgs e)
		{
			Logger.Debug("Videograbber end of stream");
		}

		public event EventHandler OnVideoVisibleChanged;

		/// <summary>
		/// Forwards the grabber's visibility change with this control as the sender.
		/// </summary>
		private void video_VisibleChanged(object sender, EventArgs e)
		{
			if (OnVideoVisibleChanged != null)
			{
				OnVideoVisibleChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raised by the grabber once the held recording is ready. It records readiness, hides
		/// progress, and then either previews or creates a part and resumes.
		/// </summary>
		private void video_OnRecordingReadyToStart(object sender, EventArgs e)
		{
			_readyToStart = true;

			StopProgress();
			
			if (_recording.PreviewMode)
			{
				StartPreview();
			}
			else
			{
				ResumeRecording();
			}
		}

		/// <summary>
		/// Follows the recording's preview flag. Turning preview on calls StartPreview. Turning it
		/// off is ignored if already recording; otherwise it stops any preview and starts recording
		/// into a newly named file. HoldRecording is still set from InternalStartRecording at that
		/// point.
		/// </summary>
		private void RecordingPreviewModeChanged(object sender, EventArgs e)
		{
			if (_videoGrabber == null)
			{
				return;
			}

			if (_recording.PreviewMode)
			{
				StartPreview();
			}
			else
			{
				// don't attempt to switch recording on to non-recording or vice-verse
				if (_videoGrabber.CurrentState == TCurrentState.cs_Recording)
				{
					return;
				}

				if (_videoGrabber.CurrentState == TCurrentState.cs_Preview)
				{
					_videoGrabber.StopPreview();
				}

				_fileName = VideoUtilities.GetVideoFileName(_recording.Storage.Directory, _channel);
				_videoGrabber.RecordingFileName = _fileName;
				_videoGrabber.StartRecording();
			}
		}

		/// <summary>
		/// Returns early if the grabber is absent or already previewing, and stops any recording
		/// first. The overlay font is a quarter of the grabber's height, so 480 pixels gives 120.
		/// The color mask drops the alpha byte, keeping the 24-bit RGB value.
		/// </summary>
		private void StartPreview()
		{
			if (_videoGrabber == null)
			{
				return;
			}

			if (_videoGrabber.CurrentState == TCurrentState.cs_Preview)
			{
				return;
			}

			if (_videoGrabber.CurrentState == TCurrentState.cs_Recording)
			{
				_videoGrabber.StopRecording();
			}

			var fontSize = _videoGrabber.Height;
			
			// overlay preview text
			_videoGrabber.TextOverlay_Selector = 0;
			_videoGrabber.TextOverlay_Shadow = false;
			_videoGrabber.TextOverlay_String = Lorvitor.CommonStrings.Strings.Preview;
			_videoGrabber.TextOverlay_FontSize = fontSize / 4;
			_videoGrabber.TextOverlay_FontColor = Color.DarkBlue.ToArgb() & 0xFFFFFF;
			_videoGrabber.TextOverlay_VideoAlignment = TVideoAlignment.oa_Center;
			_videoGrabber.TextOverlay_Enabled = true;

			_videoGrabber.StartPreview();

			StopProgress();
		}

		/// <summary>
		/// Order matters here: the media part and the index file are written before the grabber
		/// resumes writing the file.
		/// </summary>
		private void ResumeRecording()
		{
			if (!_readyToStart)
			{
				return;
			}

			_videoGrabber.TextOverlay_Selector = 0;
			_videoGrabber.TextOverlay_String = "";
			_videoGrabber.TextOverlay_Enabled = false;

			var videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));
			// The part's start time is backdated by the device delay. With a 2-second delay, the
			// part starts 2 seconds before the current device time.
			var startTime = DeviceClock.Now - videoDelay;

			var newPart = VideoUtilities.CreateAndAddNewOnlineMediaPart(_fileName, _recording, _channel, startTime);
			newPart.UpdateStartTime(startTime);

			VideoUtilities.UpdateVideoIndexFile(_recording);

			_videoGrabber.ResumeRecording();
		}

		private void video_OnDeviceLost(object sender, EventArgs e)
		{
			Logger.Debug("Lost connection with video camera");
			// Nothing beyond the log line happens unless VideoError has subscribers.
			if (VideoError != null)
			{
				// For online recordings, a new file and part are prepared and the watchdog is
				// armed so that a later tick restarts recording into that file.
				if (_recording.IsOnlineRecording)
				{
					var videoDelay = TimeSpan.FromTicks(_device.Properties.GetInt("Video.Delay", 0));
					var startTime = DeviceClock.Now - videoDelay;
					_fileName = VideoUtilities.GetVideoFileName(_recording.Storage.Directory, _channel);
					Logger.Debug("VideoFile: " + _fileName);


					VideoUtilities.CreateAndAddNewOnlineMediaPart(_fileName, _recording, _channel, startTime);
					_videoGrabber.RecordingFileName = _fileName;

					EnableRestartTimer();
				}
					// Raised with code 0 whether or not the recording is online.
					VideoError?.Invoke(this, new VideoErrorEventArgs(this, 0, "Video camera disconnected"));
			}
		}

		private void video_OnRecordingCompleted(object sender, TOnRecordingCompletedEventArgs e)
		{
			// Disarms the watchdog and closes the last part. Outside preview mode, progress is
			// shown again.
			DisableRestartTimer();

			if (_channel.Parts.LastOrDefault() != null)
			{
				_channel.Parts.LastOrDefault().StopUpdate();
			}

			if (!_recording.PreviewMode)
			{
				Logger.Info("Video stopped");
				StartProgress();
			}
		}

		private void video_OnRecordingStarted(object sender, TOnFileNotificationEventArgs e)
		{
			// A confirmed start disarms the watchdog before VideoStarted is raised.
			DisableRestartTimer();

			if (VideoStarted != null)
			{
				VideoStarted(this, new VideoRendererEventArgs(_channel, this));
			}
			Logger.Info("Video started");
		}

		private void video_OnPreviewStarted(object sender, EventArgs e)
		{
			if (VideoPreviewing != null)
			{
				VideoPreviewing(this, new VideoRendererEventArgs(_channel, this));
			}
			Logger.Info("Video paused (preview mode)");
		}

		// for some reason, some of the cameras stops sometimes without firing typical error event
		// we must detect this case and restart files as long as the recording is going on
		// if the movie goes down someone unplugged the camera and we'll find out through this
		// inactivity detection or through some other not commonly used hooks (we don't know)
		private void EnableRestartTimer()
		{
			// Disarming first ensures only one watchdog exists. The new one fires once after 11000
			// ms because AutoReset is false, on a thread-pool thread since no SynchronizingObject
			// is set.
			DisableRestartTimer();

			_restartTimer = new System.Timers.Timer(11000);
			_restartTimer.Elapsed += restartTimer_Tick;
			_restartTimer.AutoReset = false;
			_restartTimer.Start();
		}

		/// <summary>
		/// Can be called repeatedly. After the first call the field is null and later calls do
		/// nothing.
		/// </summary>
		private void DisableRestartTimer()
		{
			if (_restartTimer != null)
			{
				_restartTimer.Enabled = false;
				_restartTimer.Dispose();
				_restartTimer = null;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. It calls StartRecording on the grabber when it is neither
		/// recording nor previewing, and the finally block always arms a new watchdog.
		/// </summary>
		private void restartTimer_Tick(object sender, EventArgs e)
		{
			_restartTimer.Stop();

			try
			{
				if (_videoGrabber.CurrentState == TCurrentState.cs_Recording || _videoGrabber.CurrentState == TCurrentState.cs_Preview)
				{
					DisableRestartTimer();
					return;
				}

				Logger.Info("Restarting recording from timer");

                if (_videoGrabber == null)
                {
					DisableRestartTimer();
                }

				_videoGrabber.StartRecording();
			}
			finally
			{
				EnableRestartTimer(); // reenable timer
			}
		}

		private bool InternalMirror
		{
			get 
			{
				// True only when a template exists and holds a bool "Video.Mirror" set to true. A
				// missing or non-bool value gives false. InternalFlip follows the same rule for
				// "Video.Flip".
				return _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Mirror", typeof (bool)) && (bool) _recordingTemplate.Properties["Video.Mirror"];
			}
		}

		private bool InternalFlip
		{
			get
			{
				return _recordingTemplate != null && _recordingTemplate.Properties.ValueExists("Video.Flip", typeof(bool)) && (bool)_recordingTemplate.Properties["Video.Flip"];
			}
		}

		/// <summary>
		/// Creates the progress indicator with white foreground, applies the stored layout
		/// resources to it and to this control, and adds it as a child.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineVideoRenderer));
			this._progressControl = new BraneRix.UI.Forms.LightIndefiniteProgress();
			this.SuspendLayout();
			// 
			// _progressControl
			// 
			resources.ApplyResources(this._progressControl, "_progressControl");
			this._progressControl.ForeColor = System.Drawing.Color.White;
			this._progressControl.Name = "_progressControl";
			// 
			// OnlineVideoRenderer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._progressControl);
			this.Name = "OnlineVideoRenderer";
			this.ResumeLayout(false);

		}
		#endregion
    }
}
