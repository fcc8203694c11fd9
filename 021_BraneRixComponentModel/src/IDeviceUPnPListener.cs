/*
 * Receives UPnP discovery results: the device address, its description and the search response.
 */
#region Namespaces

using System.Net;

#endregion

namespace BraneRix.ComponentModel
{
	public interface IDeviceUPnPListener
	{
		void OnUPnPDeviceFound(IPAddress address, IUPnPDescription description, IUPnPSearchResponse response);
	}
}
