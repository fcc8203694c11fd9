using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    public static class ScoringUtilities
    {
        /// <summary>
        /// For "PSG analysis" we want types that are "sleep-related" only
        /// Wake is optionally added as an exception for very special cases,
        /// most of the time it is a superclass of the "sleep stages" like Nrem1, Nrem2, Nrem3, Rem,...
        /// If the user does not want them, they want N1, etc...
        /// Activity is not added as sleep-related.
        /// </summary>
        public static MarkerType[] GetMarkerTypesForPSGType(this PSGType psgType, bool includeWake)
        {
            // None falls back to the PSG set, so an unclassified recording still gets the sleep
            // stage types.
            switch (psgType)
            {
                case PSGType.None:
                case PSGType.PSG:
                    return includeWake ? FullTypes.Sleep.SleepGroup : FullTypes.Sleep.SleepGroupWithoutWake;
                case PSGType.BodySleep:
                    return FullTypes.Sleep.BodySleepGroup;
                case PSGType.SleepAwake:
                    return FullTypes.Sleep.SleepAwake;
                default:
                    throw new ArgumentOutOfRangeException(nameof(psgType), psgType, null);
            }
        }
    }
}
