// Written from its callers: the device images asked of BraneRix.Devices.SentecDevicesUI.Properties.Resources;
// Resources.resx beside this file gives each a blank placeholder image.
namespace BraneRix.Devices.SentecDevicesUI.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.Devices.SentecDevicesUI.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Drawing.Bitmap Sentec_Large => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Sentec_Large");
        internal static global::System.Drawing.Bitmap Sentec_Medium => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Sentec_Medium");
        internal static global::System.Drawing.Bitmap Sentec_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Sentec_Small");
    }
}
