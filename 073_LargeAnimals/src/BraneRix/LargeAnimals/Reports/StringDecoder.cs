namespace BraneRix.LargeAnimals.Reports
{
    /// <summary>
    /// The statistics graph's string decoder: its strings are hidden; it decodes nothing and hands back a
    /// placeholder made from the key.
    /// </summary>
    internal static class StringDecoder
    {
        internal static string Decode(int key)
        {
            return "#" + key;
        }
    }
}
