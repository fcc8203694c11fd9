/*
 * Duration format that shows a TimeSpan as a number of hours and treats TimeSpan.MinValue as no
 * value.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class HoursFormat : MethodFormat
	{
        public HoursFormat()
            : base(
                uid: "11C3EA24-1925-492C-9E59-E5AFCCDD470B", 
                label: Strings.FormatLabelHours, 
                baseDescription: Strings.FormatHours, 
                outputType: MethodOutputType.Duration) { }

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            var val = (TimeSpan) value;
            // For example, 1h30m gives 1.5. The boxed TimeSpan must not be null.
            return val == TimeSpan.MinValue ? null : (object)val.TotalHours;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            // Shows up to two decimals with trailing zeros dropped, so 1.5 shows "1.5" and 2.0
            // shows "2".
            return String.Format("{0:0.##}", value);            
        }
    }
}
