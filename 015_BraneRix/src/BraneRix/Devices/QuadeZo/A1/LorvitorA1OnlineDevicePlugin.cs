/*
 * Registers a media-category device plugin that cannot be created through CanCreate, builds a new
 * LorvitorA1OnlineDevice on each CreateDevice call and returns no listener.
 */
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.QuadeZo.A1
{
    public class LorvitorA1OnlineDevicePlugin : DevicePlugin
    {
        public LorvitorA1OnlineDevicePlugin()
        { }

        public override string ID
        {
            // The identifier comes from the shared string resource table by numeric key, while the
            // display name comes from the Strings resources.
            get { return StringResources.LookupString(850799185); }
        }

        public override string Name
        {
            get { return Strings.LorvitorA1Online; }
        }

        public override bool CanCreate
        {
            get { return false; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.Media; }
        }

        public override IDevice CreateDevice()
        {
            return new LorvitorA1OnlineDevice();
        }

        public override IDeviceListener CreateListener()
        {
            return null;
        }
    }
}
