using BraneRix.DataEngine.EDFFileFormat;

// Written from its caller (EdfScoringReader): the owner of the scorings an EDF file brings is the
// EDF plugin (its ID).
internal static class ScoringKeyProvider
{
    public static string GetPluginId()
    {
        return new EDFPlugin().ID;
    }
}
