/*
 * Snapshot of one network interface: its MAC string, operational status, interface type and USB
 * flag. The setters are private, so the values are fixed at construction. The selector filters and
 * orders adapters by these values.
 */
using System.Net.NetworkInformation;

namespace BraneRix.Licensing
{
	public class NetworkAdapter
	{
		private string _mac;

		private OperationalStatus _opStatus;

		private NetworkInterfaceType _networkInterfaceType;

		private bool _isUSB;

		public NetworkAdapter(string mac, OperationalStatus operationalStatus, NetworkInterfaceType networkInterfaceType, bool isUSB)
		{
			this.MACAddress = mac;
			OperationalStatus = operationalStatus;
			NetworkInterfaceType = networkInterfaceType;
			IsUSB = isUSB;
		}

		public string MACAddress
		{
			get
			{
				return _mac;
			}
			private set
			{
				_mac = value;
			}
		}

		public OperationalStatus OperationalStatus
		{
			get
			{
				return _opStatus;
			}
			private set
			{
				_opStatus = value;
			}
		}

		public NetworkInterfaceType NetworkInterfaceType
		{
			get
			{
				return _networkInterfaceType;
			}
			private set
			{
				_networkInterfaceType = value;
			}
		}

		public bool IsUSB
		{
			get
			{
				return _isUSB;
			}
			private set
			{
				_isUSB = value;
			}
		}
	}
}
