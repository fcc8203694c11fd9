using MiniUi.Core.Models;
using Lorvitor.ComponentModel;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Helper methods for working with recording templates.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// Attempts to add a schedule to the given template if a start time or duration has been configured.
        /// </summary>
        /// <param name="template">The template to update.</param>
        /// <param name="schedule">The schedule to add to the template, can be null</param>
        public static void AddScheduleToTemplate(this RecordingTemplate template, ContextRecordingSchedule? schedule)
        {
            if (schedule is null)
            {
                return;
            }

            // A start time yields one schedule per night; otherwise a duration alone yields one
            // immediate schedule.
            if (schedule.RecordingStart.HasValue && schedule.RecordingStart.Value > DateTime.MinValue)
            {
                var nights = schedule.NumberOfNights;
                var start = schedule.RecordingStart.Value;
                var duration = schedule.DurationHours;

                // Zero nights is treated as one so a start time always produces at least one
                // schedule.
                if (nights == 0)
                {
                    nights = 1;
                }

                template.Properties["StartDateTime"] = start;
                template.Properties["NumberOfDays"] = nights;

                // Each night starts a day later at the same time, e.g. 22:00 for 3 nights gives
                // day 1, 2 and 3 at 22:00.
                for (var idx = 0; idx < nights; idx++)
                {
                    template.Schedules.Add(new ScheduleTemplate(start, TimeSpan.FromHours(duration)));
                    start = start.AddDays(1);
                }
            }
            else if (schedule.DurationHours > 0)
            {
                // Add duration but no schedule start, the device will need to stop existing recordings before it can start recording immediately.
                template.Schedules.Add(new ScheduleTemplate(DateTime.MinValue, TimeSpan.FromHours(schedule.DurationHours)));
            }

            // Duration is recorded separately whenever positive, whichever branch ran above.
            if (schedule.DurationHours > 0)
            {
                template.Properties["Duration"] = TimeSpan.FromHours(schedule.DurationHours);
            }
        }
    }
}
