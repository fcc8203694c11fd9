// Written from its callers: the client connection to one recording on the recording server, over gRPC.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;
using Lorvitor.RecordingServerGrpc;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Mode;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Bookmarks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring;
using Lorvitor.RecordingServerCore.Model;
using Lorvitor.RecordingServerCore.Model.Bookmark;
using OneOf;
using OneOf.Types;
using Period = Lorvitor.ComponentModel.Period;
using DeviceEvent = Lorvitor.Contracts.Rpc.Integration.Dalbevik.DeviceEvents.DeviceEvent;

namespace Lorvitor.RecordingServerCore
{
	/// <summary>
	/// Each call creates a fresh gRPC client for TargetPath and fetches the access token just
	/// before using it. Only the stream observers are kept: the first call that needs one creates
	/// it, and later calls reuse it.
	/// </summary>
	public class RecordingServerConnection : ConnectionBase, IRecordingServerConnection
	{
		public RecordingServerConnection(string uri, string recordingId, string scoringId, string userId = null)
			: base(uri, recordingId, scoringId, userId)
		{
		}

		/// <summary>
		/// Set from the initial scoring state and set to true by FinalizeScoring.
		/// </summary>
		public bool ScoringIsFinalized { get; private set; }

		private readonly ILogger _logger;

		/// <summary>
		/// Constructor for subclasses that supply a logger. Through the public constructor _logger
		/// stays null, so GetLogger returns null and retry warnings are not written.
		/// </summary>
		protected RecordingServerConnection(string uri, string recordingId, string scoringId, string userId, ILogger logger)
			: this(uri, recordingId, scoringId, userId)
		{
			_logger = logger;
		}

		protected virtual ILogger GetLogger() => _logger;

		/// <summary>No retries unless a connection gives its own policy.</summary>
		protected virtual AsyncRetryPolicy GetBasicRetryPolicy() => CreateRetryPolicy(IsBasicRetryRpcStatus, 0, _ => TimeSpan.Zero, (_, n) => "");

		/// <summary>
		/// These two statuses are the ones the basic retry treats as transient. An RpcException
		/// with any other status passes through the policy without a retry.
		/// </summary>
		protected static bool IsBasicRetryRpcStatus(StatusCode status) => status == StatusCode.Unavailable || status == StatusCode.DeadlineExceeded;

		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, this is true when the exception itself, or its
		/// direct inner exception, is an RpcException with one of those statuses. Deeper nesting is
		/// not checked.
		/// </summary>
		protected static bool IsInnerBasicRetryException(Exception e) =>
			e is RpcException rpc && IsBasicRetryRpcStatus(rpc.StatusCode) || e.InnerException is RpcException inner && IsBasicRetryRpcStatus(inner.StatusCode);

		/// <summary>
		/// Only RpcExceptions whose status retryOn accepts are retried, up to retries times,
		/// waiting wait(n) before retry n. Each retry logs message(e, n) as a warning. With retries
		/// set to 0, as in the basic policy, the first failure is rethrown.
		/// </summary>
		protected AsyncRetryPolicy CreateRetryPolicy(Func<StatusCode, bool> retryOn, int retries, Func<int, TimeSpan> wait, Func<Exception, int, string> message) =>
			Policy.Handle<RpcException>(e => retryOn(e.StatusCode))
				.WaitAndRetryAsync(retries, wait, (e, _, n, _) => GetLogger()?.LogWarning(e, message(e, n)));

		/// <summary>A read through the connection monitor, retried by the basic policy.</summary>
		protected Task<T> ExecuteGetWithRetriesAsync<T>(Func<Task<T>> get) => Monitor.ExecuteGetAsync(() => GetBasicRetryPolicy().ExecuteAsync(get));

		/// <summary>Submits the scoring over the analysis periods, then the analysis with its reports.</summary>
		public async Task FinalizeScoring(IEnumerable<ReportMetaData> metaData)
		{
			// With no analysis periods set, an empty set is sent. The same converted list goes to
			// both calls below.
			var periods = (AnalysisPeriods ?? new Periods()).Select(p => p.ToServerScoringPeriod()).ToList();
			var scoring = new GrpcScoringClient(TargetPath);
			var submitted = await scoring.CompleteScoringAsync(RecordingId, ScoringId, await GetValidAccessToken(), periods, ScoringVersion);
			// The version returned by the completion is stored before SubmitAnalysis, so the
			// analysis is sent with that returned version rather than the one held before.
			ScoringVersion = submitted.FinalVersion;
			await scoring.SubmitAnalysis(RecordingId, ScoringId, await GetValidAccessToken(), ScoringVersion, periods, metaData);
			// The flag and the event come only after both calls succeed. An exception from either
			// call leaves ScoringIsFinalized as it was and raises no event.
			ScoringIsFinalized = true;
			ScoringFinalized?.Invoke(this, EventArgs.Empty);
		}

