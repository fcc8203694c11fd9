using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Read-only marker source with change events.
    /// </summary>
    public interface IMarkerQuery : IClearable, IFinder
    {
        event EventHandler<MarkerEventArgs> MarkerAdded;
        event EventHandler<MarkerEventArgs> MarkerDeleted;
        event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        /// <summary>
        /// Returns iterators positioned at a time, forwards or backwards.
        /// </summary>
        IMarkerIterator NextIteratorAt(Expression expression, DateTime time);
        IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time);
        /// <summary>
        /// False until the markers are loaded.
        /// </summary>
        bool HasLoaded { get; }
        MarkerKey[] MarkerKeys { get; }
        void Close();
    }

    /// <summary>
    /// EXPERIMENTAL:
    /// Provides access to an object that stores event markers.
    /// </summary>
    public interface IMarkers : IMarkerQuery, IClearable, IFinder, IAddRemoveMarkers, IAddMarkers
    {
        /// <summary>
        /// Gets the key associated with this container.
        /// </summary>
        ScoringKey Key { get; }

        /// <summary>
        /// Specifies the marker container that is used to query markers.
        /// Apply queries only applies to current query source.
        /// </summary>
        event EventHandler<MarkerQuerySourceChangeEventArgs> QuerySourceChanged;

        /// <summary>
        /// Raised when the scoring is finalized.
        /// </summary>
        event EventHandler ScoringFinalized;
        /// <summary>
        /// Raised when markers cannot be uploaded.
        /// </summary>
        event EventHandler<MarkerFailedToUploadEventArgs> MarkersFailedToUpload;

        /// <summary>
        /// Finds markers in any query source, not just the current one.
        /// </summary>
        IFindResult FindAny(Period period, Period.Relation relation, Expression expression);

        IScoringGroup Group { get; set; }
        /// <summary>
        /// Whether the scoring has been finalized.
        /// </summary>
        bool HasBeenFinalized { get; set; }

        ( IFindResult Removed, bool AnyCloudMarkersWithGuids) Remove(Expression expression);
    }
}
