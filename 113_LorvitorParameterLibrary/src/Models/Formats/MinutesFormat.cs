/*
 * Minutes duration format: FormatValue gives the total minutes of a TimeSpan, and
 * FormatValueAsString fills a minutes resource string.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class MinutesFormat : MethodFormat
	{
		public MinutesFormat() : 
			base("Minutes", Strings.FormatLabelMinutes, Strings.FormatMinutes, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// A span of 1 min 30 s gives 1.5.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalMinutes;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_min_Format, value);
		}

		public override object DefaultValue(MethodArguments args)
		{
			// With no default, FormatValue turns TimeSpan.MinValue into null.
			return null;
		}
	}
}
