// Written from its callers: the mini programs' connection that uploads a recording's files to the recording server.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Lorvitor.RecordingServerCore.Contract;
using Lorvitor.RecordingServerGrpc;
using Microsoft.Extensions.Logging;

namespace Lorvitor.RecordingServerCore
{
	public class RecordingServerUploadConnection : RecordingServerConnection, IUploadConnection
	{
		public RecordingServerUploadConnection(string uri, string recordingId, string scoringId, string userId, ILogger logger = null)
			: base(uri, recordingId, scoringId, userId, logger)
		{
		}

		/// <summary>
		/// The access token is read before the import starts, and the import client also gets a
		/// callback that refreshes the token and returns the new one. The recordingId passed here
		/// is used, not the one given to the constructor.
		/// </summary>
		public Task<bool> UploadFilesAsync(string recordingId, string directory, IProgress<double> progress) =>
			Monitor.ExecuteSaveAsync(async () => await new GrpcImportClient(TargetPath).ImportFiles(recordingId,
				await GetValidAccessToken(), directory, progress,
				async () => { await UpdateAccessTokenAsync(); return await GetValidAccessToken(); },
				new HttpClientHandler()));
	}
}
