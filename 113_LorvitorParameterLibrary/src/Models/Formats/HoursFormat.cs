/*
 * Duration format in hours: FormatValue turns a TimeSpan into total hours, and FormatValueAsString
 * puts the value into a resource format string.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class HoursFormat : MethodFormat
	{
		public HoursFormat() : 
			base("Hours", Strings.FormatLabelHours, Strings.FormatHours, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// TimeSpan.MinValue maps to the inherited DefaultValue; any other span becomes a
			// double, so 90 minutes gives 1.5.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalHours;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_hh_mm_ss__Format, value);
		}
	}
}
