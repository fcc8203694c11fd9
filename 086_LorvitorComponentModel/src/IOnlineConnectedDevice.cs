/*
 * Device that raises an event when its online connection is lost.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public interface IOnlineConnectedDevice
    {
        event EventHandler<OnlineConnectionLostEventArgs> ConnectionLost;
    }
}
