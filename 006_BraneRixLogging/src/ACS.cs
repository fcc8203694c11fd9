namespace BraneRix.Logging
{
    /// <summary>
    /// Hidden-string accessor. It decodes nothing: the program's strings behind these keys are not
    /// available, so each key gives a placeholder made from the key.
    /// </summary>
    internal static class ACS
    {
        internal static string gx(int key)
        {
            return "#" + (key & 0xFFFFFF).ToString("X6");
        }
    }
}
