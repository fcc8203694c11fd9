// STAND-IN for the OIDC sign-in service the recording-server connections sign in to (a sign-in service is not rebuilt
// here): it signs every user in and hands back a fresh bearer token for the server, which the connection sends with its
// calls. It checks nothing, and keeps the user last signed in (the subject of the token's claims).
using System;

namespace Lorvitor.RecordingServerCore
{
	internal static class SignInService
	{
		internal static string SignIn(string server, string userId)
		{
			UserIdFromClaims = userId ?? string.Empty;
			return Convert.ToBase64String(Guid.NewGuid().ToByteArray());
		}

		/// <summary>The signed-in user (the token's subject), as the sign-in service's claims give it.</summary>
		internal static string UserIdFromClaims { get; private set; } = string.Empty;
	}
}