		public async Task<(bool IsAnotherUser, List<string> Contributors, long CreatedMarkerCount, long DeletedMarkerCount,
			long ModifiedMarkerCount, long TotalMarkerCount)> GetScoringSummary() =>
			ScoringHelper.ProcessSummary(new GrpcScoringClient(TargetPath).GetScoringSummary(RecordingId, ScoringId, await GetValidAccessToken()));

		public Task<bool> HasRecordingBeenUploadedAsync() => HasRecordingBeenUploadedAsync(RecordingId);

		/// <summary>
		/// True only when the server reports the Uploaded status; every other status gives false.
		/// </summary>
		public async Task<bool> HasRecordingBeenUploadedAsync(string recordingId) =>
			(await new GrpcRecordingClient(TargetPath).GetRecordingStatus(recordingId, await GetValidAccessToken())).RecordingStatus == Lorvitor.Contracts.Rpc.Integration.Dalbevik.Recording.RecordingStatus.Uploaded;

		/// <summary>
		/// Besides the token fetched here, the token getter itself is handed to the import client,
		/// along with a new HttpClientHandler.
		/// </summary>
		public async Task<bool> UploadRecordingAsync(string localFolderPath, IProgress<double> progress) =>
			await new GrpcImportClient(TargetPath).ImportFiles(RecordingId, await GetValidAccessToken(), localFolderPath, progress,
				GetValidAccessToken, new System.Net.Http.HttpClientHandler());

		/// <summary>Lists the recording's signal files on the server; the downloader fetches them into <paramref name="folder"/>.</summary>
		public async Task<RecordingServerSignalDownloader> GetDownloader(string folder)
		{
			// This only lists the signals and videos; the returned downloader does the fetching
			// into the folder.
			var (signals, videos) = await new GrpcSignalClient(TargetPath).GetSignalsWithVideoAsync(RecordingId, await GetValidAccessToken());
			return new RecordingServerSignalDownloader(folder, signals, videos);
		}

		public async Task NotifyOnlineRecordingModeChanged(OnlineRecordingMode mode, string roomName) =>
			await new GrpcOnlineRecordingClient(TargetPath).NotifyOnlineRecordingModeChanged(RecordingId, mode, roomName, await GetValidAccessToken());

		public async Task NotifyOnlineRecordingClosed() =>
			await new GrpcOnlineRecordingClient(TargetPath).NotifyOnlineRecordingClosed(RecordingId, await GetValidAccessToken());

		public async Task<ConfigurationData> GetConfigurationInfoAsync()
		{
			var info = await new GrpcDeviceConfigurationClient(TargetPath).GetDeviceConfig(RecordingId, await GetValidAccessToken());
			return info.ToDomain();
		}

		// --- the cloud recording: its scoring, calibrations, bookmarks, analysis periods and device events (streams) ---

		public event EventHandler MarkersChanged;
		public event EventHandler AnalysisPeriodsChanged;
		public event EventHandler ScoringFinalized;
		public event EventHandler BioCalChanged;
		public event EventHandler BookmarksChanged;
		public event EventHandler<MarkerFailedToUploadEventArgs> MarkersFailedToUpload;
		public event EventHandler<StreamReaderStatusChangedEventArgs> StreamStatusChanged;

		/// <summary>
		/// One observer per server stream. Each stays null until its Initialize or GetInitial
		/// method first runs, and the pending-change readers below depend on that.
		/// </summary>
		AsyncStreamReaderObserver<GetScoringResponse> _scoring;
		AsyncStreamReaderObserver<GetBiocalResponse> _bioCal;
		AsyncStreamReaderObserver<GetBookmarksResponse> _bookmarks;
		AsyncStreamReaderObserver<Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.AnalysisPeriods> _analysisPeriods;
		AsyncStreamReaderObserver<DeviceEvent> _deviceEvents;

		/// <summary>
		/// Builds an observer whose opener fetches the token each time it opens the stream, so a
		/// reopened stream uses the token as it is at that moment.
		/// </summary>
		AsyncStreamReaderObserver<T> Observe<T>(Func<RecordingServerAccessToken, Grpc.Core.IAsyncStreamReader<T>> open, Action changed)
		{
			var observer = new AsyncStreamReaderObserver<T>(async () => open(await GetValidAccessToken()), Monitor.GetDeputy());
			// Server changes raise the event the caller chose. Status changes from every stream
			// are forwarded as StreamStatusChanged.
			observer.ServerChanges += (_, _) => changed();
			observer.StatusChanged += (_, e) => StreamStatusChanged?.Invoke(this, e);
			return observer;
		}

		/// <summary>
		/// FinalizeScoring sends these periods; when this is null it sends an empty set.
		/// </summary>
		public Periods AnalysisPeriods { get; set; }

