namespace Lorvitor.SystemUtilities
{
    /// <summary>
    /// String helpers that CalcEngine.2.cs takes in through "using static": the scans for the 'b'
    /// marker that encloses multi-quoted text in a parsed formula. Written from their callers in
    /// ParseArgument: the index returned is that of the marker, -1 when there is none.
    /// </summary>
    public static class SignalUtils
    {
        /// <summary>Index of the marker that opens the text ending the given left part.</summary>
        public static int reverseMultipleQuotes(string s)
        {
            return s.LastIndexOf('b');
        }

        /// <summary>Index of the marker that closes the text starting the given right part.</summary>
        public static int seekMultipleQuotes(string s)
        {
            return s.IndexOf('b');
        }
    }
}
