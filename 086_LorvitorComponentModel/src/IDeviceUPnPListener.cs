/*
 * Receives a found UPnP device's address, description and search response.
 */
using System.Net;

namespace Lorvitor.ComponentModel
{
    public interface IDeviceUPnPListener
    {
        void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response);
    }
}
