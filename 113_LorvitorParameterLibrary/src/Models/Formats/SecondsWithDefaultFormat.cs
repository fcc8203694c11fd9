/*
 * Seconds duration format that replaces TimeSpan.MinValue with a DefaultValue argument and
 * otherwise reports total seconds as a double.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class SecondsWithDefaultFormat : MethodFormat
	{
		public SecondsWithDefaultFormat() :
			base("SecondsWithDefault", Strings.FormatLabelSecondsWithDefaultValue, Strings.FormatSecondsWithDefaultValue, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalSeconds;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_sec_Format, value);
		}

		public override object DefaultValue(MethodArguments args)
		{
			var defaultValue = args[Uid, "DefaultValue"]?.Values[0];
			double doubleValue;
			// Unlike the other defaults here, numeric text becomes a TimeSpan, so "90" gives 1 min
			// 30 s rather than a number of seconds; other text is returned unchanged, and a
			// missing argument gives null.
			return double.TryParse(defaultValue, out doubleValue) ? TimeSpan.FromSeconds(doubleValue) : (object)defaultValue;
		}
	}
}
