/*
 * Holds the string keys used to look up each overview display setting; every key's text matches
 * its field name, apart from letter case.
 */
namespace BraneRix.TrendViews
{
    public static class OverviewSettingsModel
    {
        static public string ShowFlatteningInOverview = "ShowFlatteningInOverview";
        static public string showRipPhaseInOverview = "ShowRipPhaseInOverview";
        static public string ShowLegMovementInOverview = "ShowLegMovementInOverview";
        static public string ShowPeriodogramInOverview = "ShowPeriodogramInOverview";
    }
}
