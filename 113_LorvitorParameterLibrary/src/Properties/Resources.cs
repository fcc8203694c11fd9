namespace Lorvitor.ParameterLibrary.Properties
{
    /// <summary>
    /// The library's resources (no Resources.resx came with the part; Resources.resx beside this file
    /// holds the names the formats ask for, each with its name as its text).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Lorvitor.ParameterLibrary.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string CustomMethodArgument_hh_mm_ss__Format => ResourceManager.GetString("CustomMethodArgument_hh_mm_ss__Format", Culture);

        internal static string CustomMethodArgument_min_Format => ResourceManager.GetString("CustomMethodArgument_min_Format", Culture);

        internal static string CustomMethodArgument_sec_Format => ResourceManager.GetString("CustomMethodArgument_sec_Format", Culture);
    }
}
