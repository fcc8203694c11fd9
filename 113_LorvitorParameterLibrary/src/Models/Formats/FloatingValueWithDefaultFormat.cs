/*
 * Floating-point format that works like the plain one, except that null or NaN values are replaced
 * by this format's DefaultValue argument.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class FloatingValueWithDefaultFormat : MethodFormat
	{
		public FloatingValueWithDefaultFormat() : 
			base("FloatingValueWithDefault", Strings.FormatLabelFloatingValueWithDefaultValue, Strings.FormatFloatingValueWithDefaultValue, MethodOutputType.FloatingValue)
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
			// Rounding follows the DecimalPlaces argument, so 1.2345 with 1 place gives 1.2.
			var decimalPlaces = System.Convert.ToInt32(args[Uid, "DecimalPlaces"].Values[0]);
			return System.Math.Round(dValue, decimalPlaces).ToString();
		}

		public override object DefaultValue(MethodArguments args)
		{
			var defaultValue = args[Uid, "DefaultValue"]?.Values[0];
			double doubleDefaultValue;
			// Text that parses as a double in the current culture, such as "5", is returned as
			// 5.0; other text is returned unchanged, and a missing argument gives null.
			return double.TryParse(defaultValue, out doubleDefaultValue) ? doubleDefaultValue : (object) defaultValue;
		}
	}
}
