/*
 * Connects a TcpClient to the given host and port at once and hands back its NetworkStream.
 */
using System.IO;
using System.Net.Sockets;

namespace QuadeZo.QuadeZo.C1
{
    public class NetworkStreamProvider : IStreamProvider
    {

        public Stream GetStream(string ipAddress, int port)
        {
            var tcpClient = new TcpClient(ipAddress, port);
            return tcpClient.GetStream();
        }
    }
}
