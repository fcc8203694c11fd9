namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// Error codes of the /lorvitor tasks that are named rather than written as numbers.
    /// 1 is the code the tasks write for "Recording not
    /// loaded" where they give it as a number (LorvitorAnalysisTask, and the older handler's tasks).
    /// </summary>
    public static class LorvitorCommandLineErrorCodes
    {
        public const int WorkspaceNotLoaded = 1;
    }
}
