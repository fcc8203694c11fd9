/*
 * Duration format that keeps the TimeSpan itself as the value and maps TimeSpan.MinValue to null.
 * The text form is whole hours and minutes with localized abbreviations.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class HoursMinutesFormat : MethodFormat
	{
		public HoursMinutesFormat() :
            base(
            	uid: "DC6C9B9A-3E05-4BEF-803B-911C759988B2",
            	label: Strings.FormatLabelHoursMinutes, 
                baseDescription: Strings.FormatHoursMinutes, 
                outputType: MethodOutputType.Duration) { }

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            var val = (TimeSpan)value;
            return val == TimeSpan.MinValue ? null : (object)val;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            var val = (TimeSpan) value;
            // Hours come from TotalHours truncated, so days fold into the hours: 1 day 2h30m
            // prints 26 hours and 30 minutes. Seconds are dropped, and a null value throws on the
            // cast.
            return string.Format("{0}{1} {2}{3}", (int)val.TotalHours, Strings.hours_abbreviation, val.Minutes, Strings.minutes_abbreviation);
        }
	}
}
