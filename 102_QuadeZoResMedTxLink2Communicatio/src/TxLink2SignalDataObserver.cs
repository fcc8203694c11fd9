using System;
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
        /// Connects first, then loops until cancellation is requested, handing each received buffer
        /// to the callback.
        /// </summary>
        public async Task Start(Action<byte[]> dispatchDataAction, CancellationToken cancellationToken)
        {
            await WebSocket.ConnectAsync(WebSocketServerUri, cancellationToken);
            do
            {
                // A fresh buffer is allocated on every pass, so the callback may keep the array it
                // is given. The buffer is always 4096 bytes, and the part after the received
                // message is not trimmed.
                var result = new byte[4096];
                await WebSocket.ReceiveAsync(new ArraySegment<byte>(result), cancellationToken);
                dispatchDataAction(result);
            }
            while (!cancellationToken.IsCancellationRequested);
        }
    }
}
