/*
 * Plugin with a fixed ID and display name whose factory returns a new ResMedTxLinkDeviceListener
 * on each call, without using the manager it is given.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.ResMedDevices
{
    public class ResMedTxLinkDeviceListenerPlugin : Lorvitor.ComponentModel.DeviceListenerPlugin
    {
        public override IDeviceListener CreateListener(IRoomAndDeviceManager manager)
        {
            return new ResMedTxLinkDeviceListener();
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedTxLinkListener"; }
        }

        public override string Name
        {
            get { return "ResMed TxLink Listener"; }
        }
    }
}
