namespace BraneRix.Devices.RadiometerDevices
{
    /// <summary>
    /// Written from its callers: the accessor of the part's hidden strings (the TCM40's ID, keys and
    /// units, the channels' source separator). It decodes nothing: each key gives back a placeholder made from the
    /// key alone, '#' and its low 24 bits in hex.
    /// </summary>
    internal static class StringResolver
    {
        internal static string Resolve(int key) => "#" + (key & 0xFFFFFF).ToString("X6");
    }
}
