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
    }
}
