/*
 * Format entry for DateTime outputs that renders a value with the current culture's general
 * date-and-time pattern; the value must be a boxed DateTime, or the cast throws.
 */
using System.Globalization;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class DateAndTimeFormat : MethodFormat
	{
		public DateAndTimeFormat() :
			base("DateAndTime", Strings.FormatLabelDateAndTime, Strings.FormatDateAndTime, MethodOutputType.DateTime)
		{
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return ((System.DateTime) value).ToString(CultureInfo.CurrentCulture);
		}
	}
}
