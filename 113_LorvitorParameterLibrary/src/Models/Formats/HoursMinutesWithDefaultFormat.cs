/*
 * Hours-and-minutes duration format whose default is built from the Hours and Minutes arguments
 * and rendered with the same resource string as real values.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class HoursMinutesWithDefaultFormat : MethodFormat
	{
		public HoursMinutesWithDefaultFormat() :
			base("HoursMinutesWithDefault", Strings.FormatLabelHoursMinutesWithDefaultValue, Strings.FormatHoursMinutesWithDefaultValue, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			var timeValue = (TimeSpan) value;
			// A 90-minute span gives 1 and 30 as the hour and minute figures; for negative spans
			// the hour cast truncates toward zero.
			return string.Format(Resources.CustomMethodArgument_hh_mm_ss__Format,
				(int) timeValue.TotalHours, Strings.Unit_Hour, timeValue.Minutes, Strings.Unit_Minute);
		}

		public override object DefaultValue(MethodArguments args)
		{
			var hours = args[Uid, "Hours"]?.Values[0];
			var minutes = args[Uid, "Minutes"]?.Values[0];
			// If either argument is missing, the result is null rather than a partial default.
			if (hours == null || minutes == null) { return null; }
			// The default comes back as formatted text, not as a TimeSpan; Convert.ToInt32 throws
			// for non-numeric values.
			return string.Format(Resources.CustomMethodArgument_hh_mm_ss__Format,
				Convert.ToInt32(hours), Strings.Unit_Hour, Convert.ToInt32(minutes), Strings.Unit_Minute);
		}
	}
}
