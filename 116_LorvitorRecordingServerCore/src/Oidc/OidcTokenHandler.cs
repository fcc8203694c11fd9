// Written from its caller: the interactive part of the OIDC login, in the system browser.
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Duende.IdentityModel.OidcClient.Browser;

namespace Lorvitor.RecordingServerCore.Oidc
{
	public class OidcTokenHandler : IBrowser
	{
		public event EventHandler BrowserInvokeComplete;

		public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
		{
			// The listener opens on the redirect address's port before the browser starts, and the
			// using block disposes it on every return path.
			using (var listener = new LoopbackHttpListener(new Uri(options.EndUrl).Port))
			{
				try
				{
					// UseShellExecute opens the sign-in address in the system's default browser.
					// If starting it fails, the result is an unknown error and nothing is thrown.
					Process.Start(new ProcessStartInfo(options.StartUrl) { UseShellExecute = true });
				}
				catch (Exception e)
				{
					return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = e.Message };
				}

				// A cancelled wait is reported as a timeout. The timeout is cut to whole seconds.
				// The finally block runs after success or timeout, but not when the browser failed
				// to start.
				try
				{
					var response = await listener.WaitForCallbackAsync((int)options.Timeout.TotalSeconds);
					return new BrowserResult { ResultType = BrowserResultType.Success, Response = response };
				}
				catch (TaskCanceledException)
				{
					return new BrowserResult { ResultType = BrowserResultType.Timeout, Error = "The sign-in was not completed in time" };
				}
				finally
				{
					BrowserInvokeComplete?.Invoke(this, EventArgs.Empty);
				}
			}
		}
	}
}
