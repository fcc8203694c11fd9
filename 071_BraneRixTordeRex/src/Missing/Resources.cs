// Written for this build (no part holds them): the part's strings, thumbnails and report image as its built report
// parts and plugins ask for them. Strings.resx holds each name as its own text; the images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.TordeRex
{
    internal static class Strings
    {
        private static readonly ResourceManager Manager = new ResourceManager("BraneRix.TordeRex.Strings", typeof(Strings).Assembly);

        /// <summary>A text of the part's strings by its name (the transition plugins' IDs).</summary>
        internal static string LS(string name) => Manager.GetString(name);

        internal static string StateColumn => LS("StateColumn");
        internal static string MinutesPerHourColumn => LS("MinutesPerHourColumn");
        internal static string MeanColumn => LS("MeanColumn");
        internal static string StandardDeviationColumn => LS("StandardDeviationColumn");
        internal static string MinimumColumn => LS("MinimumColumn");
        internal static string MaximumColumn => LS("MaximumColumn");
        internal static string RodentSleepEpisodeSummary2Name => LS("RodentSleepEpisodeSummary2Name");
        internal static string SummariesCategory => LS("SummariesCategory");
        internal static string RodentSleepTransitions2ReportPartPluginName => LS("RodentSleepTransitions2ReportPartPluginName");
        internal static string RodentSleepTransitionReportPartPluginCategory => LS("RodentSleepTransitionReportPartPluginCategory");
        internal static string MinimumEpochRangeError => LS("MinimumEpochRangeError");
        internal static string MinimumEpochInvalidError => LS("MinimumEpochInvalidError");
        internal static string SpikeTrainSummaryName => LS("SpikeTrainSummaryName");
        internal static string SpikeTrainSummariesCategory => LS("SpikeTrainSummariesCategory");
    }

    /// <summary>The epoch breakdown plugins' names, category and thumbnails.</summary>
    internal static class Resources
    {
        internal static string COMBINED => Strings.LS("COMBINED");
        internal static string RodentEpochBreakdownPlugin_Label => Strings.LS("RodentEpochBreakdownPlugin_Label");
        internal static string RodentEpochBreakdownCombinedPlugin_Label => Strings.LS("RodentEpochBreakdownCombinedPlugin_Label");
        internal static string RodentEpochBreakdown2Plugin_Label => Strings.LS("RodentEpochBreakdown2Plugin_Label");
        internal static string RodentEpochBreakdownCombined2Plugin_Label => Strings.LS("RodentEpochBreakdownCombined2Plugin_Label");
        internal static Image rodent_epoch_breakdown_plugin => new Bitmap(16, 16);
        internal static Image rodent_epoch_breakdown_combined_plugin => new Bitmap(16, 16);
        internal static Image rodent_epoch_breakdown2_plugin => new Bitmap(16, 16);
        internal static Image rodent_epoch_breakdown2_combined_plugin => new Bitmap(16, 16);
        internal static Image SleepStatistics => new Bitmap(16, 16);
        internal static Image SleepStatistics2 => new Bitmap(16, 16);
        internal static Image SpikeTrainEpisode => new Bitmap(16, 16);
        internal static Image PartSpikeTrainSummary => new Bitmap(16, 16);
    }

    /// <summary>The sleep statistics plugins' names and category (in no part): texts as their names.</summary>
    internal static class Localization
    {
        internal static class localStrings
        {
            internal static string RSSepochSummeryString() => Strings.LS("RSSepochSummeryString");
            internal static string RSS2EpochSummaryStrings() => Strings.LS("RSS2EpochSummaryStrings");
            internal static string RSSleepAnalysisString() => Strings.LS("RSSleepAnalysisString");
        }
    }

    /// <summary>The epoch breakdown plugins' IDs (the old class GUIDs are in no part: each is its part's class name).</summary>
    internal static class Constants
    {
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown";
        internal const string InternalOldClassGuid_Rodent_Epoch_BreakdownCombined_RepPart = "BraneRix.TordeRex.RodentEpochBreakdownCombined";
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown2_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown2";
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown2Combined_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown2Combined";
    }

    internal static class Thumbnails
    {
        internal static Image RodentSleepTransitionPlugin_2 => new Bitmap(16, 16);
    }
}

namespace BraneRix.TordeRex.Properties
{
    internal static class Resources
    {
        internal static Image Report => new Bitmap(16, 16);
        internal static Image RodentSleep => new Bitmap(16, 16);
    }
}
