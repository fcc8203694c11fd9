/*
 * Percentage format. FormatValue turns a fraction into a percent. FormatValueAsString rounds that
 * percent to the decimals stored in this format's "v1" argument.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class PercentageFormat : MethodFormat
	{
		public PercentageFormat() :
            base(
            uid: "705F86D4-01A0-49A1-AB78-D3BD7649527C", 
            label: Strings.FormatLabelPercentage, 
            baseDescription: Strings.FormatPercentage, 
            outputType: MethodOutputType.Percentage) {}

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            if (value == null)
                return null;
            var decimalValue = (double)value;
            if (double.IsNaN(decimalValue))
            {
                return null;
            }
            // For example, 0.1234 becomes 12.34. Null and NaN give null instead.
            return 100.0 * decimalValue;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
	    {
	        var percent = (double) value;
            if (double.IsNaN(percent) || double.IsInfinity(percent))
                return string.Empty;
	        var decimals = Convert.ToInt32(args[Uid, "v1"].Values[0]);
	        // Decimals are capped at 15, the most Math.Round accepts, so a larger setting still
	        // works. 12.345 with 1 decimal gives 12.3, written in the current culture.
	        return Math.Round(percent, Math.Min(decimals, 15)).ToString();
	    }
	}
}
