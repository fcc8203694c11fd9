/*
 * Describes a media part that is still being recorded. Until StopUpdate runs, every read of
 * StopTime moves the stop time to DeviceClock.Now, so Duration grows live. After StopUpdate the
 * stop time stays fixed at that moment.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class MediaRealtimePart : IMediaPart
	{
		#region Constructors
        public MediaRealtimePart(string path, DateTime startTime)
        {
            _path = path;
            _startTime = startTime;
            _update = true;
        }
		#endregion

        #region IMediaPart updating
        public void StopUpdate()
        {
            _stopTime = DeviceClock.Now;
            _update = false;
        }
        #endregion

        #region IMediaPart Members

        public virtual DateTime StartTime
		{
			get { return _startTime; }
		}

		public virtual DateTime StopTime
		{
			get 
            {
                // This getter changes state, so even reading Duration or calling UpdateStartTime
                // moves the stop time forward while _update is set.
                if ( _update )
                {
                    _stopTime = DeviceClock.Now;
                }

                return _stopTime; 
            }
		}

		public TimeSpan Duration
		{
			get
			{
				TimeSpan result = StopTime - StartTime;

				if( result < TimeSpan.Zero )
				{
					return TimeSpan.Zero;
				}

				return result;
			}
		}

        public string Path
        {
            get { return _path; }
        }

        public void UpdateStartTime(DateTime startTime)
        {
            // While still updating, the next StopTime read replaces this computed stop with the
            // current time. The kept duration therefore only lasts once StopUpdate has run.
            TimeSpan duration = Duration;
            _startTime = startTime;
            _stopTime = _startTime + duration;
        }
        #endregion

        #region Fields

        private readonly string _path;
        private bool _update;
        private DateTime _startTime;
        private DateTime _stopTime;

		#endregion
    }
}
