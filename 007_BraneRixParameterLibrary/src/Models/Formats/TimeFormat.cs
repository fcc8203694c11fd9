/*
 * Time format that renders a DateTime as the current culture's short time and drops the date.
 * Values pass through the inherited FormatValue unchanged.
 */
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class TimeFormat : MethodFormat
	{
		public TimeFormat() : 
            base(
            uid: "269CFA22-A66D-4028-B45D-74FBD7D570A8", 
            label: Strings.FormatLabelTime, 
            baseDescription: Strings.FormatTime, 
            outputType: MethodOutputType.DateTime) {}

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            return ((System.DateTime)value).ToShortTimeString();
        }
	}
}
