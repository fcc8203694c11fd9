// Written from its callers (EDFPlugin, EDFLoader): the plugin's names and the EDF/EDF+ header texts.
// The texts are the EDF+ specification's (months "JAN"…"DEC" and sex "M"/"F", compared lower-cased).
namespace BraneRix.DataEngine.EDFFileFormat
{
    internal static class BraneRixConstants
    {
        public const string Lbl06006_EDF = "edf";
        public const string Lbl06012_InvalidEDFFDate = "Invalid EDF date or time";
        public const string Lbl06013_EDFFile = "EDF_FILE";
        public const string Lbl06014_EuropeanDataFormat = "European Data Format (EDF/EDF+)";
        // physical dimension that marks a transformed signal (its offset and duration in the prefiltering field); chosen
        public const string Lbl06040_AnnotationLabel = "Annot";
        public const string Lbl06033_January = "jan";
        public const string Lbl06034_February = "feb";
        public const string Lbl06035_March = "mar";
        public const string Lbl06036_April = "apr";
        public const string Lbl06037_May = "may";
        public const string Lbl06038_June = "jun";
        public const string Lbl06039_July = "jul";
        public const string Lbl06040_August = "aug";
        public const string Lbl06041_September = "sep";
        public const string Lbl06042_October = "oct";
        public const string Lbl06043_November = "nov";
        public const string Lbl06044_December = "dec";
        public const string Lbl06045_Male = "M";
        public const string Lbl06046_Female = "F";

        /// <summary>The plugin is enabled when the EDF licence (LicenseChecker) is valid.</summary>
        public static bool IsEnabled => LicenseChecker.IsLicensed();
    }

    /// <summary>Written from its callers: the EDF plugins' ids and names.</summary>
    internal static class PluginIDAndName
    {
        public const string EDFPlus_ID = "BraneRix.EDFExport";
        public const string EDFPlus_Name = "EDF+";
        public const string EDF_Alice_ID = "BraneRix.EDFAliceExport";
        public const string EDF_SomnoStar_ID = "EDF_SOMNOSTAR_EXPORT";
    }

    /// <summary>Written from its caller (EDFWriterHelper): EDF pads its text fields with spaces.</summary>
    internal static class SpecialCharacter
    {
        public const string EmptyCharacter = " ";
    }
}

namespace BraneRix.DataEngine.EDFFileFormat.Properties
{
    /// <summary>Written from its caller (EdfScoringReader): the plugin's log texts.</summary>
    internal static class EDFFileFormatPlugin
    {
        public const string ScoringLoadError = "Could not load the scoring of an EDF file";
    }
}
