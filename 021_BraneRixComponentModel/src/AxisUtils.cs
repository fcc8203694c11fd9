/*
 * Converts values between base units and powers of 1000 selected by a Magnitude, picks the power
 * that suits a value, and maps a Magnitude to its prefix letter.
 */
using System;
namespace BraneRix.ComponentModel
{
	public class AxisUtils
	{
		public static double ScaleValueUp(double value, Magnitude scaleUnit)
		{
			// The enum's integer value is the exponent of 1000, so a Magnitude of integer value 1
			// multiplies by 1000 and one of value -1 divides by 1000.
			return value * Math.Pow(1000.0, (double)scaleUnit);
		}
		public static Magnitude CalculateScaleType(double value)
		{
			value = Math.Abs(value);
			Magnitude magnitude = Magnitude.None;
			// Magnitudes below 1E-17 return None at once instead of stepping down to the -4 floor.
			if (Math.Abs(value) < 1E-17)
			{
				return magnitude;
			}
			double scale = Math.Pow(1000.0, (double)magnitude);
			// Steps down while the value is below 1000^m, and steps up while it is above
			// 1000^(m+1), clamped to -4..4; e.g. 0.005 gives -1, 2500 gives 1, and exactly 1000
			// stays at 0 because the test is strict.
			while (value < scale && (int)magnitude > -4)
			{
				magnitude -= 1;
				scale = Math.Pow(1000.0, (double)magnitude);
			}
			while (value > scale * 1000.0 && (int)magnitude < 4)
			{
				magnitude += 1;
				scale = Math.Pow(1000.0, (double)magnitude);
			}
			return magnitude;
		}
		public static double ScaleValueDown(double value, Magnitude scaleUnit)
		{
			return value / Math.Pow(1000.0, (double)scaleUnit);
		}
		public static string MagnitudeToString(Magnitude magnitude)
		{
			switch (magnitude)
			{
			case Magnitude.Femto:
				return "f";
			case Magnitude.Nano:
				return "n";
			case Magnitude.Micro:
				return "µ";
			case Magnitude.Milli:
				return "m";
			case Magnitude.None:
				return "";
			case Magnitude.Kilo:
				return "k";
			case Magnitude.Mega:
				return "M";
			case Magnitude.Giga:
				return "G";
			case Magnitude.Tera:
				return "T";
			// Unlisted enum values get an empty prefix, the same as None.
			default:
				return string.Empty;
			}
		}
	}
}
