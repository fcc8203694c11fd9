/*
 * Format for floating-point outputs: FormatValue swaps null or NaN for the inherited DefaultValue,
 * and FormatValueAsString rounds to the DecimalPlaces argument.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class FloatingValueFormat : MethodFormat
	{
		public FloatingValueFormat() : 
			base("FloatingValue", Strings.FormatLabelFloatingValue, Strings.FormatFloatingValue, MethodOutputType.FloatingValue)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			if (value == null)
			{
				return DefaultValue(args);
			}

			var doubleValue = (double) value;
			return double.IsNaN(doubleValue) ? DefaultValue(args) : doubleValue;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			var dValue = (double) value;
			if (double.IsNaN(dValue) || double.IsInfinity(dValue))
			{
				return string.Empty;
			}
			// DecimalPlaces is read from this format's own argument, so 3.14159 with 2 gives 3.14;
			// Math.Round throws for counts below 0 or above 15.
			var decimalPlaces = System.Convert.ToInt32(args[Uid, "DecimalPlaces"].Values[0]);
			return System.Math.Round(dValue, decimalPlaces).ToString();
		}
	}
}
