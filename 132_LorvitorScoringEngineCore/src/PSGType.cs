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
        // the older names HypnodensityControl uses: wake/REM/NREM (body-sleep) types, and polygraphy's sleep/awake
        PSG_SAS = BodySleep,
        PG = SleepAwake,
        Unknown = None,
        // the other version's names: NAP is the body-sleep (sleep-type)
        // scoring, as the views label BodySleep; SEL the sleep/awake scoring; MWT (wakefulness test) a new value nothing here finds
        NAP = BodySleep, SEL = SleepAwake, MWT = 4
    }
}
