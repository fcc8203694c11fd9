/*
 * Represents one video file covering a span of recording time, and drives the owner control's
 * player for it. Open loads the file, turns rendering on, then runs and pauses the player, leaving
 * the segment Paused; Close stops it. The _playState field keeps Start, Pause and Stop from
 * issuing player calls in states where they do not apply. CurrentTimer converts between absolute
 * times and the player's tick position, which is counted from the segment start. OwnerControl must
 * be set before Open or any play call.
 */
using System;
using System.Drawing;

using BraneRix.ComponentModel;

namespace BraneRix.VideoPlayer
{
	/// <summary>
	/// Summary description for VideoSegment.
	/// </summary>
	public class VideoSegment
	{
		private string _fileName;
		private DateTime _start;
		private TimeSpan _duration;
		private VideoControl _owner;

		private bool _opened = false;
		private bool _useContainer = false;
		private PlayState _playState = PlayState.Stopped;
		private Size _defaultSize;

		public VideoSegment(string path, DateTime startTime, 
			DateTime stopTime, PropertyBag bag)
		{
			_fileName = path;
			_start = startTime;
			// Only the duration is kept, so StopTime is rebuilt as _start + _duration.
			_duration = stopTime - startTime;
		}

		public Size DefaultSize
		{
			get
			{ return _defaultSize; }
		}

		public VideoControl OwnerControl
		{
			get
			{ return _owner; }
			set
			{
				if (_owner != value)
				{
					_owner = value;
				}
			}
		}

		public void Open()
		{
			if (!_opened)
			{
				SetDefaultSize();
				_owner.IsRendering = true;
				_opened = true;
				Start();
				Pause();
			}
		}

		public void Close()
		{
			if (_opened)
			{
				_owner.IsRendering = false;
				_opened = false;
				Stop();
			}
		}

		private void SetDefaultSize()
		{
			if (!_useContainer)
			{
				OwnerControl.VideoPlayer.PlayerFileName = _fileName;
				OwnerControl.VideoPlayer.OpenPlayer();
			}
		}

		public string FileName
		{
			get
			{ return _fileName; }
		}

		public void Start()
		{
			if (_playState == PlayState.Stopped ||
				_playState == PlayState.Paused)
			{
				OwnerControl.VideoPlayer.RunPlayer();
				_playState = PlayState.Running;
			}
		}

		public void Pause()
		{
			if (_playState == PlayState.Running)
			{
				OwnerControl.VideoPlayer.PausePlayer();
				_playState = PlayState.Paused;
			}
		}

		public void Stop()
		{
			if (_playState == PlayState.Running ||
				_playState == PlayState.Paused)
			{
				OwnerControl.VideoPlayer.StopPlayer();
				_playState = PlayState.Stopped;
			}
		}

		public void Rewind()
		{
			OwnerControl.VideoPlayer.PlayerTimePosition = 0;
		}

		public TimeSpan Duration
		{
			get
			{ return _duration; }
		}

		public DateTime CurrentTimer
		{
			get
			{ return _start + 
					TimeSpan.FromTicks(OwnerControl.VideoPlayer.PlayerTimePosition);
			}
			set
			{
				TimeSpan span = value - _start;
				double seconds = span.TotalSeconds;
				double current = TimeSpan.FromTicks((OwnerControl.VideoPlayer.PlayerTimePosition)).TotalSeconds;
				// The player seeks only when the gap is over half a second. For example, with
				// start 10:00:00, a value of 10:00:03 and the player at 2.8 s, the gap is 0.2 s,
				// so no seek happens.
				if (Math.Abs(seconds - current) > 0.5)
				{
					OwnerControl.VideoPlayer.SetPlayerTimePosition(span.Ticks);
				}
			}
		}

		public DateTime StartTime
		{
			get
			{ return _start; }
		}

		public DateTime StopTime
		{
			get
			{ return _start + Duration; }
		}
	}
}
