namespace BraneRix.DataEngine.CedSonFileFormat
{
    /// <summary>
    /// Written from its callers: the accessor of the part's hidden strings (plugin id, file type, the
    /// scanner's file pattern, the recording name and id parts). It decodes nothing: each key gives back a placeholder
    /// made from the key alone, '#' and its low 24 bits in hex.
    /// </summary>
    internal static class StringResolver
    {
        internal static string GetString(int key)
        {
            return "#" + (key & 0xFFFFFF).ToString("X6");
        }
    }
}
