/*
 * Plain schedule holder. In ConsoleDeviceConfiguration, a zero DurationHours or NumberOfNights and
 * a null RecordingStart mean the value was not set.
 */
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using System;

namespace Lorvitor.SelveZa.Models
{
    public class ConsoleRecordingSchedule
    {
        public DateTime? RecordingStart { get; set; }
        public int DurationHours { get; set; }
        public int NumberOfNights { get; set; }
    }
}
