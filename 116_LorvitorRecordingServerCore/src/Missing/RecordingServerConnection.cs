// Written for this build (from its callers: ConnectionLayer, LorvitorCloudOnlineRecordingAdapter,
// RecordingServerInLabScanResult and the exe's /online and /recording handlers): the client connection to one recording
// on the recording server. The patient info and the recording's device configuration are fetched for real over gRPC
// (009's GrpcPatientInfoClient and GrpcDeviceConfigurationClient on the contract's patient_info.proto and
// device_config.proto, compiled with Grpc.Tools) from the server address it is given, and so are a recording's upload
// (009's GrpcImportClient, import.proto) and the list of its signal files to download (GrpcSignalClient, signals_v2.proto). STAND-IN for the rest: the other
// services' contract is not written yet, so their calls fail with gRPC's Unavailable status, as a connection to a
// server that cannot be reached does. Only the members its built callers use. For the mini programs' connections
// (RecordingServerConfigConnection, RecordingServerUploadConnection) it gives the retry policies of their calls: gRPC's
// Unavailable and DeadlineExceeded are retried, other failures are not.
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

namespace Lorvitor.RecordingServerCore
{
	public class RecordingServerConnection : ConnectionBase
	{
		public RecordingServerConnection(string uri, string recordingId, string scoringId, string userId = null)
			: base(uri, recordingId, scoringId, userId)
		{
		}

		public bool ScoringIsFinalized { get; private set; }

		protected RecordingServerConnection(string uri, string recordingId, string scoringId, string userId, ILogger logger)
			: this(uri, recordingId, scoringId, userId)
		{
		}

		protected virtual ILogger GetLogger() => null;

		/// <summary>No retries unless a connection gives its own policy.</summary>
		protected virtual AsyncRetryPolicy GetBasicRetryPolicy() => CreateRetryPolicy(IsBasicRetryRpcStatus, 0, _ => TimeSpan.Zero, (_, n) => "");

		protected static bool IsBasicRetryRpcStatus(StatusCode status) => status == StatusCode.Unavailable || status == StatusCode.DeadlineExceeded;

		protected static bool IsInnerBasicRetryException(Exception e) =>
			e is RpcException rpc && IsBasicRetryRpcStatus(rpc.StatusCode) || e.InnerException is RpcException inner && IsBasicRetryRpcStatus(inner.StatusCode);

		protected AsyncRetryPolicy CreateRetryPolicy(Func<StatusCode, bool> retryOn, int retries, Func<int, TimeSpan> wait, Func<Exception, int, string> message) =>
			Policy.Handle<RpcException>(e => retryOn(e.StatusCode))
				.WaitAndRetryAsync(retries, wait, (e, _, n, _) => GetLogger()?.LogWarning(e, message(e, n)));

		/// <summary>A read through the connection monitor, retried by the basic policy.</summary>
		protected Task<T> ExecuteGetWithRetriesAsync<T>(Func<Task<T>> get) => Monitor.ExecuteGetAsync(() => GetBasicRetryPolicy().ExecuteAsync(get));

		static Task<T> Unreachable<T>() =>
			Task.FromException<T>(new RpcException(new Status(StatusCode.Unavailable, "No recording server can be reached (stand-in connection)")));

		public Task FinalizeScoring(IEnumerable<ReportMetaData> metaData) => Unreachable<bool>();

		public Task<(bool IsAnotherUser, List<string> Contributors, long CreatedMarkerCount, long DeletedMarkerCount,
			long ModifiedMarkerCount, long TotalMarkerCount)> GetScoringSummary() =>
			Unreachable<(bool, List<string>, long, long, long, long)>();

		public Task<bool> HasRecordingBeenUploadedAsync() => Unreachable<bool>();

		public Task<bool> HasRecordingBeenUploadedAsync(string recordingId) => Unreachable<bool>();

		public async Task<bool> UploadRecordingAsync(string localFolderPath, IProgress<double> progress) =>
			await new GrpcImportClient(TargetPath).ImportFiles(RecordingId, await GetValidAccessToken(), localFolderPath, progress,
				GetValidAccessToken, new System.Net.Http.HttpClientHandler());

		/// <summary>Lists the recording's signal files on the server; the downloader fetches them into <paramref name="folder"/>.</summary>
		public async Task<RecordingServerSignalDownloader> GetDownloader(string folder)
		{
			var (signals, videos) = await new GrpcSignalClient(TargetPath).GetSignalsWithVideoAsync(RecordingId, await GetValidAccessToken());
			return new RecordingServerSignalDownloader(folder, signals, videos);
		}

		public Task NotifyOnlineRecordingModeChanged(OnlineRecordingMode mode, string roomName) => Unreachable<bool>();

		public Task NotifyOnlineRecordingClosed() => Unreachable<bool>();

		public async Task<ConfigurationData> GetConfigurationInfoAsync()
		{
			var info = await new GrpcDeviceConfigurationClient(TargetPath).GetDeviceConfig(RecordingId, await GetValidAccessToken());
			return info.ToDomain();
		}

		public async Task<SubjectInfo> GetPatientInfoAsync()
		{
			var info = await new GrpcPatientInfoClient(TargetPath).GetPatientInfo(RecordingId, await GetValidAccessToken());
			return info.ToDomain();
		}
	}
}
