/*
 * Renders a marker property as an HTML fragment that starts with a line break.
 */
namespace Lorvitor.ComponentModel.Extensions
{
    public static class MarkerPropertyExtensions
    {
        public static string ToFormattedHtmlString(this MarkerProperty markerProperty)
        {
            // The label is preferred and the key is the fallback. Example: Key "Rate", Value 60,
            // Unit "bpm" gives "<br/>Rate: <i>60 bpm</i>", and with neither label nor key only the
            // value follows the break.
            if (string.IsNullOrEmpty(markerProperty.Label) && string.IsNullOrEmpty(markerProperty.Key))
                return "<br/>" + markerProperty.Value;

            var delcaration = string.IsNullOrEmpty(markerProperty.Label) ? markerProperty.Key : markerProperty.Label;
            if (string.IsNullOrEmpty(markerProperty.Unit))
                return "<br/>" + delcaration + ": <i>" + markerProperty.Value + "</i>";
            return "<br/>" + delcaration + ": <i>" + markerProperty.Value + " " + markerProperty.Unit + "</i>";
        }
    }
}
