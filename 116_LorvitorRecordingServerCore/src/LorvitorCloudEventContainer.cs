/*
 * Extends EventContainer with a concurrent dictionary keyed by marker ID, and GetMarkerWithId
 * answers only from that index. Add and Remove first update the base container and then mirror the
 * change in the index.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using System.Collections.Concurrent;

namespace Lorvitor.RecordingServerCore
{
    internal class LorvitorCloudEventContainer : EventContainer
    {
        private readonly ConcurrentDictionary<string, Marker> _localMarkerCollection = new ConcurrentDictionary<string, Marker>();

        public override void Add(Marker marker)
        {
            base.Add(marker);
            // If a marker with the same ID is already indexed, the new marker replaces it.
            _localMarkerCollection.AddOrUpdate(marker.ID, marker, (s, oldMarker) => marker);
        }

        public override bool Remove(Marker marker)
        {
            var removed = base.Remove(marker);
            _localMarkerCollection.TryRemove(marker.ID, out _);
            return removed;
        }

        public override Marker GetMarkerWithId(string markerId)
        {
            // An unknown ID returns null.
            if (!_localMarkerCollection.TryGetValue(markerId, out var marker))
            {
                return null;
            }

            return marker;
        }
    }
}
