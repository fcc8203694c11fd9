using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;

namespace MiniUi.Core.Models
{
    /// <summary>
    /// Object with intent to normalize validation of configuration context
    /// </summary>
    public class ConfigurationContextValidator
    {
        public ConfigurationContextValidator(IConfigureContext context)
        {
            // Errors must exist before validation runs, since the validation adds to it.
            Errors = new List<KeyValuePair<int, string>>();

            RecordingId = context.RecordingId;
            PatientInfo = new SubjectInfo();

            ValidateAndSetRecordingSchedule(context.StartTime, context.NumberOfNights, context.Duration);
        }

        /// <summary>
        /// Gets or sets the recording identifier.
        /// </summary>
        /// <value>
        /// The recording identifier.
        /// </value>
        public string RecordingId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasError => Errors.Any();

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>
        /// The errors.
        /// </value>
        public List<KeyValuePair<int, string>> Errors { get; }

        /// <summary>
        /// Gets the patient information.
        /// </summary>
        /// <value>
        /// The patient information.
        /// </value>
        public SubjectInfo PatientInfo { get; }

        /// <summary>
        /// Gets or sets the recording schedule
        /// </summary>
        public ContextRecordingSchedule? RecordingSchedule { get; set; }

        private void ValidateAndSetRecordingSchedule(string startTimeText, string numberOfNightsText, string durationText)
        {
            // All three inputs empty means no schedule and no errors.
            if (string.IsNullOrEmpty(startTimeText) && string.IsNullOrEmpty(numberOfNightsText) &&
                string.IsNullOrEmpty(durationText))
            {
                RecordingSchedule = null;
                return;
            }

            var schedule = new ContextRecordingSchedule();

            if (!string.IsNullOrEmpty(durationText))
            {
                // Parsed with the current culture, so a decimal comma or point depends on the
                // machine's settings; zero or negative is accepted but ignored.
                if (!float.TryParse(durationText, out var duration))
                {
                    AddError(605, "Recording duration set but is an invalid value");
                }
                else if (duration > 0)
                {
                    schedule.DurationHours = duration;
                }
            }

            if (!string.IsNullOrEmpty(startTimeText))
            {
                var startTime = startTimeText;
                var dateTime = DateTime.MinValue;

                try
                {
                    // Failure leaves dateTime at MinValue, so error 606 is added below as well as
                    // 626.
                    dateTime = startTime.CompactISOAsDateTime();
                }
                catch (Exception)
                {
                    AddError(626, $"Failed to parse {startTime} to Date");
                }

                // Checked against local time; a parse failure also falls here, giving 606 twice
                // for one bad input.
                if (dateTime < DateTime.Now)
                {
                    AddError(606, "Scheduled time set but is invalid or less than the current time");
                }
                // Duration is parsed first so this check sees the parsed value.
                if (schedule.DurationHours <= 0)
                {
                    AddError(625, $"Scheduled time is set to {dateTime} but duration has not been set");
                }

                if (dateTime > DateTime.MinValue)
                {
                    schedule.RecordingStart = dateTime;
                }
                else
                {
                    AddError(606, "Scheduled time set but is invalid or less than the current time");
                }
            }

            if (!string.IsNullOrEmpty(numberOfNightsText))
            {
                // Parsed nights are accepted as is, including zero or negative values.
                if (!int.TryParse(numberOfNightsText, out var numberOfNights))
                {
                    AddError(607, "Number of nights set but is an invalid value");
                }
                else
                {
                    schedule.NumberOfNights = numberOfNights;
                }
            }

            // The schedule is set even when errors were recorded, so callers must check HasError.
            RecordingSchedule = schedule;
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        private void AddError(int code, string message)
        {
            Errors.Add(new KeyValuePair<int, string>(code, message));
        }
    }
}
