/*
 * Device that passes on serialized packages through the RelayData event.
 */
using System;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    public interface IOnlineRelayDevice
    {
        event EventHandler<EventArgs<SerializedPackage>> RelayData;
    }
}
