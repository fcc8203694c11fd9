namespace BraneRix.DataEngine
{
    /// <summary>
    /// Written from its caller (BioPacScanResult, which skips the comment lines of the
    /// "DAQ User Information.txt" file it writes beside a recording): the comment mark is a chosen value (no part gives it).
    /// </summary>
    internal static class XMLData
    {
        public const string COMMENT = "#";
    }
}
