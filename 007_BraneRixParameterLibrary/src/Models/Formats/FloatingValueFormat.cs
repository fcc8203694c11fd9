/*
 * Plain numeric format. FormatValue turns a missing or NaN double into null. FormatValueAsString
 * rounds to the number of decimals stored in this format's own "v1" argument.
 */
using System;
using System.Globalization;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
	public class FloatingValueFormat : MethodFormat
	{
        public FloatingValueFormat()
            : base(
            uid: "427C8A01-D8F3-4748-9F2C-B088AEDFBE78",
            label: Strings.FormatLabelFloatingValue, 
            baseDescription: Strings.FormatFloatingValue, 
            outputType: MethodOutputType.FloatingValue)
		{
		}

	    public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
	    {
	        if (value == null)
	            return null;

	        // The value must be a boxed double; other numeric types fail the unboxing cast.
	        var f = (double) value;
	        if (double.IsNaN(f))
	            return null;
            return f;
	    }

	    public override string FormatValueAsString(MethodArguments args, object value)
	    {
	        var val = (double)value;
	        if (double.IsNaN(val) || double.IsInfinity(val))
	            return string.Empty;
	        // The "v1" argument under this format's Uid must be present in args. Math.Round
	        // accepts 0 to 15 decimals, so 3.14159 with 2 gives 3.14. Midpoints round to even, so
	        // 2.5 with 0 gives 2.
	        var decimals = Convert.ToInt32(args[Uid, "v1"].Values[0]);
	        return Math.Round(val, decimals).ToString(CultureInfo.CurrentCulture);
	    }
	}
}
