/*
 * Converts dates held as eight digits, year then month then day, and writes them back in that
 * form. Parsing tries three ways in order, each in its own try block so that a failure falls
 * through to the next. Null is returned when all three fail.
 */
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;
using System;

namespace BraneRix.VLINKInterface
{
    class VLinkDate1Converter : VLinkDataConverter
    {
        #region VLinkDataConverter Members

        public override string Label
        {
            get { return Lorvitor.CommonStrings.Strings.VLink_Date1; }
        }

        public override string ID
        {
            get { return "VLink.DateConverter"; }
        }

        public override object ConvertFrom(string data)
        {
            try
            {
                var day = 0; var month = 0; var year = 0;
                // Reads characters 0–3 as year, 4–5 as month and 6–7 as day. Input shorter than
                // eight characters, or an impossible date, throws and is caught here.
                if(int.TryParse(data.Substring(0, 4), out year) && int.TryParse(data.Substring(4, 2), out month) && int.TryParse(data.Substring(6, 2), out day))
                    return new DateTime(year, month, day);
            }
            catch { }

            try
            {
                // Second attempt: general parsing under the current culture's rules.
                return DateTime.Parse(data);
            }
            catch { }

            try
            {
                // Last attempt: the compact ISO extension. DateTime.MinValue is treated as a
                // failure.
                var d = data.CompactISOAsDateTime();
                if(d != DateTime.MinValue)
                    return d;
            }
            catch { }

            return null;

        }

        public override string ConvertTo(object value)
        {
            // A boxed DateTime matches this test. It is written as zero-padded four-digit year,
            // two-digit month and two-digit day. Any other value gives an empty string.
            if(value is DateTime?)
            {
                DateTime? v = value as DateTime?;
                if(v.HasValue)
                    return string.Format("{0:D4}{1:D2}{2:D2}", v.Value.Year, v.Value.Month, v.Value.Day);
            }
            return string.Empty;
        }


        #endregion
    }
}
