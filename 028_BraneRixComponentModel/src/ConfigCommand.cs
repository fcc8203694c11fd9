/*
 * Builds a device command string from the settings that were explicitly assigned: each setter
 * records a flag, and ToString emits a bracketed section only for flagged values. The T3 form
 * wraps the output in a prefix and a trailing '#', adds ';' before each section close, and is the
 * only form that can include the schedule. The other form appends a "DELETE MEASUREMENTS ALL" line
 * when ClearRecording is true, which is the default.
 */
using System;
using System.Text;

namespace BraneRix.ComponentModel
{
	public class ConfigCommand
	{
		public ConfigCommand(bool isT3Command)
		{
			this.isT3 = isT3Command;
			this.ClearRecording = true;
		}
		bool setClock, setEject, setSchedule, isT3, clearRecording;
		DateTime clock, schedule;
		bool eject;

		public bool IsDeviceClockSet { get { return setClock; } }
		public DateTime DeviceClock { get { return clock; } set { this.clock = value; setClock = true; } }
		public DateTime ScheduleRecording { get { return schedule; } set { this.schedule = value; setSchedule = true; } }
		public bool Eject { get { return eject; } set { this.eject = value; setEject = true; } }
		public bool ClearRecording { get { return clearRecording; } set { this.clearRecording = value; } }

        private string cmdPrefix()
        {
            return "$$#C";
        }

		/// <summary>
		/// A T3 command with only the clock set yields "$$#C:[CLOCK:&lt;time&gt;;:]#". A non-T3
		/// command left at its defaults yields just "DELETE MEASUREMENTS ALL" followed by a
		/// newline.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (isT3)
				sb.Append(cmdPrefix() + ":");

			if (setClock)
			{
				sb.Append("[CLOCK:");
				sb.Append(this.clock.ToCompactISOString());
				if (isT3) sb.Append(';');
				sb.Append(":]");
			}
			if (isT3 && setSchedule)
			{
				sb.Append("[STIME:");
				sb.Append(this.schedule.ToCompactISOString());
				sb.Append(';');
				sb.Append(":]");
			}
			// The eject section is written only when Eject was assigned and is true; assigning
			// false emits nothing.
			if (setEject && eject)
			{
				sb.Append("[EJECT:");
                sb.Append("{WATCH:none}");
				if (isT3) sb.Append(';');
				sb.Append(":]");
			}

			if (!isT3 && ClearRecording) sb.AppendLine("DELETE MEASUREMENTS ALL");

			if (isT3)
				sb.Append('#');

			return sb.ToString();
		}
	}
}
