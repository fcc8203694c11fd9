/*
 * Extension methods on IMarkers that decide whether a marker is hidden or grayed out. Both routes
 * go through ShouldBe, which needs the global visibility setting to equal the requested mode, so
 * at most one of the two returns true for a marker.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.UI.Core
{
    public static class EventVisibilityHelper
    {
        #region Toggle row (un)highlighting
        /// <summary>
        /// Uses the marker's key type and period start as the lookup inputs.
        /// </summary>
        public static bool ShouldBeHidden(this IMarkers query, Marker marker)
        {
            return query.ShouldBeHidden(marker.Key.Type, marker.Period.From);
        }

        public static bool ShouldBeHidden(this IMarkers query, MarkerType type, DateTime from)
        {
            return ShouldBe(EventVisibility.Hidden, query, type, from);
        }
        #endregion

        #region Logic to toggle event visibility (Awake, Deep, Light & REM)
        public static bool ShouldBeGrayedOut(this IMarkers query, Marker marker)
        {
            return query.ShouldBeGrayedOut(marker.Key.Type, marker.Period.From);
        }

        public static bool ShouldBeGrayedOut(this IMarkers query, MarkerType type, DateTime from)
        {
            return ShouldBe(EventVisibility.GrayedOut, query, type, from);
        }

        private static bool ShouldBe(EventVisibility visibility, IMarkers query, MarkerType type, DateTime from)
        {
            // The setting check comes first, so the marker query runs only when the mode matches.
            return Settings.EventVisibility == visibility
                   && MarkersExtensions.MarkerIsWakeCriticalAndStartsInWake(query, type, from);
        }
        #endregion
    }
}
