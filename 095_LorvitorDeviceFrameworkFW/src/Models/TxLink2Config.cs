/*
 * Immutable holder for an IP address string, set once by the constructor.
 */
namespace Lorvitor.DeviceFrameworkFW.Models
{
    public class TxLink2Config
    {
        public TxLink2Config(string ipAddress)
        {
            IpAddress = ipAddress;
        }

        public string IpAddress { get; }
    }
}
