// Written from its callers: the names the part's own signals ask for. The signal processors' ids are
// each signal's own id (its GetSignalID), as the plugins use; the plugin strings come from a names-as-text
// resource (BraneRixPluginStrings.resx).
using System.Resources;

namespace BraneRix.SignalProcessing.SignalProcessors
{
    public static class BadPointsSignalProcessor { public const string Guid = "BraneRix.BadPointsSignal"; }
    public static class GoodPointsSignalProcessor { public const string Guid = "BraneRix.GoodPointsSignal"; }
    public static class TotalPointsSignalProcessor { public const string Guid = "BraneRix.TotalPointsSignal"; }
    public static class PeaksSignalProcessor { public const string Guid = "BraneRix.PeaksSignal"; }
    public static class NanSubstitutionSignalProcessor { public const string Guid = "BraneRix.NanSubstitutionSignal"; }
}

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>Names and categories of the plugins.</summary>
    internal static class BraneRixPluginStrings
    {
        private static readonly ResourceManager Manager = new ResourceManager("BraneRix.DataEngine.DerivedSignals.Resources.BraneRixPluginStrings", typeof(BraneRixPluginStrings).Assembly);

        internal static string BadPointsSignal => Manager.GetString(nameof(BadPointsSignal));
        internal static string GoodPointsSignal => Manager.GetString(nameof(GoodPointsSignal));
        internal static string TotalPointsSignal => Manager.GetString(nameof(TotalPointsSignal));
        internal static string PeaksSignal => Manager.GetString(nameof(PeaksSignal));
        internal static string NanSubstitutionSignal => Manager.GetString(nameof(NanSubstitutionSignal));
        internal static string Category_Count => Manager.GetString(nameof(Category_Count));
        internal static string Category_Height => Manager.GetString(nameof(Category_Height));
    }
}
