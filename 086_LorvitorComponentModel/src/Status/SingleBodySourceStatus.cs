/*
 * Enumerates single body source check results, starting with NotAnalyzed at zero.
 */
namespace Lorvitor.ComponentModel.Status
{
    public enum SingleBodySourceStatus
    {
        NotAnalyzed,
        Approved,
        Inconclusive,
        SameBody, DifferentBody, Failed, Unknown, PoorSignalQuality, InsufficeintInputStreams
    }
}
