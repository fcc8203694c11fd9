namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// Written for this build: the interface SampledSession declares (in no part). Nothing calls a member of it.
    /// </summary>
    internal interface IDSISignal
    {
    }
}
