using System;
using System.Linq;
using System.Drawing;
using BraneRix.ComponentModel.Resources;
using log4net;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides style guidelines for numerical values.
    /// </summary>
    public class ReportFormat
    {

        /// <summary>
        /// Gets the empty string format.
        /// </summary>
        public static string Empty
        {
            // Empty is what most formatters return when there is no value to show; Undefined is
            // returned for values that cannot be shown, such as infinity or a negative duration.
            get { return String.Empty; }
        }

        /// <summary>
        /// Gets the undefined string format.
        /// </summary>
        public static string Undefined
        {
            get { return "-"; }
        }

        /// <summary>
        /// Formats a count.
        /// </summary>
        /// <param name="count">The count to format.</param>
        /// <returns>On success, returns the formatted count; if the value is negative a <see cref="Empty"/> is returned.</returns>
        public static string Count(int count)
        {
            // Negative counts give a blank cell, while zero still prints "0".
            if ((count < 0))
            {
                return Empty;
            }
            return count.ToString();
        }

        /// <summary>
        /// Formats any count.
        /// </summary>
        /// <param name="count">The count to format.</param>
        /// <returns>Returns the formatted count.</returns>
        public static string CountAny(int count)
        {
            return count.ToString();
        }

        /// <summary>
        /// Formats an absolute value.
        /// </summary>
        /// <param name="val">The absolute value to format.</param>
        /// <returns>On success, returns the formatted value; on failure an <see cref="Empty"/> is returned.</returns>
        public static string Value(double val)
        {
            if ((double.IsNaN(val) == false))
            {
                // Only NaN gives a blank result. The value is rounded to one decimal before "f1",
                // so 2.46 gives "2.5".
                return Math.Round(val, 1).ToString("f1");
            }
            return Empty;
        }

        public static string Value0(double val)
        {
            if (!double.IsNaN(val))
            {
                // Math.Round defaults to round-half-to-even, so 2.5 gives "2" and 3.5 gives "4".
                return Math.Round(val).ToString("f0");
            }
            return Empty;
        }

        /// <summary>
        /// Formats a duration.
        /// </summary>
        /// <param name="value">The duration to format.</param>
        /// <returns>On success, the formatted duration; on failure an <see cref="Empty"/> is returned.</returns>
        public static string Duration(TimeSpan value)
        {
            // A zero duration counts as no value and gives a blank result rather than "0".
            if (value == TimeSpan.Zero)
            {
                return Empty;
            }
            return Utilities.TimespanToFormatText(value, true);
        }

        /// <summary>
        /// Formats a duration.
        /// </summary>
        /// <param name="value">The duration to format.</param>
        /// <param name="includeSeconds">Include seconds in the format or not.</param>
        /// <returns>On success, the formatted duration; on failure an <see cref="Empty"/> is returned.</returns>
        public static string Duration(TimeSpan value, bool includeSeconds)
        {
            if (value == TimeSpan.Zero)
            {
                return Empty;
            }
            return Utilities.TimespanToFormatText(value, includeSeconds);
        }

        /// <summary>
        /// Formats a percentage without scaling.
        /// </summary>
        /// <param name="percentage">The percentage to format.</param>
        /// <param name="useFraction">Indicates if fractions should be included or not.</param>
        /// <returns>On success, returns the formatted percentage; on failure an <see cref="Undefined"/> is returned.</returns>
        public static string PercentageNoScaling(double percentage, bool useFraction)
        {
            // The input is on a 0-100 scale and is divided into a fraction first, so 45 becomes
            // 0.45 and prints "45%".
            return Percentage(Math.Max(0, percentage / 100.0), useFraction, Empty);
        }

        /// <summary>
        /// Formats a percentage.
        /// </summary>
        /// <param name="percentage">The percentage to format.</param>
        /// <param name="useFraction">Indicates if fractions should be included or not.</param>
        /// <returns>On success, returns the formatted percentage; on failure an <see cref="Undefined"/> is returned.</returns>
        public static string Percentage(double percentage, bool useFraction)
        {
            // Negative input is clamped to 0 and prints "0%". Math.Max passes NaN through, so NaN
            // still gives the blank result.
            return Percentage(Math.Max(0, percentage), useFraction, Empty);
        }

        /// <summary>
        /// Formats a percentage with marker if value is Double.NaN
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="useFraction"></param>
        /// <returns></returns>
        public static string PercentageShowNaN(double percentage, bool useFraction)
        {
            // Same as Percentage, except that NaN shows the localized not-available text instead
            // of a blank.
            return Percentage(Math.Max(0, percentage), useFraction, Strings.NotAvailable);
        }

        /// <summary>
        /// Expects a fraction. 0.456 gives "45.6%" with fractions and "46%" without. Infinity gives
        /// Undefined, and NaN or a negative value gives nanString.
        /// </summary>
        private static string Percentage(double percentage, bool useFraction, string nanString)
        {
            if (double.IsNaN(percentage) || percentage < 0)
            {
                return nanString;
            }
            if (double.IsInfinity(percentage))
            {
                return Undefined;
            }
            if (useFraction)
              return string.Format("{0:f1}" + CommonStrings.Strings.Unit_Percent, percentage * 100);
            return string.Format("{0:f0}" + CommonStrings.Strings.Unit_Percent, percentage * 100);
        }
        /// <summary>
        /// Formats a percentage for a table cell.
        /// </summary>
        /// <param name="percentage">The percentage ([0.0-1.0]) to format.</param>
        /// <returns>On success, returns the formatted percentage; on failure an <see cref="Empty"/> is returned.</returns>
        /// <remarks>The percentage value will be scaled by 100.0.</remarks>
        public static string PercentageCell(double percentage)
        {
            // The cell format has no percent unit, and a negative fraction leaves the cell blank.
            // 0.456 gives "45.6".
            if (double.IsNaN(percentage) || percentage < 0)
            {
                return Empty;
            }
            if (double.IsInfinity(percentage))
            {
                return Undefined;
            }
            return string.Format("{0:f1}", (percentage *100));
        }

        /// <summary>
        /// Unlike PercentageCell, negative fractions are formatted too, so -0.1 gives "-10.0".
        /// </summary>
        public static string PercentageCellAny(double percentage)
        {
			if (double.IsNaN(percentage))
			{
				return Empty;
			}
			if (double.IsInfinity(percentage))
			{
				return Undefined;
			}
			return string.Format("{0:f1}", (percentage * 100));
		}

		/// <summary>
		/// Formats a percentage with no fragments.
		/// </summary>
		/// <param name="percentage">The percentage ([0.0-1.0]) to format.</param>
		/// <returns>On success, returns the formatted percentage; on failure an <see cref="Empty"/> is returned.</returns>
		/// <remarks>The percentage value will be scaled by 100.0.</remarks>
		public static string PercentageCell0(double percentage)
		{
			if (double.IsNaN(percentage) || percentage < 0)
			{
				return Empty;
			}
			if (double.IsInfinity(percentage))
			{
				return Undefined;
			}
			// Whole percent only, so 0.456 gives "46".
			return string.Format("{0:f0}", (percentage * 100));
		}

        /// <summary>
        /// Formats a percentage between two durations
        /// </summary>
        /// <param name="baseTime">The base duration for the calculation.</param>
        /// <param name="refTime">The duration to relate to.</param>
        /// <returns>On success, returns the formatted percentage; on failure an <see cref="Empty"/> is returned.</returns>
        public static string PercentageOfTime(TimeSpan baseTime, TimeSpan refTime)
        {
            // refTime must be positive to avoid dividing by zero. For example, 30 minutes of 8
            // hours is 0.0625, which gives "6.3".
            if (baseTime.TotalSeconds >= 0 && refTime.TotalSeconds > 0)
            {
                return PercentageCell(baseTime.TotalSeconds / refTime.TotalSeconds);
            }
            return Empty;
        }

        /// <summary>
        /// Formats a date and time.
        /// </summary>
        /// <param name="dateTime">The date and time to format.</param>
        /// <param name="showSeconds">Show seconds in the formatted text.</param>
        /// <returns>On success, the formatted date and time; otherwise an <see cref="Empty"/> is returned.</returns>
        public static string DateTime(System.DateTime dateTime, bool showSeconds)
        {
            // DateTime.MinValue serves as the "not set" value and gives a blank result.
            if (dateTime == System.DateTime.MinValue)
            {
                return Empty;
            }
            // "g" and "G" follow the current culture's short and long time patterns.
            return dateTime.ToString(showSeconds ? "G" : "g");
        }

        /// <summary>
        /// Formats a date and time.
        /// </summary>
        /// <param name="dateTime">The date and time to format.</param>
        /// <returns>On success, the formatted date and time; otherwise an <see cref="Empty"/> is returned.</returns>
        public static string DateTime(System.DateTime dateTime)
        {
            return DateTime(dateTime, false);
        }

        /// <summary>
        /// Formats a time.
        /// </summary>
        /// <param name="time">The time to format.</param>
        /// <returns>On success, the formatted date and time; otherwise an <see cref="Empty"/> is returned.</returns>
        public static string Time(System.DateTime time)
        {
            if (time == System.DateTime.MinValue)
            {
                return Empty;
            }
            // Hours use the 24-hour clock without padding, so the result looks like "7:05:09".
            return time.ToString("H:mm:ss");
        }

        /// <summary>
        /// Formats a time period.
        /// </summary>
        /// <param name="epoch">The epoch to format.</param>
        /// <returns>A <see cref="String"/> containing the formatted text.</returns>
        public static string Period(Period epoch)
        {
            // For example "22:00:00-6:30:00". An endpoint equal to MinValue leaves that side
            // blank.
            return string.Format("{0}-{1}", Time(epoch.From), Time(epoch.To));
        }

        /// <summary>
        /// Calculates the duration in seconds.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <returns>On success, the number of seconds of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationSeconds(TimeSpan duration)
        {
            return DurationSeconds(duration, true);
        }

        /// <summary>
        /// Calculates the duration in seconds.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <param name="includeFractions">Should fractions be included.</param>
        /// <returns>On success, the number of seconds of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationSeconds(TimeSpan duration, bool includeFractions)
        {
            // Unlike Duration, zero prints "0" here, and a negative duration gives Undefined. 90
            // seconds gives "90.0", or "90" without fractions.
            if (duration.TotalSeconds == 0)
            {
                return "0";
            }
            else if (duration.TotalSeconds > 0)
            {
                if (includeFractions)
                {
                  return duration.TotalSeconds.ToString("f1");
                }
                return duration.TotalSeconds.ToString("f0");
            }
            else
            {
                return Undefined;
            }
        }

        /// <summary>
        /// Calculates the duration in minutes.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <returns>On success, the number of minutes of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationMinutes(TimeSpan duration)
        {
            return DurationMinutes(duration, true);
        }

        /// <summary>
        /// Calculates the duration in minutes.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <param name="includeFractions">Should fractions be included.</param>
        /// <returns>On success, the number of minutes of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationMinutes(TimeSpan duration, bool includeFractions)
        {
            // 90 seconds gives "1.5" minutes, or "2" without fractions.
            if (duration.TotalSeconds == 0)
            {
                return "0";
            }
            else if (duration.TotalSeconds > 0)
            {
                if (includeFractions)
                {
                  return duration.TotalMinutes.ToString("f1");
                }
                return duration.TotalMinutes.ToString("f0");
            }
            else
            {
                return Undefined;
            }
        }

        /// <summary>
        /// Calculates the duration in hours.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <returns>On success, the number of hours of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationHours(TimeSpan duration)
        {
            return DurationHours(duration, true);
        }

        /// <summary>
        /// Calculates the duration in hours.
        /// </summary>
        /// <param name="duration">The duration to calculate.</param>
        /// <param name="includeFractions">Should fractions be included.</param>
        /// <returns>On success, the number of hours of the duration; otherwise <see cref="Undefined"/>.</returns>
        public static string DurationHours(TimeSpan duration, bool includeFractions)
        {
            // 5400 seconds gives "1.5" hours.
            if (duration.TotalSeconds == 0)
            {
                return "0";
            }
            else if (duration.TotalSeconds > 0)
            {
                if (includeFractions)
                {
                   return duration.TotalHours.ToString("f1");
                }
                return duration.TotalHours.ToString("f0");
            }
            else
            {
                return Undefined;
            }
        }

        /// <summary>
        /// Formats an index.
        /// </summary>
        /// <param name="index">The index to format.</param>
        /// <param name="includePerHourLabel">Should the format contain the '/h' label</param>
        /// <returns>On success, the index formatted according to specification; otherwise an Empty</returns>
        public static string Index(double index, bool includePerHourLabel = false)
        {
            // 12.34 gives "12.3", or "12.3/h" when the label is requested.
            if (double.IsNaN(index))
            {
                return Empty;
            }
            if (!includePerHourLabel)
            {
                return index.ToString("f1");
            }
            return string.Format("{0}/h", index.ToString("f1"));
        }

        /// <summary>
        /// Formats an index.
        /// </summary>
        /// <param name="index">The index to format.</param>
        /// <returns>On success, the index formatted according to specification; otherwise an Empty</returns>
        public static string Index0(double index)
        {
            // Whole units only, so 12.6 gives "13".
            if (double.IsNaN(index))
            {
                return Empty;
            }
            return index.ToString("f0");
        }

        /// <summary>
        /// Calculates a color for the Limb Movement Index given a color alpha value.
        /// </summary>
        /// <param name="lmi">The Limb Movement Index.</param>
        /// <param name="alpha">The opacity level which is used for the result color alpha value.</param>
        /// <returns>On success returns a calculated color; on failure a <see cref="Color.LightGray"/> color.</returns>
        public static System.Drawing.Color GetLMIColor(double lmi, int alpha)
        {
            // NaN gives opaque LightGray and ignores alpha. Otherwise alpha replaces the alpha of
            // the mapped color.
            if (double.IsNaN(lmi))
            {
                return System.Drawing.Color.LightGray;
            }
            // A fresh color map is built on every call.
            ColorMap cm = ColorMap.LimbMovementSeverity();
            return Color.FromArgb(alpha, cm.ValueToColor(lmi));
        }

        public static System.Drawing.Color GetAHIColor(double ahi, int alpha, int age)
        {
            if (double.IsNaN(ahi))
            {
                return System.Drawing.Color.LightGray;
            }
            // The apnea severity bands depend on the patient's age.
            ColorMap cm = ColorMap.ApneaSeverity(age);
            return Color.FromArgb(alpha, cm.ValueToColor(ahi));
        }

        /// <summary>
        /// Gets the color for the UARS/Arousal index.
        /// </summary>
        /// <param name="arousalIndex"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetArousalIndexColor(double arousalIndex, int alpha)
        {
            if (double.IsNaN(arousalIndex))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.ArousalIndexSeverity();
            return Color.FromArgb(alpha, cm.ValueToColor(arousalIndex));
        }

        /// <summary>
        /// Gets the color for oxygen desaturation index.
        /// </summary>
        /// <param name="odi"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
		public static System.Drawing.Color GetODIColor(double odi, int alpha, int age)
        {
            if (double.IsNaN(odi))
            {
                return System.Drawing.Color.LightGray;
            }
      ColorMap cm = ColorMap.ApneaSeverity(age);
            return Color.FromArgb(alpha, cm.ValueToColor(odi));
        }

        /// <summary>
        /// Gets the color for decibel (dB) levels.
        /// </summary>
        /// <param name="decibel"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetDecibelColor(double decibel, int alpha)
        {
            if (double.IsNaN(decibel))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.SnoreDecibelSeverity();
            return Color.FromArgb(alpha, cm.ValueToColor(decibel));
        }

        /// <summary>
        /// Gets the color for snore index.
        /// </summary>
        /// <param name="snoreIndex"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetSnoreColor(double snoreIndex, int alpha)
        {
            if (double.IsNaN(snoreIndex))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.SnoreSeverity();
            return Color.FromArgb(alpha, cm.ValueToColor(snoreIndex));
        }

        /// <summary>
        /// Gets the color for Sleep Effeciency (SE(%) = TST / TIB * 100).
        /// Hand in value as a fraction; it is scaled by 100.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static Color GetSleepEffeciencyColor(double value, int alpha)
        {
            if (double.IsNaN(value))
            {
                return Color.LightGray;
            }
            var cm = ColorMap.SleepEffeciencey();
            // The value is expected as a fraction and is scaled before lookup, so 0.85 is looked
            // up as 85.
            return Color.FromArgb(alpha, cm.ValueToColor(value * 100));
        }

        /// <summary>
        /// Gets the color for Electrode Derivated Flattening Index Mean (EDFI Mean)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static Color GetFlatteningColor(double value, int alpha)
        {
            Color result = Color.LightGray;
            if (double.IsNaN(value))
            {
                result = Color.LightGray;
            }
            else
            {
                ColorMap cm = ColorMap.Flattening();
                result = Color.FromArgb(alpha, cm.ValueToColor(value));
            }
            // Every call writes a debug log entry with the input and the resulting color.
            _logger.DebugFormat("Getting flattening color value : {0}, alpha : {1}, color : {2}", value, alpha, result);
            return result;
        }

        /// <summary>
        /// Gets the color for ETCO2.
        /// Color range 40-70 mmHg
        /// </summary>
        /// <param name="value"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static Color GetETCO2Color(double value, int alpha)
        {

            if (double.IsNaN(value))
            {
                return System.Drawing.Color.LightGray;
            }

            // The value is clamped to 40-70 and mapped linearly. resValue is (70 - v) / 30, and
            // the lookup gets 1 - resValue. So 40 maps to 0, 55 to 0.5 and 70 to 1.
            double valueRevItoMin = 40, valueRevItoMax = 70, valueRevItoMinNew = 0, valueRevItoMaxNew = 1;

            if (value < valueRevItoMin)
                value = valueRevItoMin;
            if (value > valueRevItoMax)
                value = valueRevItoMax;

            double resValue = (((valueRevItoMax - value) * (valueRevItoMaxNew - valueRevItoMinNew)) / (valueRevItoMax - valueRevItoMin));


            ColorMap cm = ColorMap.ETCO2();
            return Color.FromArgb(alpha, cm.ValueToColor(1.0 - resValue));
        }


        /// <summary>
        /// Gets the color for time in bed for sleep related parameters in Bed overview.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color GetSleepTimeInBedColor(double value, int alpha)
        {
            if (double.IsNaN(value))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.TimeInBed();
            return Color.FromArgb(alpha, cm.ValueToColor(value));
        }

        /// <summary>
        /// Gets the color for signal quality in Bed overview.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color GetSignalQualityColor(double value, int alpha)
        {
            if (double.IsNaN(value))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.SignalQuality();
            return Color.FromArgb(alpha, cm.ValueToColor(value));
        }


        /// <summary>
        /// Gets the color for Min SpO2 in Sleep Micro Architecture, Bed overview and similar.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color GetSpO2MinColor(double value, int alpha)
        {
            if (double.IsNaN(value))
            {
                return System.Drawing.Color.LightGray;
            }
            ColorMap cm = ColorMap.MinSpO2();
            return Color.FromArgb(alpha, cm.ValueToColor(value));
        }

        public static string DurationEpochs(TimeSpan duration, TimeSpan epoch)
        {
            // The epoch count is cut down to a whole number, so 95 seconds with 30-second epochs
            // gives "3".
            if ((epoch.TotalSeconds > 0) && (duration.TotalSeconds >= 0))
            {
                return ((int)(duration.TotalSeconds / epoch.TotalSeconds)).ToString();
            }
            return Empty;
        }

        public static string PercentageOf(TimeSpan duration, TimeSpan reference, bool includefractions)
        {
            // A reference of zero or less gives a blank result. 0.25 prints as "25.0" with
            // fractions or "25" without, and a negative duration leaves the cell blank.
            if (reference.TotalSeconds > 0)
            {
                double p = duration.TotalSeconds / reference.TotalSeconds;
                if (includefractions)
                {
                  return PercentageCell(p);
                }
                return PercentageCell0(p);
            }
            return Empty;
        }

        // the newer base's period statistics, which the report parts pointed at it hand in
        public static string IndexFrom(int count, Lorvitor.ComponentModel.PeriodStatistics time)
        {
            return 
                time.TotalDuration.TotalMinutes > 5 ? (count / time.TotalDuration.TotalHours).ToString("f1") : Empty;
        }

        public static string IndexFrom(int count, PeriodStatistics time)
        {
            TimeSpan duration = time.TotalDuration;
            // A period of 5 minutes or less gives a blank result. For example, 12 events in 2
            // hours gives "6.0" per hour.
            if (duration.TotalMinutes > 5)
            {
                return (count / time.TotalDuration.TotalHours).ToString("f1");
            }
            else
            {
                return Empty;
            }
        }

        public static string CreateLabelWithUnit(string label, string unit)
        {
            // Trailing colons are dropped before the unit is added, so "Weight:" with "kg" gives
            // "Weight [kg]". A null or empty unit leaves just the trimmed label.
            label = label.TrimEnd(':');
            if (!string.IsNullOrEmpty(unit))
            {
                label += string.Format(" [{0}]", unit);
            }
            return label;
        }

        /// <summary>
        /// One shared logger for the class; only GetFlatteningColor writes to it.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof (ReportFormat));

    }
}
