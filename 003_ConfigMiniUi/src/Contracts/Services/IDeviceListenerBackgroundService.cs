/*
 * Contract exposing a read-only IDeviceListener instance from a background service.
 */
using Lorvitor.ComponentModel;
namespace ConfigMiniUi.Contracts.Services;

public interface IDeviceListenerBackgroundService
{
    IDeviceListener Listener { get;}
}
