namespace Lorvitor.DeviceFrameworkCore
{
    /// <summary>
    /// The hidden-string accessor. It decodes nothing: each key gives back a placeholder made from it
    /// ('#' and the key's low 24 bits in hex).
    /// </summary>
    internal static class StringCache
    {
        public static string Get(int key)
        {
            return "#" + (key & 0xFFFFFF).ToString("x6");
        }
    }

    /// <summary>
    /// The framework's settings that DataPump reads: DumpData (record the raw traffic of each pump to a local store);
    /// off unless set.
    /// </summary>
    public static class Constants
    {
        public static class Settings
        {
            public static bool DumpData { get; set; }
        }
    }
}
