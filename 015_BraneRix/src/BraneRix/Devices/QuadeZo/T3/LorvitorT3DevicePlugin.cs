/*
 * Registers a digital-radio plugin that cannot be created and returns null from CreateDevice; of
 * the three plugins here, it is the only one whose CreateListener supplies a listener, a new
 * LorvitorDeviceListener on each call.
 */
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.QuadeZo.T3
{
    public sealed class LorvitorT3DevicePlugin : DevicePlugin
    {
        public LorvitorT3DevicePlugin()
        { }

        public override string ID
        {
            // The identifier is looked up by numeric key from the shared string resources.
            get { return StringResources.LookupString(850798819); }
        }

        public override string Name
        {
            get { return Strings.LorvitorT3; }
        }

        public override IDevice CreateDevice()
        {
            return null;
        }

        public override IDeviceListener CreateListener()
        {
            return new LorvitorDeviceListener();
        }

        public override bool CanCreate
        {
            get { return false; }
        }

        public override DeviceCategory Category
        {
            get { return DeviceCategory.DigitalRadio; }
        }
    }
}
