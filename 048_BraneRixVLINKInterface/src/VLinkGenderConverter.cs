/*
 * Maps gender text to GenderType by its first letter and writes back "M", "F" or an empty string.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.VLINKInterface
{
    class VLinkGenderConverter : VLinkDataConverter
    {
        #region VLinkDataConverter Members

        public override string Label
        {
            get { return Lorvitor.CommonStrings.Strings.Gender; }
        }

        public override object ConvertFrom(string data)
        {
            // Matching ignores case: anything starting with "m" is Male and anything starting with
            // "f" is Female. Everything else, including an empty string, is Unknown. A null input
            // is not accepted.
            return data.ToLower().StartsWith("m") ? GenderType.Male : (data.ToLower().StartsWith("f") ? GenderType.Female : GenderType.Unknown);
        }

        public override string ConvertTo(object value)
        {
            var text = string.Empty;
            if(value is GenderType)
            {
                // Unknown, and any value that is not a GenderType, is written as an empty string.
                text = ((GenderType)value) == GenderType.Male ? "M" : (((GenderType)value) == GenderType.Female ? "F" : string.Empty);
            }
            return text;
        }
        public override string ID
        {
            get { return "VLink.GenderConverter"; }
        }
        #endregion
    }
}
