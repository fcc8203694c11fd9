namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// Written from its callers: the interface SampledSession declares. Nothing calls a member of it.
    /// </summary>
    internal interface IDSISignal
    {
    }
}
