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
        SleepAwake,
        // the older names 151's HypnodensityControl uses: wake/REM/NREM (body-sleep) types, and polygraphy's sleep/awake
        PSG_SAS = BodySleep,
        PG = SleepAwake
    }
}
