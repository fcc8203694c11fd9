/*
 * Fallback format for any output type. FormatValue scales percentages, and FormatValueAsString
 * chooses a rendering by the value's runtime type. Null values, the minimum DateTime or TimeSpan,
 * NaN and any thrown exception all produce empty text.
 */
using System;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Models.Formats
{
    public class DefaultFormat : MethodFormat
    {
        /// <summary>
        /// MethodArguments falls back to this identifier whenever no format uid is given.
        /// </summary>
        internal const string UniqueId = "13DC8678-ECCA-4BEB-9A4E-79946875369F";

        public DefaultFormat()
            : base(UniqueId, Strings.FormatLabelDefault, "", MethodOutputType.Any)
        {}

        public override object FormatValue(MethodOutputType outputType, MethodArguments args, object value)
        {
            // For example, a Percentage value of 0.256 becomes 25.6. The value must then be a
            // boxed double.
            if(outputType == MethodOutputType.Percentage)
                return 100.0*(double)value;
            return value;
        }

        public override string FormatValueAsString(MethodArguments args, object value)
        {
            try
            {
                if (value == null)
                    return string.Empty;

                if (value is DateTime)
                {
                    var dt = (DateTime)value;
                    return dt == DateTime.MinValue ? string.Empty : dt.ToString("t");
                }

                if (value is TimeSpan)
                {
                    var ts = (TimeSpan)value;
                    // The duration is turned into a DateTime with the same ticks, so only the time
                    // of day shows. 1h30m5s gives "01:30:05", but 25h gives "01:00:00". A negative
                    // duration makes the constructor throw, and the catch turns that into empty
                    // text.
                    return ts == TimeSpan.MinValue ? string.Empty : new DateTime(ts.Ticks).ToString("HH:mm:ss");
                }
                if (value is double)
                {
                    var ds = (double)value;
                    if (double.IsNaN(ds))
                        return string.Empty;
                    // One decimal place, so 3.14159 gives "3.1".
                    return string.Format("{0:0.0}", ds);
                }
                return value.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
