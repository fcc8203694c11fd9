/*
 * Builds marker queries from a marker's type and location and runs them against an IMarkers or
 * IMarkerQuery source. Apnea and Hypopnea are widened into each other in the type expression, so
 * overlap checks treat them as one kind. FindOverlappingMarkers first searches by location and
 * type. Only when that finds nothing and the marker has a location does it fall back to type-only
 * results filtered by base-equal locations. The FindAny overloads supply Period.Any, Overlaps and
 * Expression.All as defaults, and the Periods overload merges one result per period.
 */
using Lorvitor.ComponentModel;
using System;
using System.Linq;

using SettingsConstants = Lorvitor.ComponentModel.Constants.Settings;

namespace Lorvitor.ScoringEngine.Core
{
    public static class MarkersExtensions
    {
        // returns 'true' if the marker type is defined as wake-critical and the marker starts within a wake marker
        public static bool MarkerIsWakeCriticalAndStartsInWake(this IMarkers query, Marker marker)
        {
            return MarkerIsWakeCriticalAndStartsInWake(query, marker.Key.Type, marker.Period.From);
        }

        public static bool MarkerIsWakeCriticalAndStartsInWake(this IMarkers query, MarkerType type, DateTime start)
        {
            // The type qualifies if either the full type or just its name, turned into a filter
            // definition, equals one of the configured wake-critical definitions.
            if (!SettingsConstants.WakeCriticalMarkerDefinitions.Any(def => type.AsFilterDefinition().Equals(def) || type.Name.AsFilterDefinition().Equals(def)))
            {
                return false;
            }

            // Builds a zero-length period at the start instant. The Overlaps query gathers
            // candidate Wake markers, and StartsIn then keeps only those the start actually falls
            // in.
            var markerStart = new Period(start, TimeSpan.Zero);
            IFindResult wakeResult = query.FindAny(markerStart, Period.Relation.Overlaps, FullTypes.Sleep.Wake);
            return !wakeResult.IsEmpty && wakeResult.ToPeriods().Any(p => markerStart.IsRelatedTo(p, Period.Relation.StartsIn));
        }

        public static Expression OverlapExpression(this Marker marker)
        {
            return marker.Key.Location & marker.OverlapTypeExpression();
        }

        public static Expression OverlapTypeExpression(this Marker marker)
        {
            Expression typeExpression = marker.Key.Type.Name;

            // Example: an Apnea marker yields the expression Apnea | Hypopnea and a Hypopnea
            // marker yields Hypopnea | Apnea. Any other type stays as its own name only.
            if (marker.Key.Type.Name == Types.Apnea)
            {
                typeExpression |= Types.Hypopnea;
            }
            else if (marker.Key.Type.Name == Types.Hypopnea)
            {
                typeExpression |= Types.Apnea;
            }

            return typeExpression;
        }

        public static Marker[] FindOverlappingMarkers(this IMarkerQuery query, Marker marker)
        {
            // Ignore different Apnea, Hypopnea sub-types for overlap detection
            var overlappingMarkers = query.Find(marker.Period, Period.Relation.Overlaps, marker.OverlapExpression()).ToMarkers().Where(existingMarker => existingMarker.ID != marker.ID).ToArray();

            // First search by type and location, then by type alone. In this case, we have an overlap if any exist
            return overlappingMarkers.Any() || SignalType.IsNullOrEmpty(marker.Key.Location) ? overlappingMarkers :
                query.Find(marker.Period, Period.Relation.Overlaps, marker.OverlapTypeExpression()).ToMarkers().Where(
                existingMarker => existingMarker.ID != marker.ID && !SignalType.IsNullOrEmpty(existingMarker.Key.Location) && existingMarker.Key.Location.BaseEquals(marker.Key.Location)).ToArray();
        }

        /// <summary>
        /// Determine if marker overlaps the period of any existing marker of the same sub-type (e.g. Apnea and Hypopnea are in the same group)
        /// </summary>
        public static bool ContainsOverlappingMarkersWithinSameGroup(this IMarkers query, Marker marker)
        {
            // The threshold is more than one item, so a single overlapping group member, such as
            // the marker itself when it is already stored, does not count as an overlap.
            var overlappingItems = query.FindAny(marker.Period, Period.Relation.Overlaps, ((Expression)marker.Key.Type).Group);
            return overlappingItems.Count > 1;
        }

        public static IFindResult FindAny(this IMarkers query)
        {
            return query.FindAny(Period.Any, Period.Relation.Overlaps, Expression.All);
        }

        public static IFindResult FindAny(this IMarkers query, Expression expression)
        {
            return query.FindAny(Period.Any, Period.Relation.Overlaps, expression);
        }

        public static IFindResult FindAny(this IMarkers query, Period period)
        {
            return query.FindAny(period, Period.Relation.Overlaps, Expression.All);
        }

        public static IFindResult FindAny(this IMarkers query, Periods periods, Period.Relation relation, Expression expression)
        {
            // Starts as null so the first per-period result becomes the accumulator, and later
            // results are merged into it with DirtyMergeWith. An empty Periods yields a new empty
            // EventContainer instead of null.
            IFindResult findResult = null;
            foreach (IFindResult currentResult in periods.Select(period => query.FindAny(period, relation, expression)))
            {
                if (findResult == null)
                {
                    findResult = currentResult;
                }
                else
                {
                    findResult.DirtyMergeWith(currentResult);
                }
            }
            return findResult ?? new EventContainer();
        }

    }
}
