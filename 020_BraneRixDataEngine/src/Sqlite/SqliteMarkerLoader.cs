/*
 * Builds per-parent marker containers from one data store and hands them out by id. The first Load
 * call reads the whole ScoringKey and Marker tables; later calls only look up the cached
 * dictionary. Before each marker is added to or removed from its container, its key is remapped
 * and its scoring key is set from the ScoringKey table. Rows flagged deleted are removed rather
 * than added, so the final contents depend on row order.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.DataEngine.Mapping;

namespace BraneRix.DataEngine.Sqlite
{
    internal class SqliteMarkerLoader : IMarkerLoader
    {
        private readonly IData _data;
        /// <summary>
        /// Keyed by each marker row's parent id column value and filled once by LoadAllMarkers.
        /// </summary>
        private readonly IDictionary<long, MarkerContainer> _scoringKeyToMarkerContainerDict;
        private bool _markersLoaded;

        public SqliteMarkerLoader(IData data, bool fromTemporary)
        {
            // When fromTemporary is true, the loader reads the data's Temporary store instead of
            // the main one.
            _data = fromTemporary ? data.Temporary : data;
            _scoringKeyToMarkerContainerDict = new Dictionary<long, MarkerContainer>();
        }

        public IMarkerContainer Load(long scoringId)
        {
            LoadAllMarkers();

            _scoringKeyToMarkerContainerDict.TryGetValue(scoringId, out var result);

            // An id with no marker rows gets a new empty container on every call; that container
            // is not stored in the dictionary.
            return result ?? new MarkerContainer();
        }

        private void LoadAllMarkers()
        {
            // Stops a second full table read once the dictionary has been built.
            if (_markersLoaded)
                return;

            var schema = ((IDbSerializable)new Marker()).GetSchema();
            var parentIdColumnName = schema.ParentIdColumnName;
            var markerMapper = SignalMarkerMapper.Instance;
            var scoringKeyMapping = GetScoringKeyMapping();

            var records = _data.All<Marker>();

            foreach (var record in records)
            {
                // Add a MarkerContainer if the scoring key doesn't have one
                var key = record.Long(parentIdColumnName);
                if (!_scoringKeyToMarkerContainerDict.ContainsKey(key))
                {
                    _scoringKeyToMarkerContainerDict[key] = new MarkerContainer();
                }

                // Get DB data and add to a MarkerContainer
                var marker = new Marker();
                ((IDbSerializable)marker).ReadFrom(record);
                marker.Key = markerMapper.MapMarkerKey(marker.Key, "LORVITOR");
                // Every marker's parent id must equal some ScoringKey row id; otherwise the
                // indexer throws KeyNotFoundException and loading stops partway.
                marker.Properties.ScoringKey = scoringKeyMapping[key];

                // A row with is_deleted greater than zero removes a matching marker that earlier
                // rows added to the same container.
                if (record.Long("is_deleted") > 0)
                {
                    _scoringKeyToMarkerContainerDict[key].Remove(marker, true);
                }
                else
                {
                    // So Copy, Cut and Paste is overwriting rather than adding
                    _scoringKeyToMarkerContainerDict[key].Add(marker);
                }
            }

            _markersLoaded = true;
        }

        private IDictionary<long, ScoringKey> GetScoringKeyMapping()
        {
            var scoringKeyMapping = new Dictionary<long, ScoringKey>();
            var scoringKeys = _data.All<ScoringKey>();

            foreach (var scoringKeyRecord in scoringKeys)
            {
                var scoringKey = new ScoringKey();
                ((IDbSerializable)scoringKey).ReadFrom(scoringKeyRecord);
                var id = scoringKeyRecord.Long("id");
                // Dictionary.Add throws ArgumentException if two ScoringKey rows share an id.
                scoringKeyMapping.Add(id, scoringKey);
            }

            return scoringKeyMapping;
        }
    }
}
