/*
 * Duration format that shows a TimeSpan as total minutes, with TimeSpan.MinValue mapped to null.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class MinutesFormat : MethodFormat
	{
        public MinutesFormat() 
            : base(
            uid: "3597E834-4550-4571-A33C-ADC8D0B05AEC", 
            label: Strings.FormatLabelMinutes, 
            baseDescription: Strings.FormatMinutes, 
            outputType: MethodOutputType.Duration)
		{
		}

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            var duration = (TimeSpan)value;
            // For example, 90 seconds gives 1.5 minutes.
            return duration == TimeSpan.MinValue ? null : (object)duration.TotalMinutes;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            // Shows at most one decimal with no trailing zero, so 1.5 shows "1.5" and 3.0 shows
            // "3". A null value gives empty text.
            return String.Format("{0:0.#}", value);
        }
	}
}
