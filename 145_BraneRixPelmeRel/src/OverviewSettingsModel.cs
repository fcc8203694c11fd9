/*
 * Holds the string keys for the overview display options, one per lane type, each key spelled the
 * same as its field name.
 */
namespace BraneRix.PelmeRel
{
    internal static class OverviewSettingsModel
    {
        public static string ShowFlatteningInOverview = "ShowFlatteningInOverview";
        public static string ShowSpectogramInOverview = "ShowSpectogramInOverview";
        public static string ShowRipPhaseInOverview = "ShowRipPhaseInOverview";
        public static string ShowLegMovementInOverview = "ShowLegMovementInOverview";
        public static string ShowHypnogramInOverview = "ShowHypnogramInOverview";
        public static string ShowSleepStagesInOverview = "ShowSleepStagesInOverview";
    }
}
