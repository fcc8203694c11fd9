/*
 * Queues marker changes and uploads them to the recording server in batches once enqueues pause
 * for a short delay. Bio-calibration markers sit on their own queue and are sent one call at a
 * time. Each enqueue restarts a timer; when it fires, general markers are collapsed per ID and
 * uploaded, then bio-calibration markers follow. A one-permit semaphore keeps timer uploads and
 * UploadAnalysisMarkers from running together and also marks an upload in progress. Failed general
 * and analysis uploads become revert markers raised through the connection's failure event, and
 * Acquire shares one saver per connection under a reference count.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.RecordingServerCore.Model;
using OneOf;
using Timer = System.Timers.Timer;


namespace Lorvitor.RecordingServerCore
{
    public class MarkerSaver : IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(MarkerSaver));
        private readonly IRecordingServerConnection _connection;
        private readonly bool _isSharedInstance;
        private readonly Timer _timer;
        private readonly ConcurrentBatchedQueue<KeyValuePair<string, ScoringMarker>> _markerQueue;
        private readonly ConcurrentBatchedQueue<OneOf<Marker, BioCalDeleted>> _bioCalQueue;
        private readonly short _batchSize;

        private const short DefaultDebounceDelay = 50; // milliseconds
        private const short DefaultBatchSize = 200;

        public MarkerSaver(IRecordingServerConnection connection, short debounceDelay = DefaultDebounceDelay, short batchSize = DefaultBatchSize) : this(connection, debounceDelay, batchSize, false)
        {
        }

        private static readonly object SharedInstancesLock = new();

        /// <summary>
        /// Shared savers keyed by connection and guarded by SharedInstancesLock; each entry counts
        /// the Acquire calls not yet matched by a Dispose.
        /// </summary>
        private static readonly Dictionary<IRecordingServerConnection, SharedMarkerSaverState>
            SharedInstances = new();

        private class SharedMarkerSaverState(MarkerSaver saver)
        {
            public MarkerSaver Saver { get; } = saver;
            public int ReferenceCount { get; set; } = 1;
        }

        /// <summary>
        /// One permit, held while UploadPendingMarkers or UploadAnalysisMarkers runs;
        /// MarkerUpdateInProgress reads its CurrentCount.
        /// </summary>
        private readonly SemaphoreSlim _markerUpdateLock = new(1, 1);

        private MarkerSaver(IRecordingServerConnection connection, short debounceDelay,
            short batchSize, bool isSharedInstance)
        {
            _connection = connection;
            _isSharedInstance = isSharedInstance;

            _batchSize = batchSize;
            _markerQueue = new ConcurrentBatchedQueue<KeyValuePair<string, ScoringMarker>>(_batchSize);
            _bioCalQueue = new ConcurrentBatchedQueue<OneOf<Marker, BioCalDeleted>>(_batchSize);

            _timer = new Timer(debounceDelay);
            _timer.Elapsed += TimerOnElapsed;
        }

        /// <summary>
        /// The first call for a connection creates a saver with a count of 1, and later calls
        /// return it and raise the count, ignoring their own delay and batch size. For example, two
        /// Acquire calls give a count of 2, and the timer is disposed only after the second
        /// Dispose.
        /// </summary>
        public static MarkerSaver Acquire(IRecordingServerConnection connection,
            short debounceDelay = DefaultDebounceDelay, short batchSize = DefaultBatchSize)
        {
            lock (SharedInstancesLock)
            {
                if (SharedInstances.TryGetValue(connection, out var state))
                {
                    ++state.ReferenceCount;
                    return state.Saver;
                }

                MarkerSaver maker = new(connection, debounceDelay, batchSize, true);
                SharedInstances[connection] = new(maker);
                return maker;
            }
        }

        /// <summary>
        /// Markers leave their queue only after a successful upload, so a batch in flight still
        /// counts as pending here, as does any upload holding the semaphore.
        /// </summary>
        public bool IsQueueEmpty => _bioCalQueue.IsEmpty && _markerQueue.IsEmpty && !MarkerUpdateInProgress;

        public bool MarkerUpdateInProgress => _markerUpdateLock.CurrentCount == 0;

        /// <summary>
        /// Add and update enqueue the same non-deleted form of the marker.
        /// </summary>
        public void AddMarker(Marker marker) => EnqueueMarker(marker, false);

        public void UpdateMarker(Marker marker) => EnqueueMarker(marker, false);

        public void RemoveMarker(Marker marker) => EnqueueMarker(marker, true);

        /// <summary>
        /// Under the semaphore, deletions are uploaded before additions, each in batches of
        /// _batchSize, and additions carry the analysis protocol metadata.
        /// </summary>
        public async Task UploadAnalysisMarkers(AnalysisProtocolMetadata analysisProtocolMetadata,
            List<Marker> toDelete, List<Marker> toAdd)
        {
            await _markerUpdateLock.WaitAsync();

            Queue<KeyValuePair<string, ScoringMarker>> deleteCollection = new(toDelete.Count);
            Queue<KeyValuePair<string, AutomaticScoringMarker>> addCollection = new(toAdd.Count);
            try
            {
                toDelete.ForEach(d => { deleteCollection.Enqueue(new KeyValuePair<string, ScoringMarker>(d.ID, d.ToScoringMarker(true))); });
                toAdd.ForEach(d => { addCollection.Enqueue(new KeyValuePair<string, AutomaticScoringMarker>(d.ID, d.ToAutomaticScoringMarker(false))); });
                await BatchProcessingHelper.BatchProcessQueueAsync(deleteCollection,
                    input => _connection.UploadMarkerChanges(input), _batchSize);
                await BatchProcessingHelper.BatchProcessQueueAsync(addCollection,
                    input => _connection.UploadMarkerChanges(analysisProtocolMetadata.ToProto(), input), _batchSize);
            }
            catch (Exception e)
            {
                // Reverts come from whatever entries the two queues still hold when the exception
                // is caught: remaining additions become Remove and remaining deletions become Add.
                HandleAnalysisUploadFailure(addCollection, deleteCollection);
                Logger.Error("Exception caught uploading analysis markers", e);
            }
            
            // Released after the try/catch so that a failed upload still frees the semaphore.
            _markerUpdateLock.Release();
        }

        /// <summary>
        /// A private saver disposes its timer directly, while a shared one gives up its reference
        /// instead.
        /// </summary>
        public void Dispose()
        {
            if (!_isSharedInstance)
            {
                _timer?.Dispose();
                return;
            }

            ReleaseSharedInstance();
        }

        private void ReleaseSharedInstance()
        {
            lock (SharedInstancesLock)
            {
                // A saver that is no longer in the shared table returns without touching its
                // timer.
                if (!SharedInstances.TryGetValue(_connection, out var state))
                {
                    return;
                }

                --state.ReferenceCount;
                if (state.ReferenceCount > 0)
                {
                    return;
                }

                SharedInstances.Remove(_connection);
            }

            // Runs outside the lock and is reached only when the last reference is released.
            _timer?.Dispose();
        }

        /// <summary>
        /// Notes without properties are dropped, analysis start and stop markers are never queued,
        /// and bio-calibration markers go to their own queue. Every other marker is converted to a
        /// scoring marker keyed by its ID.
        /// </summary>
        private void EnqueueMarker(Marker marker, bool forDeletion)
        {
            if (marker.Key.Type.Equals(FullTypes.Technician.Note) && marker.Properties.IsEmpty)
            {
                return;
            }

            // Disabling and then re-enabling restarts the timer's interval. Markers added 20 ms
            // apart therefore keep pushing the upload back until 50 ms pass with no enqueue.
            _timer.Enabled = false;

            if (marker.Key.Type.Equals(FullTypes.Technician.BioCal))
            {
                _bioCalQueue.Enqueue(marker.ToMarkerOrDeleted(forDeletion));
            }
            else if (!marker.Key.Type.Equals(FullTypes.Period.AnalysisStart) &&
                     !marker.Key.Type.Equals(FullTypes.Period.AnalysisStop))
            {
                _markerQueue.Enqueue(new KeyValuePair<string, ScoringMarker>(marker.ID, marker.ToScoringMarker(forDeletion)));
            }

            _timer.Enabled = true;
        }

        /// <summary>
        /// The timer stays off after this until the next enqueue, so anything still queued after
        /// this run waits for that next enqueue.
        /// </summary>
        private async void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Enabled = false;
            await UploadPendingMarkers();
            await UploadPendingBioCalMarkers();
        }

        private async Task UploadPendingMarkers()
        {
            await _markerUpdateLock.WaitAsync();
            
            while (!_markerQueue.IsEmpty)
            {
                // Get some markers to save
                var nToSend = Math.Min(_batchSize, _markerQueue.Count);

                // Collapse to a single marker for each ID
                var d = _markerQueue.PeekBatch(nToSend).GroupBy(x => x.Key, StringComparer.InvariantCultureIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.Last().Value);

                if (d.Count == 0)
                {
                    break;
                }

                try
                {
                    await _connection.UploadMarkerChanges(d);
                    // Exactly nToSend entries are removed, including duplicates collapsed above,
                    // and only after the server accepts the batch.
                    _markerQueue.DequeueBatch(nToSend);
                }
                catch (Exception e)
                {
                    // On failure the whole queue, not just this batch, is drained into revert
                    // markers, and the loop stops.
                    HandleUploadFailure();
                    Logger.Error($"Failed to upload markers. Removing from queue", e);
                    break;
                }
            }

            _markerUpdateLock.Release();
        }

        private void HandleUploadFailure()
        {
            // Built in the reverse of DequeueAll's order; a deleted marker is reverted by adding
            // it back, and any other change is reverted by removing it.
            var markersThatFailedToSave = _markerQueue.DequeueAll().Reverse().ToArray();
            var revertMarkers = new List<RevertMarker>();
            foreach (var markerChunkPair in markersThatFailedToSave)
            {
                var marker = markerChunkPair.Value.ToMarker(markerChunkPair.Key);
                var revertAction = markerChunkPair.Value.Deleted.Value ? RevertAction.Add : RevertAction.Remove;
                var revertMarker = new RevertMarker(marker, revertAction);
                revertMarkers.Add(revertMarker);
            }

            _connection.InvokeMarkersFailedToUpload(new MarkerFailedToUploadEventArgs(revertMarkers));
        }

        private void HandleAnalysisUploadFailure(Queue<KeyValuePair<string, AutomaticScoringMarker>> addCollection, Queue<KeyValuePair<string, ScoringMarker>> deleteCollection)
        {
            var addRevertMarkers = addCollection.Select(d => new RevertMarker(d.Value.ToMarker(d.Key), RevertAction.Remove));
            var deleteRevertMarkers = deleteCollection.Select(d => new RevertMarker(d.Value.ToMarker(d.Key), RevertAction.Add));
            var revertMarkers = addRevertMarkers.Concat(deleteRevertMarkers);

            // Nothing is raised when both queues are empty.
            if (!revertMarkers.Any())
            {
                return;
            }

            _connection.InvokeMarkersFailedToUpload(new MarkerFailedToUploadEventArgs(revertMarkers));
        }

        /// <summary>
        /// Sends each bio-calibration change with its own call, in queue order, and removes a batch
        /// only after all of it has been sent. An exception is logged and ends the loop, leaving
        /// that whole batch queued for a later timer run.
        /// </summary>
        private async Task UploadPendingBioCalMarkers()
        {
            try
            {
                while (!_bioCalQueue.IsEmpty)
                {
                    var nToSend = Math.Min(_batchSize, _bioCalQueue.Count);
                    var markersToSend = _bioCalQueue.PeekBatch(nToSend).ToList();

                    if (markersToSend.Any())
                    {
                        foreach (var bioCalMarker in markersToSend)
                        {
                            await _connection.UploadBioCalChange(bioCalMarker);
                        }
                    }

                    _bioCalQueue.DequeueBatch(nToSend);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred while uploading markers to server", e);
            }
        }
    }
}
