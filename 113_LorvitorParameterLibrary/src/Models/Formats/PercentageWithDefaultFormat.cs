/*
 * Percentage format that uses a DefaultValue argument for null or NaN values when scaling, and for
 * NaN or infinite values when rendering text.
 */
using System;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class PercentageWithDefaultFormat : MethodFormat
	{
		public PercentageWithDefaultFormat() : 
			base("PercentageWithDefault", Strings.FormatLabelPercentageWithDefaultValue, Strings.FormatPercentageWithDefaultValue, MethodOutputType.Percentage)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			if (value == null)
			{
				return DefaultValue(args);
			}

			var doubleValue = System.Convert.ToDouble(value);
			return double.IsNaN(doubleValue) ? DefaultValue(args) : 100.0 * doubleValue;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			var dValue = Convert.ToDouble(value);
			if (double.IsNaN(dValue) || double.IsInfinity(dValue))
			{
				// The default is printed through its own ToString without rounding, so a parsed
				// 0.5 prints as 0.5 in the current culture.
				return DefaultValue(args).ToString();
			}
			var decimalPlaces = System.Convert.ToInt32(args[Uid, "DecimalPlaces"].Values[0]);
			// With 3 places, 33.33333 becomes 33.333; places above 15 are clamped to 15.
			return System.Math.Round(dValue, System.Math.Min(decimalPlaces, 15)).ToString();
		}

		public override object DefaultValue(MethodArguments args)
		{
			var defaultValue = args[Uid, "DefaultValue"]?.Values[0];
			double doubleDefaultValue;
			// Text that parses as a double is returned as that double and anything else unchanged;
			// a missing argument gives null.
			return double.TryParse(defaultValue, out doubleDefaultValue) ? doubleDefaultValue : (object) defaultValue;
		}
	}
}
