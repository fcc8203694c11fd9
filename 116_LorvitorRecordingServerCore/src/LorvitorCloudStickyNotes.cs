/*
 * Keeps technician sticky notes as markers in a local container, at most one marker per ID, and
 * raises added, modified and deleted events as it changes. Set and Remove change the container and
 * also pass the change to the data wrapper given in Initialize. ImportFromCloud, RemoveFromCloud,
 * ClearFromCloud and RevertFailedUpload change only the container, so applying server state or
 * undoing a failed upload sends nothing back. Before Initialize and after Close no wrapper is
 * held, and changes stay local.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.Core.Interfaces;
using Lorvitor.RecordingServerCore.Model.Markers;

namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudStickyNotes : IStickyNotes
    {
        private readonly LorvitorCloudMarkerContainer _container = new LorvitorCloudMarkerContainer();
        private IRecordingDataWrapper _dataWrapper;
        
        public Task Initialize(IRecordingDataWrapper dataWrapper)
        {
            _dataWrapper = dataWrapper;
            
            return Task.CompletedTask;
        }

        public bool IsEmpty => _container.IsEmpty;

        public bool Set(Marker marker)
        {
            // An identical marker already stored counts as success, with nothing saved and no
            // event raised.
            if (!TryUpsertMarker(marker, out var existing))
            {
                return true;
            }

            // When a different version with the same ID existed, the old note is removed through
            // the wrapper before the new one is set. Example: replacing note 7's text "a" with "b"
            // sends a remove for "a", then a set for "b".
            if (existing != null)
            {
                _dataWrapper?.RemoveStickyNote(ComponentModel.StickyNote.FromMarker(existing));
            }
            _dataWrapper?.SetStickyNote(ComponentModel.StickyNote.FromMarker(marker));
            return true;
        }

        public void ImportFromCloud(Marker marker)
        {
            TryUpsertMarker(marker, out _);
        }

        /// <summary>
        /// Deletes the local copy only; returns false when no marker has that ID.
        /// </summary>
        public bool RemoveFromCloud(Marker marker)
        {
            var existing = _container.GetMarkerWithId(marker.ID);
            if (existing == null)
            {
                return false;
            }

            _container.Remove(existing, true);
            MarkerDeleted?.Invoke(this, new MarkerEventArgs(existing));
            return true;
        }

        public bool Remove(Marker marker)
        {
            var existing = _container.GetMarkerWithId(marker.ID);
            if (existing == null)
            {
                return false;
            }

            // The wrapper is told first, then the local copy is removed and MarkerDeleted is
            // raised.
            _dataWrapper?.RemoveStickyNote(ComponentModel.StickyNote.FromMarker(existing));
            _container.Remove(existing, true);
            MarkerDeleted?.Invoke(this, new MarkerEventArgs(existing));
            return true;
        }

        internal void ClearFromCloud()
        {
            // Period.Any with Expression.All selects every stored marker, and they are copied into
            // an array before any of them is removed.
            var markers = _container.Find(Period.Any, Period.Relation.LiesWithin, Expression.All)
                .ToMarkers()
                .ToArray();

            if (markers.Length == 0)
            {
                return;
            }

            foreach (var marker in markers)
            {
                _container.Remove(marker, true);
                MarkerDeleted?.Invoke(this, new MarkerEventArgs(marker));
            }
        }

        /// <summary>
        /// Called when a marker at a given ID fails to upload.  This rolls back the changes with an undo or redo action.
        /// </summary>
        /// <param name="markerToRevert">The marker paired with an undo or redo action</param>
        internal void RevertFailedUpload(RevertMarker markerToRevert)
        {
            switch (markerToRevert.Action)
            {
                case RevertAction.Remove:
                    // A Remove action undoes a failed add: the local marker is dropped if it is
                    // still there.
                    var existingMarker = _container.GetMarkerWithId(markerToRevert.Marker.ID);
                    if (existingMarker == null)
                    {
                        return;
                    }

                    _container.Remove(existingMarker, true);
                    MarkerDeleted?.Invoke(this, new MarkerEventArgs(existingMarker));
                    break;
                case RevertAction.Add:
                    // An Add action undoes a failed removal by putting the marker back, replacing
                    // any version with the same ID.
                    TryUpsertMarker(markerToRevert.Marker, out _);
                    break;
            }
        }
        
        /// <summary>
        /// Returns false only when an identical marker with the same ID is already stored;
        /// otherwise it replaces or adds the marker and returns true.
        /// </summary>
        private bool TryUpsertMarker(Marker marker, out Marker existing)
        {
            existing = _container.GetMarkerWithId(marker.ID);
            if (existing != null && Marker.MarkersAreIdentical(existing, marker))
            {
                return false;
            }

            if (existing != null)
            {
                // Removing before adding keeps one marker per ID; MarkerModified carries the new
                // marker first and the old one second.
                _container.Remove(existing, true);
                _container.Add(marker);
                MarkerModified?.Invoke(this, new MarkerModifiedEventArgs(marker, existing));
            }
            else
            {
                _container.Add(marker);
                MarkerAdded?.Invoke(this, new MarkerEventArgs(marker));
            }

            return true;
        }

        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            return _container.Find(period, relation, expression);
        }

        public event EventHandler Cleared;
        public event EventHandler FailedToClear;
        public event EventHandler<MarkerEventArgs> MarkerAdded;
        public event EventHandler<MarkerEventArgs> MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs> MarkerModified;

        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _container.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _container.PreviousIteratorAt(expression, time);
        }

        public bool HasLoaded { get; }
        public MarkerKey[] MarkerKeys { get; }

        public void Close()
        {
            // Dropping the wrapper stops later changes from being forwarded.
            _dataWrapper = null;
        }

        public void Save()
        {
        }
    }
}
