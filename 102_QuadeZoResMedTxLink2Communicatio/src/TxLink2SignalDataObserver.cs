using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeZo.ResMedTxLink2Communication {
    public class TxLink2SignalDataObserver : TxLink2DataObserver
    {
        /// <summary>
        /// The relative "HmiData" path is passed to the base class along with the device address.
        /// </summary>
        public TxLink2SignalDataObserver(string ipAddress)
            : base(ipAddress, new Uri("HmiData", UriKind.Relative))
        {
        }

        /// <summary>
        /// Connects first, then loops until cancellation or a Close message, handing each whole
        /// received message to the callback.
        /// </summary>
        public async Task Start(Action<byte[]> dispatchDataAction, CancellationToken cancellationToken)
        {
            await WebSocket.ConnectAsync(WebSocketServerUri, cancellationToken);
            do
            {
                // A fresh buffer is allocated on every pass, so the callback may keep the array it
                // is given. Fragments are gathered until the end of the message, and the array
                // holds only the received bytes.
                var result = new byte[4096];
                var message = new MemoryStream();
                WebSocketReceiveResult received;
                do
                {
                    received = await WebSocket.ReceiveAsync(new ArraySegment<byte>(result), cancellationToken);
                    message.Write(result, 0, received.Count);
                }
                while (!received.EndOfMessage && received.MessageType != WebSocketMessageType.Close);
                if (received.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                dispatchDataAction(message.ToArray());
            }
            while (!cancellationToken.IsCancellationRequested);
        }
    }
}
