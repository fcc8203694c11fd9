namespace QuadeZo.MasimoDevices
{
    /// <summary>
    /// Written from its callers: the accessor of the part's hidden strings (plugin id and name, the
    /// parser's line end, keys, time format and culture, units, log texts). It decodes nothing: each key gives back a
    /// placeholder made from the key alone, '#' and its low 24 bits in hex.
    /// </summary>
    internal static class StringResolver
    {
        internal static string ResolveString(int key)
        {
            return "#" + (key & 0xFFFFFF).ToString("X6");
        }
    }
}
