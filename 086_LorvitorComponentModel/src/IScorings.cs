/*
 * The set of scorings in a recording: creates scorings by key or type, exposes active markers,
 * queries, revisions, groups, device events and sticky notes, and saves through a writer or loads
 * from a reader.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    public interface IScorings
    {
        IMarkers Active { get; }
        int Count { get; }
        void Close();
        IEnumerable<ScoringKey> Keys { get; }
        IScoring New(ScoringKey key);
        IScoring New(ScoringType type);
        IMarkerQueries Queries { get; }
        IRevision[] Revisions { get; }
        IScoringGroups Groups { get; }
        IDeviceEvents DeviceEvents { get; }
        IStickyNotes StickyNotes { get; }
        void AutoSave(IScoringWriter writer);
        /// <summary>
        /// The async overload takes a reader; the other takes results already loaded; both check
        /// validity by default.
        /// </summary>
        Task Load(IScoringReader reader, System.Threading.CancellationToken cancellationToken, bool checkValidity = true);
        void Load(ScoringLoadResults loadResults, bool checkValidity = true);

        Task<bool> PrepareForAnalysis();
        void CleanupAfterAnalysis();
        bool RemoveMarker(Marker marker);
        bool ModifyMarker(Marker existingMarker, Marker updatedMarker);
        void MoveTechMarkerToStickyNotes();
    }
}
