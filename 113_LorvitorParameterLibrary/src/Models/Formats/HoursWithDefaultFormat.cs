/*
 * Hours duration format that replaces TimeSpan.MinValue with a DefaultValue argument read from
 * this format's own arguments.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class HoursWithDefaultFormat : MethodFormat
	{
		public HoursWithDefaultFormat() :
			base("HoursWithDefault", Strings.FormatLabelHoursWithDefaultValue, Strings.FormatHoursWithDefaultValue, MethodOutputType.Duration)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			var timeSpanValue = (TimeSpan) value;
			// Other spans become total hours as a double, so 45 minutes gives 0.75.
			return timeSpanValue == TimeSpan.MinValue ? DefaultValue(args) : timeSpanValue.TotalHours;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return string.Format(Resources.CustomMethodArgument_hh_mm_ss__Format, value);
		}

		public override object DefaultValue(MethodArguments args)
		{
			var defaultValue = args[Uid, "DefaultValue"]?.Values[0];
			decimal decimalValue;
			// Numeric text becomes a decimal rather than a double, so "2.5" returns 2.5m; other
			// text is returned as it is, and a missing argument gives null.
			return decimal.TryParse(defaultValue, out decimalValue) ? decimalValue : (object) defaultValue;
		}
	}
}
