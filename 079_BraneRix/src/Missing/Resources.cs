namespace BraneRix.Workflow.Tasks.Properties
{
    /// <summary>
    /// The part's resources (Properties/Resources, not among its files; written from its callers): each text is its name.
    /// </summary>
    internal static class Resources
    {
        internal static string RecordingPeriod => "RecordingPeriod";
        internal static string SaveScoringTaskFormat => "SaveScoringTaskFormat";
        internal static string SaveWorkspaceTask => "SaveWorkspaceTask";
        internal static string UnnamedRecordingName => "UnnamedRecordingName";
        internal static string XMLScoringName => "XMLScoringName";
    }
}
