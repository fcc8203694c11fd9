/// <summary>
///   A strongly-typed resource class, for looking up localized images.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
internal sealed class ImageResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal ImageResources() {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringDecoder.GetString(1822767994), typeof(ImageResources).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Returns the culture used for all resource lookups of this class.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetPlaceholderImage() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767985), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetLargeImage() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767974), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetLargerImage() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767963), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetLargeImageAlt() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767945), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetPowerIcon() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767931), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetCalibrationIcon() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767914), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetSmallImage() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822767895), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetRecordIcon() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822768125), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetStopIcon() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822768104), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetPauseIcon() {
        object obj = GetResourceManager().GetObject(StringDecoder.GetString(1822768085), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
}
