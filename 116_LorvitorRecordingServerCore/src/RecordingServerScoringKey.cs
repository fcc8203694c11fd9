/*
 * Holds one static manual ScoringKey, identified as recording-server, for this assembly.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore
{
    internal static class RecordingServerScoringKey
    {
        public static ScoringKey ScoringKey { get; } =
            new ScoringKey("recording-server", "ScoringId", ScoringType.Manual);
    }
}
