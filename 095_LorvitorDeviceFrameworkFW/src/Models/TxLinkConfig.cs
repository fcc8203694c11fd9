/*
 * Holds an IP address string given to the constructor; the private setter keeps it from changing
 * after construction.
 */
namespace Lorvitor.DeviceFrameworkFW.Models
{
    public class TxLinkConfig
    {
        private string _ipAddress;

        public TxLinkConfig(string ipAddress)
        {
            IPAddress = ipAddress;
        }

        public string IPAddress
        {
            get { return _ipAddress; }

            private set
            {
                _ipAddress = value;
            }
        }
    }
}
