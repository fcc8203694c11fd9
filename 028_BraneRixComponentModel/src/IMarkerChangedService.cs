using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    ///     Defines a service to notify interested components about marker changes,
    ///     detectors must use this service to announce marker changes and scoring views will listen.
    /// </summary>
    public interface IMarkerChangedService
    {
        /// <summary>
        /// Raised for changes to markers in the active query. After ActiveQueryChanged, listeners
        /// should treat any markers they hold from the old query as stale.
        /// </summary>
        event EventHandler<MarkerEventArgs> MarkerAdded;
        event EventHandler<MarkerEventArgs> MarkerRemoved;
        event EventHandler<MarkerEventArgs> MarkerModified;

        /// <summary>
        ///     Indicates that the marker query previously used by IMarkerChangedService has been changed to
        ///     a new marker query. Necessary for instance when closing MarkerQuerys or changing between scoring
        ///     revision which reopens them. All listeners of markers should use this event since it will also
        ///     contain information regarding all but the QuerySourceChangedEventArgs objects listed above.
        /// </summary>
        event EventHandler<MarkerQuerySourceChangeEventArgs> ActiveQueryChanged;
    }
}
