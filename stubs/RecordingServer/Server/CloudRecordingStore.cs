// Part of the recording server's stand-in (see RecordingServer.cs): what a cloud recording holds besides its files.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Notes;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Workspace.Layout;
using ScoringMessage = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Scoring;
using Type = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Type;
using Signal = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Signal;
using Deleted = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Deleted;

namespace RecordingServer
{
    /// <summary>
    /// Holds each recording's scoring markers, biocal markers, bookmarks, periods, notes, layouts
    /// and device events in memory, creating the record the first time any call names its id, and
    /// serves them through the nested gRPC service classes. Every read or write of a record happens
    /// under a lock on that record. Streaming calls take a snapshot under that lock, then hand it
    /// to a Feed, which queues it and each later broadcast for that stream until the call is
    /// cancelled. Most writes change the dictionaries and broadcast the change. Scoring updates and
    /// clears also raise the record's version.
    /// </summary>
    internal class CloudRecordingStore
    {
        /// <summary>The open streams of one kind: each gets what is broadcast until its caller leaves.</summary>
        private class Feed<T>
        {
            private readonly List<BlockingCollection<T>> _listeners = new List<BlockingCollection<T>>();

            public void Broadcast(T message)
            {
                lock (_listeners) foreach (var listener in _listeners) listener.Add(message);
            }

            public async Task Serve(IEnumerable<T> initial, IServerStreamWriter<T> writer, ServerCallContext context)
            {
                var queue = new BlockingCollection<T>();
                lock (_listeners)
                {
                    foreach (var message in initial) queue.Add(message);
                    _listeners.Add(queue);
                }
                try
                {
                    while (!context.CancellationToken.IsCancellationRequested)
                    {
                        var message = await Task.Run(() => queue.Take(context.CancellationToken));
                        await writer.WriteAsync(message);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    lock (_listeners) _listeners.Remove(queue);
                }
            }
        }

        private class Recording
        {
            public readonly Dictionary<string, ScoringMarkerReadModel> Markers = new Dictionary<string, ScoringMarkerReadModel>();
            public long Version;
            public ScoringFinalized Finalized;
            public readonly Dictionary<string, BiocalMarker> BioCal = new Dictionary<string, BiocalMarker>();
            public readonly Dictionary<string, Bookmark> Bookmarks = new Dictionary<string, Bookmark>();
            public Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods Periods = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods();
            public readonly Dictionary<NoteCategory, NoteReadModel> Notes = new Dictionary<NoteCategory, NoteReadModel>();
            public readonly Dictionary<string, Google.Protobuf.ByteString> Layouts = new Dictionary<string, Google.Protobuf.ByteString>();
            public readonly List<DeviceEvent> DeviceEvents = new List<DeviceEvent>();
            public readonly Feed<GetScoringResponse> ScoringFeed = new Feed<GetScoringResponse>();
            public readonly Feed<GetBiocalResponse> BioCalFeed = new Feed<GetBiocalResponse>();
            public readonly Feed<GetBookmarksResponse> BookmarkFeed = new Feed<GetBookmarksResponse>();
            public readonly Feed<Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods> PeriodFeed = new Feed<Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods>();
            public readonly Feed<DeviceEvent> DeviceEventFeed = new Feed<DeviceEvent>();
        }

        private readonly Dictionary<string, Recording> _recordings = new Dictionary<string, Recording>();

        private Recording Get(string recordingId)
        {
            lock (_recordings)
            {
                if (!_recordings.TryGetValue(recordingId, out var recording)) _recordings[recordingId] = recording = new Recording();
                return recording;
            }
        }

        /// <summary>The recording's scoring markers as kept (by id).</summary>
        public IReadOnlyDictionary<string, ScoringMarkerReadModel> Markers(string recordingId)
        {
            var recording = Get(recordingId);
            lock (recording) return new Dictionary<string, ScoringMarkerReadModel>(recording.Markers);
        }

        /// <summary>Device events of a recording, as its recorder sends them.</summary>
        public void PutDeviceEvents(string recordingId, IEnumerable<DeviceEvent> events)
        {
            var recording = Get(recordingId);
            lock (recording)
                foreach (var e in events)
                {
                    recording.DeviceEvents.Add(e.Clone());
                    recording.DeviceEventFeed.Broadcast(e.Clone());
                }
        }

