// Written from its callers: the part's strings resource as its callers ask for it; its .resx holds
// each name as its own text.
namespace BraneRix.PSGPediatrics.Properties
{
    /// <summary>
    /// Resources only groups the strings: callers reach each one as Resources.Strings followed by
    /// its name.
    /// </summary>
    internal static class Resources
    {
        internal static class Strings
        {
            /// <summary>
            /// The ResourceManager is built once, on first use of Strings, and shared by every
            /// getter below. Its base name must match the embedded resource's full name; if it does
            /// not, the first GetString call throws MissingManifestResourceException.
            /// </summary>
            private static readonly System.Resources.ResourceManager Manager =
                new System.Resources.ResourceManager("BraneRix.PSGPediatrics.Properties.Resources.Strings", typeof(Strings).Assembly);

            /// <summary>
            /// Each getter looks its name up again on every read, in the current UI culture. A name
            /// absent from the resource gives null rather than an exception, so a typo in one of
            /// these keys shows up only as a null string at the caller.
            /// </summary>
            internal static string Desaturation0F0 => Manager.GetString("Desaturation0F0");
            internal static string SpO2Time0F0 => Manager.GetString("SpO2Time0F0");
            internal static string PulseTimeHT => Manager.GetString("PulseTimeHT");
            internal static string PulseTimeLT => Manager.GetString("PulseTimeLT");
            internal static string PedApneaAnalysisDescriptionFormat => Manager.GetString("PedApneaAnalysisDescriptionFormat");
            internal static string PedCentArousal => Manager.GetString("PedCentArousal");
            internal static string PedCentDesat => Manager.GetString("PedCentDesat");
            internal static string PedCentDesatArousal => Manager.GetString("PedCentDesatArousal");
            internal static string PedCentDuration => Manager.GetString("PedCentDuration");
            internal static string PedCentDurationArousal => Manager.GetString("PedCentDurationArousal");
            internal static string PedCentDurationDesat => Manager.GetString("PedCentDurationDesat");
            internal static string PedCentDurationDesatArousal => Manager.GetString("PedCentDurationDesatArousal");
            internal static string PedHypopneaAnalysisDescriptionFormat => Manager.GetString("PedHypopneaAnalysisDescriptionFormat");
            internal static string PedHypopneaStandAloneAnalysisDescriptionFormat => Manager.GetString("PedHypopneaStandAloneAnalysisDescriptionFormat");
            internal static string Pediatric => Manager.GetString("Pediatric");
            internal static string PediatricApneaHypopneaDetector => Manager.GetString("PediatricApneaHypopneaDetector");
        }
    }
}
