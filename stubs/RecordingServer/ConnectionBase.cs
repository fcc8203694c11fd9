// Written for this build (from its callers: RecordingServerConnection, RecordingServerSettingsConnection,
// RecordingServiceSettingsConnection and the exe's /online, /recording and /settings handlers). STAND-IN: the base of the
// connections to the recording server. The recording server and the OIDC sign-in service are not rebuilt here, so this
// base signs in to nothing: UpdateAccessTokenAsync reports the connection as lost (ConnectionStatusChanged) and returns
// without a token. It keeps the server address it is given and raises the connection events the application observes.
// For the settings connections it also gives the token they send (none: no sign-in service), the monitor their calls
// go through (ConnectionMonitor: a failed call reports the connection lost, a later good one resumed) and the
// warnings that settings could not be read or saved (SettingsConnectionEventArgs through CloudInformationUpdate).
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.RecordingServerGrpc;

namespace Lorvitor.RecordingServerCore
{
	public abstract class ConnectionBase : IObservableConnection
	{
		readonly RecordingServerAccessToken _accessToken = new RecordingServerAccessToken();

		protected ConnectionBase(string uri, string recordingId, string scoringId, string userId)
		{
			ServerPath = uri;
			RecordingId = recordingId;
			ScoringId = scoringId;
			Monitor = new ConnectionMonitor(() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Resumed),
				() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Lost));
		}

		/// <summary>Watches the calls to the server and reports the connection lost or resumed.</summary>
		protected ConnectionMonitor Monitor { get; }

		/// <summary>Stand-in: the token as the sign-in left it; with no sign-in service it holds no token string.</summary>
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

		/// <summary>Stand-in: no sign-in service, so no token; the connection is reported lost.</summary>
		public Task UpdateAccessTokenAsync()
		{
			ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Lost);
			return Task.CompletedTask;
		}

		public void InvokeCloudInformationUpdate(ICloudInformationEventArgs info) => CloudInformationUpdate?.Invoke(this, info);
	}
}
