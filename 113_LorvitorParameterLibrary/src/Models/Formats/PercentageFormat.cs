/*
 * Percentage format that scales a fraction by 100 and renders it rounded to the DecimalPlaces
 * argument.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class PercentageFormat : MethodFormat
	{
		public PercentageFormat() : 
			base("Percentage", Strings.FormatLabelPercentage, Strings.FormatPercentage, MethodOutputType.Percentage)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			if (value == null)
			{
				return null;
			}

			var doubleValue = System.Convert.ToDouble(value);
			// Null stays null and NaN uses the inherited DefaultValue; otherwise 0.125 becomes
			// 12.5.
			return double.IsNaN(doubleValue) ? DefaultValue(args) : 100.0 * doubleValue;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			var dValue = Convert.ToDouble(value);
			if (double.IsNaN(dValue) || double.IsInfinity(dValue))
			{
				return string.Empty;
			}
			var decimalPlaces = System.Convert.ToInt32(args[Uid, "DecimalPlaces"].Values[0]);
			// Places are capped at 15, the most Math.Round accepts, so 20 behaves as 15; a
			// negative count still throws.
			return System.Math.Round(dValue, System.Math.Min(decimalPlaces, 15)).ToString();
		}
	}
}
