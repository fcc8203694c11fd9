/// <summary>
/// Strongly typed access to the plugin's image resources.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[System.Diagnostics.DebuggerNonUserCode]
internal sealed class ImageResources
{
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;

    internal ImageResources()
    {
    }

    /// <summary>
    /// Gets the cached resource manager used by this class.
    /// </summary>
    internal static System.Resources.ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new System.Resources.ResourceManager("QuadeZo.ZentevikDevicesUI.Properties.Resources", typeof(ImageResources).Assembly);
        }
        return resourceManager;
    }

    /// <summary>
    /// Gets the culture used for resource lookups.
    /// </summary>
    internal static System.Globalization.CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    /// <summary>
    /// Sets the culture used for resource lookups.
    /// </summary>
    internal static void SetCulture(System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }

    /// <summary>
    /// Gets the device image.
    /// </summary>
    internal static System.Drawing.Bitmap GetImage()
    {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("LoFloDevice_128x128", resourceCulture);
    }
}
