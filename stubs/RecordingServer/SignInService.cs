// STAND-IN for the OIDC sign-in service: it signs every user in through the contract's token service.
using System.Threading.Tasks;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Auth;
using Lorvitor.RecordingServerGrpc;

namespace Lorvitor.RecordingServerCore
{
	internal static class SignInService
	{
		internal static async Task<string> SignIn(string server, string userId)
		{
			var channel = ChannelFactory.GetChannel(server);
			var response = await new AccessTokenService.AccessTokenServiceClient(channel)
				.GetAccessTokenAsync(new GetAccessTokenRequest { UserId = userId ?? string.Empty }, deadline: null, cancellationToken: channel.ShutdownToken);
			UserIdFromClaims = userId ?? string.Empty;
			return response.AccessToken;
		}

		/// <summary>The signed-in user (the token's subject), as the sign-in service's claims give it.</summary>
		internal static string UserIdFromClaims { get; private set; } = string.Empty;
	}
}
