using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Linq;

namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// Extension methods for ScoringKey class.
    /// </summary>
    public static class ScoringExtensions
    {
        /// <summary>
        /// Get the LorvitorBodySleep Scoring Key that was the last created or the {BSTypes-From-Lorvitor} Body Sleep Type scorings that was the last created, whichever is newer.
        /// </summary>
        public static ScoringKey GetNewestBodySleepScoringKey(this IMarkers activeScoring)
        {
            // With no body-sleep markers there is no key to return, even if body-sleep scoring
            // keys exist.
            var result = activeScoring?.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.AllBodySleep);
            if (result == null || result.IsEmpty)
                return null;

            var orderedScoringKeys = activeScoring.Group?.ScoringKeys?.OrderBy(k => k.DateCreated).ToArray();
            // Keys are sorted by creation date, so FindLast picks the newest key with either
            // body-sleep name.
            var lastScoringKey = orderedScoringKeys == null ? null : Array.FindLast(orderedScoringKeys, key =>
                key.Name.Equals("Lorvitor BodySleep", StringComparison.Ordinal) ||
                key.Name.Equals("Body Sleep Types", StringComparison.Ordinal));

            return lastScoringKey;
        }
        /// <summary>
        /// Get the PSGType of this collection markers (user scorings).
        /// </summary>
        /// <param name="activeScoring">The active user scoring session</param>
        public static PSGType FindPSGType(this IMarkers activeScoring)
        {
            IFindResult result = activeScoring?.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.AllSleep | FullTypes.Sleep.Wake | FullTypes.Sleep.SleepType);
            if (result == null || result.IsEmpty)
                return PSGType.None;

            var orderedScoringKeys = activeScoring.Group?.ScoringKeys?.OrderBy(k => k.DateCreated).ToArray();
            if(orderedScoringKeys == null || orderedScoringKeys.Length == 0)
                return PSGType.None;

            IFindResult sleepResult = result.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3);
            IFindResult bodySleepResult = result.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.NREM);
            IFindResult sleepTypeResults = result.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.SleepType);

            // Either index is -1 when no such key exists. The newer of body-sleep or sleep scoring
            // wins, for example body-sleep at 3 against sleep at 1.
            int subTypeIndex =
                Array.FindLastIndex(orderedScoringKeys, key => key.Name.Equals("Lorvitor BodySleep", StringComparison.Ordinal) || 
                key.Name.Equals("Body Sleep Types", StringComparison.Ordinal));

            int sleepScoringIndex =
                Array.FindLastIndex(orderedScoringKeys, key => key.Name.Equals(Strings.SleepScoring, StringComparison.Ordinal) || key.Name.Equals(Strings.SASSleepDetectorName, StringComparison.Ordinal));

            // Body-sleep wins only if it is newer than any sleep scoring and NREM markers actually
            // exist.
            if (subTypeIndex > sleepScoringIndex && !bodySleepResult.IsEmpty)
                return PSGType.BodySleep;

            if (sleepScoringIndex > -1 && !sleepResult.IsEmpty)
                return PSGType.PSG;

            // Only wake was found, with no stages and no sleep type, so this is treated as PSG.
            if (sleepResult.IsEmpty && bodySleepResult.IsEmpty && sleepTypeResults.IsEmpty)
                return PSGType.PSG;

            if (!sleepTypeResults.IsEmpty)
                return PSGType.SleepAwake;

            if (!sleepResult.IsEmpty) //Wake is a Superclass of N1, N2, N3, which means if there is N1, N2 or N3 but no Wake then this is REALLY a wierd case, but Wake, N1, N2, N3 
                return PSGType.PSG;

            return PSGType.BodySleep;//Fallback in case someone created a PSG scoring, without wake previously. CSA's relax their definitions on how PSG Looks.            

        }
    }
}
