using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.DeviceFrameworkCore
{
    /// <summary>
    /// A pump that moves a device's bytes between its transport and the Dispatcher (DataPump, DoubleChannelDatapump,
    /// UDP and TxLink pumps): the members the Dispatcher and the parent devices call.
    /// </summary>
    public interface IDataPump : IDisposable
    {
        event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost;
        int DeviceInstanceId { get; }
        Dispatcher Dispatcher { get; set; }
        TimeSpan DataTimeout { get; set; }
        TimeSpan DataStreamNotStartedTimeout { get; set; }
        void Start();
        void Stop();
        void Write(byte[] data);
        void CheckConnection();
    }
}
