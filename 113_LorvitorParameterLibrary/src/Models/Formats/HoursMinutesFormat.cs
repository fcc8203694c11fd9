/*
 * Duration format that keeps the TimeSpan as it is and renders it as whole hours and minutes with
 * unit labels.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class HoursMinutesFormat : MethodFormat
	{
		public HoursMinutesFormat() :
			base("HoursMinutes", Strings.FormatLabelHoursMinutes, Strings.FormatHoursMinutes, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// TimeSpan.MinValue maps to the inherited DefaultValue; other spans pass through
			// unchanged.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			var timeValue = (TimeSpan) value;
			// Total hours are truncated and the minutes come from the minutes component, so 1 day
			// 2 h 30 min gives 26 and 30.
			return string.Format(Resources.CustomMethodArgument_hh_mm_ss__Format, 
				(int)timeValue.TotalHours, Strings.Unit_Hour, timeValue.Minutes, Strings.Unit_Minute);
		}
	}
}
