/*
 * Format entry for DateTime outputs that shows only the current culture's short date; the value
 * must be a boxed DateTime.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class DateFormat : MethodFormat
	{
		public DateFormat() :
			base("Date", Strings.FormatLabelDate, Strings.FormatDate, MethodOutputType.DateTime)
		{
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return ((System.DateTime) value).ToShortDateString();
		}
	}
}
