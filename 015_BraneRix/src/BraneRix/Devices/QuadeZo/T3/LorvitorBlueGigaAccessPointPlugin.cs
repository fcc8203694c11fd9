/*
 * Registers a Bluetooth-category plugin that can be created, builds an unconfigured
 * DelegatingDevice through its parameterless constructor on each CreateDevice call, and returns no
 * listener.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.QuadeZo.T3
{
    public sealed class LorvitorBlueGigaAccessPointPlugin : DevicePlugin
    {
        public LorvitorBlueGigaAccessPointPlugin()
        { }

        public override string ID
        {
            // The identifier is looked up by numeric key from the shared string resources, while
            // the display name comes from the Strings resources.
            get { return StringResources.LookupString(850799056); }
        }

        public override string Name
        {
            get { return Strings.Devices_BlueGigaAccesspoint; }
        }

        public override IDevice CreateDevice()
        {
            return new DelegatingDevice();
        }

        public override IDeviceListener CreateListener()
        {
            return null;
        }

        public override bool CanCreate
        {
            get { return true; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Bluetooth; }
        }
    }
}
