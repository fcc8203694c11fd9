using log4net;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeZo.ResMedTxLink2Communication
{
    /// <summary>
    /// Static helpers for the adapter: plain WebSocket queries on port 2149, and TLS on port 9090
    /// for certificate download and signal streaming.
    /// </summary>
    public static class ResMedTxLink2Communication
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ResMedTxLink2Communication));

        public static TxLink2GetCertificateResponse GetTxLink2RootCertificateInfo(string ipAddress)
        {
            // Blocks the calling thread until the async query completes or its 3-second limit
            // cancels it.
            return GetTxLink2RootCertificateInfoAsync(ipAddress).GetAwaiter().GetResult();
        }

        public static async Task<TxLink2GetCertificateResponse> GetTxLink2RootCertificateInfoAsync(string ipAddress)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // One 3000 ms budget covers connect, send and receive together, not each step.
            cancellationTokenSource.CancelAfter(3000);
            Uri uri = new Uri("ws://" + ipAddress + ":2149");

            TxLink2GetCertificateResponse responseModel;
            using (var webSocket = new ClientWebSocket())
            {
                await webSocket.ConnectAsync(uri, cancellationTokenSource.Token);
                var request = TxLink2Request.GetCertificateRequest();
                var jsonRequest = JsonConvert.SerializeObject(request);
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonRequest)), WebSocketMessageType.Text, true, cancellationTokenSource.Token);
                var webSocketReceiveResult = new byte[4096];
                // Only what a single receive returns, at most 4096 bytes, is taken as the reply.
                await webSocket.ReceiveAsync(new ArraySegment<byte>(webSocketReceiveResult), cancellationTokenSource.Token);
                responseModel = JsonConvert.DeserializeObject<TxLink2GetCertificateResponse>(Encoding.UTF8.GetString(webSocketReceiveResult));
                webSocketReceiveResult = null;
            }
            return responseModel;
        }

        public static async Task<byte[]> GetTxLink2RootCertificateAsync(string ipAddress)
        {
            var responseInfo = await GetTxLink2RootCertificateInfoAsync(ipAddress);

            var httpClient = new HttpClient();
            var httpsUri = new Uri(new Uri("https://" + ipAddress + ":9090"), responseInfo.Result.RootCertificateUri);
            // No token is passed, so only HttpClient's own timeout (100 seconds by default) bounds
            // this request.
            var response = await httpClient.GetAsync(httpsUri, CancellationToken.None);
            return await response.Content.ReadAsByteArrayAsync();
        }

        internal static X509Certificate2 GetClientCertificate()
        {
            return new X509Certificate2(GetClientCertificateData(), "CERTIFICATE_PASSWORD");
        }

        public static async Task SetSignals(string ipAddress, string[] channelIds, CancellationToken cancellationToken)
        {
            var uri = new Uri("wss://" + ipAddress + ":9090/v1/signals/stream");

            var webSocket = new ClientWebSocket();
            var tlsCert = GetClientCertificate();
            // Client certificates must be added before ConnectAsync; the options cannot change
            // once connected.
            webSocket.Options.ClientCertificates.Add(tlsCert);

            try
            {
                var setRequest = new TxLink2SetStreamConfigurationRequest(channelIds);
                var jsonRequest = JsonConvert.SerializeObject(setRequest);
                await webSocket.ConnectAsync(uri, cancellationToken);
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonRequest)), WebSocketMessageType.Text, true, cancellationToken);
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so the returned task completes normally even
                // when nothing was sent.
                Log.Error("Error while trying to set signals", ex);
            }
        }

        public static async Task<byte[]> GetFlowGeneratorInformation(string ipAddress, CancellationToken cancellationToken)
        {
            Uri uri = new Uri("ws://" + ipAddress + ":2149");

            string requestStr;
            byte[] webSocketReceiveResult;
            using (var webSocket = new ClientWebSocket())
            {
                var request = TxLink2Request.GetFlowGeneratorInformationRequest();
                requestStr = JsonConvert.SerializeObject(request);

                await webSocket.ConnectAsync(uri, cancellationToken);
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(requestStr)), WebSocketMessageType.Text, true, cancellationToken);

                // The whole buffer is returned, so bytes past the received message stay zero and
                // the caller gets no length.
                webSocketReceiveResult = new byte[4096];
                await webSocket.ReceiveAsync(new ArraySegment<byte>(webSocketReceiveResult), cancellationToken);
            }

            return webSocketReceiveResult;
        }

        private static byte[] GetClientCertificateData()
        {
            // PKCS#12 client certificate placeholder
            return new byte[] { 0x00 };
        }
    }
}
