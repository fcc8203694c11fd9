/*
 * Describes a media part whose stop time keeps moving with the device clock while it is still
 * recording, until StopUpdate fixes it.
 */
using System;

namespace BraneRix.ComponentModel
{
    public class MediaRealtimePart : IMediaPart
    {
        private readonly string _path;
        private readonly DateTime _startTime;
        private DateTime _stopTime;
        private readonly PropertyBag _properties;
        private bool _updatingTIme;

        public MediaRealtimePart(string path, DateTime startTime, PropertyBag bag)
        {
            _path = path;
            _startTime = startTime;
            _properties = bag;
            _updatingTIme = true;
        }

        /// <summary>
        /// Stamps the stop time with the current device clock and ends tracking; later reads of
        /// StopTime return this value.
        /// </summary>
        public void StopUpdate()
        {
            _stopTime = DeviceClock.Now;
            _updatingTIme = false;
        }


        public virtual DateTime StartTime
        {
            get { return _startTime; }
        }

        /// <summary>
        /// While tracking, each read stores and returns DeviceClock.Now, so two reads can differ.
        /// </summary>
        public virtual DateTime StopTime
        {
            get
            {
                if(_updatingTIme)
                    _stopTime = DeviceClock.Now;
                return _stopTime;
            }
        }

        /// <summary>
        /// Clamped to zero if the clock reads earlier than the start.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                TimeSpan span= StopTime - StartTime;
                if(span < TimeSpan.Zero)
                    return TimeSpan.Zero;
                return span;
            }
        }

        public string Path
        {
            get { return _path; }
        }

        public PropertyBag Properties
        {
            get { return _properties; }
        }
    }
}
