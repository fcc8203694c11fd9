// Written for this build (from its callers: RecordingServerConnection, RecordingServerSettingsConnection,
// RecordingServiceSettingsConnection and the exe's /online, /recording and /settings handlers). STAND-IN: the base of the
// connections to the recording server. The OIDC sign-in service is not rebuilt here: UpdateAccessTokenAsync signs in
// to its stand-in (SignInService.cs, over the contract's token service), keeps the token it hands back for the calls and raises AuthenticationComplete. It keeps the server address it is given and raises the connection events the application observes.
// For the settings connections it also gives the token they send, the monitor their calls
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

		readonly string _userId;

		protected ConnectionBase(string uri, string recordingId, string scoringId, string userId)
		{
			_userId = userId;
			ServerPath = uri;
			RecordingId = recordingId;
			ScoringId = scoringId;
			Monitor = new ConnectionMonitor(() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Resumed),
				() => ConnectionStatusChanged?.Invoke(this, ConnectionChangedEventArgs.Lost), () => { }, () => { }); // no saving/saved watcher here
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
