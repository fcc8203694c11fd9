/*
 * Collects marker periods, tells whether a marker is a device event, and decides whether a marker
 * may change its display type.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class MarkerMiscExtensions
    {
        public static Periods ToPeriods(this IEnumerable<Marker> markers)
        {
            var periods = new Periods();
            foreach (var marker in markers)
                periods.Add(marker.Period);

            return periods;
        }

        public static bool IsDeviceEvent(this Marker marker)
        {
            // A marker counts as a device event only when it has a scoring key of type Device.
            return marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type == ScoringType.Device;
        }

        /// <summary>
        /// False for device events, markers with a "biocal" property, and technician note or
        /// rereference markers; true for every other marker.
        /// </summary>
        public static bool CanConvertToOtherDisplayTypes(this Marker marker)
        {
            var isDeviceEvent = marker.IsDeviceEvent();
            var isBiocalMarker = marker.Properties.ContainsKey("biocal");
            var isNoteMarker = FullTypes.Technician.Note.Equals(marker.Key.Type);
            var isRereferenceMarker = FullTypes.Technician.Rereference.Equals(marker.Key.Type);

            return !(isDeviceEvent || isBiocalMarker || isNoteMarker || isRereferenceMarker);
        }
    }
}
