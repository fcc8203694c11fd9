/*
 * Date format that renders a DateTime as the current culture's short date and drops the time of
 * day. For example, a value at 14:30 shows only its date.
 */
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class DateFormat : MethodFormat
	{
		public DateFormat() : 
            base(
            uid: "295AC020-98B4-4FC2-9F18-B136D4366D20", 
            label: Strings.FormatLabelDate, 
            baseDescription: Strings.FormatDate, 
            outputType: MethodOutputType.DateTime) {}

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            // Needs a boxed DateTime; other types throw on the cast.
            return ((System.DateTime)value).ToShortDateString();
        }
	}
}
