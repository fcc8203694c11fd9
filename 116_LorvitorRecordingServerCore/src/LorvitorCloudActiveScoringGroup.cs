/*
 * Presents one cloud scoring session as a single marker source built from a marker container,
 * optional device events and optional sticky notes. Find and FindAny query the container and merge
 * in results from the other two sources, while edits go through the RecordingServerScoring that
 * SetMarkerContainer creates. Events from the container, the sticky notes and the recording server
 * connection are re-raised with this object as sender. SetMarkerContainer must run before any
 * query or edit, because those members dereference the container or scoring object with the
 * null-forgiving operator.
 */
using System;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.RecordingServerCore
{
    internal class LorvitorCloudActiveScoringGroup : IMarkers, IMarkerQuery, IClearable, IFinder, IAddRemoveMarkers, IAddMarkers, ICloudActiveScoring
    {
        private static readonly ILog Logger = LogManager.GetLogger("LorvitorCloudActiveScoringGroup");
        private IMarkerContainer? _markerContainer;
        private IScoring? _scoring;
        private readonly IDeviceEvents? _deviceEvents;
        private readonly LorvitorCloudStickyNotes? _stickyNotes;
        private readonly ScoringKey _scoringKey;
        private readonly IRecordingServerConnection _connection;

        public event EventHandler? Cleared;
        public event EventHandler? FailedToClear;
        public event EventHandler? ScoringFinalized;

        public event EventHandler<MarkerEventArgs>? MarkerAdded;
        public event EventHandler<MarkerEventArgs>? MarkerDeleted;
        public event EventHandler<MarkerModifiedEventArgs>? MarkerModified;
        public event EventHandler<MarkerQuerySourceChangeEventArgs>? QuerySourceChanged;
        public event EventHandler<MarkerFailedToUploadEventArgs>? MarkersFailedToUpload;

        /// <summary>
        /// Subscribes to the connection's finalize and upload-failure events and to sticky-note
        /// changes here; Close later removes the sticky-note handlers but leaves these connection
        /// handlers attached.
        /// </summary>
        public LorvitorCloudActiveScoringGroup(IRecordingServerConnection connection, ScoringKey scoringKey, IDeviceEvents? deviceEvents, LorvitorCloudStickyNotes? stickyNotes)
        {
            _connection = connection;
            _scoringKey = scoringKey;
            _deviceEvents = deviceEvents;
            _stickyNotes = stickyNotes;

            _connection.ScoringFinalized += ConnectionOnScoringFinalized;
            _connection.MarkersFailedToUpload += ConnectionOnMarkersFailedToUpload;

            if (_stickyNotes != null)
            {
                _stickyNotes.MarkerAdded += OnMarkerAdded;
                _stickyNotes.MarkerDeleted += OnMarkerDeleted;
                _stickyNotes.MarkerModified += OnMarkerModified;
            }
        }

        private void ConnectionOnMarkersFailedToUpload(object? sender, MarkerFailedToUploadEventArgs e)
        {
            MarkersFailedToUpload?.Invoke(this, e);
        }

        /// <summary>
        /// The flag is set before the event is raised, so handlers that read HasBeenFinalized
        /// already see true.
        /// </summary>
        private void ConnectionOnScoringFinalized(object? sender, EventArgs e)
        {
            HasBeenFinalized = true;
            ScoringFinalized?.Invoke(this, EventArgs.Empty);
        }

        public bool HasLoaded { get; }

        public MarkerKey[] MarkerKeys => _markerContainer!.MarkerKeys;

        public ScoringKey Key => _scoringKey;

        public IScoringGroup? Group { get; set; }

        public bool HasBeenFinalized { get; set; }

        /// <summary>
        /// Routes the container's change and clear events to this group's events, then wraps the
        /// container in a new RecordingServerScoring that shares the connection and sticky notes;
        /// Add, Remove and Modify cast and call that returned object.
        /// </summary>
        internal IScoring SetMarkerContainer(IMarkerContainer? markerContainer)
        {
            _markerContainer = markerContainer;
            _markerContainer.MarkerAdded += OnMarkerAdded;
            _markerContainer.MarkerDeleted += OnMarkerDeleted;
            _markerContainer.MarkerModified += OnMarkerModified;
            _markerContainer.Cleared += OnCleared;

            _scoring = new RecordingServerScoring(_markerContainer, Key, _connection, _stickyNotes);
            return _scoring;
        }

        /// <summary>
        /// A clear is surfaced as Cleared and then as a query-source change whose two arguments are
        /// both null.
        /// </summary>
        private void OnCleared(object? sender, EventArgs e)
        {
            Cleared?.Invoke(this, EventArgs.Empty);
            QuerySourceChanged?.Invoke(this, new MarkerQuerySourceChangeEventArgs(null, null));
        }

        private void OnMarkerAdded(object? sender, MarkerEventArgs e)
        {
            MarkerAdded?.Invoke(this, e);
        }

        private void OnMarkerDeleted(object? sender, MarkerEventArgs e)
        {
            MarkerDeleted?.Invoke(this, e);
        }

        private void OnMarkerModified(object? sender, MarkerModifiedEventArgs e)
        {
            MarkerModified?.Invoke(this, e);
        }

        /// <summary>
        /// Starts from the container's result and merges device events and, only when it is
        /// non-empty, the sticky notes into it through DirtyMergeWith, so the container's result
        /// object is the one returned.
        /// </summary>
        public IFindResult Find(Period period, Period.Relation relation, Expression expression)
        {
            var findResult = _markerContainer!.Find(period, relation, expression);
            if (_deviceEvents != null)
            {
                findResult.DirtyMergeWith(_deviceEvents.Find(period, relation, expression));
            }

            if (_stickyNotes is { IsEmpty: false })
            {
                findResult.DirtyMergeWith(_stickyNotes.Find(period, relation, expression));
            }

            return findResult;
        }

        /// <summary>
        /// Runs the same container query and the same two merges as Find.
        /// </summary>
        public IFindResult FindAny(Period period, Period.Relation relation, Expression expression)
        {
            var findResult = _markerContainer!.Find(period, relation, expression);
            if (_deviceEvents != null)
            {
                findResult.DirtyMergeWith(_deviceEvents.Find(period, relation, expression));
            }

            if (_stickyNotes is { IsEmpty: false })
            {
                findResult.DirtyMergeWith(_stickyNotes.Find(period, relation, expression));
            }

            return findResult;
        }

        /// <summary>
        /// Iteration covers only the container's markers; device events and sticky notes are not
        /// included.
        /// </summary>
        public IMarkerIterator NextIteratorAt(Expression expression, DateTime time)
        {
            return _markerContainer!.NextIteratorAt(expression, time);
        }

        public IMarkerIterator PreviousIteratorAt(Expression expression, DateTime time)
        {
            return _markerContainer!.PreviousIteratorAt(expression, time);
        }

        /// <summary>
        /// Closes the scoring first, then detaches the sticky-note handlers; container handlers are
        /// detached only if SetMarkerContainer has run.
        /// </summary>
        public void Close()
        {
            _scoring?.Close();

            if (_stickyNotes != null)
            {
                _stickyNotes.MarkerAdded -= OnMarkerAdded;
                _stickyNotes.MarkerDeleted -= OnMarkerDeleted;
                _stickyNotes.MarkerModified -= OnMarkerModified;
            }

            if (_markerContainer == null)
            {
                return;
            }

            _markerContainer.MarkerAdded -= OnMarkerAdded;
            _markerContainer.MarkerDeleted -= OnMarkerDeleted;
            _markerContainer.MarkerModified -= OnMarkerModified;
            _markerContainer.Cleared -= OnCleared;
        }

        /// <summary>
        /// Edits go to the scoring object, so SetMarkerContainer must have been called first.
        /// </summary>
        public bool Add(Marker marker)
        {
            var result = ((IAddMarkers)_scoring!).Add(marker);

            return result;
        }

        public bool Remove(Marker marker)
        {
            var result = ((IAddRemoveMarkers)_scoring!).Remove(marker);

            return result;
        }

        /// <summary>
        /// Starts the server clear on a thread-pool task and returns at once. No Cleared is raised
        /// here; it comes only from the container's own event, while a failure raises FailedToClear
        /// from that task.
        /// </summary>
        public void Clear()
        {
            _ = Task.Run(ClearActiveScoring);
        }

        private async Task ClearActiveScoring()
        {
            try
            {
                await _connection.ClearScoringAsync();
            }
            catch (Exception e)
            {
                Logger.Error("Failed to clear scoring", e);
                FailedToClear?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            var result = ((IAddRemoveMarkers)_scoring!).Modify(markerBeforeModification, markerAfterModification);

            return result;
        }

        /// <summary>
        /// Matches container markers only, then removes each through the scoring. Every removal is
        /// attempted, and the flag stays true only if each one succeeds: results true, false, true
        /// give false, and no matches give true.
        /// </summary>
        public (IFindResult, bool) Remove(Expression expression)
        {
            var findResult = _markerContainer!.Find(expression);
            Boolean opDone = true;
            var markers = findResult.ToMarkers();
            foreach (Marker marker in markers)
            {
                opDone &= Remove(marker);
            }

            return (findResult, opDone);
        }

        public bool IsQueueEmpty()
        {
            // True when there is no RecordingServerScoring (null or another type) or its queue is
            // empty; false only for a RecordingServerScoring whose queue is not empty.
            return (_scoring as RecordingServerScoring)is not { IsQueueEmpty: false };
        }
    }
}
