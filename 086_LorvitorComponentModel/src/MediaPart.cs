/*
 * Describes one recorded media file by its path and a fixed time window. The stop time is worked
 * out once as start plus duration, and Duration recomputes the gap without going below zero.
 * UpdateStartTime moves the window but keeps its length.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class MediaPart : IMediaPart
	{

		#region Constructors

		public MediaPart(string path, DateTime startTime, TimeSpan duration)
		{
            _path = path;
			_startTime = startTime;
            _stopTime = _startTime.Add( duration );
		}

		/// <summary>
		/// The property bag is kept as Properties.
		/// </summary>
		public MediaPart( string path, DateTime startTime, TimeSpan duration, PropertyBag propertyBag ) : this (path, startTime, duration)
		{
			Properties = propertyBag;
		}

		public PropertyBag Properties { get; }

		/// <summary>The key MediaInfoLoader puts a video's animal names under.</summary>
		public const string SubjectNamesProperty = "AnimalIdsXml";

		#endregion

		#region IMediaPart Members

		public virtual DateTime StartTime
		{
			get { return _startTime; }
		}

		public virtual DateTime StopTime
		{
			get { return _stopTime; }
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

        public void UpdateStartTime( DateTime startTime )
        {
            // Duration must be read before _startTime changes. For example, a part from 10:00 to
            // 10:05 moved to 11:00 keeps its 5 minutes and stops at 11:05.
            TimeSpan duration = Duration;
            _startTime = startTime;
            _stopTime = _startTime + duration;
        }

        /// <summary>
        /// There is nothing to stop here, because the window is fixed, unlike MediaRealtimePart
        /// whose stop time follows the clock.
        /// </summary>
        public void StopUpdate()
        {
        }

		#endregion

        #region Fields

        private readonly string   _path;
        private DateTime _startTime;
        private DateTime _stopTime;

        #endregion
    }
}
