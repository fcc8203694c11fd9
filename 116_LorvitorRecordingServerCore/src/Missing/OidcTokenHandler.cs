// Written for this build (from its caller OidcLoginService, which hands it to OidcClientFactory as the OIDC client's
// browser, and the files beside it): the interactive part of the OIDC login. It opens the sign-in page in the system
// browser, waits for the sign-in service's redirect on the loopback address the client gave (LoopbackHttpListener) and
// hands its answer back to the OIDC client; BrowserInvokeComplete tells that the browser's part has ended.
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
			using (var listener = new LoopbackHttpListener(new Uri(options.EndUrl).Port))
			{
				try
				{
					Process.Start(new ProcessStartInfo(options.StartUrl) { UseShellExecute = true });
				}
				catch (Exception e)
				{
					return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = e.Message };
				}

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
