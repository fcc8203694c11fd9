namespace MiniUi.Core.Models
{
    /// <summary>
    /// Describes a recording schedule
    /// </summary>
    public class ContextRecordingSchedule
    {
        /// <summary>
        /// Gets or sets the start
        /// </summary>
        public DateTime? RecordingStart { get; set; }

        /// <summary>
        /// Gets or sets the duration
        /// </summary>
        public float DurationHours { get; set; }

        /// <summary>
        /// Gets or sets the number of nights
        /// </summary>
        public int NumberOfNights { get; set; }
    }
}
