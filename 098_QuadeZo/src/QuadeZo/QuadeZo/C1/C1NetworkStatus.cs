/*
 * Holds the C1's network settings read from a JSON status reply. FromJson walks data.Network for
 * the client settings and its DHCPServer child for the address pool, parses each address text with
 * IPAddress.Parse and passes everything to the full constructor, whose private setters leave all
 * but ReturnCode and MacAddress read-only. Any failure while parsing is logged with the raw reply
 * and gives null. The ReturnCode-only constructor leaves every setting at its default, which
 * IsEmpty reports as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using Newtonsoft.Json.Linq;

namespace QuadeZo.QuadeZo.C1
{
    public class C1NetworkStatus
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof(C1NetworkStatus));

        #endregion

        public C1NetworkStatus(ReturnCode returnCode)
        {
            ReturnCode = returnCode;
        }

        /// <summary>
        /// ReturnCode is not set here and keeps its type's default value.
        /// </summary>
        public C1NetworkStatus(bool dhcpClient, IPAddress ipAddress, IPAddress subnetMask, IPAddress defaultGateway, bool dhcpServerEnabled, List<IPAddress> dnsServerses, int poolOffset,
        int poolSize, int leaseTimeSeconds, string macAddress)
        {
            SetDhcpClient(dhcpClient);
            SetIpAddress(ipAddress);
            SetSubnetMask(subnetMask);
            SetDefaultGateway(defaultGateway);
            SetDhcpServerEnabled(dhcpServerEnabled);
            SetDnsServers(dnsServerses);
            SetPoolOffset(poolOffset);
            SetPoolSize(poolSize);
            SetLeaseTime(leaseTimeSeconds);
            MacAddress = macAddress;
        }

        public ReturnCode ReturnCode { get; set; }

        public bool DhcpClient { get; private set; }
        private void SetDhcpClient(bool value)
        {
            DhcpClient = value;
        }

        public IPAddress IpAddress { get; private set; }
        private void SetIpAddress(IPAddress value)
        {
            IpAddress = value;
        }

        public IPAddress SubnetMask { get; private set; }
        private void SetSubnetMask(IPAddress value)
        {
            SubnetMask = value;
        }

        public IPAddress DefaultGateway { get; private set; }
        private void SetDefaultGateway(IPAddress value)
        {
            DefaultGateway = value;
        }

        public bool DHCPServerEnabled { get; private set; }
        private void SetDhcpServerEnabled(bool value)
        {
            DHCPServerEnabled = value;
        }

        public List<IPAddress> DNSServers { get; private set; }
        private void SetDnsServers(List<IPAddress> value)
        {
            DNSServers = value;
        }

        public int PoolOffset { get; private set; }
        private void SetPoolOffset(int value)
        {
            PoolOffset = value;
        }

        public int PoolSize { get; private set; }
        private void SetPoolSize(int value)
        {
            PoolSize = value;
        }

        public int LeaseTime { get; private set; }
        private void SetLeaseTime(int value)
        {
            LeaseTime = value;
        }

        public string MacAddress { get; set; }

        /// <summary>
        /// DHCPClientEnabled, IPAddress, SubnetMask and MacAddress are required: a missing key, or
        /// an address text that IPAddress.Parse rejects, throws inside the try, so callers get null
        /// and never a partial object.
        /// </summary>
        public static C1NetworkStatus FromJson(string json)
        {
            try
            {
                var jsonData = JObject.Parse(json);
                var firstData = jsonData["data"]["Network"];
                bool dhcpClient = (bool)firstData["DHCPClientEnabled"];
                IPAddress ipAddress = IPAddress.Parse(firstData["IPAddress"].Value<string>());
                IPAddress subnetMask = IPAddress.Parse((string)firstData["SubnetMask"]);
                string macAddress = firstData["MacAddress"].Value<string>();
                IPAddress defaultGateway = null;
                // DefaultGateway is optional: if it is absent, JSON null or blank text, the
                // gateway stays null instead of the parse failing.
                var defaultGatewayToken = firstData["DefaultGateway"];
                if (defaultGatewayToken != null && !string.IsNullOrWhiteSpace((string)defaultGatewayToken))
                {
                    defaultGateway = IPAddress.Parse((string)defaultGatewayToken);
                }
                var dnsServers = new List<IPAddress>();
                // Every entry must parse as an address, so one bad entry such as an empty string
                // fails the whole reply; an empty array gives an empty list.
                firstData["DNSServers"].Values<string>().ToList().ForEach(d => dnsServers.Add(IPAddress.Parse(d)));

                var secondData = firstData["DHCPServer"];
                bool dhcpServerEnabled = (bool)secondData["Enabled"];
                // PoolOffset, PoolSize and LeaseTimeSeconds must convert to int, or the parse
                // fails and null is returned.
                int poolOffset = secondData["PoolOffset"].Value<int>();
                int poolSize = secondData["PoolSize"].Value<int>();
                int leaseTime = secondData["LeaseTimeSeconds"].Value<int>();
                return new C1NetworkStatus(dhcpClient, ipAddress, subnetMask, defaultGateway, dhcpServerEnabled, dnsServers, poolOffset, poolSize, leaseTime, macAddress);
            }
            catch (Exception exc)
            {
                Log.Error("Could not parse network status from json.", exc);
                Log.ErrorFormat("Json: {0}", json);
            }
            return null;
        }

        public bool IsEmpty => !DhcpClient && (IpAddress == null || IPAddress.Parse("0.0.0.0").Equals(IpAddress));
    }
}
