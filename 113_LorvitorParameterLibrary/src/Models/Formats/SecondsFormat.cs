/*
 * Seconds duration format: FormatValue turns a TimeSpan into total seconds, and
 * FormatValueAsString puts the value into a seconds resource string.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class SecondsFormat : MethodFormat
	{
		public SecondsFormat() : 
			base("Seconds", Strings.FormatLabelSeconds, Strings.FormatSeconds, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// TimeSpan.MinValue maps to the inherited DefaultValue; a 2.5-minute span gives 150.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalSeconds;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_sec_Format, value);
		}
	}
}