		/// <summary>
		/// Read by FinalizeScoring as the version to complete against, then replaced with the final
		/// version the server returns.
		/// </summary>
		public long ScoringVersion { get; set; }

		public async Task<(bool Finalized, long Version, Marker[] Markers)> GetInitialScoringState(System.Threading.CancellationToken cancellationToken)
		{
			// ??= builds the scoring observer only on the first call, so a repeat call reuses it
			// and its handlers are not attached twice.
			_scoring ??= Observe(token => new GrpcScoringClient(TargetPath).GetScoringStreamReader(RecordingId, ScoringId, token),
				() => MarkersChanged?.Invoke(this, EventArgs.Empty));
			// A null initial state is treated as an empty response. Item1 and Item2 are the
			// Finalized and Version elements of the tuple the helper returns.
			var state = ScoringHelper.ProcessInitialState(await _scoring.GetInitialState(cancellationToken) ?? new GetScoringResponse());
			ScoringIsFinalized = state.Item1;
			ScoringVersion = state.Item2;
			return state;
		}

		/// <summary>
		/// Before GetInitialScoringState has run, _scoring is null, and ProcessPending receives
		/// null.
		/// </summary>
		public ScoringResponse GetPendingScoringChanges() => ScoringHelper.ProcessPending(_scoring?.GetPendingChanges());

		public async Task ClearScoringAsync() => await new GrpcScoringClient(TargetPath).ClearScoringAsync(RecordingId, ScoringId, await GetValidAccessToken());

		public async Task UploadMarkerChanges(Dictionary<string, ScoringMarker> markerId2ScoringMarkers) =>
			await new GrpcScoringClient(TargetPath).UpdateScoringAsync(RecordingId, ScoringId, await GetValidAccessToken(), markerId2ScoringMarkers);

		public async Task UploadMarkerChanges(AutomaticAnalysisInfo analysisInfo, Dictionary<string, AutomaticScoringMarker> markerId2AutomaticScoringMarkers) =>
			await new GrpcScoringClient(TargetPath).UpdateAutomaticScoringAsync(RecordingId, ScoringId, await GetValidAccessToken(), analysisInfo, markerId2AutomaticScoringMarkers);

		public void InvokeMarkersFailedToUpload(MarkerFailedToUploadEventArgs args) => MarkersFailedToUpload?.Invoke(this, args);

		public void NotifyScoringIsOutOfSync() => OnScoringIsOutOfSync();