        private static ScoringMarkerReadModel ReadModel(ScoringMarkerReadModel kept, Type type, Signal signal,
            Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Timestamp time, Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Duration duration,
            Deleted deleted, IDictionary<string, string> properties, string scorer)
        {
            var now = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.UtcNow);
            var model = new ScoringMarkerReadModel
            {
                EventType = type, Signal = signal, Timestamp = time, Duration = duration, Deleted = deleted ?? new Deleted(),
                Created = kept?.Created ?? new Created { Scorer = scorer, Time = now }, LastModified = new Modified { Scorer = scorer, Time = now },
                HasBeenManuallyAdjusted = kept != null
            };
            model.Properties.Add(properties);
            return model;
        }

        private static string Scorer(ServerCallContext context) => context.RequestHeaders.GetValue("authorization") ?? "";

        /// <summary>Keeps the changed markers, raises the version and sends the change to the scoring's streams.</summary>
        private UpdateScoringResponse Update(string recordingId, IEnumerable<KeyValuePair<string, ScoringMarkerReadModel>> changes)
        {
            var recording = Get(recordingId);
            lock (recording)
            {
                var change = new ScoringMessage { Version = ++recording.Version };
                foreach (var pair in changes)
                {
                    if (pair.Value.Deleted.Value) recording.Markers.Remove(pair.Key);
                    else recording.Markers[pair.Key] = pair.Value;
                    change.Markers[pair.Key] = pair.Value;
                }
                recording.ScoringFeed.Broadcast(new GetScoringResponse { RecordingId = recordingId, Scoring = change });
            }
            return new UpdateScoringResponse();
        }

        internal class ScoringImpl : ScoringService.ScoringServiceBase
        {
            private readonly CloudRecordingStore _store;
            public ScoringImpl(CloudRecordingStore store) { _store = store; }

            public override Task GetScoring(GetScoringRequest request, IServerStreamWriter<GetScoringResponse> responseStream, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                GetScoringResponse state;
                lock (recording)
                {
                    var scoring = new ScoringMessage { Name = new ScoringName { Value = request.ScoringId }, Version = recording.Version, Finalized = recording.Finalized };
                    scoring.Markers.Add(recording.Markers);
                    state = new GetScoringResponse { RecordingId = request.RecordingId, ScoringId = request.ScoringId, Scoring = scoring };
                }
                return recording.ScoringFeed.Serve(new[] { state }, responseStream, context);
            }

            public override Task<UpdateScoringResponse> UpdateScoring(UpdateScoringRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                    return Task.FromResult(_store.Update(request.RecordingId, request.MarkerUpdates.Select(m => new KeyValuePair<string, ScoringMarkerReadModel>(m.Key,
                        ReadModel(recording.Markers.TryGetValue(m.Key, out var kept) ? kept : null, m.Value.EventType, m.Value.Signal, m.Value.Timestamp,
                            m.Value.Duration, m.Value.Deleted, m.Value.Properties, Scorer(context)))).ToList()));
            }

            public override Task<UpdateScoringResponse> AutomaticAnalysisUpdateScoring(AutomaticAnalysisUpdateScoringRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                    return Task.FromResult(_store.Update(request.RecordingId, request.MarkerUpdates.Select(m => new KeyValuePair<string, ScoringMarkerReadModel>(m.Key,
                        ReadModel(recording.Markers.TryGetValue(m.Key, out var kept) ? kept : null, m.Value.EventType, m.Value.Signal, m.Value.Timestamp,
                            m.Value.Duration, m.Value.Deleted, m.Value.Properties, request.AnalysisInfo?.Name ?? ""))).ToList()));
            }

            public override Task<ClearScoringResponse> ClearScoring(ClearScoringRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    recording.Markers.Clear();
                    recording.ScoringFeed.Broadcast(new GetScoringResponse
                    {
                        RecordingId = request.RecordingId, ScoringId = request.ScoringId,
                        ScoringCleared = new ScoringCleared { UserId = Scorer(context), Version = ++recording.Version }
                    });
                }
                return Task.FromResult(new ClearScoringResponse());
            }

            public override Task<SubmitScoringResponse> SubmitScoring(SubmitScoringRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    recording.Finalized = new ScoringFinalized { Periods = { request.SubmittedPeriods } };
                    return Task.FromResult(new SubmitScoringResponse { FinalVersion = recording.Version });
                }
            }

