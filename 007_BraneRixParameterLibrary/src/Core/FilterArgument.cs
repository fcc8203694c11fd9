/*
 * Encodes single filter arguments as "Keyword:value" text and decodes them back, using the
 * invariant culture for numbers in both directions.
 */
using System;
using System.Globalization;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    internal static class FilterArgument
    {
        private static string Combine(string keyword, string value)
        {
            return string.Format("{0}:{1}", keyword, value);
        }

        private static string[] Split(string definition)
        {
            return definition.Split(':');
        }

        public static string StringFrom(Period.LinkRelation relation)
        {
            return Combine("LinkRelation", relation.ToString());
        }

        public static string StringFromSeconds(double seconds)
        {
            return Combine("Seconds", Convert.ToString(seconds, CultureInfo.InvariantCulture));
        }

        public static string StringFromValue(Object value)
        {
            // Only a boxed double is encoded; any other value, including null, gives an empty
            // string.
            return (value is double) ? Combine("Floating", ((double)value).ToString(CultureInfo.InvariantCulture)) : string.Empty;
        }

        public static Object FromString(string definition)
        {
            var parts = Split(definition);
            // Exactly one colon is required, so "Seconds" alone or text with a second colon gives
            // null.
            if (parts.Length != 2) return null;

            var key = parts[0].Trim();
            var arg = parts[1].Trim();

            switch (key)
            {
                case "LinkRelation": return (Period.LinkRelation)Enum.Parse(typeof(Period.LinkRelation), arg);
                // Seconds come back as a TimeSpan, not a double: StringFromSeconds(2.5) gives
                // "Seconds:2.5", which decodes to a 2.5-second TimeSpan.
                case "Seconds": return TimeSpan.FromSeconds(double.Parse(arg, CultureInfo.InvariantCulture));
                case "Floating": return double.Parse(arg, CultureInfo.InvariantCulture);
                default: break;
            }

            return null;
        }
    }
}
