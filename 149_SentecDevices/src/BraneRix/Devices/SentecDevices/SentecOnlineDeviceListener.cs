/*
 * Finds devices on the network by broadcasting a fixed-format request on each configured adapter.
 * Well-formed replies become SentecOnlineDevice instances, which are announced through
 * DeviceAdded. Scan calls LocateDevice once per broadcast address, and GetSendBuffer puts the
 * local reply port into the request. The volume and removal callbacks do nothing, and
 * DeviceRemoved is not raised in this class.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using BraneRix.ComponentModel;
using BraneRix.DataEngine.Network;

namespace BraneRix.Devices.SentecDevices
{
	internal class SentecOnlineDeviceListener : IDeviceListener
	{

		#region IDeviceListener Members

		public DeviceListenerCaps ListensTo
		 {
			get{ return DeviceListenerCaps.Network;}
		}
		public event EventHandler<DeviceEventArgs> DeviceAdded;
		public event EventHandler<DeviceEventArgs> DeviceRemoved;

		public void OnVolumeAdded(string volumeName)
		{}

		public void OnVolumeRemoved(string volumeName)
		{}

		public void Scan()
		{
			var nics = NetworkUtilities.GetNetworkAdapters(Constants.Settings.DeviceNetworkAdapter);
			// An exception for one adapter is swallowed, so the remaining adapters are still
			// probed.
			foreach (var nic in nics) 
			{
				try
				{
					LocateDevice(NetworkUtilities.GetBroadcastAddress(nic));	
				}

				catch (Exception)
				{ }
			}
		}

		#endregion

		private void LocateDevice(IPAddress address)
		{
			// With no subscriber the probe is not sent, since found devices could not be reported.
			if (DeviceAdded == null)
				return;

			// Port 0 lets the system choose a free local port; that port number is read back and
			// written into the request.
			var udpClient = new UdpClient(0);
			udpClient.EnableBroadcast = true;
			var port = ((IPEndPoint) udpClient.Client.LocalEndPoint).Port;
			var broadcastAddress = new IPEndPoint(address, 68);
			var sendBuffer = GetSendBuffer((ushort) port);

			udpClient.Send(sendBuffer, sendBuffer.Length, broadcastAddress);

			var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
			// Replies are read only after a fixed one-second wait, and the loop reads just what is
			// already queued.
			Thread.Sleep(1000);

			while (udpClient.Available > 0)
			{
				try
				{
					var recvBuffer = udpClient.Receive(ref remoteEndPoint);
					if (recvBuffer == null || recvBuffer.Length <= 22)
						continue;

					var ipAddress = remoteEndPoint.Address;

					var identification = Encoding.ASCII.GetString(recvBuffer);
					if (!identification.StartsWith("SenTec"))
						continue;

					var items = identification.Split(new[] { '=' } );
					if (items.Length != 2)
						continue;

					// The last six characters before '=' are the serial and the rest is the name:
					// a 15-character part gives a name of its first 9 characters and a serial of
					// its last 6.
					var name = items[0].Substring(0, items[0].Length - 6);
					var serial = items[0].Substring(name.Length, 6);

					var modelType = items[1].Split(new[] {':'});
					var rx = string.Empty;
					var model = string.Empty;

					// A reply whose text after '=' does not split into exactly two parts on ':' is
					// dropped without raising DeviceAdded.
					if (modelType.Length == 2)
					{
						rx = modelType[0].Trim();
						model = modelType[1].Trim();
						
						var device = new SentecOnlineDevice(name, serial, rx, model);
						DeviceAdded(this, new DeviceEventArgs(device));
					}
				}
				catch
				{}
			}	
			udpClient.Close();
		}

		private bool TestHeader (byte[] data)
		{
			var header = new byte[] { 0xEE, 0xFE, 0x005, 0x000, 0xA1, 0x000 };

			for (var loop = 0; loop < header.Length; loop++)
			{
				if (header[loop] != data[loop])
					return false;
			}
			return true;
		}
		
		private byte[] GetSendBuffer (ushort portNumber)
		{
			var buffer = new byte[248];

			buffer[0] = 0x002;
			buffer[1] = 0x001;
			buffer[2] = 0x006;
			buffer[236] = 0x53;
			buffer[237] = 0x44;
			buffer[238] = 0x4D;
			buffer[239] = 0x53;
			buffer[240] = 0x001;
			buffer[241] = 0x001;
			// The port is written big-endian into bytes 244 and 245: 50000 (0xC350) gives 0xC3,
			// then 0x50.
			buffer[244] = (byte) ((portNumber & 0x0FF00) >> 8);
			buffer[245] = (byte) (portNumber & 0x0FF);

			return buffer;
		}

		public void OnDeviceRemoved(IDevice device)
		{}
	}
}