            public override Task<SubmitAnalysisResponse> SubmitAnalysis(SubmitAnalysisRequest request, ServerCallContext context) =>
                Task.FromResult(new SubmitAnalysisResponse { Reports = new ReportsSubmissionResponse() });

            public override Task<ScoringSummary> GetScoringSummary(GetScoringRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    var summary = new ScoringSummary
                    {
                        RecordingId = request.RecordingId, ScoringId = request.ScoringId, Version = recording.Version,
                        TotalMarkerCount = recording.Markers.Count,
                        CreatedMarkerCount = recording.Markers.Values.Count(m => !m.HasBeenManuallyAdjusted),
                        ModifiedMarkerCount = recording.Markers.Values.Count(m => m.HasBeenManuallyAdjusted)
                    };
                    summary.Contributors.Add(recording.Markers.Values.Select(m => m.LastModified.Scorer).Distinct()
                        .Select(s => new Contributor { UserId = s, FullName = s }));
                    return Task.FromResult(summary);
                }
            }
        }

        internal class BioCalImpl : BiocalService.BiocalServiceBase
        {
            private readonly CloudRecordingStore _store;
            public BioCalImpl(CloudRecordingStore store) { _store = store; }

            public override Task GetBiocal(GetBiocalRequest request, IServerStreamWriter<GetBiocalResponse> responseStream, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                List<GetBiocalResponse> kept;
                lock (recording) kept = recording.BioCal.Values.Select(m => new GetBiocalResponse { Biocal = m.Clone() }).ToList();
                return recording.BioCalFeed.Serve(kept, responseStream, context);
            }

            public override Task<SetBiocalResponse> SetBiocal(SetBiocalRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    var marker = new BiocalMarker { MarkerId = request.MarkerId, Data = request.Data };
                    recording.BioCal[request.MarkerId] = marker;
                    recording.BioCalFeed.Broadcast(new GetBiocalResponse { Biocal = marker.Clone() });
                }
                return Task.FromResult(new SetBiocalResponse());
            }

            public override Task<DeleteBiocalResponse> DeleteBiocal(DeleteBiocalRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    recording.BioCal.Remove(request.MarkerId);
                    recording.BioCalFeed.Broadcast(new GetBiocalResponse { Biocal = new BiocalMarker { MarkerId = request.MarkerId, Deleted = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal.Deleted() } });
                }
                return Task.FromResult(new DeleteBiocalResponse());
            }
        }

        internal class BookmarksImpl : BookmarksService.BookmarksServiceBase
        {
            private readonly CloudRecordingStore _store;
            private readonly ImportStore _files;
            public BookmarksImpl(CloudRecordingStore store, ImportStore files) { _store = store; _files = files; }

            public override Task GetBookmarks(GetBookmarksRequest request, IServerStreamWriter<GetBookmarksResponse> responseStream, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                List<GetBookmarksResponse> kept;
                lock (recording) kept = recording.Bookmarks.Values.Select(b => new GetBookmarksResponse { Bookmark = b.Clone() }).ToList();
                return recording.BookmarkFeed.Serve(kept, responseStream, context);
            }

            private Task<T> Change<T>(string recordingId, string bookmarkId, Action<Bookmark> change, T response)
            {
                var recording = _store.Get(recordingId);
                lock (recording)
                {
                    if (!recording.Bookmarks.TryGetValue(bookmarkId, out var bookmark))
                        throw new RpcException(new Status(StatusCode.NotFound, $"No bookmark {bookmarkId}"));
                    change(bookmark);
                    if (bookmark.IsDeleted) recording.Bookmarks.Remove(bookmarkId);
                    recording.BookmarkFeed.Broadcast(new GetBookmarksResponse { Bookmark = bookmark.Clone() });
                }
                return Task.FromResult(response);
            }

            public override Task<CreateBookmarkResponse> CreateBookmark(CreateBookmarkRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                    recording.Bookmarks[request.BookmarkId] = new Bookmark
                    {
                        BookmarkId = request.BookmarkId, Timestamp = request.Timestamp, Duration = request.Duration, Message = request.Message,
                        ShowInReports = request.ShowInReports, SheetBlob = request.SheetBlob, Signals = { request.Signals },
                        Screenshot = new Screenshot { Format = request.Screenshot?.Format ?? ImageFormat.Png,
                            Url = _files.KeepScreenshot(request.RecordingId, request.BookmarkId, request.Screenshot?.Screenshot.ToByteArray() ?? new byte[0]) }
                    };
                return Change(request.RecordingId, request.BookmarkId, _ => { }, new CreateBookmarkResponse());
            }

            public override Task<UpdateBookmarkResponse> UpdateBookmark(UpdateBookmarkRequest request, ServerCallContext context) =>
                Change(request.RecordingId, request.Bookmark.BookmarkId, b =>
                {
                    if (request.Bookmark.HasMessage) b.Message = request.Bookmark.Message;
                    if (request.Bookmark.HasShowInReports) b.ShowInReports = request.Bookmark.ShowInReports;
                }, new UpdateBookmarkResponse());

            public override Task<DeleteBookmarkResponse> DeleteBookmark(DeleteBookmarkRequest request, ServerCallContext context) =>
                Change(request.RecordingId, request.BookmarkId, b => b.IsDeleted = true, new DeleteBookmarkResponse());
        }

        internal class AnalysisPeriodsImpl : AnalysisPeriodService.AnalysisPeriodServiceBase
        {
            private readonly CloudRecordingStore _store;
            public AnalysisPeriodsImpl(CloudRecordingStore store) { _store = store; }

            public override Task GetAnalysisPeriods(GetAnalysisPeriodsRequest request, IServerStreamWriter<Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods> responseStream, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods kept;
                lock (recording) kept = recording.Periods.Clone();
                return recording.PeriodFeed.Serve(new[] { kept }, responseStream, context);
            }

            public override Task<SetAnalysisPeriodsResponse> SetAnalysisPeriods(SetAnalysisPeriodsRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    recording.Periods = new Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods { Periods = { request.Periods } };
                    recording.PeriodFeed.Broadcast(recording.Periods.Clone());
                }
                return Task.FromResult(new SetAnalysisPeriodsResponse());
            }
        }

        internal class NotesImpl : NotesService.NotesServiceBase
        {
            private readonly CloudRecordingStore _store;
            public NotesImpl(CloudRecordingStore store) { _store = store; }

            public override Task<GetNoteResponse> Get(GetNotesRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording) return Task.FromResult(new GetNoteResponse { Notes = { recording.Notes.Values.Select(n => n.Clone()) } });
            }

            public override Task<SetNoteResponse> Set(Note request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                    recording.Notes[request.Category] = new NoteReadModel
                    {
                        Category = request.Category, Data = request.Data, CreatedBy = new NoteCreator { UserId = Scorer(context), Name = Scorer(context) },
                        Created = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(DateTime.UtcNow)
                    };
                return Task.FromResult(new SetNoteResponse());
            }
        }

        internal class DeviceEventsImpl : DeviceEventsService.DeviceEventsServiceBase
        {
            private readonly CloudRecordingStore _store;
            public DeviceEventsImpl(CloudRecordingStore store) { _store = store; }

            public override Task GetDeviceEvents(GetDeviceEventsRequest request, IServerStreamWriter<DeviceEvent> responseStream, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                List<DeviceEvent> kept;
                lock (recording) kept = recording.DeviceEvents.Select(e => e.Clone()).ToList();
                return recording.DeviceEventFeed.Serve(kept, responseStream, context);
            }
        }

        internal class LayoutImpl : WorkspaceLayoutService.WorkspaceLayoutServiceBase
        {
            private readonly CloudRecordingStore _store;
            public LayoutImpl(CloudRecordingStore store) { _store = store; }

            public override Task<WorkspaceLayout> Get(GetWorkspaceLayoutRequest request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording)
                {
                    if (!recording.Layouts.TryGetValue(request.ScoringId, out var data))
                        throw new RpcException(new Status(StatusCode.NotFound, $"No workspace layout for {request.RecordingId}"));
                    return Task.FromResult(new WorkspaceLayout { RecordingId = request.RecordingId, ScoringId = request.ScoringId, Data = data });
                }
            }

            public override Task<SetWorkspaceLayoutResponse> Set(WorkspaceLayout request, ServerCallContext context)
            {
                var recording = _store.Get(request.RecordingId);
                lock (recording) recording.Layouts[request.ScoringId] = request.Data;
                return Task.FromResult(new SetWorkspaceLayoutResponse());
            }
        }
    }
}
