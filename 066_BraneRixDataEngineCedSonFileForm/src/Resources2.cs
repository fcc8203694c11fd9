namespace BraneRix.DataEngine.CedSonFileFormat
{
    /// <summary>
    /// Written from its callers (the plugin's name, the error of a file whose channel count is out of
    /// range): no resource came with the part, so each text is its accessor's name.
    /// </summary>
    internal static class Resources2
    {
        internal static string GetStringOne()
        {
            return "StringOne";
        }

        internal static string GetStringTwo()
        {
            return "StringTwo";
        }
    }
}
