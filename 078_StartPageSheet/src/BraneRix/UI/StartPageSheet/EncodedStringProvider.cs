namespace BraneRix.UI.StartPageSheet
{
    /// <summary>
    /// Stand-in for the hidden-string decoder (written from its callers): it decodes nothing and hands
    /// back a placeholder made from its key.
    /// </summary>
    internal static class EncodedStringProvider
    {
        public static string GetString(int key)
        {
            return "s" + key;
        }
    }
}
