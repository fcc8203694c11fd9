// Written from its callers: the SDM's UDP discovery ("SDMS" broadcast to port 68, each monitor answers).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Lorvitor.ComponentModel;
using BraneRix.Devices.SentecDevices;

// in the global namespace, beside its caller SentecDeviceListener; a monitor found is reached by its IP address (Lan)
public static class SentecNetworkCommunication
{
    public static int DiscoveryPort = 68;

    public static IEnumerable<DeviceInformation> GetScannedDevices()
    {
        var found = new List<DeviceInformation>();
        using (var udp = new UdpClient(0) { EnableBroadcast = true })
        {
            udp.Client.ReceiveTimeout = 1000;
            var query = Encoding.ASCII.GetBytes("SDMS");
            udp.Send(query, query.Length, new IPEndPoint(IPAddress.Broadcast, DiscoveryPort));
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var answer = Encoding.ASCII.GetString(udp.Receive(ref from)).Trim();
                    var info = new DeviceInformation { Id = SentecConstants.DEVICE_TYPE_ID, Name = SentecConstants.DEVICE_NAME, Serial = answer, ConnectionType = ConnectionType.Lan };
                    info.Properties["IPAddress"] = from.Address.ToString();
                    found.Add(info);
                }
            }
            catch (SocketException) { }
        }
        return found;
    }
}
