namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// Kinds of sleep study; None is the default value.
    /// </summary>
    public enum PSGType
    {
        None,
        BodySleep,
        PSG,
        SleepAwake
    }
}
