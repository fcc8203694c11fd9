using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace BraneRix.DataEngine.Network
{
	/// <summary>
	/// Static class containing utility methods for network communication.
	/// </summary>
    public static class NetworkUtilities
    {
		/// <summary>
		/// Returns an array of the available network adapters.
		/// </summary>
		/// <param name="deviceAdapter"></param>
		/// <returns></returns>
        public static NetworkInterface[] GetNetworkAdapters(string deviceAdapter)
        {
            List<NetworkInterface> adapters = new List<NetworkInterface>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up && 
					ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                )
                {
                    // Only Ethernet adapters that are up and support multicast qualify; an empty
                    // deviceAdapter accepts every such adapter, otherwise only the one whose Id
                    // matches, ignoring case.
                    if (ni.SupportsMulticast && (string.IsNullOrEmpty(deviceAdapter) || string.Compare(deviceAdapter, ni.Id, StringComparison.CurrentCultureIgnoreCase) == 0))
                    {
                        adapters.Add(ni);
                    }
                }
            }

            return adapters.ToArray();
        }


		/// <summary>
		/// Gets the broadcast address specific to the adapter given.
		/// </summary>
		/// <param name="adapter">The adapter that sends the data.</param>
		/// <returns>The IP address of the broadcasting device.</returns>
        public static IPAddress GetBroadcastAddress(NetworkInterface adapter)
        {
            IPAddress[] list = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            foreach (IPAddress ip in list)
            {
                if (IPAddress.IsLoopback(ip))
                    continue;

                foreach (UnicastIPAddressInformation ui in adapter.GetIPProperties().UnicastAddresses)
                {
                    // Only addresses that both resolve to this host and are bound to the adapter
                    // are considered, compared as text.
                    if (ui.Address.ToString().Equals(ip.ToString()))
                    {
                        try
                        {
                            // IPv6 entries either fail here or get a null result and are passed
                            // over, and the next address is tried.
                            string mask = ui.IPv4Mask.ToString();
                            string broadcast = GetBroadcastAddress(ip.ToString(), mask);

                            if (!String.IsNullOrEmpty(broadcast))
                                return IPAddress.Parse(broadcast);
                        }
                        catch {
                        }
                    }
                }
            }

            return null;
        }
        public static IPAddress GetAddress(NetworkInterface adapter)
        {
            IPAddress[] list = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            foreach (IPAddress ip in list)
            {
                if (IPAddress.IsLoopback(ip))
                    continue;

                foreach (UnicastIPAddressInformation ui in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (ui.Address.ToString().Equals(ip.ToString()))
                    {
                        try
                        {
                            // Text without a colon picks the first IPv4 address, skipping IPv6
                            // ones.
                            if (!ip.ToString().Contains(":"))
                                return ip;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return null;
        }

        private static string GetBroadcastAddress(string sIPAddress, string subnetMask)
        {
            // Don't attempt to divide IPv6 addresses (Caused array out of bounds)
            if (sIPAddress.Contains(":"))
                return null;

            IPAddress ipAdress = IPAddress.Parse(sIPAddress);
            IPAddress subnet = IPAddress.Parse(subnetMask);
            byte[] ipAdressBytes = ipAdress.GetAddressBytes();
            byte[] subnetMaskBytes = subnet.GetAddressBytes();

            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            }
            return new IPAddress(broadcastAddress).ToString();
        }

        public static byte[] GetUPnPDiscoveryAsByteArray()
        {
            // SSDP message lines must stay flush-left and end with a blank line, because the
            // verbatim string carries them unchanged onto the wire.
            string discovery = @"M-SEARCH * HTTP/1.1
HOST: 239.255.255.250:1900
ST:upnp:rootdevice
MAN:""ssdp:discover""
MX:3

";
            return Encoding.UTF8.GetBytes(discovery);
        }

        /// <summary>
        /// Parses an IP Address from a URL that may contain address and port numbers. If the item parsed is a valid IP Address it will be returned.
        /// </summary>
        /// <param name="url">The url to parse the IP Address from.</param>
        /// <returns>An IP Address that is valid, otherwise IPAddress.None is returned.</returns>
        public static IPAddress IPAddressFromURL(string url)
        {
            Match m = Regex.Match(url, @"\b(?:\d{1,3}\.){3}\d{1,3}\b");
            IPAddress ip = IPAddress.None;

            if (m.Success)
            {
                IPAddress.TryParse(m.Value, out ip);
            }

            return ip;
        }

        /// <summary>
        /// Parses a UPnP domain usn from the string given.
        /// </summary>
        /// <param name="udnString"></param>
        /// <returns></returns>
        public static string ParseUUID(string udnString)
        {
            int start = udnString.IndexOf("uuid:", StringComparison.CurrentCultureIgnoreCase);
            int end = udnString.IndexOf("::");
            if (start >= 0 && end >= 0)
            {
                // Skips the five characters of the "uuid:" prefix and takes the text up to "::",
                // as in "uuid:abc::x", which gives "abc".
                return udnString.Substring(start + 5, end - start - 5);
            }
            else
            {
                return udnString;
            }
        }
    }
}
