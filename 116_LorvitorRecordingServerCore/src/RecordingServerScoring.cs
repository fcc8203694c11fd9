/*
 * Keeps a marker container in step with a recording server connection. Public Add, Remove and
 * Modify edit the container and queue uploads through a shared MarkerSaver. Server events for
 * scoring changes, BioCal changes, stream status and failed uploads change the container without
 * calling the saver. Between PrepareForAnalysis and CleanupAfterAnalysis, automatic markers are
 * removed and new ones are only tracked by ID; cleanup then uploads both sets together on a
 * background task. Once a server update finalizes scoring, public edits are refused, and Close
 * disposes the saver and detaches all four event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.RecordingServerCore.Model;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.RecordingServerCore
{
    public class RecordingServerScoring : Scoring
    {
        private readonly IRecordingServerConnection _connection;
        private readonly MarkerSaver _markerSaver;
        private readonly LorvitorCloudStickyNotes _stickyNotes;

        /// <summary>
        /// Set by PrepareForAnalysis and cleared by CleanupAfterAnalysis; its text tags markers
        /// made during analysis and goes with the upload.
        /// </summary>
        private AnalysisProtocolMetadata _analysisInfo;
        /// <summary>
        /// Only ever set to true, by a server update in OnMarkersChanged, and never reset, so a
        /// finalized scoring stays read-only for the life of this object.
        /// </summary>
        private bool _scoringFinalized;

        /// <summary>
        /// Volatile because it is read from the server event handlers as well as from the editing
        /// calls.
        /// </summary>
        private volatile bool _analysisIsRunning;
        /// <summary>
        /// Automatic markers taken out by PrepareForAnalysis, sent as deletions at cleanup and then
        /// emptied.
        /// </summary>
        private readonly List<Marker> _markersRemovedBeforeAnalysis;
        /// <summary>
        /// IDs added while analysis runs; at cleanup only those still in the container are
        /// uploaded.
        /// </summary>
        private readonly HashSet<string> _markerIdsCreatedByAnalysis;
        /// <summary>
        /// Set when the scoring stream restarts and cleared after a server update is fully applied;
        /// together with a newer server version it marks scoring as out of sync.
        /// </summary>
        private volatile bool _streamInError;

        public RecordingServerScoring(
            IMarkerContainer markers,
            ScoringKey key,
            IRecordingServerConnection connection,
            LorvitorCloudStickyNotes stickyNotes)
            : base(markers, key)
        {
            _connection = connection;
            _stickyNotes = stickyNotes;
            // The MarkerSaver is obtained through Acquire rather than constructed, and is disposed
            // in Close.
            _markerSaver = MarkerSaver.Acquire(
                connection: connection,
                batchSize: 50,
                debounceDelay: 200);

            _markersRemovedBeforeAnalysis = new List<Marker>();
            _markerIdsCreatedByAnalysis = new HashSet<string>();

            // These four subscriptions are removed again in Close; without that call the
            // connection keeps raising events into this object.
            _connection.MarkersFailedToUpload += MarkerSaverOnMarkerFailedToUpload;
            _connection.BioCalChanged += OnBioCalChanged;
            _connection.MarkersChanged += OnMarkersChanged;
            _connection.StreamStatusChanged += OnStreamStatusChanged;

            _streamInError = false;
        }

        public bool IsQueueEmpty => _markerSaver.IsQueueEmpty;
        /// <summary>
        /// A new marker replaces every marker it overlaps. While analysis runs, a marker
        /// overlapping any marker not made by the automatic scorer is refused with false, so
        /// analysis never overwrites manual scoring.
        /// </summary>
        public override bool Add(Marker marker)
        {
            if (_scoringFinalized)
                return false;

            var overlappingMarkers = _markers.FindOverlappingMarkers(marker);

            if (_analysisIsRunning)
            {
                var areAllOverlappingCreatedByAutomaticScorer =
                    overlappingMarkers.All(m => m.CreatedByAutomaticScorer);

                if (!areAllOverlappingCreatedByAutomaticScorer)
                    return false;
            }

            foreach (var overlapping in overlappingMarkers)
                Remove(overlapping);

            SetMarkerProperties(marker);
            var added = InternalAdd(marker);
            // When InternalAdd yields null nothing is queued, yet the call still reports success.
            if (added is null)
                return true;

            // During analysis the upload is deferred: only the ID is kept, and
            // UploadMarkersAfterAnalysis sends it in one batch.
            if (!_analysisIsRunning)
                _markerSaver.AddMarker(added);
            else
                _markerIdsCreatedByAnalysis.Add(added.ID);

            return true;
        }

        public override bool Remove(Marker marker)
        {
            if (_scoringFinalized)
                return false;

            InternalRemove(marker);

            // During analysis removals are not queued; PrepareForAnalysis records its own removals
            // for the later batch.
            if (!_analysisIsRunning)
                _markerSaver.RemoveMarker(marker);

            return true;
        }

        public override bool Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            if (_scoringFinalized)
                return false;

            // Modify is a remove then an add; the returned value is Add's result, and the removal
            // has already happened by then.
            Remove(markerBeforeModification);
            return Add(markerAfterModification);
        }

        public override void Close()
        {
            _markerSaver?.Dispose();

            if (_connection == null)
                return;

            _connection.MarkersFailedToUpload -= MarkerSaverOnMarkerFailedToUpload;
            _connection.BioCalChanged -= OnBioCalChanged;
            _connection.MarkersChanged -= OnMarkersChanged;
            _connection.StreamStatusChanged -= OnStreamStatusChanged;
        }

        public override void Clear()
        {
        }

       

        private void OnBioCalChanged(object sender, EventArgs e)
        {
            // Each pending BioCal change is either a deletion by marker ID, a marker to add or
            // replace by ID, or none.
            var changes = _connection.GetPendingBioCalChanges();

            foreach (var change in changes)
                change.Switch(deleted =>
                    {
                        var marker = _markers.GetMarkerWithId(deleted.MarkerId);
                        if (marker != null)
                            InternalRemove(marker);
                    },
                    marker =>
                    {
                        var markerFound = _markers.GetMarkerWithId(marker.ID);

                        if (markerFound != null)
                            InternalModify(markerFound, marker);
                        else
                            InternalAdd(marker);
                    },
                    none => { });
        }

        /// <summary>
        /// Order matters: a user joining stops everything, then the out-of-sync and stale-version
        /// checks, then clear, adds, removes, the finalized flag and finally the stored version.
        /// For example, with a stored version of 5, a response at 7 after a stream restart triggers
        /// a resync notice; one at 4 is dropped; one at 7 with no restart is applied and the stored
        /// version becomes 7.
        /// </summary>
        private void OnMarkersChanged(object sender, EventArgs e)
        {
            var response = _connection.GetPendingScoringChanges();

            // some user has joined the call, ignore changes
            if (response.UserJoined.Any())
            {
                return;
            }

            if (IsScoringOutOfSync(response))
            {
                _connection.NotifyScoringIsOutOfSync();
                return;
            }

            // don't apply older update versioned markers
            if (response.ScoringVersion.HasValue && response.ScoringVersion < _connection.ScoringVersion)
                return;

            // Clearing comes before the adds so the response's markers land in an emptied
            // container.
            if (response.UserClearedScoring.Any())
                InternalClearScoring();

            foreach (var marker in response.AddedOrUpdatedMarkers)
            {
                // Technician notes belong to the sticky notes rather than the container; any copy
                // in the container is removed first. When there are no sticky notes, the note is
                // skipped.
                if (marker.Key.Type.Equals(FullTypes.Technician.Note))
                {
                    if(_stickyNotes != null)
                    {
                        var noteMarker = _markers.GetMarkerWithId(marker.ID);
                        if (noteMarker != null)
                            InternalRemove(noteMarker);
                        _stickyNotes.ImportFromCloud(marker);
                    }
                    continue;
                }

                var match = FindMatch(marker);

                if (match == null)
                {
                    // An unknown ID goes straight into the container, bypassing the saver so the
                    // server's own marker is not uploaded again.
                    _markers.Add(marker);
                    continue;
                }

                // Equal markers are left alone, avoiding a needless remove and add.
                if(!match.Equals(marker))
                    InternalModify(match, marker);
            }

            foreach (var marker in response.RemovedMarkers)
            {
                if (marker.Key.Type.Equals(FullTypes.Technician.Note))
                {
                    if(_stickyNotes != null)
                    {
                        var noteMarker = _markers.GetMarkerWithId(marker.ID);
                        if (noteMarker != null)
                            InternalRemove(noteMarker);
                        _stickyNotes.RemoveFromCloud(marker);
                    }
                    continue;
                }

                var match = FindMatch(marker);

                if (match != null)
                    InternalRemove(match);
            }

            if (response.ScoringFinalized != null)
                _scoringFinalized |= response.ScoringFinalized.Value;

            if (response.ScoringVersion.HasValue)
                _connection.ScoringVersion = response.ScoringVersion.Value;

            // Only a fully applied update clears the error flag; the early returns above leave it
            // set.
            _streamInError = false;
        }

        private void OnStreamStatusChanged(object sender, StreamReaderStatusChangedEventArgs e)
        {
            // Only status changes from the GetScoringResponse stream count; other streams'
            // restarts are ignored.
            if (!(sender is AsyncStreamReaderObserver<Contracts.Rpc.Integration.Dalbevik.Scoring.GetScoringResponse>))
                return;

            if (e.NewStatus == StreamReaderStatus.ReStarting)
                _streamInError = true;
        }

        private void MarkerSaverOnMarkerFailedToUpload(object sender, MarkerFailedToUploadEventArgs e)
        {
            // A failed upload is undone locally: a marker that was added is removed by ID if still
            // present, and a marker that was removed is put back.
            foreach (var markerToRevert in e.MarkersToRevert)
            {
                switch (markerToRevert.Action)
                {
                    case RevertAction.Remove:
                        {
                            var markerFound = _markers.GetMarkerWithId(markerToRevert.Marker.ID);
                            if (markerFound != null)
                            {
                                Logger.Info($"Reverting scoring change: removing {markerFound}");
                                InternalRemove(markerFound);
                            }
                        }
                        break;
                    case RevertAction.Add:
                        Logger.Info($"Reverting scoring change: adding {markerToRevert.Marker}");
                        InternalAdd(markerToRevert.Marker);
                        break;
                }
            }
        }

        private void InternalModify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            InternalRemove(markerBeforeModification);
            InternalAdd(markerAfterModification);
        }

        private void InternalClearScoring()
        {
            _markers.Clear();
            _stickyNotes?.ClearFromCloud();
        }

        public override void PrepareForAnalysis(AnalysisProtocolMetadata analysisInfo, Expression expression)
        {
             
            _analysisInfo = analysisInfo;
            // The flag is raised before the removals below so Remove does not queue them one by
            // one.
            _analysisIsRunning = true;
             
            // If the expression matches Sleep, Sleep is ORed into it before searching.
            if (expression.Matches(Types.Sleep))
                expression |= Types.Sleep;

            // Searches the whole recording, keeping only markers made by the automatic scorer, so
            // manual markers survive analysis.
            var markers = _markers
                .Find(Period.Any, Period.Relation.Overlaps, expression)
                .ToMarkers()
                .Where(m => m.CreatedByAutomaticScorer);
             

            foreach (var marker in markers)
            {
                Remove(marker);
                _markersRemovedBeforeAnalysis.Add(marker);
            }

        }

        public override void CleanupAfterAnalysis()
        {
            // Lowered before uploading so edits made from here on go through the saver again.
            _analysisIsRunning = false;
            UploadMarkersAfterAnalysis();
            // Cleared only after UploadMarkersAfterAnalysis has copied it into a local for the
            // background task.
            _analysisInfo = null;
        }

        private void UploadMarkersAfterAnalysis()
        {
            // Copied to an array because the list is cleared below while the background task may
            // still be running.
            var toDelete = new Marker[_markersRemovedBeforeAnalysis.Count];
            _markersRemovedBeforeAnalysis.CopyTo(toDelete);

            var added = _markers.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();

            // A marker created by analysis but removed again before cleanup is no longer in the
            // container and is left out.
            var toAdd = added.Where(m => _markerIdsCreatedByAnalysis.Contains(m.ID)).ToList();

            var analysis = _analysisInfo; 
            Task.Run(() => _markerSaver.UploadAnalysisMarkers(analysis, toDelete.ToList(), toAdd));

            _markersRemovedBeforeAnalysis.Clear();
            _markerIdsCreatedByAnalysis.Clear();
        }

        private void SetMarkerProperties(Marker marker)
        {
            // Outside analysis the automatic properties are stripped, so a marker re-added by the
            // user does not keep the automatic scorer's tag.
            if (_analysisIsRunning)
                marker.Properties.SetAutomaticMarkerProperties(_analysisInfo.ToString());
            else
                marker.Properties.RemoveAutomaticMarkerProperties();
        }

        private bool IsScoringOutOfSync(ScoringResponse response)
        {
            if (!response.ScoringVersion.HasValue)
                return false;

            var pendingScoringVersion = response.ScoringVersion.Value;

            // Both conditions are needed. A newer version alone is applied normally, and a stream
            // error without a newer version is not a gap. For example, stored 5, pending 6 and
            // error set gives true.
            var isScoringOutOfSync = pendingScoringVersion > _connection.ScoringVersion && _streamInError;

            if (isScoringOutOfSync)
            {
                Logger.Info($"Scoring is out of sync (current: {_connection.ScoringVersion}, pending: {pendingScoringVersion}, was connection lost: {_streamInError})");
            }

            return isScoringOutOfSync;
        }

        /// <summary>
        /// Matching is by ID only, so a marker with a known ID but changed times counts as the same
        /// marker.
        /// </summary>
        private Marker FindMatch(Marker marker)
        {
            return _markers.GetMarkerWithId(marker.ID);
        }

        private static readonly ILog Logger = LogManager.GetLogger("RecordingServerScoring");
    }
}
