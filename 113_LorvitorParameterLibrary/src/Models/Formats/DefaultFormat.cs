/*
 * Fallback format that accepts any output type: it scales percentages by 100, passes other values
 * through, and picks a text form by the value's runtime type.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Properties;
using System;

namespace Lorvitor.ParameterLibrary.Models.Formats
{
	public class DefaultFormat : MethodFormat
	{
		public DefaultFormat() : 
			base("Default", Strings.FormatLabelDefault, string.Empty, MethodOutputType.Any)
		{
		}

		public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
		{
			if (outputType == MethodOutputType.Percentage)
			{
				// A fraction of 0.25 becomes 25; the value must be a boxed double here.
				return 100d * (double) value;
			}
			return value;
		}

		public override string FormatValueAsString(MethodArguments args, object value)
		{
			try
			{
				if (value == null)
				{
					return string.Empty;
				}

				if (value is DateTime)
				{
					var time = (DateTime) value;
					// DateTime.MinValue is shown as an empty string rather than as a date.
					return time == DateTime.MinValue
						? string.Empty
						: time.ToString("dd-MMM-yyyy HH:mm:ss");
				}

				if (value is TimeSpan)
				{
					var time = (TimeSpan) value;
					return time == TimeSpan.MinValue
						? string.Empty
						: new DateTime(time.Ticks).ToString("dd-MMM-yyyy HH:mm:ss");
				}

				if (!(value is double))
				{
					return value.ToString();
				}

				var dValue = Convert.ToDouble(value);
				if (double.IsNaN(dValue))
				{
					return string.Empty;
				}
				// Doubles use the FloatingValueFormat setting as a composite format string; NaN
				// was already mapped to empty text above.
				return string.Format(Settings.Default.FloatingValueFormat, dValue);
			}
			catch (Exception)
			{
				// Any exception while formatting gives an empty string.
				return string.Empty;
			}
		}
	}
}
