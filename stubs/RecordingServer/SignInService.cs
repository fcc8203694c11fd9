// STAND-IN for the OIDC sign-in service the recording-server connections sign in to (a sign-in service is not rebuilt
// here): it signs every user in and hands back a fresh bearer token for the server, which the connection sends with its
// calls. It checks nothing.
using System;

namespace Lorvitor.RecordingServerCore
{
	internal static class SignInService
	{
		internal static string SignIn(string server, string userId) => Convert.ToBase64String(Guid.NewGuid().ToByteArray());
	}
}
