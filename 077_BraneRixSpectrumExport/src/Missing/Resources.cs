// Written for this build: no .resx or accessor came with the part. Texts come from Resources.resx (a name as its text,
// formats in their plainest working form); images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.SpectrumExport.Properties
{
    internal static class Resources
    {
        static readonly ResourceManager rm = new ResourceManager("BraneRix.SpectrumExport.Properties.Resources", typeof(Resources).Assembly);
        internal static string ExportParameters_ExportFormatFormat => rm.GetString("ExportParameters_ExportFormatFormat");
        internal static string ExportParameters_GetTextHeader_ArOrderFormat => rm.GetString("ExportParameters_GetTextHeader_ArOrderFormat");
        internal static string ExportParameters_GetTextHeader_EpochDurationFormat => rm.GetString("ExportParameters_GetTextHeader_EpochDurationFormat");
        internal static string ExportParameters_GetTextHeader_FftOrderFormat => rm.GetString("ExportParameters_GetTextHeader_FftOrderFormat");
        internal static string ExportParameters_GetTextHeader_FrequencyFormat => rm.GetString("ExportParameters_GetTextHeader_FrequencyFormat");
        internal static string ExportParameters_GetTextHeader_OverlapFormat => rm.GetString("ExportParameters_GetTextHeader_OverlapFormat");
        internal static string ExportParameters_GetTextHeader_SpectrumSizeFormat => rm.GetString("ExportParameters_GetTextHeader_SpectrumSizeFormat");
        internal static string ExportProgressResources_Export_PeriodFormat => rm.GetString("ExportProgressResources_Export_PeriodFormat");
        internal static string ExportProgressResources_Export_SignalFormat => rm.GetString("ExportProgressResources_Export_SignalFormat");
        internal static string ExportProgressResources_Export_SubjectFormat => rm.GetString("ExportProgressResources_Export_SubjectFormat");
        internal static string ExportProgressResources_HarDataDialog_BinFormat => rm.GetString("ExportProgressResources_HarDataDialog_BinFormat");
        internal static string ExportProgressResources_HarDataDialog_BinSuffix => rm.GetString("ExportProgressResources_HarDataDialog_BinSuffix");
        internal static string ExportProgressResources_HarDataDialog_Caption => rm.GetString("ExportProgressResources_HarDataDialog_Caption");
        internal static string ExportProgressResources_HarDataDialog_EpochPrefix => rm.GetString("ExportProgressResources_HarDataDialog_EpochPrefix");
        internal static string ExportProgressResources_HarDataDialog_FrequencyBinSuffix => rm.GetString("ExportProgressResources_HarDataDialog_FrequencyBinSuffix");
        internal static string ExportProgressResources_HarDataDialog_Message => rm.GetString("ExportProgressResources_HarDataDialog_Message");
        internal static string ExportProgressResources_HarDataDialog_PercentSuffix => rm.GetString("ExportProgressResources_HarDataDialog_PercentSuffix");
        internal static string ExportProgressResources_HarDataDialog_StagePrefix => rm.GetString("ExportProgressResources_HarDataDialog_StagePrefix");
        internal static string ExportProgressResources_HarDataDialog_TimeStampPrefix => rm.GetString("ExportProgressResources_HarDataDialog_TimeStampPrefix");
        internal static string OutputFormat_Decimal_Invalid_Error => rm.GetString("OutputFormat_Decimal_Invalid_Error");
        internal static string OutputFormat_Decimal_Range_Error => rm.GetString("OutputFormat_Decimal_Range_Error");
        internal static string OutputFormat_Max_Min_Error => rm.GetString("OutputFormat_Max_Min_Error");
        internal static string OutputFormat_Message => rm.GetString("OutputFormat_Message");
        internal static string OutputFormat_Title => rm.GetString("OutputFormat_Title");
        internal static string OutputLocation_Browse_Message => rm.GetString("OutputLocation_Browse_Message");
        internal static string OutputLocation_Cant_Create_Location_Message => rm.GetString("OutputLocation_Cant_Create_Location_Message");
        internal static string OutputLocation_Location_Not_Exists_Message => rm.GetString("OutputLocation_Location_Not_Exists_Message");
        internal static string OutputLocation_Message => rm.GetString("OutputLocation_Message");
        internal static string OutputLocation_Title => rm.GetString("OutputLocation_Title");
        internal static string SignalSelectionPage_Description => rm.GetString("SignalSelectionPage_Description");
        internal static string SignalSelectionPage_Title => rm.GetString("SignalSelectionPage_Title");
        internal static string SleepSignExportWizard_Title => rm.GetString("SleepSignExportWizard_Title");
        internal static string Title => rm.GetString("Title");
        internal static Image PageOne => new Bitmap(48, 48);
        internal static Image PageTwo => new Bitmap(48, 48);
        internal static Image SignalSelectionPage_Picture => new Bitmap(48, 48);
    }
}
