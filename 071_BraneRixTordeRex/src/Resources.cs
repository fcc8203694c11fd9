// Written from its callers: the part's strings, thumbnails and report image as its built report
// parts and plugins ask for them. Strings.resx holds each name as its own text; the images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.TordeRex
{
    internal static class Strings
    {
        /// <summary>
        /// The base name must match the embedded resource's manifest name in this assembly. If it
        /// does not, the first lookup throws MissingManifestResourceException rather than returning
        /// null. The set is loaded on first use and then shared by every accessor in this file.
        /// </summary>
        private static readonly ResourceManager Manager = new ResourceManager("BraneRix.TordeRex.Strings", typeof(Strings).Assembly);

        /// <summary>A text of the part's strings by its name (the transition plugins' IDs).</summary>
        internal static string LS(string name)
        {
            // The text is looked up for the current UI culture. A name with no entry gives null,
            // and a null name throws ArgumentNullException. Nothing is cached here, so every
            // property read repeats the lookup.
            return Manager.GetString(name);
        }

        /// <summary>
        /// Each property passes a key equal to its own name. Renaming a property is harmless, but
        /// changing the quoted key must be matched by an entry in the resource set, or the property
        /// returns null.
        /// </summary>
        internal static string StateColumn { get { return LS("StateColumn"); } }
        internal static string MinutesPerHourColumn { get { return LS("MinutesPerHourColumn"); } }
        internal static string MeanColumn { get { return LS("MeanColumn"); } }
        internal static string StandardDeviationColumn { get { return LS("StandardDeviationColumn"); } }
        internal static string MinimumColumn { get { return LS("MinimumColumn"); } }
        internal static string MaximumColumn { get { return LS("MaximumColumn"); } }
        internal static string RodentSleepEpisodeSummary2Name { get { return LS("RodentSleepEpisodeSummary2Name"); } }
        internal static string SummariesCategory { get { return LS("SummariesCategory"); } }
        internal static string RodentSleepTransitions2ReportPartPluginName { get { return LS("RodentSleepTransitions2ReportPartPluginName"); } }
        internal static string RodentSleepTransitionReportPartPluginCategory { get { return LS("RodentSleepTransitionReportPartPluginCategory"); } }
        /// <summary>
        /// This text and the next are looked up like any other. Nothing in this class formats them
        /// or inserts values into them.
        /// </summary>
        internal static string MinimumEpochRangeError { get { return LS("MinimumEpochRangeError"); } }
        internal static string MinimumEpochInvalidError { get { return LS("MinimumEpochInvalidError"); } }
        internal static string SpikeTrainSummaryName { get { return LS("SpikeTrainSummaryName"); } }
        internal static string SpikeTrainSummariesCategory { get { return LS("SpikeTrainSummariesCategory"); } }
    }

    /// <summary>The epoch breakdown plugins' names, category and thumbnails.</summary>
    internal static class Resources
    {
        /// <summary>
        /// These labels go through the same Strings.LS lookup, so they share its resource set and
        /// its null-on-missing behaviour.
        /// </summary>
        internal static string COMBINED { get { return Strings.LS("COMBINED"); } }
        internal static string RodentEpochBreakdownPlugin_Label { get { return Strings.LS("RodentEpochBreakdownPlugin_Label"); } }
        internal static string RodentEpochBreakdownCombinedPlugin_Label { get { return Strings.LS("RodentEpochBreakdownCombinedPlugin_Label"); } }
        internal static string RodentEpochBreakdown2Plugin_Label { get { return Strings.LS("RodentEpochBreakdown2Plugin_Label"); } }
        internal static string RodentEpochBreakdownCombined2Plugin_Label { get { return Strings.LS("RodentEpochBreakdownCombined2Plugin_Label"); } }
        /// <summary>
        /// Each get builds a new 16×16 bitmap, so two reads give two distinct objects. The caller
        /// owns each one and should dispose it. A new Bitmap of this size is 32bpp ARGB with every
        /// pixel zero, so it is fully transparent.
        /// </summary>
        internal static Image rodent_epoch_breakdown_plugin { get { return new Bitmap(16, 16); } }
        internal static Image rodent_epoch_breakdown_combined_plugin { get { return new Bitmap(16, 16); } }
        internal static Image rodent_epoch_breakdown2_plugin { get { return new Bitmap(16, 16); } }
        internal static Image rodent_epoch_breakdown2_combined_plugin { get { return new Bitmap(16, 16); } }
        internal static Image SleepStatistics { get { return new Bitmap(16, 16); } }
        internal static Image SleepStatistics2 { get { return new Bitmap(16, 16); } }
        internal static Image SpikeTrainEpisode { get { return new Bitmap(16, 16); } }
        internal static Image PartSpikeTrainSummary { get { return new Bitmap(16, 16); } }
    }

    /// <summary>The sleep statistics plugins' names and category: texts as their names.</summary>
    internal static class Localization
    {
        /// <summary>
        /// The texts here are exposed as methods rather than properties. Callers write
        /// Localization.localStrings.Name().
        /// </summary>
        internal static class localStrings
        {
            internal static string RSSepochSummeryString()
            {
                return Strings.LS("RSSepochSummeryString");
            }

            internal static string RSS2EpochSummaryStrings()
            {
                return Strings.LS("RSS2EpochSummaryStrings");
            }

            internal static string RSSleepAnalysisString()
            {
                return Strings.LS("RSSleepAnalysisString");
            }
        }
    }

    /// <summary>The epoch breakdown plugins' IDs (the old class GUIDs are in no part: each is its part's class name).</summary>
    internal static class Constants
    {
        /// <summary>
        /// These are const values, so the C# compiler copies them into every assembly that uses
        /// them. Changing one takes effect in a caller only after that caller is recompiled.
        /// </summary>
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown";
        internal const string InternalOldClassGuid_Rodent_Epoch_BreakdownCombined_RepPart = "BraneRix.TordeRex.RodentEpochBreakdownCombined";
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown2_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown2";
        internal const string InternalOldClassGuid_Rodent_Epoch_Breakdown2Combined_RepPart = "BraneRix.TordeRex.RodentEpochBreakdown2Combined";
    }

    internal static class Thumbnails
    {
        /// <summary>
        /// Like the images above, each read returns a new transparent bitmap that the caller must
        /// dispose.
        /// </summary>
        internal static Image RodentSleepTransitionPlugin_2 { get { return new Bitmap(16, 16); } }
    }
}

namespace BraneRix.TordeRex.Properties
{
    /// <summary>
    /// This class differs from BraneRix.TordeRex.Resources only by namespace. Inside
    /// BraneRix.TordeRex, a bare Resources resolves to the outer class, so these images must be
    /// reached as Properties.Resources.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Like the other thumbnails, each read allocates a new 16×16 bitmap owned by the caller.
        /// </summary>
        internal static Image Report { get { return new Bitmap(16, 16); } }
        internal static Image RodentSleep { get { return new Bitmap(16, 16); } }
    }
}
