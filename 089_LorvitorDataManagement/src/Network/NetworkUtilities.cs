/*
 * Selects network adapters, finds their addresses and parses small strings from network replies.
 * GetNetworkAdapters filters the machine's interfaces, and its results can be passed to GetAddress
 * or GetBroadcastAddress. Both of those match the host's DNS addresses against the adapter's
 * unicast addresses by comparing their text forms. The private overload computes a broadcast
 * address from an address and a mask. IPAddressFromURL backs ValidIpAddress. The class keeps no
 * state, so its methods may be called in any order.
 */
using SystemUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;

namespace Lorvitor.DataManagement.Network
{
    public static class NetworkUtilities
    {
        /// <summary>
        /// Returns an empty array when no interface qualifies. A null or empty deviceAdapter means
        /// no filtering by adapter.
        /// </summary>
        public static NetworkInterface[] GetNetworkAdapters(string deviceAdapter)
        {
            var validAdapters = new List<NetworkInterface>();

            var devices = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var adapter in devices)
            {
                // Only interfaces that are up, are Ethernet and support multicast are kept.
                if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
#pragma warning disable 0219
                    bool ignoreThis = adapter.SupportsMulticast;
#pragma warning restore 0219
                    if (!adapter.SupportsMulticast)
                        continue;

                    // The adapter Id is compared ignoring case under the current culture. A
                    // non-empty deviceAdapter therefore selects at most the interfaces whose Id
                    // matches it.
                    if (string.IsNullOrEmpty(deviceAdapter) || string.Compare(deviceAdapter, adapter.Id, StringComparison.CurrentCultureIgnoreCase) == 0)
                        validAdapters.Add(adapter);
                }
            }

            return validAdapters.ToArray();
        }

        /// <summary>
        /// Returns the broadcast address for the first non-loopback host address that belongs to
        /// this adapter and yields one. Returns null when no address does.
        /// </summary>
        public static IPAddress GetBroadcastAddress(NetworkInterface adapter)
        {
            foreach (var address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (IPAddress.IsLoopback(address))
                    continue;              // this ip address is internal, keep looking...

                foreach (var info in adapter.GetIPProperties().UnicastAddresses)
                {
                    // this ip address match for this net adapter

                    if (info.Address.ToString().Equals(address.ToString()))
                    {
                        // IPv4Mask or parsing can throw for some unicast entries. The empty catch
                        // moves on to the next candidate instead of failing the whole lookup.
                        try
                        {
                            var subnetMask = info.IPv4Mask.ToString();
                            var broadcastAddress = GetBroadcastAddress(address.ToString(), subnetMask); // GetBroadcastAddress can return a null IPAddress, but that's okay...

                            if (!string.IsNullOrEmpty(broadcastAddress))
                                return IPAddress.Parse(broadcastAddress);
                        }
                        catch
                        {
                            // GetBroadcastAddress may fail - just keep on going
                        }
                    }
                }
            }

            // Reached when the adapter shares no usable address with the host's DNS entry.
            return null;
        }

        /// <summary>
        /// Uses the same host-to-adapter matching as GetBroadcastAddress. It returns the first
        /// matching address whose text lacks the looked-up substring, or null.
        /// </summary>
        public static IPAddress GetAddress(NetworkInterface adapter)
        {
            foreach (var address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (IPAddress.IsLoopback(address))
                    continue;              // this ip address is internal, keep looking...

                foreach (var info in adapter.GetIPProperties().UnicastAddresses)
                {
                    // this ip address match for this net adapter

                    if (info.Address.ToString().Equals(address.ToString()))
                    {
                        try
                        {
                            if (!address.ToString().Contains(StringLookup.Get(-1875508547)))
                                return address;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>Calulates the BroadcastAddress for a given ip address and sub net mask </summary>
        static string GetBroadcastAddress(string address, string subnet)
        {
            // Addresses containing the looked-up substring yield null. The callers treat null as
            // "no broadcast address".
            if (address.Contains(StringLookup.Get(-1875508547)))
                return null;

            var addressIp = IPAddress.Parse(address);
            var subnetIp = IPAddress.Parse(subnet);

            var ipAdressBytes = addressIp.GetAddressBytes();
            var subnetMaskBytes = subnetIp.GetAddressBytes();

            // A mask from a different address family would give a different byte count, so the
            // bitwise step below cannot pair the bytes.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException(StringLookup.Get(-1875508555));

            var broadcastAddress = new byte[ipAdressBytes.Length];

            for (var i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            }

            return new IPAddress(broadcastAddress).ToString();
        }

        /// <summary>
        /// The message comes from a single looked-up string. UTF8Encoding.GetBytes emits no
        /// byte-order mark.
        /// </summary>
        public static byte[] GetUPnPDiscoveryAsByteArray()
        {
            var sb = new StringBuilder();

            sb.Append(StringLookup.Get(-1875508624));

            // Return UTF8 encoding
            return new UTF8Encoding().GetBytes( sb.ToString() );
        }

        /// <summary>
        /// Returns IPAddress.None when the pattern finds nothing in the url.
        /// </summary>
        public static IPAddress IPAddressFromURL(string url)
        {
            var m = Regex.Match(url, StringLookup.Get(-1875508764));

            var ip = IPAddress.None;
            if (m.Success)
            {
                IPAddress.TryParse(m.Value, out ip);
            }

            return ip;
        }

        /// <summary>
        /// Only the first start marker, searched ignoring case, and the first end marker are used.
        /// </summary>
        public static string ParseUUID(string udnString)
        {
            var udnStart = udnString.IndexOf(StringLookup.Get(-1875508839), StringComparison.CurrentCultureIgnoreCase);
            var udnEnd = udnString.IndexOf(StringLookup.Get(-1875508819));

            // Skips a 5-character prefix and takes the text up to the end marker. If either
            // marker is missing, the input comes back unchanged.
            return udnStart >= 0 && udnEnd >= 0 ? udnString.Substring(udnStart + 5, udnEnd - udnStart - 5) : udnString;
        }

        /// <summary>
        /// Null or empty input is rejected before any regex work is done.
        /// </summary>
        public static bool ValidIpAddress(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            var ipAddress = IPAddressFromURL(url);

            return !Equals(ipAddress, IPAddress.None);
        }
    }
}
