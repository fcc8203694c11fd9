/*
 * Duration format that shows a TimeSpan as total seconds, with TimeSpan.MinValue mapped to null.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class SecondsFormat : MethodFormat
	{
        public SecondsFormat() 
            : base(
            uid: "79E76BCA-0D74-45F8-ADA5-1BEF35A825C8", 
            label: Strings.FormatLabelSeconds, 
            baseDescription: Strings.FormatSeconds, 
            outputType: MethodOutputType.Duration) {}

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            var duration = (TimeSpan)value;
            // For example, 2 minutes 5 seconds gives 125.
            return duration == TimeSpan.MinValue ? null : (object)duration.TotalSeconds;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            // Always one decimal place, so 125 shows "125.0" and 12.34 shows "12.3".
            return String.Format("{0:F1}", value);
        }
	}
}