		/// <summary>True when the server's channel connects within five seconds.</summary>
		public async Task<bool> TestConnection()
		{
			try
			{
				// Waits at most five seconds from now, in UTC, for the channel to connect. Any
				// exception, including that deadline passing, gives false.
				await ChannelFactory.GetChannel(TargetPath).ConnectAsync(DateTime.UtcNow.AddSeconds(5));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public async Task InitializeBioCalStream()
		{
			// Created once, then started here. Until this has run, GetPendingBioCalChanges hands
			// the helper an empty list.
			_bioCal ??= Observe(token => new GrpcBioCalClient(TargetPath).GetBookmarksStreamReader(RecordingId, token),
				() => BioCalChanged?.Invoke(this, EventArgs.Empty));
			await _bioCal.StartObserving();
		}

		public IEnumerable<OneOf<BioCalDeleted, Marker, None>> GetPendingBioCalChanges() =>
			BioCalHelper.ProcessIncomingBioCalChanges(_bioCal?.GetPendingChanges() ?? new List<GetBiocalResponse>());

		public async Task UploadBioCalChange(OneOf<Marker, BioCalDeleted> updateOrDeleted)
		{
			var client = new GrpcBioCalClient(TargetPath);
			var token = await GetValidAccessToken();
			// Match sends a marker to add-or-modify and a deletion to delete by its marker id. The
			// single token fetched above serves either branch.
			await updateOrDeleted.Match(marker => client.AddOrModifyBioCalMarker(RecordingId, token, marker),
				deleted => client.DeleteBioCalMarker(RecordingId, token, deleted.MarkerId));
		}

		public async Task<Periods> GetInitialAnalysisPeriods(System.Threading.CancellationToken cancellationToken)
		{
			_analysisPeriods ??= Observe(token => new GrpcAnalysisPeriodClient(TargetPath).GetAnalysisPeriodsStreamReader(RecordingId, ScoringId, token),
				() => AnalysisPeriodsChanged?.Invoke(this, EventArgs.Empty));
			// A null initial state yields an empty Periods, so callers always get a set.
			var initial = await _analysisPeriods.GetInitialState(cancellationToken);
			return new Periods(initial?.Periods.Select(p => p.ToClientPeriod()) ?? Enumerable.Empty<Period>());
		}

		/// <summary>The periods the server sent last, or null when none came since the last call.</summary>
		public List<Period> GetPendingAnalysisPeriods() =>
			_analysisPeriods?.GetPendingChanges().LastOrDefault()?.Periods.Select(p => p.ToClientPeriod()).ToList();

		public async Task SetAnalysisPeriods(Periods newAnalysisPeriods) =>
			await new GrpcAnalysisPeriodClient(TargetPath).SetAnalysisPeriods(RecordingId, ScoringId, await GetValidAccessToken(),
				newAnalysisPeriods.Select(p => p.ToServerAnalysisPeriod()));

		public async Task InitializeBookmarksStream()
		{
			_bookmarks ??= Observe(token => new GrpcBookmarksClient(TargetPath).GetBookmarksStreamReader(RecordingId, ScoringId, token),
				() => BookmarksChanged?.Invoke(this, EventArgs.Empty));
			await _bookmarks.StartObserving();
		}

		/// <summary>
		/// Every pending response's processing is started before Task.WhenAll awaits them. The
		/// results keep the order of the responses. Without a started stream, an empty list gives
		/// an empty result.
		/// </summary>
		public async Task<IEnumerable<OneOf<LorvitorCloudBookmark, BookmarkDeleted, None>>> GetPendingBookmarks() =>
			await Task.WhenAll((_bookmarks?.GetPendingChanges() ?? new List<GetBookmarksResponse>()).Select(b => BookmarksHelper.ProcessIncoming(b.Bookmark)));

		public async Task UploadBookmark(IBookmark bookmark) =>
			await new GrpcBookmarksClient(TargetPath).CreateBookmark(bookmark.ToCreateGrpcRequest(RecordingId, ScoringId), await GetValidAccessToken());

		public async Task UpdateBookMark(IBookmark bookmark) =>
			await new GrpcBookmarksClient(TargetPath).UpdateBookmark(bookmark.ToUpdateGrpcRequest(RecordingId, ScoringId), await GetValidAccessToken());

		public async Task DeleteBookmark(IBookmark bookmark) =>
			await new GrpcBookmarksClient(TargetPath).DeleteBookmark(bookmark.ToDeleteGrpcRequest(RecordingId, ScoringId), await GetValidAccessToken());

		public async Task InitializeDeviceEventStream()
		{
			// Device events raise no change event of their own; only their status reaches
			// StreamStatusChanged. Callers poll GetPendingDeviceEvents, which returns null until
			// this has run.
			_deviceEvents ??= Observe(token => new GrpcDeviceEventClient(TargetPath).GetDeviceEventStreamReader(RecordingId, token), () => { });
			await _deviceEvents.StartObserving();
		}

		/// <summary>The device events the server has sent so far.</summary>
		public IEnumerable<Marker> GetPendingDeviceEvents() => _deviceEvents?.GetPendingChanges().Select(e => e.ToDomain()).ToList();

		// --- the recording's notes, workspace layout, devices and configured recording type ---

		public async Task<List<RecordingNote>> GetRecordingNotes() =>
			(await new GrpcNotesClient(TargetPath).GetNotes(RecordingId, await GetValidAccessToken())).Notes.Select(n => n.ToDomain()).ToList();

		/// <summary>
		/// The note category is mapped to the server's category before sending.
		/// </summary>
		public async Task SetNote(RecordingNoteCategory category, string data) =>
			await new GrpcNotesClient(TargetPath).SetNote(RecordingId, await GetValidAccessToken(), LorvitorCloudRecordingUtilities.MapCategory(category), data);

		public async Task<byte[]> GetWorkspaceLayoutBlobAsync() =>
			await new GrpcWorkspaceLayoutClient(TargetPath).GetWorkspaceLayoutBlobAsync(RecordingId, ScoringId, await GetValidAccessToken());

		public async Task SetWorkspaceLayoutBlobAsync(byte[] blob) =>
			await new GrpcWorkspaceLayoutClient(TargetPath).SetWorkspaceLayoutBlobAsync(RecordingId, ScoringId, await GetValidAccessToken(), blob);

		/// <summary>
		/// A null reply from the server becomes an empty list.
		/// </summary>
		public async Task<List<DeviceInformation>> GetDeviceInformation() =>
			(await new GrpcRecordingClient(TargetPath).GetRecordingDevices(RecordingId, await GetValidAccessToken()))?.ToDomain() ?? new List<DeviceInformation>();

		/// <summary>
		/// A null reply gives a null recording type.
		/// </summary>
		public async Task<RecordingType> GetConfiguredRecordingType() =>
			(await new GrpcRecordingClient(TargetPath).GetConfiguredRecordingType(RecordingId, await GetValidAccessToken()))?.ToDomain();

		public async Task<SubjectInfo> GetPatientInfoAsync()
		{
			var info = await new GrpcPatientInfoClient(TargetPath).GetPatientInfo(RecordingId, await GetValidAccessToken());
			return info.ToDomain();
		}
	}
}
