/*
 * Declares a source that returns the network adapters as a list of NetworkAdapter items.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace BraneRix.Licensing
{
  public interface INetworkInterfaceWrapper
  {
    List<NetworkAdapter> GetAllNetworkInterfaces();
  }
}
