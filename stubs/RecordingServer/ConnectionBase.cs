// Written for this build (from its callers: RecordingServerConnection, RecordingServerSettingsConnection,
// RecordingServiceSettingsConnection and the exe's /online, /recording and /settings handlers). STAND-IN: the base of the
// connections to the recording server. The recording server and the OIDC sign-in service are not rebuilt here, so this
// base signs in to nothing: UpdateAccessTokenAsync reports the connection as lost (ConnectionStatusChanged) and returns
// without a token. It keeps the server address it is given and raises the connection events the application observes.
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel.Cloud;

namespace Lorvitor.RecordingServerCore
{
	public abstract class ConnectionBase : IObservableConnection
	{
		protected ConnectionBase(string uri, string recordingId, string scoringId, string userId)
		{
			ServerPath = uri;
		}

		public event EventHandler AuthenticationComplete;
		public event EventHandler ScoringIsOutOfSync;
		public event EventHandler<ConnectionChangedEventArgs> ConnectionStatusChanged;
		public event EventHandler<ICloudInformationEventArgs> CloudInformationUpdate;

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
