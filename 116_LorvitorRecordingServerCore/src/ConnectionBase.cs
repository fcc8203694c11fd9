// STAND-IN: the base of the connections to the recording server; it signs in to the sign-in service's stand-in.
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.RecordingServerGrpc;

namespace Lorvitor.RecordingServerCore
{
	public abstract class ConnectionBase : IObservableConnection
	{
		readonly RecordingServerAccessToken _accessToken = new RecordingServerAccessToken();

		readonly string _userId;

		protected ConnectionBase(string uri, string recordingId, string scoringId, string userId)
		{
			_userId = userId;
			ServerPath = uri;
			RecordingId = recordingId;
			ScoringId = scoringId;
			Monitor = new ConnectionMonitor(() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Resumed),
				() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Lost), () => { }, () => { });
		}

		/// <summary>Watches the calls to the server and reports the connection lost or resumed.</summary>
		protected ConnectionMonitor Monitor { get; }

		/// <summary>The token as the last sign-in left it (no string before the first).</summary>
		protected Task<RecordingServerAccessToken> GetValidAccessToken() => Task.FromResult(_accessToken);

		protected void OnFailedToGetSettings() => InvokeCloudInformationUpdate(SettingsConnectionEventArgs.FailedToGetSettingsEventArgs);

		protected void OnFailedToSaveSettings() => InvokeCloudInformationUpdate(SettingsConnectionEventArgs.FailedToSaveSettingsEventArgs);

		public event EventHandler AuthenticationComplete;
		public event EventHandler ScoringIsOutOfSync;
		public event EventHandler<ConnectionChangedEventArgs> ConnectionStatusChanged;
		public event EventHandler<ICloudInformationEventArgs> CloudInformationUpdate;

		/// <summary>The recording and scoring this connection works on.</summary>
		public string RecordingId { get; }
		public string ScoringId { get; }

		/// <summary>The server as the link named it.</summary>
		public string ServerPath { get; }

		/// <summary>The address the gRPC clients are given.</summary>
		public string TargetPath => ServerPath;

		/// <summary>Signs in (to the sign-in service's stand-in) and keeps the token for the calls that follow.</summary>
		public async Task UpdateAccessTokenAsync()
		{
			_accessToken.String = await SignInService.SignIn(ServerPath, _userId);
			AuthenticationComplete?.Invoke(this, EventArgs.Empty);
		}

		protected void OnScoringIsOutOfSync() => ScoringIsOutOfSync?.Invoke(this, EventArgs.Empty);

		public void InvokeCloudInformationUpdate(ICloudInformationEventArgs info) => CloudInformationUpdate?.Invoke(this, info);
	}
}
