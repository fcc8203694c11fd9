using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Lorvitor.ApplicationModel;

namespace QuadeZo.ResMedTxLink2Communication {
    /// <summary>
    /// Observer over one WebSocket that carries both the one-off channel setup request and the
    /// settings profile polled each second.
    /// </summary>
    public class TxLink2ChannelInfoObserver : TxLink2DataObserver {
        private readonly CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// The WebSocket allows only one outstanding send and receive, so the poller and
        /// GetChannelInfoBytesAsync must not interleave; a reply is read right after its request
        /// while the lock is held.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1); // limit to one send at a time
        private Poller<byte[]> settingsProfileAsBytesPoller;

        public TxLink2ChannelInfoObserver(
            string ipAddress,
            Func<byte[], Task> dispatchSettingsProfileAsBytes,
            CancellationTokenSource cancellationTokenSource
        ) : base(ipAddress,
                 new Uri(ResMedTxLink2Communication.TxLink2ChannelInfoObserver_TxLinkWebSocketApiEndPointUri, UriKind.Relative)) {
            // Polls every 1000 ms; the third delegate receives each result and the last one does
            // nothing.
            this.settingsProfileAsBytesPoller = new Poller<byte[]>(1000, pollSettingsProfileAsync, dispatchSettingsProfileAsBytes, _ => Task.CompletedTask);
            this.cancellationTokenSource = cancellationTokenSource;
        }

        private async Task<byte[]> pollSettingsProfileAsync() {
            string request = Newtonsoft.Json.JsonConvert.SerializeObject(TxLink2Request.GetSettingsProfileRequest());
            // Uses the observer-wide token rather than a caller token, so cancelling it makes
            // every later poll return null.
            return await SendRequestAsync(request, cancellationTokenSource.Token);
        }

        public async Task ConnectAsync(CancellationToken cancellationToken) {
            // Must complete before polling starts or any request is sent, since sends need an open
            // socket.
            await WebSocket.ConnectAsync(WebSocketServerUri, cancellationToken);
        }
        public async Task<byte[]> GetChannelInfoBytesAsync(CancellationToken cancellationToken) {
            var request = JsonConvert.SerializeObject(TxLink2Request.GetRealTimeDataConfigurationRequest());
            return await SendRequestAsync(request, cancellationToken);
        }

        public void StartSettingsProfilePolling() {
            settingsProfileAsBytesPoller.Start();
        }

        public async Task StopAsync(CancellationToken cancellationToken) {
            // CloseAsync is only valid on an open socket; on any other state the close is skipped
            // and only the poller is stopped.
            if (WebSocket.State == WebSocketState.Open) {
                await WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, cancellationToken);
            }
            settingsProfileAsBytesPoller.Stop();
        }

        /// <summary>
        /// Make a call to the API endpoint. Expects valid ClientCertificates to be present already
        /// </summary>
        /// <param name="message">The JSON RPC Object serialized</param>
        /// <returns>The bytes for the response of the API endpoint, or null if the cancellation token has been marked. Note: this should be cancellable even while awaiting the semaphore</returns>
        private async Task<byte[]> SendRequestAsync(string message, CancellationToken cancellationToken) {
            // Returns null instead of throwing when already cancelled; callers must handle a null
            // result.
            if (cancellationToken.IsCancellationRequested) {
                return null;
            }
            byte[] sendMessage = Encoding.UTF8.GetBytes(message);
            // Send the message
            byte[] receiveBuffer;
            // Cancelling while waiting throws OperationCanceledException rather than returning
            // null, and the finally is not reached, so no release happens for a wait that never
            // succeeded.
            await semaphore.WaitAsync(cancellationToken);
            try {
                await WebSocket.SendAsync(new ArraySegment<byte>(sendMessage), WebSocketMessageType.Text, true, cancellationToken);

                // read the response
                receiveBuffer = await ResMedTxLink2Communication.ReceiveMessageAsync(WebSocket, cancellationToken);
            } finally {
                semaphore.Release();
            }
            // Only the bytes of the whole reply are returned.
            return receiveBuffer;
        }
    }
}
