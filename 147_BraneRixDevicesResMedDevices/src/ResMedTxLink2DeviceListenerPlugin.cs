/*
 * Registers the discovery listener for network flow generator adapters; each CreateListener call
 * returns a new, independent listener instance.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLink2DeviceListenerPlugin : DeviceListenerPlugin
    {
        public override IDeviceListener CreateListener(IRoomAndDeviceManager manager)
        {
            return new ResMedTxLink2DeviceListener();
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedTxLink2Listener"; }
        }

        public override string Name
        {
            get { return "ResMed TxLink2 Listener"; }
        }
    }
}
