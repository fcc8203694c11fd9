using System;

namespace BraneRix.ComponentModel
{
    public class MediaPart : IMediaPart
    {
        #region Properties

        /// <summary>The path.</summary>
        private readonly string _path;

        /// <summary>The start time.</summary>
        protected DateTime _startTime;

        /// <summary>The stop time.</summary>
        protected DateTime _stopTime;

        /// <summary>The properties.</summary>
        private readonly PropertyBag _properties;

        #endregion
        #region Construction/Destruction

        /// <summary>Initializes a new instance of the <see cref="MediaPart" /> class.</summary>
        /// <param name="path">The path.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="bag">The bag.</param>
        public MediaPart(string path, DateTime startTime, TimeSpan duration, PropertyBag bag)
        {
            // The stop time is fixed at construction as start plus duration. Subclasses may change
            // the protected fields.
            _path = path;
            _startTime = startTime;
            _stopTime = _startTime.Add(duration);
            _properties = bag;
        }

        #endregion
        #region IMediaPart Members

        /// <summary>Gets the start time.</summary>
        /// <value>The start time.</value>
        public virtual DateTime StartTime
        {
            get { return _startTime; }
        }

        /// <summary>Gets the stop time.</summary>
        /// <value>The stop time.</value>
        public virtual DateTime StopTime
        {
            get { return _stopTime; }
        }

        /// <summary>Gets the duration.</summary>
        /// <value>The duration.</value>
        public TimeSpan Duration
        {
            // Clamped so that a stop time before the start gives zero, never a negative span.
            get
            {
                TimeSpan span = StopTime - StartTime;
                if (span < TimeSpan.Zero) return TimeSpan.Zero;
                return span;
            }
        }

        /// <summary>Gets the path.</summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>Gets the properties.</summary>
        /// <value>The properties.</value>
        public PropertyBag Properties
        {
            get { return _properties; }
        }

        #endregion
        #region Public Methods

        /// <summary>Updates the start time.</summary>
        /// <param name="startTime">The start time.</param>
        public void UpdateStartTime(DateTime startTime)
        {
            TimeSpan duration = this.Duration;
            _startTime = startTime;
            _stopTime = _startTime + duration;
        }

        #endregion
    }
}
