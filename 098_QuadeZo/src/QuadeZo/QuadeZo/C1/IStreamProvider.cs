/*
 * Abstracts opening a Stream to a network endpoint given by IP address and port.
 */
using System.IO;

namespace QuadeZo.QuadeZo.C1
{
    public interface IStreamProvider
    {
        Stream GetStream(string ipAddress, int port);
    }
}
