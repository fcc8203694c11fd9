/*
 * Presents a single scoring for a cloud recording: one key, one active scoring group built on the
 * connection, and sticky notes kept apart from the other markers. Load builds the group from the
 * loaded revisions and gives the markers for this key to the active group, which returns the
 * scoring used by later edits. Removals and changes of technician-note markers go to the sticky
 * notes, and all others go to that scoring. Upload failures reported by the connection are undone
 * in the sticky notes, and Close detaches this object from the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.BraneRix.DataEngine.Scorings;
using Lorvitor.ComponentModel.StorageManagement;
using Lorvitor.Core;
using Lorvitor.Core.DataContainer;
using Lorvitor.Core.Interfaces;
using Lorvitor.Core.Scorings;
using Lorvitor.Database;
using Lorvitor.RecordingServerCore.Model.Markers;
using Lorvitor.ScoringEngine.Filters;
using Lorvitor.ScoringEngine.Groups;
using Lorvitor.Xml;
using Validate;
using IScorings = Lorvitor.ComponentModel.IScorings;


namespace Lorvitor.RecordingServerCore
{
    public class LorvitorCloudScorings : IScorings
    {
        private IMarkerContainer _markers;
        private IScoring _scoring;
        private readonly LorvitorCloudActiveScoringGroup _active;
        private readonly List<IRevision> _revisions;
        private readonly IRecordingServerConnection _connection;
        private readonly ScoringKey _scoringKey;
        private readonly LorvitorCloudStickyNotes _cloudStickyNotes;


        public LorvitorCloudScorings(IRecordingServerConnection connection, ScoringKey scoringKey, IDeviceEvents deviceEvents, LorvitorCloudStickyNotes stickyNotes)
        {
            _connection = connection;
            _scoringKey = scoringKey;
            _active = new LorvitorCloudActiveScoringGroup(connection, _scoringKey, deviceEvents, stickyNotes);
            _revisions = new List<IRevision>();
            _connection.MarkersFailedToUpload += OnMarkersFailedToUpload;
            _cloudStickyNotes = stickyNotes;
            Queries = new ScoringEngine.MarkerQueries(new ScoringEngine.Core.ScoringContainer(), deviceEvents);
            Groups = new ScoringEngine.Groups.ScoringGroups(this);
            DeviceEvents = deviceEvents;
            StickyNotes = stickyNotes;
        }

        public IMarkers Active { get { return _active; } }

        /// <summary>
        /// Always one scoring, matching the single key in Keys.
        /// </summary>
        public int Count => 1;

        public void Close()
        {
            _connection.MarkersFailedToUpload -= OnMarkersFailedToUpload;
            _active?.Close();
            StickyNotes?.Close();
        }

        public System.Collections.Generic.IEnumerable<ScoringKey> Keys => new []{_scoringKey};

        /// <summary>
        /// Both overloads ignore their argument and return the scoring set by the last Load, which
        /// is null before Load has run.
        /// </summary>
        public IScoring New(ScoringKey key)
        {
            return _scoring;
        }

        public IScoring New(ScoringType type)
        {
            return _scoring;
        }

        public IMarkerQueries Queries { get; }

        public Lorvitor.ComponentModel.IRevision[] Revisions => _revisions.ToArray();

        public IScoringGroups Groups { get; }

        public IDeviceEvents DeviceEvents { get; }

        public IStickyNotes StickyNotes { get; set; }

        public void AutoSave(IScoringWriter writer)
        {
        }

        public async Task Load(IScoringReader reader, CancellationToken cancellationToken, bool checkValidity = true)
        {
            // Awaits the reader, then passes its results and the same flag to the synchronous
            // overload.
            Load(await reader.Load(cancellationToken), checkValidity);
        }

        public void Load(ScoringLoadResults results, bool checkValidity = true)
        {
            // The first revision is taken as the latest. With no revisions the group starts from
            // empty content, and the active content is then applied on top.
            var latestRevision = results.Revisions.FirstOrDefault();

            var scoringGroup = new ScoringGroup(latestRevision != null
                ? latestRevision.Content
                : RevisionContent.Empty);
            scoringGroup.UpdateContent(results.Active);
            Active.Group = scoringGroup;
            // The results indexer picks the markers stored under this recording's key.
            _markers = results[_scoringKey];
            _scoring = _active.SetMarkerContainer(_markers);
            // Revisions are appended, so a second Load adds to those already held.
            _revisions.AddRange(results.Revisions);
        }

        public async Task<bool> PrepareForAnalysis()
        {
            // Ready for analysis means only that the connection test passed.
            return await _connection.TestConnection();
        }

        public void CleanupAfterAnalysis()
        {
            // Needs a prior Load, because the scoring comes from it.
            _scoring.CleanupAfterAnalysis();
        }

        public bool RemoveMarker(Marker marker)
        {
            // Technician notes are kept in the sticky notes, not in the scoring, so they are
            // removed there.
            if (marker.Key.Type.Equals(FullTypes.Technician.Note))
            {
                return StickyNotes.Remove(marker);
            }
            else
            {
                return _scoring.Remove(marker);
            }
        }

        public bool ModifyMarker(Marker existingMarker, Marker updatedMarker)
        {
            if (existingMarker.Key.Type.Equals(FullTypes.Technician.Note))
            {
                // For notes only the updated marker matters, because Set replaces whatever marker
                // has the same ID.
                return StickyNotes.Set(updatedMarker);
            }
            else 
            {
                return _scoring.Modify(existingMarker, updatedMarker);
            }
        }

        public void MoveTechMarkerToStickyNotes()
        {
        }
        
        private void OnMarkersFailedToUpload(object sender, MarkerFailedToUploadEventArgs e)
        {
            // Without sticky notes there is nothing to revert.
            if (_cloudStickyNotes == null)
            {
                return;
            }

            // Note that the Scorings class doesn't care about the action here.  This is specific to CloudStickyNotes.
            foreach (var markerToRevert in e.MarkersToRevert)
            {
                // Only technician-note markers are reverted; markers of other types in the event
                // are ignored here.
                if (markerToRevert.Marker.Key.Type.Equals(FullTypes.Technician.Note))
                {
                    _cloudStickyNotes.RevertFailedUpload(markerToRevert);
                }
            }
        }
    }
}
