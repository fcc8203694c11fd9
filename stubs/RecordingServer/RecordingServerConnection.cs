// Written for this build (from its callers: ConnectionLayer, LorvitorCloudOnlineRecordingAdapter,
// RecordingServerInLabScanResult and the exe's /online and /recording handlers). STAND-IN: the client connection to one
// recording on the recording server. The server is not rebuilt, and the gRPC contract it speaks (the protoc output
// 009's Grpc*Client wrappers call) came with no part, so this connection reaches no server: every call to the server
// fails with gRPC's Unavailable status, as a connection to a server that cannot be reached does. Only the members
// its built callers use.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using Grpc.Core;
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

		static Task<T> Unreachable<T>() =>
			Task.FromException<T>(new RpcException(new Status(StatusCode.Unavailable, "No recording server can be reached (stand-in connection)")));

		public Task FinalizeScoring(IEnumerable<ReportMetaData> metaData) => Unreachable<bool>();

		public Task<(bool IsAnotherUser, List<string> Contributors, long CreatedMarkerCount, long DeletedMarkerCount,
			long ModifiedMarkerCount, long TotalMarkerCount)> GetScoringSummary() =>
			Unreachable<(bool, List<string>, long, long, long, long)>();

		public Task<bool> HasRecordingBeenUploadedAsync() => Unreachable<bool>();

		public Task<bool> HasRecordingBeenUploadedAsync(string recordingId) => Unreachable<bool>();

		public Task<bool> UploadRecordingAsync(string localFolderPath, IProgress<double> progress) => Unreachable<bool>();

		public Task NotifyOnlineRecordingModeChanged(OnlineRecordingMode mode, string roomName) => Unreachable<bool>();

		public Task NotifyOnlineRecordingClosed() => Unreachable<bool>();

		public Task<ConfigurationData> GetConfigurationInfoAsync() => Unreachable<ConfigurationData>();

		public Task<SubjectInfo> GetPatientInfoAsync() => Unreachable<SubjectInfo>();
	}
}
