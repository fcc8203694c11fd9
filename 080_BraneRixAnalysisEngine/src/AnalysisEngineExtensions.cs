using Lorvitor.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    // Members the analysis engine calls that the forms of these types lack.
    internal static class AnalysisEngineExtensions
    {
        /// <summary>
        /// A detector counts as licensed unless its licence is invalid (only a failed licence counts against a protocol).
        /// </summary>
        internal static bool IsLicensed(this IDetectorPlugin plugin) => plugin.Licensing != LicensingStatus.LicenseIsInvalid;

        /// <summary>Reads without read options.</summary>
        internal static double[] ReadSamples(this ISession session, long index, long length) => session.ReadSamples(index, length, ReadOptions.None);
    }
}
