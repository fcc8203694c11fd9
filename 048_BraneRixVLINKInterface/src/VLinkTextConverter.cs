/*
 * Pass-through converter: text comes in unchanged, and values go out through ToString, with null
 * written as an empty string.
 */
namespace BraneRix.VLINKInterface
{
    class VLinkTextConverter : VLinkDataConverter
    {
        #region VLinkDataConverter Members

        public override string Label
        {
            get { return Lorvitor.CommonStrings.Strings.Text; }
        }

        public override object ConvertFrom(string data)
        {
            return data;
        }

        public override string ConvertTo(object value)
        {
            if(value != null)
                return value.ToString();
            return string.Empty;
        }

        public override string ID
        {
            get { return "VLink.TextConverter"; }
        }

        #endregion
    }
}
