// Written from its callers: no .resx or accessor came with the part. Texts come from Strings.resx (a name as its text,
// formats in their plainest working form); images are blank placeholders.
using System.Drawing;
using System.Resources;

namespace BraneRix.SpectrumExport
{
    /// <summary>
    /// Each property looks its text up by name through the shared manager on every read. Nothing is
    /// cached here beyond what ResourceManager itself caches.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// The base name must match the embedded resource's manifest name and does not follow this
        /// class's namespace. If no set is found, GetString throws
        /// MissingManifestResourceException.
        /// </summary>
        static readonly ResourceManager rm = new ResourceManager("BraneRix.SpectrumExport.Properties.Strings", typeof(Strings).Assembly);
        /// <summary>
        /// Each key is the property's own name. An entry missing from the resources gives null, not
        /// an exception.
        /// </summary>
        internal static string AROrderRange { get { return rm.GetString("AROrderRange"); } }
        internal static string ARSpectrum { get { return rm.GetString("ARSpectrum"); } }
        internal static string DFT { get { return rm.GetString("DFT"); } }
        internal static string EnterNumber { get { return rm.GetString("EnterNumber"); } }
        internal static string EpochDurationRange { get { return rm.GetString("EpochDurationRange"); } }
        internal static string ExportSRI { get { return rm.GetString("ExportSRI"); } }
        internal static string ExportSRIFilesWizard { get { return rm.GetString("ExportSRIFilesWizard"); } }
        internal static string FFT { get { return rm.GetString("FFT"); } }
        internal static string FFTOrderRange { get { return rm.GetString("FFTOrderRange"); } }
        internal static string FFTSize { get { return rm.GetString("FFTSize"); } }
        internal static string InvalidEpochDuration { get { return rm.GetString("InvalidEpochDuration"); } }
        internal static string OutOfRangeEpochDuration { get { return rm.GetString("OutOfRangeEpochDuration"); } }
        internal static string OverlapRange { get { return rm.GetString("OverlapRange"); } }
        internal static string Periodogram { get { return rm.GetString("Periodogram"); } }
        /// <summary>
        /// Read like any other text, so its value can differ between cultures.
        /// </summary>
        internal static string SRIExportParametersKey { get { return rm.GetString("SRIExportParametersKey"); } }
        internal static string SRIExt { get { return rm.GetString("SRIExt"); } }
        /// <summary>
        /// If this text is used as a FileDialog.Filter, it must be description|pattern pairs, or
        /// the dialog throws ArgumentException when assigned.
        /// </summary>
        internal static string SRIFileFilter { get { return rm.GetString("SRIFileFilter"); } }
        internal static string SignalProcessingDescription { get { return rm.GetString("SignalProcessingDescription"); } }
        internal static string SignalProcessingTitle { get { return rm.GetString("SignalProcessingTitle"); } }
        internal static string SpecifyOutputFolder { get { return rm.GetString("SpecifyOutputFolder"); } }
        internal static string SpectrumSizeRange { get { return rm.GetString("SpectrumSizeRange"); } }
    }

    /// <summary>
    /// Kept apart from Strings. Its one image needs no resource lookup.
    /// </summary>
    internal static class Images
    {
        /// <summary>
        /// A new blank 48x48 bitmap on each read, which the caller must dispose.
        /// </summary>
        internal static Image DSP { get { return new Bitmap(48, 48); } }
    }
}
