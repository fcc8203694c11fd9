using System;
using System.Windows.Forms;
using System.Drawing;

using BraneRix.ComponentModel;

namespace BraneRix.VideoPlayer
{
	/// <summary>
	/// Summary description for VideoPlayerView.
	/// </summary>
	public class VideoPlayerView : ToolViewPlugin
	{
		private VideoControl _control;
		private VideoPlayer _player;
		private ISignalSheet _sheet;
		private DateTime _currentTime = DateTime.Now;
		private DateTime _lastTime = DateTime.MinValue;

		public VideoPlayerView()
		{ }

		public VideoPlayerView(VideoPlayerView other)
		{ }

		public override Control Control
		{
			get
			{ return _control; }
		}

		public override bool StartFloating
		{
			get
			{ return true; }
		}

		public override Control CreateUI(ISignalSheet sheet)
		{
			_sheet = sheet;

			// create the components
			_player = new VideoPlayer();
			_control = new VideoControl();
			_control.Disposed += new EventHandler(OnDisposed);

			if (_sheet != null)
			{
				_sheet.Workspace.PlayBackModeChanged += new EventHandler(OnPlayBackModeChanged);
				_sheet.TimeAxis.TimeMarkerChanged += new EventHandler(OnTimeMarkerChanged);
				_sheet.TimeAxis.DelayedAxisTimeChanged += new EventHandler<AxisTimeArgs>(OnTimeMarkerChanged);

				// initialize the player
				_player.OwnerControl = _control;
				// Runs the same segment lookup and seek as a marker change so the panel shows the
				// right frame at once.
				OnTimeMarkerChanged((DateTime)sheet.TimeAxis.Low + sheet.TimeAxis.TimeMarker);
				if (_sheet.Workspace.PlayBackMode == PlayBackMode.Shuttle)
				{
					_player.StartPlaying();
				}
			}
			return _control;
		}

		private void OnTimeMarkerChanged(object s, AxisTimeArgs e)
		{
			OnTimeMarkerChanged(this, (EventArgs)e);
		}

		private void OnTimeMarkerChanged(object s, EventArgs e)
		{
			DateTime time = (DateTime)_sheet.TimeAxis.Low + _sheet.TimeAxis.TimeMarker;
			OnTimeMarkerChanged(time);
		}

		private void OnTimeMarkerChanged(DateTime time)
		{
			// check to see if the time has gone outside of the current segment
			if (_player.ActiveSegment == null ||
				time >= _player.ActiveSegment.StopTime ||
				time < _player.ActiveSegment.StartTime)
			{
				// readjust the current player and time
				OnPlayerAdjust(time);
			}

			// update player display position
			if (_sheet.Workspace.PlayBackMode != PlayBackMode.Shuttle)
			{
				// Outside shuttle mode every marker change seeks, as the video is not advancing on
				// its own.
				_player.CurrentTime = time;
			}
			else
			{
				// Since Shuttle is an internal method of controlling the timeline, we need
				// to test to see if we need to reseek the time axis so that the video axis
				// will be in sync as it has changed position as time has changed.

				// We do not want to reset the player unless there is a time difference
				// of greater that 0.5 second, and then reset only if the current time is
				// more than 10 seconds from the last player update we did.
				TimeSpan span;
				// With _lastTime at MinValue on the first call the span is huge, so the first
				// shuttle update always seeks.
				span = time - _lastTime;
				// A jump of over 0.5 seconds since the last marker time means the marker was
				// moved, so seek straight away.
				if (Math.Abs(span.TotalSeconds) > 0.5)
				{
					_player.CurrentTime = time;
				}
				else
				{
					DateTime current = DateTime.Now;
					// Small steady steps reseek at most once every 10 seconds of wall time to
					// correct drift; for example, steps of 0.1 seconds seek only when _currentTime
					// is over 10 seconds old.
					if (Math.Abs((current - _currentTime).TotalSeconds) > 10.0)
					{
						_player.CurrentTime = time;
						_currentTime = current;
					}
				}
			}

			// update last time to current time
			_lastTime = time;
		}

		private void OnPlayBackModeChanged(object s, EventArgs e)
		{
			// Plays only while the sheet is visible and in shuttle mode; any other change pauses.
			if (_sheet.IsVisible && _sheet.Workspace.PlayBackMode == PlayBackMode.Shuttle)
			{
				_player.StartPlaying();
			}
			else
			{
				_player.PausePlaying();
			}
		}

		private void OnPlayerAdjust(DateTime time)
		{
			// locate the media channel
			IMediaChannels mediaChannels = _sheet.Workspace.Recording.MediaChannels;
			// Only the first media channel is used, and only when its type includes the VideoFile
			// flag.
			if (mediaChannels.Count > 0 &&
				(mediaChannels[0].Type & MediaType.VideoFile) == MediaType.VideoFile)
			{
				// find the segment based on the current time
				foreach (IMediaPart part in _sheet.Workspace.Recording.MediaChannels[0].Parts)
				{
					// A part covers its start time but not its stop time, so a time on a boundary
					// picks the later part.
					if (time >= part.StartTime && time < part.StopTime)
					{
						// when we find a match, open a new segment
						VideoSegment segment;
						segment = new VideoSegment(part.Path, part.StartTime, part.StopTime, part.Properties);
						_player.ActiveSegment = segment;

						// update the segment with the correct timing
						_player.CurrentTime = time;

						// record the time updated
						_currentTime = DateTime.Now;
						return; // exit
					}
				}
			}
			// no active segment has been located
			_player.ActiveSegment = null;
		}

		private void OnDisposed(object s, EventArgs e)
		{
			// clean-up the player
			_player.Dispose();

			// unhook managers
			_control.Disposed -= new EventHandler(OnDisposed);
			if (_sheet != null)
			{
				_sheet.Workspace.PlayBackModeChanged -= new EventHandler(OnPlayBackModeChanged);
				_sheet.TimeAxis.TimeMarkerChanged -= new EventHandler(OnTimeMarkerChanged);
				_sheet.TimeAxis.DelayedAxisTimeChanged -= new EventHandler<AxisTimeArgs>(OnTimeMarkerChanged);
			}
		}

		public override PropertyBag Properties
		{
			get
			{ return null; }
			set
			{}
		}

		public override string ID
		{
			get
			{ return "VideoPlayer"; }
		}

		public override string Name
		{
			get
			{ return "Video Player"; }
		}
	
		public override Version Version
		{
			get
			{ return new Version(2, 0, 0); }
		}

		public override object Clone()
		{
			return new VideoPlayerView(this);
		}

		public override Size DefaultSize
		{
			get
			{ return new Size(300, 300); }
		}

		public override LicensingStatus Licensing
		{
			get
			{
				try
				{
					// Licensing is probed by building a control; only a LicenseException counts as
					// unlicensed, other exceptions propagate.
					VideoControl ctl = new VideoControl();
					ctl.Dispose();
					return LicensingStatus.Licensed;
				}
				catch (System.ComponentModel.LicenseException)
				{
					return LicensingStatus.Unlicensed;
				}
			}
		}
	}
}
