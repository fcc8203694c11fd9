// Written from its callers: no .resx or accessor came with the part. Texts come from Resources.resx (a name as its text,
// formats in their plainest working form); images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.SpectrumExport.Properties
{
    /// <summary>
    /// Every property looks its text up again through one shared ResourceManager on each read
    /// rather than keeping a copy. GetString uses the current UI culture and falls back to the
    /// neutral resources.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name and this assembly locate the embedded resources. If no resource set is
        /// found for the culture or its fallbacks, the first lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        static readonly ResourceManager rm = new ResourceManager("BraneRix.SpectrumExport.Properties.Resources", typeof(Resources).Assembly);
        /// <summary>
        /// Each key passed to GetString is exactly its property's own name. Renaming a property
        /// therefore means renaming the resource entry too, or GetString returns null at run time;
        /// the compiler does not catch the mismatch.
        /// </summary>
        internal static string ExportParameters_ExportFormatFormat { get { return rm.GetString("ExportParameters_ExportFormatFormat"); } }
        /// <summary>
        /// The six header texts are read the same way, one lookup per access and nothing combined
        /// here. Any filling-in of values happens at the caller.
        /// </summary>
        internal static string ExportParameters_GetTextHeader_ArOrderFormat { get { return rm.GetString("ExportParameters_GetTextHeader_ArOrderFormat"); } }
        internal static string ExportParameters_GetTextHeader_EpochDurationFormat { get { return rm.GetString("ExportParameters_GetTextHeader_EpochDurationFormat"); } }
        internal static string ExportParameters_GetTextHeader_FftOrderFormat { get { return rm.GetString("ExportParameters_GetTextHeader_FftOrderFormat"); } }
        internal static string ExportParameters_GetTextHeader_FrequencyFormat { get { return rm.GetString("ExportParameters_GetTextHeader_FrequencyFormat"); } }
        internal static string ExportParameters_GetTextHeader_OverlapFormat { get { return rm.GetString("ExportParameters_GetTextHeader_OverlapFormat"); } }
        internal static string ExportParameters_GetTextHeader_SpectrumSizeFormat { get { return rm.GetString("ExportParameters_GetTextHeader_SpectrumSizeFormat"); } }
        /// <summary>
        /// The progress texts are read by name like the rest. A missing entry surfaces as null
        /// where the caller uses it, not here.
        /// </summary>
        internal static string ExportProgressResources_Export_PeriodFormat { get { return rm.GetString("ExportProgressResources_Export_PeriodFormat"); } }
        internal static string ExportProgressResources_Export_SignalFormat { get { return rm.GetString("ExportProgressResources_Export_SignalFormat"); } }
        internal static string ExportProgressResources_Export_SubjectFormat { get { return rm.GetString("ExportProgressResources_Export_SubjectFormat"); } }
        /// <summary>
        /// The dialog texts, from caption and message to the prefixes and suffixes, are separate
        /// entries, so each can be changed or localised on its own.
        /// </summary>
        internal static string ExportProgressResources_HarDataDialog_BinFormat { get { return rm.GetString("ExportProgressResources_HarDataDialog_BinFormat"); } }
        internal static string ExportProgressResources_HarDataDialog_BinSuffix { get { return rm.GetString("ExportProgressResources_HarDataDialog_BinSuffix"); } }
        internal static string ExportProgressResources_HarDataDialog_Caption { get { return rm.GetString("ExportProgressResources_HarDataDialog_Caption"); } }
        internal static string ExportProgressResources_HarDataDialog_EpochPrefix { get { return rm.GetString("ExportProgressResources_HarDataDialog_EpochPrefix"); } }
        internal static string ExportProgressResources_HarDataDialog_FrequencyBinSuffix { get { return rm.GetString("ExportProgressResources_HarDataDialog_FrequencyBinSuffix"); } }
        internal static string ExportProgressResources_HarDataDialog_Message { get { return rm.GetString("ExportProgressResources_HarDataDialog_Message"); } }
        internal static string ExportProgressResources_HarDataDialog_PercentSuffix { get { return rm.GetString("ExportProgressResources_HarDataDialog_PercentSuffix"); } }
        internal static string ExportProgressResources_HarDataDialog_StagePrefix { get { return rm.GetString("ExportProgressResources_HarDataDialog_StagePrefix"); } }
        internal static string ExportProgressResources_HarDataDialog_TimeStampPrefix { get { return rm.GetString("ExportProgressResources_HarDataDialog_TimeStampPrefix"); } }
        /// <summary>
        /// The four output-format texts are looked up independently. Nothing here checks that they
        /// exist or are non-empty.
        /// </summary>
        internal static string OutputFormat_Decimal_Invalid_Error { get { return rm.GetString("OutputFormat_Decimal_Invalid_Error"); } }
        internal static string OutputFormat_Decimal_Range_Error { get { return rm.GetString("OutputFormat_Decimal_Range_Error"); } }
        internal static string OutputFormat_Max_Min_Error { get { return rm.GetString("OutputFormat_Max_Min_Error"); } }
        internal static string OutputFormat_Message { get { return rm.GetString("OutputFormat_Message"); } }
        internal static string OutputFormat_Title { get { return rm.GetString("OutputFormat_Title"); } }
        /// <summary>
        /// The output-location texts are resolved only when read, so a culture switch between two
        /// reads can give different texts.
        /// </summary>
        internal static string OutputLocation_Browse_Message { get { return rm.GetString("OutputLocation_Browse_Message"); } }
        internal static string OutputLocation_Cant_Create_Location_Message { get { return rm.GetString("OutputLocation_Cant_Create_Location_Message"); } }
        internal static string OutputLocation_Location_Not_Exists_Message { get { return rm.GetString("OutputLocation_Location_Not_Exists_Message"); } }
        internal static string OutputLocation_Message { get { return rm.GetString("OutputLocation_Message"); } }
        internal static string OutputLocation_Title { get { return rm.GetString("OutputLocation_Title"); } }
        /// <summary>
        /// The page texts, like all the others, return whatever the resource set holds for the
        /// current UI culture at the moment of the call.
        /// </summary>
        internal static string SignalSelectionPage_Description { get { return rm.GetString("SignalSelectionPage_Description"); } }
        internal static string SignalSelectionPage_Title { get { return rm.GetString("SignalSelectionPage_Title"); } }
        internal static string SleepSignExportWizard_Title { get { return rm.GetString("SleepSignExportWizard_Title"); } }
        /// <summary>
        /// A bare key with no prefix, still matched exactly by name.
        /// </summary>
        internal static string Title { get { return rm.GetString("Title"); } }
        /// <summary>
        /// Each read makes a new blank 48x48 Bitmap without any resource lookup. The caller gets a
        /// fresh image every time and owns its disposal, since Bitmap is IDisposable.
        /// </summary>
        internal static Image PageOne { get { return new Bitmap(48, 48); } }
        /// <summary>
        /// A separate new Bitmap on every read, as above, so two reads never return the same
        /// object.
        /// </summary>
        internal static Image PageTwo { get { return new Bitmap(48, 48); } }
        /// <summary>
        /// This is also a fresh 48x48 image per access; keep one reference rather than reading this
        /// repeatedly.
        /// </summary>
        internal static Image SignalSelectionPage_Picture { get { return new Bitmap(48, 48); } }
    }
}
