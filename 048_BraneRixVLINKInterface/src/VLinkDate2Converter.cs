/*
 * Converts dates held as eight digits, day then month then year, with no fallback parsing.
 * Unparsable input gives null, and values that are not dates give an empty string.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.VLINKInterface
{
    class VLinkDate2Converter : VLinkDataConverter
    {

        #region VLinkDataConverter Members

        public override string Label
        {
            get { return Lorvitor.CommonStrings.Strings.VLink_Date2; }
        }

        public override string ID
        {
            get { return "VLink.Date2Converter"; }
        }

        public override object ConvertFrom(string data)
        {
            try
            {
                var day = 0; var month = 0; var year = 0;
                // Characters 0–1 are the day, 2–3 the month and 4–7 the year. A short string or an
                // impossible date throws and ends in null.
                if(int.TryParse(data.Substring(0, 2), out day) && int.TryParse(data.Substring(2, 2), out month) && int.TryParse(data.Substring(4, 4), out year))
                    return new DateTime(year, month, day);
            }
            catch { }

            return null;
        }

        public override string ConvertTo(object value)
        {
            if(value is DateTime?)
            {
                DateTime? v = value as DateTime?;
                if(v.HasValue)
                    return string.Format("{2:D2}{1:D2}{0:D4}", v.Value.Year, v.Value.Month, v.Value.Day);
            }
            return string.Empty;
        }

        #endregion
    }
}
