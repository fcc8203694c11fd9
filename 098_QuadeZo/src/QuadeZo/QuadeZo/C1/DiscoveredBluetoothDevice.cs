/*
 * Holds one Bluetooth device that C1Status found in range, as its Bda and name; ToString gives
 * "name (Bda)".
 */
namespace QuadeZo.QuadeZo.C1
{
    public class DiscoveredBluetoothDevice
    {
        public readonly string Bda;
        public readonly string FriendlyName;

        public DiscoveredBluetoothDevice(string bda, string friendlyName)
        {
            Bda = bda;
            FriendlyName = friendlyName;
        }

        public override string ToString()
        {
            return $"{FriendlyName} ({Bda})";
        }
    }
}
