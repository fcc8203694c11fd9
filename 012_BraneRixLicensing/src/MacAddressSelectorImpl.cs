/*
 * Turns the machine's network interfaces into an ordered MAC address list. Loopback and tunnel
 * interfaces, and addresses of four characters or fewer, are skipped. The rest are grouped as
 * wired, then wireless, then USB. The type parameter supplies the interface source and is created
 * with new().
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.Licensing;

namespace BraneRix.Licensing
{
	public class MacAddressSelectorImpl<T>
		where T : INetworkInterfaceWrapper, new()
	{
		public MacAddressSelectorImpl()
		{
		}

		public MacAddresses GetMACAddresses()
		{
			List<string> strs;
			List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();
			List<NetworkAdapter> networkAdapters1 = new List<NetworkAdapter>();
			List<NetworkAdapter> networkAdapters2 = new List<NetworkAdapter>();
			INetworkInterfaceWrapper local = new T();
			foreach (NetworkAdapter allNetworkInterface in local.GetAllNetworkInterfaces())
			{
				bool networkInterfaceType = (allNetworkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback || allNetworkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Tunnel ? false : true);
				// An interface with no physical address yields an empty string and is dropped
				// here.
				if (!networkInterfaceType || allNetworkInterface.MACAddress.Length <= 4)
				{
					continue;
				}
				// USB is tested first, so a USB wireless adapter goes into the USB group, which is
				// listed last.
				if (allNetworkInterface.IsUSB)
				{
					networkAdapters2.Add(allNetworkInterface);
				}
				else if (allNetworkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
				{
					networkAdapters1.Add(allNetworkInterface);
				}
				else
				{
					networkAdapters.Add(allNetworkInterface);
				}
			}
			strs = new List<string>();
			strs.AddRange(GetAdaptersMACAddresses(networkAdapters));
			strs.AddRange(GetAdaptersMACAddresses(networkAdapters1));
			strs.AddRange(GetAdaptersMACAddresses(networkAdapters2));
			return new MacAddresses(strs.ToArray());
		}

		private IEnumerable<string> GetAdaptersMACAddresses(List<NetworkAdapter> type)
		{
			// Within a group, adapters sort by the OperationalStatus enum value, so Up (1) comes
			// before Down (2), then by MAC string.
			return type.OrderBy<NetworkAdapter, System.Net.NetworkInformation.OperationalStatus>(adapter => adapter.OperationalStatus).ThenBy<NetworkAdapter, string>(adapter => adapter.MACAddress).Select<NetworkAdapter, string>(adapter => adapter.MACAddress);
		}
	}
}
