namespace BraneRix.Logging.DataFormatters
{
    /// <summary>Format tables shared by the data formatters.</summary>
    internal static class FormatUtils
    {
        /// <summary>"000" to "999", indexed by the millisecond.</summary>
        internal static string[] CreateMillisecondsFormats()
        {
            var formats = new string[1000];
            for (int i = 0; i < formats.Length; i++) formats[i] = i.ToString("000");
            return formats;
        }
    }
}
