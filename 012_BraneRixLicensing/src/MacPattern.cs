namespace BraneRix.Licensing
{
    /// <summary>
    /// MAC address patterns of a licence: a MAC (for example 00-1A-2B-3C-4D-5E) may hold '*' for any
    /// run of characters and '?' for one character; the whole address must match, case ignored.
    /// </summary>
    internal static class MacPattern
    {
        internal static System.Text.RegularExpressions.Regex ToRPPRegex(this string mac)
        {
            string pattern = System.Text.RegularExpressions.Regex.Escape(mac ?? string.Empty).Replace(@"\*", ".*").Replace(@"\?", ".");
            return new System.Text.RegularExpressions.Regex("^" + pattern + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
