using System;

using BraneRix.ComponentModel;
using BraneRix.ScoringEngine.Groups;

namespace BraneRix.ScoringEngine
{
	public static class Extensions
	{
		/// <summary>
		/// True when the expression matches the key itself (type and location): a match on the key alone, part of
		/// what a match on a marker of that key checks.
		/// </summary>
		internal static bool HasPartialMatchFor( this Expression expression, MarkerKey key ) {
			return expression.Matches( key );
		}

		/// <summary>
		/// Builds a temporary group from the given keys so they can be opened without a stored
		/// revision.
		/// </summary>
		public static IMarkerQuery Open( this IMarkerQueries queries, params ScoringKey[] keys ) {
			IScoringGroup group = new ScoringGroup( keys );
			return queries.Open( group );
		}

		/// <summary>
		/// Returns display text for each known relation and throws for any other value.
		/// </summary>
		public static string Describe( this Period.ComparisonRelation relation ) {
			switch ( relation ) {
				case Period.ComparisonRelation.OnsetToOnset:
					return BraneRix.CommonStrings.Strings.Period_ComparisonRelation_OnsetToOnset;
				case Period.ComparisonRelation.AnyToOnset:
					return BraneRix.CommonStrings.Strings.Period_ComparisonRelation_AnyToOnset;
				case Period.ComparisonRelation.EndToOnset:
					return BraneRix.CommonStrings.Strings.Period_ComparisonRelation_EndToOnset;
				default:
					throw new ArgumentOutOfRangeException( StringDecoder.GetString( -1980579032 ) );
			}
		}
	}
}
