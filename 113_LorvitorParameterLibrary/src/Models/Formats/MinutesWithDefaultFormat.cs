/*
 * Minutes duration format that returns a DefaultValue argument for TimeSpan.MinValue instead of a
 * computed figure.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class MinutesWithDefaultFormat : MethodFormat
	{
		public MinutesWithDefaultFormat() :
			base("MinutesWithDefault", Strings.FormatLabelMinutesWithDefaultValue, Strings.FormatMinutesWithDefaultValue, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// Other spans give total minutes, so 2 hours gives 120.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalMinutes;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_min_Format, value);
		}

		public override object DefaultValue(MethodArguments args)
		{
			var defaultValue = args[Uid, "DefaultValue"]?.Values[0];
			decimal decimalValue;
			// Numeric text is returned as a decimal, so "15" gives 15m; text that does not parse
			// is passed back as the string, and a missing argument gives null.
			return decimal.TryParse(defaultValue, out decimalValue) ? decimalValue : (object) defaultValue;
		}
	}
}
