/*
 * Format entry for DateTime outputs that shows only the current culture's short time; the value
 * must be a boxed DateTime.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class TimeFormat : MethodFormat
	{
		public TimeFormat() : 
			base("Time", Strings.FormatLabelTime, Strings.FormatTime, MethodOutputType.DateTime)
		{
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			return ((System.DateTime) value).ToShortTimeString();
		}
	}
}
