/*
 * Date-and-time format that renders a DateTime with the current culture's general pattern, which
 * shows the date plus the long time. FormatValue is inherited and passes the value through
 * unchanged.
 */
using System.Globalization;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class DateAndTimeFormat : MethodFormat
	{
		public DateAndTimeFormat() : 
            base(uid: "794F2256-729C-4E8E-918B-B4FFC8D856B0", 
                 label: Strings.FormatLabelDateAndTime, 
                 baseDescription: Strings.FormatDateAndTime, 
                 outputType: MethodOutputType.DateTime) {}

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            // The value must be a boxed DateTime; any other type throws InvalidCastException.
            return ((System.DateTime)value).ToString(CultureInfo.CurrentCulture);
        }
	}
}
