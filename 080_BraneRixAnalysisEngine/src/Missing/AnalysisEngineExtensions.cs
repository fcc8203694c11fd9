using Lorvitor.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    // Members 080 calls that 086's forms of these types lack (written for this build).
    internal static class AnalysisEngineExtensions
    {
        /// <summary>
        /// A detector counts as licensed unless its licence is invalid, as in 033's
        /// AnalysisProtocolManager.IsLicensed (only a failed licence counts against a protocol).
        /// </summary>
        internal static bool IsLicensed(this IDetectorPlugin plugin) => plugin.Licensing != LicensingStatus.LicenseIsInvalid;

        /// <summary>Reads without read options (086's ISession always takes them).</summary>
        internal static double[] ReadSamples(this ISession session, long index, long length) => session.ReadSamples(index, length, ReadOptions.None);
    }
}
