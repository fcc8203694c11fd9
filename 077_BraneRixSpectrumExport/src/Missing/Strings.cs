// Written for this build: no .resx or accessor came with the part. Texts come from Strings.resx (a name as its text,
// formats in their plainest working form); images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.SpectrumExport
{
    internal static class Strings
    {
        static readonly ResourceManager rm = new ResourceManager("BraneRix.SpectrumExport.Properties.Strings", typeof(Strings).Assembly);
        internal static string AROrderRange => rm.GetString("AROrderRange");
        internal static string ARSpectrum => rm.GetString("ARSpectrum");
        internal static string DFT => rm.GetString("DFT");
        internal static string EnterNumber => rm.GetString("EnterNumber");
        internal static string EpochDurationRange => rm.GetString("EpochDurationRange");
        internal static string ExportSRI => rm.GetString("ExportSRI");
        internal static string ExportSRIFilesWizard => rm.GetString("ExportSRIFilesWizard");
        internal static string FFT => rm.GetString("FFT");
        internal static string FFTOrderRange => rm.GetString("FFTOrderRange");
        internal static string FFTSize => rm.GetString("FFTSize");
        internal static string InvalidEpochDuration => rm.GetString("InvalidEpochDuration");
        internal static string OutOfRangeEpochDuration => rm.GetString("OutOfRangeEpochDuration");
        internal static string OverlapRange => rm.GetString("OverlapRange");
        internal static string Periodogram => rm.GetString("Periodogram");
        internal static string SRIExportParametersKey => rm.GetString("SRIExportParametersKey");
        internal static string SRIExt => rm.GetString("SRIExt");
        internal static string SRIFileFilter => rm.GetString("SRIFileFilter");
        internal static string SignalProcessingDescription => rm.GetString("SignalProcessingDescription");
        internal static string SignalProcessingTitle => rm.GetString("SignalProcessingTitle");
        internal static string SpecifyOutputFolder => rm.GetString("SpecifyOutputFolder");
        internal static string SpectrumSizeRange => rm.GetString("SpectrumSizeRange");
    }

    internal static class Images
    {
        internal static Image DSP => new Bitmap(48, 48);
    }
}
