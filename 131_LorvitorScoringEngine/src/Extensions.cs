/*
 * Adds helper extensions for scoring code. One opens a marker query over a scoring group built on
 * the spot from the given keys. The other turns a period comparison relation into its display
 * string.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ScoringEngine.Groups;

namespace Lorvitor.ScoringEngine
{
    public static class Extensions
    {
        /// <summary>
        ///   Open a scoring device with the specified array of scoring keys.
        /// </summary>
        /// 
        /// <param name="queries">Opens a temporary <see cref="IMarkerQuery"/>
        /// device.</param>
        public static IMarkerQuery Open(this IMarkerQueries queries,
                                           params ScoringKey[] keys)
        {
            // The params array is wrapped in a new ScoringGroup and passed to the interface's own
            // Open overload; a call with no keys passes an empty array.
            return queries.Open(new ScoringGroup(keys));
        }

        public static string Describe(this Period.ComparisonRelation relation)
        {
            switch (relation)
            {
                case Period.ComparisonRelation.OnsetToOnset: return Strings.Period_ComparisonRelation_OnsetToOnset;
                case Period.ComparisonRelation.AnyToOnset: return Strings.Period_ComparisonRelation_AnyToOnset;
                case Period.ComparisonRelation.EndToOnset: return Strings.Period_ComparisonRelation_EndToOnset;
                // Any other value, such as an integer cast to the enum, throws rather than
                // returning a blank label.
                default: throw new ArgumentOutOfRangeException(nameof(relation));
            }
        }
    }
}
