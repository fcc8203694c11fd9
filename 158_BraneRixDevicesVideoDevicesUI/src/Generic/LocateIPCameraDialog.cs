// Written from its callers: the dialog GenericVideoPropetiesPage opens to find an IP camera on the network,
// from its caller (SelectedCamera: the camera's UPnP description with its address). It sends the program's UPnP search
// on each network adapter, as Devices does, fetches each answering device's description and lists the devices.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.Network;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
	public class LocateIPCameraDialog : Form
	{
		private readonly ListBox _cameras = new ListBox { Dock = DockStyle.Fill };
		private readonly List<IUPnPDescription> _found = new List<IUPnPDescription>();

		public LocateIPCameraDialog()
		{
			Text = "IP camera";
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(_cameras);
			Controls.Add(ok);
			AcceptButton = ok;
			Load += async (s, e) =>
			{
				foreach (var camera in await Task.Run(() => Search()))
				{
					_found.Add(camera);
					_cameras.Items.Add(camera.DeviceFriendlyName + " (" + camera.IPAddress + ")");
				}
			};
		}

		public IUPnPDescription SelectedCamera => _cameras.SelectedIndex >= 0 ? _found[_cameras.SelectedIndex] : null;

		private static List<IUPnPDescription> Search()
		{
			var found = new List<IUPnPDescription>();
			foreach (var adapter in NetworkUtilities.GetNetworkAdapters(null))
			{
				var broadcast = NetworkUtilities.GetBroadcastAddress(adapter);
				if (broadcast == null || IPAddress.IsLoopback(broadcast))
					continue;
				using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { EnableBroadcast = true, ReceiveTimeout = Lorvitor.ComponentModel.Constants.Settings.UPnPTimeout })
				{
					socket.SendTo(NetworkUtilities.GetUPnPDiscoveryAsByteArray(), new IPEndPoint(broadcast, 1900));
					var buffer = new byte[4096];
					try
					{
						while (true)
						{
							var response = UPnPSearchResponse.Parse(Encoding.UTF8.GetString(buffer, 0, socket.Receive(buffer)));
							IUPnPDescription description = null;
							try { description = response == null ? null : UPnPDescription.Parse(HTTPUtilities.HTTPRequest(response.Location, 3000)); }
							catch (Exception) { }
							if (description == null)
								continue;
							description.IPAddress = NetworkUtilities.IPAddressFromURL(response.Location);
							found.Add(description);
						}
					}
					catch (SocketException) { }
				}
			}
			return found;
		}
	}
}
