/*
 * Lists the system's network interfaces as NetworkAdapter snapshots. Each physical address becomes
 * hyphen-separated hex through BitConverter. Each interface is checked for USB against a device
 * list that is queried through WMI once per call and shared by all interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using log4net;
using BraneRix.Licensing;
using System.Management;

namespace BraneRix.Licensing
{
	public class NetworkInterfaceWrapper : INetworkInterfaceWrapper
	{
		private static ILog logger;

		public NetworkInterfaceWrapper()
		{
		}

		static NetworkInterfaceWrapper()
		{
			NetworkInterfaceWrapper.logger = log4net.LogManager.GetLogger(typeof(NetworkInterfaceWrapper));
		}

		public List<NetworkAdapter> GetAllNetworkInterfaces()
		{
			List<NetworkAdapter> networkAdapters = new List<NetworkAdapter>();
			List<USBDeviceInfo> usbs = USBDeviceInfoFunctions();
			NetworkInterface.GetAllNetworkInterfaces().ToList<NetworkInterface>().ForEach((NetworkInterface @interface) => {
					// For example, bytes 0x00 and 0x1A give "00-1A". An interface with no physical
					// address gives an empty string.
					string str = BitConverter.ToString(@interface.GetPhysicalAddress().GetAddressBytes());
					networkAdapters.Add(new NetworkAdapter(str, @interface.OperationalStatus, @interface.NetworkInterfaceType, @interface.IsUSB(usbs)));
			});
			return networkAdapters;
		}

		/// <summary>
		/// Any exception is logged, and the devices gathered so far are returned, possibly none.
		/// Every interface is then checked against that partial list.
		/// </summary>
		private static List<USBDeviceInfo> USBDeviceInfoFunctions()
		{
			List<USBDeviceInfo> uSBDeviceInfos = new List<USBDeviceInfo>();
			try
			{
				ManagementObjectCollection instances = null;
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringDecoder.ResolveString(-1565765427)))
				{
					instances = searcher.Get();
				}
				foreach (ManagementBaseObject instance in instances)
				{
					uSBDeviceInfos.Add(new USBDeviceInfo((string)instance.GetPropertyValue("DeviceID"), (string)instance.GetPropertyValue("PNPDeviceID"), (string)instance.GetPropertyValue("Description")));
				}
				// The collection is disposed only after all device properties have been copied
				// out.
				instances.Dispose();
			}
			catch (System.Exception exception)
			{
				NetworkInterfaceWrapper.logger.Error("Failed to obtain USB Device Info", exception);
			}
			return uSBDeviceInfos;
		}
	}
}
