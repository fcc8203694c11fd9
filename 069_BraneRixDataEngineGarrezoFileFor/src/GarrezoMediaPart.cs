using System;
using Lorvitor.ComponentModel;
using ITimeZoneDependancy = BraneRix.ComponentModel.ITimeZoneDependancy;
using TimeZoneInformation = System.TimeZone;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a part of a media.
    /// </summary>
    public class GarrezoMediaPart : MediaPart, ITimeZoneDependancy
    {
        /// <summary>
        /// Represents the timezone offset.
        /// </summary>
        private TimeSpan timeZoneOffset = TimeSpan.Zero;

        /// <summary>
        /// Represents the offset in hours when data is collected in a different timezone from the OS, and
        /// the dst settings.
        /// </summary>
        private TimeSpan dstOffset = TimeSpan.Zero;

        /// <summary>
        /// Initializes a new instance of the GarrezoMediaPart class.
        /// </summary>
        /// <param name="path">The path used to open this file.</param>
        /// <param name="startTime">The date/time this media begins.</param>
        /// <param name="duration">The TimeSpan depicting the length of this media.</param>
        /// <param name="bag">A PropertyBag containing the underlying native raw data.</param>
        public GarrezoMediaPart(string path, DateTime startTime, TimeSpan duration, PropertyBag bag)
            : base(path, startTime, duration, bag)
        {
            // dstOffset is the gap between the local start time and its universal form, computed
            // once here; when no current time zone is set it stays zero.
            if (TimeZoneInformation.CurrentTimeZone != null)
                dstOffset = startTime - TimeZoneInformation.CurrentTimeZone.ToUniversalTime(startTime);
        }

        /// <summary>
        /// Gets the date/time this media begins, adjusted by a timezone offset.
        /// </summary>
        public override DateTime StartTime
        {
            // Both offsets are added on every read, so StartTime moves whenever the time zone
            // offset is changed through the interface.
            get { return base.StartTime + timeZoneOffset + dstOffset; }
        }

        /// <summary>
        /// Gets the date/time this media ends, adjusted by a timezone offset.
        /// </summary>
        public override DateTime StopTime
        {
            // StopTime gets the same two offsets as StartTime, which keeps the duration unchanged.
            get { return base.StopTime + timeZoneOffset + dstOffset; }
        }

        #region "ITimeZoneDependancy"

        /// <summary>
        /// Gets a boolean value indicating if this item requires timezone support.
        /// </summary>
        bool ITimeZoneDependancy.TimeZoneDependant
        {
            // Always true, so the host treats every such part as needing a time zone offset.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the timezone offset for this recording.
        /// </summary>
        TimeSpan ITimeZoneDependancy.TimeZoneOffset
        {
            get { return timeZoneOffset; }
            // Stored as is; it takes effect on the next read of StartTime and StopTime.
            set { timeZoneOffset = value; }
        }

        #endregion

        /// <summary>
        /// Always true for this part type.
        /// </summary>
        public bool AdjustDaylightSavings
        {
            get { return true; }
        }
    }
}
