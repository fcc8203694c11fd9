// Written from its callers: the images asked of Lorvitor.CloudConnector.Drarovel.Resources.Resource;
// Resource.resx beside this file gives each a blank placeholder image.
namespace Lorvitor.CloudConnector.Drarovel.Resources
{
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Lorvitor.CloudConnector.Drarovel.Resources.Resource", typeof(Resource).Assembly));

        internal static global::System.Drawing.Bitmap cloudNetwork => (global::System.Drawing.Bitmap)ResourceManager.GetObject("cloudNetwork");
        internal static global::System.Drawing.Bitmap spinner => (global::System.Drawing.Bitmap)ResourceManager.GetObject("spinner");
    }
}
