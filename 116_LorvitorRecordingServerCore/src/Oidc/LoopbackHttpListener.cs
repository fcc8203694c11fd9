/*
 * Runs a one-shot HTTP listener on the IPv4 loopback address to catch a browser redirect and hand
 * its query string or form body to a waiting caller. The constructor starts listening at once, and
 * a background task accepts a single request. HandleRequest answers that request, and
 * SetResultAsync completes the shared TaskCompletionSource that WaitForCallbackAsync returns.
 * Dispose cancels the accept wait and stops the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore.Oidc;

public class LoopbackHttpListener : IDisposable {
    private readonly HttpListener _listener;
    /// <summary>
    /// Completed at most once, by whichever comes first: a callback value, a failure in the accept
    /// task, or the timeout in WaitForCallbackAsync; later Try* calls are ignored.
    /// </summary>
    private readonly TaskCompletionSource<string?> _source = new ();

    private readonly CancellationTokenSource _cts = new ();

    public LoopbackHttpListener(int port) {
        var url = $"http://127.0.0.1:{port}/";
        _listener = new HttpListener();
        _listener.Prefixes.Add(url);
        _listener.Start();
        StartListening();
    }
    
    private void StartListening() {
        _ = Task.Run(async () => {
            try {
                var getContextTask = _listener.GetContextAsync();
                // This delay never finishes on its own; it completes only when Dispose cancels
                // _cts, which lets WhenAny return without handling a request.
                var timeoutTask = Task.Delay(Timeout.Infinite, _cts.Token);
                var completedTask = await Task.WhenAny(getContextTask, timeoutTask);
                if (completedTask == getContextTask) {
                    var context = await getContextTask;
                    await HandleRequest(context);
                }
            }
            catch (OperationCanceledException) {
                // This is expected when the request has been aborted
            }
            catch (Exception ex) {
                _source.TrySetException(ex);
            }
        });
    }

    private async Task HandleRequest(HttpListenerContext context) {
        try {
            switch (context.Request.HttpMethod) {
                case "GET":
                    // Url.Query keeps its leading question mark, so the caller gets for example
                    // ?code=abc&state=xyz rather than the bare pairs.
                    await SetResultAsync(context.Request.Url?.Query, context);
                    break;
                case "POST" when context.Request.ContentType?.Equals("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase) ?? false:
                {
                    using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
                    var body = await reader.ReadToEndAsync();
                    await SetResultAsync(body, context);
                    break;
                }
                // These two branches set an error status but leave _source pending, and because
                // only one request is accepted, the waiter then ends only through the timeout.
                case "POST":
                    context.Response.StatusCode = (int) HttpStatusCode.UnsupportedMediaType;
                    break;
                default:
                    context.Response.StatusCode = (int) HttpStatusCode.MethodNotAllowed;
                    break;
            }
        }
        finally {
            // Closing the output stream sends the response in every branch, including when an
            // exception is thrown.
            context.Response.OutputStream.Close();
        }
    }

    private async Task SetResultAsync(string? value, HttpListenerContext context) 
    {
        context.Response.StatusCode = 200;
        context.Response.ContentType = "text/html";

        // Short giving the user feedback in the browser before we continue.
        var responseBody = ResourceHelper.GetAuthenticationCompleteHtmlData();
        await context.Response.OutputStream.WriteAsync(responseBody, 0, responseBody.Length);
        await Task.Delay(150);
        _source.TrySetResult(value ?? string.Empty);
    }

    public Task<string?> WaitForCallbackAsync(int timeoutInSeconds = 120) 
    {
        _ = Task.Run(async () => {
            // With the default of 120 this waits 120000 ms; if a result arrived first,
            // TrySetCanceled has no effect.
            await Task.Delay(timeoutInSeconds * 1_000);
            _source.TrySetCanceled();
        });
        return _source.Task;
    }

    public void Dispose() {
        _cts.Cancel();
        _listener.Stop();
        _listener.Close();
        _cts.Dispose();
    }
}
