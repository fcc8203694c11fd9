using System;
using System.Linq;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Provides formatting and localizing support for report values.
	/// </summary>
	public static class ReportFormat
	{
		#region Private Properties

		/// <summary>
		/// Gets the empty string, used when a value is non-existing.
		/// </summary>
		/// <value>The empty.</value>
		private static string Empty { get { return string.Empty; } }

		/// <summary>
		/// Gets the undefined string, used when a value is undefined.
		/// </summary>
		/// <value>The undefined.</value>
		private static string Undefined { get { return "-"; } }
		#endregion

		/// <summary>
		/// Counts the specified count.
		/// </summary>
		/// <param name="count">The count.</param>
		/// <returns></returns>
		public static string Count(int count)
		{
			// A negative count means "no value" and shows as an empty cell.
			return count >= 0 ? count.ToString() : Empty;
		}

		/// <summary>
		/// Description of the specified value. This method specifies how
		/// a double value is displayed on a report.
		/// </summary>
		/// <param name="val">The val.</param>
		/// <returns></returns>
		public static string Value(double val)
		{
			// NaN gives an empty cell; for example, 3.25 becomes "3.3" under the current culture.
			return double.IsNaN(val) ? Empty : Math.Round(val, 1).ToString("f1");
		}

        /// <summary>
        /// Format a value with no decimals
        /// </summary>
        /// <param name="val">The value</param>
        /// <returns>The formated value</returns>
        public static string Value0(double val)
	    {
            return double.IsNaN(val) ? Empty : Math.Round(val).ToString("f0");
	    }
		
		/// <summary>
		/// Formats the Percentage as specified. If useFraction is true,
		/// the fraction is used; otherwise the percentage is rounded.
		/// </summary>
		/// <param name="percentage"></param>
		/// <param name="useFraction"></param>
		/// <returns></returns>
		public static string Percentage(double percentage, bool useFraction)
		{
			// Negative values are clamped to 0, so they show as "0%" rather than empty; only NaN
			// still gives the empty string.
			return Percentage(Math.Max(0.0, percentage), useFraction, Empty);
		}

		/// <summary>
		/// Formats the Percentage as specified. If useFraction is true,
		/// the fraction is used; otherwise the percentage is rounded.
		/// </summary>
		/// <param name="percentage">The percentage.</param>
		/// <param name="useFraction">if set to <c>true</c> [use fraction].</param>
		/// <param name="nanString">The string to use if the specified value is NaN.</param>
		/// <returns></returns>
		private static string Percentage(double percentage, bool useFraction, string nanString)
		{
			// Percentage is a fraction: 0.256 shows as "26%" or "25.6%" with the Unit_Percent
			// suffix.
			if (double.IsNaN(percentage) || percentage < 0.0)
				return nanString;
			else if (double.IsInfinity(percentage))
				return Undefined;
			else if (useFraction == false)
				return string.Format("{0:f0}" + Strings.Unit_Percent, percentage * 100.0);
			else
				return string.Format("{0:f1}" + Strings.Unit_Percent, percentage * 100.0);
		}

		/// <summary>
		/// Percentages the cell.
		/// </summary>
		/// <param name="percentage">The percentage.</param>
		/// <returns></returns>
		public static string PercentageCell(double percentage)
		{
			// Input is a fraction with no unit added; 0.256 shows as "25.6", negatives give an
			// empty cell and infinity gives "-".
			if (double.IsNaN(percentage) || percentage < 0.0)
				return Empty;
			else if (double.IsInfinity(percentage))
				return Undefined;
			else
				return string.Format("{0:f1}", percentage * 100.0);
		}

		/// <summary>
		/// Percentages the cell, rounded to an integer
		/// </summary>
		/// <param name="percentage">The percentage.</param>
		/// <returns>The formatted percentage</returns>
		private static string PercentageCell0(double percentage)
		{
			if (double.IsNaN(percentage) || percentage < 0.0)
				return Empty;
			else if (double.IsInfinity(percentage))
				return Undefined;
			else
				return string.Format("{0:f0}", percentage * 100.0);
		}

		/// <summary>
		/// Displays the specified time, including the seconds.
		/// </summary>
		/// <param name="time">The report value.</param>
		/// <returns></returns>
		public static string Time(DateTime time)
		{
			return Time(time, true);
		}
		
		/// <summary>
		/// Displays the specified time.
		/// </summary>
		/// <param name="time">The time.</param>
		/// <param name="showSeconds">By parsing false as this parameter a compact version
		/// of the time may be displayed, i.e. without the seconds.</param>
		/// <returns>The time as string</returns>
		public static string Time(DateTime time, bool showSeconds)
		{
			// DateTime.MinValue marks an unset time and shows as an empty cell.
			if (time == DateTime.MinValue)
				return Empty;
						
			// "H" is a 24-hour hour with no leading zero; for example, 07:05:09 shows as
			// "7:05:09".
			var format = showSeconds ? "H:mm:ss" : "H:mm";
			return time.ToString(format);
		}

		/// <summary>
		/// Formats the specified report value in seconds.
		/// </summary>
		/// <param name="duration">The duration.</param>
		/// <param name="includeFractions">True to include fractions in the duration, else fractions are discarded.</param>
		/// <returns></returns>
		public static string DurationSeconds(TimeSpan duration, bool includeFractions)
		{
			// Zero is written as "0" with no decimals, and a negative duration shows as "-".
			if (duration.TotalSeconds == 0.0)
				return "0";
			else if (duration.TotalSeconds > 0.0)
				return duration.TotalSeconds.ToString(includeFractions ? "f1" : "f0");
			else
				return Undefined;
		}

		/// <summary>
		/// Formats the specified report as minutes.
		/// </summary>
		/// <param name="duration">The duration.</param>
		/// <returns></returns>
		/// <remarks>
		/// This method is equal to calling DurationMinutes(duration, true)
		/// </remarks>
		public static string DurationMinutes(TimeSpan duration)
		{
			return DurationMinutes(duration, true);
		}
		
		/// <summary>
		/// Formats the specified report value in minutes.
		/// </summary>
		/// <param name="duration">The duration.</param>
		/// <param name="includeFractions">True to include fractions in the duration, else fractions are discarded.</param>
		/// <returns></returns>
		public static string DurationMinutes(TimeSpan duration, bool includeFractions)
		{
			// The sign test uses TotalSeconds, but the output is in minutes; 90 seconds shows as
			// "1.5".
			if (duration.TotalSeconds == 0.0)
				return "0";
			else if (duration.TotalSeconds > 0.0)
				return duration.TotalMinutes.ToString(includeFractions ? "f1" : "f0");
			else
				return Undefined;
		}

		/// <summary>
		/// Formats the specified report index value.
		/// </summary>
		/// <param name="index">The report index.</param>
		/// <param name="includePerHourLabel">if set to <c>true</c> [include per hour label].</param>
		/// <returns></returns>
		public static string Index(double index, bool includePerHourLabel = false)
		{
			// Infinity is not handled here and is formatted by double.ToString.
			if (double.IsNaN(index))
				return Empty;
			else if (includePerHourLabel == false)
				return index.ToString("f1");
			else
				return string.Format("{0:f1}/h", index);
		}

		/// <summary>
		/// Formats the percentage relation between the duration provided (first)
		/// and the reference (second).
		/// </summary>
		/// <param name="duration">The duration.</param>
		/// <param name="reference">The reference.</param>
		/// <param name="includeFractions">True to include fractions in the percentage, else fractions are discarded.</param>
		/// <returns></returns>
		public static string PercentageOf(TimeSpan duration, TimeSpan reference, bool includeFractions)
		{
			// A zero or negative reference would cause a divide by zero or a meaningless ratio, so
			// an empty cell is returned.
			if (reference.TotalSeconds > 0.0)
			{
				// For example, 30 minutes of 8 hours gives 0.0625, shown as "6.3" or "6".
				double percentage = duration.TotalSeconds / reference.TotalSeconds;

				if (includeFractions == false)
					return PercentageCell0(percentage);
				else
					return PercentageCell(percentage);
			}

			return Empty;
		}
	}
}
