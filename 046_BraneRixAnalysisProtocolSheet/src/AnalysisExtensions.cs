/*
 * Adds a membership test on string sequences that treats any two sleep-study names as the same and
 * otherwise needs an exact ordinal match.
 */
using System;
using System.Collections.Generic;
using Lorvitor.CommonStrings;

namespace BraneRix.AnalysisProtocolSheet
{
    public static class AnalysisExtensions
    {
        /// <summary>
        /// The sleep-study names joined with '|' into one string, which IsASleepStudyProtocol
        /// searches.
        /// </summary>
        private static string _sleepStudyNames = $"{Strings.SleepScoring}|{Strings.BodySleepDetectorName}|{Strings.SASSleepDetectorName}";

        public static bool ContainsSameOrSimilar(this IEnumerable<string> things, string thingToLookFor)
        {
            //generalize to if family is not included but similar (in our case Sleep Scoring/SAS/Body)
            var isASleepStudyProtocol = IsASleepStudyProtocol(thingToLookFor);
            foreach (var thing in things)
            {
                // Looking for the body sleep detector name in a list that holds only the sleep
                // scoring name returns true, because both are sleep-study names.
                if ((isASleepStudyProtocol && IsASleepStudyProtocol(thing)) || thing.Equals(thingToLookFor, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsASleepStudyProtocol(string owner)
        {
            // A substring search of the joined names, so any single full name matches.
            return _sleepStudyNames.Contains(owner);
        }
    }
}
