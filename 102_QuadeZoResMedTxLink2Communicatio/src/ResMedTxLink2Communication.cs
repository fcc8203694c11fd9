/*
 * Talks to a networked device over WebSockets and HTTPS. Plain ws requests to port 2149 return
 * certificate information or flow generator information. The certificate information holds a
 * relative URI, which GetTxLink2RootCertificateAsync resolves against https port 9090 to download
 * the root certificate bytes. SetSignals opens a wss connection on port 9090, presents the
 * embedded PKCS#12 client certificate and sends a stream configuration listing channel ids. The
 * replies read back in this class are all reassembled by ReceiveMessageAsync, and nothing is
 * shared between calls except the logger.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeZo.ResMedTxLink2Communication
{
    public static class ResMedTxLink2Communication
    {
        /// <summary>
        /// Only SetSignals writes to this logger; the other methods let exceptions reach their
        /// callers.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(ResMedTxLink2Communication));

        /// <summary>
        /// The WebSocket API of the observers: the scheme put before the device's address, the port and API root put
        /// after it, and the endpoint of the channel information and settings profile requests.
        /// </summary>
        internal const string TxLink2WebSocketApiIpAddress = "wss://";
        internal const string TxLink2WebSocketApiPort = ":9090/v1/";
        internal const string TxLink2ChannelInfoObserver_TxLinkWebSocketApiEndPointUri = "HmiInfo";

        public static TxLink2GetCertificateResponse GetTxLink2RootCertificateInfo(string ipAddress)
        {
            // Blocks the calling thread until the async call finishes; GetAwaiter().GetResult()
            // rethrows the original exception instead of wrapping it in an AggregateException.
            return GetTxLink2RootCertificateInfoAsync(ipAddress).GetAwaiter().GetResult();
        }

        public static async Task<TxLink2GetCertificateResponse> GetTxLink2RootCertificateInfoAsync(string ipAddress)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // One 3000 ms token covers the connect, the send and the receive together, so the
            // whole exchange must finish within three seconds or it is cancelled.
            cancellationTokenSource.CancelAfter(3000);
            // Unencrypted endpoint with no client certificate, unlike the wss connection
            // SetSignals opens.
            Uri uri = new Uri("ws://" + ipAddress + ":2149");

            TxLink2GetCertificateResponse responseModel;
            using (var webSocket = new ClientWebSocket())
            {
                await webSocket.ConnectAsync(uri, cancellationTokenSource.Token);
                var request = TxLink2Request.GetCertificateRequest();
                var jsonRequest = JsonConvert.SerializeObject(request);
                // endOfMessage is true, so the whole JSON request goes out as a single text
                // message.
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonRequest)), WebSocketMessageType.Text, true, cancellationTokenSource.Token);
                var webSocketReceiveResult = await ReceiveMessageAsync(webSocket, cancellationTokenSource.Token);
                // The reply is decoded as UTF-8 before Json.NET maps it onto the response model.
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
            // With CancellationToken.None, the only limit on this request is HttpClient's default
            // timeout of 100 seconds.
            var response = await httpClient.GetAsync(httpsUri, CancellationToken.None);
            // The body bytes are returned as they are, whatever the HTTP status code.
            return await response.Content.ReadAsByteArrayAsync();
        }

        internal static X509Certificate2 GetClientCertificate()
        {
            // Each call decodes the embedded bytes and builds a new certificate object, opened
            // with the literal password.
            return new X509Certificate2(GetClientCertificateData(), "CERTIFICATE_PASSWORD");
        }

        public static async Task SetSignals(string ipAddress, string[] channelIds, CancellationToken cancellationToken)
        {
            var uri = new Uri("wss://" + ipAddress + ":9090/v1/signals/stream");

            var webSocket = new ClientWebSocket();
            var tlsCert = GetClientCertificate();
            // The certificate must be added before ConnectAsync, because ClientWebSocket options
            // cannot be changed once the socket has started connecting.
            webSocket.Options.ClientCertificates.Add(tlsCert);

            try
            {
                // The request is serialized before connecting, so a serialization error is also
                // caught by the handler below.
                var setRequest = new TxLink2SetStreamConfigurationRequest(channelIds);
                var jsonRequest = JsonConvert.SerializeObject(setRequest);
                await webSocket.ConnectAsync(uri, cancellationToken);
                // Returns as soon as the configuration is sent; no reply is read from the stream.
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonRequest)), WebSocketMessageType.Text, true, cancellationToken);
            }
            catch (Exception ex)
            {
                // Errors, including cancellation, are logged and swallowed, so callers get a
                // completed task even when the connect or the send failed.
                Log.Error("Error while trying to set signals", ex);
            }
        }

        /// <summary>
        /// Unlike the certificate information request, the reply is returned as raw bytes and is
        /// not deserialized.
        /// </summary>
        public static async Task<byte[]> GetFlowGeneratorInformation(string ipAddress, CancellationToken cancellationToken)
        {
            // Same plain ws port 2149 endpoint as the certificate information request; the
            // caller's token is the only time limit here.
            Uri uri = new Uri("ws://" + ipAddress + ":2149");

            string requestStr;
            byte[] webSocketReceiveResult;
            using (var webSocket = new ClientWebSocket())
            {
                var request = TxLink2Request.GetFlowGeneratorInformationRequest();
                requestStr = JsonConvert.SerializeObject(request);

                await webSocket.ConnectAsync(uri, cancellationToken);
                await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(requestStr)), WebSocketMessageType.Text, true, cancellationToken);

                webSocketReceiveResult = await ReceiveMessageAsync(webSocket, cancellationToken);
            }

            return webSocketReceiveResult;
        }

        /// <summary>
        /// Reads one whole message, in 4096-byte chunks until its end, and returns only its bytes.
        /// </summary>
        internal static async Task<byte[]> ReceiveMessageAsync(WebSocket webSocket, CancellationToken cancellationToken)
        {
            var buffer = new byte[4096];
            var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                // Each receive fills at most 4096 bytes; a 10000-byte message arrives as 4096,
                // 4096 and then 1808 bytes, with EndOfMessage set on the last.
                result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), cancellationToken);
                // Only result.Count bytes are appended, so stale bytes left in the buffer from an
                // earlier chunk are never copied.
                message.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);
            // ToArray copies only the bytes written; a close frame has Count 0 and EndOfMessage
            // true, so it yields an empty array.
            return message.ToArray();
        }

        /// <summary>
        /// Converts the embedded base64 text into the PKCS#12 bytes that GetClientCertificate
        /// loads, producing a new array on each call.
        /// </summary>
        private static byte[] GetClientCertificateData()
        {
            // PKCS#12 client certificate: a self-signed stand-in (CN=TxLink2 client stand-in)
            return Convert.FromBase64String("MIIGFQIBAzCCBd8GCSqGSIb3DQEHAaCCBdAEggXMMIIFyDCCAscGCSqGSIb3DQEHBqCCArgwggK0AgEAMIICrQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQId3+05HCZllcCAggAgIICgOx3MV9lOnK2HwGzQlprViHKXmMdXWzxEudLLxz/2e9nKUoLWYMJ0JeMxgX+7tbvHh0iGSuNw4hBXxsYoJDMDV6N7Nu8fIBL565qv4nzCvFeogfdxX7SlgOcgSVY423AEMx7m9MPZdq6bhxXvlUfWQNv367YXY0O5xmlEgXwFqT+PPgO8KDTckIMKx1LIFKmppsrrl5VjthvqDJuI6DsczK6ToBvxAPtKvj8MZTngkrhlwTmQ1f+BFuhEHbsQ308oyAOomPP2bF/8IdzdCwyY/L9h6niMC0azmvfH8Sfaes9sQTONBnFrvXbcMK97QtrFrEwxgeFJ6EFiFiBHRjjeeUGLCU8+E5THOjitWJB1m+WZLSIodP+4MkXimsp9mnRshIbIZP7MdziwI8ePgZ27EayagmIT+N+HBEmCCB1rUyDlUJY60KK++oDQNJT4HCmB0rLUQ5pHvnWTa+yjAFbIGri9iSSFvnIm3z74ZTIG+Qzbzr8lqnLETmP5HfyaAqkre9Dli80RVOw9JvFAFwh/nLWaMy7OYxZuHITHQLqv1YsUelmrNhN9ocbNsQ68FCLBDVPlonakGm578ZZThAwXpKu8jv9piOf09UOHIkiq8FdiWK0aL/9wneDr+c3LGS6MqBzaidHyv+erqM4Lv5mZYL9mPKJnaz/bJEEHohYSeId0GvDFznyrbqr3mXYx/LqQkDmUhHgLNmg3sdqL6xx5/IGYlBrfXM2oNgmNnD8AX1AWZGZPduUz4JEcbAl4UIelZXIvfszkgaFVv5PFbSBEo/yf8N/Hgq4RgzBdSPFqt+AsFhqViNKpAb85WDJrZIo1LDczHWJXF6wt95b9lIUTEcwggL5BgkqhkiG9w0BBwGgggLqBIIC5jCCAuIwggLeBgsqhkiG9w0BDAoBAqCCAqYwggKiMBwGCiqGSIb3DQEMAQMwDgQIsmZiC1NgMy0CAggABIICgPIX4vSfyjadQYb26qGVcuC3/JCw0rmTCatb1Va4Fxy+FSgwDkdj33Hka2l9/rkKvT3oCJ1mYSZC4lddJFhggOyeZumHxWKThMVtlV0gWyvOLEEXtpXKhhwsvG8TIy7V3WQQ/b3KaNpPToFu0jbxNSBFlJ9L8fONmovpwvrarrEVsu4FsMiBcKIm2TulChmAyLRrM6X108uS4LfwRlTkOnS2esyg0v2RVDM1zXCZzQOqKKcH4OpJgMZ8PUb5lJDJs6PIFWT69iVWMX6RzCuPHI0W8Nh/FFS7fkugr3oipccOqha867/eWTHTHESG1kH6tvIo2Ig8aSQVhLMI5Fpe4o/x7fZbItywyXi1cCKig31mxo5i1JIPxlgwb+YzjUEe0c2SUVAVcqZvScnG5lYDCnSFaL798TqNdIeJv9p9Ja6sEHTE5T6RoIx2Pa3InWniqLEVNl5Pr3v0v7EfFpLvIdhoKA9iz42dMHzjpl+t5bBRXPq5dgzIkyt+4FsHjDTwNgqI73aOv2hgJnaJqq77/bXxo0BWxvR3uR7P1PCIaSgFcyl19my8MVwhQ0+6AbEi1FvRzvjxLxmn/DGbG05fHI3h+rsPdJfJ2hie3+rjFldhuQMaVRzIa3XApeM+N9nVhHQBRKWRiW475cCeCwSHwksGT0KAV2XmYG6RMLLYe31LE0gnB2MGVQRki0b4hwwKABooikf38oye7Md8kl1HoGBhI6PXGHYP/LZZkGCa+KexALsXDbsaSLAn7ePvq7GvPItkQqwPaeNhMmff1qWJmv+1078WZMCFT5tvxOT7t0ncYFExxlyAY5bZQ5oBorEuYudsRxtWZWyfphph6XyjTPQxJTAjBgkqhkiG9w0BCRUxFgQUpnAlOBUFeBXlDqEuL+KojyYeg0gwLTAhMAkGBSsOAwIaBQAEFCi8UFAxNepJD90R2kLkxBT3qr7dBAgjSYnUXEDcwQ==");
        }
    }
}
