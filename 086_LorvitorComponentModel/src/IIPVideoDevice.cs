using System.Net;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for video devices that are reached over the network.
    /// </summary>
    public interface IIPVideoDevice : IVideoDevice
    {
        /// <summary>
        /// Network address of the device.
        /// </summary>
        IPAddress IPAddress { get; }
    }
}
