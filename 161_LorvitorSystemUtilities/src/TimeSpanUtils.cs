using System;
using System.Globalization;

namespace Lorvitor.SystemUtilities
{
    public sealed class TimeSpanUtils
    {
        /// <summary>
        /// Formats a timespan object into a string. Strips any  segments that are not present.
        /// </summary>
        public static string TimespanToFormatText(TimeSpan span, bool includeSeconds)
        {
            return TimespanToFormatText(span, includeSeconds, false);
        }

        /// <summary>
        /// Only non-zero parts are shown. One hour and five seconds with seconds included gives "1h
        /// 5s".
        /// </summary>
        public static string TimespanToFormatText(TimeSpan span, bool includeSeconds, bool includeFractions)
        {
            string txt = "";
            if (span.Days > 0)
                txt += "{0:%d}d ";

            if (span.Hours > 0)
                txt += "{0:%h}h ";

            if (span.Minutes > 0)
                txt += "{0:%m}m ";

            if (includeSeconds)
            {
                if (includeFractions)
                {
                    // FFF cuts trailing zeros, so 5.25 s gives "5.25s" in a culture using '.'.
                    var sep = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                    txt += "{0:%s}" + sep + "{0:FFF}s";
                }
                else
                    txt += "{0:%s}s";
            }

            // Removes the space left when seconds are omitted. An all-zero span without seconds
            // gives an empty string.
            txt = txt.TrimEnd();

            return string.Format(txt, span);
        }

        public static string TimeSpanToText(TimeSpan span)
        {
            string text;

            // One hour or more shows hours, under 60 s shows seconds, and anything else shows
            // minutes, all rounded to two places. 90 minutes gives "1.5h" and 90 s gives "1.5m".
            if (span.TotalHours >= 1)
                text = Math.Round(span.TotalHours, 2).ToString(CultureInfo.CurrentCulture) + "h";
            else if (span.TotalSeconds < 60)
                text = Math.Round(span.TotalSeconds, 2).ToString(CultureInfo.CurrentCulture) + "s";
            else
                text = Math.Round(span.TotalMinutes, 2).ToString(CultureInfo.CurrentCulture) + "m";

            return text;
        }

        /// <summary>
        /// Converts a string into a timespan.
        /// </summary>
        /// <returns>Timespan or a 10 second timespan if the conversion fails</returns>
        public static TimeSpan TextToTimeSpan(string timeSpanText)
        {
            return TextToTimeSpan(timeSpanText, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Converts a string value into a time span. The value is a number with an
        /// optional unit suffix; without a suffix seconds are assumed.
        /// </summary>
        /// <returns>Timespan or defaultDuration if the conversion fails</returns>
        public static TimeSpan TextToTimeSpan(string timeSpanText, TimeSpan defaultDuration)
        {
            // Null or empty text returns zero, not defaultDuration.
            var ts = TimeSpan.FromSeconds(0);

            if (!string.IsNullOrEmpty(timeSpanText))
            {
                try
                {
                    // s - seconds
                    // m - minutes
                    // h - hours 
                    // d - days
                    var postfix = timeSpanText.ToLower()[timeSpanText.Length - 1];

                    if (char.IsLetter(postfix))
                        timeSpanText = timeSpanText.Substring(0, timeSpanText.Length - 1);

                    // The number is parsed with the current culture.
                    var val = double.Parse(timeSpanText, CultureInfo.CurrentCulture);

                    if (char.IsLetter(postfix))
                    {
                        if (postfix == 's')
                            ts = TimeSpan.FromSeconds(val);
                        else if (postfix == 'm')
                            ts = TimeSpan.FromMinutes(val);
                        else if (postfix == 'h')
                            ts = TimeSpan.FromHours(val);
                        else if (postfix == 'd')
                            ts = TimeSpan.FromDays(val);
                    }
                    else
                    {
                        ts = TimeSpan.FromSeconds(val);
                    }
                }
                catch (Exception)
                {
                    return defaultDuration;
                }
            }
            return ts;
        }
    }
}
