using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    // The other half of PLMLocator: the relabelling ScorePLMs saves, after the types
    // the limb-movement phases score (Twitch, PeriodicTwitch, Periodic).
    public partial class PLMLocator
    {
        /// <summary>A limb movement inside a found series is flagged periodic: a twitch as PeriodicTwitch, else Periodic.</summary>
        private static Marker OutflagPLM(Marker marker)
        {
            var type = FullTypes.LimbMovement.Twitch.Equals(marker.Key.Type) ? FullTypes.LimbMovement.PeriodicTwitch : FullTypes.LimbMovement.Periodic;
            return new Marker(marker.Period, type, marker.Key.Location, marker.Properties);
        }

        /// <summary>A periodic twitch that belongs to no series stands alone again: a plain Twitch.</summary>
        private static Marker AsIgnoredAlone(Marker marker)
        {
            return new Marker(marker.Period, FullTypes.LimbMovement.Twitch, marker.Key.Location, marker.Properties);
        }
    }

    /// <summary>The Marker-taking forms of Period.Overlaps and Contains that PLMLocator calls (on the marker's period).</summary>
    internal static class PeriodMarkerExtensions
    {
        public static bool Overlaps(this Period period, Marker marker) => period.Overlaps(marker.Period);

        public static bool Contains(this Period period, Marker marker) => marker.Period.IsRelatedTo(period, Period.Relation.LiesWithin);
    }
}
