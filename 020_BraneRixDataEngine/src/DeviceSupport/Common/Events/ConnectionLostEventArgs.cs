/*
 * Carries no data; raising the event is itself the notice that the connection was lost.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;

    public class ConnectionLostEventArgs : EventArgs
    {
    }
}
