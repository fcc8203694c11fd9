/*
 * Plays back the recorded video segments of one channel through a VideoGrabber control, kept in
 * step with an external timeline. Initialize sets up and hooks the grabber. After that, each
 * SetSyncTimeAsync call either seeks within the active segment or calls InitializeSegment to open
 * the part that holds the new time. While a file is opening, _initializingSegment blocks further
 * sync calls; the player-opened and end-of-file log events clear it. Mouse handlers pan a zoomed
 * picture, the context menu shifts segment start times and rewrites the recording's index, and the
 * remaining properties pass settings through to the grabber.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Lorvitor.ComponentModel;
using VidGrab;
using Lorvitor.CommonStrings;
using Lorvitor.VideoUtilitiesFW;
using Lorvitor.SystemUI;

namespace BraneRix.VideoPlayer
{
	public class PlaybackVideoRenderer : IVideoRenderer, IDisposable
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(PlaybackVideoRenderer));
		public event EventHandler<VideoRendererEventArgs> InitializeVideo;
		public event EventHandler<VideoErrorEventArgs> VideoError;
		public event EventHandler OnVideoMouseDown;
		public event EventHandler OnVideoVisibleChanged;

		public TimeSpan CameraOffset { get; set; } = TimeSpan.Zero;

		public PlaybackVideoRenderer(int channelIndex)
		{
			_channelIndex = channelIndex;
		}

		public IRecording Recording { get; private set; }

		public IMediaChannel Channel { get; private set; }

		public IMediaPart ActivePart
		{
			get { return _activeSegment; }
		}

		public RenderingMode Mode
		{
			get { return _renderingMode; }
		}

		/// <summary>
		/// Does nothing until Initialize has run. SeekFrames pauses a player that is running, and
		/// Realtime starts one that is not playing. These player commands run on the thread pool,
		/// and the new mode is stored only after the command finishes. Off is just stored.
		/// </summary>
		public async Task SetRenderingModeAsync(RenderingMode mode)
		{
			if (_videoGrabber == null || !_videoGrabberInitialized)
				return;

			if (mode == _renderingMode)
				return;

			if (mode == RenderingMode.SeekFrames &&
				_videoGrabber.PlayerState != TPlayerState.psStopped &&
				_videoGrabber.PlayerState != TPlayerState.psPaused)
			{
				await Task.Run(() => _videoGrabber.PausePlayer());
			}
			else if (mode == RenderingMode.Realtime &&
				_videoGrabber.PlayerState != TPlayerState.psPlaying)
			{
				await Task.Run(() => _videoGrabber.RunPlayer());
			}

			_renderingMode = mode;
		}

		/// <summary>
		/// Must run before the sync and mode methods do anything, because _videoGrabberInitialized
		/// is set only at the end. AutoStartPlayer is false, so opening a file does not start
		/// playback; InitializeSegment starts it itself in Realtime mode.
		/// </summary>
		public void Initialize(VideoGrabber grabber, IMediaChannel channel, IRecording recording)
		{
			_logger.Debug("Initializing renderer");

			Channel = channel;
			_videoGrabber = grabber;
			Recording = recording;
			grabber.Dock = DockStyle.Fill;
			grabber.PlayerAudioRendering = true;
			grabber.AutoStartPlayer = false;
			grabber.TranslateMouseCoordinates = false;
			grabber.SyncCommands = false;
			grabber.EventNotificationSynchrone = false;
			// The menu is built once, here, from the mode current at this moment, so the
			// synchronize item appears only if Mode was not Off at that time.
			grabber.ContextMenu = CreateContextMenu();
			grabber.Display_AspectRatio = TAspectRatio.arBox;
			grabber.SetBackgroundColor(ColorTranslator.ToWin32(Color.LightGray));
			grabber.OnMouseDown += grabber_OnMouseDown;
			grabber.OnMouseUp += grabber_OnMouseUp;
			grabber.OnMouseMove += grabber_OnMouseMove;
			grabber.VisibleChanged += grabber_VisibleChanged;

			grabber.OnPlayerOpened += (sender, args) =>
			{
				_logger.Info("Video Player opened");
				// Lets SetSyncTimeAsync and InitializeSegment proceed again now that the file set
				// up by InitializeSegment is open.
				_initializingSegment = false;
			};

			grabber.OnLog += (sender, args) =>
			{
				string msg = args.infoMsg;
				if (args.severity.Equals("ERROR", StringComparison.InvariantCultureIgnoreCase))
				{
					_logger.Error(msg);
				}
				else if (args.severity.Equals("WARNING", StringComparison.InvariantCultureIgnoreCase))
				{
					_logger.Warn(msg);
				}
				else if (args.severity.Equals("DEBUG", StringComparison.InvariantCultureIgnoreCase))
				{
					_logger.Debug(msg);
				}
				else
				{
					_logger.Info(msg);
				}

				if (args.logType == TLogType.ltPlayerReachingEOF)
				{
					// Clearing the active segment makes the next sync call reopen whichever part
					// contains the new time.
					_activeSegment = null;
					_initializingSegment = false;
				}
			};

			grabber.OnPlayerStateChanged += (object sender, TOnPlayerStateChangedEventArgs args) =>
			{
				_logger.DebugFormat("Player state changed from {0} to {1}", args.oldPlayerState, args.newPlayerState);
			};

			_videoGrabberInitialized = true;
		}

		private void grabber_VisibleChanged(object sender, EventArgs e)
		{
			if (OnVideoVisibleChanged != null)
			{
				OnVideoVisibleChanged(this, EventArgs.Empty);
			}
		}

		private ContextMenu CreateContextMenu()
		{
			ContextMenu result = new ContextMenu();
			if (Mode != RenderingMode.Off)
			{
				result.MenuItems.Add(Strings.SynchronizeVideo, OnSynchronizeVideo);
			}

			result.MenuItems.Add(Strings.Properties, OnVideoProperties);

			return result;
		}

		private void OnVideoProperties(object sender, EventArgs e)
		{
			if (_activeSegment == null)
			{
				MessageBoxEx.Show(_videoGrabber, Strings.NoSegmentSelected);
				return;
			}

			using (VideoPropertiesDialog dlg = new VideoPropertiesDialog(_activeSegment, VideoUtilities.GetVideoInfo(_activeSegment.Path), _channelIndex))
			{
				dlg.ShowDialog(_videoGrabber);
			}
		}

		/// <summary>
		/// Either moves only the active segment to the chosen start time, or shifts every part of
		/// the channel by one offset so that the channel begins at that time. Then the recording's
		/// index file is rewritten.
		/// </summary>
		private void OnSynchronizeVideo(object sender, EventArgs e)
		{
			if (Recording == null)
				return;

			using (VideoSynchronizationDialog dlg = new VideoSynchronizationDialog(this))
			{
				if (dlg.ShowDialog(_videoGrabber) == DialogResult.OK)
				{
					if (dlg.CurrentSegmentOnly)
					{
						if (_activeSegment == null)
						{
							MessageBoxEx.Show(_videoGrabber, Strings.NoSegmentSelected);
							return;
						}
						((MediaPart)_activeSegment).UpdateStartTime(dlg.StartTime);
					}
					else
					{
						// For example, a channel start of 10:00:00 and a chosen 10:00:05 give an
						// offset of -5 s, so each part's start moves 5 s later.
						TimeSpan offset = Channel.StartTime - dlg.StartTime;
						foreach (MediaPart segment in Channel.Parts)
						{
							segment.UpdateStartTime(segment.StartTime - offset);
						}
					}

					VideoUtilities.UpdateVideoIndexFile(Recording);
				}
			}
		}

		public DateTime LastTimeStamp
		{
			get { return _lastTime; }
		}

		/// <summary>
		/// Ignored while the mode is Off, before Initialize, or while a segment is opening. A time
		/// outside the active part's half-open range [StartTime, StopTime) triggers
		/// InitializeSegment.
		/// </summary>
		public async Task SetSyncTimeAsync(DateTime newTime)
		{
			long timePosition;
			if (Mode == RenderingMode.Off || !_videoGrabberInitialized
				|| _initializingSegment)
			{
				return;
			}

			if (_activeSegment == null || newTime >= _activeSegment.StopTime ||
				newTime < _activeSegment.StartTime)
			{
				InitializeSegment(newTime);
			}
			else if (_activeSegment != null)
			{
				// The offset into the file is in ticks: a part starting 12:00:00 synced to
				// 12:00:07.5 gives 75,000,000 ticks.
				timePosition = (newTime - _activeSegment.StartTime).Ticks;

				if (_videoGrabber.PlayerState == TPlayerState.psPaused)
				{
					// The first paused seek reopens the player at the position and blocks syncing
					// until it opens. Every later paused call sets the position directly, so each
					// time change shows its frame.
					if (_firstPausedVideoTime)
					{
						_initializingSegment = true;
						_videoGrabber.OpenPlayerAtTimePositions(timePosition, 0, false, true);
						_firstPausedVideoTime = false;
					}
					else
					{
						await Task.Run(() => _videoGrabber.PlayerTimePosition = timePosition);
					}
				}
				else
				{
					// While playing, only jumps of more than MinJumpTime (5 s) are sought; smaller
					// differences are left to normal playback. Because _lastTime is updated on
					// every call, each jump is measured from the previous call, not from the last
					// seek.
					if (Math.Abs((newTime - _lastTime).TotalSeconds) > MinJumpTime)
					{
						await Task.Run(() => _videoGrabber.PlayerTimePosition = timePosition);
					}
				}

				_lastTime = newTime;
			}
		}

		/// <summary>
		/// Scans Channel.Parts for the first part whose half-open range contains the time. A part
		/// with the same start as the active one is not reopened. If no part matches, the flag is
		/// cleared at once and the active segment stays as it was.
		/// </summary>
		private void InitializeSegment(DateTime initTime)
		{
			if (Channel == null || Mode == RenderingMode.Off || _initializingSegment || !_videoGrabberInitialized)
			{
				_logger.DebugFormat("Not initializing segment _initializingSegment :{0}, _videoGrabberInitialized : {1}, date : {2:hh:mm:ss.fff}", _initializingSegment, _videoGrabberInitialized, initTime);
				return;
			}

			_initializingSegment = true;
			_logger.DebugFormat("Initializing segment {0:hh:mm:ss.fff}, rendering mode : {1}", initTime, Mode);

			foreach (MediaPart segment in Channel.Parts)
			{
				if (initTime >= segment.StartTime && initTime < segment.StopTime)
				{
					if (_activeSegment != null && _activeSegment.StartTime == segment.StartTime)
					{
						_logger.Debug("Segment already initialized");
						return;
					}

					long timePosition = (initTime - segment.StartTime).Ticks;

					string path = segment.Path;

					_videoGrabber.PlayerFileName = path;
					_videoGrabber.PlayerForcedCodec = "LAV";

					_videoGrabber.Display_Visible = true;
					// The flag stays set after this call returns; it is cleared by OnPlayerOpened
					// or by the end-of-file log.
					_videoGrabber.OpenPlayerAtTimePositions(timePosition, 0, false, true);
					_videoGrabber.Cursor = Cursors.Default;
					_activeSegment = segment;

					if (Mode == RenderingMode.Realtime)
					{
						_videoGrabber.RunPlayer();
					}

					return;
				}
			}

			_logger.Debug("Finished initializing segment");
			_initializingSegment = false;
		}

		private void grabber_OnMouseMove(object sender, TOnVideoMouseMoveEventArgs e)
		{
			// A ZoomCoeff above 1000 means zoom above 1.0 (see Zoom). Dragging moves the center
			// opposite to the cursor, clamped to plus or minus half the video size. For a
			// 1920-wide video the limit is ±960, and a start center of 100 with a 50-pixel move
			// right gives 50.
			if (_videoGrabber.ZoomCoeff > 1000 && _capturing)
			{
				Point current = Cursor.Position;
				int x = current.X - _startLocation.X;
				int y = current.Y - _startLocation.Y;
				int width = _videoGrabber.VideoWidth / 2;
				int height = _videoGrabber.VideoHeight / 2;
				_videoGrabber.ZoomXCenter = Math.Max(-width, Math.Min(width, _startZoomLocation.X - x));
				_videoGrabber.ZoomYCenter = Math.Max(-height, Math.Min(height, _startZoomLocation.Y - y));
			}
		}

		private void grabber_OnMouseUp(object sender, TOnVideoMouseUpDownEventArgs e)
		{
			_videoGrabber.Cursor = Cursors.Default;
			_capturing = false;
			_startLocation = Point.Empty;
		}

		private void grabber_OnMouseDown(object sender, TOnVideoMouseUpDownEventArgs e)
		{
			_videoGrabber.Focus();
			if (_videoGrabber.ZoomCoeff > 1000)
			{
				_videoGrabber.Cursor = Cursors.SizeAll;
				_capturing = true;
				_startLocation = new Point(e.x, e.y);
				// Screen coordinates, the same as grabber_OnMouseMove uses, so the drag delta
				// compares like with like.
				_startLocation = Cursor.Position;
				_startZoomLocation = new Point(_videoGrabber.ZoomXCenter, _videoGrabber.ZoomYCenter);
			}

			if (OnVideoMouseDown != null)
			{
				OnVideoMouseDown(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Afterwards the grabber is null: the pass-through properties return defaults, but
		/// Selected and Visible need a grabber.
		/// </summary>
		public void Dispose()
		{
			if (_videoGrabber != null)
			{
				_videoGrabber.OnMouseDown -= grabber_OnMouseDown;
				_videoGrabber.OnMouseUp -= grabber_OnMouseUp;
				_videoGrabber.OnMouseMove -= grabber_OnMouseMove;
				_videoGrabber.Dispose();
				_videoGrabber = null;
			}
		}

		/// <summary>
		/// A single frame step makes a paused player redraw.
		/// </summary>
		public void Refresh()
		{
			if (_videoGrabber != null && _videoGrabber.PlayerState == TPlayerState.psPaused)
			{
				_videoGrabber.PlayerFrameStep(1);
			}
		}

		/// <summary>
		/// Selection is shown, and read back, as a single border. Width and height are saved before
		/// the border changes and reapplied at the origin.
		/// </summary>
		public bool Selected
		{
			get { return _videoGrabber.BorderStyle == BorderStyle.FixedSingle; }
			set
			{
				int width = _videoGrabber.Width;
				int height = _videoGrabber.Height;

				if (value)
				{
					_videoGrabber.BorderStyle = BorderStyle.FixedSingle;
					_videoGrabber.Focus();
				}
				else
				{
					_videoGrabber.BorderStyle = BorderStyle.None;
				}

				_videoGrabber.SetLocation(0, 0, width, height);
			}
		}

		public bool Visible
		{
			get { return _videoGrabber.Visible; }
			set
			{
				if (_videoGrabber.Visible == value)
					return;

				_videoGrabber.Visible = value;
			}
		}

		public object Source
		{
			get { return _videoGrabber; }
		}

		public int ChannelNumber
		{
			get { return _channelIndex; }
		}

		public VideoStatus Status { get; set; }

		public void StartRecording()
		{
		}

		/// <summary>
		/// Needs IsInitialized to have been set from outside; Initialize does not set it. A
		/// realtime part stops updating before recording pauses.
		/// </summary>
		public void StopRecording()
		{
			if (_videoGrabber == null || !_isInitialized)
				return;

			if (_activeSegment != null && _activeSegment is MediaRealtimePart)
			{
				MediaRealtimePart rt = (MediaRealtimePart)_activeSegment;
				rt.StopUpdate();
			}

			_videoGrabber.PauseRecording();
		}

		public void InitializeVideoRecording(IMediaChannel channel)
		{
			if (_videoGrabber == null)
				return;

			if (InitializeVideo != null)
			{
				InitializeVideo(this, new VideoRendererEventArgs(channel, this));
			}
		}

		public void SetError(int errorCode, string errorMessage)
		{
			if (VideoError != null)
			{
				VideoError(this, new VideoErrorEventArgs(this, errorCode, errorMessage));
			}
		}

		public bool IsInitialized
		{
			get { return _isInitialized; }
			set { _isInitialized = value; }
		}

		/// <summary>
		/// The grabber volume 0..0xFFFF maps to 0..1; the setter clamps, so 0.5 becomes 32767 and
		/// 2.0 becomes 65535.
		/// </summary>
		public double AudioVolume
		{
			get
			{
				if (_videoGrabber != null)
				{
					return (double)_videoGrabber.AudioVolume / 0xFFFF;
				}
				return 0d;
			}
			set
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.AudioVolume = (int)(Math.Max(0, Math.Min(1d, value)) * 0xFFFF);
				}
			}
		}

		public bool MuteAudio
		{
			// Reports muted when no grabber is attached.
			get { return _videoGrabber == null || _videoGrabber.MuteAudioRendering; }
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
			get { return _videoGrabber != null && _videoGrabber.VideoProcessing_FlipVertical; }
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
			get { return _videoGrabber != null && _videoGrabber.VideoProcessing_FlipHorizontal; }
			set
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.VideoProcessing_FlipHorizontal = value;
				}
			}
		}

		/// <summary>
		/// ZoomCoeff is in thousandths: 1.5 is stored as 1500, and 1.0 is returned when no grabber
		/// is attached.
		/// </summary>
		public double Zoom
		{
			get
			{
				if (_videoGrabber != null)
				{
					return (double)_videoGrabber.ZoomCoeff / 1000;
				}
				return 1d;
			}
			set
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.ZoomCoeff = (int)(value * 1000);
				}
			}
		}

		public int ZoomXCenter
		{
			get
			{
				if (_videoGrabber != null)
				{
					return _videoGrabber.ZoomXCenter;
				}
				return 0;
			}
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
			get
			{
				if (_videoGrabber != null)
				{
					return _videoGrabber.ZoomYCenter;
				}
				return 0;
			}
			set
			{
				if (_videoGrabber != null)
				{
					_videoGrabber.ZoomYCenter = value;
				}
			}
		}

		private IMediaPart _activeSegment;
		private RenderingMode _renderingMode;
		private bool _capturing;
		private Point _startLocation = Point.Empty;
		private Point _startZoomLocation = Point.Empty;
		/// <summary>
		/// Set only through IsInitialized, and read by StopRecording.
		/// </summary>
		private volatile bool _isInitialized;
		private const double MinJumpTime = 5d;
		/// <summary>
		/// Starting at MinValue makes the first playing sync differ by far more than MinJumpTime,
		/// so it always seeks.
		/// </summary>
		private DateTime _lastTime = DateTime.MinValue;
		/// <summary>
		/// Passed to the properties dialog and exposed as ChannelNumber.
		/// </summary>
		private readonly int _channelIndex = -1;
		private VideoGrabber _videoGrabber;
		private volatile bool _videoGrabberInitialized;
		private volatile bool _initializingSegment;
		/// <summary>
		/// Cleared after the first paused seek and not set again in this class.
		/// </summary>
		private bool _firstPausedVideoTime = true;
	}
}
