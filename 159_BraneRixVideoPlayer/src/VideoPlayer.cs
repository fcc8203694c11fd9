/*
 * Keeps one active video segment, or none, attached to a shared video control, and passes play,
 * pause, stop and time changes on to it. Setting ActiveSegment closes and detaches the previous
 * segment, attaches the new one to the owner control and opens it, then resumes playback if play
 * was requested. The _started flag records that request, so later segment switches and seeks call
 * StartPlaying again. OwnerControl must be set before a segment is assigned, because the setter
 * dereferences it.
 */
using System;
using System.Collections.Generic;

using BraneRix.ApplicationModel;

namespace BraneRix.VideoPlayer
{
	/// <summary>
	/// Summary description for VideoPlayer.
	/// </summary>
	public class VideoPlayer : IDisposable
	{
		private List<VideoSegment> _segments = new List<VideoSegment>();
		private VideoSegment _active;
		private VideoControl _owner;
		private DateTime _currentTime;
		private bool _started = false;

		public VideoPlayer()
		{
			_currentTime = DateTime.MinValue;
		}

		public void Dispose()
		{
		}

		public VideoControl OwnerControl
		{
			get
			{ return _owner; }
			set
			{
				_owner = value;
				if (ActiveSegment != null)
				{
					ActiveSegment.OwnerControl = value;
				}
			}
		}

		public void StartPlaying()
		{
			if (ActiveSegment != null)
			{
				_started = true;
				ActiveSegment.Start();
			}
		}

		public void PausePlaying()
		{
			if (ActiveSegment != null)
			{
				ActiveSegment.Pause();
			}
			_started = false;
		}

		public void StopPlaying()
		{
			if (ActiveSegment != null)
			{
				ActiveSegment.Stop();
			}
			_started = false;
		}

		public DateTime StartTime
		{
			get
			{ return ActiveSegment != null ? ActiveSegment.StartTime : DateTime.MinValue; }
		}

		public DateTime StopTime
		{
			get
			{ return ActiveSegment != null ? ActiveSegment.StopTime : DateTime.MinValue; }
		}

		public DateTime CurrentTime
		{
			get
			{ return _currentTime; }
			set
			{
				_currentTime = value;
				// The segment seeks only when the time falls in its half-open range [StartTime,
				// StopTime). Otherwise only the stored time changes.
				if (_active != null && 
					value >= _active.StartTime && value < _active.StopTime)
				{
					_active.CurrentTimer = value;
				}
				if (_started)
				{
					StartPlaying();
				}
			}
		}

		public TimeSpan Duration
		{
			get
			{ return StopTime - StartTime; }
		}

		public VideoSegment ActiveSegment
		{
			get
			{ return _active; }
			set
			{
				if (_active != value)
				{
					VideoSegment oldSegment = _active;
					_active = value;
					if (oldSegment != null)
					{
						// The old segment is closed and detached before the new one opens on the
						// same player.
						oldSegment.Close();
						oldSegment.OwnerControl = null;
					}
					if (_active != null)
					{
						_owner.IsRendering = true;
						_active.OwnerControl = _owner;
						_active.Open();
					}
					else
					{
						_owner.IsRendering = false;
					}
					if (_started)
					{
						StartPlaying();
					}
				}
			}
		}
	}
}
