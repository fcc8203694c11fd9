/*
 * Holds one client WebSocket for a TxLink2 endpoint, carrying the client certificate, which
 * derived observers use to talk to the device.
 */
using System;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;

namespace QuadeZo.ResMedTxLink2Communication {
    public abstract class TxLink2DataObserver : IDisposable {
        protected readonly Uri WebSocketServerUri;
        protected readonly ClientWebSocket WebSocket;

        protected TxLink2DataObserver(
            string ipAddress,
            Uri endPointUri
        ) {
            // Prefix, ipAddress and port are joined as plain strings, so a result that is not an
            // absolute URI makes this constructor throw.
            var baseUri = new Uri(ResMedTxLink2Communication.TxLink2WebSocketApiIpAddress + ipAddress + ResMedTxLink2Communication.TxLink2WebSocketApiPort);
            WebSocketServerUri = new Uri(baseUri, endPointUri);
            WebSocket = new ClientWebSocket();
            X509Certificate2 clientCertificate = ResMedTxLink2Communication.GetClientCertificate();
            // Socket options can only be changed before the socket connects, so the certificate is
            // added here.
            WebSocket.Options.ClientCertificates.Add(clientCertificate);
        }

        public void Dispose() {
            if (WebSocket != null) {
                if (WebSocket.State == WebSocketState.Open) {
                    WebSocket.Dispose();
                }
            }
        }
    }
}
